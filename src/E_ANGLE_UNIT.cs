
/*
 * Lists the degree, radian and gradian angle units; TOTAL gives their count.
 */
namespace Calculator {
	public enum E_ANGLE_UNIT { DEGREE, RADIAN, GRADIAN, TOTAL }
}
