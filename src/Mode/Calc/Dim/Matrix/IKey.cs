/*
 * Sets up the key behaviour for the matrix dimension mode, all from one static constructor. That
 * constructor first builds the map from shared key ids to this mode's own keys, then the mode key
 * data, then installs a matrix-aware math-error check. After that it runs the common dimension
 * setup, then InitFunc (operators, syntax, display and the Rnd and Dim functions), then
 * InitMenuData. The matrix menu handlers push the Det, Trn, Id and Dim keys into the input. The
 * public display helpers hand out the dimension-tagged display arrays for stored variables and
 * Ans, which InitArrDispForVarDim builds during InitFunc.
 */
using System;
using System.Collections.Generic;
using System.Numerics;

namespace Calculator.Mode.Calc.Dim.Matrix
{
    static class IKey
    {
        #region プロパティ

        /// <summary>
        /// Key map built from CreateArrMatchSimple and the shared extended matches; it is handed to
        /// s_data when s_data is built, so it must exist first.
        /// </summary>
        static KeySharedMap s_map;
        public static IModeKeyData Data
        {get{return s_data;}}
        static ModeKeyData s_data;

        public static KeySharedMap Map
        {get{return s_map;}}

        public static MenuPageData MenuDim
        {get{return s_menuDim;}}
        static MenuPageData s_menuDim;

        /// <summary>
        /// Display for Ans with a "[??]" dimension tag, built in InitArrDispForVarDim;
        /// SetAnsDispType swaps it onto the ANS key.
        /// </summary>
        static E_BLOCK_ITEM[] s_arrDispAnsDim;

        /// <summary>
        /// Argument positions in Dim(m, n, expression): row count, column count and the per-element
        /// expression.
        /// </summary>
        const int FUNC_DIM_IDX_ROW = 0;
        const int FUNC_DIM_IDX_COL = 1;
        const int FUNC_DIM_IDX_VALUE = 2;

        /// <summary>
        /// Offsets handed to DimCommon.SetDimDisp for the row and column items of a dimension tag;
        /// the row item sits one step further back than the column item.
        /// </summary>
        const int BACKWARD_OFFSET_DIM_DISP_ROW = 3;
        const int BACKWARD_OFFSET_DIM_DISP_COL = 2;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// The common setup runs before InitFunc and InitMenuData, so any later assignment those
        /// make to the same key property is the one left in place.
        /// </summary>
        static IKey()
        {
            s_map = new KeySharedMap(CreateArrMatchSimple(), DimCommon.ArrMatchExtend);
            s_data = new ModeKeyData(75, 10, typeof(E_KEY_SIMPLE), typeof(E_KEY_EXTEND), s_map, false);

            s_data.SetFunctIsReallyMathError(IsReallyMathError);

            DimCommon.InitCommonModeKeyData(s_data);
            InitFunc();
            InitMenuData();
        }

        #endregion

        #region メソッド::SetData

