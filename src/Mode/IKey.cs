/*
 * Sets up the key tables for a base-N integer mode and turns its digit keys into numbers. The
 * static constructor maps shared keys to this mode's keys or to NOT_AVAILABLE and builds a
 * ModeKeyData on that map. It then fills in syntax, math function, precedence order and display
 * for the bitwise keys and for the base and letter-digit keys. FormNumber is installed as the
 * number-forming callback: it walks the input list, switches radix at each base key, and hands
 * each run of digits to FormNumBase. FormNumBase parses that run with Convert.ToInt64 and appends
 * the value to the infix. The starting radix comes from the shared static BaseN, while base keys
 * inside the input change only a local copy.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Text;

namespace Calculator.Mode
{
    namespace Calc.BaseN
    {
        static class IKey
        {
            /// <summary>
            /// Key table for this mode, fully populated by the time the static constructor
            /// finishes.
            /// </summary>
            public static IModeKeyData Data { get { return s_data; } }
            public static KeySharedMap Map { get { return s_map; } }
            /// <summary>
            /// Radix that FormNumber starts from on each call; a base key in the input overrides it
            /// only for that one call and never writes back here.
            /// </summary>
            public static E_BASE_N BaseN { get { return s_baseN; } set { s_baseN = value; } }


            static KeySharedMap s_map;
            static ModeKeyData s_data;
            static E_BASE_N s_baseN;
            /// <summary>
            /// Index is a digit value 0..15 and the entry is its character, so a digit from a
            /// letter key (10 and up) becomes 'A'..'F', which Convert.ToInt64 accepts for base 16.
            /// </summary>
            static char[] s_arrDigitToChar;
            /// <summary>
            /// Order matters here: the map must exist before ModeKeyData is built on it, and
            /// per-key function and display data must be set before Z_NEG is copied from MINUS.
            /// </summary>
            static IKey()
            {
                s_arrDigitToChar = new char[] {
                    '0', '1', '2', '3', '4', '5', '6', '7',
                    '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };

                // Both dictionaries are keyed by shared key; a NOT_AVAILABLE value marks a shared
                // key this mode does not offer.
                s_map = new KeySharedMap(CreateArrMatchSimple(), CreateArrMatchExtend());

                // The data object gets both key enum types and the shared map; the number-forming
                // callback below is attached before any per-key table is filled.
                s_data = new ModeKeyData(37,
                                         7,
                                         typeof(E_KEY_SIMPLE), typeof(E_KEY_EXTEND), s_map, false);
                // FormNumber, not a decimal parser, builds numbers for this mode, so digit keys
                // are read in the active radix.
                s_data.SetFunctFormNumber(FormNumber);


                // Syntax, then function, then order, then display; each call only writes its own
                // field, so their relative order does not matter, but all must run before the
                // Z_NEG copy.
                InitArrSyntaxSimple();
                InitArrSyntaxExtend();

                InitArrFunctSimple();

                InitArrOrderSimple();
                InitArrOrderExtend();

                InitArrDisplaySimple();
                InitArrDisplayExtend();




                // Z_NEG starts as a deep copy of MINUS, so it takes over whatever function
                // InitArrFunctSimple set on MINUS; this is why the copy runs after that call.
                s_data.DeepCopy(s_data.Simple(E_KEY_SIMPLE.MINUS), E_KEY_SIMPLE.Z_NEG);
                // Setting the display after the copy replaces the one inherited from MINUS with
                // the letters N, e, g.
                s_data.SetDispSimple(E_KEY_SIMPLE.Z_NEG, new E_BLOCK_ITEM[]
                    { E_BLOCK_ITEM.LTR_UPC_N, E_BLOCK_ITEM.LTR_LWC_E, E_BLOCK_ITEM.LTR_LWC_G });

            }

            /// <summary>
            /// Scientific, percent, fraction and trig keys map to NOT_AVAILABLE. NUM_DOT does too,
            /// which fits FormNumBase accepting only whole digits and parsing into a long.
            /// </summary>
            private static Dictionary<E_KEY_SHARED_SIMPLE, object> CreateArrMatchSimple()
            {
                return new Dictionary<E_KEY_SHARED_SIMPLE, object>()
            {
                { E_KEY_SHARED_SIMPLE.PLUS, E_KEY_SIMPLE.PLUS },
                { E_KEY_SHARED_SIMPLE.IMPLIED_MULT_VAR, E_KEY_SIMPLE.IMPLIED_MULT_VAR },
                { E_KEY_SHARED_SIMPLE.IMPLIED_MULT_FUNC, E_KEY_SIMPLE.IMPLIED_MULT_FUNC },

                { E_KEY_SHARED_SIMPLE.FRACTION_MIX, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.ADD_PERCENT, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.SUBTRACT_PERCENT, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.MULT_PERCENT, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.DIV_PERCENT, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.MULT_PERCENT_PS, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.MULT_PERCENT_MS, E_KEY_SIMPLE.NOT_AVAILABLE },

                { E_KEY_SHARED_SIMPLE.NUM_DOT, E_KEY_SIMPLE.NOT_AVAILABLE },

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

                { E_KEY_SHARED_SIMPLE.DEGREE, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.SIN, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.SINH, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.COS, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.COSH, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.TAN, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.TANH, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.FRACTION, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.ROOT_SQUARE, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.X_SQUARE, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.CIRCUMFLEX, E_KEY_SIMPLE.CIRCUMFLEX },
                { E_KEY_SHARED_SIMPLE.LOG, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.LN, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.INTEGRAL_DX, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.X_INVERSE, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.RAND_NUM, E_KEY_SIMPLE.RAND_NUM },
                { E_KEY_SHARED_SIMPLE.PI, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.POL_FUNC, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.REC_FUNC, E_KEY_SIMPLE.NOT_AVAILABLE },

                { E_KEY_SHARED_SIMPLE.PERMUTATION, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.COMBINATION, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.SIN_INVERSE, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.SEMICOLON, E_KEY_SIMPLE.SEMICOLON },
                { E_KEY_SHARED_SIMPLE.SINH_INVERSE, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.COS_INVERSE, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.COSH_INVERSE, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.TAN_INVERSE, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.TANH_INVERSE, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.ROOT_CUBE, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.X_CUBE, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.ROOT_X, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.TEN_CIRCUMFLEX_X, E_KEY_SIMPLE.TEN_CIRCUMFLEX_X },
                { E_KEY_SHARED_SIMPLE.E_CIRCUMFLEX_X, E_KEY_SIMPLE.NOT_AVAILABLE },

                { E_KEY_SHARED_SIMPLE.D_SLASH_DX, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.FACTORIAL, E_KEY_SIMPLE.FACTORIAL },
                { E_KEY_SHARED_SIMPLE.EULER_NUM, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.EQUAL_SOLVE, E_KEY_SIMPLE.EQUAL_SOLVE },
                { E_KEY_SHARED_SIMPLE.COLON, E_KEY_SIMPLE.COLON },
                { E_KEY_SHARED_SIMPLE.INT, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.MOD, E_KEY_SIMPLE.MOD },
                { E_KEY_SHARED_SIMPLE.RND_FUNC, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.RAND_NUM_FUNC, E_KEY_SIMPLE.RAND_NUM_FUNC },
                { E_KEY_SHARED_SIMPLE.SIGMA_SUM, E_KEY_SIMPLE.SIGMA_SUM },

                { E_KEY_SHARED_SIMPLE.LOG_FUNC, E_KEY_SIMPLE.NOT_AVAILABLE },

                { E_KEY_SHARED_SIMPLE.PERCENT, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.PERCENT_ADDITION, E_KEY_SIMPLE.NOT_AVAILABLE },
                { E_KEY_SHARED_SIMPLE.PERCENT_SUBTRACTION, E_KEY_SIMPLE.NOT_AVAILABLE },

                { E_KEY_SHARED_SIMPLE.MEMORY_ADDITION, E_KEY_SIMPLE.MEMORY_ADDITION },
                { E_KEY_SHARED_SIMPLE.MEMORY_SUBTRACTION, E_KEY_SIMPLE.MEMORY_SUBTRACTION },

                { E_KEY_SHARED_SIMPLE.NOT_AVAILABLE, E_KEY_SIMPLE.NOT_AVAILABLE }

            };
            }

            /// <summary>
            /// Extended keys kept here are plain digits, numbers and storable variables;
            /// conversion, constant and angle tables are mapped to NOT_AVAILABLE.
            /// </summary>
            private static Dictionary<E_KEY_SHARED_EXTEND, object> CreateArrMatchExtend()
            {
                return new Dictionary<E_KEY_SHARED_EXTEND, object>()
            {
                { E_KEY_SHARED_EXTEND.NUMBER, E_KEY_EXTEND.NUMBER },
                { E_KEY_SHARED_EXTEND.DEGREE_MIX, E_KEY_EXTEND.NOT_AVAILABLE },
                { E_KEY_SHARED_EXTEND.DIGIT, E_KEY_EXTEND.DIGIT },
                { E_KEY_SHARED_EXTEND.CONST_TABLE, E_KEY_EXTEND.NOT_AVAILABLE },
                { E_KEY_SHARED_EXTEND.CONV_PREFIX, E_KEY_EXTEND.NOT_AVAILABLE },
                { E_KEY_SHARED_EXTEND.DRG, E_KEY_EXTEND.NOT_AVAILABLE },
                { E_KEY_SHARED_EXTEND.CONV_TABLE, E_KEY_EXTEND.NOT_AVAILABLE },

                { E_KEY_SHARED_EXTEND.STORABLE_VAR, E_KEY_EXTEND.STORABLE_VAR },
                { E_KEY_SHARED_EXTEND.STORE_STORABLE_VAR, E_KEY_EXTEND.STORE_STORABLE_VAR },

                { E_KEY_SHARED_EXTEND.NOT_AVAILABLE, E_KEY_EXTEND.NOT_AVAILABLE }

            };
            }

            /// <summary>
            /// AND, OR, XNOR, XOR and the four shift and rotate keys all get OUT syntax; only NOT
            /// gets RIGHT.
            /// </summary>
            private static void InitArrSyntaxSimple()
            {
                s_data.Simple(E_KEY_SIMPLE.Z_AND).Syntax = E_KEY_SYNTAX.OUT;
                s_data.Simple(E_KEY_SIMPLE.Z_OR).Syntax = E_KEY_SYNTAX.OUT;
                s_data.Simple(E_KEY_SIMPLE.Z_XNOR).Syntax = E_KEY_SYNTAX.OUT;
                s_data.Simple(E_KEY_SIMPLE.Z_XOR).Syntax = E_KEY_SYNTAX.OUT;
                s_data.Simple(E_KEY_SIMPLE.Z_NOT).Syntax = E_KEY_SYNTAX.RIGHT;
                s_data.Simple(E_KEY_SIMPLE.Z_LSH).Syntax = E_KEY_SYNTAX.OUT;
                s_data.Simple(E_KEY_SIMPLE.Z_RSH).Syntax = E_KEY_SYNTAX.OUT;
                s_data.Simple(E_KEY_SIMPLE.Z_ROL).Syntax = E_KEY_SYNTAX.OUT;
                s_data.Simple(E_KEY_SIMPLE.Z_ROR).Syntax = E_KEY_SYNTAX.OUT;
            }
            /// <summary>
            /// Both the base-prefix key and the letter-digit key are given DIGIT syntax, the same
            /// class as ordinary digits, so they are grouped into number input.
            /// </summary>
            private static void InitArrSyntaxExtend()
            {
                s_data.Extend(E_KEY_EXTEND.Z_DIGIT_BASE).Syntax = E_KEY_SYNTAX.DIGIT;
                s_data.Extend(E_KEY_EXTEND.Z_DIGIT_LTR).Syntax = E_KEY_SYNTAX.DIGIT;
            }


            /// <summary>
            /// Implied multiplication by a variable or by a function uses the same MULT routine as
            /// the explicit multiply key.
            /// </summary>
            private static void InitArrFunctSimple()
            {
                s_data.Simple(E_KEY_SIMPLE.IMPLIED_MULT_VAR).Funct = CalcBaseN_MathSimple.MULT;
                s_data.Simple(E_KEY_SIMPLE.IMPLIED_MULT_FUNC).Funct = CalcBaseN_MathSimple.MULT;
                s_data.Simple(E_KEY_SIMPLE.ADD).Funct = CalcBaseN_MathSimple.ADD;
                s_data.Simple(E_KEY_SIMPLE.SUBTRACT).Funct = CalcBaseN_MathSimple.SUBTRACT;
                s_data.Simple(E_KEY_SIMPLE.MULT).Funct = CalcBaseN_MathSimple.MULT;
                s_data.Simple(E_KEY_SIMPLE.DIV).Funct = CalcBaseN_MathSimple.DIV;
                s_data.Simple(E_KEY_SIMPLE.MINUS).Funct = CalcBaseN_MathSimple.MINUS;
                s_data.Simple(E_KEY_SIMPLE.ABS).Funct = CalcBaseN_MathSimple.ABS;
                s_data.Simple(E_KEY_SIMPLE.EXP).Funct = CalcBaseN_MathSimple.EXP;
                s_data.Simple(E_KEY_SIMPLE.CIRCUMFLEX).Funct = CalcBaseN_MathSimple.CIRCUMFLEX;
                s_data.Simple(E_KEY_SIMPLE.TEN_CIRCUMFLEX_X).Funct = CalcBaseN_MathSimple.TEN_CIRCUMFLEX_X;
                s_data.Simple(E_KEY_SIMPLE.FACTORIAL).Funct = CalcBaseN_MathSimple.FACTORIAL;
                s_data.Simple(E_KEY_SIMPLE.MOD).Funct = CalcBaseN_MathSimple.MOD;
                s_data.Simple(E_KEY_SIMPLE.Z_AND).Funct = CalcBaseN_MathSimple.Z_AND;
                s_data.Simple(E_KEY_SIMPLE.Z_OR).Funct = CalcBaseN_MathSimple.Z_OR;
                s_data.Simple(E_KEY_SIMPLE.Z_XNOR).Funct = CalcBaseN_MathSimple.Z_XNOR;
                s_data.Simple(E_KEY_SIMPLE.Z_XOR).Funct = CalcBaseN_MathSimple.Z_XOR;
                s_data.Simple(E_KEY_SIMPLE.Z_NOT).Funct = CalcBaseN_MathSimple.Z_NOT;
                s_data.Simple(E_KEY_SIMPLE.Z_LSH).Funct = CalcBaseN_MathSimple.Z_LSH;
                s_data.Simple(E_KEY_SIMPLE.Z_RSH).Funct = CalcBaseN_MathSimple.Z_RSH;
                s_data.Simple(E_KEY_SIMPLE.Z_ROL).Funct = CalcBaseN_MathSimple.Z_ROL;
                s_data.Simple(E_KEY_SIMPLE.Z_ROR).Funct = CalcBaseN_MathSimple.Z_ROR;
            }
            /// <summary>
            /// AND gets its own precedence level apart from OR, XOR and XNOR, which share one.
            /// Shifts and rotates share a third level, and NOT is ordered as a function applied to
            /// its right.
            /// </summary>
            private static void InitArrOrderSimple()
            {
                s_data.Simple(E_KEY_SIMPLE.Z_AND).Order = E_KEY_ORDER.LOGICAL_AND;
                s_data.Simple(E_KEY_SIMPLE.Z_OR).Order = E_KEY_ORDER.LOGICAL_OR_XOR_XNOR;
                s_data.Simple(E_KEY_SIMPLE.Z_XNOR).Order = E_KEY_ORDER.LOGICAL_OR_XOR_XNOR;
                s_data.Simple(E_KEY_SIMPLE.Z_XOR).Order = E_KEY_ORDER.LOGICAL_OR_XOR_XNOR;
                s_data.Simple(E_KEY_SIMPLE.Z_NOT).Order = E_KEY_ORDER.FUNC_B_RIGHT;
                s_data.Simple(E_KEY_SIMPLE.Z_LSH).Order = E_KEY_ORDER.LOGICAL_LSH_RSH;
                s_data.Simple(E_KEY_SIMPLE.Z_RSH).Order = E_KEY_ORDER.LOGICAL_LSH_RSH;
                s_data.Simple(E_KEY_SIMPLE.Z_ROL).Order = E_KEY_ORDER.LOGICAL_LSH_RSH;
                s_data.Simple(E_KEY_SIMPLE.Z_ROR).Order = E_KEY_ORDER.LOGICAL_LSH_RSH;
            }
            private static void InitArrOrderExtend()
            {
                // Base and letter-digit keys carry no operator order, since FormNumber consumes
                // them while forming numbers.
                s_data.Extend(E_KEY_EXTEND.Z_DIGIT_BASE).Order = E_KEY_ORDER.NONE;
                s_data.Extend(E_KEY_EXTEND.Z_DIGIT_LTR).Order = E_KEY_ORDER.NONE;
            }

            /// <summary>
            /// Each bitwise key is displayed as the given sequence of block items; the rotate keys
            /// use three angle brackets to tell them apart from the two-bracket shifts.
            /// </summary>
            private static void InitArrDisplaySimple()
            {
                s_data.SetDispSimple(E_KEY_SIMPLE.Z_AND, new E_BLOCK_ITEM[]
                    { E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.LTR_LWC_D });
                s_data.SetDispSimple(E_KEY_SIMPLE.Z_OR, new E_BLOCK_ITEM[]
                    { E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_R });
                s_data.SetDispSimple(E_KEY_SIMPLE.Z_XNOR, new E_BLOCK_ITEM[]
                    { E_BLOCK_ITEM.LTR_LWC_X, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_R });
                s_data.SetDispSimple(E_KEY_SIMPLE.Z_XOR, new E_BLOCK_ITEM[]
                    { E_BLOCK_ITEM.LTR_LWC_X, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_R });
                s_data.SetDispSimple(E_KEY_SIMPLE.Z_NOT, new E_BLOCK_ITEM[]
                    { E_BLOCK_ITEM.LTR_UPC_N, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_T });
                s_data.SetDispSimple(E_KEY_SIMPLE.Z_LSH, new E_BLOCK_ITEM[]
                    { E_BLOCK_ITEM.ANGLE_BRACKET_LEFT, E_BLOCK_ITEM.ANGLE_BRACKET_LEFT });
                s_data.SetDispSimple(E_KEY_SIMPLE.Z_RSH, new E_BLOCK_ITEM[]
                    { E_BLOCK_ITEM.ANGLE_BRACKET_RIGHT, E_BLOCK_ITEM.ANGLE_BRACKET_RIGHT, });
                s_data.SetDispSimple(E_KEY_SIMPLE.Z_ROL, new E_BLOCK_ITEM[]
                    { E_BLOCK_ITEM.ANGLE_BRACKET_LEFT, E_BLOCK_ITEM.ANGLE_BRACKET_LEFT, E_BLOCK_ITEM.ANGLE_BRACKET_LEFT });
                s_data.SetDispSimple(E_KEY_SIMPLE.Z_ROR, new E_BLOCK_ITEM[]
                    { E_BLOCK_ITEM.ANGLE_BRACKET_RIGHT, E_BLOCK_ITEM.ANGLE_BRACKET_RIGHT, E_BLOCK_ITEM.ANGLE_BRACKET_RIGHT });
            }
            /// <summary>
            /// These two keys take a per-item display table instead of one sequence; the slot used
            /// is picked by the key's ExtraInfo value.
            /// </summary>
            private static void InitArrDisplayExtend()
            {
                s_data.Extend(E_KEY_EXTEND.Z_DIGIT_BASE).Display = InitDisp_Z_DIGIT_BASE();
                s_data.Extend(E_KEY_EXTEND.Z_DIGIT_LTR).Display = InitDisp_Z_DIGIT_HEX_CHAR();
            }
            private static E_BLOCK_ITEM[][] InitDisp_Z_DIGIT_BASE()
            {
                // Four slots, indexed by (int)E_BASE_N; adding a base value outside this range
                // means growing the array.
                E_BLOCK_ITEM[][] arrDisplay = new E_BLOCK_ITEM[4][];

                SS.SetDispItem(arrDisplay, (int)E_BASE_N.DEC, new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_LWC_D });
                SS.SetDispItem(arrDisplay, (int)E_BASE_N.HEX, new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_LWC_H });
                SS.SetDispItem(arrDisplay, (int)E_BASE_N.BIN, new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_LWC_B });
                SS.SetDispItem(arrDisplay, (int)E_BASE_N.OCT, new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_LWC_O });

                return arrDisplay;
            }
            private static E_BLOCK_ITEM[][] InitDisp_Z_DIGIT_HEX_CHAR()
            {
                // Six slots indexed by (int)E_DIGIT_LTR, one per letter A to F, each shown as a
                // bold capital.
                E_BLOCK_ITEM[][] arrDisplay = new E_BLOCK_ITEM[6][];
                SS.SetDispItem(arrDisplay, (int)E_DIGIT_LTR.A, new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_BOLD_UPC_A });
                SS.SetDispItem(arrDisplay, (int)E_DIGIT_LTR.B, new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_BOLD_UPC_B });
                SS.SetDispItem(arrDisplay, (int)E_DIGIT_LTR.C, new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_BOLD_UPC_C });
                SS.SetDispItem(arrDisplay, (int)E_DIGIT_LTR.D, new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_BOLD_UPC_D });
                SS.SetDispItem(arrDisplay, (int)E_DIGIT_LTR.E, new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_BOLD_UPC_E });
                SS.SetDispItem(arrDisplay, (int)E_DIGIT_LTR.F, new E_BLOCK_ITEM[] { E_BLOCK_ITEM.LTR_BOLD_UPC_F });
                return arrDisplay;
            }





            private static bool IsKeyBaseN(InputKey inputKey) { return IsInputKeyMatch(inputKey, E_KEY_EXTEND.Z_DIGIT_BASE); }
            /// <summary>
            /// Returns the digit value of a DIGIT or letter-digit key, or -1 with false for any
            /// other key. A letter adds 10 to its ExtraInfo, so a letter whose ExtraInfo is 0 gives
            /// 10 and one whose ExtraInfo is 5 gives 15.
            /// </summary>
            private static bool GetInputDigit(InputKey inputKey, out int digit)
            {
                if (IsInputKeyMatch(inputKey, E_KEY_EXTEND.DIGIT))
                {
                    digit = (int)inputKey.ExtraInfo;
                }
                else if (IsInputKeyMatch(inputKey, E_KEY_EXTEND.Z_DIGIT_LTR))
                {
                    digit = (int)inputKey.ExtraInfo + 10;
                }
                else { digit = -1; }
                return digit != -1;
            }
            /// <summary>
            /// Returns false with num 0 on null or empty text, on a bad digit (FormatException) or
            /// on overflow (OverflowException). For base 2, 8 and 16, Convert.ToInt64 reads the
            /// text as a 64-bit two's-complement pattern, so sixteen F digits in hex parse to -1.
            /// </summary>
            private static bool TryParse(string szNum, int fromBase, out long num)
            {
                if (!(string.IsNullOrEmpty(szNum)))
                {
                    try { num = Convert.ToInt64(szNum, fromBase); return true; }
                    catch (FormatException) { }
                    catch (OverflowException) { }
                }
                num = 0;
                return false;

            }
            /// <summary>
            /// Reads digit keys from index i into the shared builder until a base key or the end of
            /// input, then parses them in fromBase. On return, i sits just before the next base
            /// key, or at Count.
            /// </summary>
            private static void FormNumBase(FormingNumData data, int fromBase, ref int i)
            {
                IReadOnlyList<InputKeyTraceable> lstInput = data.LstInput;
                StringBuilder builder = data.Builder;
                // Highest digit the radix allows: 1 in binary, 7 in octal, 9 in decimal, 15 in
                // hex.
                int maxDigit = fromBase - 1;

                for (InputKey inputKey; i < lstInput.Count; ++i)
                {
                    inputKey = lstInput[i].InputKey;

                    // Stepping i back one place lets the caller's ++i land on this base key, so
                    // the caller sees it and switches radix.
                    if (IsKeyBaseN(inputKey)) { --i; break; }
                    else if (GetInputDigit(inputKey, out int digit) && SSMath.IsInRange(digit, 0, maxDigit))
                    {
                        // A digit too large for the radix, or any non-digit key, falls to the next
                        // branch and raises a syntax error at that key's position; for example 8
                        // in octal or A in decimal.
                        builder.Append(s_arrDigitToChar[digit]);
                    }
                    else { data.SetSyntaxError(lstInput[i].Pos); return; }
                }

                // An empty builder, such as a base key with no digits after it or at the end of
                // input, leaves the text empty, so TryParse fails and a math error is set.
                string szNum = string.Empty;
                if (builder.Length > 0) { szNum = builder.ToString(); }
                if (TryParse(szNum, fromBase, out long num))
                {
                    KeySharedMap map = data.Map;
                    // While SolveResult reports success, an implied-multiplication key is appended
                    // before each parsed value.
                    if (data.SolveResult.IsSuccess)
                    {
                        data.AddToInfix(map.I(E_KEY_SHARED_SIMPLE.IMPLIED_MULT_VAR));
                    }
                    // The parsed long is wrapped as a base-N integer constant and appended to the
                    // infix through the shared map.
                    data.AddToInfix(map.NumberConst(SMathBasicBaseN.CreateInt(num)));
                }
                else { data.SetMathError(); }
            }
            /// <summary>
            /// Splits the input into runs, each starting at an optional base key, and forms one
            /// number per run. For input h 1 F b 1 0 with starting base DEC, h switches to hex and
            /// 1F gives 31; then b switches to binary and 10 gives 2.
            /// </summary>
            private static void FormNumber(FormingNumData data)
            {
                IReadOnlyList<InputKeyTraceable> lstInput = data.LstInput;

                // A local copy of the radix, so base keys affect only this call and later runs
                // within it.
                E_BASE_N baseN = s_baseN;
                for (int i = 0; i < lstInput.Count; ++i)
                {
                    // A base key records the number's position, takes its radix from ExtraInfo and
                    // is skipped with ++i so FormNumBase starts at the first digit after it.
                    if (IsKeyBaseN(lstInput[i].InputKey))
                    {
                        data.SetNumberPos(lstInput[i].Pos);
                        baseN = (E_BASE_N)lstInput[i].InputKey.ExtraInfo;
                        ++i;
                    }
                    // Each run starts with an empty builder; otherwise digits from the previous
                    // run would be parsed again.
                    data.Builder.Clear();

                    switch (baseN)
                    {
                        case (E_BASE_N.DEC): FormNumBase(data, 10, ref i); break;
                        case (E_BASE_N.HEX): FormNumBase(data, 16, ref i); break;
                        case (E_BASE_N.BIN): FormNumBase(data, 2, ref i); break;
                        case (E_BASE_N.OCT): FormNumBase(data, 8, ref i); break;
                        // A radix outside the four handled values stops forming at once.
                        default: data.SetSyntaxError(i); return;
                    }

                    // Stops at the first run that leaves SolveResult unsuccessful, whether from a
                    // syntax error or from a failed parse.
                    if (!(data.SolveResult.IsSuccess)) { return; }
                }
            }







            /// <summary>
            /// Builds a simple key with no extra info.
            /// </summary>
            public static InputKey I(E_KEY_SIMPLE key) { return InputKey.IGeneral(key, null); }
            /// <summary>
            /// The letter-digit key carries its letter as ExtraInfo, which GetInputDigit reads back
            /// and offsets by 10.
            /// </summary>
            public static InputKey DigitLtr(E_DIGIT_LTR item) { return InputKey.IGeneral(E_KEY_EXTEND.Z_DIGIT_LTR, item); }
            /// <summary>
            /// The base key carries its radix as ExtraInfo, which FormNumber casts back to
            /// E_BASE_N.
            /// </summary>
            public static InputKey DigitBase(E_BASE_N item) { return InputKey.IGeneral(E_KEY_EXTEND.Z_DIGIT_BASE, item); }



            private static bool IsInputKeyMatch(InputKey inputKey, E_KEY_EXTEND value)
            {
                // Only extended keys can match. Equals on the enum value also checks its type, so
                // a key from another enum with the same underlying number does not match.
                return inputKey.IsExt && value.Equals(inputKey.Key);
            }

        }
    }
}
