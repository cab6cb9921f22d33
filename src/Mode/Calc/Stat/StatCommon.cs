/*
 * Builds, once in the static constructor, the lookup tables that the statistics mode uses for its
 * summary sums, its statistic results, its one-argument estimate functions and its three
 * normal-distribution functions. Each table is a set of parallel arrays indexed by the int value
 * of an enum item. CommonInitInputKey turns a mode's own ordering of those items into position
 * maps and key displays, and wires the extended keys to the solvers here. A key pushed from a menu
 * therefore carries a position that is later mapped back to its item. Menu click handlers push
 * such keys, and the estimate solvers read statistics through s_crtData, so SetCurrentData must
 * run before those clicks or evaluations. The distribution functions read a fixed table of
 * cumulative values stepped by 0.01 in z.
 */
using Calculator.Mode.Calc.Eqn;
using System;
using System.Collections.Generic;

namespace Calculator.Mode.Calc.Stat
{
    /// <summary>
    /// All members are static and shared by every statistics mode instance; which instance the
    /// handlers and solvers serve is decided only by the last SetCurrentData call.
    /// </summary>
    internal static class StatCommon
    {
        public const int MAX_DATA_EDIT_COUNT = 80;

        /// <summary>
        /// Passed to NumberTypeDataManagerExtraInfo.Create by KEY_Z_VIP_VAR and KEY_Z_STAT_VAR;
        /// these ids are the only argument in which those two key factories differ.
        /// </summary>
        public const int ID_NUM_VIP_VAR = 3;
        public const int ID_NUM_STAT_VAR = 4;

        /// <summary>
        /// Axis positions handed to GetDataItemForSolve. IDX_Y is defined from IDX_X so the pair
        /// stays 0 and 1, and GetValueForSolveXY can swap one for the other.
        /// </summary>
        public const int IDX_X = 0;
        public const int IDX_Y = IDX_X + 1;

        //stat variable:
        private const char COEF_A = 'A';
        /// <summary>
        /// Letters put before the formula text in coefficient key messages by
        /// PushStatVarInputKey_Coef; COEF_B, for example, gives a message that starts with "B in
        /// [".
        /// </summary>
        private const char COEF_B = 'B';
        private const char COEF_C = 'C';

        /// <summary>
        /// Runs once before any member is first used. s_arrStdNrmDistrTable is a field initializer,
        /// so it is already set before this body runs. s_map and s_dispDistrFunc are built first
        /// because CommonInitInputKey hands both to every mode. An exception here, such as a
        /// repeated dictionary key or an enum value at or beyond a table's SIZE, surfaces as
        /// TypeInitializationException and leaves the class unusable.
        /// </summary>
        static StatCommon()
        {
            s_map = new KeySharedMap(CreateArrMatchSimple(), CreateArrMatchExtend());
            s_dispDistrFunc = InitDisp_Z_DISTR_FUNC();

            // Each of the table initialisers writes only its own arrays, so their order among
            // themselves does not matter. The two menu initialisers come last.
            Init_VIP_VAR_ALL();
            Init_STAT_VAR_ALL();
            Init_STAT_VAR_FUNC_A_ALL();
            Init_COMMON_MENU_DISP();
            InitMenuClear();
            InitMenuDistr();
        }

        //====================
        //====================
        #region VipVar
        public static E_BLOCK_ITEM[] DISP_VIP_VAR(E_VIP_VAR_ALL item)
        {
            return s_arrDispVipVar[(int)item];
        }
        public static string MSG_VIP_VAR(E_VIP_VAR_ALL item)
        {
            return s_arrMsgVipVar[(int)item];
        }
        public static INumericData DefaultValueVipVar(E_VIP_VAR_ALL item)
        {
            return s_arrDefaultValueVipVar[(int)item];
        }
        public static INumericData SolveVipVar(StatSolveHelper helper, E_VIP_VAR_ALL item)
        {
            // Invokes the CalcStat_Math delegate stored for the item with the caller's helper. The
            // result is whatever that delegate returns; DefaultValueVipVar is not consulted here.
            return s_arrSolveVipVar[(int)item](helper);
        }
        public static double CheckVipVar(StatSolveHelper helper, E_VIP_VAR_ALL item)
        {
            // Same dispatch as SolveVipVar, but through the check delegates, which return a
            // double.
            return s_arrCheckVipVar[(int)item](helper);
        }

        /// <summary>
        /// Parallel tables sharing one index, (int)E_VIP_VAR_ALL. Only Init_VIP_VAR_ALL fills them,
        /// and any slot it does not write stays null.
        /// </summary>
        static E_BLOCK_ITEM[][] s_arrDispVipVar;
        static string[] s_arrMsgVipVar;
        static INumericData[] s_arrDefaultValueVipVar;
        static Func<StatSolveHelper, INumericData>[] s_arrSolveVipVar;
        static Func<StatSolveHelper, double>[] s_arrCheckVipVar;

        /// <summary>
        /// Fills all nine slots with one block per item. Each block sets the glyph sequence, the
        /// plain-text message, a default of NumDecimal.Zero, and the solve and check delegates. To
        /// add an item, raise SIZE and add a block; a block whose enum value is not below SIZE
        /// throws during static construction.
        /// </summary>
        private static void Init_VIP_VAR_ALL()
        {
            // Must be at least the highest E_VIP_VAR_ALL value plus one; nine blocks follow.
            const int SIZE = 9;

            s_arrDispVipVar = new E_BLOCK_ITEM[SIZE][];
            s_arrMsgVipVar = new string[SIZE];
            s_arrDefaultValueVipVar = new INumericData[SIZE];
            s_arrSolveVipVar = new Func<StatSolveHelper, INumericData>[SIZE];
            s_arrCheckVipVar = new Func<StatSolveHelper, double>[SIZE];

            //N_COUNT___________________________________________________________________
            var item = E_VIP_VAR_ALL.N_COUNT;

            SS.SetDispItem(s_arrDispVipVar, item,
                new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_LWC_N });

            s_arrMsgVipVar[(int)item] = "n";
            // Every VIP default is NumDecimal.Zero, unlike the statistic defaults in
            // Init_STAT_VAR_ALL, which are all NumDecimal.MathError.
            s_arrDefaultValueVipVar[(int)item] = NumDecimal.Zero;

            s_arrSolveVipVar[(int)item] = CalcStat_Math.N_COUNT;
            s_arrCheckVipVar[(int)item] = CalcStat_Math.CheckVipVar_N_COUNT;

            //SUM_X2___________________________________________________________________
            item = E_VIP_VAR_ALL.SUM_X2;

            // The superscript glyph follows its letter, so Σx² takes three blocks: sigma, x,
            // superscript two. The message string below gives the same symbol as text.
            SS.SetDispItem(s_arrDispVipVar, item,
                new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_SP_SIGMA_SUM, E_BLOCK_ITEM.LTR_LWC_X, E_BLOCK_ITEM.SM_SS_TWO });

            s_arrMsgVipVar[(int)item] = "Σx²";
            s_arrDefaultValueVipVar[(int)item] = NumDecimal.Zero;

            s_arrSolveVipVar[(int)item] = CalcStat_Math.SUM_X2;
            s_arrCheckVipVar[(int)item] = CalcStat_Math.CheckVipVar_SUM_X2;

            //SUM_X___________________________________________________________________
            item = E_VIP_VAR_ALL.SUM_X;