        /// <summary>
        /// Each entry pairs a shared key id with this mode's key of the same name; a shared key not
        /// listed here has no entry in the map.
        /// </summary>
        static Dictionary<E_KEY_SHARED_SIMPLE, object> CreateArrMatchSimple()
        {
            return new Dictionary<E_KEY_SHARED_SIMPLE, object>{
                {E_KEY_SHARED_SIMPLE.PLUS, E_KEY_SIMPLE.PLUS},
                {E_KEY_SHARED_SIMPLE.IMPLIED_MULT_VAR, E_KEY_SIMPLE.IMPLIED_MULT_VAR},
                {E_KEY_SHARED_SIMPLE.IMPLIED_MULT_FUNC, E_KEY_SIMPLE.IMPLIED_MULT_FUNC},
                {E_KEY_SHARED_SIMPLE.FRACTION_MIX, E_KEY_SIMPLE.FRACTION_MIX},
                {E_KEY_SHARED_SIMPLE.ADD_PERCENT, E_KEY_SIMPLE.ADD_PERCENT},
                {E_KEY_SHARED_SIMPLE.SUBTRACT_PERCENT, E_KEY_SIMPLE.SUBTRACT_PERCENT},
                {E_KEY_SHARED_SIMPLE.MULT_PERCENT, E_KEY_SIMPLE.MULT_PERCENT},
                {E_KEY_SHARED_SIMPLE.DIV_PERCENT, E_KEY_SIMPLE.DIV_PERCENT},
                {E_KEY_SHARED_SIMPLE.MULT_PERCENT_PS, E_KEY_SIMPLE.MULT_PERCENT_PS},
                {E_KEY_SHARED_SIMPLE.MULT_PERCENT_MS, E_KEY_SIMPLE.MULT_PERCENT_MS},
                {E_KEY_SHARED_SIMPLE.NUM_DOT, E_KEY_SIMPLE.NUM_DOT},
                {E_KEY_SHARED_SIMPLE.EXP, E_KEY_SIMPLE.EXP},
                {E_KEY_SHARED_SIMPLE.ANS, E_KEY_SIMPLE.ANS},
                {E_KEY_SHARED_SIMPLE.ADD, E_KEY_SIMPLE.ADD},
                {E_KEY_SHARED_SIMPLE.SUBTRACT, E_KEY_SIMPLE.SUBTRACT},
                {E_KEY_SHARED_SIMPLE.MULT, E_KEY_SIMPLE.MULT},
                {E_KEY_SHARED_SIMPLE.DIV, E_KEY_SIMPLE.DIV},
                {E_KEY_SHARED_SIMPLE.PARENTHESIS_A, E_KEY_SIMPLE.PARENTHESIS_A},
                {E_KEY_SHARED_SIMPLE.PARENTHESIS_B, E_KEY_SIMPLE.PARENTHESIS_B},
                {E_KEY_SHARED_SIMPLE.ABS, E_KEY_SIMPLE.ABS},
                {E_KEY_SHARED_SIMPLE.COMMA, E_KEY_SIMPLE.COMMA},
                {E_KEY_SHARED_SIMPLE.MINUS, E_KEY_SIMPLE.MINUS},
                {E_KEY_SHARED_SIMPLE.DEGREE, E_KEY_SIMPLE.DEGREE},
                {E_KEY_SHARED_SIMPLE.SIN, E_KEY_SIMPLE.SIN},
                {E_KEY_SHARED_SIMPLE.SINH, E_KEY_SIMPLE.SINH},
                {E_KEY_SHARED_SIMPLE.COS, E_KEY_SIMPLE.COS},
                {E_KEY_SHARED_SIMPLE.COSH, E_KEY_SIMPLE.COSH},
                {E_KEY_SHARED_SIMPLE.TAN, E_KEY_SIMPLE.TAN},
                {E_KEY_SHARED_SIMPLE.TANH, E_KEY_SIMPLE.TANH},
                {E_KEY_SHARED_SIMPLE.FRACTION, E_KEY_SIMPLE.FRACTION},
                {E_KEY_SHARED_SIMPLE.ROOT_SQUARE, E_KEY_SIMPLE.ROOT_SQUARE},
                {E_KEY_SHARED_SIMPLE.X_SQUARE, E_KEY_SIMPLE.X_SQUARE},
                {E_KEY_SHARED_SIMPLE.CIRCUMFLEX, E_KEY_SIMPLE.CIRCUMFLEX},
                {E_KEY_SHARED_SIMPLE.LOG, E_KEY_SIMPLE.LOG},
                {E_KEY_SHARED_SIMPLE.LN, E_KEY_SIMPLE.LN},
                {E_KEY_SHARED_SIMPLE.INTEGRAL_DX, E_KEY_SIMPLE.INTEGRAL_DX},
                {E_KEY_SHARED_SIMPLE.X_INVERSE, E_KEY_SIMPLE.X_INVERSE},
                {E_KEY_SHARED_SIMPLE.RAND_NUM, E_KEY_SIMPLE.RAND_NUM},
                {E_KEY_SHARED_SIMPLE.PI, E_KEY_SIMPLE.PI},
                {E_KEY_SHARED_SIMPLE.POL_FUNC, E_KEY_SIMPLE.POL_FUNC},
                {E_KEY_SHARED_SIMPLE.REC_FUNC, E_KEY_SIMPLE.REC_FUNC},
                {E_KEY_SHARED_SIMPLE.PERMUTATION, E_KEY_SIMPLE.PERMUTATION},
                {E_KEY_SHARED_SIMPLE.COMBINATION, E_KEY_SIMPLE.COMBINATION},
                {E_KEY_SHARED_SIMPLE.SEMICOLON, E_KEY_SIMPLE.SEMICOLON},
                {E_KEY_SHARED_SIMPLE.SIN_INVERSE, E_KEY_SIMPLE.SIN_INVERSE},
                {E_KEY_SHARED_SIMPLE.SINH_INVERSE, E_KEY_SIMPLE.SINH_INVERSE},
                {E_KEY_SHARED_SIMPLE.COS_INVERSE, E_KEY_SIMPLE.COS_INVERSE},
                {E_KEY_SHARED_SIMPLE.COSH_INVERSE, E_KEY_SIMPLE.COSH_INVERSE},
                {E_KEY_SHARED_SIMPLE.TAN_INVERSE, E_KEY_SIMPLE.TAN_INVERSE},
                {E_KEY_SHARED_SIMPLE.TANH_INVERSE, E_KEY_SIMPLE.TANH_INVERSE},
                {E_KEY_SHARED_SIMPLE.ROOT_CUBE, E_KEY_SIMPLE.ROOT_CUBE},
                {E_KEY_SHARED_SIMPLE.X_CUBE, E_KEY_SIMPLE.X_CUBE},
                {E_KEY_SHARED_SIMPLE.ROOT_X, E_KEY_SIMPLE.ROOT_X},
                {E_KEY_SHARED_SIMPLE.TEN_CIRCUMFLEX_X, E_KEY_SIMPLE.TEN_CIRCUMFLEX_X},
                {E_KEY_SHARED_SIMPLE.E_CIRCUMFLEX_X, E_KEY_SIMPLE.E_CIRCUMFLEX_X},
                {E_KEY_SHARED_SIMPLE.D_SLASH_DX, E_KEY_SIMPLE.D_SLASH_DX},
                {E_KEY_SHARED_SIMPLE.FACTORIAL, E_KEY_SIMPLE.FACTORIAL},
                {E_KEY_SHARED_SIMPLE.EULER_NUM, E_KEY_SIMPLE.EULER_NUM},
                {E_KEY_SHARED_SIMPLE.EQUAL_SOLVE, E_KEY_SIMPLE.EQUAL_SOLVE},
                {E_KEY_SHARED_SIMPLE.COLON, E_KEY_SIMPLE.COLON},
                {E_KEY_SHARED_SIMPLE.INT, E_KEY_SIMPLE.INT},
                {E_KEY_SHARED_SIMPLE.MOD, E_KEY_SIMPLE.MOD},
                {E_KEY_SHARED_SIMPLE.RND_FUNC, E_KEY_SIMPLE.RND_FUNC},
                {E_KEY_SHARED_SIMPLE.RAND_NUM_FUNC, E_KEY_SIMPLE.RAND_NUM_FUNC},
                {E_KEY_SHARED_SIMPLE.SIGMA_SUM, E_KEY_SIMPLE.SIGMA_SUM},
                {E_KEY_SHARED_SIMPLE.LOG_FUNC, E_KEY_SIMPLE.LOG_FUNC},
                {E_KEY_SHARED_SIMPLE.PERCENT, E_KEY_SIMPLE.PERCENT},
                {E_KEY_SHARED_SIMPLE.PERCENT_ADDITION, E_KEY_SIMPLE.PERCENT_ADDITION},
                {E_KEY_SHARED_SIMPLE.PERCENT_SUBTRACTION, E_KEY_SIMPLE.PERCENT_SUBTRACTION},
                {E_KEY_SHARED_SIMPLE.MEMORY_ADDITION, E_KEY_SIMPLE.MEMORY_ADDITION},
                {E_KEY_SHARED_SIMPLE.MEMORY_SUBTRACTION, E_KEY_SIMPLE.MEMORY_SUBTRACTION},
            };
        }

