/*
 * Lists the single-variable statistics keys, each a leading part of its *_ALL counterpart, so
 * values agree: SUM_X is 2 in both.
 */
namespace Calculator.Mode.Calc.Stat.SD
{
	internal enum E_VIP_VAR
	{
		N_COUNT,
		SUM_X2, SUM_X,
		TOTAL
	}
	internal enum E_STAT_VAR
	{
		X_ARITHMETIC_MEAN, X_POPULA_SD, X_SAMPLE_SD,
		TOTAL
	}
	internal enum E_STAT_VAR_FUNC_A_LEFT
	{
		DISTR_T,
		TOTAL
	}
}
