/*
 * Turns a numeric result into display digit lists for integer, fraction and exponent, each with
 * the rightmost digit at index 0, plus the result and exponent signs. Translate picks the FIX, SCI
 * or NORM routine from a table built in the constructor; each routine formats the value through
 * NumToDigitTranslator, clears the lists, copies at most ten significant digits and fills the
 * exponent list. TranslateEng and TranslateEngNav build engineering-style output, and the static
 * format helpers let RoundNumValueFromDisplay round a value to what the display would show.
 */
using C = System.Convert;
using INT = System.Int32;
using System;
using System.Collections.Generic;

namespace Calculator
{
    internal class ResultTranslator
    {
        /// <summary>
        /// Indexed by E_RESULT_DISP value; only FIX, SCI and NORM have entries.
        /// </summary>
        private Action<INumericData>[] m_arrActTranslate;

        private INumericData m_decimalValue;

        /// <summary>
        /// Exponent to show; its sign gives IsMinusExp and its digits fill the exponent list.
        /// </summary>
        private int m_resultExp;

        public IReadOnlyList<int> LstResultIntDigit => m_lstResultIntDigit;
        public IReadOnlyList<int> LstResultFraDigit => m_lstResultFraDigit;
        public IReadOnlyList<int> LstResultExpDigit => m_lstResultExpDigit;
        public bool IsMinusRes => m_numResTranslator.IsMinus;
        public bool IsMinusExp => m_resultExp < 0;
        public INumericData DecimalValue => m_decimalValue;

        private NumToDigitTranslator m_numResTranslator = new NumToDigitTranslator();
        private NumToDigitTranslator m_numExpTranslator = new NumToDigitTranslator();

        private List<int> m_lstResultIntDigit = new List<int>(10);
        private List<int> m_lstResultFraDigit = new List<int>(10);
        private List<int> m_lstResultExpDigit = new List<int>(3); // Max of '100' for exponent on screen

        /// <summary>
        /// Per NORM sub-mode, the magnitude below which a nonzero value switches to a negative
        /// exponent.
        /// </summary>
        private static double[] s_arrNormValueStartNegativeExp = new double[]
        {
            0.01,
            1e-9,
        };

        public ResultTranslator()
        {
            m_arrActTranslate = new Action<INumericData>[3];
            m_arrActTranslate[(int)E_RESULT_DISP.FIX] = Translate_Fix;
            m_arrActTranslate[(int)E_RESULT_DISP.SCI] = Translate_Sci;
            m_arrActTranslate[(int)E_RESULT_DISP.NORM] = Translate_Norm;
        }

        private void Clear()
        {
            m_lstResultIntDigit.Clear();
            m_lstResultFraDigit.Clear();
            m_lstResultExpDigit.Clear();
        }

        /// <summary>
        /// Both lists together share the ten-digit display limit.
        /// </summary>
        public int CurrentDigitCount => m_lstResultIntDigit.Count + m_lstResultFraDigit.Count;

        private bool IsReachDigitLimit()
        {
            return (CurrentDigitCount >= 10);
        }

        /// <summary>
        /// Collects digits from startIdx downward, most significant first, until ten are held, then
        /// moves the first into the integer list so one digit precedes the point and reverses the
        /// rest back to rightmost-first order. The integer list must be empty beforehand for the
        /// count to hold; a startIdx below 0 adds nothing.
        /// </summary>
        private void AssignDigitOfNumForNonZeroExp(int startIdx)
        {
            var lstNumDigit = m_numResTranslator.LstDigit;

            for (int i = startIdx; i >= 0; i--)
            {
                m_lstResultFraDigit.Add(lstNumDigit[i]);

                if (IsReachDigitLimit())
                {
                    break;
                }
            }

            if (m_lstResultFraDigit.Count > 0)
            {
                m_lstResultIntDigit.Add(m_lstResultFraDigit[0]);
                m_lstResultFraDigit.RemoveAt(0);
                m_lstResultFraDigit.Reverse();
            }
        }

