/*
 * Lists the regression type 2 sums, statistics and estimate functions. E_VIP_VAR matches
 * E_VIP_VAR_ALL exactly, but the other enums do not line up by number.
 */
namespace Calculator.Mode.Calc.Stat.Reg.Type2
{
	internal enum E_VIP_VAR
	{
		N_COUNT,
		SUM_X2, SUM_X, SUM_Y2, SUM_Y, SUM_XY,
		SUM_X3, SUM_X2_Y, SUM_X4,
		TOTAL
	}
	/// <summary>
	/// REG_COEF_A is 6 here, while REG_TYPE2_COEF_A is 9 in E_STAT_VAR_ALL.
	/// </summary>
	internal enum E_STAT_VAR
	{
		X_ARITHMETIC_MEAN, X_POPULA_SD, X_SAMPLE_SD,
		Y_ARITHMETIC_MEAN, Y_POPULA_SD, Y_SAMPLE_SD,
		REG_COEF_A, REG_COEF_B, REG_COEF_C,
		TOTAL
	}
	internal enum E_STAT_VAR_FUNC_A_LEFT
	{
		DISTR_T,
		X1_EST, X2_EST, Y_EST,
		TOTAL
	}
}
