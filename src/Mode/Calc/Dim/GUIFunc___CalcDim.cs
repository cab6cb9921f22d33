/*
 * Declares the menu, display and extended-key identifiers of the Dim mode, each enum closed by a
 * TOTAL whose value is its member count.
 */
namespace Calculator.Mode.Calc.Dim
{
	internal enum E_DIM_MENU_COMMON
	{
		CREATE_EDIT_ADD,
		CREATE_SELECT, EDIT_SELECT, ADD_SELECT,
		TOTAL
	}

	internal enum E_COMMON_MENU_DISP
	{
		STORABLE_VAR, DIM_ERROR,
		TOTAL
	}

	internal enum E_KEY_EXTEND
	{
		NUMBER,
		DEGREE_MIX,
		DIGIT,
		CONST_TABLE,
		CONV_PREFIX,
		DRG,
		CONV_TABLE,
		STORABLE_VAR, STORE_STORABLE_VAR,
		Z_STORABLE_VAR,

		TOTAL
	}
}