        private void TranslateResultForNegativeExp()
        {
            var lstNumDigit = m_numResTranslator.LstDigit;
            var numDotIdx = m_numResTranslator.DotIdx;

            // Skips zeros right after the point to find the first significant digit, which becomes
            // the single integer digit.
            var startIdxForFraDigit = numDotIdx - 1;

            for (int i = numDotIdx - 1; i >= 0; i--)
            {
                if (lstNumDigit[i] != 0)
                {
                    break;
                }

                startIdxForFraDigit = i - 1;
            }

            // Example: 0.0125 arrives as 5, 2, 1, 0, 0 with dot index 4; the first nonzero below
            // the point is at index 2, giving exponent -2, integer 1 and fraction 5, 2, read 1.25.
            m_resultExp = startIdxForFraDigit - numDotIdx;

            AssignDigitOfNumForNonZeroExp(startIdxForFraDigit);
        }

        private void TranslateResultForPositiveExp()
        {
            // A value with eleven integer digits gets exponent 10 and keeps its leading digit plus
            // up to nine more.
            m_resultExp = m_numResTranslator.IntegerPartDigitCount - 1;

            AssignDigitOfNumForNonZeroExp(m_numResTranslator.LstDigit.Count - 1);
        }

        private void TranslateResultForZeroExp()
        {
            m_resultExp = 0;

            SimpleExtractTranslator(m_numResTranslator);
        }

        private void SimpleExtractTranslator(NumToDigitTranslator translator)
        {
            var lstNumDigit = translator.LstDigit;
            var numDotIdx = translator.DotIdx;
            int lastIdx = lstNumDigit.Count - 1;

            // Integer digits go first, most significant first, so when the limit cuts in the
            // rightmost digits are dropped; fraction digits are taken only while room remains.
            for (int i = lastIdx; i >= numDotIdx; i--)
            {
                m_lstResultIntDigit.Add(lstNumDigit[i]);
                if (IsReachDigitLimit())
                {
                    break;
                }
            }

            if (m_lstResultIntDigit.Count < 10)
            {
                int dotDigitStartIdx = numDotIdx - 1;
                for (int i = dotDigitStartIdx; i >= 0; i--)
                {
                    m_lstResultFraDigit.Add(lstNumDigit[i]);

                    if (IsReachDigitLimit())
                    {
                        break;
                    }
                }
            }

            // Reversing restores rightmost-first order in both lists.
            m_lstResultIntDigit.Reverse();
            m_lstResultFraDigit.Reverse();
        }

        private void TranslateResultExp(bool isHideExpZero)
        {
            // The exponent list stays empty when a zero exponent is hidden.
            if (isHideExpZero && m_resultExp == 0)
            {
                return;
            }

            m_numExpTranslator.Translate(m_resultExp, "E9");

            m_lstResultExpDigit.AddRange(m_numExpTranslator.LstDigit);

            // A one-digit exponent gets a 0 at its high end, so 5 shows as 05.
            if (m_numExpTranslator.IntegerPartDigitCount == 1)
            {
                m_lstResultExpDigit.Add(0);
            }
        }

        private void OmitZeroDecDigitIfNeeded()
        {
            int zeroCount = 0;
            // Fraction zeros at the start of the list are trailing zeros on screen; removal stops
            // at the first nonzero digit, and an all-zero fraction is removed entirely.
            for (int i = 0; i < m_lstResultFraDigit.Count; i++)
            {
                if (m_lstResultFraDigit[i] != 0)
                {
                    break;
                }

                zeroCount++;
            }

            if (zeroCount > 0)
            {
                m_lstResultFraDigit.RemoveRange(0, zeroCount);
            }
        }

        /// <summary>
        /// Returns -1 for nonzero magnitudes below the sub-mode threshold, 1 from 1e10 upward and 0
        /// otherwise; zero gives 0 and an out-of-range sub-mode falls back to 0.
        /// </summary>
        public static int GetExpDispType(double value, int modeNorm = 0)
        {
            if (!SS.IsValidIdx(modeNorm, s_arrNormValueStartNegativeExp.Length))
            {
                modeNorm = 0;
            }

            var doubleValue = Math.Abs(value);

            if (doubleValue > 0d && doubleValue < s_arrNormValueStartNegativeExp[modeNorm])
            {
                return -1; // Will use negative exponent
            }
            else if (doubleValue >= 1e+10)
            {
                return 1; // Will use postive exponent
            }

            return 0; // No use of exponent
        }

