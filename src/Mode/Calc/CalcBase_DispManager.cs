/*
 * Normal-mode display that renders the current result as decimal, fraction or degree form, falling
 * back to decimal whenever the other form cannot be produced. The toggle and
 * engineering-navigation methods redraw the result straight away. They also mark a one-shot skip,
 * so the next flagged redraw leaves that view in place. DisplayState records which form is showing
 * and the engineering exponent, so repeated toggles know what to switch from. DisplayState is a
 * mutable struct held in a field, so its methods change the stored state only because they are
 * called on the field itself; a local copy would lose the change.
 */
namespace Calculator.Mode.Calc
{
    /// <summary>
    /// Display class for normal calc mode.
    /// </summary>
    internal class CalcBase_DispManager : Basic_DispManager
    {
        protected DisplayState m_crtState = new DisplayState();

        public CalcBase_DispManager(CalcBase mode) : base(mode)
        { }

        protected override bool IsSkipThisResultDisplay()
        {
            return m_crtState.IsSkipThisResultDisplay();
        }

        protected override void ShowDisplayForCalcResult()
        {
            // Fraction and degree each fall back to decimal when their renderer returns false, so
            // some form is always written.
            INumericData data = m_dataManager.NumResultDisplay;
            switch (data.Form)
            {
                case E_NUMERIC_FORM.DECIMAL: ShowDecimalResult(data); break;
                case E_NUMERIC_FORM.FRACTION:
                    if (!ShowFractionResult((Fraction)data.FormData, DataLoader.IsDispMixFraction))
                    {
                        ShowDecimalResult(data);
                    }
                    break;
                case E_NUMERIC_FORM.DEGREE:
                    if (!ShowDegreeResult(data.DecimalData))
                    {
                        ShowDecimalResult(data);
                    }
                    break;
            }
        }

        private void ShowDecimalResult(INumericData numValue)
        {
            TranslateAndApplyDecimalResult(numValue);
            m_crtState.Form = E_DISPLAY_FORM.DECIMAL;
        }

        private bool ShowFractionResult(Fraction item, bool isShowMixFraction)
        {
            // Whole numbers such as 4/1 are refused here, so they appear as decimals.
            if (item.Denominator == 1) { return false; }
            if (m_fractionResultTranslator.Translate(item, isShowMixFraction))
            {
                E_DIGIT_ITEM[] arrDigit = m_fractionResultTranslator.ArrDigitRes;
                for (int i = 0, count = m_fractionResultTranslator.DigitCountRes; i < count; i++)
                {
                    m_tallenixUI.DispDigit_Set(i, arrDigit[i]);
                }
                if (m_fractionResultTranslator.IsShowExtraMinus)
                {
                    m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G2_CVNUM_MINUS);
                }
                // The form is recorded only after a successful draw, so a failed fraction attempt
                // leaves the decimal state set by the fallback.
                m_crtState.SetFormFraction(isShowMixFraction);
                return true;
            }
            return false;
        }

