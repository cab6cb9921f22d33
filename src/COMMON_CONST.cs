/*
 * Holds the calculator's shared constants: display digit counts, .NET numeric format strings,
 * button aliases, fixed number ids and user messages, plus small mapping helpers. GetDigitBtn and
 * GetDir turn hardware buttons into a digit or a direction, GetEngi groups a decimal exponent into
 * an engineering prefix, and the E_KEY_SYNTAX predicates say which side of a key expects or
 * supplies input. The digit arrays are exposed through static properties over private static
 * fields, so they are read at run time rather than inlined as compile-time constants.
 */
namespace Calculator {
    using System;
    using System.Linq;

    internal static class COMMON_CONST {
        /// <summary>
        /// Ten significant digits on the result display; FORMAT_GENERIC is built from the separate
        /// string DISP_RESULT_DIGIT_COUNT_STR, so the two must be kept equal by hand.
        /// </summary>
        public const int DISP_RESULT_DIGIT_COUNT = 10;
        /// <summary>
        /// Equals 1e10, the smallest value with 11 integer digits, one more than
        /// DISP_RESULT_DIGIT_COUNT.
        /// </summary>
        public const double VALUE_START_POSITIVE_EXP = 10000000000;

        // Format
        // https://msdn.microsoft.com/en-us/library/dwhawy9k(v=vs.71).aspx
        public const string DISP_RESULT_DIGIT_COUNT_STR = "10";
        /// <summary>
        /// Concatenating constants yields a constant, so this is "G10": general format limited to
        /// 10 significant digits.
        /// </summary>
        public const string FORMAT_GENERIC = "G" + DISP_RESULT_DIGIT_COUNT_STR;
        public const string FORMAT_EXP_E = "E";
        /// <summary>
        /// "E9" gives one leading digit and nine decimals, the same 10 significant digits as the
        /// display; GetNumData uses it as its default format.
        /// </summary>
        public const string FORMAT_EXP_STANDARD = "E9";
        private const string ROUND_TRIP_PRECISION = "17";
        /// <summary>
        /// "E17" and "G17" give 17 significant digits, enough for any double to parse back to the
        /// same value; ToStringRoundTrip uses the G form when numbers are stored.
        /// </summary>
        public const string FORMAT_EXP_ROUND_TRIP = "E" + ROUND_TRIP_PRECISION;
        public const string FORMAT_GENERIC_ROUND_TRIP = "G" + ROUND_TRIP_PRECISION;

        public const int DISP_RESULT_DIGIT_X10_COUNT = 3;
        public const int DISP_BLOCK_COUNT = 12;
        public const int DISP_BLOCK_PIXEL_COUNT = 30;

        /// <summary>
        /// Sentinel for "no valid index", returned for example by GetDigitBtn for a non-digit
        /// button.
        /// </summary>
        public const int IDX_INVALID = -1;

        public const int LENGTH_ARR_EXT_CONV_TABLE = 40;
        public const int LENGTH_ARR_EXT_CONST_TABLE = 40;
        public const int LENGTH_ARR_EXT_NUM_DIGIT = 10;

        public const double MIN_PERCENT = 0.0;
        public const double MAX_PERCENT = 1.0;
        public const double ONE_THIRD = 1.0 / 3.0;
        public const double HALF = 0.5;

        // 9.99999999999999E+14
        public const double INT64_MAX_VALUE_FOR_PRECISE = 9.99999999999999E+14;

        #region dataconstants
        /*
         * The purpose of having "dataconstants" instead of "numericconstants"
         * is to centralize code that force compiler treat it as non-compiletime constant
         * to prevent worse case (some dll compiled from this code doesn't update)
         * It has been used to treat ArrDigitItem as static (runtime constant) 
         * rather than compile time const and serve no other purpose
         */
        public static E_DIGIT_ITEM[] ArrDigitItem {
            // Returns the same array instance on every call, so an element written by one caller
            // changes it for every reader.
            get {
                return s_arrDigitItem;
            }
        }

        /// <summary>
        /// Exposes s_arrBlockItemDigit, which takes the same digit index as ArrDigitItem.
        /// </summary>
        public static E_BLOCK_ITEM[] ArrBlockItemDigit {
            get {
                return s_arrBlockItemDigit;
            }
        }
        #endregion // #region dataconstants

        public const int BASE_BIN = 2;
        public const int BASE_OCT = 8;
        public const int BASE_DEC = 10;
        public const int BASE_HEX = 16;

