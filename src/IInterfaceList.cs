/*
 * Declares error kinds, the storable variable names, and when a button may execute.
 */
using Calculator.Mode;

namespace Calculator
{
	enum E_ERROR_MISC
	{
		SYNTAX_ERROR, ARG_ERROR, CANT_SOLVE
	}

	public enum E_STORABLE_VAR
	{
		A, B, C, D, E, F, X, Y, M, TOTAL
	}

	enum E_BTN_EXECUTE_FLAG
	{
		ALWAYS, ONLY_WHEN_ALT_INPUT_NONE, NEVER
	}
}
