using System.Collections.Generic;

namespace Calculator.Mode.Calc
{
	/// <summary>
	/// NONE is 0, so a default value means an ordinary solve with no special action.
	/// </summary>
	enum E_SOLVE_TYPE
	{
		NONE, STORE_VAR, MEMORY_ADDITION, MEMORY_SUBTRACTION, PERCENT, PERCENT_ADDITION, PERCENT_SUBTRACTION
	}

	/// <summary>
	/// 계산기 입력키를 분석해 간편 명령과 SolverData 및 ModeKeyData를 만듭니다
	/// </summary>
	interface ICalcSolver
	{
		CalcBase Mode { get; }


		KeySharedMap KeyMap { get; }


		IModeKeyData KeyData { get; }


		// 해당 수식을 풀고 결과를 대입합니다
		bool Solve(bool isStoreHistory = true);


		// 프롬프트 식에 쓰인 변수를 취득합니다
		void GetPromptExpressionVarForCalc(List<E_STORABLE_VAR> lstVar);
	}
}