        public const string MSG_DEBUG = "Debug message.";
        public const string MSG_NOTHING = "Nothing!";
        public const string MSG_NEAR_SOLUTION = "Near solution";
        public const string MSG_REMIND_RESULT_MODE = "Enter result mode (Press '='), then try again.";
        public const string MSG_FORMAT_RESULT_IS_NOT_SOMETHING = "Error: Result (i.e. '{0}') ≠ {1}";
        public const string MSG_FORMAT_REMIND_MOVE_CURSOR_TO = "Move cursor to {0}, then try again.";
        /// <summary>
        /// Exposes the fixed five-item sequence in m_arrDispResultError; as with ArrDigitItem, the
        /// array itself is shared.
        /// </summary>
        public static E_DIGIT_ITEM[] ArrDispResultError { get { return m_arrDispResultError; } }

        // Arrangement of 4 button on the right
        // G0Num9, G0NumTime, G0NumMinus, G0NumPlus
        // G1NumD, G1NumE, G1NumF, G1NumX
        // G1NumA, G1NumB, G1NumC, G1NumY
        // G1NumM, G0NumDot, G0NumEqual
        public const E_BTN_HARD BTN_A = E_BTN_HARD.BTN_G1_MINUS;
        public const E_BTN_HARD BTN_B = E_BTN_HARD.BTN_G1_DEGREE;
        public const E_BTN_HARD BTN_C = E_BTN_HARD.BTN_G1_HYP;
        public const E_BTN_HARD BTN_D = E_BTN_HARD.BTN_G1_SIN;
        public const E_BTN_HARD BTN_E = E_BTN_HARD.BTN_G1_COS;
        public const E_BTN_HARD BTN_F = E_BTN_HARD.BTN_G1_TAN;
        public const E_BTN_HARD BTN_X = E_BTN_HARD.BTN_G1_PARENTHESIS_B;
        public const E_BTN_HARD BTN_Y = E_BTN_HARD.BTN_G1_COMMA;
        public const E_BTN_HARD BTN_M = E_BTN_HARD.BTN_G1_M_PLUS;

        /// <summary>
        /// Fixed number ids 0 to 2; ids for other modes begin at ID_NUM_START_FOR_OTHER_MODE,
        /// directly after them.
        /// </summary>
        public const int ID_NUM_ANS = 0;
        public const int ID_NUM_STORABLE_VAR = 1;
        public const int ID_NUM_RAND_NUM = 2;
        public const int ID_NUM_START_FOR_OTHER_MODE = 3;

        /// <summary>
        /// OUT counts as expecting an operand on both sides and IN as supplying input to both; LEFT
        /// expects on the left and supplies to the right, RIGHT the reverse.
        /// </summary>
        public static bool IsExpectLeft(E_KEY_SYNTAX value) {
            return value == E_KEY_SYNTAX.LEFT || value == E_KEY_SYNTAX.OUT;
        }

        public static bool IsExpectRight(E_KEY_SYNTAX value) {
            return value == E_KEY_SYNTAX.RIGHT || value == E_KEY_SYNTAX.OUT;
        }

        public static bool IsInputLeft(E_KEY_SYNTAX value) {
            return value == E_KEY_SYNTAX.RIGHT || value == E_KEY_SYNTAX.IN;
        }

        public static bool IsInputRight(E_KEY_SYNTAX value) {
            return value == E_KEY_SYNTAX.LEFT || value == E_KEY_SYNTAX.IN;
        }
        #region helper
        /// <summary>
        /// Maps BTN_G0_NUM0 through BTN_G0_NUM9 onto 0 through 9; any other button gives
        /// IDX_INVALID (-1), so check for it before using the result as an index.
        /// </summary>
        public static int GetDigitBtn(E_BTN_HARD btn) {
            switch (btn) {
                case E_BTN_HARD.BTN_G0_NUM0: return 0;
                case E_BTN_HARD.BTN_G0_NUM1: return 1;
                case E_BTN_HARD.BTN_G0_NUM2: return 2;
                case E_BTN_HARD.BTN_G0_NUM3: return 3;
                case E_BTN_HARD.BTN_G0_NUM4: return 4;
                case E_BTN_HARD.BTN_G0_NUM5: return 5;
                case E_BTN_HARD.BTN_G0_NUM6: return 6;
                case E_BTN_HARD.BTN_G0_NUM7: return 7;
                case E_BTN_HARD.BTN_G0_NUM8: return 8;
                case E_BTN_HARD.BTN_G0_NUM9: return 9;
                default: return COMMON_CONST.IDX_INVALID;
            }
        }

        /// <summary>
        /// Maps the four D-pad buttons to directions and returns E_DIR.TOTAL for every other
        /// button, so TOTAL serves as the no-direction result.
        /// </summary>
        public static E_DIR GetDir(E_BTN_HARD btn) {
            switch (btn) {
                case E_BTN_HARD.DPAD_BTN_UP: return E_DIR.UP;
                case E_BTN_HARD.DPAD_BTN_DOWN: return E_DIR.DOWN;
                case E_BTN_HARD.DPAD_BTN_LEFT: return E_DIR.LEFT;
                case E_BTN_HARD.DPAD_BTN_RIGHT: return E_DIR.RIGHT;
                default: return E_DIR.TOTAL;
            }
        }
        #endregion // #region helper

