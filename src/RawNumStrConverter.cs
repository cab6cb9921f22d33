namespace Calculator {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Globalization;

    internal static class RawNumStrConverter {
        #region common (wont localize)
        public const char ZERO = '0';
        public const char DOT = '.';
        private const char COMMA = ',';
        public const char MINUS = '-';

        private static CultureInfo s_ciCommon = CultureInfo.InvariantCulture;
        #endregion // common (wont localize)

        #region friendly string
        /// <summary>
        /// Return False if failed
        /// </summary>
        public static bool ToNum_AllowDecimalPoint(string value, out double num) {
            return Double.TryParse(value, NumberStyles.AllowDecimalPoint, s_ciCommon, out num);
        }

        public static bool ToNum_Float(string value, out double num) {
            return Double.TryParse(value, NumberStyles.Float, s_ciCommon, out num);
        }

        /// <summary>
        /// Simple form to StringBuilder,
        /// Each digit without thoundsand separator
        /// </summary>      
        /// <param name="szDigit"></param>
        /// <param name="builder"></param>
        public static void FormDigitSimple(string szDigit, out StringBuilder builder) {            
            // Reduces a mantissa such as "-1.234500000" to bare digits "12345": trailing zeros,
            // leading minus and the dot after the first digit are dropped.
            builder = new StringBuilder(szDigit);
            // Remove trailing zeros
            // 1, Finds the biggest index of the zeros (begin from the back)
            // 2, The pick remove zeros using it
            int endIdx = builder.Length - 1;
            int zeroIdx = COMMON_CONST.IDX_INVALID;
            for (int i = endIdx; i >= 0; --i) {
                if (ZERO != builder[i]) {
                    break;
                }
                zeroIdx = i;
            }

            if (zeroIdx != COMMON_CONST.IDX_INVALID) {
                // All-zero input becomes empty, which ToStringFull turns into an empty string.
                builder.Remove(zeroIdx, builder.Length - zeroIdx);
            }

            // Remove "-" sign as it will add back later (FormStringComplete)
            // Not remove all "-", as subsequent real - imaginary.
            // Not use Replace cause "Allocation
            if (0 < builder.Length
               && MINUS == builder[0]) {
                builder.Remove(0, 1);
            }

            // Remove "." sign as it will add back later (FormStringComplete)
            if (1 < builder.Length
                && DOT == builder[1]) {
                builder.Remove(1, 1);
            }
        }

        /// <summary>
        /// Places the point for exponent exp in a digit string with the first digit as units. E.g.
        /// "12345", exp 2 gives "123.45", dot at 3; exp -2 gives "0.012345", dot at 1; exp 5 gives
        /// "123450.0".
        /// </summary>
        public static void FormDigitComplete(bool isMinus, int exp, StringBuilder builder, out int idxDot) {
            int lengthDigit = builder.Length;
            if (exp < 0) {
                int totalZero = Math.Abs(exp) - 1;
                for (int i = 0; i < totalZero; i++) {
                    builder.Insert(0, ZERO);
                }
                builder.Insert(0, DOT);
                builder.Insert(0, ZERO);
                idxDot = 1;
            } else {
                int totalZero = exp - (lengthDigit - 1);
                for (int i = 0; i < totalZero; i++) {
                    builder.Append(ZERO);
                }
                idxDot = 1 + exp;
                if (idxDot < lengthDigit) {
                    builder.Insert(idxDot, DOT);
                } else {
                    builder.Append(DOT);
                    builder.Append(ZERO);
                    // Dot index when a ".0" is added to a whole number: length minus the dot and
                    // the zero.
                    idxDot = builder.Length - (1 + 1);
                }
            }

            if (isMinus) {
                builder.Insert(0, MINUS);
                // The minus sign shifts the dot one place right.
                idxDot = idxDot + 1;
            }
        }

        /// <summary>
        /// Form number to string
        /// 
        /// 1, Get total digit
        /// 2, Take out built digit
        /// 3, Form it, add thound separator, dot
        /// 4, Build the string, remove trailing 0
        /// 
        /// str resault example
        ///  0.256
        ///  123,450,000
        /// </summary>
        public static string ToStringFull(double num) {
            // Normalize
            string format;
            int exp;
            ResultTranslator.GetStrFormatExp_Norm(num, out exp, out format);
            bool isMinus;
            int expExtracted;
            string digit;

            if (false == GetNumData(num, out isMinus, out expExtracted, out digit, format)) {
                return String.Empty;
            }

            StringBuilder builder;
            FormDigitSimple(digit, out builder);

            // Fix decimal point
            int dotPos;
            FormDigitComplete(isMinus, expExtracted, builder, out dotPos);

            // IN REVERSE
            // buat "," (thound separator)
            int i;
            // Walks left from the dot in steps of three and adds a separator only where a digit
            // precedes, so none lands after a leading minus.
            for (i = dotPos - 3; 0 <= i; i -= 3) {
                int digitBehind = i - 1;
                if (0 <= digitBehind && Char.IsDigit(builder[digitBehind])) {
                    builder.Insert(i, COMMA);
                }
            }
            if (0 < builder.Length) {
                // Swaps the marks through a placeholder for comma-decimal display, e.g. "1,234.5"
                // becomes "1.234,5"; the placeholder must not appear in digit text.
                if (false == DataLoader.IsDispDot) {
                    // Temporary use unused character
                    char temp = 'T';
                    builder.Replace(DOT, temp);
                    builder.Replace(COMMA, DOT);
                    builder.Replace(temp, COMMA);

                }
                return builder.ToString();
            } else {
                return String.Empty;
            }
        }

        public static string ToStringNoCulture(double num, string format) {
            return num.ToString(format, s_ciCommon);
        }

        /// <summary>
        /// Splits an E-format string into sign, exponent and mantissa text; returns false when no
        /// exponent is present, e.g. "NaN" or "Infinity".
        /// </summary>
        public static bool GetNumData(double num, out bool isMinus, out int exp, out string szDigit, string format = COMMON_CONST.FORMAT_EXP_STANDARD) {
            // default work as zero, if failed
            isMinus = false;
            exp = 0;
            szDigit = String.Empty;

            // -0.0 is formatted with its sign on some runtimes; a zero of either sign reads as 0.
            string data = (num == 0 ? 0.0 : num).ToString(format, s_ciCommon);
            int e = data.IndexOf("E", StringComparison.OrdinalIgnoreCase);
            if (e == COMMON_CONST.IDX_INVALID) {
                return false;
            }
            if (false == Int32.TryParse(data.Substring(e + 1), out exp)) {
                return false;
            }

            szDigit = data.Substring(0, e);
            if (0 < szDigit.Length
                && szDigit[0] == MINUS) {
                isMinus = true;
            }
            return true;
        }

        public static string ToString_ResultCopy(double value) {
            // Uses the current culture, unlike the invariant helpers above.
            return value.ToString(COMMON_CONST.FORMAT_GENERIC);
        }

        public static string ToString_DisplayFloat(double value) {
            // Type 0 means no exponent form; whole numbers that fit in a long use grouped integer
            // text, others get two decimals.
            if (0 == ResultTranslator.GetExpDispType(value, 0)) {
                if (SS.IsConvertableToInt64(value)) {
                    return ((long)(value)).ToString("N0");
                } else {
                    return value.ToString("N2");
                }
            } else {
                return value.ToString("E2");
            }
        }

        public static string ToString_DisplayInt(long num) {
            return num.ToString("N0", s_ciCommon);
        }

        public static string ToStringRoundTrip(double value) {
            // Current culture, so the decimal mark in saved text follows the device culture while
            // the loader parses it back with Double.TryParse, which also uses the current culture.
            return value.ToString(COMMON_CONST.FORMAT_GENERIC_ROUND_TRIP);
        }

        public static string ToString_DisplayHex(long value) {
            return value.ToString("X");
        }
        #endregion // friendly string
    } // static class RawNumStrConverter
} // namespace Calculator
