/*
 * Lays out a fraction in a ten-slot digit array from index 0: denominator, a FRACTION marker,
 * numerator and, for a mixed fraction, another marker and the third output of
 * Fraction.ConvertToMixFraction. Each part's digits come from NumToDigitTranslator, and a negative
 * part gets a MINUS marker right after its digits, or the IsShowExtraMinus flag when no slot is
 * left. Translate returns false as soon as a part does not fit.
 */
using C = System.Convert;
using INT = System.Int32;
using System;
using System.Collections.Generic;

namespace Calculator
{
    internal class FractionResultTranslator
    {
        private NumToDigitTranslator m_numResTranslator = new NumToDigitTranslator();

        private E_DIGIT_ITEM[] m_arrDigitRes = new E_DIGIT_ITEM[10];
        private INT m_digitCountRes;
        private bool m_isShowExtraMinus;

        public E_DIGIT_ITEM[] ArrDigitRes => m_arrDigitRes;
        public INT DigitCountRes => m_digitCountRes;
        public bool IsShowExtraMinus => m_isShowExtraMinus;

        public bool Translate(Fraction item, bool isMixFraction)
        {
            INT i = 0;
            m_digitCountRes = 0;
            m_isShowExtraMinus = false;

            // Falls back to plain numerator and denominator when mixed form is off or the
            // conversion fails.
            if (isMixFraction && Fraction.ConvertToMixFraction(item, out long f, out long n, out long d))
            {
                return (PushFraction(d, ref i)
                    && PushFraction(n, ref i)
                    && PushFraction(f, ref i));
            }
            else
            {
                return (PushFraction(item.Denominator, ref i)
                    && PushFraction(item.Numerator, ref i));
            }
        }

        private bool PushFraction(double value, ref INT i)
        {
            // A separator goes before every part but the first; none fits once all ten slots are
            // used.
            if (i > 0)
            {
                if (i < 10)
                {
                    m_arrDigitRes[i] = E_DIGIT_ITEM.FRACTION;
                    i++;
                    m_digitCountRes++;
                }
                else
                {
                    return false;
                }
            }

            m_numResTranslator.Translate(value);
            IReadOnlyList<INT> lstDigit = m_numResTranslator.LstDigit;
            m_digitCountRes += lstDigit.Count;
            // The count is raised before the check, so an oversized part fails without writing
            // digits.
            if (m_digitCountRes <= 10)
            {
                INT lstIdx = 0;
                while (i < m_digitCountRes)
                {
                    m_arrDigitRes[i] = COMMON_CONST.ArrDigitItem[lstDigit[lstIdx]];
                    i++;
                    lstIdx++;
                }

                // Uses the sign of this part alone, so each part carries its own minus.
                if (m_numResTranslator.IsMinus)
                {
                    if (i < 10)
                    {
                        m_arrDigitRes[i] = E_DIGIT_ITEM.MINUS;
                        i++;
                        m_digitCountRes++;
                    }
                    else
                    {
                        m_isShowExtraMinus = true;
                    }
                }

                return true;
            }

            return false;
        }
    }
}
