/*
 * Turns a number into a list of decimal digits taken from the end of its text, so index 0 holds
 * the rightmost digit, plus a dot index equal to the count of digits right of the point and a
 * minus flag. Translate and TranslateEng build the list from RawNumStrConverter's digit string and
 * exponent, padding zeros as the exponent needs, while TranslateSci and TranslateFix read digits
 * and the dot straight from formatted text. Each translate call first clears the list, dot index
 * and sign.
 */
using C = System.Convert;
using System.Collections.Generic;
using System;

namespace Calculator
{
    internal class NumToDigitTranslator
    {
        private List<int> m_lstDigit;
        private IReadOnlyList<int> m_lstDigitReadOnly;
        private int m_dotIdx;
        private bool m_isMinus;

        /// <summary>
        /// A read-only view of the same list, so its contents change with every later translate
        /// call.
        /// </summary>
        public IReadOnlyList<int> LstDigit => m_lstDigitReadOnly;
        public int DotIdx => m_dotIdx;
        public bool IsMinus => m_isMinus;

        public NumToDigitTranslator()
        {
            m_lstDigit = new List<int>();
            m_lstDigitReadOnly = m_lstDigit.AsReadOnly();
        }

        /// <summary>
        /// Digits from index DotIdx upward form the integer part.
        /// </summary>
        public int IntegerPartDigitCount => m_lstDigit.Count - m_dotIdx;

        private void ToLstDigitTrim(string szDigit)
        {
            // Only exactly "0" is special-cased; a string of several zeros is trimmed to an empty
            // list.
            if (szDigit == "0")
            {
                m_lstDigit.Add(0);
                return;
            }

            int iLast = szDigit.Length - 1;

            int zeroIdx = -1;
            // Finds where the run of trailing zeros starts so those zeros are skipped; "123400"
            // gives 4, 3, 2, 1.
            for (int i = iLast; i >= 0; i--)
            {
                var c = szDigit[i];
                if (c != '0')
                {
                    break;
                }

                zeroIdx = i;
            }

            int k;
            if (zeroIdx != -1)
            {
                k = zeroIdx - 1;
            }
            else
            {
                k = iLast;
            }

            for (; k >= 0; k--)
            {
                var c = szDigit[k];

                if (char.IsNumber(c))
                {
                    m_lstDigit.Add((int)char.GetNumericValue(c));
                }
            }
        }

        private void ToLstDigitSimple(string szDigit)
        {
            int iLast = szDigit.Length - 1;

            for (int i = iLast; i >= 0; i--)
            {
                char c = szDigit[i];

                if (char.IsNumber(c))
                {
                    m_lstDigit.Add((int)char.GetNumericValue(c));
                }
                else if (c == '.')
                {
                    // The dot index counts characters after the dot; "-12.345" gives 5, 4, 3, 2, 1
                    // with dot index 3, the sign being skipped.
                    m_dotIdx = iLast - i;
                }
            }
        }

        public static void SimpleAppendNum(int num, List<E_BLOCK_ITEM> lstDisp)
        {
            // Appends blocks left to right, most significant digit first; a minus sign is dropped.
            string sz = num.ToString();
            int L = sz.Length;
            for (int i = 0; i < L; i++)
            {
                var c = sz[i];

                if (char.IsNumber(c))
                {
                    lstDisp.Add(COMMON_CONST.ArrBlockItemDigit[(int)char.GetNumericValue(c)]);
                }
            }
        }

        public static void SimpleAppendDigit(int num, List<E_DIGIT_ITEM> lstDisp)
        {
            string sz = num.ToString();
            int L = sz.Length;
            // Walks backwards, giving the rightmost digit first like the digit lists; a minus sign
            // is dropped.
            for (int i = L - 1; i >= 0; i--)
            {
                var c = sz[i];

                if (char.IsNumber(c))
                {
                    lstDisp.Add(COMMON_CONST.ArrDigitItem[(int)char.GetNumericValue(c)]);
                }
            }
        }

