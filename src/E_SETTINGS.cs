/*
 * Lists the display and angle settings; TOTAL equals their count, six.
 */
namespace Calculator
{
	enum E_SETTINGS { ANGLE_UNIT, FIX_SCI_NORM, DISP_ENG, DISP_COMPLX_FORM, DISP_FRACTION, DISP_DOTCOMMA, TOTAL }
}
