/*
 * Declares key categories and an optional forced rectangular or polar form for complex mode.
 */
namespace Calculator.Mode.Calc.Complx
{
	enum E_KEY_EXTEND
	{
		NUMBER,DEGREE_MIX, DIGIT, CONST_TABLE, CONV_PREFIX, DRG, CONV_TABLE, STORABLE_VAR, STORE_STORABLE_VAR, TOTAL
	}

	enum E_COMPLX_FORCE_FORM
	{
		NONE, RECTANGULAR, POLAR
	}
}