        /// <summary>
        /// Wires the matrix keys: functions with arguments, syntax and order, the arithmetic
        /// implementations and the on-screen letters.
        /// </summary>
        static void InitFunc()
        {
            // Rnd and Dim are solved by the methods below, which read their own argument lists
            // through the helper.
            s_data.Simple(E_KEY_SIMPLE.RND_FUNC)
                .SetSolveFuncWithArg(FUNC_RND_FUNC);
            s_data.Simple(E_KEY_SIMPLE.Z_DIM_FUNC)
                .SetSolveFuncWithArg(FUNC_Z_DIM_FUNC);

            // Det, Trn and Id take their operand on the right without parentheses (FUNC_B_RIGHT),
            // while Dim takes a parenthesised argument list.
            s_data.Simple(E_KEY_SIMPLE.Z_DET).Syntax = E_KEY_SYNTAX.RIGHT;
            s_data.Simple(E_KEY_SIMPLE.Z_TRN).Syntax = E_KEY_SYNTAX.RIGHT;
            s_data.Simple(E_KEY_SIMPLE.Z_DIM_FUNC).Syntax = E_KEY_SYNTAX.FUNC_WITH_ARG;
            s_data.Simple(E_KEY_SIMPLE.Z_ID).Syntax = E_KEY_SYNTAX.RIGHT;

            // Implied multiplication, by variable or by function, uses the same matrix MULT as the
            // explicit key.
            s_data.Simple(E_KEY_SIMPLE.IMPLIED_MULT_VAR).Funct = CalcMatrix_MathSimple.MULT;
            s_data.Simple(E_KEY_SIMPLE.IMPLIED_MULT_FUNC).Funct = CalcMatrix_MathSimple.MULT;
            s_data.Simple(E_KEY_SIMPLE.EXP).Funct = CalcMatrix_MathSimple.EXP;
            s_data.Simple(E_KEY_SIMPLE.ADD).Funct = CalcMatrix_MathSimple.ADD;
            s_data.Simple(E_KEY_SIMPLE.SUBTRACT).Funct = CalcMatrix_MathSimple.SUBTRACT;
            s_data.Simple(E_KEY_SIMPLE.MULT).Funct = CalcMatrix_MathSimple.MULT;
            s_data.Simple(E_KEY_SIMPLE.DIV).Funct = CalcMatrix_MathSimple.DIV;
            s_data.Simple(E_KEY_SIMPLE.ABS).Funct = CalcMatrix_MathSimple.ABS;
            s_data.Simple(E_KEY_SIMPLE.MINUS).Funct = CalcMatrix_MathSimple.MINUS;
            s_data.Simple(E_KEY_SIMPLE.X_INVERSE).Funct = CalcMatrix_MathSimple.X_INVERSE;
            //-- 行列
            s_data.Simple(E_KEY_SIMPLE.Z_DET).Funct = CalcMatrix_MathSimple.Z_DET;
            s_data.Simple(E_KEY_SIMPLE.Z_TRN).Funct = CalcMatrix_MathSimple.Z_TRN;
            s_data.Simple(E_KEY_SIMPLE.Z_ID).Funct = CalcMatrix_MathSimple.Z_ID;

            s_data.Simple(E_KEY_SIMPLE.Z_DET).Order = E_KEY_ORDER.FUNC_B_RIGHT;
            s_data.Simple(E_KEY_SIMPLE.Z_TRN).Order = E_KEY_ORDER.FUNC_B_RIGHT;
            s_data.Simple(E_KEY_SIMPLE.Z_DIM_FUNC).Order = E_KEY_ORDER.FUNC_WITH_PARENTHESES;
            s_data.Simple(E_KEY_SIMPLE.Z_ID).Order = E_KEY_ORDER.FUNC_B_RIGHT;

            // Det and Trn end with an empty block as a separator, Dim ends with an opening
            // parenthesis since arguments follow, and Id has only three items.
            s_data.SetDispSimple(E_KEY_SIMPLE.Z_DET, new[] {
                E_BLOCK_ITEM.LTR_UPC_D, E_BLOCK_ITEM.LTR_LWC_E, E_BLOCK_ITEM.LTR_LWC_T, E_BLOCK_ITEM.EMPTY});
            s_data.SetDispSimple(E_KEY_SIMPLE.Z_TRN, new[] {
                E_BLOCK_ITEM.LTR_UPC_T, E_BLOCK_ITEM.LTR_LWC_R, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.EMPTY});
            s_data.SetDispSimple(E_KEY_SIMPLE.Z_DIM_FUNC, new[] {
                E_BLOCK_ITEM.LTR_UPC_D, E_BLOCK_ITEM.LTR_LWC_I, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.PARENTHESIS_A});
            s_data.SetDispSimple(E_KEY_SIMPLE.Z_ID, new[] {
                E_BLOCK_ITEM.LTR_UPC_I, E_BLOCK_ITEM.LTR_LWC_D, E_BLOCK_ITEM.EMPTY});

            // Must run after s_data exists, since it writes the Z storable variable display into
            // it.
            InitArrDispForVarDim();
        }

