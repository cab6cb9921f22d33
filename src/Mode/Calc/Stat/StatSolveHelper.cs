/*
 * Computes the statistics that result when the current data row is added to, or removed from, the
 * stored totals. SetupSolve picks the combine function and empties a per-item cache.
 * GetSolveStatCrtData then solves each item on demand from a shared static table and stores it, so
 * dependent items (means on sums, variance on means, the quadratic linear term on its x² term)
 * pull their inputs through the same cache. Running sums combine the manager's stored VIP
 * variables with the row value times its frequency. SetupMathError separately snapshots the VIP
 * variables as doubles and picks an add or subtract function.
 */
using Calculator.Mode.Calc.BaseN;
using System;

namespace Calculator.Mode.Calc.Stat
{
    internal class StatSolveHelper
    {
        /// <summary>
        /// Slot count for both the solver table and the cache, which are indexed by
        /// E_SOLVE_STAT_CRT_DATA values.
        /// </summary>
        private const int SolveStatCrtDataCount = 18;

        private CalcStat_DataManager m_dataManager;
        public CalcStat_DataManager DataManager { get { return this.m_dataManager; } }

        /// <summary>
        /// Add or subtract on doubles, chosen by SetupMathError.
        /// </summary>
        private Func<double, double, double> m_funcAddMathError;
        public Func<double, double, double> FuncAddMathError { get { return this.m_funcAddMathError; } }

        /// <summary>
        /// Double snapshot of each VIP variable, with slot i holding InvMapVipVar[i].
        /// </summary>
        private double[] m_arrMathErrorVipVar;
        /// <summary>
        /// Combines a stored total with the row's contribution. It is set by SetupSolve from
        /// SMathBasic.GetAdd(isAdd) and is null until the first SetupSolve.
        /// </summary>
        private Func<INumericData, INumericData, INumericData> m_funcAddSolve;

        public StatSolveHelper(CalcStat_DataManager dataManager)
        {
            this.m_dataManager = dataManager;

            m_arrSolveStatCrtData = new INumericData[SolveStatCrtDataCount];
            this.m_arrMathErrorVipVar = new double[this.m_dataManager.InvMapVipVar.Length];
        }

        /// <summary>
        /// Solver table shared by all helpers. Each entry takes the helper as its argument, so the
        /// cache and manager state stay per instance.
        /// </summary>
        private static class SOLVE_STAT_CRT_DATA
        {
            private static Func<StatSolveHelper, INumericData>[] s_arrSolve;
            private static INumericData s_two;

            public static INumericData Solve(StatSolveHelper helper, E_SOLVE_STAT_CRT_DATA item)
            {
                return s_arrSolve[(int)item](helper);
            }

