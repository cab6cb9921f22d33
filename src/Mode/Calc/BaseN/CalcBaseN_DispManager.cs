/*
 * Draws the calculation result in the selected base. The result is first read as a long; if that
 * fails, every digit cell shows a minus sign. Decimal results go through the shared decimal
 * display. Hex, binary and octal results are converted to lowercase digit strings and drawn
 * right-to-left into ten digit cells, with strings longer than ten characters squeezed to fit. A
 * one-letter base indicator is written into exponent cell 2.
 */
using System;
using System.Collections.Generic;

namespace Calculator.Mode.Calc.BaseN
{
    class CalcBaseN_DispManager : Basic_DispManager
    {
        /// <summary>
        /// Marks the collapsed middle position of a squeezed string when the characters it replaces
        /// are not all the same.
        /// </summary>
        const char OVERFLOW_MIDDLE_PRESENTATION = '_';

        /// <summary>
        /// Scratch buffer reused across calls and cleared at the start of ShowResultOtherBase; it
        /// holds the characters in reading order before they are drawn.
        /// </summary>
        private List<char> m_lstOtherDisp = new List<char>(10);

        public CalcBaseN_DispManager(CalcBaseN mode) : base(mode)
        {

        }

        protected override void ShowExtraIndicatorForResult()
        {
            E_DIGIT_ITEM temp = E_DIGIT_ITEM.EMPTY;

            // A base value outside these four cases leaves temp as EMPTY, so no indicator is
            // written.
            switch (IKey.BaseN)
            {
                case E_BASE_N.DEC:
                    temp = E_DIGIT_ITEM.LTR_D;
                break;
                case E_BASE_N.HEX:
                    temp = E_DIGIT_ITEM.LTR_H;
                break;
                case E_BASE_N.BIN:
                    temp = E_DIGIT_ITEM.LTR_B;
                break;
                case E_BASE_N.OCT:
                    temp = E_DIGIT_ITEM.LTR_O;
                break;
            }

            if (temp != E_DIGIT_ITEM.EMPTY)
            {
                m_tallenixUI.DispDigitExp_Set(2, temp);
            }
        }

        /// <summary>
        /// Returning false means this mode never skips the result display.
        /// </summary>
        protected override bool IsSkipThisResultDisplay()
        {
            return false;
        }

        protected override void ShowDisplayForCalcResult()
        {
            switch (IKey.BaseN)
            {
                case E_BASE_N.DEC:
                    ShowResultFunc(ShowResultAsDec);
                break;
                case E_BASE_N.HEX:
                    ShowResultFunc(ShowResultAsHex);
                break;
                case E_BASE_N.BIN:
                    ShowResultFunc(ShowResultAsBin);
                break;
                case E_BASE_N.OCT:
                    ShowResultFunc(ShowResultAsOct);
                break;
            }
        }

        /// <summary>
        /// If the result cannot be read as a long integer, the base-specific drawer is not called
        /// and the overflow pattern is shown instead.
        /// </summary>
        private void ShowResultFunc(Action<long> actDisp)
        {
            if (SMathBasicBaseN.GetInt(m_dataManager.NumResultDisplay, out long intValue))
            {
                actDisp.Invoke(intValue);
            }
            else
            {
                DisplayOverflowResult();
            }
        }

        private void ShowResultAsDec(long intValue)
        {
            TranslateAndApplyDecimalResult(SMathBasicBaseN.CreateInt(intValue));

            // At 10,000,000,000 or more in magnitude, the value needs at least 11 digits, which is
            // more than the ten cells hold, so the full value also goes to a popup. The double
            // cast keeps Math.Abs from throwing for long.MinValue.
            if (Math.Abs((double)intValue) >= 10_000_000_000)
            {
                m_tallenixUI.TriggerPopupLongReport(RawNumStrConverter.ToString_DisplayInt(intValue));
            }
        }

        private void PopupLongReportResultDisplay(string strData, long intValue, int toBase)
        {
            string strLongReportContent;
            // The hex popup uses the converter's hex formatting, while binary and octal popups
            // show the raw Convert.ToString text.
            if (toBase == 16)
            {
                strLongReportContent = RawNumStrConverter.ToString_DisplayHex(intValue);
            }
            else
            {
                strLongReportContent = strData;
            }

            m_tallenixUI.TriggerPopupLongReport(strLongReportContent);
        }