        /// <summary>
        /// In calc-dim input, a matrix counts as a math error only if one of its elements does,
        /// because the matrix as a whole has no scalar value (its DecimalData is NaN). For example,
        /// a 2x2 matrix whose [1,0] element is an error returns true there, and a matrix with zero
        /// rows returns false. Any other value goes to the shared check.
        /// </summary>
        static bool IsReallyMathError(INumericData value)
        {
            if (DimCommon.IsInputReceiverCalcDim() && value is NumMatrix)
            {
                var m = (NumMatrix)value;
                var arr = m.ArrData;
                var rows = arr.GetLength(0);
                var cols = arr.GetLength(1);
                for (int i = 0; i < rows; i++)
                {
                    for (int j = 0; j < cols; j++)
                    {
                        if (SSMath.IsMathError(arr[i, j].DecimalData))
                            return true;
                    }
                }
                return false;
            }
            else
                return IKeyShared.IsReallyMathError(value);
        }

        #endregion

        #region メソッド

        /// <summary>
        /// Rounds a scalar or every element of a matrix to roundDec places. It returns false, with
        /// no result set here, when the arguments cannot be read.
        /// </summary>
        static bool FUNC_RND_FUNC(FuncWithArgHelper helper, FuncWithArgFormula data)
        {
            if (!SFuncWithArgHelper.GetFuncRndArgs(helper, data, out INumericData arg, out int roundDec))
                return false;

            INumericData result;
            if (arg is NumMatrix)
            {
                // The result is a new array of the same shape, and every element is rebuilt as a
                // NumDecimal whatever its source form.
                var n = (NumMatrix)arg;
                var m = n.ArrData;
                var rows = m.GetLength(0);
                var cols = m.GetLength(1);
                var arrRes = new INumericData[rows, cols];
                for (int i = 0; i < rows; i++)
                {
                    for (int j = 0; j < cols; j++)
                    {
                        // Halves round away from zero, so Rnd(2.5, 0) gives 3.
                        arrRes[i, j] = NumDecimal.Create(Math.Round(m[i, j].DecimalData, roundDec, MidpointRounding.AwayFromZero));
                    }
                }
                result = NumMatrix.Create(arrRes);
            }
            else
                result = NumDecimal.Create(Math.Round(arg.DecimalData, roundDec, MidpointRounding.AwayFromZero));

            helper.SetResult(result);
            return true;
        }

