/*
 * Result-navigation state for the unknowns mode, walking the root vector held in a PromptArr1D.
 * Pressing = on the last root leaves the state, other keys go to the base navigation and unhandled
 * ones raise the empty-button notice. Leaving sends an ON press to the default input receiver.
 */
using Calculator.Mode.Calc.Comp;

namespace Calculator.Mode.Calc.Eqn 
{
    internal class SmNavResultEqnUx : SmNavResult
    {
        private PromptArr1D m_lstPrompt;
        public SmNavResultEqnUx(CalcBase mode, PromptArr1D multiRecall) : base(mode, multiRecall) 
        {
            m_lstPrompt = multiRecall;
        }

        protected override void PostExitAction() 
        {
            m_defaultInputReceiver.Click(E_BTN_HARD.IMG_G1_ON);
        }

        private bool IsFinalPrompt() 
        {
            var arr = m_lstPrompt.ArrValueRaw;
            return m_lstPrompt.Idx == arr.Length - 1;
        }
        
        public override void Click(E_BTN_HARD btn)
        {
            if (btn == E_BTN_HARD.BTN_G0_OP_EQUAL && IsFinalPrompt()) 
            {
                ExecuteExit();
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
    }
}