        public void Translate(double num, string format = "E9")
        {
            m_lstDigit.Clear();
            m_dotIdx = 0;
            m_isMinus = false;

            // On failure the list stays empty with dot index 0 and no minus.
            if (!RawNumStrConverter.GetNumData(num, out bool isMinus, out int exp, out string szDigit, format))
            {
                return;
            }

            ToLstDigitTrim(szDigit);
            m_isMinus = isMinus;

            // Zeros are added at the high end and one digit is left as integer part; digits 125
            // with exponent -2 become 5, 2, 1, 0, 0 with dot index 4, read 0.0125.
            if (exp < 0)
            {
                var numZero = Math.Abs(exp);

                for (int i = 0; i < numZero; i++)
                {
                    m_lstDigit.Add(0);
                }
                m_dotIdx = m_lstDigit.Count - 1;
                return;
            }
            else if (exp > 0)
            {
                // Zeros go in at the low end until there are at least exponent plus one digits; 12
                // with exponent 3 becomes 0, 0, 2, 1 with dot index 0 (1200), while 12345 with
                // exponent 2 gets none and dot index 2 (123.45).
                var numZero = exp - (m_lstDigit.Count - 1);

                for (int i = 0; i < numZero; i++)
                {
                    m_lstDigit.Insert(0, 0);
                }
                m_dotIdx = m_lstDigit.Count - 1 - exp;

                if (m_dotIdx < 0)
                {
                    m_dotIdx = 0;
                }
            }
            else
            {
                // Exponent 0 leaves exactly one integer digit.
                m_dotIdx = m_lstDigit.Count - 1;
            }
        }

        /// <summary>
        /// Take into account scientific.
        /// </summary>
        public void TranslateSci(double num, string format, out int exp)
        {
            m_lstDigit.Clear();
            m_dotIdx = 0;
            m_isMinus = false;

            if (!RawNumStrConverter.GetNumData(num, out bool isMinus, out exp, out string szDigit, format))
            {
                return;
            }

            // Digits are taken untrimmed, and the exponent goes back to the caller unchanged.
            ToLstDigitSimple(szDigit);
            m_isMinus = isMinus;
        }

        /// <summary>
        /// Take into account fix.
        /// </summary>
        public void TranslateFix(double num, string format)
        {
            m_lstDigit.Clear();
            m_dotIdx = 0;
            m_isMinus = false;

            var szNum = RawNumStrConverter.ToStringNoCulture(num, format);

            // The sign is read from the text because this path does not use GetNumData.
            if (szNum.Length > 0 && szNum[0] == '-')
            {
                m_isMinus = true;
            }

            ToLstDigitSimple(szNum);
        }

        public bool TranslateEng(double num, out E_CONV_PREFX engSymbol)
        {
            engSymbol = E_CONV_PREFX.TOTAL;
            m_lstDigit.Clear();
            m_dotIdx = 0;
            m_isMinus = false;

            if (!RawNumStrConverter.GetNumData(num, out bool isMinus, out int exp, out string szDigit, "E9"))
            {
                // Failed to gain data.
                return false;
            }

            // Without a prefix for this exponent the list stays empty.
            if (!COMMON_CONST.GetEngi(exp, out engSymbol))
            {
                // No engineering notation for 'exp' exists.
                return false;
            }

            // Success.
            ToLstDigitTrim(szDigit);
            m_isMinus = isMinus;

            // The C# remainder keeps the exponent's sign, so -4 % 3 is -1 and becomes 2; engExp
            // ends in 0 to 2.
            int engExp = exp % 3;
            if (exp < 0 && engExp < 0)
            {
                // Handle remainder when the given number is negative.
                engExp += 3;
            }

            // Pads low-end zeros so engExp plus one integer digits exist; 12 with exponent 5 gives
            // engExp 2, digits 0, 2, 1 and dot index 0, read 120, leaving 10^3 to the prefix.
            var numZero = engExp - (m_lstDigit.Count - 1);

            for (int i = 0; i < numZero; i++)
            {
                m_lstDigit.Insert(0, 0);
            }

            m_dotIdx = m_lstDigit.Count - 1 - engExp;

            return true;
        }
    }
}
