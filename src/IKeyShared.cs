/*
 * Builds, once and up front in the static constructor, the key table this class exposes. For each
 * key of the simple and extend enums it records the syntax (where operands sit), the evaluation
 * order, the associativity, the math function run for the key, the glyphs to display, and, where
 * needed, a replacement delegate or a solver for bracketed multi-argument functions. The table
 * lives in s_data and is handed out through Data, and NOT_AVAILABLE_DISP exposes the glyphs also
 * given to the N/A key. ModeKeyData also receives FormNumber, which turns a run of digit and dot
 * keys into one numeric constant, and IsReallyMathError. The FUNC_ solvers pull their arguments
 * through SFuncWithArgHelper, compute, and report success or failure through their bool return.
 * They store a result with helper.SetResult and, for errors they detect themselves, record an
 * error and a position on helper.SolveResult.
 */
namespace Calculator
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    using Calculator.Mode.Calc;
    using Calculator.Mode;

    /// <summary>
    /// Interface Keys That Shared Between Fx991, Fx115, Fx504, 100_80_DivisionKeyboard, etc.
    /// </summary>
    internal static class IKeyShared
    {
        /// <summary>
        /// Created by the static constructor before any Init method runs, since every Init method
        /// reads and writes the table through SimpleS, ExtendS or SetDispSimple.
        /// </summary>
        private static ModeKeyData s_data;
        /// <summary>
        /// Holds the glyphs shown for an unavailable key; InitArrDisplaySimple also gives them,
        /// through the NOT_AVAILABLE_DISP property, to the NOT_AVAILABLE simple key.
        /// </summary>
        private static E_BLOCK_ITEM[] s_NOT_AVAILABLE_DISP; // N/A

        /// <summary>
        /// Gets map of calculator's keys.
        /// </summary>
        public static ModeKeyData Data => s_data;

        /// <summary>
        /// Gets not available disp.
        /// </summary>
        public static E_BLOCK_ITEM[] NOT_AVAILABLE_DISP => s_NOT_AVAILABLE_DISP;

        /// <summary>
        /// Called when [Static Constructor].
        /// </summary>
        static IKeyShared()
        {
            // This is set first because InitArrDisplaySimple reads NOT_AVAILABLE_DISP; running
            // that pass before this assignment would give the NOT_AVAILABLE key a null display.
            s_NOT_AVAILABLE_DISP = new E_BLOCK_ITEM[] { E_BLOCK_ITEM.MRK_QUESTION };

            // The two typeof arguments are the enums whose members the Init methods pass to
            // SimpleS and ExtendS, and FormNumber and IsReallyMathError are handed over as
            // callbacks. This must come before every Init call, since each of them writes into
            // s_data.
            s_data = new ModeKeyData(72, 10, typeof(E_KEY_SHARED_SIMPLE), typeof(E_KEY_SHARED_EXTEND), FormNumber, IsReallyMathError);

            // A key given a solver here also needs Syntax FUNC_WITH_ARG, Order
            // FUNC_WITH_PARENTHESES and a display ending in PARENTHESIS_A. All eight keys set in
            // InitFuncWithArg get all three in the later passes, and a new solver key must get the
            // same treatment.
            InitFuncWithArg();  // keys that need argument evaluation function
            InitFuncReplace();  // keys that need replacement,
            InitAssocRight();   // keys that '^' Associativity is right

            // Syntax, Funct, Order and Display are each set in a separate pass. A key missing from
            // a pass is not assigned that property here, as with the solver keys and value keys,
            // which get no Funct.
            InitArrSyntaxSimple();
            InitArrSyntaxExtend();
            InitArrFunctSimple();   // keys that has function immediately after pressed
            InitArrFunctExtend();   // keys that has function immediately after pressed
            InitArrOrderSimple();
            InitArrOrderExtend();
            InitArrDisplaySimple();
            InitArrDisplayExtend();
        }

        /// <summary>
        /// Initializes key's solving function.<br/>
        /// The function will be called later to solve solution.
        /// </summary>
        private static void InitFuncWithArg()
        {
            // v-----function with argument keys
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.POL_FUNC).SetSolveFuncWithArg(FUNC_POL_FUNC);
            // These eight keys, POL_FUNC above included, are solved by the FUNC_ delegates at the
            // end of this class. Each delegate takes a FuncWithArgHelper and a FuncWithArgFormula
            // and returns whether solving passed.
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.REC_FUNC).SetSolveFuncWithArg(FUNC_REC_FUNC);
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.INTEGRAL_DX).SetSolveFuncWithArg(FUNC_INTEGRAL_DX);
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.D_SLASH_DX).SetSolveFuncWithArg(FUNC_D_SLASH_DX);
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.RND_FUNC).SetSolveFuncWithArg(FUNC_RND_FUNC);
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.RAND_NUM_FUNC).SetSolveFuncWithArg(FUNC_RAND_NUM_FUNC);
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SIGMA_SUM).SetSolveFuncWithArg(FUNC_SIGMA_SUM);
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.LOG_FUNC).SetSolveFuncWithArg(FUNC_LOG_FUNC);
            // ^-----function with argument keys
        }

        /// <summary>
        /// Initializes key replacement.
        /// </summary>
        private static void InitFuncReplace()
        {
            // v-----operation replace keys
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.ADD).SetReplaceType(E_KEY_REPLACE_TYPE.OPERATION, KEY_ADD);
            // The OPERATION replacements, ADD above included, swap a two-sided key (Syntax OUT)
            // for a one-sided prefix key (Syntax RIGHT, Order FUNC_B_RIGHT): ADD yields PLUS,
            // SUBTRACT yields MINUS and EXP yields TEN_CIRCUMFLEX_X, each through map.I in the
            // KEY_ delegates.
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SUBTRACT).SetReplaceType(E_KEY_REPLACE_TYPE.OPERATION, KEY_SUBTRACT);
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.EXP).SetReplaceType(E_KEY_REPLACE_TYPE.OPERATION, KEY_EXP);
            // ^-----operation replace keys
            // v-----value replace keys
            s_data.ExtendS(E_KEY_SHARED_EXTEND.CONST_TABLE).SetReplaceType(E_KEY_REPLACE_TYPE.VALUE, KEY_CONST_TABLE);
            // The VALUE replacements, CONST_TABLE above included, turn a key into a number. PI,
            // EULER_NUM and CONST_TABLE become fixed constants through NumberConst, while ANS,
            // STORABLE_VAR and RAND_NUM become DATA_MANAGER NumberVar entries that differ by field
            // index. Apart from STORABLE_VAR, whose Syntax is STORABLE_VAR, all of these keys have
            // Syntax TALLENIX, and all of them have Order NONE.
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.ANS).SetReplaceType(E_KEY_REPLACE_TYPE.VALUE, KEY_ANS);
            s_data.ExtendS(E_KEY_SHARED_EXTEND.STORABLE_VAR).SetReplaceType(E_KEY_REPLACE_TYPE.VALUE, KEY_STORABLE_VAR);
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.RAND_NUM).SetReplaceType(E_KEY_REPLACE_TYPE.VALUE, KEY_RAND_NUM);
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.PI).SetReplaceType(E_KEY_REPLACE_TYPE.VALUE, KEY_PI);
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.EULER_NUM).SetReplaceType(E_KEY_REPLACE_TYPE.VALUE, KEY_EULER_NUM);
            // ^-----value replace keys
        }

        /// <summary>
        /// Initializes right-associative (Normally left-assoc) keys.
        /// </summary>
        private static void InitAssocRight()
        {
            // FRACTION_MIX and FRACTION, which also share Order FRACTION and Syntax OUT, are the
            // only keys set right-associative here. A chain a op b op c of them therefore groups
            // as a op (b op c). Every other key keeps the Assoc that ModeKeyData gives it.
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.FRACTION_MIX).Assoc = E_KEY_ASSOC.RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.FRACTION).Assoc = E_KEY_ASSOC.RIGHT;
        }

        /// <summary>
        /// Initializes the array simple syntax.
        /// </summary>
        private static void InitArrSyntaxSimple()
        {
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.PLUS).Syntax = E_KEY_SYNTAX.RIGHT; // not used
            // Syntax says where a key takes its operands. OUT means both sides, RIGHT means an
            // operand after the key, LEFT means one before it, and TALLENIX marks a stand-alone value.
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.IMPLIED_MULT_VAR).Syntax = E_KEY_SYNTAX.OUT;
            // Both implied multiplications take operands on both sides like MULT and compute with
            // CalcBase_MathSimple.MULT. They differ from MULT and from each other only in Order,
            // and for display they reuse the MULT glyph.
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.IMPLIED_MULT_FUNC).Syntax = E_KEY_SYNTAX.OUT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.FRACTION_MIX).Syntax = E_KEY_SYNTAX.OUT;
            // The percent arithmetic keys are two-sided like their plain counterparts. ADD_PERCENT
            // and SUBTRACT_PERCENT rank with ADD_SUB, and the four multiply and divide percent
            // keys rank with MULT_DIV.
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.ADD_PERCENT).Syntax = E_KEY_SYNTAX.OUT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SUBTRACT_PERCENT).Syntax = E_KEY_SYNTAX.OUT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.MULT_PERCENT).Syntax = E_KEY_SYNTAX.OUT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.DIV_PERCENT).Syntax = E_KEY_SYNTAX.OUT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.MULT_PERCENT_PS).Syntax = E_KEY_SYNTAX.OUT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.MULT_PERCENT_MS).Syntax = E_KEY_SYNTAX.OUT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.NUM_DOT).Syntax = E_KEY_SYNTAX.DIGIT; // not used
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.EXP).Syntax = E_KEY_SYNTAX.OUT;
            // ANS gets its number from the VALUE replacement KEY_ANS, not from a Funct.
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.ANS).Syntax = E_KEY_SYNTAX.TALLENIX;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.ADD).Syntax = E_KEY_SYNTAX.OUT;
            // SUBTRACT is the two-sided minus. The one-sided MINUS below is a separate key with
            // its own glyph, and KEY_SUBTRACT maps SUBTRACT to it.
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SUBTRACT).Syntax = E_KEY_SYNTAX.OUT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.MULT).Syntax = E_KEY_SYNTAX.OUT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.DIV).Syntax = E_KEY_SYNTAX.OUT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.PARENTHESIS_A).Syntax = E_KEY_SYNTAX.RIGHT; // not used
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.PARENTHESIS_B).Syntax = E_KEY_SYNTAX.LEFT; // not used
            // ABS, the trig, hyperbolic and log families, the square and cube roots, INT,
            // TEN_CIRCUMFLEX_X and E_CIRCUMFLEX_X all take one operand after the key, and all of
            // them get Order FUNC_B_RIGHT.
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.ABS).Syntax = E_KEY_SYNTAX.RIGHT;
            // COMMA, COLON, SEMICOLON and EQUAL_SOLVE each have a syntax value named after
            // themselves, and each has Order NONE.
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.COMMA).Syntax = E_KEY_SYNTAX.COMMA;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.MINUS).Syntax = E_KEY_SYNTAX.RIGHT;
            // DEGREE, X_SQUARE, X_INVERSE, X_CUBE and FACTORIAL act on the operand before them and
            // all get Order FUNC_A_LEFT. Their display holds only the mark placed after the
            // operand, such as SM_SS_TWO for X_SQUARE.
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.DEGREE).Syntax = E_KEY_SYNTAX.LEFT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SIN).Syntax = E_KEY_SYNTAX.RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SINH).Syntax = E_KEY_SYNTAX.RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.COS).Syntax = E_KEY_SYNTAX.RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.COSH).Syntax = E_KEY_SYNTAX.RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.TAN).Syntax = E_KEY_SYNTAX.RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.TANH).Syntax = E_KEY_SYNTAX.RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.FRACTION).Syntax = E_KEY_SYNTAX.OUT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.ROOT_SQUARE).Syntax = E_KEY_SYNTAX.RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.X_SQUARE).Syntax = E_KEY_SYNTAX.LEFT;
            // CIRCUMFLEX, EXP and ROOT_X are the three two-sided keys sharing Order
            // POWER_SYNTAX_OUT.
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.CIRCUMFLEX).Syntax = E_KEY_SYNTAX.OUT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.LOG).Syntax = E_KEY_SYNTAX.RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.LN).Syntax = E_KEY_SYNTAX.RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.INTEGRAL_DX).Syntax = E_KEY_SYNTAX.FUNC_WITH_ARG;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.X_INVERSE).Syntax = E_KEY_SYNTAX.LEFT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.RAND_NUM).Syntax = E_KEY_SYNTAX.TALLENIX;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.PI).Syntax = E_KEY_SYNTAX.TALLENIX;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.POL_FUNC).Syntax = E_KEY_SYNTAX.FUNC_WITH_ARG;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.REC_FUNC).Syntax = E_KEY_SYNTAX.FUNC_WITH_ARG;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.PERMUTATION).Syntax = E_KEY_SYNTAX.OUT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.COMBINATION).Syntax = E_KEY_SYNTAX.OUT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SEMICOLON).Syntax = E_KEY_SYNTAX.SEMICOLON; // not used
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SIN_INVERSE).Syntax = E_KEY_SYNTAX.RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SINH_INVERSE).Syntax = E_KEY_SYNTAX.RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.COS_INVERSE).Syntax = E_KEY_SYNTAX.RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.COSH_INVERSE).Syntax = E_KEY_SYNTAX.RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.TAN_INVERSE).Syntax = E_KEY_SYNTAX.RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.TANH_INVERSE).Syntax = E_KEY_SYNTAX.RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.ROOT_CUBE).Syntax = E_KEY_SYNTAX.RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.X_CUBE).Syntax = E_KEY_SYNTAX.LEFT;
            // ROOT_X takes operands on both sides, and its display puts a small prefix x before
            // the root sign. ROOT_SQUARE and ROOT_CUBE take only the operand after them.
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.ROOT_X).Syntax = E_KEY_SYNTAX.OUT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.TEN_CIRCUMFLEX_X).Syntax = E_KEY_SYNTAX.RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.E_CIRCUMFLEX_X).Syntax = E_KEY_SYNTAX.RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.D_SLASH_DX).Syntax = E_KEY_SYNTAX.FUNC_WITH_ARG;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.FACTORIAL).Syntax = E_KEY_SYNTAX.LEFT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.EULER_NUM).Syntax = E_KEY_SYNTAX.TALLENIX;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.EQUAL_SOLVE).Syntax = E_KEY_SYNTAX.EQUAL_SOLVE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.COLON).Syntax = E_KEY_SYNTAX.COLON;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.INT).Syntax = E_KEY_SYNTAX.RIGHT;
            // MOD is a two-sided key ranked with MULT_DIV, the same level as MULT and DIV.
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.MOD).Syntax = E_KEY_SYNTAX.OUT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.RND_FUNC).Syntax = E_KEY_SYNTAX.FUNC_WITH_ARG;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.RAND_NUM_FUNC).Syntax = E_KEY_SYNTAX.FUNC_WITH_ARG;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SIGMA_SUM).Syntax = E_KEY_SYNTAX.FUNC_WITH_ARG;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.LOG_FUNC).Syntax = E_KEY_SYNTAX.FUNC_WITH_ARG;
            // The percent and memory keys use SPECIAL_CALC, have Order NONE and get no Funct.
            // STORE_STORABLE_VAR among the extend keys is set the same way.
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.PERCENT).Syntax = E_KEY_SYNTAX.SPECIAL_CALC;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.PERCENT_ADDITION).Syntax = E_KEY_SYNTAX.SPECIAL_CALC;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.PERCENT_SUBTRACTION).Syntax = E_KEY_SYNTAX.SPECIAL_CALC;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.MEMORY_ADDITION).Syntax = E_KEY_SYNTAX.SPECIAL_CALC;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.MEMORY_SUBTRACTION).Syntax = E_KEY_SYNTAX.SPECIAL_CALC;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.NOT_AVAILABLE).Syntax = E_KEY_SYNTAX.NOT_AVAILABLE; // not used
        }

        /// <summary>
        /// Initializes the array extend syntax.
        /// </summary>
        private static void InitArrSyntaxExtend()
        {
            s_data.ExtendS(E_KEY_SHARED_EXTEND.NUMBER).Syntax = E_KEY_SYNTAX.IN; // not used
            s_data.ExtendS(E_KEY_SHARED_EXTEND.DEGREE_MIX).Syntax = E_KEY_SYNTAX.LEFT; // not used
            // One DIGIT key covers all ten digits. Its display table is built for indices 0 to 9,
            // and FormNumber reads the digit from the key's ExtraInfo.
            s_data.ExtendS(E_KEY_SHARED_EXTEND.DIGIT).Syntax = E_KEY_SYNTAX.DIGIT;
            // Which constant CONST_TABLE stands for travels in the key's extra information, which
            // KEY_CONST_TABLE hands to CalcBase_MathExtend.ConstTable.
            s_data.ExtendS(E_KEY_SHARED_EXTEND.CONST_TABLE).Syntax = E_KEY_SYNTAX.TALLENIX;
            // CONV_PREFIX, DRG and CONV_TABLE act on the operand before them. They get Order
            // FUNC_A_LEFT, a Funct from CalcBase_MathExtend and a display table with one entry per
            // variant.
            s_data.ExtendS(E_KEY_SHARED_EXTEND.CONV_PREFIX).Syntax = E_KEY_SYNTAX.LEFT;
            s_data.ExtendS(E_KEY_SHARED_EXTEND.DRG).Syntax = E_KEY_SYNTAX.LEFT;
            s_data.ExtendS(E_KEY_SHARED_EXTEND.CONV_TABLE).Syntax = E_KEY_SYNTAX.LEFT;
            // STORABLE_VAR has a syntax of its own, separate from TALLENIX, because the same variable
            // can be read or stored into. Storing uses STORE_STORABLE_VAR as a SPECIAL_CALC.
            s_data.ExtendS(E_KEY_SHARED_EXTEND.STORABLE_VAR).Syntax = E_KEY_SYNTAX.STORABLE_VAR;
            s_data.ExtendS(E_KEY_SHARED_EXTEND.STORE_STORABLE_VAR).Syntax = E_KEY_SYNTAX.SPECIAL_CALC;
            // NOT_AVAILABLE in both enums uses the NOT_AVAILABLE syntax with Order NONE. The
            // simple one displays the NOT_AVAILABLE_DISP glyphs, while the extend one gets a null
            // Display.
            s_data.ExtendS(E_KEY_SHARED_EXTEND.NOT_AVAILABLE).Syntax = E_KEY_SYNTAX.NOT_AVAILABLE;
        }

        /// <summary>
        /// Initializes the array simple function.
        /// </summary>
        private static void InitArrFunctSimple()
        {
            // Keys with a solver or a value replacement get no Funct here. Their numbers come from
            // the FUNC_ and KEY_ delegates instead.
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.PLUS).Funct = CalcBase_MathSimple.PLUS; // not used
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.IMPLIED_MULT_VAR).Funct = CalcBase_MathSimple.MULT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.IMPLIED_MULT_FUNC).Funct = CalcBase_MathSimple.MULT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.FRACTION_MIX).Funct = CalcBase_MathSimple.FRACTION_MIX;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.ADD_PERCENT).Funct = CalcBase_MathSimple.ADD_PERCENT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SUBTRACT_PERCENT).Funct = CalcBase_MathSimple.SUBTRACT_PERCENT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.MULT_PERCENT).Funct = CalcBase_MathSimple.MULT_PERCENT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.DIV_PERCENT).Funct = CalcBase_MathSimple.DIV_PERCENT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.MULT_PERCENT_PS).Funct = CalcBase_MathSimple.MULT_PERCENT_PS;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.MULT_PERCENT_MS).Funct = CalcBase_MathSimple.MULT_PERCENT_MS;
            // EXP computes with its own CalcBase_MathSimple.EXP routine, separate from the
            // TEN_CIRCUMFLEX_X routine of the key that KEY_EXP swaps it to.
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.EXP).Funct = CalcBase_MathSimple.EXP;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.ADD).Funct = CalcBase_MathSimple.ADD;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SUBTRACT).Funct = CalcBase_MathSimple.SUBTRACT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.MULT).Funct = CalcBase_MathSimple.MULT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.DIV).Funct = CalcBase_MathSimple.DIV;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.ABS).Funct = CalcBase_MathSimple.ABS;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.MINUS).Funct = CalcBase_MathSimple.MINUS;  // not used
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.DEGREE).Funct = CalcBase_MathSimple.DEGREE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SIN).Funct = CalcBase_MathSimple.SIN;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SINH).Funct = CalcBase_MathSimple.SINH;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.COS).Funct = CalcBase_MathSimple.COS;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.COSH).Funct = CalcBase_MathSimple.COSH;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.TAN).Funct = CalcBase_MathSimple.TAN;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.TANH).Funct = CalcBase_MathSimple.TANH;
            // FRACTION and FRACTION_MIX share order, syntax and associativity but compute through
            // separate routines.
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.FRACTION).Funct = CalcBase_MathSimple.FRACTION;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.ROOT_SQUARE).Funct = CalcBase_MathSimple.ROOT_SQUARE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.X_SQUARE).Funct = CalcBase_MathSimple.X_SQUARE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.CIRCUMFLEX).Funct = CalcBase_MathSimple.CIRCUMFLEX;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.LOG).Funct = CalcBase_MathSimple.LOG;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.LN).Funct = CalcBase_MathSimple.LN;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.X_INVERSE).Funct = CalcBase_MathSimple.X_INVERSE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.PERMUTATION).Funct = CalcBase_MathSimple.PERMUTATION;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.COMBINATION).Funct = CalcBase_MathSimple.COMBINATION;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SIN_INVERSE).Funct = CalcBase_MathSimple.SIN_INVERSE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SINH_INVERSE).Funct = CalcBase_MathSimple.SINH_INVERSE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.COS_INVERSE).Funct = CalcBase_MathSimple.COS_INVERSE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.COSH_INVERSE).Funct = CalcBase_MathSimple.COSH_INVERSE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.TAN_INVERSE).Funct = CalcBase_MathSimple.TAN_INVERSE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.TANH_INVERSE).Funct = CalcBase_MathSimple.TANH_INVERSE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.ROOT_CUBE).Funct = CalcBase_MathSimple.ROOT_CUBE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.X_CUBE).Funct = CalcBase_MathSimple.X_CUBE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.ROOT_X).Funct = CalcBase_MathSimple.ROOT_X;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.TEN_CIRCUMFLEX_X).Funct = CalcBase_MathSimple.TEN_CIRCUMFLEX_X;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.E_CIRCUMFLEX_X).Funct = CalcBase_MathSimple.E_CIRCUMFLEX_X;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.FACTORIAL).Funct = CalcBase_MathSimple.FACTORIAL;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.INT).Funct = CalcBase_MathSimple.INT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.MOD).Funct = CalcBase_MathSimple.MOD;
        }

        /// <summary>
        /// Initializes the array extend function.
        /// </summary>
        private static void InitArrFunctExtend()
        {
            // Four extend keys get a Funct here. NUMBER, DIGIT, CONST_TABLE, STORABLE_VAR,
            // STORE_STORABLE_VAR and NOT_AVAILABLE are not given one.
            s_data.ExtendS(E_KEY_SHARED_EXTEND.DEGREE_MIX).Funct = CalcBase_MathExtend.DEGREE_MIX;
            s_data.ExtendS(E_KEY_SHARED_EXTEND.CONV_PREFIX).Funct = CalcBase_MathExtend.CONV_PREFIX;
            s_data.ExtendS(E_KEY_SHARED_EXTEND.DRG).Funct = CalcBase_MathExtend.DRG;
            s_data.ExtendS(E_KEY_SHARED_EXTEND.CONV_TABLE).Funct = CalcBase_MathExtend.CONV_TABLE;
        }

        /// <summary>
        /// Initializes the array simple order.
        /// </summary>
        private static void InitArrOrderSimple()
        {
            // The order classes set in this pass are ADD_SUB, MULT_DIV, POWER_SYNTAX_OUT,
            // FRACTION, PER_COM_POR and the two implied-multiplication levels. Beside them are
            // FUNC_A_LEFT for postfix keys, FUNC_B_RIGHT for prefix keys, FUNC_WITH_PARENTHESES
            // for the solver keys, and NONE for values, separators and special keys.
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.PLUS).Order = E_KEY_ORDER.FUNC_B_RIGHT; // not used
            // The two implied multiplications get their own Order values rather than MULT_DIV, so
            // they can rank apart from an explicit MULT even though all three compute with the
            // same routine.
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.IMPLIED_MULT_VAR).Order = E_KEY_ORDER.IMPLIED_MULT_VAR;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.IMPLIED_MULT_FUNC).Order = E_KEY_ORDER.IMPLIED_MULT_FUNC_B;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.FRACTION_MIX).Order = E_KEY_ORDER.FRACTION;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.ADD_PERCENT).Order = E_KEY_ORDER.ADD_SUB;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SUBTRACT_PERCENT).Order = E_KEY_ORDER.ADD_SUB;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.MULT_PERCENT).Order = E_KEY_ORDER.MULT_DIV;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.DIV_PERCENT).Order = E_KEY_ORDER.MULT_DIV;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.MULT_PERCENT_PS).Order = E_KEY_ORDER.MULT_DIV;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.MULT_PERCENT_MS).Order = E_KEY_ORDER.MULT_DIV;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.NUM_DOT).Order = E_KEY_ORDER.NONE; // not used
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.EXP).Order = E_KEY_ORDER.POWER_SYNTAX_OUT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.ANS).Order = E_KEY_ORDER.NONE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.ADD).Order = E_KEY_ORDER.ADD_SUB;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SUBTRACT).Order = E_KEY_ORDER.ADD_SUB;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.MULT).Order = E_KEY_ORDER.MULT_DIV;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.DIV).Order = E_KEY_ORDER.MULT_DIV;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.PARENTHESIS_A).Order = E_KEY_ORDER.NONE; // not used
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.PARENTHESIS_B).Order = E_KEY_ORDER.NONE; // not used
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.ABS).Order = E_KEY_ORDER.FUNC_B_RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.COMMA).Order = E_KEY_ORDER.NONE; // not used
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.MINUS).Order = E_KEY_ORDER.FUNC_B_RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.DEGREE).Order = E_KEY_ORDER.FUNC_A_LEFT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SIN).Order = E_KEY_ORDER.FUNC_B_RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SINH).Order = E_KEY_ORDER.FUNC_B_RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.COS).Order = E_KEY_ORDER.FUNC_B_RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.COSH).Order = E_KEY_ORDER.FUNC_B_RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.TAN).Order = E_KEY_ORDER.FUNC_B_RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.TANH).Order = E_KEY_ORDER.FUNC_B_RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.FRACTION).Order = E_KEY_ORDER.FRACTION;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.ROOT_SQUARE).Order = E_KEY_ORDER.FUNC_B_RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.X_SQUARE).Order = E_KEY_ORDER.FUNC_A_LEFT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.CIRCUMFLEX).Order = E_KEY_ORDER.POWER_SYNTAX_OUT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.LOG).Order = E_KEY_ORDER.FUNC_B_RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.LN).Order = E_KEY_ORDER.FUNC_B_RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.INTEGRAL_DX).Order = E_KEY_ORDER.FUNC_WITH_PARENTHESES;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.X_INVERSE).Order = E_KEY_ORDER.FUNC_A_LEFT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.RAND_NUM).Order = E_KEY_ORDER.NONE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.PI).Order = E_KEY_ORDER.NONE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.POL_FUNC).Order = E_KEY_ORDER.FUNC_WITH_PARENTHESES;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.REC_FUNC).Order = E_KEY_ORDER.FUNC_WITH_PARENTHESES;
            // PERMUTATION and COMBINATION share PER_COM_POR, take operands on both sides and
            // display as a bold P and a bold C.
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.PERMUTATION).Order = E_KEY_ORDER.PER_COM_POR;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.COMBINATION).Order = E_KEY_ORDER.PER_COM_POR;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SEMICOLON).Order = E_KEY_ORDER.NONE; // not used
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SIN_INVERSE).Order = E_KEY_ORDER.FUNC_B_RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SINH_INVERSE).Order = E_KEY_ORDER.FUNC_B_RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.COS_INVERSE).Order = E_KEY_ORDER.FUNC_B_RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.COSH_INVERSE).Order = E_KEY_ORDER.FUNC_B_RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.TAN_INVERSE).Order = E_KEY_ORDER.FUNC_B_RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.TANH_INVERSE).Order = E_KEY_ORDER.FUNC_B_RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.ROOT_CUBE).Order = E_KEY_ORDER.FUNC_B_RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.X_CUBE).Order = E_KEY_ORDER.FUNC_A_LEFT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.ROOT_X).Order = E_KEY_ORDER.POWER_SYNTAX_OUT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.TEN_CIRCUMFLEX_X).Order = E_KEY_ORDER.FUNC_B_RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.E_CIRCUMFLEX_X).Order = E_KEY_ORDER.FUNC_B_RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.D_SLASH_DX).Order = E_KEY_ORDER.FUNC_WITH_PARENTHESES;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.FACTORIAL).Order = E_KEY_ORDER.FUNC_A_LEFT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.EULER_NUM).Order = E_KEY_ORDER.NONE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.EQUAL_SOLVE).Order = E_KEY_ORDER.NONE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.COLON).Order = E_KEY_ORDER.NONE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.INT).Order = E_KEY_ORDER.FUNC_B_RIGHT;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.MOD).Order = E_KEY_ORDER.MULT_DIV;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.RND_FUNC).Order = E_KEY_ORDER.FUNC_WITH_PARENTHESES;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.RAND_NUM_FUNC).Order = E_KEY_ORDER.FUNC_WITH_PARENTHESES;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.SIGMA_SUM).Order = E_KEY_ORDER.FUNC_WITH_PARENTHESES;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.LOG_FUNC).Order = E_KEY_ORDER.FUNC_WITH_PARENTHESES;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.PERCENT).Order = E_KEY_ORDER.NONE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.PERCENT_ADDITION).Order = E_KEY_ORDER.NONE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.PERCENT_SUBTRACTION).Order = E_KEY_ORDER.NONE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.MEMORY_ADDITION).Order = E_KEY_ORDER.NONE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.MEMORY_SUBTRACTION).Order = E_KEY_ORDER.NONE;
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.NOT_AVAILABLE).Order = E_KEY_ORDER.NONE;
        }

        /// <summary>
        /// Initializes the array extend order.
        /// </summary>
        private static void InitArrOrderExtend()
        {
            // The extend orders follow the extend syntax: keys with Syntax LEFT get FUNC_A_LEFT,
            // and the rest get NONE.
            s_data.ExtendS(E_KEY_SHARED_EXTEND.NUMBER).Order = E_KEY_ORDER.NONE; // not used
            s_data.ExtendS(E_KEY_SHARED_EXTEND.DEGREE_MIX).Order = E_KEY_ORDER.FUNC_A_LEFT;// not used
            s_data.ExtendS(E_KEY_SHARED_EXTEND.DIGIT).Order = E_KEY_ORDER.NONE;
            s_data.ExtendS(E_KEY_SHARED_EXTEND.CONST_TABLE).Order = E_KEY_ORDER.NONE;
            s_data.ExtendS(E_KEY_SHARED_EXTEND.CONV_PREFIX).Order = E_KEY_ORDER.FUNC_A_LEFT;
            s_data.ExtendS(E_KEY_SHARED_EXTEND.DRG).Order = E_KEY_ORDER.FUNC_A_LEFT;
            s_data.ExtendS(E_KEY_SHARED_EXTEND.CONV_TABLE).Order = E_KEY_ORDER.FUNC_A_LEFT;
            s_data.ExtendS(E_KEY_SHARED_EXTEND.STORABLE_VAR).Order = E_KEY_ORDER.NONE;
            s_data.ExtendS(E_KEY_SHARED_EXTEND.STORE_STORABLE_VAR).Order = E_KEY_ORDER.NONE;
            s_data.ExtendS(E_KEY_SHARED_EXTEND.NOT_AVAILABLE).Order = E_KEY_ORDER.NONE;
        }

        /// <summary>
        /// Initializes the array simple display.
        /// </summary>
        private static void InitArrDisplaySimple()
        {
            // SetDispSimple takes a key followed by its glyphs in reading order. PLUS, ADD and
            // ADD_PERCENT all show the same ADD glyph, so they look alike and differ only in
            // syntax, order and function.
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.PLUS, E_BLOCK_ITEM.ADD);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.IMPLIED_MULT_VAR, E_BLOCK_ITEM.MULT);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.IMPLIED_MULT_FUNC, E_BLOCK_ITEM.MULT);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.FRACTION_MIX, E_BLOCK_ITEM.FRACTION);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.ADD_PERCENT, E_BLOCK_ITEM.ADD);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.SUBTRACT_PERCENT, E_BLOCK_ITEM.SUBTRACT);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.MULT_PERCENT, E_BLOCK_ITEM.MULT);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.DIV_PERCENT, E_BLOCK_ITEM.DIV);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.MULT_PERCENT_PS, E_BLOCK_ITEM.MULT);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.MULT_PERCENT_MS, E_BLOCK_ITEM.MULT);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.PI, E_BLOCK_ITEM.PI);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.EULER_NUM, E_BLOCK_ITEM.LTR_SP_E);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.ANS, E_BLOCK_ITEM.LTR_UPC_A, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.LTR_LWC_S);
            // RAND_NUM and RAND_NUM_FUNC share the Ran# glyphs. The function version adds a
            // trailing PARENTHESIS_A, which is the only difference between their displays.
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.RAND_NUM, E_BLOCK_ITEM.LTR_UPC_R, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.SHARP);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.NUM_DOT, E_BLOCK_ITEM.DOT);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.ADD, E_BLOCK_ITEM.ADD);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.SUBTRACT, E_BLOCK_ITEM.SUBTRACT);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.MULT, E_BLOCK_ITEM.MULT);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.DIV, E_BLOCK_ITEM.DIV);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.PARENTHESIS_A, E_BLOCK_ITEM.PARENTHESIS_A);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.PARENTHESIS_B, E_BLOCK_ITEM.PARENTHESIS_B);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.X_SQUARE, E_BLOCK_ITEM.SM_SS_TWO);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.X_CUBE, E_BLOCK_ITEM.SM_SS_THREE);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.X_INVERSE, E_BLOCK_ITEM.SM_SS_NEG_ONE);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.FACTORIAL, E_BLOCK_ITEM.MRK_EXCL);
            // Prefix function names such as int, Abs, sin and log end with an EMPTY glyph. The
            // solver keys end with PARENTHESIS_A instead, so their opening bracket is part of the
            // key's own display.
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.INT, E_BLOCK_ITEM.LTR_LWC_I, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.LTR_LWC_T, E_BLOCK_ITEM.EMPTY);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.MOD, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_D);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.RND_FUNC, E_BLOCK_ITEM.LTR_UPC_R, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.LTR_LWC_D, E_BLOCK_ITEM.PARENTHESIS_A);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.RAND_NUM_FUNC, E_BLOCK_ITEM.LTR_UPC_R, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.SHARP, E_BLOCK_ITEM.PARENTHESIS_A);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.SIGMA_SUM, E_BLOCK_ITEM.LTR_SP_SIGMA_SUM, E_BLOCK_ITEM.PARENTHESIS_A);
            // LOG_FUNC shows Log with a capital L and an opening bracket and takes a value and a
            // base. LOG below shows a lowercase log with a trailing EMPTY and takes one operand.
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.LOG_FUNC, E_BLOCK_ITEM.LTR_UPC_L, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_G, E_BLOCK_ITEM.PARENTHESIS_A);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.ABS, E_BLOCK_ITEM.LTR_UPC_A, E_BLOCK_ITEM.LTR_LWC_B, E_BLOCK_ITEM.LTR_LWC_S, E_BLOCK_ITEM.EMPTY);
            // MINUS uses the MINUS glyph while SUBTRACT uses SUBTRACT, so the one-sided and
            // two-sided minus are drawn with different glyphs.
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.MINUS, E_BLOCK_ITEM.MINUS);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.ROOT_SQUARE, E_BLOCK_ITEM.ROOT);
            // ROOT_CUBE puts a small prefix three before the same ROOT glyph that ROOT_SQUARE uses
            // alone.
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.ROOT_CUBE, E_BLOCK_ITEM.SM_PRE_SS_THREE, E_BLOCK_ITEM.ROOT);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.E_CIRCUMFLEX_X, E_BLOCK_ITEM.LTR_LWC_E);
            // TEN_CIRCUMFLEX_X shows a single SM_TEN glyph and E_CIRCUMFLEX_X a lowercase e. EXP,
            // which KEY_EXP swaps to TEN_CIRCUMFLEX_X, keeps its own EXP glyph.
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.TEN_CIRCUMFLEX_X, E_BLOCK_ITEM.SM_TEN);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.EXP, E_BLOCK_ITEM.EXP);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.SIN, E_BLOCK_ITEM.LTR_LWC_S, E_BLOCK_ITEM.LTR_LWC_I, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.EMPTY);
            // The inverse trig and hyperbolic names put SM_SS_NEG_ONE after the base name and
            // before the trailing EMPTY: sin, then a superscript −1, then EMPTY.
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.SIN_INVERSE, E_BLOCK_ITEM.LTR_LWC_S, E_BLOCK_ITEM.LTR_LWC_I, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.SM_SS_NEG_ONE, E_BLOCK_ITEM.EMPTY);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.SINH, E_BLOCK_ITEM.LTR_LWC_S, E_BLOCK_ITEM.LTR_LWC_I, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.LTR_LWC_H, E_BLOCK_ITEM.EMPTY);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.SINH_INVERSE, E_BLOCK_ITEM.LTR_LWC_S, E_BLOCK_ITEM.LTR_LWC_I, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.LTR_LWC_H, E_BLOCK_ITEM.SM_SS_NEG_ONE, E_BLOCK_ITEM.EMPTY);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.COS, E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_S, E_BLOCK_ITEM.EMPTY);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.COS_INVERSE, E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_S, E_BLOCK_ITEM.SM_SS_NEG_ONE, E_BLOCK_ITEM.EMPTY);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.COSH, E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_S, E_BLOCK_ITEM.LTR_LWC_H, E_BLOCK_ITEM.EMPTY);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.COSH_INVERSE, E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_S, E_BLOCK_ITEM.LTR_LWC_H, E_BLOCK_ITEM.SM_SS_NEG_ONE, E_BLOCK_ITEM.EMPTY);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.TAN, E_BLOCK_ITEM.LTR_LWC_T, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.EMPTY);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.TAN_INVERSE, E_BLOCK_ITEM.LTR_LWC_T, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.SM_SS_NEG_ONE, E_BLOCK_ITEM.EMPTY);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.TANH, E_BLOCK_ITEM.LTR_LWC_T, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.LTR_LWC_H, E_BLOCK_ITEM.EMPTY);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.TANH_INVERSE, E_BLOCK_ITEM.LTR_LWC_T, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.LTR_LWC_H, E_BLOCK_ITEM.SM_SS_NEG_ONE, E_BLOCK_ITEM.EMPTY);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.LOG, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_G, E_BLOCK_ITEM.EMPTY);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.LN, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.EMPTY);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.PERMUTATION, E_BLOCK_ITEM.LTR_BOLD_UPC_P);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.COMBINATION, E_BLOCK_ITEM.LTR_BOLD_UPC_C);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.CIRCUMFLEX, E_BLOCK_ITEM.MRK_CIRCUMFLEX);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.ROOT_X, E_BLOCK_ITEM.SM_PRE_SS_X, E_BLOCK_ITEM.ROOT);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.POL_FUNC, E_BLOCK_ITEM.LTR_UPC_P, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.PARENTHESIS_A);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.REC_FUNC, E_BLOCK_ITEM.LTR_UPC_R, E_BLOCK_ITEM.LTR_LWC_E, E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.PARENTHESIS_A);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.FRACTION, E_BLOCK_ITEM.FRACTION);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.DEGREE, E_BLOCK_ITEM.DEGREE);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.EQUAL_SOLVE, E_BLOCK_ITEM.EQUAL);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.INTEGRAL_DX, E_BLOCK_ITEM.INTEGRAL, E_BLOCK_ITEM.PARENTHESIS_A);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.D_SLASH_DX, E_BLOCK_ITEM.LTR_LWC_D, E_BLOCK_ITEM.SLASH, E_BLOCK_ITEM.LTR_LWC_D, E_BLOCK_ITEM.LTR_LWC_X, E_BLOCK_ITEM.PARENTHESIS_A);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.COLON, E_BLOCK_ITEM.MRK_COLON);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.COMMA, E_BLOCK_ITEM.MRK_COMMA);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.SEMICOLON, E_BLOCK_ITEM.MRK_SEMICOLON);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.PERCENT, E_BLOCK_ITEM.PERCENT);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.PERCENT_ADDITION, E_BLOCK_ITEM.PERCENT, E_BLOCK_ITEM.ADD);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.PERCENT_SUBTRACTION, E_BLOCK_ITEM.PERCENT, E_BLOCK_ITEM.SUBTRACT);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.MEMORY_ADDITION, E_BLOCK_ITEM.LTR_UPC_M, E_BLOCK_ITEM.ADD);
            s_data.SetDispSimple(E_KEY_SHARED_SIMPLE.MEMORY_SUBTRACTION, E_BLOCK_ITEM.LTR_UPC_M, E_BLOCK_ITEM.SUBTRACT);
            // Uses the N/A glyphs exposed by NOT_AVAILABLE_DISP, which is why s_NOT_AVAILABLE_DISP
            // is assigned before this pass runs.
            s_data.SimpleS(E_KEY_SHARED_SIMPLE.NOT_AVAILABLE).Display = NOT_AVAILABLE_DISP;
        }

        /// <summary>
        /// Initializes the array extend display.
        /// </summary>
        private static void InitArrDisplayExtend()
        {
            // Each extend key holds a table with one glyph sequence per variant. NUMBER,
            // DEGREE_MIX and NOT_AVAILABLE are given null instead of a table.
            s_data.ExtendS(E_KEY_SHARED_EXTEND.NUMBER).Display = null;
            s_data.ExtendS(E_KEY_SHARED_EXTEND.DEGREE_MIX).Display = null;
            s_data.ExtendS(E_KEY_SHARED_EXTEND.DIGIT).Display = InitArrExtNumDigit();
            s_data.ExtendS(E_KEY_SHARED_EXTEND.CONST_TABLE).Display = InitArrExtConstTable();
            s_data.ExtendS(E_KEY_SHARED_EXTEND.CONV_PREFIX).Display = InitArrExtConvPrefx();
            s_data.ExtendS(E_KEY_SHARED_EXTEND.DRG).Display = InitArrExtDRG();
            s_data.ExtendS(E_KEY_SHARED_EXTEND.CONV_TABLE).Display = InitArrExtConvTable();
            // STORABLE_VAR and STORE_STORABLE_VAR get tables built over the same nine
            // E_STORABLE_VAR slots, with the store form adding ARROW_RIGHT in front.
            s_data.ExtendS(E_KEY_SHARED_EXTEND.STORABLE_VAR).Display = InitArrExtStorableVar();
            s_data.ExtendS(E_KEY_SHARED_EXTEND.STORE_STORABLE_VAR).Display = InitArrExtStoreStorableVar();
            s_data.ExtendS(E_KEY_SHARED_EXTEND.NOT_AVAILABLE).Display = null;
        }

        /// <summary>
        /// Initializes the array extend display constant table.
        /// </summary>
        /// <returns>The display.</returns>
        private static E_BLOCK_ITEM[][] InitArrExtConstTable()
        {
            // Forty slots, matching the forty entries below.
            E_BLOCK_ITEM[][] arr = new E_BLOCK_ITEM[40][];

            // i starts at -1 because each call passes ++i, so the first entry gets 0 and the rest
            // follow in line order. A symbol's index is its position in this list, so inserting or
            // reordering lines shifts every later index.
            int i = -1;

            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.LTR_LWC_P); // mp
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.LTR_LWC_N); // mn
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.LTR_LWC_E); // me
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.LTR_SP_MICRO_LWC); // mμ
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.SM_SUBS_0); // a₀
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_H); // h
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_SP_MICRO_LWC, E_BLOCK_ITEM.LTR_UPC_N); // μN
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_SP_MICRO_LWC, E_BLOCK_ITEM.LTR_UPC_B); // μB
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_SP_HBAR); // ħ
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_SP_ALPHA); // α
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_R, E_BLOCK_ITEM.LTR_LWC_E); // re
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_SP_LAMBDA, E_BLOCK_ITEM.LTR_LWC_C); // λc
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_SP_GAMMA, E_BLOCK_ITEM.LTR_LWC_P); // γp
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_SP_LAMBDA, E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.LTR_LWC_P); // λcp
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_SP_LAMBDA, E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.LTR_LWC_N); // λcn
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_UPC_R, E_BLOCK_ITEM.INF); // R∞
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_U); // u
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_SP_MICRO_UPC, E_BLOCK_ITEM.LTR_LWC_P); // Μp
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_SP_MICRO_UPC, E_BLOCK_ITEM.LTR_LWC_E); // Μe
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_SP_MICRO_UPC, E_BLOCK_ITEM.LTR_LWC_N); // Μn
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_SP_MICRO_UPC, E_BLOCK_ITEM.LTR_SP_MICRO_LWC); // Μμ
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_UPC_F); // F
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_E); // e
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_UPC_N, E_BLOCK_ITEM.LTR_UPC_A); // NA
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_K); // k
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_UPC_V, E_BLOCK_ITEM.LTR_LWC_M); // Vm
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_UPC_R); // R
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_UPC_C, E_BLOCK_ITEM.SM_SUBS_0); // C₀
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_UPC_C, E_BLOCK_ITEM.SM_SUBS_1); // C₁
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_UPC_C, E_BLOCK_ITEM.SM_SUBS_2); // C₂
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_SP_SIGMA); // σ
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_SP_EPSILON, E_BLOCK_ITEM.SM_SUBS_0); // ε₀
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_SP_MICRO_UPC, E_BLOCK_ITEM.SM_SUBS_0); // Μ₀
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_SP_PHI, E_BLOCK_ITEM.SM_SUBS_0); // Φ₀
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_G); // g
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_UPC_G, E_BLOCK_ITEM.SM_SUBS_0); // G₀
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_UPC_Z, E_BLOCK_ITEM.SM_SUBS_0); // Z₀
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_T); // t
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_UPC_G); // G
            // This last call passes i = 39, the final slot of the forty.
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_T, E_BLOCK_ITEM.LTR_LWC_M); // atm

            return arr;
        }

        /// <summary>
        /// Initializes the array extend display conversion table.
        /// </summary>
        /// <returns>The display.</returns>
        private static E_BLOCK_ITEM[][] InitArrExtConvTable()
        {
            // Same layout as the constant table: forty slots, with i starting at -1 and
            // pre-incremented, so the forty entries get 0 to 39 in line order.
            E_BLOCK_ITEM[][] arr = new E_BLOCK_ITEM[40][];

            int i = -1;

            // Each entry spells the source unit, ARROW_RIGHT, then the target unit. The entries
            // come in pairs whose second member converts the other way, so even indices run one
            // direction and the odd index after each runs back.
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_I, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.LTR_LWC_M); // in➝cm
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_I, E_BLOCK_ITEM.LTR_LWC_N); // cm➝in
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_F, E_BLOCK_ITEM.LTR_LWC_T, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_M); // ft➝m
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_F, E_BLOCK_ITEM.LTR_LWC_T); // m➝ft
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_Y, E_BLOCK_ITEM.LTR_LWC_D, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_M); // yd➝m
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_Y, E_BLOCK_ITEM.LTR_LWC_D); // m➝yd
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.LTR_LWC_I, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.LTR_LWC_E, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_K, E_BLOCK_ITEM.LTR_LWC_M); // mile➝km
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_K, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.LTR_LWC_I, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.LTR_LWC_E); // km➝mile
            // EMPTY separates the n from mile in the two nautical-mile entries.
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.LTR_LWC_I, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.LTR_LWC_E, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_M); // n mile➝m
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.LTR_LWC_I, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.LTR_LWC_E); // m➝n mile
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.LTR_LWC_R, E_BLOCK_ITEM.LTR_LWC_E, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.SM_SS_TWO); // acre➝m²
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.SM_SS_TWO, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.LTR_LWC_R, E_BLOCK_ITEM.LTR_LWC_E); // m²➝acre
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_G, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.PARENTHESIS_A, E_BLOCK_ITEM.LTR_UPC_U, E_BLOCK_ITEM.LTR_UPC_S, E_BLOCK_ITEM.PARENTHESIS_B, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_SP_L); // gal(US)➝ℓ
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_SP_L, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_G, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.PARENTHESIS_A, E_BLOCK_ITEM.LTR_UPC_U, E_BLOCK_ITEM.LTR_UPC_S, E_BLOCK_ITEM.PARENTHESIS_B); // ℓ➝gal(US)
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_G, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.PARENTHESIS_A, E_BLOCK_ITEM.LTR_UPC_U, E_BLOCK_ITEM.LTR_UPC_K, E_BLOCK_ITEM.PARENTHESIS_B, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_SP_L); // gal(UK)➝ℓ
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_SP_L, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_G, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.PARENTHESIS_A, E_BLOCK_ITEM.LTR_UPC_U, E_BLOCK_ITEM.LTR_UPC_K, E_BLOCK_ITEM.PARENTHESIS_B); // ℓ➝gal(UK)
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_P, E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_K, E_BLOCK_ITEM.LTR_LWC_M); // pc➝km
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_K, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_P, E_BLOCK_ITEM.LTR_LWC_C); // km➝pc
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_K, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.SLASH, E_BLOCK_ITEM.LTR_LWC_H, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.SLASH, E_BLOCK_ITEM.LTR_LWC_S); // km/h➝m/s
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.SLASH, E_BLOCK_ITEM.LTR_LWC_S, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_K, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.SLASH, E_BLOCK_ITEM.LTR_LWC_H); // m/s➝km/h
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_Z, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_G); // oz➝g
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_G, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_Z); // g➝oz
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.LTR_LWC_B, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_K, E_BLOCK_ITEM.LTR_LWC_G); // lb➝kg
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_K, E_BLOCK_ITEM.LTR_LWC_G, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.LTR_LWC_B); // kg➝lb
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_T, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_UPC_P, E_BLOCK_ITEM.LTR_LWC_A); // atm➝Pa
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_UPC_P, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_T, E_BLOCK_ITEM.LTR_LWC_M); // Pa➝atm
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.LTR_UPC_H, E_BLOCK_ITEM.LTR_LWC_G, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_UPC_P, E_BLOCK_ITEM.LTR_LWC_A); // mmHg➝Pa
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_UPC_P, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.LTR_UPC_H, E_BLOCK_ITEM.LTR_LWC_G); // Pa➝mmHg
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_H, E_BLOCK_ITEM.LTR_LWC_P, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_K, E_BLOCK_ITEM.LTR_UPC_W); // hp➝kW
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_K, E_BLOCK_ITEM.LTR_UPC_W, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_H, E_BLOCK_ITEM.LTR_LWC_P); // kW➝hp
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_K, E_BLOCK_ITEM.LTR_LWC_G, E_BLOCK_ITEM.LTR_LWC_F, E_BLOCK_ITEM.SLASH, E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.SM_SS_TWO, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_UPC_P, E_BLOCK_ITEM.LTR_LWC_A); // kgf/cm²➝Pa
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_UPC_P, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_K, E_BLOCK_ITEM.LTR_LWC_G, E_BLOCK_ITEM.LTR_LWC_F, E_BLOCK_ITEM.SLASH, E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.SM_SS_TWO); // Pa➝kgf/cm²
            // DOT serves as the separator inside kgf•m, in this entry and its reverse.
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_K, E_BLOCK_ITEM.LTR_LWC_G, E_BLOCK_ITEM.LTR_LWC_F, E_BLOCK_ITEM.DOT, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_UPC_J); // kgf•m➝J
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_UPC_J, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_K, E_BLOCK_ITEM.LTR_LWC_G, E_BLOCK_ITEM.LTR_LWC_F, E_BLOCK_ITEM.DOT, E_BLOCK_ITEM.LTR_LWC_M); // J➝kgf•m
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.LTR_LWC_B, E_BLOCK_ITEM.LTR_LWC_F, E_BLOCK_ITEM.SLASH, E_BLOCK_ITEM.LTR_LWC_I, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.SM_SS_TWO, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_K, E_BLOCK_ITEM.LTR_UPC_P, E_BLOCK_ITEM.LTR_LWC_A); // lbf/in²➝kPa
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_LWC_K, E_BLOCK_ITEM.LTR_UPC_P, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.LTR_LWC_B, E_BLOCK_ITEM.LTR_LWC_F, E_BLOCK_ITEM.SLASH, E_BLOCK_ITEM.LTR_LWC_I, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.SM_SS_TWO); // kPa➝lbf/in²
            // The DEGREE glyph is reused as the degree mark in the two temperature entries.
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.DEGREE, E_BLOCK_ITEM.LTR_UPC_F, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.DEGREE, E_BLOCK_ITEM.LTR_UPC_C); // °F➝°C
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.DEGREE, E_BLOCK_ITEM.LTR_UPC_C, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.DEGREE, E_BLOCK_ITEM.LTR_UPC_F); // °C➝°F
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_UPC_J, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_UPC_C, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_L); // J➝cal
            SS.SetDispItem(arr, ++i, E_BLOCK_ITEM.LTR_UPC_C, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_UPC_J); // cal➝J

            return arr;
        }

        /// <summary>
        /// Initializes the array extend display number and diigt.
        /// </summary>
        /// <returns>The display.</returns>
        private static E_BLOCK_ITEM[][] InitArrExtNumDigit()
        {
            // Ten slots, one per decimal digit, and slot i holds the glyph for digit i.
            E_BLOCK_ITEM[][] arr = new E_BLOCK_ITEM[10][];

            // Slot 0 is given default(E_BLOCK_ITEM), the enum's zero value, rather than a NUM_
            // member as slots 1 to 9 are.
            SS.SetDispItem(arr, 0, default(E_BLOCK_ITEM));
            SS.SetDispItem(arr, 1, E_BLOCK_ITEM.NUM_1);
            SS.SetDispItem(arr, 2, E_BLOCK_ITEM.NUM_2);
            SS.SetDispItem(arr, 3, E_BLOCK_ITEM.NUM_3);
            SS.SetDispItem(arr, 4, E_BLOCK_ITEM.NUM_4);
            SS.SetDispItem(arr, 5, E_BLOCK_ITEM.NUM_5);
            SS.SetDispItem(arr, 6, E_BLOCK_ITEM.NUM_6);
            SS.SetDispItem(arr, 7, E_BLOCK_ITEM.NUM_7);
            SS.SetDispItem(arr, 8, E_BLOCK_ITEM.NUM_8);
            SS.SetDispItem(arr, 9, E_BLOCK_ITEM.NUM_9);

            return arr;
        }

        /// <summary>
        /// Initializes the array extend display conversion prefix.
        /// </summary>
        /// <returns>The display.</returns>
        private static E_BLOCK_ITEM[][] InitArrExtConvPrefx()
        {
            // Twenty-eight slots, matching the twenty-eight prefixes below. The index here is an
            // E_CONV_PREFX member instead of a running counter, so the slot each prefix lands in
            // depends on that enum's values.
            E_BLOCK_ITEM[][] arr = new E_BLOCK_ITEM[28][];

            // DECA is the one decimal prefix shown with two glyphs, d and a. DECI below uses d
            // alone.
            SS.SetDispItem(arr, E_CONV_PREFX.DECA, E_BLOCK_ITEM.LTR_LWC_D, E_BLOCK_ITEM.LTR_LWC_A);
            SS.SetDispItem(arr, E_CONV_PREFX.HECTO, E_BLOCK_ITEM.LTR_LWC_H);
            SS.SetDispItem(arr, E_CONV_PREFX.KILO, E_BLOCK_ITEM.LTR_LWC_K);
            // MEGA, GIGA and TERA use LTR_SP_ glyphs, while PETA through YOTTA use plain capitals.
            SS.SetDispItem(arr, E_CONV_PREFX.MEGA, E_BLOCK_ITEM.LTR_SP_M);
            SS.SetDispItem(arr, E_CONV_PREFX.GIGA, E_BLOCK_ITEM.LTR_SP_G);
            SS.SetDispItem(arr, E_CONV_PREFX.TERA, E_BLOCK_ITEM.LTR_SP_T);
            SS.SetDispItem(arr, E_CONV_PREFX.PETA, E_BLOCK_ITEM.LTR_UPC_P);
            SS.SetDispItem(arr, E_CONV_PREFX.EXA, E_BLOCK_ITEM.LTR_UPC_E);
            SS.SetDispItem(arr, E_CONV_PREFX.ZETTA, E_BLOCK_ITEM.LTR_UPC_Z);
            SS.SetDispItem(arr, E_CONV_PREFX.YOTTA, E_BLOCK_ITEM.LTR_UPC_Y);
            SS.SetDispItem(arr, E_CONV_PREFX.DECI, E_BLOCK_ITEM.LTR_LWC_D);
            SS.SetDispItem(arr, E_CONV_PREFX.CENTI, E_BLOCK_ITEM.LTR_LWC_C);
            SS.SetDispItem(arr, E_CONV_PREFX.MILLI, E_BLOCK_ITEM.LTR_LWC_M);
            SS.SetDispItem(arr, E_CONV_PREFX.MICRO, E_BLOCK_ITEM.LTR_SP_MICRO_LWC);
            SS.SetDispItem(arr, E_CONV_PREFX.NANO, E_BLOCK_ITEM.LTR_SP_N);
            SS.SetDispItem(arr, E_CONV_PREFX.PICO, E_BLOCK_ITEM.LTR_LWC_P);
            SS.SetDispItem(arr, E_CONV_PREFX.FEMTO, E_BLOCK_ITEM.LTR_LWC_F);
            SS.SetDispItem(arr, E_CONV_PREFX.ATTO, E_BLOCK_ITEM.LTR_LWC_A);
            SS.SetDispItem(arr, E_CONV_PREFX.ZEPTO, E_BLOCK_ITEM.LTR_LWC_Z);
            SS.SetDispItem(arr, E_CONV_PREFX.YOCTO, E_BLOCK_ITEM.LTR_LWC_Y);
            // The binary prefixes add a lowercase i after the letter of the matching decimal
            // prefix, with an uppercase K in place of KILO's lowercase k.
            SS.SetDispItem(arr, E_CONV_PREFX.KIBI, E_BLOCK_ITEM.LTR_UPC_K, E_BLOCK_ITEM.LTR_LWC_I); // KiB
            SS.SetDispItem(arr, E_CONV_PREFX.MEBI, E_BLOCK_ITEM.LTR_SP_M, E_BLOCK_ITEM.LTR_LWC_I); // MiB
            SS.SetDispItem(arr, E_CONV_PREFX.GIBI, E_BLOCK_ITEM.LTR_SP_G, E_BLOCK_ITEM.LTR_LWC_I); // GiB
            SS.SetDispItem(arr, E_CONV_PREFX.TEBI, E_BLOCK_ITEM.LTR_SP_T, E_BLOCK_ITEM.LTR_LWC_I); // TiB
            SS.SetDispItem(arr, E_CONV_PREFX.PEBI, E_BLOCK_ITEM.LTR_UPC_P, E_BLOCK_ITEM.LTR_LWC_I); // PiB
            SS.SetDispItem(arr, E_CONV_PREFX.EXBI, E_BLOCK_ITEM.LTR_UPC_E, E_BLOCK_ITEM.LTR_LWC_I); // EiB
            SS.SetDispItem(arr, E_CONV_PREFX.ZEBI, E_BLOCK_ITEM.LTR_UPC_Z, E_BLOCK_ITEM.LTR_LWC_I); // ZiB
            SS.SetDispItem(arr, E_CONV_PREFX.YOBI, E_BLOCK_ITEM.LTR_UPC_Y, E_BLOCK_ITEM.LTR_LWC_I); // YiB

            return arr;
        }

        /// <summary>
        /// Initializes the array extend display drg conversion.
        /// </summary>
        /// <returns>The display.</returns>
        private static E_BLOCK_ITEM[][] InitArrExtDRG()
        {
            // Three slots indexed by E_ANGLE_UNIT, each holding a single small letter D, R or G.
            E_BLOCK_ITEM[][] arr = new E_BLOCK_ITEM[3][];

            SS.SetDispItem(arr, E_ANGLE_UNIT.DEGREE, E_BLOCK_ITEM.LTR_SS_D);
            SS.SetDispItem(arr, E_ANGLE_UNIT.RADIAN, E_BLOCK_ITEM.LTR_SS_R);
            SS.SetDispItem(arr, E_ANGLE_UNIT.GRADIAN, E_BLOCK_ITEM.LTR_SS_G);

            return arr;
        }

        /// <summary>
        /// Initializes the array extend display storable variable.
        /// </summary>
        /// <returns>The display.</returns>
        private static E_BLOCK_ITEM[][] InitArrExtStorableVar()
        {
            // Nine slots indexed by E_STORABLE_VAR: A to F, X, Y and M.
            E_BLOCK_ITEM[][] arr = new E_BLOCK_ITEM[9][];

            SS.SetDispItem(arr, E_STORABLE_VAR.A, E_BLOCK_ITEM.LTR_UPC_A);
            SS.SetDispItem(arr, E_STORABLE_VAR.B, E_BLOCK_ITEM.LTR_UPC_B);
            SS.SetDispItem(arr, E_STORABLE_VAR.C, E_BLOCK_ITEM.LTR_UPC_C);
            SS.SetDispItem(arr, E_STORABLE_VAR.D, E_BLOCK_ITEM.LTR_UPC_D);
            SS.SetDispItem(arr, E_STORABLE_VAR.E, E_BLOCK_ITEM.LTR_UPC_E);
            SS.SetDispItem(arr, E_STORABLE_VAR.F, E_BLOCK_ITEM.LTR_UPC_F);
            SS.SetDispItem(arr, E_STORABLE_VAR.X, E_BLOCK_ITEM.LTR_UPC_X);
            SS.SetDispItem(arr, E_STORABLE_VAR.Y, E_BLOCK_ITEM.LTR_UPC_Y);
            SS.SetDispItem(arr, E_STORABLE_VAR.M, E_BLOCK_ITEM.LTR_UPC_M);

            return arr;
        }

        /// <summary>
        /// Initializes the array extend display store storable variable.
        /// </summary>
        /// <returns>The display.</returns>
        private static E_BLOCK_ITEM[][] InitArrExtStoreStorableVar()
        {
            // The same nine slots as InitArrExtStorableVar, each prefixed with ARROW_RIGHT, so a
            // store reads as →A where a recall reads as A.
            E_BLOCK_ITEM[][] arr = new E_BLOCK_ITEM[9][];

            SS.SetDispItem(arr, E_STORABLE_VAR.A, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_UPC_A);
            SS.SetDispItem(arr, E_STORABLE_VAR.B, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_UPC_B);
            SS.SetDispItem(arr, E_STORABLE_VAR.C, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_UPC_C);
            SS.SetDispItem(arr, E_STORABLE_VAR.D, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_UPC_D);
            SS.SetDispItem(arr, E_STORABLE_VAR.E, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_UPC_E);
            SS.SetDispItem(arr, E_STORABLE_VAR.F, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_UPC_F);
            SS.SetDispItem(arr, E_STORABLE_VAR.X, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_UPC_X);
            SS.SetDispItem(arr, E_STORABLE_VAR.Y, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_UPC_Y);
            SS.SetDispItem(arr, E_STORABLE_VAR.M, E_BLOCK_ITEM.ARROW_RIGHT, E_BLOCK_ITEM.LTR_UPC_M);

            return arr;
        }

        /// <summary>
        /// Keys the addition.
        /// </summary>
        /// <param name="extraInfo">The extra information.</param>
        /// <returns>The.</returns>
        private static InputKey KEY_ADD(KeySharedMap map, object extraInfo)
        {
            // Replacement target for ADD: returns map.I for the one-sided PLUS key, and extraInfo
            // is ignored.
            return map.I(E_KEY_SHARED_SIMPLE.PLUS);
        }

        /// <summary>
        /// Keys the subtraction.
        /// </summary>
        /// <param name="extraInfo">The extra information.</param>
        /// <returns>The.</returns>
        private static InputKey KEY_SUBTRACT(KeySharedMap map, object extraInfo)
        {
            // Replacement target for SUBTRACT: the one-sided MINUS key, with extraInfo ignored.
            return map.I(E_KEY_SHARED_SIMPLE.MINUS);
        }

        /// <summary>
        /// Keys the exponent.
        /// </summary>
        /// <param name="extraInfo">The extra information.</param>
        /// <returns>The.</returns>
        private static InputKey KEY_EXP(KeySharedMap map, object extraInfo)
        {
            // Replacement target for EXP: the prefix TEN_CIRCUMFLEX_X key, which has Syntax RIGHT
            // where EXP is two-sided.
            return map.I(E_KEY_SHARED_SIMPLE.TEN_CIRCUMFLEX_X); // 10^x
        }

        /// <summary>
        /// Keys the constant table.
        /// </summary>
        /// <param name="extraInfo">The extra information.</param>
        /// <returns>The.</returns>
        private static InputKey KEY_CONST_TABLE(KeySharedMap map, object extraInfo)
        {
            // extraInfo picks the constant. CalcBase_MathExtend.ConstTable turns it into a number,
            // which is wrapped as a fixed constant key when this delegate runs.
            return map.NumberConst(CalcBase_MathExtend.ConstTable(extraInfo));
        }

        /// <summary>
        /// Keys the ans.
        /// </summary>
        /// <param name="extraInfo">The extra information.</param>
        /// <returns>The.</returns>
        private static InputKey KEY_ANS(KeySharedMap map, object extraInfo)
        {
            // Ans is not fixed here: it becomes a DATA_MANAGER number key with field index 0 and
            // no data, and extraInfo is ignored.
            return map.NumberVar(E_INPUTKEY_NUMBER_TYPE.DATA_MANAGER, NumberTypeDataManagerExtraInfo.Create(
                0 // field_index
                , null // data
                ));
        }

        /// <summary>
        /// Keys the storable variable.
        /// </summary>
        /// <param name="extraInfo">The extra information.</param>
        /// <returns>The.</returns>
        private static InputKey KEY_STORABLE_VAR(KeySharedMap map, object extraInfo)
        {
            // Same as KEY_ANS but with field index 1 and the key's extraInfo passed as the data.
            // Unlike Ans and Ran#, the key's own extra information reaches the data manager entry.
            return map.NumberVar(E_INPUTKEY_NUMBER_TYPE.DATA_MANAGER, NumberTypeDataManagerExtraInfo.Create(
                1 // field_index
                , extraInfo // data
                ));
        }

        /// <summary>
        /// Keys the random number.
        /// </summary>
        /// <param name="extraInfo">The extra information.</param>
        /// <returns>The.</returns>
        private static InputKey KEY_RAND_NUM(KeySharedMap map, object extraInfo)
        {
            // Field index 2 with no data. A NumberVar is built, not a NumberConst, so no random
            // value is fixed at this point.
            return map.NumberVar(E_INPUTKEY_NUMBER_TYPE.DATA_MANAGER, NumberTypeDataManagerExtraInfo.Create(
                2 // field_index
                , null // data
                ));
        }

        /// <summary>
        /// Keys the pi.
        /// </summary>
        /// <param name="extraInfo">The extra information.</param>
        /// <returns>The.</returns>
        private static InputKey KEY_PI(KeySharedMap map, object extraInfo)
        {
            // System.Math.PI is a double, so pi enters as that double wrapped by
            // NumDecimal.Create, and each call builds a new constant key.
            return map.NumberConst(NumDecimal.Create(System.Math.PI));
        }

        /// <summary>
        /// Keys the euler number.
        /// </summary>
        /// <param name="extraInfo">The extra information.</param>
        /// <returns>The.</returns>
        private static InputKey KEY_EULER_NUM(KeySharedMap map, object extraInfo)
        {
            // Built the same way as pi, from the double System.Math.E.
            return map.NumberConst(NumDecimal.Create(System.Math.E));
        }

        /// <summary>
        /// Forms the number.
        /// </summary>
        /// <param name="data">The data.</param>
        private static void FormNumber(FormingNumData data)
        {
            // data carries the map, the keys pressed for one number and a builder for the digit
            // text. The method either appends one constant to the infix list or flags an error.
            KeySharedMap map = data.Map;
            IReadOnlyList<InputKeyTraceable> arr = data.LstInput;
            StringBuilder builder = data.Builder;
            bool bDotAdded = false;

            // Walks the keys in press order, and only DIGIT and NUM_DOT keys are accepted.
            for (int i = 0; i < arr.Count; i++)
            {
                InputKey key = arr[i].InputKey;

                if (map.IsInputKeyMatch(key, E_KEY_SHARED_EXTEND.DIGIT))
                {
                    // The digit is read by casting ExtraInfo to int, so every DIGIT key must carry
                    // an int; digit 7 appends "7".
                    builder.Append((int)key.ExtraInfo);
                }
                else if (map.IsInputKeyMatch(key, E_KEY_SHARED_SIMPLE.NUM_DOT))
                {
                    // Only the first dot is written, and later dots are dropped without an error,
                    // so keys 1 . 2 . 3 give "1.23".
                    if (!bDotAdded)
                    {
                        bDotAdded = true;
                        builder.Append('.');
                    }
                }
                else
                {
                    // Any other key ends forming with a syntax error at that key's position, and
                    // nothing is added to the infix list.
                    data.SetSyntaxError(arr[i].Pos);
                    return;
                }
            }

            // turns into double

            string szExpr = string.Empty;
            // An empty builder leaves szExpr as string.Empty, and whether that converts is decided
            // by RawNumStrConverter.
            if (builder.Length > 0)
            {
                szExpr = builder.ToString();
            }

            double dValue;
            // Example: keys 0 . 5 build "0.5", which converts to 0.5 and is added as a NumDecimal
            // constant. If conversion fails, a math error is set rather than a syntax error.
            if (RawNumStrConverter.ToNum_AllowDecimalPoint(szExpr, out dValue))
            {
                data.AddToInfix(map.NumberConst(NumDecimal.Create(dValue)));
            }
            else
            {
                data.SetMathError();
                return;
            }
        }

        /// <summary>
        /// Determines whether [is really math error] [the specified value].
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        ///   <c>true</c> if [is really math error] [the specified value]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsReallyMathError(INumericData value)
        {
            // Judges the value by its DecimalData alone, through SSMath.IsMathError. This method
            // is also passed to ModeKeyData in the static constructor.
            return SSMath.IsMathError(value.DecimalData);
        }

        #region BEGIN_KEY_METHOD_VALUE_REPLACE FUNCTION_WITH_ARG_PARSING

        /// <summary>
        /// Solve convert coordinate.
        /// </summary>
        /// <param name="helper">The helper.</param>
        /// <param name="data">The data.</param>
        /// <param name="funcConvert">The function convert.</param>
        /// <returns><c>true</c> if heper pass all error, <c>false</c> otherwise.</returns>
        private static bool SolveConvertCoord(FuncWithArgHelper helper, FuncWithArgFormula data, Action<INumericData[]> funcConvert, string szSyntaxRemind)
        {
            INumericData[] arrResult;

            // Requires exactly two arguments (minimum 2, maximum 2). On failure it returns false
            // at once, and szSyntaxRemind is the usage text handed to the helper.
            if (!SFuncWithArgHelper.GetFuncArgs(helper, data
                , 2, 2, szSyntaxRemind
                , out arrResult))
            {
                return false;
            }

            // rect, polar
            funcConvert(arrResult);
            // The converted pair is read from arrResult after the call, so funcConvert must write
            // its two results into that array; indices 0 and 1 then no longer hold the inputs.
            INumericData valA = arrResult[0];
            INumericData valB = arrResult[1];

            // math error

            if (SSMath.IsMathError(valA.DecimalData) || SSMath.IsMathError(valB.DecimalData))
            {
                // The error points at the last argument. With the two arguments here,
                // ArrArgs.Count - 1 is 1, the position of the second argument.
                int posError = data.ArrArgErrorPos[data.ArrArgs.Count - 1];
                // If both values are errors, valA is the one reported.
                INumericData valError = SSMath.IsMathError(valA.DecimalData) ? valA : valB;
                helper.SolveResult.SetErrorByNum(valError, posError);
                return false;
            }

            // Both values go to HandleTwoResult, but only valA becomes the function's result.
            helper.HandleTwoResult(valA, valB);
            helper.SetResult(valA);

            return true;
        }

        /// <summary>
        /// Functions the integral dx.
        /// </summary>
        /// <param name="helper">The helper.</param>
        /// <param name="data">The data.</param>
        /// <returns><c>true</c> if heper pass all error, <c>false</c> otherwise.</returns>
        private static bool FUNC_INTEGRAL_DX(FuncWithArgHelper helper, FuncWithArgFormula data)
        {
            INumericData[] arrResult;

            // Takes three or four arguments, with argument 0 being the expression to integrate.
            // arrResult[1] and arrResult[2] are the bounds a and b.
            if (!SFuncWithArgHelper.GetFuncArgs_OneArgIsExpression(helper, data
                , 3, 4, "∫(eXpression, a, b, [n=optional])"
                , out arrResult, 0))
            {
                return false;
            }

            // v------calculate integral

            int multExp = 1;
            // The optional fourth argument n must be an integer from 1 to 9 and is checked at the
            // fourth argument's position. Without it, n stays 1.
            if (data.ArrArgs.Count == 4)
            {
                INumericData valMultExp = arrResult[arrResult.Length - 1];
                int pos_error = data.ArrArgErrorPos[data.ArrArgs.Count - 1];
                if (!SFuncWithArgHelper.ValiddateArgIntRange(helper, pos_error, valMultExp.DecimalData, 1, 9, out multExp))
                {
                    return false;
                }
            }


            // Simpson's rule runs with 2^n subintervals: n = 1 gives 2 and n = 9 gives 512.
            // Math.Pow returns a double, which is exact for these powers before the cast.
            INumericData valIntegral = SMathBasic.IntegrationSimpsonsRule(helper.Expression_Solve, helper.Expression_IsLastSolveFailed
                , arrResult[1], arrResult[2]
                , (int)Math.Pow(2, multExp));
            // The result is stored before the expression check, so it is set even when
            // Expression_PassError then returns false.
            helper.SetResult(valIntegral);
            // ^------calculate integral

            return helper.Expression_PassError(); // returns true if expression is good
        }

        /// <summary>
        /// Functions the d / dx.
        /// </summary>
        /// <param name="helper">The helper.</param>
        /// <param name="data">The data.</param>
        /// <returns><c>true</c> if heper pass all error, <c>false</c> otherwise.</returns>
        private static bool FUNC_D_SLASH_DX(FuncWithArgHelper helper, FuncWithArgFormula data)
        {
            INumericData[] arrResult;

            // Takes two or three arguments: the expression, the point a in arrResult[1], and an
            // optional step Δx.
            if (!SFuncWithArgHelper.GetFuncArgs_OneArgIsExpression(helper, data
                , 2, 3, "d/dx(eXpression, a, [Δx=optional]) | e.g.: d/dx(x², 7): (x²)′=2x=2⋅7=14"
                , out arrResult, 0))
            {
                return false;
            }

            INumericData valDerivative;

            // v------calculate derivative

            if (data.ArrArgs.Count == 3)
            {
                // With three arguments the last value is the step. With two, the fixed step below
                // is used.
                valDerivative = arrResult[arrResult.Length - 1];
            }
            else
            {
                valDerivative = NumDecimal.Create(0.00001); // Δx
            }

            INumericData valResult = SMathBasic.Derivative(helper.Expression_Solve, helper.Expression_IsLastSolveFailed
                , arrResult[1], valDerivative);

            if (SSMath.IsMathError(valResult.DecimalData))
            {
                // The error position is that of the last argument given: a's position with two
                // arguments (index 1), Δx's with three (index 2).
                int pos_error = data.ArrArgErrorPos[data.ArrArgs.Count - 1];
                helper.SolveResult.SetErrorByNum(valResult, pos_error);
                return false;
            }

            helper.SetResult(valResult);
            // ^------calculate derivative

            return helper.Expression_PassError(); // returns true if expression is good
        }

        /// <summary>
        /// Functions the pol function.
        /// </summary>
        /// <param name="helper">The helper.</param>
        /// <param name="data">The data.</param>
        /// <returns><c>true</c> if heper pass all error, <c>false</c> otherwise.</returns>
        private static bool FUNC_POL_FUNC(FuncWithArgHelper helper, FuncWithArgFormula data)
        {
            // Pol takes (x, y) and converts with ConvertRecToPol. The argument checks, error
            // positions and choice of result are in SolveConvertCoord.
            return SolveConvertCoord(helper, data, SMathBasic.ConvertRecToPol /* SECOND::COORDINATE X -> R */, "Pol(x, y)");
        }

        /// <summary>
        /// Functions the rec function.
        /// </summary>
        /// <param name="helper">The helper.</param>
        /// <param name="data">The data.</param>
        /// <returns><c>true</c> if heper pass all error, <c>false</c> otherwise.</returns>
        private static bool FUNC_REC_FUNC(FuncWithArgHelper helper, FuncWithArgFormula data)
        {
            // Rec mirrors Pol, using ConvertPolToRec and the (r, t) usage text.
            return SolveConvertCoord(helper, data, SMathBasic.ConvertPolToRec /* SECOND::COORDINATE R -> X */, "Rec(r, t)");
        }

        /// <summary>
        /// Functions the random function.
        /// </summary>
        /// <param name="helper">The helper.</param>
        /// <param name="data">The data.</param>
        /// <returns><c>true</c> if heper pass all error, <c>false</c> otherwise.</returns>
        private static bool FUNC_RND_FUNC(FuncWithArgHelper helper, FuncWithArgFormula data)
        {
            INumericData num;
            int digit;
            // GetFuncRndArgs yields the value and the number of fractional digits to keep.
            // Math.Round then uses MidpointRounding.AwayFromZero, so 2.5 to 0 digits gives 3 and
            // -2.5 gives -3, where the default to-even rounding would give 2 and -2. Math.Round
            // accepts only 0 to 15 digits and throws ArgumentOutOfRangeException outside that
            // range.
            if (!SFuncWithArgHelper.GetFuncRndArgs(helper, data
                , out num, out digit))
            {
                return false;
            }

            // v------get fractional_digit

            NumDecimal result = NumDecimal.Create(Math.Round(num.DecimalData, digit, MidpointRounding.AwayFromZero));
            helper.SetResult(result);
            // ^------get fractional_digit

            return true;
        }

        /// <summary>
        /// Functions the random number function.
        /// </summary>
        /// <param name="helper">The helper.</param>
        /// <param name="data">The data.</param>
        /// <returns><c>true</c> if heper pass all error, <c>false</c> otherwise.</returns>
        private static bool FUNC_RAND_NUM_FUNC(FuncWithArgHelper helper, FuncWithArgFormula data)
        {
            int min, max;
            // GetFuncRandNumArgs supplies the two integer bounds that are passed unchanged to
            // CalcRandom.Random.Next.
            if (!SFuncWithArgHelper.GetFuncRandNumArgs(helper, data
                , out min, out max))
            {
                return false;
            }

            // The drawn value is wrapped as an integer number through SMathBasicBaseN.CreateInt,
            // not as a NumDecimal.
            INumericData retValue = Mode.Calc.BaseN.SMathBasicBaseN.CreateInt(CalcRandom.Random.Next(min, max));
            helper.SetResult(retValue);

            return true;
        }

        /// <summary>
        /// Functions the sigma sum.
        /// </summary>
        /// <param name="helper">The helper.</param>
        /// <param name="data">The data.</param>
        /// <returns><c>true</c> if heper pass all error, <c>false</c> otherwise.</returns>
        private static bool FUNC_SIGMA_SUM(FuncWithArgHelper helper, FuncWithArgFormula data)
        {
            INumericData[] arrResult;

            // Takes three or four arguments: the expression (argument 0), from, to, and an
            // optional time limit.
            if (!SFuncWithArgHelper.GetFuncArgs_OneArgIsExpression(helper, data
                , 3, 4, "Σ(eXpression, from, to, [maxTime=optional]) | e.g.: Σ(X, 1, 4)=1+2+3+4=10"
                , out arrResult, 0))
            {
                return false;
            }

            // v-----calculate sigma

            int maxTime = 2;
            // maxTime defaults to 2. When given, it must be an integer from 1 to 10, and it is
            // handed to StartWatch before the loop.
            if (data.ArrArgs.Count == 4)
            {
                INumericData valMaxTime = arrResult[arrResult.Length - 1];
                int pos_error = data.ArrArgErrorPos[data.ArrArgs.Count - 1];
                if (!SFuncWithArgHelper.ValiddateArgIntRange(helper, pos_error, valMaxTime.DecimalData, 1, 10, out maxTime))
                {
                    return false;
                }
            }

            int intFrom;
            // from and to must be integers within the int range. Each error is reported at that
            // argument's own position, ArrArgErrorPos[1] or ArrArgErrorPos[2].
            if (!SFuncWithArgHelper.ValiddateArgIntRange(helper, data.ArrArgErrorPos[1], arrResult[1].DecimalData, int.MinValue, int.MaxValue, out intFrom))
            {
                return false;
            }

            int intTo;
            if (!SFuncWithArgHelper.ValiddateArgIntRange(helper, data.ArrArgErrorPos[2], arrResult[2].DecimalData, int.MinValue, int.MaxValue, out intTo))
            {
                return false;
            }

            // The delegates and the solver are read into locals once, before the loop that uses
            // them for every term.
            Func<INumericData, INumericData> funcSolve = helper.Expression_Solve;
            Func<bool> funcIsLastFailed = helper.Expression_IsLastSolveFailed;
            SimpleSolver simpleSolver = helper.Simple;
            // The sum starts at zero, so a from greater than to runs no iterations and yields 0.
            INumericData valResult = NumDecimal.Zero;
            helper.StartWatch(maxTime);
            // Both bounds are inclusive: from 1 to 4 evaluates the expression at i = 1, 2, 3 and
            // 4.
            for (int i = intFrom; i <= intTo; i++)
            {
                // v------check is time up

                if (helper.CheckIsTimeUp())
                {
                    // The time check runs before each term, and i - intFrom counts the terms
                    // already added; timing out at i = 4 with from = 1 reports 3.
                    helper.ReportTimeUpError(i - intFrom, data.Function.Pos);
                    return false; // return false immediately
                }
                // ^------check is time up

                INumericData valSolveTemp = funcSolve(Mode.Calc.BaseN.SMathBasicBaseN.CreateInt(i));

                // If evaluating the expression failed, the partial sum so far is stored and the
                // loop stops, and the return value comes from Expression_PassError.
                if (funcIsLastFailed())
                {
                    helper.SetResult(valResult);
                    return helper.Expression_PassError(); // returns true if expression is good
                }

                // Terms are added through the SimpleSolver, and the running sum is checked after
                // each addition. An error is therefore caught at the term that caused it and
                // reported at the function's position.
                valResult = simpleSolver.Add(valResult, valSolveTemp);

                if (SSMath.IsMathError(valResult.DecimalData))
                {
                    helper.SolveResult.SetErrorByNum(valResult, data.Function.Pos);
                    return false;
                }
            }

            helper.SetResult(valResult);
            // ^-----calculate sigma

            return helper.Expression_PassError(); // returns true if expression is good
        }

        /// <summary>
        /// Functions the log function.
        /// </summary>
        /// <param name="helper">The helper.</param>
        /// <param name="data">The data.</param>
        /// <returns><c>true</c> if heper pass all error, <c>false</c> otherwise.</returns>
        private static bool FUNC_LOG_FUNC(FuncWithArgHelper helper, FuncWithArgFormula data)
        {
            INumericData[] arrResult;

            // Takes exactly two arguments: the value in arrResult[0] and the base in arrResult[1].
            if (!SFuncWithArgHelper.GetFuncArgs(helper, data
            , 2, 2, "Log(value, base) | e.g.: Log(1E77, 10) = 77"
            , out arrResult))
            {
                return false;
            }

            // v------calculation

            double dResult = Math.Log(arrResult[0].DecimalData, arrResult[1].DecimalData);
            // Math.Log(a, newBase) does not throw on bad input: a base of 1 or a negative value
            // gives NaN, and a value of 0 gives negative infinity. SSMath.IsMathError decides
            // whether such a result counts as an error.
            NumDecimal valResult = NumDecimal.Create(dResult);

            // The NumDecimal is built before the check so the error report carries the offending
            // number. The position used is the function's, not an argument's.
            if (SSMath.IsMathError(dResult))
            {
                helper.SolveResult.SetErrorByNum(valResult, data.Function.Pos);
                return false;
            }

            helper.SetResult(valResult);
            // ^------calculation

            return true;
        }
        #endregion
    }
}
