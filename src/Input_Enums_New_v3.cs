/*
 * Names numeric interaction groups, solve outcomes, and the sources of an input key's number.
 */
namespace Calculator
{
	enum E_NUMERIC_INTERACTION
	{
		PLUS_SUB, MULT_DIV
	}

	enum E_SOLVE_RESULT_TYPE
	{
		SUCCESS, ERROR_BY_NUM, ERROR_MISC, TOTAL
	}

	enum E_INPUTKEY_NUMBER_TYPE
	{
		CONST,DATA_MANAGER,VAR_EXPRESSION
	}
}