            /// <summary>
            /// Runs once before the first Solve. It creates the constant two used by TopVariance
            /// and fills the table entries, grouped as row values, variance and means, the linear
            /// slope, and the sums with the quadratic coefficients.
            /// </summary>
            static SOLVE_STAT_CRT_DATA()
            {
                s_two = SMathBasicBaseN.CreateInt(2L);

                s_arrSolve = new Func<StatSolveHelper, INumericData>[SolveStatCrtDataCount];
                {
                    s_arrSolve[(int)Stat.E_SOLVE_STAT_CRT_DATA.X_CRT] = X_CRT;
                    s_arrSolve[(int)Stat.E_SOLVE_STAT_CRT_DATA.Y_CRT] = Y_CRT;
                }

                {
                    s_arrSolve[(int)Stat.E_SOLVE_STAT_CRT_DATA.X_TOP_VARIANCE] = X_TOP_VARIANCE;
                    s_arrSolve[(int)Stat.E_SOLVE_STAT_CRT_DATA.Y_TOP_VARIANCE] = Y_TOP_VARIANCE;

                    s_arrSolve[(int)Stat.E_SOLVE_STAT_CRT_DATA.X_ARITHMETIC_MEAN] = X_ARITHMETIC_MEAN;
                    s_arrSolve[(int)Stat.E_SOLVE_STAT_CRT_DATA.Y_ARITHMETIC_MEAN] = Y_ARITHMETIC_MEAN;
                }

                {
                    s_arrSolve[(int)Stat.E_SOLVE_STAT_CRT_DATA.REG_TYPE1_COEF_B] = REG_TYPE1_COEF_B;
                }

                {
                    s_arrSolve[(int)Stat.E_SOLVE_STAT_CRT_DATA.SUM_X2] = SUM_X2;
                    s_arrSolve[(int)Stat.E_SOLVE_STAT_CRT_DATA.SUM_X] = SUM_X;
                    s_arrSolve[(int)Stat.E_SOLVE_STAT_CRT_DATA.N_COUNT] = N_COUNT;

                    s_arrSolve[(int)Stat.E_SOLVE_STAT_CRT_DATA.SUM_Y2] = SUM_Y2;
                    s_arrSolve[(int)Stat.E_SOLVE_STAT_CRT_DATA.SUM_Y] = SUM_Y;

                    s_arrSolve[(int)Stat.E_SOLVE_STAT_CRT_DATA.SUM_XY] = SUM_XY;

                    s_arrSolve[(int)Stat.E_SOLVE_STAT_CRT_DATA.SUM_X3] = SUM_X3;
                    s_arrSolve[(int)Stat.E_SOLVE_STAT_CRT_DATA.SUM_X2_Y] = SUM_X2_Y;
                    s_arrSolve[(int)Stat.E_SOLVE_STAT_CRT_DATA.SUM_X4] = SUM_X4;

                    s_arrSolve[(int)Stat.E_SOLVE_STAT_CRT_DATA.REG_TYPE2_COEF_B] = REG_TYPE2_COEF_B;
                    s_arrSolve[(int)Stat.E_SOLVE_STAT_CRT_DATA.REG_TYPE2_COEF_C] = REG_TYPE2_COEF_C;
                }
            }

            private static INumericData X_CRT(StatSolveHelper helper)
            {
                return helper.m_dataManager.GetDataItemForSolve(0);
            }
            private static INumericData Y_CRT(StatSolveHelper helper)
            {
                return helper.m_dataManager.GetDataItemForSolve(1);
            }

            /// <summary>
            /// Sum of squared deviations from the mean, expanded as Σv² − 2·mean·Σv + n·mean² so it
            /// needs only the updated sums. For x values 1, 2, 3 with frequency 1: Σx²=14, Σx=6,
            /// n=3 and mean=2 give 14 − 24 + 12 = 2, which matches 1+0+1.
            /// </summary>
            private static INumericData TopVariance(int idx, StatSolveHelper helper)
            {
                bool isX = idx == 0;

                var nCount = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.N_COUNT);
                var sumXY = helper.GetSolveStatCrtData(isX ? E_SOLVE_STAT_CRT_DATA.SUM_X : E_SOLVE_STAT_CRT_DATA.SUM_Y);
                var sumXYSq = helper.GetSolveStatCrtData(isX ? E_SOLVE_STAT_CRT_DATA.SUM_X2 : E_SOLVE_STAT_CRT_DATA.SUM_Y2);
                var arithMean = helper.GetSolveStatCrtData(isX ? E_SOLVE_STAT_CRT_DATA.X_ARITHMETIC_MEAN : E_SOLVE_STAT_CRT_DATA.Y_ARITHMETIC_MEAN);

