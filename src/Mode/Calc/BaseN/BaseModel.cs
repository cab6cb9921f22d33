/*
 * Declares the enums for base-n calculation: the four number bases, extended key categories,
 * simple operator keys including bitwise ones, and the letter digits A to F.
 */
using System.Numerics;

namespace Calculator.Mode.Calc.BaseN
{
	enum E_BASE_N
	{
		/// <summary>
		/// TOTAL equals four, one per base.
		/// </summary>
		DEC, HEX, BIN, OCT, TOTAL
	}

	enum E_KEY_EXTEND
	{
		NUMBER,DIGIT,STORABLE_VAR, STORE_STORABLE_VAR, NOT_AVAILABLE, Z_DIGIT_BASE, Z_DIGIT_LTR, TOTAL
	}

	enum E_KEY_SIMPLE
	{
		PLUS, IMPLIED_MULT_VAR, IMPLIED_MULT_FUNC, EXP, ANS, ADD, SUBTRACT, MULT, DIV,
		 PARENTHESIS_A, PARENTHESIS_B, ABS, COMMA, MINUS, CIRCUMFLEX, RAND_NUM,
		SEMICOLON, TEN_CIRCUMFLEX_X, FACTORIAL , EQUAL_SOLVE, COLON,MOD, RAND_NUM_FUNC,
		SIGMA_SUM,MEMORY_ADDITION,MEMORY_SUBTRACTION, NOT_AVAILABLE,
		Z_AND, Z_OR, Z_XNOR, Z_XOR, Z_NOT, Z_NEG, Z_LSH, Z_RSH, Z_ROL, Z_ROR,

		TOTAL
	}

	/// <summary>
	/// TOTAL equals six, one per letter digit.
	/// </summary>
	enum E_DIGIT_LTR
	{
		A, B, C, D, E, F, TOTAL
	}
}