        /// <summary>
        /// The NORM sub-mode counts only when NORM display is active. For output without exponent,
        /// the E format keeps all ten slots in use: E9 gives ten significant digits from 1 upward,
        /// and each leading zero after the point costs one, e.g. 0.0123 gets E7 for eight
        /// significant digits after two zeros. Exponent output uses E9.
        /// </summary>
        public static void GetStrFormatExp_Norm(double value, out int expDispType, out string numFormat)
        {
            if (DataLoader.ResultDisp == E_RESULT_DISP.NORM)
            {
                expDispType = GetExpDispType(value, DataLoader.ResultDispExtraInfoInt);
            }
            else
            {
                expDispType = GetExpDispType(value, 0);
            }

            if (expDispType == 0)
            {
                var doubleValue = Math.Abs(value);
                if (doubleValue >= 1.0d)
                {
                    numFormat = "E9";
                    return;
                }
                else if (doubleValue >= 1e-1)
                {
                    numFormat = "E8";
                    return;
                }
                else if (doubleValue >= 1e-2)
                {
                    numFormat = "E7";
                    return;
                }
                else if (doubleValue >= 1e-3)
                {
                    // Below 0.01, sub-mode 0 already gives a negative exponent, so these cases
                    // come from sub-mode 1 or, in the final else, from zero.
                    numFormat = "E6";
                    return;
                }
                else if (doubleValue >= 1e-4)
                {
                    numFormat = "E5";
                    return;
                }
                else if (doubleValue >= 1e-5)
                {
                    numFormat = "E4";
                    return;
                }
                else if (doubleValue >= 1e-6)
                {
                    numFormat = "E3";
                    return;
                }
                else if (doubleValue >= 1e-7)
                {
                    numFormat = "E2";
                    return;
                }
                else if (doubleValue >= 1e-8)
                {
                    numFormat = "E1";
                    return;
                }
                else if (doubleValue >= 1e-9)
                {
                    numFormat = "E0";
                    return;
                }
                else
                {
                    numFormat = "E0";
                    return;
                }
            }
            else
            {
                numFormat = "E9";
            }
        }

        /// <summary>
        /// Largest count of decimals fitting ten slots beside the integer digits, e.g. 12345.6 has
        /// five integer digits and gets 5; values below 1 get 10.
        /// </summary>
        private static int TranslateFix_GetMaxFNum(double value)
        {
            var doubleValue = Math.Abs(value);
            if (doubleValue >= 1e+9)
            {
                return 0;
            }
            else if (doubleValue >= 1e+8)
            {
                return 1;
            }
            else if (doubleValue >= 1e+7)
            {
                return 2;
            }
            else if (doubleValue >= 1e+6)
            {
                return 3;
            }
            else if (doubleValue >= 1e+5)
            {
                return 4;
            }
            else if (doubleValue >= 1e+4)
            {
                return 5;
            }
            else if (doubleValue >= 1e+3)
            {
                return 6;
            }
            else if (doubleValue >= 1e+2)
            {
                return 7;
            }
            else if (doubleValue >= 1e+1)
            {
                return 8;
            }
            else if (doubleValue >= 1e+0)
            {
                return 9;
            }
            else
            {
                return 10;
            }
        }

        public static string GetStrFormatExp_Fix(double value)
        {
            // The user setting is capped by the room left, e.g. setting 6 with 12345678 gives F2.
            var fNum = Math.Min(DataLoader.ResultDispExtraInfoInt, TranslateFix_GetMaxFNum(value));
            return string.Format("F{0}", fNum);
        }

        public static string GetStrFormatExp_Sci()
        {
            // The setting serves as the count of mantissa decimals.
            return string.Format("E{0}", DataLoader.ResultDispExtraInfoInt);
        }

        public static bool RoundNumValueFromDisplay(double value, out double updatedValue)
        {
            string format;
            switch (DataLoader.ResultDisp)
            {
                case E_RESULT_DISP.FIX:
                    // Magnitudes of 1e10 and above use the NORM format, as Translate_Fix does.
                    if (Math.Abs(value) < 1e+10)
                    {
                        format = GetStrFormatExp_Fix(value);
                    }
                    else
                    {
                        GetStrFormatExp_Norm(value, out int expDispType, out format);
                    }
                    break;
                case E_RESULT_DISP.SCI:
                    format = GetStrFormatExp_Sci();
                    break;
                default:
                    GetStrFormatExp_Norm(value, out int expDispTypeSomething, out format);
                    break;
            }

            // Formats with the chosen format and parses back; true only when parsing succeeds and
            // rounding changed the value, with updatedValue holding the rounded number.
            return (RawNumStrConverter.ToNum_Float(RawNumStrConverter.ToStringNoCulture(value, format), out updatedValue)
                && updatedValue != value);
        }

