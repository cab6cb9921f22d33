/*
 * Computes statistics from the running totals held by StatSolveHelper. Most public accessors
 * return a stored value from helper.GetSolveStatCrtData. The standard deviations, the intercept
 * coefficients and the correlation coefficient are built from those totals with SMathBasic
 * arithmetic. The CheckVipVar_ functions work in double instead: each reads the current point and
 * its frequency from the helper's data manager and forms that point's share of one running sum. It
 * then passes that share, with the value already stored for that sum, to helper.FuncAddMathError.
 * The x and y variants share private workers chosen by idx, where 0 means x and any other value
 * means y.
 */
namespace Calculator.Mode.Calc.Stat
{
    static class CalcStat_Math
    {
        /// <summary>
        /// Sample standard deviation: the stored top variance for x or y is divided by n-1, then
        /// its square root is taken. For example, a stored value of 8 with n=5 gives sqrt(8/4) ≈
        /// 1.414. With n=1 the divisor is zero.
        /// </summary>
        private static INumericData SamSD(int idx, StatSolveHelper helper)
        {
            // Index 0 selects the x totals, and any other index, such as 1, selects y.
            bool isx = (idx == 0);
            INumericData n = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.N_COUNT);
            return SMathBasic.ROOT_SQUARE(SMathBasic.DIV(
                helper.GetSolveStatCrtData(isx ? E_SOLVE_STAT_CRT_DATA.X_TOP_VARIANCE : E_SOLVE_STAT_CRT_DATA.Y_TOP_VARIANCE)
                , SMathBasic.SUBTRACT(n, NumDecimal.One) // n-1
            ));
        }
        /// <summary>
        /// Population standard deviation: same as SamSD but divides by n itself, so a stored value
        /// of 8 with n=4 gives sqrt(2).
        /// </summary>
        private static INumericData PopSD(int idx, StatSolveHelper helper)
        {
            bool isx = (idx == 0);
            INumericData n = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.N_COUNT);
            return SMathBasic.ROOT_SQUARE(SMathBasic.DIV(
                helper.GetSolveStatCrtData(isx ? E_SOLVE_STAT_CRT_DATA.X_TOP_VARIANCE : E_SOLVE_STAT_CRT_DATA.Y_TOP_VARIANCE)
                , n
            ));
        }

        /// <summary>
        /// A point adds value times frequency to ∑X or ∑Y, so x=3 with frequency 2 adds 6.
        /// FuncAddMathError combines that share with the value last stored for the sum.
        /// </summary>
        private static double CheckVipVar_Sum(int idx, StatSolveHelper helper)
        {
            bool isx = (idx == 0);
            CalcStat_DataManager dm = helper.DataManager;
            // Reads the value stored under SUM_X for idx 0, or SUM_Y otherwise, so the check
            // builds on what earlier checks recorded.
            double error = helper.GetMathErrorVipVar(isx ? E_VIP_VAR_ALL.SUM_X : E_VIP_VAR_ALL.SUM_Y);

            double data = dm.GetDataItemForSolve(idx).DecimalData;
            double freq = dm.NumFreq.DecimalData;
            
            return helper.FuncAddMathError(error, data * freq);
        }
        /// <summary>
        /// A point adds value squared times frequency to ∑X² or ∑Y², so x=3 with frequency 2 adds
        /// 18.
        /// </summary>
        private static double CheckVipVar_SumSq(int idx, StatSolveHelper helper)
        {
            bool isx = (idx == 0);
            CalcStat_DataManager dm = helper.DataManager;
            double error = helper.GetMathErrorVipVar(isx ? E_VIP_VAR_ALL.SUM_X2 : E_VIP_VAR_ALL.SUM_Y2);

            double data = dm.GetDataItemForSolve(idx).DecimalData;
            double freq = dm.NumFreq.DecimalData;
            
            return helper.FuncAddMathError(error, data * data * freq);
        }

        //
        // 総和SUM_API
        //
        /// <summary>
        /// ∑(X2)
        /// </summary>
        public static INumericData SUM_X2(StatSolveHelper helper) => helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_X2);
        /// <summary>
        /// ∑X
        /// </summary>
        public static INumericData SUM_X(StatSolveHelper helper) => helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_X);
        /// <summary>
        /// n（データの個数）
        /// </summary>
        public static INumericData N_COUNT(StatSolveHelper helper) => helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.N_COUNT);
        /// <summary>
        /// ∑(Y2)
        /// </summary>
        public static INumericData SUM_Y2(StatSolveHelper helper) => helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_Y2);
        /// <summary>
        /// ∑Y
        /// </summary>
        public static INumericData SUM_Y(StatSolveHelper helper) => helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_Y);
        /// <summary>
        /// ∑XY
        /// </summary>
        public static INumericData SUM_XY(StatSolveHelper helper) => helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_XY);
        //
        // 算術平均
        //
        /// <summary>
        ///  x の算術平均
        /// </summary>
        public static INumericData X_ARITHMETIC_MEAN(StatSolveHelper helper) => helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.X_ARITHMETIC_MEAN);
        /// <summary>
        ///  x の母集団標準偏差
        /// </summary>
        public static INumericData X_POPULA_SD(StatSolveHelper helper) => PopSD(0, helper);
        /// <summary>
        ///  x の標本標準偏差
        /// </summary>
        public static INumericData X_SAMPLE_SD(StatSolveHelper helper) => SamSD(0, helper);
        /// <summary>
        ///  y の算術平均
        /// </summary>
        public static INumericData Y_ARITHMETIC_MEAN(StatSolveHelper helper) => helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.Y_ARITHMETIC_MEAN);
        /// <summary>
        ///  y の母集団標準偏差
        /// </summary>
        public static INumericData Y_POPULA_SD(StatSolveHelper helper) => PopSD(1, helper);
        /// <summary>
        ///  y の標本標準偏差
        /// </summary>
        public static INumericData Y_SAMPLE_SD(StatSolveHelper helper) => SamSD(1, helper);
  
        //
        // 総和SUM_API2
        //
        /// <summary>
        /// ∑(X3)
        /// </summary>
        public static INumericData SUM_X3(StatSolveHelper helper) => helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_X3);
        /// <summary>
        /// ∑(X2Y)
        /// </summary>
        public static INumericData SUM_X2_Y(StatSolveHelper helper) => helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_X2_Y);
        /// <summary>
        /// ∑(X4)
        /// </summary>
        public static INumericData SUM_X4(StatSolveHelper helper) => helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_X4);

        //
        // 回帰係数 REG_COEF_API
        //
        /// <summary>
        /// 回帰係数 1次 a
        /// </summary>
        public static INumericData REG_TYPE1_COEF_A(StatSolveHelper helper)
        {
            // Intercept of the straight-line fit, a = (∑y − b·∑x)/n, which needs the slope b
            // already stored in the helper. For example, ∑x=6, ∑y=14, b=2 and n=3 give (14−12)/3 ≈
            // 0.667.
            INumericData sumX = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_X);
            INumericData sumY = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_Y);
            INumericData coef_b = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.REG_TYPE1_COEF_B);
            INumericData n = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.N_COUNT);
            return SMathBasic.DIV(SMathBasic.SUBTRACT(sumY, SMathBasic.MULT(coef_b, sumX)), n);
        }
        /// <summary>
        /// 回帰係数 1次 b
        /// </summary>
        public static INumericData REG_TYPE1_COEF_B(StatSolveHelper helper) => helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.REG_TYPE1_COEF_B);

        /// <summary>
        /// 回帰係数 2次 a
        /// </summary>
        public static INumericData REG_TYPE2_COEF_A(StatSolveHelper helper)
        {
            // Constant term of the quadratic fit, a = (∑y − c·∑x² − b·∑x)/n, using the stored b
            // and c. For example, ∑y=20, c=1, ∑x²=14, b=1, ∑x=6 and n=3 give (20−14−6)/3 = 0.
            INumericData sumX2 = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_X2);
            INumericData sumX = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_X);
            INumericData sumY = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_Y);
            INumericData n = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.N_COUNT);
            INumericData coef_c = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.REG_TYPE2_COEF_C);
            INumericData coef_b = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.REG_TYPE2_COEF_B);
            return SMathBasic.DIV(SMathBasic.SUBTRACT(SMathBasic.SUBTRACT(sumY, SMathBasic.MULT(coef_c, sumX2)), SMathBasic.MULT(coef_b, sumX)), n);
        }
        /// <summary>
        /// 回帰係数 2次 b
        /// </summary>
        public static INumericData REG_TYPE2_COEF_B(StatSolveHelper helper) => helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.REG_TYPE2_COEF_B);
        /// <summary>
        /// 回帰係数 2次 c
        /// </summary>
        public static INumericData REG_TYPE2_COEF_C(StatSolveHelper helper) => helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.REG_TYPE2_COEF_C);

        //
        // 相関係数
        //
        public static INumericData COR_COEF_R(StatSolveHelper helper)
        {
            // r = (n∑xy − ∑x∑y) / (sqrt(n∑x² − (∑x)²) · sqrt(n∑y² − (∑y)²)). For points (1,2) and
            // (2,4): n=2, ∑x=3, ∑y=6, ∑xy=10, ∑x²=5 and ∑y²=20. The numerator is 20−18=2 and the
            // roots are 1 and 2, so r=1.
            INumericData n = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.N_COUNT);
            INumericData sumXY = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_XY);
            INumericData sumX = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_X);
            INumericData sumY = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_Y);
            INumericData sumX2 = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_X2);
            INumericData sumY2 = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_Y2);
            // If every x is the same, this radicand is 0 and the final divisor becomes zero. The
            // same holds for y on the next line.
            INumericData sqrt_X = SMathBasic.ROOT_SQUARE(SMathBasic.SUBTRACT(SMathBasic.MULT(n, sumX2), SMathBasic.X_SQUARE(sumX)));
            INumericData sqrt_Y = SMathBasic.ROOT_SQUARE(SMathBasic.SUBTRACT(SMathBasic.MULT(n, sumY2), SMathBasic.X_SQUARE(sumY)));

            return SMathBasic.DIV(
                SMathBasic.SUBTRACT(SMathBasic.MULT(n, sumXY), SMathBasic.MULT(sumX, sumY)),
                SMathBasic.MULT(sqrt_X, sqrt_Y)
            );
        }

        //
        //  CheckVipVar AND  数学的エラーチェック.
        //
        public static double CheckVipVar_N_COUNT(StatSolveHelper helper)
        {
            // Each point adds only its frequency to n, so frequency 3 counts as three data.
            CalcStat_DataManager dm = helper.DataManager;
            double error = helper.GetMathErrorVipVar(E_VIP_VAR_ALL.N_COUNT);

            double freq = dm.NumFreq.DecimalData;

            return helper.FuncAddMathError(error, freq);
        }
        /// <summary>
        /// These wrappers map x to index 0 and y to index 1 of the shared workers.
        /// </summary>
        public static double CheckVipVar_SUM_X2(StatSolveHelper helper) => CheckVipVar_SumSq(0, helper);
        public static double CheckVipVar_SUM_X(StatSolveHelper helper) => CheckVipVar_Sum(0, helper);
        public static double CheckVipVar_SUM_Y2(StatSolveHelper helper) => CheckVipVar_SumSq(1, helper);
        public static double CheckVipVar_SUM_Y(StatSolveHelper helper) => CheckVipVar_Sum(1, helper);
        public static double CheckVipVar_SUM_XY(StatSolveHelper helper)
        {
            // A point adds x·y·freq to ∑XY, so x=2, y=5 with frequency 3 adds 30.
            CalcStat_DataManager dm = helper.DataManager;
            double error = helper.GetMathErrorVipVar(E_VIP_VAR_ALL.SUM_XY);

            double dataX = dm.GetDataItemForSolve(0).DecimalData;
            double dataY = dm.GetDataItemForSolve(1).DecimalData;
            double freq = dm.NumFreq.DecimalData;
            
            return helper.FuncAddMathError(error, dataX * dataY * freq);
        }

        /// <summary>
        /// A point adds x³·freq, so x=2 with frequency 3 adds 24.
        /// </summary>
        public static double CheckVipVar_SUM_X3(StatSolveHelper helper)
        {
            CalcStat_DataManager dm = helper.DataManager;
            double error = helper.GetMathErrorVipVar(E_VIP_VAR_ALL.SUM_X3);

            double data = dm.GetDataItemForSolve(0).DecimalData;
            double freq = dm.NumFreq.DecimalData;
            
            return helper.FuncAddMathError(error, data * data * data * freq);
        }
        /// <summary>
        /// A point adds x²·y·freq, so x=2, y=5 with frequency 1 adds 20.
        /// </summary>
        public static double CheckVipVar_SUM_X2_Y(StatSolveHelper helper)
        {
            CalcStat_DataManager dm = helper.DataManager;
            double error = helper.GetMathErrorVipVar(E_VIP_VAR_ALL.SUM_X2_Y);

            double dataX = dm.GetDataItemForSolve(0).DecimalData;
            double dataY = dm.GetDataItemForSolve(1).DecimalData;
            double freq = dm.NumFreq.DecimalData;
            
            return helper.FuncAddMathError(error, dataX * dataX * dataY * freq);
        }
        /// <summary>
        /// A point adds x⁴·freq, so x=2 with frequency 1 adds 16.
        /// </summary>
        public static double CheckVipVar_SUM_X4(StatSolveHelper helper)
        {
            CalcStat_DataManager dm = helper.DataManager;
            double error = helper.GetMathErrorVipVar(E_VIP_VAR_ALL.SUM_X4);

            double data = dm.GetDataItemForSolve(0).DecimalData;
            double freq = dm.NumFreq.DecimalData;
            
            return helper.FuncAddMathError(error, data * data * data * data * freq);
        }


    }
}