        /// <summary>
        /// Reads Dim(m, n, expression), with the third argument kept as an expression. It checks
        /// that m and n are integers from 1 to DimCommon.MATRIX_LENGTH_MAX, and any range error is
        /// reported at that argument's own position. On failure row and col stay 0.
        /// </summary>
        static bool GetFuncDimArgs(FuncWithArgHelper helper, FuncWithArgFormula data, out int row, out int col)
        {
            row = 0;
            col = 0;
            if (SFuncWithArgHelper.GetFuncArgs_OneArgIsExpression(helper, data, 3, 3, "Dim(m, n, eXpression) | e.g.: Dim(7, 7, X + Ran#)",
                out INumericData[] args, FUNC_DIM_IDX_VALUE) == false)
                return false;

            if (SFuncWithArgHelper.ValiddateArgIntRange(helper, data.ArrArgErrorPos[FUNC_DIM_IDX_ROW], args[FUNC_DIM_IDX_ROW].DecimalData,
                1, DimCommon.MATRIX_LENGTH_MAX, out row) == false)
                return false;

            if (SFuncWithArgHelper.ValiddateArgIntRange(helper, data.ArrArgErrorPos[FUNC_DIM_IDX_COL], args[FUNC_DIM_IDX_COL].DecimalData,
                1, DimCommon.MATRIX_LENGTH_MAX, out col) == false)
                return false;

            return true;
        }