        private void Translate_Fix(INumericData numValue)
        {
            if (Math.Abs(numValue.DecimalData) < 1e+10)
            {
                m_decimalValue = numValue;
                double num = numValue.DecimalData;
                // The formatted text carries the rounding, the digits and the dot position.
                m_numResTranslator.TranslateFix(num, GetStrFormatExp_Fix(num));
                // Clear must precede extraction, which appends to the lists.
                Clear();

                TranslateResultForZeroExp();
                // Fix output has exponent 0, so no exponent digits are produced.
                TranslateResultExp(true);
            }
            else
            {
                // The number is too large to use Fix.
                Translate_Norm(numValue);
            }
        }

        private void Translate_SciCommon(INumericData numValue, string numFormat)
        {
            m_decimalValue = numValue;
            m_numResTranslator.TranslateSci(numValue.DecimalData, numFormat, out int exp);
            Clear();

            // The exponent of the formatted value is shown as is.
            m_resultExp = exp;

            SimpleExtractTranslator(m_numResTranslator);
        }

        private void Translate_Sci(INumericData numValue)
        {
            Translate_SciCommon(numValue, GetStrFormatExp_Sci());
            // Sci shows the exponent even when it is 0.
            TranslateResultExp(false);
        }

        private void Translate_Norm(INumericData numValue)
        {
            m_decimalValue = numValue;

            double num = numValue.DecimalData;
            GetStrFormatExp_Norm(num, out int expDispType, out string numFormat);
            // The format from the same call sets how many significant digits the list keeps.
            m_numResTranslator.Translate(num, numFormat);
            Clear();

            if (expDispType < 0)
            {
                // Negative exponent will be used.
                TranslateResultForNegativeExp();
            }
            else if (expDispType > 0)
            {
                // Positive exponent will be used.
                TranslateResultForPositiveExp();
            }
            else
            {
                // No Exponent.
                TranslateResultForZeroExp();
            }

            // Trailing fraction zeros are dropped in all three cases before the exponent is
            // filled.
            OmitZeroDecDigitIfNeeded();

            TranslateResultExp(true);
        }

        public bool TranslateEng(INumericData numValue, out E_CONV_PREFX engSymbol)
        {
            double num = numValue.DecimalData;
            // On failure the result lists and DecimalValue keep their previous contents.
            if (!m_numResTranslator.TranslateEng(num, out engSymbol))
            {
                // No engineering notation for the exp was found.
                return false;
            }

            m_decimalValue = numValue;

            // Clear before assigning.
            Clear();
            // The exponent list stays empty; engSymbol stands for the power of ten.
            TranslateResultForZeroExp();

            return true;
        }

        public void Translate(INumericData numValue, E_RESULT_DISP mode)
        {
            // The mode value is used directly as index into the table.
            m_arrActTranslate[(int)mode].Invoke(numValue);
        }

        private void GetLimitForEngExp(int valueExp, ref int displayExp, out bool isDotGoLeft)
        {
            // A larger display exponent moves the point left, shifting digits into the fraction.
            isDotGoLeft = displayExp > valueExp;
            int maxDispCount;

            if (isDotGoLeft)
            {
                int agentIntDigitCount = m_lstResultIntDigit.Count;
                if (m_lstResultIntDigit.Count == 1 && m_lstResultIntDigit[0] == 0)
                {
                    // Condition for 0. E.g. {0.00012}
                    agentIntDigitCount = 0;
                }
                // Moving left may use the integer digits plus eight more places; a lone 0 integer
                // digit counts as none.
                maxDispCount = agentIntDigitCount + (10 - 2);
            }
            else
            {
                // Moving right may use the existing fraction digits plus the unused slots.
                maxDispCount = m_lstResultFraDigit.Count + (10 - CurrentDigitCount);
            }

            // Example: three integer digits moving left allow 11 places; going from exponent 0 to
            // 15 exceeds that, so SSMath.GetFirstEngExp recomputes the target from 11.
            if (Math.Abs(displayExp - valueExp) > maxDispCount)
            {
                int approxDispExp;
                if (isDotGoLeft)
                {
                    approxDispExp = valueExp + maxDispCount;
                }
                else
                {
                    approxDispExp = valueExp - maxDispCount;
                }

                displayExp = SSMath.GetFirstEngExp(approxDispExp, !isDotGoLeft);
            }
        }

