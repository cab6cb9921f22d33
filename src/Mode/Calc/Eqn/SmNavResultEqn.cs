/*
 * Result-navigation state for CalcEqn that adds one key: Shift with = runs the injected
 * real/imaginary display toggle and refreshes the shown input, while every other key goes to the
 * base navigation. Keys the base leaves unhandled only raise the empty-button notice, and leaving
 * the state sends an ON press to the default input receiver.
 */
using System;
using Calculator.Mode.Calc.Comp;
using Calculator.Mode.Calc.Complx;

namespace Calculator.Mode.Calc.Eqn 
{
    internal class SmNavResultEqn : SmNavResult
    {
        private Action m_actToggleDisplayRealVsImaginary;

        #region INIT
        public SmNavResultEqn(CalcBase mode, Action actToggleDisplayRealVsImaginary, PromptMulti multiRecall) : base(mode, multiRecall) 
        {
            m_actToggleDisplayRealVsImaginary = actToggleDisplayRealVsImaginary;
        }
        #endregion

        #region METHODS

        protected override void PostExitAction() 
        {
            m_defaultInputReceiver.Click(E_BTN_HARD.IMG_G1_ON);
        }

        public override void Click(E_BTN_HARD btn)
        {
            if (m_dataManager.AltInput == E_ALT_INPUT.SHIFT && btn == E_BTN_HARD.BTN_G0_OP_EQUAL) 
            {
                m_actToggleDisplayRealVsImaginary();
                UpdateInputOnDisplay();
            }
            else 
            {
                base.Click(btn);
            }
        }

        protected override void ClickDefaultCase(E_BTN_HARD btn)
        {
            m_mode.NotifyEmptyBtn();
        }

        #endregion METHODS
    }
}
