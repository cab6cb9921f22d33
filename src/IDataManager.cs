using System.Text;

namespace Calculator
{
	/// <summary>
	/// Alt-input state is pushed and reset here; IsDisplayAltKey checks a key against the current
	/// state, so push or reset before asking.
	/// </summary>
	interface IDataManager
	{
		// 추가 입력 상태를 얻습니다
		E_ALT_INPUT AltInput { get; }

		// 추가 입력 상태를 설정합니다
		void PushAltInput(E_ALT_KEY altKey);

		// 지정 키가 현재 추가 입력 상태에서 나타날 수 있는지를 판별합니다
		bool IsDisplayAltKey(E_ALT_KEY altKey);

		// 추가 입력 상태를 해제합니다
		void ResetAltInput();


		// 현재 키맵을 얻습니다
		KeySharedMap Map { get; }

		// 입력 키를 누릅니다
		void PushInputKey(InputKey value);


		// 연산 결과를 얻습니다
		INumericData NumResult { get; }

		// 표시될 연산 결과를 얻습니다
		INumericData NumResultDisplay { get; }


		// 결과 값을 전부 치환합니다
		void PasteResult(INumericData value, bool isValidate = true);

		// 원본 수식을 치환합니다
		void PasteFormula(string value);


		// 수식을 전부 복사합니다
		void CopyFormula(StringBuilder builder);

		// 수식 데이터를 전부 복사합니다
		void CopyFormulaCode(StringBuilder builder);

		// 수식 데이터를 전부 붙여넣기 합니다
		void PasteFormulaCode(string value);


		// 해당 UndoManager를 얻습니다
		UndoManager UndoObj { get; }
	}
}