        /// <summary>
        /// Builds a rows x cols matrix by solving the expression once per element, in row-major
        /// order. The running index is passed as the solve argument. For Dim(2, 3, ...), element
        /// [1,0] gets index 3 and element [1,2] gets index 5.
        /// </summary>
        static bool FUNC_Z_DIM_FUNC(FuncWithArgHelper helper, FuncWithArgFormula data)
        {
            if (GetFuncDimArgs(helper, data, out int rows, out int cols) == false)
                return false;

            var arrData = new INumericData[rows, cols];
            var solveLines = helper.Expression_Solve;

            INumericData num;
            // Starts at -1 so the pre-increment below gives the first element index 0.
            var x = -1;
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    num = solveLines(Calculator.Mode.Calc.BaseN.SMathBasicBaseN.CreateInt(++x));
                    // The first element that fails stops the build, and no partial matrix is
                    // returned.
                    if (SSMath.IsMathError(num.DecimalData) == false)
                        arrData[i, j] = num;
                    else
                    {
                        // If the solver itself failed, its own error is passed on. Otherwise a
                        // plain math error is placed at the expression argument.
                        if (helper.Expression_IsLastSolveFailed())
                            return helper.Expression_PassError();

                        helper.SolveResult.SetErrorByNum(NumDecimal.MathError, data.ArrArgErrorPos[FUNC_DIM_IDX_VALUE]);
                        return false;
                    }
                }
            }

            //-- result
            var result = NumMatrix.Create(arrData);

