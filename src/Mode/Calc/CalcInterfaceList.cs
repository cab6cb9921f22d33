using System.Collections.Generic;
using System.Numerics;

namespace Calculator.Mode.Calc
{
	/// <summary>
	/// Members compare by declared value, so inserting one changes the value of every member after
	/// it. NONE is 0.
	/// </summary>
	enum E_KEY_ORDER
	{
		NONE,
		LOGICAL_OR_XOR_XNOR,
		LOGICAL_AND,
		LOGICAL_LSH_RSH,
		ADD_SUB,
		MULT_DIV,
		DOT_PRODUCT,
		PER_COM_POR,
		IMPLIED_MULT_FUNC_B,
		FUNC_B_RIGHT,
		IMPLIED_MULT_VAR,
		FRACTION,
		POWER_SYNTAX_OUT,
		FUNC_A_LEFT,
		FUNC_WITH_PARENTHESES,
	}

	enum E_KEY_REPLACE_TYPE
	{
		NONE,OPERATION,VALUE
	}

	interface PromptMulti : IPrompt
	{
		// 활성화 상태인지를 확인합니다
		bool IsAvailable();

		// 프롬프트 입력 중 방향 이동합니다
		void NavigatePrompt(E_DIR dir);

		// 현재 프롬프트 입력 중 다음 프롬프트로 이동합니다
		bool NavigatePromptForward();
	}

	/// <summary>
	/// NONE is 0, so an unset status means no prompt is active.
	/// </summary>
	enum E_PROMPT_STAT
	{
		NONE, SINGLE, LIST, ARR_1D, ARR_2D 
	}

	interface ISolverData
	{
		ISolverCommunicator Communicator { get; }


		IReadOnlyList<InputKeyTraceable> LstPostfix { get; }


		Result SolveResult { get; }
	}

	interface ISolverCommunicator
	{
		KeySharedMap Map { get; }

		IModeKeyData ModeKeyData { get; }

		INumericData GetInputKeyNumber(NumberKeyExtraInfo data);

		int IdxCursorEndPos { get; }
	}

	interface IModeKeyData
	{
		// 수식 분석 방식을 얻습니다
		E_KEY_SYNTAX GetSyntax(InputKey inputKey);

		// 수식 계산 방식을 얻습니다
		E_KEY_ASSOC GetAssoc(InputKey inputKey);

		// 수식을 실행합니다
		INumericData ExeFunct(InputKey inputKey, INumericData[] arr);



		E_KEY_REPLACE_TYPE GetReplaceType(InputKey inputKey);

		InputKey ReplaceKey(KeySharedMap map, InputKey inputKey);


		// FuncWithArg 처럼 파일 읽기가 필요한 키셋을 처리합니다
		bool SolveFuncWithArg(FuncWithArgHelper helper, FuncWithArgFormula data);


		// 디스플레이에 표시되는 형태로 받아옵니다
		E_BLOCK_ITEM[] TranslateToDisplay(InputKey inputKey);


		// 연산 순서를 설정합니다
		E_KEY_ORDER GetOrder(InputKey inputKey);


		// 문자열을 키배열로 파싱합니다
		bool TryParse(string value, out InputKey result);


		// NumericForm.Forming 의 로직을 통해 숫자로 변환합니다
		void FormNumber(FormingNumData data);


		// 수학 연산 오류에 해당하는 숫자인지를 판별합니다
		bool IsReallyMathError(INumericData value);
	}
}