        /// <summary>
        /// Groups the exponent in threes: 3 to 5 gives KILO, 6 to 8 MEGA, -3 to -1 MILLI,
        /// continuing down to YOCTO at -24 and up to YOTTA at 26; for example, exp 7 yields MEGA.
        /// Exponents 0 to 2 return true with TOTAL, meaning no prefix, while anything outside
        /// -24..26 returns false, also with TOTAL, so only the return value tells the two cases
        /// apart.
        /// </summary>
        public static bool GetEngi(int exp, out E_CONV_PREFX engSymbol) {
            bool isFound = true;
            engSymbol = E_CONV_PREFX.TOTAL;
            switch (exp) {
                case 0: case 1: case 2: engSymbol = E_CONV_PREFX.TOTAL; break;
                case 3: case 4: case 5: engSymbol = E_CONV_PREFX.KILO; break;
                case 6: case 7: case 8: engSymbol = E_CONV_PREFX.MEGA; break;
                case 9: case 10: case 11: engSymbol = E_CONV_PREFX.GIGA; break;
                case 12: case 13: case 14: engSymbol = E_CONV_PREFX.TERA; break;

                case 15: case 16: case 17: engSymbol = E_CONV_PREFX.PETA; break;
                case 18: case 19: case 20: engSymbol = E_CONV_PREFX.EXA; break;
                case 21: case 22: case 23: engSymbol = E_CONV_PREFX.ZETTA; break;
                case 24: case 25: case 26: engSymbol = E_CONV_PREFX.YOTTA; break;
                case -3: case -2: case -1: engSymbol = E_CONV_PREFX.MILLI; break;

                case -6: case -5: case -4: engSymbol = E_CONV_PREFX.MICRO; break;
                case -9: case -8: case -7: engSymbol = E_CONV_PREFX.NANO; break;
                case -12: case -11: case -10: engSymbol = E_CONV_PREFX.PICO; break;
                case -15: case -14: case -13: engSymbol = E_CONV_PREFX.FEMTO; break;
                case -18: case -17: case -16: engSymbol = E_CONV_PREFX.ATTO; break;

                case -21: case -20: case -19: engSymbol = E_CONV_PREFX.ZEPTO; break;
                case -24: case -23: case -22: engSymbol = E_CONV_PREFX.YOCTO; break;
                // Not found
                default: isFound = false; break;
            }
            return isFound;
        }

        /// <summary>
        /// Wraps the value in brackets after "Failed at"; for example, "x" becomes "Failed at [x]".
        /// </summary>
        public static string FormatFailedData(string value) {
            return String.Format("Failed at [{0}]", value);
        }

        #region data constants
        /// <summary>
        /// Position i holds NUM_i for i from 0 to 9, so a non-negative result of GetDigitBtn
        /// indexes it directly.
        /// </summary>
        private static E_DIGIT_ITEM[] s_arrDigitItem = new E_DIGIT_ITEM[] {
            E_DIGIT_ITEM.NUM_0,
            E_DIGIT_ITEM.NUM_1,
            E_DIGIT_ITEM.NUM_2,
            E_DIGIT_ITEM.NUM_3,
            E_DIGIT_ITEM.NUM_4,
            E_DIGIT_ITEM.NUM_5,
            E_DIGIT_ITEM.NUM_6,
            E_DIGIT_ITEM.NUM_7,
            E_DIGIT_ITEM.NUM_8,
            E_DIGIT_ITEM.NUM_9
        };

        /// <summary>
        /// Same layout as s_arrDigitItem but using E_BLOCK_ITEM, so both tables take the same digit
        /// index.
        /// </summary>
        private static E_BLOCK_ITEM[] s_arrBlockItemDigit = new E_BLOCK_ITEM[] {
            E_BLOCK_ITEM.NUM_0,
            E_BLOCK_ITEM.NUM_1,
            E_BLOCK_ITEM.NUM_2,
            E_BLOCK_ITEM.NUM_3,
            E_BLOCK_ITEM.NUM_4,
            E_BLOCK_ITEM.NUM_5,
            E_BLOCK_ITEM.NUM_6,
            E_BLOCK_ITEM.NUM_7,
            E_BLOCK_ITEM.NUM_8,
            E_BLOCK_ITEM.NUM_9
        };

        private static E_DIGIT_ITEM[] m_arrDispResultError = new E_DIGIT_ITEM[] {
            E_DIGIT_ITEM.LTR_R,
            E_DIGIT_ITEM.NUM_0,
            E_DIGIT_ITEM.LTR_R,
            E_DIGIT_ITEM.LTR_R,
            E_DIGIT_ITEM.LTR_E
        };
        #endregion // #region data constants
    } // class COMMON_CONST
} // namespace Calculator
