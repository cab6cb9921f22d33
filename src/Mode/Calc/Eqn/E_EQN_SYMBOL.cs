/*
 * Names the equation coefficients and unknowns by letter with numbered variants, with TOTAL
 * counting them.
 */
namespace Calculator.Mode.Calc.Eqn
{
	internal enum E_EQN_SYMBOL
	{
		A, A1, A2, A3,
		B, B1, B2, B3,
		C, C1, C2, C3,
		D, D1, D2, D3,
		X, X1, X2, X3,
		Y,
		Z,
		TOTAL
	}
}
