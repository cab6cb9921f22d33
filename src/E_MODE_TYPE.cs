/*
 * Lists the calculator's mode kinds; TOTAL equals their count, seventeen.
 */
namespace Calculator
{
	enum E_MODE_TYPE
	{
		COMP, COMPLX, SD, REG_LIN, REG_LOG, REG_EXP, REG_PWR, REG_INV, REG_QUAD,
		BASE, EQN_UNKNOWNS_2, EQN_UNKNOWNS_3, EQN_DEGREE_2, EQN_DEGREE_3, EQN_UNKNOWNS_X,
		MAT, VCT,
		TOTAL
	}
}
