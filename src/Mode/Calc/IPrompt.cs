using System.Collections.Generic;

namespace Calculator.Mode.Calc
{
	/// <summary>
	/// A single prompt value can be edited, focused, or applied to the result.
	/// </summary>
	interface IPrompt
	{
		// 현재 프롬프트가 쥐고있는 값
		INumericData PromptValue { get; }

		// 현재 프롬프트 표시
		IList<E_BLOCK_ITEM> PromptDisplay { get; }


		// 프롬프트 사용 값을 결과에 대입하는 처리를 수행
		void ApplyPromptValueToResult();

		// 프롬프트 사용 값을 도중에 변경하는 처리를 수행
		void EditPromptValue(INumericData value);

		// 현재 프롬프트에 포커싱하는 처리를 수행
		void FocusThisPrompt();
	}
}