        private bool ShowDegreeResult(double item)
        {
            if (m_degreeResultTranslator.Translate(item))
            {
                E_DIGIT_ITEM[] arrDigit = m_degreeResultTranslator.ArrDigitRes;
                for (int i = 0, count = m_degreeResultTranslator.DigitCountRes; i < count; i++)
                {
                    m_tallenixUI.DispDigit_Set(i, arrDigit[i]);
                }
                if (m_degreeResultTranslator.IsShowExtraMinus)
                {
                    m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G2_CVNUM_MINUS);
                }

                // Degree results use a single separator at the translator's dot index, with the
                // inverted dot setting also used for decimal results.
                m_tallenixUI.DispNumComma_Show(m_degreeResultTranslator.DotIdx, !DataLoader.IsDispDot);
                m_crtState.Form = E_DISPLAY_FORM.DEGREE;
                return true;
            }
            return false;
        }

        protected bool IsAllowToggleDisplay()
        {
            return m_dataManager.IsResultMode;
        }

        public void ToggleDisplayMixVsImproperFraction()
        {
            if (!IsAllowToggleDisplay())
            {
                return;
            }
            m_crtState.MarkSkipNextResultDisplay();

            INumericData data = m_dataManager.NumResultDisplay;

            // When the current form is a fraction, the existing mix setting is flipped; otherwise
            // the opposite of the configured setting is shown. For example, with mixed fractions
            // configured and a decimal on screen, an improper fraction appears.
            if (data.Data.IsAllowDisplayFraction(out Fraction fra))
            {
                bool isShowMixFraction;
                if (m_crtState.Form == E_DISPLAY_FORM.FRACTION)
                {
                    isShowMixFraction = !m_crtState.IsMixFraction;
                }
                else
                {
                    isShowMixFraction = !DataLoader.IsDispMixFraction;
                }

                PrepareShowDisplayForCalcResult();
                if (!ShowFractionResult(fra, isShowMixFraction))
                {
                    ShowDecimalResult(data);
                }
            }
        }

        public void ToggleDisplayDecimalVsFraction()
        {
            if (!IsAllowToggleDisplay())
            {
                return;
            }
            m_crtState.MarkSkipNextResultDisplay();

            INumericData data = m_dataManager.NumResultDisplay;

            if (data.Data.IsAllowDisplayFraction(out Fraction fra))
            {
                PrepareShowDisplayForCalcResult();
                // Switches from any non-fraction form, including degree and engineering, to a
                // fraction; from a fraction it always goes back to decimal.
                if (m_crtState.Form != E_DISPLAY_FORM.FRACTION)
                {
                    if (!ShowFractionResult(fra, DataLoader.IsDispMixFraction))
                    {
                        ShowDecimalResult(data);
                    }
                }
                else
                {
                    ShowDecimalResult(data);
                }
            }
        }

        public void ToggleDisplayDecimalVsDegree()
        {
            if (!IsAllowToggleDisplay())
            {
                return;
            }
            m_crtState.MarkSkipNextResultDisplay();

            INumericData data = m_dataManager.NumResultDisplay;

            PrepareShowDisplayForCalcResult();
            if (m_crtState.Form != E_DISPLAY_FORM.DEGREE)
            {
                if (!ShowDegreeResult(data.DecimalData))
                {
                    ShowDecimalResult(data);
                }
            }
            else
            {
                ShowDecimalResult(data);
            }
        }

        public void NavigateEngExp(bool isAddExp)
        {
            if (!IsAllowToggleDisplay()) { return; }

            INumericData numValue = m_dataManager.NumResultDisplay;
            int exp;
            // While engineering navigation is active, each step moves the stored exponent by 3, so
            // 3 becomes 6 or 0. Otherwise the first exponent is derived from the value's own
            // exponent and the step direction.
            if (m_crtState.Form == E_DISPLAY_FORM.DECIMAL_ENG)
            {
                exp = m_crtState.EngExp;
                if (isAddExp)
                {
                    exp += 3;
                }
                else
                {
                    exp -= 3;
                }
            }
            else
            {
                exp = SSMath.GetFirstEngExp(SSMath.GetExp(numValue.DecimalData), isAddExp);
            }
            // The translator may adjust exp through ref, and that adjusted value is stored as
            // EngExp.
            m_resultTranslator.TranslateEngNav(numValue, ref exp);
            m_crtState.MarkSkipNextResultDisplay();
            PrepareShowDisplayForCalcResult();
            if (DataLoader.IsDispEng)
            {
                E_CONV_PREFX engSymbol;
                m_resultTranslator.TranslateEngNav_OverwriteEngSymbol(out engSymbol);
                ApplyEngDecimalResultNumber(engSymbol);
            }
            else
            {
                ApplyDecimalResult();
            }
            // The form is recorded as engineering even when prefix display is off, so the next
            // step continues from EngExp.
            m_crtState.Form = E_DISPLAY_FORM.DECIMAL_ENG;
            m_crtState.EngExp = exp;
        }

        /// <summary>
        /// Inner class to hold current CalcBaseItem display setting.
        /// </summary>
        protected struct DisplayState
        {
            /// <summary>
            /// A new state starts with NONE as its form, since that is the enum's zero value.
            /// </summary>
            E_DISPLAY_FORM m_form;
            bool m_isMixFraction;
            bool m_isSkipNextResultDisplay;
            int m_engExp;

            /// <summary>
            /// Current displaying form.
            /// </summary>
            public E_DISPLAY_FORM Form
            {
                get { return m_form; }
                set { m_form = value; }
            }
            /// <summary>
            /// Current engineer exponent display.
            /// </summary>
            public int EngExp
            {
                get { return m_engExp; }
                set { m_engExp = value; }
            }
            /// <summary>
            /// Whether current fraction result is displayed in mixed fraction form or not.
            /// Valid only if <see cref="Form"/> is <see cref="E_DISPLAY_FORM.FRACTION"/>.
            /// </summary>
            public bool IsMixFraction
            {
                get { return m_isMixFraction; }
            }

            /// <summary>
            /// Change to displaying form as fraction, and set fraction display mode.
            /// </summary>
            /// <param name="isMixFraction"></param>
            public void SetFormFraction(bool isMixFraction)
            {
                m_isMixFraction = isMixFraction;
                m_form = E_DISPLAY_FORM.FRACTION;
            }

            /// <summary>
            /// Mark to skip next result display.
            /// </summary>
            public void MarkSkipNextResultDisplay()
            {
                m_isSkipNextResultDisplay = true;
            }

            /// <summary>
            /// Use to determine whether the current result or formula number display process is to be skipped or not.
            /// </summary>
            /// <returns></returns>
            public bool IsSkipThisResultDisplay()
            {
                // One-shot read: after a mark, the first call returns true and clears it, and the
                // next call returns false.
                bool res = m_isSkipNextResultDisplay;
                m_isSkipNextResultDisplay = false;
                return res;
            }
        }

        protected enum E_DISPLAY_FORM
        {
            NONE,
            DECIMAL,
            DECIMAL_ENG,
            FRACTION,
            DEGREE
        }
    }
}