        private void ShowResultOtherBase(long intValue, int toBase)
        {
            m_lstOtherDisp.Clear();

            // Convert.ToString with base 2, 8 or 16 gives the two's-complement bit pattern for
            // negative longs, so the text never has a minus sign. For example, -1 in hex is
            // sixteen 'f' characters. Letters come out lowercase, which matches the keys of
            // s_dictDigit.
            string data = Convert.ToString(intValue, toBase);

            // A long string is squeezed to exactly ten cells: its first four characters, one
            // character standing for data[4] up to data[middle-1], and its last five characters.
            // Take the binary string 101100001111, which is 12 long. middle is 7, so the cells
            // read 1011, then 0 for the run of zeros at indices 4 to 6, then 01111.
            if (data.Length > 10)
            {
                PopupLongReportResultDisplay(data, intValue, toBase);

                // middle is the index where the last five characters start.
                int middle = data.Length - 5;
                for (int k = 0; k < 4; k++)
                {
                    m_lstOtherDisp.Add(data[k]);
                }

                char chr = data[4];
                bool isSame = true;
                // data[4] is the reference character, and the loop compares indices 5 to middle-1
                // against it. For a length of 11, middle is 6, so only data[5] is checked.
                for (int k = 5; k < middle; k++)
                {
                    if (data[k] != chr)
                    {
                        isSame = false;
                        break;
                    }
                }

                if (isSame)
                {
                    m_lstOtherDisp.Add(chr);
                }
                else
                {
                    m_lstOtherDisp.Add(OVERFLOW_MIDDLE_PRESENTATION);
                }

                // Comma segments 5 and 6 are hidden while a squeezed string is shown.
                m_tallenixUI.DispNumComma_Show(5, false);
                m_tallenixUI.DispNumComma_Show(6, false);

                string lenDisplay = data.Length.ToString();

                // Writes the true string length into the exponent cells, least significant digit
                // first, in at most three cells. A length of 16 puts '6' in cell 0 and '1' in cell
                // 1.
                for (int j = lenDisplay.Length - 1, k = 0; j >= 0 && k < 3; j--, k++)
                {
                    m_tallenixUI.DispDigitExp_Set(k, s_dictDigit[lenDisplay[j]]);
                }

                for (int k = middle; k < data.Length; k++)
                {
                    m_lstOtherDisp.Add(data[k]);
                }
            }
            else
            {
                m_lstOtherDisp.AddRange(data);
            }

            // Cell 0 receives the last character, so the text is right-aligned. Only the last ten
            // buffered characters are drawn, and a character with no mapping leaves its cell
            // unchanged.
            for (int j = m_lstOtherDisp.Count - 1, k = 0; j >= 0 && k < 10; j--, k++)
            {
                if (s_dictDigit.ContainsKey(m_lstOtherDisp[j]))
                {
                    m_tallenixUI.DispDigit_Set(k, s_dictDigit[m_lstOtherDisp[j]]);
                }
            }
        }

        private void ShowResultAsHex(long intValue)
        {
            ShowResultOtherBase(intValue, 16);
        }

        private void ShowResultAsBin(long intValue)
        {
            ShowResultOtherBase(intValue, 2);
        }

        private void ShowResultAsOct(long intValue)
        {
            ShowResultOtherBase(intValue, 8);
        }

        private void DisplayOverflowResult()
        {
            // Ten minus signs mark a result that could not be read as a long.
            for (int k = 0; k < 10; k++)
            {
                m_tallenixUI.DispDigit_Set(k, E_DIGIT_ITEM.MINUS);
            }
        }

        /// <summary>
        /// Keys are lowercase because Convert.ToString emits lowercase hex digits; '_' maps the
        /// squeezed-middle marker.
        /// </summary>
        private static Dictionary<char, E_DIGIT_ITEM> s_dictDigit
                = new Dictionary<char, E_DIGIT_ITEM>()
                {
                    { '0', E_DIGIT_ITEM.NUM_0},
                    { '1', E_DIGIT_ITEM.NUM_1},
                    { '2', E_DIGIT_ITEM.NUM_2},
                    { '3', E_DIGIT_ITEM.NUM_3},
                    { '4', E_DIGIT_ITEM.NUM_4},
                    { '5', E_DIGIT_ITEM.NUM_5},
                    { '6', E_DIGIT_ITEM.NUM_6},
                    { '7', E_DIGIT_ITEM.NUM_7},
                    { '8', E_DIGIT_ITEM.NUM_8},
                    { '9', E_DIGIT_ITEM.NUM_9},
                    { 'a', E_DIGIT_ITEM.LTR_A},
                    { 'b', E_DIGIT_ITEM.LTR_B},
                    { 'c', E_DIGIT_ITEM.LTR_C},
                    { 'd', E_DIGIT_ITEM.LTR_D},
                    { 'e', E_DIGIT_ITEM.LTR_E},
                    { 'f', E_DIGIT_ITEM.LTR_F},
                    { '_', E_DIGIT_ITEM.UNDERSCORE},
                };
    }
}
