/*
 * Declares enumerations shared across the calculator: D-pad directions, result display formats,
 * error kinds, key syntax and associativity classes, and unit prefixes.
 */
namespace Calculator
{
	/// <summary>
	/// As the last member, TOTAL takes the count of the members before it, four here.
	/// </summary>
	enum E_DIR { UP, DOWN, LEFT, RIGHT, TOTAL }

	enum E_RESULT_DISP { FIX, SCI, NORM, TOTAL }

	enum E_COMMON_ERROR_DISP { SUCCESS, MATH_ERROR, SYNTAX_ERROR, ARG_ERROR, CANT_SOLVE, TOTAL };

	enum E_KEY_SYNTAX
	{
		IN, OUT ,	LEFT, RIGHT,
		NOT_AVAILABLE, DIGIT, FUNC_WITH_ARG, COMMA, SEMICOLON, COLON, EQUAL_SOLVE,
		SPECIAL_CALC, SPECIAL_CALC_INPUT_KEY,TALLENIX,
		STORABLE_VAR
	}

	enum E_KEY_ASSOC { LEFT, RIGHT }

	enum E_CONV_PREFX
	{
		DECA, HECTO, KILO, MEGA, GIGA, TERA, PETA, EXA, ZETTA, YOTTA, DECI,
		CENTI, MILLI, MICRO, NANO, PICO, FEMTO, ATTO, ZEPTO, YOCTO, KIBI, MEBI,
		GIBI, TEBI, PEBI, EXBI, ZEBI, YOBI, TOTAL
	}
}