            SS.SetDispItem(s_arrDispVipVar, item,
                new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_SP_SIGMA_SUM, E_BLOCK_ITEM.LTR_LWC_X });

            s_arrMsgVipVar[(int)item] = "Σx";
            s_arrDefaultValueVipVar[(int)item] = NumDecimal.Zero;

            s_arrSolveVipVar[(int)item] = CalcStat_Math.SUM_X;
            s_arrCheckVipVar[(int)item] = CalcStat_Math.CheckVipVar_SUM_X;

            //SUM_Y2___________________________________________________________________
            item = E_VIP_VAR_ALL.SUM_Y2;

            SS.SetDispItem(s_arrDispVipVar, item,
                new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_SP_SIGMA_SUM, E_BLOCK_ITEM.LTR_LWC_Y, E_BLOCK_ITEM.SM_SS_TWO });

            s_arrMsgVipVar[(int)item] = "Σy²";
            s_arrDefaultValueVipVar[(int)item] = NumDecimal.Zero;

            s_arrSolveVipVar[(int)item] = CalcStat_Math.SUM_Y2;
            s_arrCheckVipVar[(int)item] = CalcStat_Math.CheckVipVar_SUM_Y2;

            //SUM_Y_________________________________________________________________
            item = E_VIP_VAR_ALL.SUM_Y;

            SS.SetDispItem(s_arrDispVipVar, item,
                new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_SP_SIGMA_SUM, E_BLOCK_ITEM.LTR_LWC_Y });

            s_arrMsgVipVar[(int)item] = "Σy";
            s_arrDefaultValueVipVar[(int)item] = NumDecimal.Zero;

            s_arrSolveVipVar[(int)item] = CalcStat_Math.SUM_Y;
            s_arrCheckVipVar[(int)item] = CalcStat_Math.CheckVipVar_SUM_Y;

            //SUM_XY_________________________________________________________________
            item = E_VIP_VAR_ALL.SUM_XY;

            SS.SetDispItem(s_arrDispVipVar, item,
                new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_SP_SIGMA_SUM, E_BLOCK_ITEM.LTR_LWC_X, E_BLOCK_ITEM.LTR_LWC_Y });

            s_arrMsgVipVar[(int)item] = "Σxy";
            s_arrDefaultValueVipVar[(int)item] = NumDecimal.Zero;

            s_arrSolveVipVar[(int)item] = CalcStat_Math.SUM_XY;
            s_arrCheckVipVar[(int)item] = CalcStat_Math.CheckVipVar_SUM_XY;

            //SUM_X3_________________________________________________________________
            item = E_VIP_VAR_ALL.SUM_X3;

            SS.SetDispItem(s_arrDispVipVar, item,
                new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_SP_SIGMA_SUM, E_BLOCK_ITEM.LTR_LWC_X, E_BLOCK_ITEM.SM_SS_THREE });

            s_arrMsgVipVar[(int)item] = "Σx³";
            s_arrDefaultValueVipVar[(int)item] = NumDecimal.Zero;

            s_arrSolveVipVar[(int)item] = CalcStat_Math.SUM_X3;
            s_arrCheckVipVar[(int)item] = CalcStat_Math.CheckVipVar_SUM_X3;

            //SUM_X2_Y___________________________________________________________________
            item = E_VIP_VAR_ALL.SUM_X2_Y;

            // Σx²y keeps the superscript right after x and before y, four blocks in all, in the
            // same order as its message.
            SS.SetDispItem(s_arrDispVipVar, item,
                new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_SP_SIGMA_SUM, E_BLOCK_ITEM.LTR_LWC_X, E_BLOCK_ITEM.SM_SS_TWO,
                                     E_BLOCK_ITEM.LTR_LWC_Y});

            s_arrMsgVipVar[(int)item] = "Σx²y";
            s_arrDefaultValueVipVar[(int)item] = NumDecimal.Zero;

            s_arrSolveVipVar[(int)item] = CalcStat_Math.SUM_X2_Y;
            s_arrCheckVipVar[(int)item] = CalcStat_Math.CheckVipVar_SUM_X2_Y;

            //SUM_X4___________________________________________________________________
            item = E_VIP_VAR_ALL.SUM_X4;

            SS.SetDispItem(s_arrDispVipVar, item,
                new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_SP_SIGMA_SUM, E_BLOCK_ITEM.LTR_LWC_X, E_BLOCK_ITEM.SM_SS_FOUR});

            s_arrMsgVipVar[(int)item] = "Σx⁴";
            s_arrDefaultValueVipVar[(int)item] = NumDecimal.Zero;

            s_arrSolveVipVar[(int)item] = CalcStat_Math.SUM_X4;
            s_arrCheckVipVar[(int)item] = CalcStat_Math.CheckVipVar_SUM_X4;
        }
        #endregion

        #region StatVar
        /// <summary>
        /// Used only by InitDisp_Z_STAT_VAR in this class. The statistic accessors index the
        /// twelve-slot tables by (int)item with no range check.
        /// </summary>
        private static E_BLOCK_ITEM[] DISP_STAT_VAR(E_STAT_VAR_ALL item)
        {
            return s_arrDispStatVar[(int)item];
        }
        public static string MSG_STAT_VAR(E_STAT_VAR_ALL item)
        {
            return s_arrMsgStatVar[(int)item];
        }
        public static INumericData DefaultValueStatVar(E_STAT_VAR_ALL item)
        {
            return s_arrDefaultValueStatVar[(int)item];
        }
        /// <summary>
        /// Dispatches to the CalcStat_Math solver for the item with the caller's helper. Unlike the
        /// VIP family, statistics have no check delegate.
        /// </summary>
        public static INumericData SolveStatVar(StatSolveHelper helper, E_STAT_VAR_ALL item)
        {
            return s_arrSolveStatVar[(int)item](helper);
        }
        static E_BLOCK_ITEM[][] s_arrDispStatVar;
        static string[] s_arrMsgStatVar;
        static INumericData[] s_arrDefaultValueStatVar;
        static Func<StatSolveHelper, INumericData>[] s_arrSolveStatVar;

        /// <summary>
        /// Fills twelve slots, and every statistic default is NumDecimal.MathError. The parabola A
        /// and B blocks come after their line counterparts because they reuse those slots' glyph
        /// arrays and defaults. Moving them above REG_TYPE1_COEF_A or REG_TYPE1_COEF_B would copy
        /// nulls.
        /// </summary>
        private static void Init_STAT_VAR_ALL()
        {
            const int SIZE = 12;

            s_arrDispStatVar = new E_BLOCK_ITEM[SIZE][];
            s_arrMsgStatVar = new string[SIZE];
            s_arrDefaultValueStatVar = new INumericData[SIZE];
            s_arrSolveStatVar = new Func<StatSolveHelper, INumericData>[SIZE];

            //X_ARITHMETIC_MEAN___________________________________________
            var item = E_STAT_VAR_ALL.X_ARITHMETIC_MEAN;

            SS.SetDispItem(s_arrDispStatVar, item,
                new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_SP_XBAR });

            s_arrMsgStatVar[(int)item] = "X Arithmetic Mean";
            s_arrDefaultValueStatVar[(int)item] = NumDecimal.MathError;

            // Solvers come from CalcStat_Math and receive the StatSolveHelper that SolveStatVar is
            // given.
            s_arrSolveStatVar[(int)item] = CalcStat_Math.X_ARITHMETIC_MEAN;

            //X_POPULA_SD___________________________________________

            item = E_STAT_VAR_ALL.X_POPULA_SD;

            SS.SetDispItem(s_arrDispStatVar, item,
                new E_BLOCK_ITEM[] {
                    E_BLOCK_ITEM.LTR_LWC_X,
                    E_BLOCK_ITEM.LTR_SP_SIGMA,
                    E_BLOCK_ITEM.LTR_LWC_N
                });

            s_arrMsgStatVar[(int)item] = "X Population Standard Deviation";
            s_arrDefaultValueStatVar[(int)item] = NumDecimal.MathError;

            s_arrSolveStatVar[(int)item] = CalcStat_Math.X_POPULA_SD;

            //X_SAMPLE_SD___________________________________________

            item = E_STAT_VAR_ALL.X_SAMPLE_SD;

            // Sample deviation differs from population deviation only by the SM_NEG_ONE block
            // appended after n, both here and in the SD_X menu screen.
            SS.SetDispItem(s_arrDispStatVar, item,
               new E_BLOCK_ITEM[] {
                    E_BLOCK_ITEM.LTR_LWC_X,
                    E_BLOCK_ITEM.LTR_SP_SIGMA,
                    E_BLOCK_ITEM.LTR_LWC_N,
                    E_BLOCK_ITEM.SM_NEG_ONE
               });

            s_arrMsgStatVar[(int)item] = "X Sample Standard Deviation";
            s_arrDefaultValueStatVar[(int)item] = NumDecimal.MathError;

            s_arrSolveStatVar[(int)item] = CalcStat_Math.X_SAMPLE_SD;

            //Y_ARITHMETIC_MEAN___________________________________________
            item = E_STAT_VAR_ALL.Y_ARITHMETIC_MEAN;

            SS.SetDispItem(s_arrDispStatVar, item,
                new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_SP_YBAR });

            s_arrMsgStatVar[(int)item] = "Y Arithmetic Mean";
            s_arrDefaultValueStatVar[(int)item] = NumDecimal.MathError;

            s_arrSolveStatVar[(int)item] = CalcStat_Math.Y_ARITHMETIC_MEAN;

            //Y_POPULA_SD___________________________________________

            item = E_STAT_VAR_ALL.Y_POPULA_SD;

            SS.SetDispItem(s_arrDispStatVar, item,
                new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_LWC_Y,
                                     E_BLOCK_ITEM.LTR_SP_SIGMA,
                                     E_BLOCK_ITEM.LTR_LWC_N });

            s_arrMsgStatVar[(int)item] = "Y Population Standard Deviation";
            s_arrDefaultValueStatVar[(int)item] = NumDecimal.MathError;

            s_arrSolveStatVar[(int)item] = CalcStat_Math.Y_POPULA_SD;

            //Y_SAMPLE_SD___________________________________________
            item = E_STAT_VAR_ALL.Y_SAMPLE_SD;

            SS.SetDispItem(s_arrDispStatVar, item,
                new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_LWC_Y,
                                     E_BLOCK_ITEM.LTR_SP_SIGMA,
                                     E_BLOCK_ITEM.LTR_LWC_N,
                                     E_BLOCK_ITEM.SM_NEG_ONE });

            s_arrMsgStatVar[(int)item] = "Y Sample Standard Deviation";
            s_arrDefaultValueStatVar[(int)item] = NumDecimal.MathError;

            s_arrSolveStatVar[(int)item] = CalcStat_Math.Y_SAMPLE_SD;

            //REG_TYPE1_COEF_A________________________________
            item = E_STAT_VAR_ALL.REG_TYPE1_COEF_A;

            // Line coefficients use the small capital letter glyphs, which the parabola A and B
            // slots later share.
            SS.SetDispItem(s_arrDispStatVar, item,
                new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_TINY_UPC_A });

            s_arrMsgStatVar[(int)item] = "Coefficient A (Line)";
            s_arrDefaultValueStatVar[(int)item] = NumDecimal.MathError;

            s_arrSolveStatVar[(int)item] = CalcStat_Math.REG_TYPE1_COEF_A;

            //REG_TYPE1_COEF_B________________________________
            item = E_STAT_VAR_ALL.REG_TYPE1_COEF_B;

            SS.SetDispItem(s_arrDispStatVar, item,
               new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_TINY_UPC_B });

            s_arrMsgStatVar[(int)item] = "Coefficient B (Line)";
            s_arrDefaultValueStatVar[(int)item] = NumDecimal.MathError;

            s_arrSolveStatVar[(int)item] = CalcStat_Math.REG_TYPE1_COEF_B;

            //COR_COEF_R________________________________
            item = E_STAT_VAR_ALL.COR_COEF_R;

            SS.SetDispItem(s_arrDispStatVar, item,
                new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_LWC_R });

            s_arrMsgStatVar[(int)item] = "Correlation coefficient r";
            s_arrDefaultValueStatVar[(int)item] = NumDecimal.MathError;

            s_arrSolveStatVar[(int)item] = CalcStat_Math.COR_COEF_R;

            //REG_TYPE2_COEF_A________________________________
            item = E_STAT_VAR_ALL.REG_TYPE2_COEF_A;

            // Stores the same array object as REG_TYPE1_COEF_A, not a copy, so the line key A and
            // the parabola key A show identical glyphs, and any change to that array's contents
            // shows in both.
            s_arrDispStatVar[(int)item] = s_arrDispStatVar[(int)E_STAT_VAR_ALL.REG_TYPE1_COEF_A];

            s_arrMsgStatVar[(int)item] = "Coefficient A (Parabola)";
            // Copies the line coefficient's default, which was set just above to
            // NumDecimal.MathError.
            s_arrDefaultValueStatVar[(int)item] = s_arrDefaultValueStatVar[(int)E_STAT_VAR_ALL.REG_TYPE1_COEF_A];

            s_arrSolveStatVar[(int)item] = CalcStat_Math.REG_TYPE2_COEF_A;

            //REG_TYPE2_COEF_B________________________________
            item = E_STAT_VAR_ALL.REG_TYPE2_COEF_B;

            // Shares REG_TYPE1_COEF_B's glyph array and, below, its default, in the same way as A.
            s_arrDispStatVar[(int)item] = s_arrDispStatVar[(int)E_STAT_VAR_ALL.REG_TYPE1_COEF_B];

            s_arrMsgStatVar[(int)item] = "Coefficient B (Parabola)";
            s_arrDefaultValueStatVar[(int)item] = s_arrDefaultValueStatVar[(int)E_STAT_VAR_ALL.REG_TYPE1_COEF_B];

            s_arrSolveStatVar[(int)item] = CalcStat_Math.REG_TYPE2_COEF_B;

            //REG_TYPE2_COEF_C________________________________
            item = E_STAT_VAR_ALL.REG_TYPE2_COEF_C;

            // C has no line counterpart, so it gets its own glyph array and its own MathError
            // default.
            SS.SetDispItem(s_arrDispStatVar, item,
               new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_TINY_UPC_C });

            s_arrMsgStatVar[(int)item] = "Coefficient C (Parabola)";
            s_arrDefaultValueStatVar[(int)item] = NumDecimal.MathError;

            s_arrSolveStatVar[(int)item] = CalcStat_Math.REG_TYPE2_COEF_C;
        }
        #endregion

        #region StatVarFuncA
        /// <summary>
        /// Func A tables have six slots indexed by (int)E_STAT_VAR_FUNC_A_ALL, with no range check.
        /// </summary>
        public static E_BLOCK_ITEM[] DISP_STAT_VAR_FUNC_A(E_STAT_VAR_FUNC_A_ALL item)
        {
            return s_arrDispStatVarFuncA[(int)item];
        }
        public static string MSG_STAT_VAR_FUNC_A(E_STAT_VAR_FUNC_A_ALL item)
        {
            return s_arrMsgStatVarFuncA[(int)item];
        }

        static E_BLOCK_ITEM[][] s_arrDispStatVarFuncA;
        static string[] s_arrMsgStatVarFuncA;
        /// <summary>
        /// Each delegate takes the argument array and reads only arr[0]. It is reached through
        /// FuncStatVarFuncA, which Z_STAT_VAR_FUNC_A_LEFT calls.
        /// </summary>
        static Func<INumericData[], INumericData>[] s_arrFuncStatVarFuncA;
        static Func<INumericData[], INumericData> FuncStatVarFuncA(E_STAT_VAR_FUNC_A_ALL item)
        {
            return s_arrFuncStatVarFuncA[(int)item];
        }

        /// <summary>
        /// Fills six slots with glyphs, messages and the FuncA_ methods of this class.
        /// REG_TYPE2_Y_EST is filled last because it reuses the glyph array and message of
        /// REG_TYPE1_Y_EST. Its solver differs and adds the C·x² term.
        /// </summary>
        static void Init_STAT_VAR_FUNC_A_ALL()
        {
            const int SIZE = 6;

            s_arrDispStatVarFuncA = new E_BLOCK_ITEM[SIZE][];
            s_arrMsgStatVarFuncA = new string[SIZE];
            s_arrFuncStatVarFuncA = new Func<INumericData[], INumericData>[SIZE];

            //DISTR_T_______________________________________________________________________
            var item = E_STAT_VAR_FUNC_A_ALL.DISTR_T;

            // An arrow followed by t, paired with the message "Z-score"; its solver standardises a
            // value against the x statistics.
            SS.SetDispItem(s_arrDispStatVarFuncA, item,
                new E_BLOCK_ITEM[] { E_BLOCK_ITEM.ARROW_RIGHT,
                                     E_BLOCK_ITEM.LTR_LWC_T });

            s_arrMsgStatVarFuncA[(int)item] = "Z-score";
            s_arrFuncStatVarFuncA[(int)item] = FuncA_DISTR_T;

            //REG_TYPE1_X_EST_________________________________________________________________________
            item = E_STAT_VAR_FUNC_A_ALL.REG_TYPE1_X_EST;

            SS.SetDispItem(s_arrDispStatVarFuncA, item,
                new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_SP_CIRCFLX_X });

            s_arrMsgStatVarFuncA[(int)item] = "estimated value of x";
            s_arrFuncStatVarFuncA[(int)item] = FuncA_REG_TYPE1_X_EST;

            //REG_TYPE1_Y_EST_________________________________________________________________________
            item = E_STAT_VAR_FUNC_A_ALL.REG_TYPE1_Y_EST;

            SS.SetDispItem(s_arrDispStatVarFuncA, item,
                new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_SP_CIRCFLX_Y });

            s_arrMsgStatVarFuncA[(int)item] = "estimated value of y";
            s_arrFuncStatVarFuncA[(int)item] = FuncA_REG_TYPE1_Y_EST;

            //REG_TYPE2_X1_EST_________________________________________________________________________
            item = E_STAT_VAR_FUNC_A_ALL.REG_TYPE2_X1_EST;

            // Subscripts 1 and 2 tell apart the two roots that SolveQuadRegX can return for one y
            // value.
            SS.SetDispItem(s_arrDispStatVarFuncA, item,
                new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_SP_CIRCFLX_X, E_BLOCK_ITEM.SM_SUBS_1 });

            s_arrMsgStatVarFuncA[(int)item] = "estimated value of x1";
            s_arrFuncStatVarFuncA[(int)item] = FuncA_REG_TYPE2_X1_EST;

            //REG_TYPE2_X2_EST_________________________________________________________________________
            item = E_STAT_VAR_FUNC_A_ALL.REG_TYPE2_X2_EST;

            SS.SetDispItem(s_arrDispStatVarFuncA, item,
                new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_SP_CIRCFLX_X, E_BLOCK_ITEM.SM_SUBS_2 });

            s_arrMsgStatVarFuncA[(int)item] = "estimated value of x2";
            s_arrFuncStatVarFuncA[(int)item] = FuncA_REG_TYPE2_X2_EST;

            //REG_TYPE2_Y_EST_________________________________________________________________________
            item = E_STAT_VAR_FUNC_A_ALL.REG_TYPE2_Y_EST;


            // Same array object as REG_TYPE1_Y_EST, so both ŷ keys display identically and share
            // the message set on the next line.
            s_arrDispStatVarFuncA[(int)item] = s_arrDispStatVarFuncA[(int)E_STAT_VAR_FUNC_A_ALL.REG_TYPE1_Y_EST];

            s_arrMsgStatVarFuncA[(int)item] = s_arrMsgStatVarFuncA[(int)E_STAT_VAR_FUNC_A_ALL.REG_TYPE1_Y_EST];

            s_arrFuncStatVarFuncA[(int)item] = FuncA_REG_TYPE2_Y_EST;

        }

        #endregion

        #region Combination

        /// <summary>
        /// Reorders the VIP glyph arrays into the mode's own order. Slot i gets the display of
        /// arrMap[i], which is the position CommonInitInputKey stores for that item, so the display
        /// picked by a key's position belongs to its item. For arrMap {SUM_X, N_COUNT} the result
        /// is {Σx glyphs, n glyphs}. The arrays are referenced, not copied. An empty arrMap gives
        /// an empty array.
        /// </summary>
        private static E_BLOCK_ITEM[][] InitDisp_Z_VIP_VAR(E_VIP_VAR_ALL[] arrMap)
        {

            var a = new E_BLOCK_ITEM[arrMap.Length][];


            for (var i = 0; i < arrMap.Length; i++)
            {
                a[i] = DISP_VIP_VAR(arrMap[i]);
            }


            return a;


        }

        /// <summary>
        /// Same reordering as InitDisp_Z_VIP_VAR, for statistic displays in the order of the mode's
        /// statistic inverse map.
        /// </summary>
        private static E_BLOCK_ITEM[][] InitDisp_Z_STAT_VAR(E_STAT_VAR_ALL[] arrMap)
        {

            var a = new E_BLOCK_ITEM[arrMap.Length][];


            for (var i = 0; i < arrMap.Length; i++)
            {
                a[i] = DISP_STAT_VAR(arrMap[i]);
            }


            return a;
        }

        /// <summary>
        /// Same reordering for Func A displays. Position i here must match the index that
        /// Z_STAT_VAR_FUNC_A_LEFT later maps back through InvMapStatVarFuncA.
        /// </summary>
        private static E_BLOCK_ITEM[][] InitDisp_Z_STAT_VAR_FUNC_A(E_STAT_VAR_FUNC_A_ALL[] arrMap)
        {

            var a = new E_BLOCK_ITEM[arrMap.Length][];


            for (var i = 0; i < arrMap.Length; i++)
            {
                a[i] = DISP_STAT_VAR_FUNC_A(arrMap[i]);
            }


            return a;


        }



        /// <summary>
        /// Built once in the static constructor from the two match dictionaries and given to every
        /// ModeKeyData that CommonInitInputKey creates, so all statistics modes share this one
        /// instance.
        /// </summary>
        static KeySharedMap s_map;

        /// <summary>
        /// Exposes the same shared instance that CommonInitInputKey passes into each mode's key
        /// data.
        /// </summary>
        public static KeySharedMap Map
        {
            get
            {
                return s_map;
            }
        }

        /// <summary>
        /// Pairs each shared simple key with the E_KEY_SIMPLE member of the same name, boxed as
        /// object. A repeated key makes the collection initializer throw ArgumentException during
        /// static construction. A shared key not listed here is absent from the map given to
        /// KeySharedMap.
        /// </summary>
        static Dictionary<E_KEY_SHARED_SIMPLE, object> CreateArrMatchSimple()
        {
            return new Dictionary<E_KEY_SHARED_SIMPLE, object>()
            {
                { E_KEY_SHARED_SIMPLE.PLUS, E_KEY_SIMPLE.PLUS },
                { E_KEY_SHARED_SIMPLE.IMPLIED_MULT_VAR, E_KEY_SIMPLE.IMPLIED_MULT_VAR },
                { E_KEY_SHARED_SIMPLE.IMPLIED_MULT_FUNC, E_KEY_SIMPLE.IMPLIED_MULT_FUNC },
                { E_KEY_SHARED_SIMPLE.FRACTION_MIX, E_KEY_SIMPLE.FRACTION_MIX },
                { E_KEY_SHARED_SIMPLE.ADD_PERCENT, E_KEY_SIMPLE.ADD_PERCENT },
                { E_KEY_SHARED_SIMPLE.SUBTRACT_PERCENT, E_KEY_SIMPLE.SUBTRACT_PERCENT },
                { E_KEY_SHARED_SIMPLE.MULT_PERCENT, E_KEY_SIMPLE.MULT_PERCENT },
                { E_KEY_SHARED_SIMPLE.DIV_PERCENT, E_KEY_SIMPLE.DIV_PERCENT },
                { E_KEY_SHARED_SIMPLE.MULT_PERCENT_PS, E_KEY_SIMPLE.MULT_PERCENT_PS },
                { E_KEY_SHARED_SIMPLE.MULT_PERCENT_MS, E_KEY_SIMPLE.MULT_PERCENT_MS },
                { E_KEY_SHARED_SIMPLE.NUM_DOT, E_KEY_SIMPLE.NUM_DOT },
                { E_KEY_SHARED_SIMPLE.EXP, E_KEY_SIMPLE.EXP },
                { E_KEY_SHARED_SIMPLE.ANS, E_KEY_SIMPLE.ANS },
                { E_KEY_SHARED_SIMPLE.ADD, E_KEY_SIMPLE.ADD },
                { E_KEY_SHARED_SIMPLE.SUBTRACT, E_KEY_SIMPLE.SUBTRACT },
                { E_KEY_SHARED_SIMPLE.MULT, E_KEY_SIMPLE.MULT },
                { E_KEY_SHARED_SIMPLE.DIV, E_KEY_SIMPLE.DIV },
                { E_KEY_SHARED_SIMPLE.PARENTHESIS_A, E_KEY_SIMPLE.PARENTHESIS_A },
                { E_KEY_SHARED_SIMPLE.PARENTHESIS_B, E_KEY_SIMPLE.PARENTHESIS_B },
                { E_KEY_SHARED_SIMPLE.ABS, E_KEY_SIMPLE.ABS },
                { E_KEY_SHARED_SIMPLE.COMMA, E_KEY_SIMPLE.COMMA },
                { E_KEY_SHARED_SIMPLE.MINUS, E_KEY_SIMPLE.MINUS },
                { E_KEY_SHARED_SIMPLE.DEGREE, E_KEY_SIMPLE.DEGREE },
                { E_KEY_SHARED_SIMPLE.SIN, E_KEY_SIMPLE.SIN },
                { E_KEY_SHARED_SIMPLE.SINH, E_KEY_SIMPLE.SINH },
                { E_KEY_SHARED_SIMPLE.COS, E_KEY_SIMPLE.COS },
                { E_KEY_SHARED_SIMPLE.COSH, E_KEY_SIMPLE.COSH },
                { E_KEY_SHARED_SIMPLE.TAN, E_KEY_SIMPLE.TAN },
                { E_KEY_SHARED_SIMPLE.TANH, E_KEY_SIMPLE.TANH },
                { E_KEY_SHARED_SIMPLE.FRACTION, E_KEY_SIMPLE.FRACTION },
                { E_KEY_SHARED_SIMPLE.ROOT_SQUARE, E_KEY_SIMPLE.ROOT_SQUARE },
                { E_KEY_SHARED_SIMPLE.X_SQUARE, E_KEY_SIMPLE.X_SQUARE },
                { E_KEY_SHARED_SIMPLE.CIRCUMFLEX, E_KEY_SIMPLE.CIRCUMFLEX },
                { E_KEY_SHARED_SIMPLE.LOG, E_KEY_SIMPLE.LOG },
                { E_KEY_SHARED_SIMPLE.LN, E_KEY_SIMPLE.LN },
                { E_KEY_SHARED_SIMPLE.INTEGRAL_DX, E_KEY_SIMPLE.INTEGRAL_DX },
                { E_KEY_SHARED_SIMPLE.X_INVERSE, E_KEY_SIMPLE.X_INVERSE },
                { E_KEY_SHARED_SIMPLE.RAND_NUM, E_KEY_SIMPLE.RAND_NUM },
                { E_KEY_SHARED_SIMPLE.PI, E_KEY_SIMPLE.PI },
                { E_KEY_SHARED_SIMPLE.POL_FUNC, E_KEY_SIMPLE.POL_FUNC },
                { E_KEY_SHARED_SIMPLE.REC_FUNC, E_KEY_SIMPLE.REC_FUNC },
                { E_KEY_SHARED_SIMPLE.PERMUTATION, E_KEY_SIMPLE.PERMUTATION },
                { E_KEY_SHARED_SIMPLE.COMBINATION, E_KEY_SIMPLE.COMBINATION },
                { E_KEY_SHARED_SIMPLE.SEMICOLON, E_KEY_SIMPLE.SEMICOLON },
                { E_KEY_SHARED_SIMPLE.SIN_INVERSE, E_KEY_SIMPLE.SIN_INVERSE },
                { E_KEY_SHARED_SIMPLE.SINH_INVERSE, E_KEY_SIMPLE.SINH_INVERSE },
                { E_KEY_SHARED_SIMPLE.COS_INVERSE, E_KEY_SIMPLE.COS_INVERSE },
                { E_KEY_SHARED_SIMPLE.COSH_INVERSE, E_KEY_SIMPLE.COSH_INVERSE },
                { E_KEY_SHARED_SIMPLE.TAN_INVERSE, E_KEY_SIMPLE.TAN_INVERSE },
                { E_KEY_SHARED_SIMPLE.TANH_INVERSE, E_KEY_SIMPLE.TANH_INVERSE },
                { E_KEY_SHARED_SIMPLE.ROOT_CUBE, E_KEY_SIMPLE.ROOT_CUBE },
                { E_KEY_SHARED_SIMPLE.X_CUBE, E_KEY_SIMPLE.X_CUBE },
                { E_KEY_SHARED_SIMPLE.ROOT_X, E_KEY_SIMPLE.ROOT_X },
                { E_KEY_SHARED_SIMPLE.TEN_CIRCUMFLEX_X, E_KEY_SIMPLE.TEN_CIRCUMFLEX_X },
                { E_KEY_SHARED_SIMPLE.E_CIRCUMFLEX_X, E_KEY_SIMPLE.E_CIRCUMFLEX_X },
                { E_KEY_SHARED_SIMPLE.D_SLASH_DX, E_KEY_SIMPLE.D_SLASH_DX },
                { E_KEY_SHARED_SIMPLE.FACTORIAL, E_KEY_SIMPLE.FACTORIAL },
                { E_KEY_SHARED_SIMPLE.EULER_NUM, E_KEY_SIMPLE.EULER_NUM },
                { E_KEY_SHARED_SIMPLE.EQUAL_SOLVE, E_KEY_SIMPLE.EQUAL_SOLVE },
                { E_KEY_SHARED_SIMPLE.COLON, E_KEY_SIMPLE.COLON },
                { E_KEY_SHARED_SIMPLE.INT, E_KEY_SIMPLE.INT },
                { E_KEY_SHARED_SIMPLE.MOD, E_KEY_SIMPLE.MOD },
                { E_KEY_SHARED_SIMPLE.RND_FUNC, E_KEY_SIMPLE.RND_FUNC },
                { E_KEY_SHARED_SIMPLE.RAND_NUM_FUNC, E_KEY_SIMPLE.RAND_NUM_FUNC },
                { E_KEY_SHARED_SIMPLE.SIGMA_SUM, E_KEY_SIMPLE.SIGMA_SUM },
                { E_KEY_SHARED_SIMPLE.LOG_FUNC, E_KEY_SIMPLE.LOG_FUNC },
                { E_KEY_SHARED_SIMPLE.PERCENT, E_KEY_SIMPLE.PERCENT },
                { E_KEY_SHARED_SIMPLE.PERCENT_ADDITION, E_KEY_SIMPLE.PERCENT_ADDITION },
                { E_KEY_SHARED_SIMPLE.PERCENT_SUBTRACTION, E_KEY_SIMPLE.PERCENT_SUBTRACTION },
                { E_KEY_SHARED_SIMPLE.MEMORY_ADDITION, E_KEY_SIMPLE.MEMORY_ADDITION },
                { E_KEY_SHARED_SIMPLE.MEMORY_SUBTRACTION, E_KEY_SIMPLE.MEMORY_SUBTRACTION }
            };
        }

        /// <summary>
        /// Same pairing for extended keys: nine shared keys, each mapped to the E_KEY_EXTEND member
        /// of the same name.
        /// </summary>
        static Dictionary<E_KEY_SHARED_EXTEND, object> CreateArrMatchExtend()
        {
            return new Dictionary<E_KEY_SHARED_EXTEND, object>()
            {
                { E_KEY_SHARED_EXTEND.NUMBER, E_KEY_EXTEND.NUMBER },
                { E_KEY_SHARED_EXTEND.DEGREE_MIX, E_KEY_EXTEND.DEGREE_MIX },
                { E_KEY_SHARED_EXTEND.DIGIT, E_KEY_EXTEND.DIGIT },
                { E_KEY_SHARED_EXTEND.CONST_TABLE, E_KEY_EXTEND.CONST_TABLE },
                { E_KEY_SHARED_EXTEND.CONV_PREFIX, E_KEY_EXTEND.CONV_PREFIX },
                { E_KEY_SHARED_EXTEND.DRG, E_KEY_EXTEND.DRG },
                { E_KEY_SHARED_EXTEND.CONV_TABLE, E_KEY_EXTEND.CONV_TABLE },
                { E_KEY_SHARED_EXTEND.STORABLE_VAR, E_KEY_EXTEND.STORABLE_VAR },
                { E_KEY_SHARED_EXTEND.STORE_STORABLE_VAR, E_KEY_EXTEND.STORE_STORABLE_VAR }
            };
        }

        /// <summary>
        /// Builds a mode's key data from three inverse maps, which are arrays listing items in that
        /// mode's order. Each returned dictionary maps an item to its position in that array as a
        /// boxed int. That position is the extra info later pushed with a key, and also the index
        /// into the display arrays set below. For invMapStatVar {X_SAMPLE_SD, COR_COEF_R} the map
        /// is {X_SAMPLE_SD→0, COR_COEF_R→1}, and the Z_STAT_VAR display is {xσn−1 glyphs, r
        /// glyphs}.
        /// </summary>
        public static void CommonInitInputKey(
            E_VIP_VAR_ALL[] invMapVipVar, E_STAT_VAR_ALL[] invMapStatVar, E_STAT_VAR_FUNC_A_ALL[] invMapStatVarFuncA,
            out Dictionary<E_VIP_VAR_ALL, object> mapVipVar, out Dictionary<E_STAT_VAR_ALL, object> mapStatVar, out Dictionary<E_STAT_VAR_FUNC_A_ALL, object> mapStatVarFuncA,
            out ModeKeyData data)
        {

            // Each call creates a new ModeKeyData, but all of them share the static s_map.
            data = new ModeKeyData(71, 13, typeof(E_KEY_SIMPLE), typeof(E_KEY_EXTEND),
                                   s_map, true);

            // Capacity is preset to the array length. Positions are boxed so they fit the
            // object-valued dictionary, and a repeated item makes Dictionary.Add throw
            // ArgumentException.
            mapVipVar = new Dictionary<E_VIP_VAR_ALL, object>(invMapVipVar.Length);
            for (var i = 0; i < invMapVipVar.Length; i++)
            {
                mapVipVar.Add(invMapVipVar[i], i);
            }

            mapStatVar = new Dictionary<E_STAT_VAR_ALL, object>(invMapStatVar.Length);
            for (var i = 0; i < invMapStatVar.Length; i++)
            {
                mapStatVar.Add(invMapStatVar[i], i);
            }

            mapStatVarFuncA = new Dictionary<E_STAT_VAR_FUNC_A_ALL, object>(invMapStatVarFuncA.Length);
            for (var i = 0; i < invMapStatVarFuncA.Length; i++)
            {
                mapStatVarFuncA.Add(invMapStatVarFuncA[i], i);
            }


            // Z_DISTR_FUNC is solved by FUNC_DISTR_FUNC with its argument. The two variable keys
            // are replaced by a value key that KEY_Z_VIP_VAR or KEY_Z_STAT_VAR builds from the map
            // and the key's extra info.
            data.Extend(E_KEY_EXTEND.Z_DISTR_FUNC).SetSolveFuncWithArg(FUNC_DISTR_FUNC);
            data.Extend(E_KEY_EXTEND.Z_VIP_VAR).SetReplaceType(E_KEY_REPLACE_TYPE.VALUE, KEY_Z_VIP_VAR);
            data.Extend(E_KEY_EXTEND.Z_STAT_VAR).SetReplaceType(E_KEY_REPLACE_TYPE.VALUE, KEY_Z_STAT_VAR);

            // The two variable keys get identical syntax and order settings, so the summary-sum
            // and statistic families are configured alike and differ only in their replacement
            // factory and display.
            data.Extend(E_KEY_EXTEND.Z_VIP_VAR).Syntax = E_KEY_SYNTAX.TALLENIX;
            data.Extend(E_KEY_EXTEND.Z_STAT_VAR).Syntax = E_KEY_SYNTAX.TALLENIX;
            data.Extend(E_KEY_EXTEND.Z_DISTR_FUNC).Syntax = E_KEY_SYNTAX.FUNC_WITH_ARG;
            data.Extend(E_KEY_EXTEND.Z_STAT_VAR_FUNC_A_LEFT).Syntax = E_KEY_SYNTAX.LEFT;
            // The Func A key's function is Z_STAT_VAR_FUNC_A_LEFT, which receives the key's extra
            // info and the argument array and dispatches to one FuncA_ solver.
            data.Extend(E_KEY_EXTEND.Z_STAT_VAR_FUNC_A_LEFT).Funct = Z_STAT_VAR_FUNC_A_LEFT;

            data.Extend(E_KEY_EXTEND.Z_VIP_VAR).Order = E_KEY_ORDER.NONE;
            data.Extend(E_KEY_EXTEND.Z_STAT_VAR).Order = E_KEY_ORDER.NONE;
            data.Extend(E_KEY_EXTEND.Z_DISTR_FUNC).Order = E_KEY_ORDER.FUNC_WITH_PARENTHESES;
            data.Extend(E_KEY_EXTEND.Z_STAT_VAR_FUNC_A_LEFT).Order = E_KEY_ORDER.FUNC_A_LEFT;

            // Display arrays follow the inverse maps' order, so index i shows the item given
            // position i above. Z_DISTR_FUNC instead uses the fixed three-entry array from
            // InitDisp_Z_DISTR_FUNC.
            data.Extend(E_KEY_EXTEND.Z_VIP_VAR).Display = InitDisp_Z_VIP_VAR(invMapVipVar);
            data.Extend(E_KEY_EXTEND.Z_STAT_VAR).Display = InitDisp_Z_STAT_VAR(invMapStatVar);
            data.Extend(E_KEY_EXTEND.Z_DISTR_FUNC).Display = s_dispDistrFunc;
            data.Extend(E_KEY_EXTEND.Z_STAT_VAR_FUNC_A_LEFT).Display = InitDisp_Z_STAT_VAR_FUNC_A(invMapStatVarFuncA);



        }

        #region Vip var
        /// <summary>
        /// Replacement factory for Z_VIP_VAR. It returns a DATA_MANAGER number-variable key whose
        /// extra info combines ID_NUM_VIP_VAR with the extraInfo passed in. KEY_Z_STAT_VAR below
        /// differs only in using ID_NUM_STAT_VAR.
        /// </summary>
        private static InputKey KEY_Z_VIP_VAR(KeySharedMap map, object extraInfo)
        {
            return map.NumberVar(E_INPUTKEY_NUMBER_TYPE.DATA_MANAGER, NumberTypeDataManagerExtraInfo.Create(ID_NUM_VIP_VAR, extraInfo));
        }

        private static InputKey KEY_Z_STAT_VAR(KeySharedMap map, object extraInfo)
        {
            return map.NumberVar(E_INPUTKEY_NUMBER_TYPE.DATA_MANAGER, NumberTypeDataManagerExtraInfo.Create(ID_NUM_STAT_VAR, extraInfo));
        }

        /// <summary>
        /// Maps the key's extra info back to an item and runs that item's solver. extraInfo must be
        /// a boxed int, or the unboxing cast throws InvalidCastException.
        /// s_crtData.InvMapStatVarFuncA at that position must give back the item. With
        /// InvMapStatVarFuncA {DISTR_T, REG_TYPE1_Y_EST} and extra info 1, FuncA_REG_TYPE1_Y_EST
        /// runs on arr.
        /// </summary>
        private static INumericData Z_STAT_VAR_FUNC_A_LEFT(object extraInfo, INumericData[] arr)
        {
            return FuncStatVarFuncA(s_crtData.InvMapStatVarFuncA[(int)extraInfo]).Invoke(arr);
        }
        #endregion

        #region Func A
        /// <summary>Lấy giá trị của X hoặc Y cần khi tính toán (tùy theo idx).</summary>
        static INumericData GetValueForSolveXY(INumericData[] arr, int idxInput, out int idxOutput, out bool isInvOutput)
        {
            // The output axis is the other one: input IDX_Y gives idxOutput IDX_X, and input IDX_X
            // gives IDX_Y. isInvOutput is set to true, so callers send their result back through
            // GetDataItemForSolve for the opposite axis with the inverse flag, while the input
            // here goes through with false.
            isInvOutput = true;
            idxOutput = idxInput == IDX_X ? IDX_Y : IDX_X;

            // Only arr[0] is read; any further arguments are ignored.
            return s_crtData.GetDataItemForSolve(arr[0], idxInput, false);
        }

        /// <summary>
        /// Standardises arr[0] with the current x mean and population deviation; for example, mean
        /// 5, σn 2 and input 8 give (8 − 5) / 2 = 1.5. Unlike the estimate functions, it does not
        /// pass values through GetDataItemForSolve.
        /// </summary>
        static INumericData FuncA_DISTR_T(INumericData[] arr)
        {
            //= DIV(SUBTRACT(ARR(0), GetStatVar(X_ARITHMETIC_MEAN)), GetStatVar(X_POPULA_SD))
            return SMathBasic.DIV(SMathBasic.SUBTRACT(arr[0], s_crtData.GetStatVar(E_STAT_VAR_ALL.X_ARITHMETIC_MEAN)),
                                s_crtData.GetStatVar(E_STAT_VAR_ALL.X_POPULA_SD));
        }

        /// <summary>
        /// Inverts the line y = A + Bx: the input is treated as a y value on IDX_Y, and the result
        /// goes back out as an x value. Before the GetDataItemForSolve conversions, A = 1, B = 2
        /// and y = 7 give (7 − 1) / 2 = 3. What B = 0 produces is left to SMathBasic.DIV.
        /// </summary>
        static INumericData FuncA_REG_TYPE1_X_EST(INumericData[] arr)
        {
            // = (Px - A) / B
            int idx;
            bool isInv;
            var Px = GetValueForSolveXY(arr, IDX_Y, out idx, out isInv);
            var result = SMathBasic.DIV(
                                        SMathBasic.SUBTRACT(Px, s_crtData.GetStatVar(E_STAT_VAR_ALL.REG_TYPE1_COEF_A)), //= (Px - A)
                                        s_crtData.GetStatVar(E_STAT_VAR_ALL.REG_TYPE1_COEF_B) //= (Px - A) / B
                                        );

            return s_crtData.GetDataItemForSolve(result, idx, isInv);

        }

        /// <summary>
        /// Evaluates the line at an x input, then converts the result back as a y value; A = 1, B =
        /// 2 and x = 3 give 1 + 2·3 = 7 before conversion.
        /// </summary>
        static INumericData FuncA_REG_TYPE1_Y_EST(INumericData[] arr)
        {
            //= A + BPx
            int idx;
            bool isInv;
            var Px = GetValueForSolveXY(arr, IDX_X, out idx, out isInv);
            var result = SMathBasic.ADD(s_crtData.GetStatVar(E_STAT_VAR_ALL.REG_TYPE1_COEF_A),
                                               SMathBasic.MULT(s_crtData.GetStatVar(E_STAT_VAR_ALL.REG_TYPE1_COEF_B), Px)
                                               );
            return s_crtData.GetDataItemForSolve(result, idx, isInv);

        }

        /// <summary>
        /// Finds x for a given y on the parabola y = A + Bx + Cx² by solving Cx² + Bx + (A − y) = 0
        /// with CalcEqn_Math.SolveD2; the local a already holds A − y. With A = 0, B = 0, C = 1 and
        /// y = 4, the equation is x² − 4 = 0, and its two roots are 2 and −2. Depending on the root
        /// count, it returns one root, one of two roots, or MathError.
        /// </summary>
        static INumericData SolveQuadRegX(INumericData[] arr, bool isX1)
        {
            int idx;
            bool isInv;
            //= Cx² + Bx + A - Py
            var Py = GetValueForSolveXY(arr, IDX_Y, out idx, out isInv);

            var c = s_crtData.GetStatVar(E_STAT_VAR_ALL.REG_TYPE2_COEF_C);

            var b = s_crtData.GetStatVar(E_STAT_VAR_ALL.REG_TYPE2_COEF_B);

            var a = SMathBasic.SUBTRACT(s_crtData.GetStatVar(E_STAT_VAR_ALL.REG_TYPE2_COEF_A), Py);

            //Check math Error
            if (SSMath.IsMathError(c.DecimalData) || SSMath.IsMathError(b.DecimalData) || SSMath.IsMathError(a.DecimalData))
            {
                return NumDecimal.MathError;
            }
            //================

            INumericData x1, x2;
            // The returned count selects the case below, and x1 and x2 are read only for counts 1
            // and 2.
            var countResult = CalcEqn_Math.SolveD2(c, b, a, false, out x1, out x2);

            switch (countResult)
            {
                // A single root is returned for both the x̂1 key and the x̂2 key.
                case 1:
                    return s_crtData.GetDataItemForSolve(x1, idx, isInv);
                case 2:
                    var result1 = s_crtData.GetDataItemForSolve(x1, idx, isInv);
                    var result2 = s_crtData.GetDataItemForSolve(x2, idx, isInv);

                    // Both converted roots go to the current mode before one is returned, so
                    // s_crtMode must already be set. isX1 then keeps result1 for the x̂1 key and
                    // result2 for x̂2.
                    s_crtMode.HandleTwoResult(result1, result2);

                    if (isX1)
                        return result1;
                    else
                        return result2;

                // Zero roots, or any other count, yields NumDecimal.MathError.
                case 0:
                default:
                    return NumDecimal.MathError;
            }

        }

        /// <summary>
        /// Wrapper that gives the x̂1 key a delegate of the Func A shape. It keeps the first of two
        /// roots.
        /// </summary>
        static INumericData FuncA_REG_TYPE2_X1_EST(INumericData[] arr)
        {

            return SolveQuadRegX(arr, true);

        }
        /// <summary>
        /// Wrapper for the x̂2 key that keeps the second of two roots.
        /// </summary>
        static INumericData FuncA_REG_TYPE2_X2_EST(INumericData[] arr)
        {
            return SolveQuadRegX(arr, false);
        }

        /// <summary>
        /// Evaluates the parabola at an x input, then converts the result back as a y value; A = 1,
        /// B = 2, C = 3 and x = 2 give 1 + 2·2 + 3·4 = 17 before conversion.
        /// </summary>
        static INumericData FuncA_REG_TYPE2_Y_EST(INumericData[] arr)
        {
            //= A + Bx + Cx²
            int idx;
            bool isInv;
            var Px = GetValueForSolveXY(arr, IDX_X, out idx, out isInv);

            var result = SMathBasic.ADD(
                                        SMathBasic.ADD(s_crtData.GetStatVar(E_STAT_VAR_ALL.REG_TYPE2_COEF_A),
                                                     SMathBasic.MULT(s_crtData.GetStatVar(E_STAT_VAR_ALL.REG_TYPE2_COEF_B), Px)
                                                    ),
                                        SMathBasic.MULT(s_crtData.GetStatVar(E_STAT_VAR_ALL.REG_TYPE2_COEF_C), SMathBasic.X_SQUARE(Px))
                                        );

            return s_crtData.GetDataItemForSolve(result, idx, isInv);
        }

        #endregion

        #region Func With Arg
        /// <summary>
        /// Built once by InitDisp_Z_DISTR_FUNC and assigned as every mode's Z_DISTR_FUNC display in
        /// CommonInitInputKey, so all modes share this one array.
        /// </summary>
        private static E_BLOCK_ITEM[][] s_dispDistrFunc;

        /// <summary>
        /// Three slots, one for each E_DISTR_FUNC member. Each shows its letter followed by an
        /// opening parenthesis, in line with the FUNC_WITH_PARENTHESES order set for Z_DISTR_FUNC.
        /// The size 3 must exceed the highest E_DISTR_FUNC value.
        /// </summary>
        static E_BLOCK_ITEM[][] InitDisp_Z_DISTR_FUNC()
        {
            var disp = new E_BLOCK_ITEM[3][];
            SS.SetDispItem(disp, E_DISTR_FUNC.P_UP_TO_Z,
                           new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_UPC_P, E_BLOCK_ITEM.PARENTHESIS_A });

            SS.SetDispItem(disp, E_DISTR_FUNC.Q_ZERO_TO_Z,
                           new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_UPC_Q, E_BLOCK_ITEM.PARENTHESIS_A });

            SS.SetDispItem(disp, E_DISTR_FUNC.R_Z_ONWARDS,
                           new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_UPC_R, E_BLOCK_ITEM.PARENTHESIS_A });
            return disp;
        }

        /// <summary>
        /// Pushes a Z_DISTR_FUNC key that carries the E_DISTR_FUNC item itself rather than a mapped
        /// position, because FUNC_DISTR_FUNC casts the key's extra info straight back to
        /// E_DISTR_FUNC.
        /// </summary>
        static void PushDistrFuncInputKey(MenuPage menu, E_DISTR_FUNC item, string msg)
        {
            MenuPage.PushInputKeySimple(menu, E_KEY_EXTEND.Z_DISTR_FUNC, item, msg);
        }

        /// <summary>
        /// Looks up the table entry for |value|, so the caller must apply the sign itself. The
        /// index is |value| truncated to hundredths, with no interpolation. For example, 1.239
        /// gives index 123, the entry for 1.23; z*100 is first rounded to 9 places so that 0.29
        /// (28.999... in binary) gives index 29.
        /// </summary>
        static double LookUpStdNormDistrTable(double value)
        {
            var z = Math.Abs(value);


            // Beyond 4.1 the table is not touched and the value is taken as 1, so 5.0 and −5.0
            // both give 1.
            if (z > 4.1)
            {
                return 1;
            }



            var index = (int)Math.Round(z * 100, 9);
            // An index at or past the table's length also gives 1, so values that pass the 4.1
            // test but map beyond the last entry still get a result.
            if (index < s_arrStdNrmDistrTable.Length)
            {
                return s_arrStdNrmDistrTable[index];
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Lower tail. Non-negative t uses the table value directly, and negative t uses 1 minus
        /// the value for |t|. For t = −1, index 100 holds 0.84134, so P is 0.15866. Any t above 4.1
        /// gives 1, and any t below −4.1 gives 0.
        /// </summary>
        static INumericData DistrP_UpToZ(INumericData t)
        {
            var v = t.DecimalData;
            var result = LookUpStdNormDistrTable(v);

            double final;
            // Zero falls into this branch and yields the first table entry, 0.5.
            if (v >= 0)
            {
                final = result;
            }
            else
            {
                final = 1 - result;
            }


            return NumDecimal.Create(final);
        }

        /// <summary>
        /// Area between 0 and |t|: the table value minus 0.5. It is the same for t and −t, so Q(1)
        /// and Q(−1) are both 0.34134, and beyond ±4.1 it is 0.5.
        /// </summary>
        static INumericData DistrQ_ZeroToZ(INumericData t)
        {
            var result = LookUpStdNormDistrTable(t.DecimalData);

            return NumDecimal.Create(result - 0.5);
        }

        /// <summary>
        /// Upper tail, the mirror of P: R(1) = 1 − 0.84134 = 0.15866 and R(−1) = 0.84134. For every
        /// t, P(t) + R(t) comes to 1.
        /// </summary>
        static INumericData DistrR_ZOnwards(INumericData t)
        {
            var v = t.DecimalData;
            var result = LookUpStdNormDistrTable(v);

            double final;
            // The sign test here is strict, so t = 0 takes the 1 − result branch and gives 0.5,
            // the same as P(0).
            if (v < 0)
            {
                final = result;
            }
            else
            {
                final = 1 - result;
            }


            return NumDecimal.Create(final);
        }

        /// <summary>
        /// Solver for Z_DISTR_FUNC. It picks P, Q or R from the function key's extra info, requires
        /// exactly one argument, computes the value and stores it in the helper. It returns false
        /// for an unknown extra value, after setting a syntax error at the function's position, or
        /// when GetFuncArgs rejects the arguments. It returns true only after SetResult.
        /// </summary>
        static bool FUNC_DISTR_FUNC(FuncWithArgHelper helper, FuncWithArgFormula data)
        {
            string funcName;
            Func<INumericData, INumericData> func;

            switch ((E_DISTR_FUNC)data.Function.InputKey.ExtraInfo)
            {
                case E_DISTR_FUNC.P_UP_TO_Z:
                    // funcName is passed to GetFuncArgs together with the one-argument minimum and
                    // maximum.
                    funcName = "P(t)";
                    func = DistrP_UpToZ;
                    break;
                case E_DISTR_FUNC.Q_ZERO_TO_Z:

                    funcName = "Q(t)";
                    func = DistrQ_ZeroToZ;
                    break;
                case E_DISTR_FUNC.R_Z_ONWARDS:

                    funcName = "R(t)";
                    func = DistrR_ZOnwards;
                    break;

                // Any value outside the three members is reported as a syntax error at the
                // function's position rather than thrown.
                default:
                    helper.SolveResult.SetSyntaxError(data.Function.Pos);
                    return false;
            }

            INumericData[] arr;
            // Exactly one argument is allowed, with min 1 and max 1. When GetFuncArgs fails, no
            // result is set and false is returned.
            if (!SFuncWithArgHelper.GetFuncArgs(helper, data, 1, 1, funcName, out arr))
            {
                return false;
            }

            var result = func(arr[0]);
            helper.SetResult(result);

            return true;
        }
        #endregion
        #endregion

        //==========================================
        #region Common Menu disp
        static DispMenuData[] s_arrCommonMenuDisp;

        /// <summary>
        /// Indexed by (int)E_COMMON_MENU_DISP into nine slots, with no range check.
        /// </summary>
        public static DispMenuData COMMON_MENU_DISP(E_COMMON_MENU_DISP item)
        {
            return s_arrCommonMenuDisp[(int)item];
        }

        /// <summary>
        /// Builds nine menu screens. Each pairs a glyph row from InpDataShared.GenArrBlock, with
        /// EMPTY blocks as gaps between entries, with a digit layout. Entries on each screen appear
        /// in the order that the matching Click_ handler assigns to buttons 1, 2 and 3. Reordering
        /// glyphs here without changing that handler would put the wrong labels on the buttons.
        /// </summary>
        static void Init_COMMON_MENU_DISP()
        {
            s_arrCommonMenuDisp = new DispMenuData[9];
            // SUM_X screen: Σx², Σx and n, matching Click_SUM_X, where button 1 is SUM_X2, button
            // 2 is SUM_X and button 3 is N_COUNT.
            s_arrCommonMenuDisp[(int)E_COMMON_MENU_DISP.SUM_X] = new DispMenuData(
                             InpDataShared.GenArrBlock(new E_BLOCK_ITEM[]
                             {
                                 E_BLOCK_ITEM.LTR_SP_SIGMA_SUM, E_BLOCK_ITEM.LTR_LWC_X, E_BLOCK_ITEM.SM_SS_TWO, E_BLOCK_ITEM.EMPTY,
                                 E_BLOCK_ITEM.LTR_SP_SIGMA_SUM, E_BLOCK_ITEM.LTR_LWC_X, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_LWC_N
                             }),
                             InpDataShared.ArrDigit123_32
                             );


            // SUM_Y screen: Σy², Σy and Σxy, matching buttons 1 to 3 of Click_SUM_Y.
            s_arrCommonMenuDisp[(int)E_COMMON_MENU_DISP.SUM_Y] = new DispMenuData(InpDataShared.GenArrBlock(
                             new E_BLOCK_ITEM[]
                             {
                                 E_BLOCK_ITEM.LTR_SP_SIGMA_SUM, E_BLOCK_ITEM.LTR_LWC_Y, E_BLOCK_ITEM.SM_SS_TWO, E_BLOCK_ITEM.EMPTY,
                                 E_BLOCK_ITEM.LTR_SP_SIGMA_SUM, E_BLOCK_ITEM.LTR_LWC_Y, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_SP_SIGMA_SUM, E_BLOCK_ITEM.LTR_LWC_X, E_BLOCK_ITEM.LTR_LWC_Y
                             }), InpDataShared.ArrDigit123_32);


            //======================================================
            s_arrCommonMenuDisp[(int)E_COMMON_MENU_DISP.SUM_REG_TYPE2] = new DispMenuData(InpDataShared.GenArrBlock(
                             new E_BLOCK_ITEM[]
                             {
                                 E_BLOCK_ITEM.LTR_SP_SIGMA_SUM, E_BLOCK_ITEM.LTR_LWC_X, E_BLOCK_ITEM.SM_SS_THREE, E_BLOCK_ITEM.EMPTY,
                                 E_BLOCK_ITEM.LTR_SP_SIGMA_SUM, E_BLOCK_ITEM.LTR_LWC_X, E_BLOCK_ITEM.SM_SS_TWO, E_BLOCK_ITEM.LTR_LWC_Y, E_BLOCK_ITEM.EMPTY,
                                 E_BLOCK_ITEM.LTR_SP_SIGMA_SUM, E_BLOCK_ITEM.LTR_LWC_X, E_BLOCK_ITEM.SM_SS_FOUR
                             }), InpDataShared.ArrDigit123_33);

            //======================================================

            s_arrCommonMenuDisp[(int)E_COMMON_MENU_DISP.SD_X] = new DispMenuData(
                               InpDataShared.GenArrBlock(new E_BLOCK_ITEM[] {
                                     E_BLOCK_ITEM.LTR_SP_XBAR, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.EMPTY,
                                     E_BLOCK_ITEM.LTR_LWC_X, E_BLOCK_ITEM.LTR_SP_SIGMA, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.EMPTY,
                                     E_BLOCK_ITEM.LTR_LWC_X, E_BLOCK_ITEM.LTR_SP_SIGMA, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.SM_NEG_ONE
                               }),
                             InpDataShared.ArrDigit123_23
                             );

            // SD_Y mirrors SD_X with y glyphs: ȳ, yσn and yσn−1 for buttons 1 to 3 of Click_SD_Y.
            s_arrCommonMenuDisp[(int)E_COMMON_MENU_DISP.SD_Y] = new DispMenuData(
                            InpDataShared.GenArrBlock(new E_BLOCK_ITEM[] {
                                    E_BLOCK_ITEM.LTR_SP_YBAR, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.EMPTY,
                                    E_BLOCK_ITEM.LTR_LWC_Y, E_BLOCK_ITEM.LTR_SP_SIGMA, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.EMPTY,
                                    E_BLOCK_ITEM.LTR_LWC_Y, E_BLOCK_ITEM.LTR_SP_SIGMA, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.SM_NEG_ONE
                            }),
                            InpDataShared.ArrDigit123_23);
            //======================================================
            s_arrCommonMenuDisp[(int)E_COMMON_MENU_DISP.REG_TYPE1_COEFF] = new DispMenuData(
                            InpDataShared.GenArrBlock(new E_BLOCK_ITEM[] {
                                   E_BLOCK_ITEM.LTR_TINY_UPC_A, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.EMPTY,
                                   E_BLOCK_ITEM.LTR_TINY_UPC_B, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_LWC_R}),
                            InpDataShared.ArrDigit123_22);

            // Two-entry screen, x̂ then ŷ, with a two-digit layout, matching the two cases in
            // Click_REG_TYPE1_EST.
            s_arrCommonMenuDisp[(int)E_COMMON_MENU_DISP.REG_TYPE1_EST] = new DispMenuData(
                            InpDataShared.GenArrBlock(new E_BLOCK_ITEM[] {
                                             E_BLOCK_ITEM.LTR_SP_CIRCFLX_X, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_SP_CIRCFLX_Y
                            }),
                            InpDataShared.ArrDigit12_2
                            );
            //======================================================
            s_arrCommonMenuDisp[(int)E_COMMON_MENU_DISP.REG_TYPE2_COEFF] = new DispMenuData(
                            InpDataShared.GenArrBlock(new E_BLOCK_ITEM[] {
                                   E_BLOCK_ITEM.LTR_TINY_UPC_A, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.EMPTY,
                                   E_BLOCK_ITEM.LTR_TINY_UPC_B, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_TINY_UPC_C
                             }),
                             InpDataShared.ArrDigit123_22);


            // x̂1, x̂2 and ŷ, for buttons 1 to 3 of Click_REG_TYPE2_EST.
            s_arrCommonMenuDisp[(int)E_COMMON_MENU_DISP.REG_TYPE2_EST] = new DispMenuData(
                            InpDataShared.GenArrBlock(new E_BLOCK_ITEM[] {
                                       E_BLOCK_ITEM.LTR_SP_CIRCFLX_X, E_BLOCK_ITEM.SM_SUBS_1, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_SP_CIRCFLX_X,
                                       E_BLOCK_ITEM.SM_SUBS_2, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_SP_CIRCFLX_Y
                           }), InpDataShared.ArrDigit123_22);
        }
        #endregion

        /// <summary>
        /// The mode set by the last SetCurrentData call; it is null until the first call.
        /// </summary>
        public static CalcStat CrtMode
        {
            get { return s_crtMode; }
        }

        /// <summary>
        /// Clear menu built once by InitMenuClear and shared by all modes.
        /// </summary>
        public static MenuClearData Clear
        {
            get { return s_clear; }
        }

        static MenuClearData s_clear;
        static MenuPageData s_menuDistr;



        /// <summary>
        /// Distribution menu built once by InitMenuDistr and shared by all modes.
        /// </summary>
        public static MenuPageData MenuDistr
        {
            get
            {
                return s_menuDistr;
            }
        }

        /// <summary>
        /// Current data manager and mode. The push methods, the coefficient click cases, ClearStat
        /// and the Func A solvers dereference them, so SetCurrentData must set them first.
        /// </summary>
        static CalcStat_DataManager s_crtData;
        static CalcStat s_crtMode;

        /// <summary>
        /// Switches the shared state to another mode instance. s_crtData is taken from that mode's
        /// DataManagerStat, so the two fields stay paired. A null item leaves s_crtMode null and
        /// then throws at the DataManagerStat access.
        /// </summary>
        public static void SetCurrentData(CalcStat item)
        {
            s_crtMode = item;
            s_crtData = s_crtMode.DataManagerStat;


        }

        #region MenuPage
        /// <summary>
        /// One-page distribution menu. Its screen lists P(, Q(, R( and →t in the order Click_DISTR
        /// maps to buttons 1 to 4.
        /// </summary>
        static void InitMenuDistr()
        {
            var disp = new DispMenuData(InpDataShared.GenArrBlock(new E_BLOCK_ITEM[] {
                                                         E_BLOCK_ITEM.LTR_UPC_P,E_BLOCK_ITEM.PARENTHESIS_A,E_BLOCK_ITEM.EMPTY,
                                                         E_BLOCK_ITEM.LTR_UPC_Q,E_BLOCK_ITEM.PARENTHESIS_A,E_BLOCK_ITEM.EMPTY,
                                                         E_BLOCK_ITEM.LTR_UPC_R,E_BLOCK_ITEM.PARENTHESIS_A, E_BLOCK_ITEM.EMPTY,
                                                         E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_T
                                                    }),
                                                    InpDataShared.ArrDigit1234_222);


            s_menuDistr = new MenuPageData(new PageMenuItem[]
                                        {
                                            PageMenuItem.Init(null,null,null, Click_DISTR,disp)
                                        }, E_BTN_HARD.IMG_G1_MODE, null);
        }

        /// <summary>
        /// Buttons 1 to 3 push a distribution key carrying the E_DISTR_FUNC item and its
        /// description, and they do not touch s_crtData. Button 4 pushes the DISTR_T Func A key,
        /// which reads s_crtData. Other buttons do nothing.
        /// </summary>
        static void Click_DISTR(MenuPage menu, E_BTN_HARD btn)
        {
            switch (btn)
            {
                case E_BTN_HARD.BTN_G0_NUM1:
                    PushDistrFuncInputKey(menu, E_DISTR_FUNC.P_UP_TO_Z, "Percent of population: Up to Z");
                    break;
                case E_BTN_HARD.BTN_G0_NUM2:
                    PushDistrFuncInputKey(menu, E_DISTR_FUNC.Q_ZERO_TO_Z, "Percent of population: 0 to Z");
                    break;
                case E_BTN_HARD.BTN_G0_NUM3:
                    PushDistrFuncInputKey(menu, E_DISTR_FUNC.R_Z_ONWARDS, "Percent of population: Z onwards");
                    break;
                case E_BTN_HARD.BTN_G0_NUM4:
                    PushStatVarInputKey(menu, E_STAT_VAR_FUNC_A_ALL.DISTR_T);
                    break;
            }
        }

        /// <summary>
        /// Clear menu with three items: a statistics-only clear first, then items 1 and 2 taken
        /// from the base calculator's clear menu. The screen's glyphs spell Scl, Mode and All, and
        /// item 0's own glyphs spell Stat clear.
        /// </summary>
        static void InitMenuClear()
        {
            DispMenuData disp = new DispMenuData(
                       InpDataShared.GenArrBlock(new E_BLOCK_ITEM[] {
                                         E_BLOCK_ITEM.LTR_UPC_S, E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.EMPTY,
                                         E_BLOCK_ITEM.LTR_UPC_M, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_D, E_BLOCK_ITEM.LTR_LWC_E,
                                         E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_UPC_A, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.LTR_LWC_L
                           }),
                       InpDataShared.ArrDigit123_33);

            MenuClearItem[] arr = new MenuClearItem[3];
            // Starts at −1 so the first ++idx writes slot 0.
            var idx = -1;
            E_BLOCK_ITEM[] disp0;

            disp0 = InpDataShared.GenArrBlock(new E_BLOCK_ITEM[]
                {
                    E_BLOCK_ITEM.LTR_UPC_S, E_BLOCK_ITEM.LTR_LWC_T, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_T,
                    E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.LTR_LWC_E, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_R
                });

            arr[++idx] = MenuClearItem.Init(disp0, ClearStat);
            // C# evaluates the left index, ++idx, before the right side. This line therefore
            // copies base item 1 into slot 1, and the next line copies base item 2 into slot 2,
            // while base item 0 is replaced by the statistics clear item. The array size of 3
            // matches these three writes.
            arr[++idx] = CalcBase_MenuData.Clear.ArrItem[idx];
            arr[++idx] = CalcBase_MenuData.Clear.ArrItem[idx];

            s_clear = new MenuClearData(disp, arr);
        }
        #endregion

        //=====================
        //Click data manager
        #region click summary
        public static void Click_SUM_X(MenuPage menu, E_BTN_HARD btn)
        {
            // A button without a case, such as a digit above 3, falls through the switch and
            // pushes nothing; the same holds for every click handler below.
            switch (btn)
            {
                case E_BTN_HARD.BTN_G0_NUM1:
                    PushVipVarInputKey(menu, E_VIP_VAR_ALL.SUM_X2);
                    break;
                case E_BTN_HARD.BTN_G0_NUM2:
                    PushVipVarInputKey(menu, E_VIP_VAR_ALL.SUM_X);
                    break;
                case E_BTN_HARD.BTN_G0_NUM3:
                    PushVipVarInputKey(menu, E_VIP_VAR_ALL.N_COUNT);
                    break;
            }
        }

        public static void Click_SUM_Y(MenuPage menu, E_BTN_HARD btn)
        {
            // Button order follows the SUM_Y screen: Σy², Σy, Σxy.
            switch (btn)
            {
                case E_BTN_HARD.BTN_G0_NUM1:
                    PushVipVarInputKey(menu, E_VIP_VAR_ALL.SUM_Y2);
                    break;
                case E_BTN_HARD.BTN_G0_NUM2:
                    PushVipVarInputKey(menu, E_VIP_VAR_ALL.SUM_Y);
                    break;
                case E_BTN_HARD.BTN_G0_NUM3:
                    PushVipVarInputKey(menu, E_VIP_VAR_ALL.SUM_XY);
                    break;
            }
        }

        public static void Click_SUM_REG_TYPE2(MenuPage menu, E_BTN_HARD btn)
        {
            // Button order follows the SUM_REG_TYPE2 screen: Σx³, Σx²y, Σx⁴.
            switch (btn)
            {
                case E_BTN_HARD.BTN_G0_NUM1:
                    PushVipVarInputKey(menu, E_VIP_VAR_ALL.SUM_X3);
                    break;
                case E_BTN_HARD.BTN_G0_NUM2:
                    PushVipVarInputKey(menu, E_VIP_VAR_ALL.SUM_X2_Y);
                    break;
                case E_BTN_HARD.BTN_G0_NUM3:
                    PushVipVarInputKey(menu, E_VIP_VAR_ALL.SUM_X4);
                    break;
            }
        }
        #endregion

        #region Click SD
        public static void Click_SD_X(MenuPage menu, E_BTN_HARD btn)
        {
            // Button order follows the SD_X screen. These keys go through PushStatVarInputKey, so
            // their extra info is the position from s_crtData.MapStatVar.
            switch (btn)
            {
                case E_BTN_HARD.BTN_G0_NUM1:
                    PushStatVarInputKey(menu, E_STAT_VAR_ALL.X_ARITHMETIC_MEAN);
                    break;
                case E_BTN_HARD.BTN_G0_NUM2:
                    PushStatVarInputKey(menu, E_STAT_VAR_ALL.X_POPULA_SD);
                    break;
                case E_BTN_HARD.BTN_G0_NUM3:
                    PushStatVarInputKey(menu, E_STAT_VAR_ALL.X_SAMPLE_SD);
                    break;

            }
        }
        public static void Click_SD_Y(MenuPage menu, E_BTN_HARD btn)
        {
            switch (btn)
            {
                case E_BTN_HARD.BTN_G0_NUM1:
                    PushStatVarInputKey(menu, E_STAT_VAR_ALL.Y_ARITHMETIC_MEAN);
                    break;
                case E_BTN_HARD.BTN_G0_NUM2:
                    PushStatVarInputKey(menu, E_STAT_VAR_ALL.Y_POPULA_SD);
                    break;
                case E_BTN_HARD.BTN_G0_NUM3:
                    PushStatVarInputKey(menu, E_STAT_VAR_ALL.Y_SAMPLE_SD);
                    break;
            }
        }
        #endregion

        #region Click REG_TYPE1
        public static void Click_REG_TYPE1_COEFF(MenuPage menu, E_BTN_HARD btn)
        {
            // The A and B keys carry a message built from the coefficient letter and
            // s_crtData.StrFormulaDisp, read at click time, while r uses its fixed message.
            switch (btn)
            {
                case E_BTN_HARD.BTN_G0_NUM1:
                    PushStatVarInputKey_Coef(menu, E_STAT_VAR_ALL.REG_TYPE1_COEF_A, COEF_A, s_crtData.StrFormulaDisp);
                    break;
                case E_BTN_HARD.BTN_G0_NUM2:
                    PushStatVarInputKey_Coef(menu, E_STAT_VAR_ALL.REG_TYPE1_COEF_B, COEF_B, s_crtData.StrFormulaDisp);
                    break;
                case E_BTN_HARD.BTN_G0_NUM3:
                    PushStatVarInputKey(menu, E_STAT_VAR_ALL.COR_COEF_R);
                    break;
            }
        }

        public static void Click_REG_TYPE1_EST(MenuPage menu, E_BTN_HARD btn)
        {
            // Both buttons push Z_STAT_VAR_FUNC_A_LEFT keys, which later run FuncA_REG_TYPE1_X_EST
            // or FuncA_REG_TYPE1_Y_EST through Z_STAT_VAR_FUNC_A_LEFT.
            switch (btn)
            {
                case E_BTN_HARD.BTN_G0_NUM1:
                    PushStatVarInputKey(menu, E_STAT_VAR_FUNC_A_ALL.REG_TYPE1_X_EST);
                    break;
                case E_BTN_HARD.BTN_G0_NUM2:
                    PushStatVarInputKey(menu, E_STAT_VAR_FUNC_A_ALL.REG_TYPE1_Y_EST);
                    break;
            }
        }
        #endregion

        #region Click REG_TYPE2
        public static void Click_REG_TYPE2_COEFF(MenuPage menu, E_BTN_HARD btn)
        {
            // All three parabola coefficients get formula messages, and C uses COEF_C.
            switch (btn)
            {

                case E_BTN_HARD.BTN_G0_NUM1:
                    PushStatVarInputKey_Coef(menu, E_STAT_VAR_ALL.REG_TYPE2_COEF_A, COEF_A, s_crtData.StrFormulaDisp);
                    break;
                case E_BTN_HARD.BTN_G0_NUM2:
                    PushStatVarInputKey_Coef(menu, E_STAT_VAR_ALL.REG_TYPE2_COEF_B, COEF_B, s_crtData.StrFormulaDisp);
                    break;
                case E_BTN_HARD.BTN_G0_NUM3:
                    PushStatVarInputKey_Coef(menu, E_STAT_VAR_ALL.REG_TYPE2_COEF_C, COEF_C, s_crtData.StrFormulaDisp);
                    break;
            }
        }

        public static void Click_REG_TYPE2_EST(MenuPage menu, E_BTN_HARD btn)
        {
            // Buttons 1 and 2 solve the same quadratic and differ only in which root SolveQuadRegX
            // keeps.
            switch (btn)
            {
                case E_BTN_HARD.BTN_G0_NUM1:
                    PushStatVarInputKey(menu, E_STAT_VAR_FUNC_A_ALL.REG_TYPE2_X1_EST);
                    break;
                case E_BTN_HARD.BTN_G0_NUM2:
                    PushStatVarInputKey(menu, E_STAT_VAR_FUNC_A_ALL.REG_TYPE2_X2_EST);
                    break;
                case E_BTN_HARD.BTN_G0_NUM3:
                    PushStatVarInputKey(menu, E_STAT_VAR_FUNC_A_ALL.REG_TYPE2_Y_EST);
                    break;
            }
        }

        #endregion

        #region Push input key

        /// <summary>
        /// The extra info pushed is the item's position from s_crtData.MapVipVar, not the enum
        /// itself, and an item absent from that map throws KeyNotFoundException. The message is
        /// plain text such as "Σx²".
        /// </summary>
        static void PushVipVarInputKey(MenuPage menu, E_VIP_VAR_ALL item)
        {
            MenuPage.PushInputKeySimple(menu, E_KEY_EXTEND.Z_VIP_VAR, s_crtData.MapVipVar[item], MSG_VIP_VAR(item));
        }

        static void PushStatVarInputKey(MenuPage menu, E_STAT_VAR_ALL item)
        {
            // Same pattern for statistic keys: the position comes from s_crtData.MapStatVar and
            // the message from MSG_STAT_VAR.
            MenuPage.PushInputKeySimple(menu, E_KEY_EXTEND.Z_STAT_VAR, s_crtData.MapStatVar[item], MSG_STAT_VAR(item));
        }

        static void PushStatVarInputKey(MenuPage menu, E_STAT_VAR_FUNC_A_ALL item)
        {
            // Func A overload, chosen by argument type. The position pushed here is what
            // Z_STAT_VAR_FUNC_A_LEFT later maps back through InvMapStatVarFuncA.
            MenuPage.PushInputKeySimple(menu, E_KEY_EXTEND.Z_STAT_VAR_FUNC_A_LEFT, s_crtData.MapStatVarFuncA[item], MSG_STAT_VAR_FUNC_A(item));

        }

        static void PushStatVarInputKey_Coef(MenuPage menu, E_STAT_VAR_ALL item, char coef, string formula)
        {
            // The message has the form coef in [formula]. With coef 'B' it begins "B in [" and
            // ends with "]" after the formula text.
            MenuPage.PushInputKeySimple(menu, E_KEY_EXTEND.Z_STAT_VAR, s_crtData.MapStatVar[item], string.Format("{0} in [{1}]", coef, formula));

        }
        #endregion

        //======================

        public static void ClearStat()
        {
            // Clears through the current data manager, then calls EnterRecallModeForVarN, in that
            // order. InitMenuClear registers this method as its first item's action, and it needs
            // SetCurrentData to have run.
            s_crtData.ClearStat();
            s_crtData.EnterRecallModeForVarN();
        }

        /// <summary>
        /// Cumulative values read by LookUpStdNormDistrTable. Entry i stands for z = i/100 and the
        /// values rise from 0.5 at index 0 toward 1; index 100 holds 0.84134. Values between
        /// hundredths are not interpolated, and entries must stay in steps of 0.01 for the index
        /// formula to hold.
        /// </summary>
        static double[] s_arrStdNrmDistrTable = new double[] { 0.5, 0.50399, 0.50798, 0.51197, 0.51595, 0.51994, 0.52392,
        0.5279, 0.53188, 0.53586, 0.53983, 0.5438, 0.54776, 0.55172, 0.55567, 0.55962, 0.56356, 0.56749, 0.57142,
        0.57535, 0.57926, 0.58317, 0.58706, 0.59095, 0.59483, 0.59871, 0.60257, 0.60642, 0.61026, 0.61409, 0.61791,
        0.62172, 0.62552, 0.6293, 0.63307, 0.63683, 0.64058, 0.64431, 0.64803, 0.65173, 0.65542, 0.6591, 0.66276,
        0.6664, 0.67003, 0.67364, 0.67724, 0.68082, 0.68439, 0.68793, 0.69146, 0.69497, 0.69847, 0.70194, 0.7054,
        0.70884, 0.71226, 0.71566, 0.71904, 0.7224, 0.72575, 0.72907, 0.73237, 0.73565, 0.73891, 0.74215, 0.74537,
        0.74857, 0.75175, 0.7549, 0.75804, 0.76115, 0.76424, 0.7673, 0.77035, 0.77337, 0.77637, 0.77935, 0.7823,
        0.78524, 0.78814, 0.79103, 0.79389, 0.79673, 0.79955, 0.80234, 0.80511, 0.80785, 0.81057, 0.81327, 0.81594,
        0.81859, 0.82121, 0.82381, 0.82639, 0.82894, 0.83147, 0.83398, 0.83646, 0.83891, 0.84134, 0.84375, 0.84614,
        0.84849, 0.85083, 0.85314, 0.85543, 0.85769, 0.85993, 0.86214, 0.86433, 0.8665, 0.86864, 0.87076, 0.87286,
        0.87493, 0.87698, 0.879, 0.881, 0.88298, 0.88493, 0.88686, 0.88877, 0.89065, 0.89251, 0.89435, 0.89617,
        0.89796, 0.89973, 0.90147, 0.9032, 0.9049, 0.90658, 0.90824, 0.90988, 0.91149, 0.91308, 0.91466, 0.91621,
        0.91774, 0.91924, 0.92073, 0.9222, 0.92364, 0.92507, 0.92647, 0.92785, 0.92922, 0.93056, 0.93189, 0.93319,
        0.93448, 0.93574, 0.93699, 0.93822, 0.93943, 0.94062, 0.94179, 0.94295, 0.94408, 0.9452, 0.9463, 0.94738,
        0.94845, 0.9495, 0.95053, 0.95154, 0.95254, 0.95352, 0.95449, 0.95543, 0.95637, 0.95728, 0.95818, 0.95907,
        0.95994, 0.9608, 0.96164, 0.96246, 0.96327, 0.96407, 0.96485, 0.96562, 0.96638, 0.96712, 0.96784, 0.96856,
        0.96926, 0.96995, 0.97062, 0.97128, 0.97193, 0.97257, 0.9732, 0.97381, 0.97441, 0.975, 0.97558, 0.97615,
        0.9767, 0.97725, 0.97778, 0.97831, 0.97882, 0.97932, 0.97982, 0.9803, 0.98077, 0.98124, 0.98169, 0.98214,
        0.98257, 0.983, 0.98341, 0.98382, 0.98422, 0.98461, 0.985, 0.98537, 0.98574, 0.9861, 0.98645, 0.98679,
        0.98713, 0.98745, 0.98778, 0.98809, 0.9884, 0.9887, 0.98899, 0.98928, 0.98956, 0.98983, 0.9901, 0.99036,
        0.99061, 0.99086, 0.99111, 0.99134, 0.99158, 0.9918, 0.99202, 0.99224, 0.99245, 0.99266, 0.99286, 0.99305,
        0.99324, 0.99343, 0.99361, 0.99379, 0.99396, 0.99413, 0.9943, 0.99446, 0.99461, 0.99477, 0.99492, 0.99506,
        0.9952, 0.99534, 0.99547, 0.9956, 0.99573, 0.99585, 0.99598, 0.99609, 0.99621, 0.99632, 0.99643, 0.99653,
        0.99664, 0.99674, 0.99683, 0.99693, 0.99702, 0.99711, 0.9972, 0.99728, 0.99736, 0.99744, 0.99752, 0.9976,
        0.99767, 0.99774, 0.99781, 0.99788, 0.99795, 0.99801, 0.99807, 0.99813, 0.99819, 0.99825, 0.99831, 0.99836,
        0.99841, 0.99846, 0.99851, 0.99856, 0.99861, 0.99865, 0.99869, 0.99874, 0.99878, 0.99882, 0.99886, 0.99889,
        0.99893, 0.99896, 0.999, 0.99903, 0.99906, 0.9991, 0.99913, 0.99916, 0.99918, 0.99921, 0.99924, 0.99926,
        0.99929, 0.99931, 0.99934, 0.99936, 0.99938, 0.9994, 0.99942, 0.99944, 0.99946, 0.99948, 0.9995, 0.99952,
        0.99953, 0.99955, 0.99957, 0.99958, 0.9996, 0.99961, 0.99962, 0.99964, 0.99965, 0.99966, 0.99968, 0.99969,
        0.9997, 0.99971, 0.99972, 0.99973, 0.99974, 0.99975, 0.99976, 0.99977, 0.99978, 0.99978, 0.99979, 0.9998,
        0.99981, 0.99981, 0.99982, 0.99983, 0.99983, 0.99984, 0.99985, 0.99985, 0.99986, 0.99986, 0.99987, 0.99987,
        0.99988, 0.99988, 0.99989, 0.99989, 0.9999, 0.9999, 0.9999, 0.99991, 0.99991, 0.99992, 0.99992, 0.99992,
        0.99992, 0.99993, 0.99993, 0.99993, 0.99994, 0.99994, 0.99994, 0.99994, 0.99995, 0.99995, 0.99995, 0.99995,
        0.99995, 0.99996, 0.99996, 0.99996, 0.99996, 0.99996, 0.99996, 0.99997, 0.99997, 0.99997, 0.99997, 0.99997,
        0.99997, 0.99997, 0.99997, 0.99998, 0.99998, 0.99998, 0.99998 };
    }
}
