/*
 * Static key table for vector mode, built once by the static constructor. The constructor maps
 * shared keys to this mode's keys, creates the ModeKeyData and installs the vector-aware error
 * check. InitFunc then attaches the CalcVector_MathSimple operators, the element-wise round
 * function, the Dim generator and the dot operator, and InitMenuData builds the menu page that
 * pushes the dot and Dim keys. InitFunc must run before anything calls GetDimDispOfAns or
 * SetAnsDispType, because InitArrDispForVarDim at its end is what fills s_arrDispAnsDim and the
 * storable-variable displays. CalcVector reads Map, Data and MenuDim and updates displays through
 * the public helpers.
 */
using System;
using System.Collections.Generic;
using Calculator.Mode.Calc.BaseN;

namespace Calculator.Mode.Calc.Dim.Vector
{
    internal static class IKey
    {
        /// <summary>
        /// s_map and s_data are set once in the static constructor; s_menuDim and s_arrDispAnsDim
        /// are filled later in the same constructor, by InitMenuData and InitArrDispForVarDim.
        /// </summary>
        static readonly KeySharedMap s_map;
        static readonly ModeKeyData s_data;
        static MenuPageData s_menuDim;
        static E_BLOCK_ITEM[] s_arrDispAnsDim;

        /// <summary>
        /// Argument positions in Dim(n, expression): the count comes first.
        /// </summary>
        const int FUNC_DIM_IDX_N = 0; /* Dim(3, "Var X") */
        /// <summary>
        /// The expression that is solved per element comes second.
        /// </summary>
        const int FUNC_DIM_IDX_VALUE = 1; /* Dim(3, "Var X") */
        /// <summary>
        /// Backward offset that SetDimVarDisp hands to DimCommon.SetDimDisp when writing a length
        /// into a display array.
        /// </summary>
        const int BACKWARD_OFFSET_DIM_DISP_N = 2;

        public static IModeKeyData Data => s_data;
        public static KeySharedMap Map => s_map;
        public static MenuPageData MenuDim => s_menuDim;

        /// <summary>
        /// The order matters: s_map must exist before it is passed to ModeKeyData, and
        /// DimCommon.InitCommonModeKeyData runs before InitFunc, so any setting InitFunc makes on a
        /// key is applied after the common ones.
        /// </summary>
        static IKey()
        {
            s_map = new KeySharedMap(CreateArrMatchSimple(), DimCommon.ArrMatchExtend);
            s_data = new ModeKeyData(
                73,
                10,
                typeof(E_KEY_SIMPLE),
                typeof(E_KEY_EXTEND),
                s_map,
                false
            );

            // Replaces the error test so that a vector can be judged by its elements.
            s_data.SetFunctIsReallyMathError(IsReallyMathError);
            DimCommon.InitCommonModeKeyData(s_data);
            InitFunc();
            InitMenuData();
        }

