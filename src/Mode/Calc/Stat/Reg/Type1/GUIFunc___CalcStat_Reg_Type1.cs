/*
 * Lists the regression type 1 sums, statistics and estimate functions. Every value equals its
 * *_ALL counterpart's; for example, COR_COEF_R is 8 in both.
 */
namespace Calculator.Mode.Calc.Stat.Reg.Type1
{
	internal enum E_VIP_VAR
	{
		N_COUNT,
		SUM_X2, SUM_X, SUM_Y2, SUM_Y, SUM_XY,
		TOTAL
	}
	internal enum E_STAT_VAR
	{
		X_ARITHMETIC_MEAN, X_POPULA_SD, X_SAMPLE_SD,
		Y_ARITHMETIC_MEAN, Y_POPULA_SD, Y_SAMPLE_SD,
		REG_COEF_A, REG_COEF_B, COR_COEF_R,
		TOTAL
	}
	internal enum E_STAT_VAR_FUNC_A_LEFT
	{
		DISTR_T,
		X_EST,
		Y_EST,
		TOTAL
	}
}