        /// <summary>
        /// Shifts the scientific form toward the exponent requested in displayExp, writes back the
        /// exponent actually used after clamping, and fills the exponent digits even for 0.
        /// </summary>
        public void TranslateEngNav(INumericData numValue, ref int displayExp)
        {
            double value = numValue.DecimalData;
            Translate_SciCommon(numValue, "E9");
            OmitZeroDecDigitIfNeeded();

            if (value == 0.0)
            {
                // The exponent for 0 is supposed to be 0, but pressing the key to indicate engineering notation
                // is supposed to be prepared within ViewModel, thus, value for 'm_resultExp' should be -3 or 3 in order for
                // the navigating process inside this method's scope to work perfectly.
                displayExp = m_resultExp;
            }

            if (displayExp != m_resultExp)
            {
                int valueExp = m_resultExp;
                GetLimitForEngExp(valueExp, ref displayExp, out bool isDotGoLeft);

                m_resultExp = displayExp;
                int moveAmount = Math.Abs(displayExp - valueExp);

                if (isDotGoLeft)
                {
                    // Each step moves the rightmost integer digit to the high end of the fraction;
                    // once the integer part is empty a 0 is added there instead, dropping the
                    // rightmost fraction digit when ten digits are held.
                    for (int i = 0; i < moveAmount; i++)
                    {
                        if (m_lstResultIntDigit.Count > 0)
                        {
                            m_lstResultFraDigit.Add(m_lstResultIntDigit[0]);
                            m_lstResultIntDigit.RemoveAt(0);
                        }
                        else
                        {
                            if (IsReachDigitLimit())
                            {
                                m_lstResultFraDigit.RemoveAt(0);
                            }
                            m_lstResultFraDigit.Add(0);
                        }
                    }

                    // Example: 1.2 moved from exponent 0 to 3 gives fraction 2, 1, 0, 0 and this
                    // integer 0, read 0.0012.
                    if (m_lstResultIntDigit.Count == 0)
                    {
                        if (IsReachDigitLimit())
                        {
                            m_lstResultFraDigit.RemoveAt(0);
                        }
                        m_lstResultIntDigit.Add(0);
                    }

                    OmitZeroDecDigitIfNeeded();
                }
                else
                {
                    for (int i = 0; i < moveAmount; i++)
                    {
                        // Each step moves the fraction digit next to the point into the integer
                        // part, or adds a 0 once the fraction is empty; 1.2345 moved from exponent
                        // 0 to -3 reads 1234.5.
                        if (m_lstResultFraDigit.Count > 0)
                        {
                            int lastIdx = m_lstResultFraDigit.Count - 1;
                            m_lstResultIntDigit.Insert(0, m_lstResultFraDigit[lastIdx]);
                            m_lstResultFraDigit.RemoveAt(lastIdx);
                        }
                        else
                        {
                            m_lstResultIntDigit.Insert(0, 0);
                        }
                    }

                    // Leading integer zeros sit at the list's high end and are removed, keeping at
                    // least one digit.
                    if (m_lstResultIntDigit.Count > 1)
                    {
                        int lastIdx = m_lstResultIntDigit.Count - 1;
                        for (int i = lastIdx; i > 0; i--)
                        {
                            if (m_lstResultIntDigit[i] != 0)
                            {
                                break;
                            }

                            m_lstResultIntDigit.RemoveAt(i);
                        }
                    }
                }
            }

            TranslateResultExp(false);
        }

        public bool TranslateEngNav_OverwriteEngSymbol(out E_CONV_PREFX engSymbol)
        {
            // Only an exponent that is a multiple of three with a known prefix is replaced by the
            // symbol, by clearing the exponent digits.
            if (COMMON_CONST.GetEngi(m_resultExp, out engSymbol) && m_resultExp % 3 == 0)
            {
                m_lstResultExpDigit.Clear();
                return true;
            }

            return false; // Do nothing because the value is not supposed to be an engineering notation.
        }
    }
}
