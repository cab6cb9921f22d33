/*
 * Lays out a degree value in a ten-slot digit array filled from index 0, using the Second, Minute
 * and Hour parts of DegreeFull in that order with a DEGREE marker between parts and a MINUS marker
 * last for a negative value. Each part's digits come from NumToDigitTranslator, mapped through
 * COMMON_CONST.ArrDigitItem, and Translate resets the count, the extra-minus flag and the dot
 * index before filling.
 */
using C = System.Convert;
using INT = System.Int32;
using System;
using System.Collections.Generic;

namespace Calculator
{
    internal class DegreeResultTranslator
    {
        private NumToDigitTranslator m_numResTranslator = new NumToDigitTranslator();

        /// <summary>
        /// Slots are reused across calls; only the first DigitCountRes items are valid.
        /// </summary>
        private E_DIGIT_ITEM[] m_arrDigitRes = new E_DIGIT_ITEM[10];
        private INT m_digitCountRes;
        private bool m_isShowExtraMinus;
        private INT m_dotIdx;

        public E_DIGIT_ITEM[] ArrDigitRes => m_arrDigitRes;
        public INT DigitCountRes => m_digitCountRes;
        public bool IsShowExtraMinus => m_isShowExtraMinus;
        public INT DotIdx => m_dotIdx;

        public bool Translate(double item)
        {
            INT i = 0;
            m_digitCountRes = 0;
            m_isShowExtraMinus = false;
            m_dotIdx = 0;

            if (!DegreeFull.Create(item, out DegreeFull degree))
            {
                return false;
            }

            // The && chain stops at the first part that does not fit, and the minus is added only
            // when all three fit; e.g. parts of 2, 2 and 1 digits use slots 0–1, 3–4 and 6 with
            // markers at 2 and 5, so the minus lands in slot 7.
            if (PushDegree(degree.Second, true, ref i)
                && PushDegree(degree.Minute, false, ref i)
                && PushDegree(degree.Hour, false, ref i))
            {
                PushMinus(degree.IsMinus, ref i);
                return true;
            }

            return false;
        }

        private bool PushDegree(double value, bool isSetDotIdx, ref INT i)
        {
            if (i > 0)
            {
                if (i < 10)
                {
                    m_arrDigitRes[i] = E_DIGIT_ITEM.DEGREE;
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

                // Only the Second part starts at slot 0, so its dot index lines up with the shared
                // array.
                if (isSetDotIdx)
                {
                    m_dotIdx = m_numResTranslator.DotIdx;
                }

                return true;
            }

            return false;
        }

        private void PushMinus(bool isMinus, ref INT i)
        {
            if (isMinus)
            {
                if (i < 10)
                {
                    m_arrDigitRes[i] = E_DIGIT_ITEM.MINUS;
                    i++;
                    m_digitCountRes++;
                }
                else
                {
                    // Translate still returns true; the missing minus is reported through this
                    // flag.
                    m_isShowExtraMinus = true;
                }
            }
        }
    }
}