                return SMathBasic.ADD(
                            SMathBasic.SUBTRACT(
                                sumXYSq,
                                SMathBasic.MULT(
                                    SMathBasic.MULT(
                                        s_two,
                                        arithMean),

                                    sumXY)),
                            SMathBasic.MULT(nCount, SMathBasic.X_SQUARE(arithMean)));
            }
            /// <summary>
            /// The new Σv² is the stored total combined with v²·freq; adding x=3 with frequency 2
            /// to a stored 5 gives 5 + 18 = 23.
            /// </summary>
            private static INumericData SumSq(int idx, StatSolveHelper helper)
            {
                bool isX = idx == 0;

                var x_or_y = helper.GetSolveStatCrtData(isX ? E_SOLVE_STAT_CRT_DATA.X_CRT : E_SOLVE_STAT_CRT_DATA.Y_CRT);
                var freq = helper.m_dataManager.NumFreq;
                var sum = helper.m_dataManager.GetVipVar(isX ? E_VIP_VAR_ALL.SUM_X2 : E_VIP_VAR_ALL.SUM_Y2);

                return helper.m_funcAddSolve(sum,
                            SMathBasic.MULT(SMathBasic.X_SQUARE(x_or_y), freq));
            }
            /// <summary>
            /// The new Σv is the stored total combined with v·freq. The row value used is the one
            /// after any inversion applied by GetDataItemForSolve.
            /// </summary>
            private static INumericData Sum(int idx, StatSolveHelper helper)
            {
                bool isX = idx == 0;

                var x_or_y = helper.GetSolveStatCrtData(isX ? E_SOLVE_STAT_CRT_DATA.X_CRT : E_SOLVE_STAT_CRT_DATA.Y_CRT);
                var freq = helper.m_dataManager.NumFreq;
                var sum = helper.m_dataManager.GetVipVar(isX ? E_VIP_VAR_ALL.SUM_X : E_VIP_VAR_ALL.SUM_Y);

                return helper.m_funcAddSolve(sum,
                            SMathBasic.MULT(x_or_y, freq));
            }
            /// <summary>
            /// Mean from the updated sum and count; n is the accumulated frequency, not the number
            /// of rows.
            /// </summary>
            private static INumericData ArithmeticMean(int idx, StatSolveHelper helper)
            {
                bool isX = idx == 0;

                var sum = helper.GetSolveStatCrtData(isX ? E_SOLVE_STAT_CRT_DATA.SUM_X : E_SOLVE_STAT_CRT_DATA.SUM_Y);
                var nCount = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.N_COUNT);

                return SMathBasic.DIV(sum, nCount);
            }

            private static INumericData X_TOP_VARIANCE(StatSolveHelper helper)
            {
                return TopVariance(0, helper);
            }
            private static INumericData Y_TOP_VARIANCE(StatSolveHelper helper)
            {
                return TopVariance(1, helper);
            }

            private static INumericData X_ARITHMETIC_MEAN(StatSolveHelper helper)
            {
                return ArithmeticMean(0, helper);
            }
            private static INumericData Y_ARITHMETIC_MEAN(StatSolveHelper helper)
            {
                return ArithmeticMean(1, helper);
            }

            /// <summary>
            /// Least-squares slope (nΣxy − ΣxΣy)/(nΣx² − (Σx)²) from the updated sums. For points
            /// (1,2), (2,4), (3,6): (3·28 − 6·12)/(3·14 − 36) = 12/6 = 2.
            /// </summary>
            private static INumericData REG_TYPE1_COEF_B(StatSolveHelper helper)
            {
                var nCount = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.N_COUNT);

