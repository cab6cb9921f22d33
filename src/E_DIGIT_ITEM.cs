/*
 * Lists the glyphs a display digit can show: ten numerals, a blank, signs, an underscore and some
 * letters.
 */
namespace Calculator
{
	public enum E_DIGIT_ITEM
	{
		NUM_0, NUM_1,
		NUM_2, NUM_3,
		NUM_4, NUM_5,
		NUM_6, NUM_7,
		NUM_8, NUM_9,
		EMPTY,
		MINUS, FRACTION, DEGREE, UNDERSCORE,
		LTR_A, LTR_B, LTR_C, LTR_D,
		LTR_E, LTR_F, LTR_H, LTR_O, LTR_R,
		TOTAL
	}
}