        /// <summary>
        /// Pairs each shared key with this mode's key of the same name; Z_DOT and Z_DIM_FUNC are
        /// absent here and are pushed from the Dim menu instead.
        /// </summary>
        static Dictionary<E_KEY_SHARED_SIMPLE, object> CreateArrMatchSimple() => new Dictionary<E_KEY_SHARED_SIMPLE, object>()
        {
            /* Various */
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

        /// <summary>
        /// Attaches behaviour to individual keys: the two argument functions, syntax, order and
        /// display for the dot and Dim keys, and the CalcVector_MathSimple routines for arithmetic,
        /// sign, ABS, EXP and both implied multiplications.
        /// </summary>
        static void InitFunc()
        {
            s_data.Simple(E_KEY_SIMPLE.RND_FUNC).SetSolveFuncWithArg(FUNC_RND_FUNC);
            s_data.Simple(E_KEY_SIMPLE.Z_DIM_FUNC).SetSolveFuncWithArg(FUNC_Z_DIM_FUNC);

            // The dot key gets OUT syntax and the DOT_PRODUCT order, while the Dim key takes
            // arguments and is ordered like a function with parentheses.
            s_data.Simple(E_KEY_SIMPLE.Z_DOT).Syntax = E_KEY_SYNTAX.OUT;
            s_data.Simple(E_KEY_SIMPLE.Z_DIM_FUNC).Syntax = E_KEY_SYNTAX.FUNC_WITH_ARG;

            // Both implied-multiplication forms share the MULT routine, so implied and explicit
            // multiplication are computed the same way.
            s_data.Simple(E_KEY_SIMPLE.IMPLIED_MULT_VAR).Funct = CalcVector_MathSimple.MULT;
            s_data.Simple(E_KEY_SIMPLE.IMPLIED_MULT_FUNC).Funct = CalcVector_MathSimple.MULT;
            s_data.Simple(E_KEY_SIMPLE.EXP).Funct = CalcVector_MathSimple.EXP;
            s_data.Simple(E_KEY_SIMPLE.ADD).Funct = CalcVector_MathSimple.ADD;
            s_data.Simple(E_KEY_SIMPLE.SUBTRACT).Funct = CalcVector_MathSimple.SUBTRACT;
            s_data.Simple(E_KEY_SIMPLE.MULT).Funct = CalcVector_MathSimple.MULT;
            s_data.Simple(E_KEY_SIMPLE.DIV).Funct = CalcVector_MathSimple.DIV;
            s_data.Simple(E_KEY_SIMPLE.ABS).Funct = CalcVector_MathSimple.ABS;
            s_data.Simple(E_KEY_SIMPLE.MINUS).Funct = CalcVector_MathSimple.MINUS;
            s_data.Simple(E_KEY_SIMPLE.Z_DOT).Funct = CalcVector_MathSimple.Z_DOT;

            s_data.Simple(E_KEY_SIMPLE.Z_DOT).Order = E_KEY_ORDER.DOT_PRODUCT;
            s_data.Simple(E_KEY_SIMPLE.Z_DIM_FUNC).Order = E_KEY_ORDER.FUNC_WITH_PARENTHESES;

            s_data.SetDispSimple(E_KEY_SIMPLE.Z_DOT, E_BLOCK_ITEM.MIDDOT);
            s_data.SetDispSimple(E_KEY_SIMPLE.Z_DIM_FUNC,
                E_BLOCK_ITEM.LTR_UPC_D, E_BLOCK_ITEM.LTR_LWC_I, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.PARENTHESIS_A
            );

            // Runs last in InitFunc; it sets the ANS and storable-variable display templates.
            InitArrDispForVarDim();
        }

        /// <summary>
        /// The element check applies only while the Dim input receiver is active and the value is a
        /// vector. It returns true at the first element that is a math error and false when none
        /// is, including for an empty vector. In every other case the IKeyShared test decides.
        /// </summary>
        static bool IsReallyMathError(INumericData value)
        {
            if (DimCommon.IsInputReceiverCalcDim() && value is NumVector v1)
            {
                var arr = v1.ArrData;
                foreach (var item in arr)
                {
                    if (SSMath.IsMathError(item.DecimalData))
                    {
                        return true;
                    }
                }
                return false;
            }
            return IKeyShared.IsReallyMathError(value);
        }

        /// <summary>
        /// Rnd with a digit count: each vector element, or a plain number, is rounded to idx
        /// decimal places with midpoints away from zero, e.g. idx 0 turns 2.5 into 3 and -2.5 into
        /// -3, and idx 1 turns 1.25 into 1.3. Failing argument reads return false.
        /// </summary>
        static bool FUNC_RND_FUNC(FuncWithArgHelper helper, FuncWithArgFormula data)
        {
            if (!SFuncWithArgHelper.GetFuncRndArgs(helper, data, out var value, out int idx))
            {
                return false;
            }

            INumericData modified;
            if (value is NumVector v1)
            {
                var arrValue = v1.ArrData;
                int len = arrValue.Length;
                var arrCreate = new INumericData[len];
                for (int i = 0; i < len; i++)
                {
                    arrCreate[i] = NumDecimal.Create(Math.Round(arrValue[i].DecimalData, idx, MidpointRounding.AwayFromZero));
                }
                modified = NumVector.Create(arrCreate);
            }
            else
            {
                modified = NumDecimal.Create(Math.Round(value.DecimalData, idx, MidpointRounding.AwayFromZero));
            }
            helper.SetResult(modified);
            return true;
        }

        /// <summary>
        /// Dim needs exactly two arguments, and the second is the expression solved per element.
        /// The first must be an integer from 1 to VECTOR_LENGTH_MAX, or an error is placed at its
        /// position. n stays 0 on failure.
        /// </summary>
        static bool GetFuncDimArgs(FuncWithArgHelper helper, FuncWithArgFormula data, out int n)
        {
            n = 0;
            if (!SFuncWithArgHelper.GetFuncArgs_OneArgIsExpression(helper,
                data,
                minArgCount: 2, maxArgCount: 2, szSyntaxRemind: "Dim(n, eXpression) | e.g.: Dim(7, X + Ran#)",
                out var arrValue,
                idxExpression: 1
            ))
            {
                return false;
            }

            if (!SFuncWithArgHelper.ValiddateArgIntRange(helper, data.ArrArgErrorPos[0], arrValue[0].DecimalData, min: 1, max: DimCommon.VECTOR_LENGTH_MAX, out n))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a vector of length n by solving the expression once per index, passing 0 to n-1
        /// as integers, so Dim(3, e) yields [e(0), e(1), e(2)].
        /// </summary>
        static bool FUNC_Z_DIM_FUNC(FuncWithArgHelper helper, FuncWithArgFormula data)
        {
            if (!GetFuncDimArgs(helper, data, out int n))
            {
                return false;
            }

            INumericData[] arr = new INumericData[n];

            var func = helper.Expression_Solve;
            for (int i = 0; i < n; i++)
            {
                var result = func(SMathBasicBaseN.CreateInt(i));
                // A math-error element stops the whole build: if the expression's last solve
                // failed, its error is passed on; otherwise a math error is set at the expression
                // argument's position.
                if (!SSMath.IsMathError(result.DecimalData))
                {
                    arr[i] = result;
                    continue;
                }
                else if (helper.Expression_IsLastSolveFailed())
                {
                    return helper.Expression_PassError();
                }
                else
                {
                    helper.SolveResult.SetErrorByNum(NumDecimal.MathError, data.ArrArgErrorPos[1]);
                    return false;
                }
            }

            var numVector = NumVector.Create(arr);
            helper.SetResult(numVector);
            return true;
        }

        /// <summary>
        /// Both templates start from square brackets around a question mark; SetDimVarDisp later
        /// writes a length or a question mark into the resulting arrays.
        /// </summary>
        static void InitArrDispForVarDim()
        {
            /* Ans */
            var arrDispBrace = new E_BLOCK_ITEM[]
            {
                E_BLOCK_ITEM.SQUARE_BRACKET_A, E_BLOCK_ITEM.MRK_QUESTION, E_BLOCK_ITEM.SQUARE_BRACKET_B
            };
            // The ANS template is kept in s_arrDispAnsDim so SetAnsDispType can swap it onto the
            // ANS key; the storable-variable templates live on the Z_STORABLE_VAR extended key,
            // one per variable, and are fetched by GetDimDispOfZStorableVar.
            s_arrDispAnsDim = DimCommon.InitArrDispAnsVar(arrDispBrace);

            s_data.Extend(E_KEY_EXTEND.Z_STORABLE_VAR).Display = DimCommon.InitArrDispExtZStorableVar(arrDispBrace);
        }

        /// <summary>
        /// Menu page labelled from block items, with button digits from InpDataShared.ArrDigit12_3,
        /// registered through DimCommon.InitDimMenu with Click_DIM_MENU_Operator as its handler.
        /// </summary>
        static void InitMenuData()
        {
            var arrStr = InpDataShared.GenArrBlock(
                E_BLOCK_ITEM.LTR_UPC_D, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_T,
                E_BLOCK_ITEM.EMPTY,
                E_BLOCK_ITEM.LTR_UPC_D, E_BLOCK_ITEM.LTR_LWC_I, E_BLOCK_ITEM.LTR_LWC_M,
                E_BLOCK_ITEM.PARENTHESIS_A
            );
            var brDim = new DispMenuData(arrStr, InpDataShared.ArrDigit12_3);

            s_menuDim = DimCommon.InitDimMenu(E_BLOCK_ITEM.LTR_UPC_V, E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.LTR_LWC_T,
                Tuple.Create<Action<MenuPage, E_BTN_HARD>, DispMenuData>(Click_DIM_MENU_Operator, brDim)
            );
        }

        /// <summary>
        /// Button 1 inserts the dot operator and button 2 the Dim function; any other button does
        /// nothing here.
        /// </summary>
        static void Click_DIM_MENU_Operator(MenuPage menu, E_BTN_HARD btn)
        {
            switch (btn)
            {
                case E_BTN_HARD.BTN_G0_NUM1:
                    MenuPage.PushInputKeySimple(menu, E_KEY_SIMPLE.Z_DOT, null); break;
                case E_BTN_HARD.BTN_G0_NUM2:
                    MenuPage.PushInputKeySimple(menu, E_KEY_SIMPLE.Z_DIM_FUNC, null); break;
            }
        }

        /// <summary>
        /// Wraps DimCommon.SetDimDisp with the fixed backward offset, so callers pass only the
        /// array and the block to write.
        /// </summary>
        public static void SetDimVarDisp(E_BLOCK_ITEM[] arr, E_BLOCK_ITEM n)
            => DimCommon.SetDimDisp(BACKWARD_OFFSET_DIM_DISP_N, arr, n);

        /// <summary>
        /// Returns the display array held on the key for one storable variable, indexed by its enum
        /// value, so writes through SetDimVarDisp change what that key shows.
        /// </summary>
        public static E_BLOCK_ITEM[] GetDimDispOfZStorableVar(E_STORABLE_VAR item) => s_data.Extend(E_KEY_EXTEND.Z_STORABLE_VAR).Display[(int)item];
        public static E_BLOCK_ITEM[] GetDimDispOfAns() => s_arrDispAnsDim;
        /// <summary>
        /// Swaps the whole display array on the ANS key rather than editing it, choosing between
        /// the bracketed template and DimCommon's raw form.
        /// </summary>
        public static void SetAnsDispType(bool isDim)
        {
            s_data.Simple(E_KEY_SIMPLE.ANS).Display = isDim ? s_arrDispAnsDim : DimCommon.ArrDispAnsRaw;
        }
    }
}