            helper.SetResult(result);
            return true;
        }

        #endregion

        #region メソッド.ビュー

        /// <summary>
        /// The same "[??]" template feeds both the Ans display and every Z storable variable
        /// display.
        /// </summary>
        static void InitArrDispForVarDim()
        {
            var arrDimRead = new[] {
                E_BLOCK_ITEM.SQUARE_BRACKET_A, E_BLOCK_ITEM.MRK_QUESTION, E_BLOCK_ITEM.MRK_QUESTION, E_BLOCK_ITEM.SQUARE_BRACKET_B};

            s_arrDispAnsDim = DimCommon.InitArrDispAnsVar(arrDimRead);

            var arrExtData = s_data.Extend(E_KEY_EXTEND.Z_STORABLE_VAR);
            arrExtData.Display = DimCommon.InitArrDispExtZStorableVar(arrDimRead);
        }

        /// <summary>
        /// Page 0 labels Det, Trn and Id on digits 1 to 3, and page 1 labels Dim( on digit 1. Each
        /// page is paired with the click handler of the same number under the "Mat" title.
        /// </summary>
        static void InitMenuData()
        {
            //-- 0
            var menu0 = new DispMenuData(InpDataShared.GenArrBlock(new E_BLOCK_ITEM[] {
                E_BLOCK_ITEM.LTR_UPC_D, E_BLOCK_ITEM.LTR_LWC_E, E_BLOCK_ITEM.LTR_LWC_T, E_BLOCK_ITEM.EMPTY,
                E_BLOCK_ITEM.LTR_UPC_T, E_BLOCK_ITEM.LTR_LWC_R, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.EMPTY,
                E_BLOCK_ITEM.LTR_UPC_I, E_BLOCK_ITEM.LTR_LWC_D}), InpDataShared.ArrDigit123_33);

            //-- 1
            var menu1 = new DispMenuData(InpDataShared.GenArrBlock(new E_BLOCK_ITEM[] {
                E_BLOCK_ITEM.LTR_UPC_D, E_BLOCK_ITEM.LTR_LWC_I, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.PARENTHESIS_A}), InpDataShared.ArrDigit1);

            s_menuDim = DimCommon.InitDimMenu(
                E_BLOCK_ITEM.LTR_UPC_M, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_T, new[] {
                    Tuple.Create((Action<MenuPage, E_BTN_HARD>)Click_DIM_MENU_Operator0, menu0),
                    Tuple.Create((Action<MenuPage, E_BTN_HARD>)Click_DIM_MENU_Operator1, menu1)});
        }

        /// <summary>
        /// Only digits 1 to 3 act; any other button falls through the switch and does nothing.
        /// </summary>
        static void Click_DIM_MENU_Operator0(MenuPage menu, E_BTN_HARD btn)
        {
            switch (btn)
            {
                case E_BTN_HARD.BTN_G0_NUM1:
                    // The third argument is the help text shown with the pushed key.
                    MenuPage.PushInputKeySimple(menu, E_KEY_SIMPLE.Z_DET, null, "Determinant | e.g.: Det A[77]");
                    break;
                case E_BTN_HARD.BTN_G0_NUM2:
                    MenuPage.PushInputKeySimple(menu, E_KEY_SIMPLE.Z_TRN, null, "Transposition | e.g.: Trn A[12]");
                    break;
                case E_BTN_HARD.BTN_G0_NUM3:
                    MenuPage.PushInputKeySimple(menu, E_KEY_SIMPLE.Z_ID, null, "Identity | e.g.: Id 7");
                    break;
            }
        }

        /// <summary>
        /// Only digit 1 acts, pushing Dim with no help text.
        /// </summary>
        static void Click_DIM_MENU_Operator1(MenuPage menu, E_BTN_HARD btn)
        {
            switch (btn)
            {
                case E_BTN_HARD.BTN_G0_NUM1:
                    MenuPage.PushInputKeySimple(menu, E_KEY_SIMPLE.Z_DIM_FUNC, null);
                    break;
            }
        }

        #endregion

        #region メソッド::ディスプレイシェアード

        /// <summary>
        /// Puts the row and column block items into arr at the two backward offsets, row first,
        /// then column.
        /// </summary>
        public static void SetDimVarDisp(E_BLOCK_ITEM[] arr, E_BLOCK_ITEM row, E_BLOCK_ITEM col)
        {
            DimCommon.SetDimDisp(BACKWARD_OFFSET_DIM_DISP_ROW, arr, row);
            DimCommon.SetDimDisp(BACKWARD_OFFSET_DIM_DISP_COL, arr, col);
        }

        /// <summary>
        /// Indexes the display table by the enum's integer value, so that table's order must follow
        /// E_STORABLE_VAR.
        /// </summary>
        public static E_BLOCK_ITEM[] GetDimDispOfZStorableVar(E_STORABLE_VAR item)
        {
            return s_data.Extend(E_KEY_EXTEND.Z_STORABLE_VAR).Display[(int)item];
        }

        public static E_BLOCK_ITEM[] GetDimDispOfAns()
        {
            return s_arrDispAnsDim;
        }

        /// <summary>
        /// Switches the ANS key between the "[??]"-tagged display and the plain one by swapping the
        /// array reference.
        /// </summary>
        public static void SetAnsDispType(bool isDim)
        {
            s_data.Simple(E_KEY_SIMPLE.ANS).Display = isDim ? s_arrDispAnsDim : DimCommon.ArrDispAnsRaw;
        }

        #endregion
    }
}
