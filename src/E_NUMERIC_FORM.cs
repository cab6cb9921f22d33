/*
 * Names how a number is shown: decimal, fraction or degree form.
 */
namespace Calculator
{
	enum E_NUMERIC_FORM { DECIMAL, FRACTION, DEGREE, TOTAL }
}