                var sumXY = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_XY);
                var sumX = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_X);
                var sumY = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_Y);
                var sumX2 = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_X2);

                return SMathBasic.DIV(
                            SMathBasic.SUBTRACT(
                                SMathBasic.MULT(nCount, sumXY),
                                SMathBasic.MULT(sumX, sumY)
                                ),
                            SMathBasic.SUBTRACT(
                                SMathBasic.MULT(nCount, sumX2),
                                SMathBasic.X_SQUARE(sumX)
                                ));
            }

            /// <summary>
            /// The count grows or shrinks by the row's frequency, so a row with frequency 3 changes
            /// n by 3.
            /// </summary>
            private static INumericData N_COUNT(StatSolveHelper helper)
            {
                return helper.m_funcAddSolve(
                        helper.m_dataManager.GetVipVar(E_VIP_VAR_ALL.N_COUNT),
                        helper.m_dataManager.NumFreq);
            }
            private static INumericData SUM_X2(StatSolveHelper helper)
            {
                return SumSq(0, helper);
            }
            private static INumericData SUM_X(StatSolveHelper helper)
            {
                return Sum(0, helper);
            }
            private static INumericData SUM_Y2(StatSolveHelper helper)
            {
                return SumSq(1, helper);
            }
            private static INumericData SUM_Y(StatSolveHelper helper)
            {
                return Sum(1, helper);
            }

            /// <summary>
            /// Σxy gains or loses x·y·freq. The x and y used are the solve-ready values, so
            /// inverted fields enter in converted form.
            /// </summary>
            private static INumericData SUM_XY(StatSolveHelper helper)
            {
                var x = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.X_CRT);
                var y = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.Y_CRT);
                var freq = helper.m_dataManager.NumFreq;
                var sum = helper.m_dataManager.GetVipVar(E_VIP_VAR_ALL.SUM_XY);

                return helper.m_funcAddSolve(
                        sum,
                        SMathBasic.MULT(
                            SMathBasic.MULT(x, y), freq));
            }
            /// <summary>
            /// Σx³, Σx²y and Σx⁴ follow the same pattern and feed the quadratic regression.
            /// </summary>
            private static INumericData SUM_X3(StatSolveHelper helper)
            {
                var x = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.X_CRT);
                var freq = helper.m_dataManager.NumFreq;
                var sum = helper.m_dataManager.GetVipVar(E_VIP_VAR_ALL.SUM_X3);

                return helper.m_funcAddSolve(sum,
                        SMathBasic.MULT(SMathBasic.X_CUBE(x), freq));
            }
            private static INumericData SUM_X2_Y(StatSolveHelper helper)
            {
                var x = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.X_CRT);
                var y = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.Y_CRT);
                var freq = helper.m_dataManager.NumFreq;
                var sum = helper.m_dataManager.GetVipVar(E_VIP_VAR_ALL.SUM_X2_Y);

                return helper.m_funcAddSolve(
                        sum,
                        SMathBasic.MULT(
                            SMathBasic.MULT(SMathBasic.X_SQUARE(x), y)
                            , freq));
            }
            private static INumericData SUM_X4(StatSolveHelper helper)
            {
                var x = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.X_CRT);
                var freq = helper.m_dataManager.NumFreq;
                var sum = helper.m_dataManager.GetVipVar(E_VIP_VAR_ALL.SUM_X4);

                return helper.m_funcAddSolve(sum,
                        SMathBasic.MULT(
                            SMathBasic.X_SQUARE(SMathBasic.X_SQUARE(x)), freq));
            }

            /// <summary>
            /// Coefficient of x² in the quadratic least-squares fit, written as a ratio of two
            /// expanded sums of the updated totals. For y = x² at x = 0, 1, 2: n=3, Σx=3, Σx²=5,
            /// Σx³=9, Σx⁴=17, Σy=5, Σxy=9 and Σx²y=17. The numerator works out to −12 − 270 + 125 +
            /// 153 = −4 and the denominator to −12 + 153 − 270 + 125 = −4, giving 1.
            /// </summary>
            private static INumericData REG_TYPE2_COEF_C(StatSolveHelper helper)
            {
                var sumX4 = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_X4);
                
                var sumX3 = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_X3);
                var sumX2 = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_X2);
                var sumX = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_X);
                var sumY = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_Y);

                var sumXY = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_XY);
                var sumX2Y = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_X2_Y);
                var nCount = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.N_COUNT);

                //variable reused to reduce variable creation
                var numerator = SMathBasic.MULT(nCount, SMathBasic.SUBTRACT(
                    SMathBasic.MULT(sumXY, sumX3),
                    SMathBasic.MULT(sumX2, sumX2Y)));

                var temp = SMathBasic.MULT(sumX, SMathBasic.ADD(
                    SMathBasic.MULT(sumY, sumX3),
                    SMathBasic.MULT(sumXY, sumX2)));

                numerator = SMathBasic.SUBTRACT(numerator, temp);

                temp = SMathBasic.MULT(sumY, SMathBasic.X_SQUARE(sumX2));
                var temp2 = SMathBasic.MULT(SMathBasic.X_SQUARE(sumX), sumX2Y);

                numerator = SMathBasic.ADD(SMathBasic.ADD(numerator, temp), temp2);

                var denominator = SMathBasic.MULT(nCount,
                                SMathBasic.SUBTRACT(
                                    SMathBasic.X_SQUARE(sumX3),
                                    SMathBasic.MULT(sumX2, sumX4)));

                temp = SMathBasic.MULT(SMathBasic.X_SQUARE(sumX), sumX4);

                denominator = SMathBasic.ADD(denominator, temp);

                // Builds the 2·Σx·Σx²·Σx³ term that is subtracted next.
                temp = SMathBasic.MULT(SMathBasic.MULT(SMathBasic.MULT(NumDecimal.Create(2.0), sumX), sumX2), sumX3);

                temp2 = SMathBasic.X_CUBE(sumX2);

                denominator = SMathBasic.ADD(SMathBasic.SUBTRACT(denominator, temp), temp2);

                return SMathBasic.DIV(numerator, denominator);
            }
            /// <summary>
            /// Linear coefficient of the quadratic fit. It takes the x² coefficient from the cache,
            /// so REG_TYPE2_COEF_C is solved first if needed. With the same y = x² data and c = 1,
            /// the numerator is 3·(9 − 9) + 1·3·5 − 5·3 = 0 and the denominator 15 − 9 = 6, giving
            /// 0.
            /// </summary>
            private static INumericData REG_TYPE2_COEF_B(StatSolveHelper helper)
            {
                var sumX3 = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_X3);
                var sumX2 = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_X2);
                var sumX = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_X);

                var sumY = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_Y);
                var sumXY = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.SUM_XY);

                var nCount = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.N_COUNT);

                var coefC = helper.GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA.REG_TYPE2_COEF_C);

                INumericData temp;
                INumericData numerator = SMathBasic.MULT(nCount,
                                    SMathBasic.SUBTRACT(sumXY,
                                    SMathBasic.MULT(coefC, sumX3)));

                temp = SMathBasic.MULT(SMathBasic.MULT(coefC, sumX), sumX2);

                numerator = SMathBasic.SUBTRACT(SMathBasic.ADD(numerator, temp),
                                SMathBasic.MULT(sumY, sumX));

                INumericData denominator = SMathBasic.SUBTRACT(
                        SMathBasic.MULT(nCount, sumX2),
                        SMathBasic.X_SQUARE(sumX));

                return SMathBasic.DIV(numerator, denominator);
            }
        }

        /// <summary>
        /// Cache of solved items for the current setup; null marks an item not yet solved.
        /// </summary>
        private INumericData[] m_arrSolveStatCrtData;

        /// <summary>
        /// Solves an item on first request and returns the stored value afterward. Solvers call
        /// this for their own inputs, so asking for one item can fill several slots.
        /// </summary>
        public INumericData GetSolveStatCrtData(E_SOLVE_STAT_CRT_DATA item)
        {
            if (this.m_arrSolveStatCrtData[(int)item] == null)
            {
                this.m_arrSolveStatCrtData[(int)item] = StatSolveHelper.SOLVE_STAT_CRT_DATA.Solve(this, item);
            }
            return this.m_arrSolveStatCrtData[(int)item];
        }
        
        /// <summary>
        /// Must run before solving: it clears results left by an earlier add or remove, then picks
        /// whether row contributions are added or subtracted.
        /// </summary>
        public void SetupSolve(bool isAdd)
        {
            ResetArrSolveStatCrtData();

            this.m_funcAddSolve = SMathBasic.GetAdd(isAdd);
        }

        public void ResetArrSolveStatCrtData()
        {
            SS.AssignArray1DWithValue<INumericData>(this.m_arrSolveStatCrtData, null);
        }

        /// <summary>
        /// Reads and writes go through MapVipVar to the same slot order the manager uses.
        /// </summary>
        public double GetMathErrorVipVar(E_VIP_VAR_ALL item)
        {
            return this.m_arrMathErrorVipVar[(int)this.m_dataManager.MapVipVar[item]];
        }
        public void SetMathErrorVipVar(E_VIP_VAR_ALL item, double value)
        {
            this.m_arrMathErrorVipVar[(int)this.m_dataManager.MapVipVar[item]] = value;
        }

        /// <summary>
        /// Copies the DecimalData of each VIP variable into its slot, in InvMapVipVar order.
        /// </summary>
        private void ResetArrMathErrorVipVar()
        {
            var invMap = this.m_dataManager.InvMapVipVar;
            for (int i = 0; i < invMap.Length; ++i)
            {
                this.m_arrMathErrorVipVar[i] = this.m_dataManager.GetVipVar(invMap[i]).DecimalData;
            }
        }

        /// <summary>
        /// Refreshes the snapshot from the manager's current VIP values, then picks SS.Add or
        /// SS.Subtract for FuncAddMathError.
        /// </summary>
        public void SetupMathError(bool isAdd)
        {
            ResetArrMathErrorVipVar();

            if (isAdd)
            {
                this.m_funcAddMathError = SS.Add;
            }
            else
            {
                this.m_funcAddMathError = SS.Subtract;
            }
        }
    }
}
