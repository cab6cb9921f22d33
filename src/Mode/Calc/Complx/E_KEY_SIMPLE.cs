/*
 * Lists the keys of the complex-number calculation mode, numbered from zero in declaration order.
 * The Z_ members at the end are the extension keys, and TOTAL comes after every key.
 */
using System.Numerics;

namespace Calculator.Mode.Calc.Complx
{
	internal enum E_KEY_SIMPLE
	{
		PLUS,
		IMPLIED_MULT_VAR,
		IMPLIED_MULT_FUNC,
		FRACTION_MIX,
		NUM_DOT,
		EXP,
		ANS,
		ADD,
		SUBTRACT,
		MULT,
		DIV,
		PARENTHESIS_A,
		PARENTHESIS_B,
		ABS,
		COMMA,
		MINUS,
		DEGREE,
		SIN, SINH, COS, COSH, TAN, TANH,
		FRACTION, ROOT_SQUARE, X_SQUARE, CIRCUMFLEX,
		LOG, LN, X_INVERSE, RAND_NUM, PI,
		PERMUTATION, COMBINATION, SEMICOLON,
		SIN_INVERSE, SINH_INVERSE, COS_INVERSE, COSH_INVERSE, TAN_INVERSE, TANH_INVERSE,
		ROOT_CUBE, X_CUBE, ROOT_X, TEN_CIRCUMFLEX_X, E_CIRCUMFLEX_X,
		FACTORIAL, EULER_NUM, EQUAL_SOLVE, COLON, INT, MOD, RND_FUNC, RAND_NUM_FUNC,
		SIGMA_SUM, LOG_FUNC,
		MEMORY_ADDITION, MEMORY_SUBTRACTION, NOT_AVAILABLE,
		// 拡張キー複素数用
		Z_IMAGINARY, Z_ANGLE, Z_ARG, Z_CONJG, Z_FORM_POLAR, Z_FORM_RECTANGULAR,

		/// <summary>
		/// TOTAL must stay last: with implicit numbering its value equals the count of keys
		/// declared above it, so a key added after it would be left out of that count.
		/// </summary>
		TOTAL
	}
}
