/*
 * Routes key presses for the CalcEqn mode, whose prompts form a flat list rather than a grid.
 * Pressing = on the final prompt evaluates and stores the entry, runs FinalSolve and then enters
 * result navigation explicitly, while = elsewhere stores and advances. Up and down move through
 * the list; left and right fall to the default case and reach the basic receiver. That receiver is
 * built with a CalcComplx_DispManager over the mode's DataManager_Eqn, exposed both as
 * IDispManager and with its concrete type.
 */
using Calculator.Mode.Calc.Comp;
using Calculator.Mode.Calc.Complx;

namespace Calculator.Mode.Calc.Eqn 
{
    internal class CalcEqn_InputReceiver : IInputReceiver
    {
        #region FIELDS

        private CalcBasic_InputReceiver m_defaultInputReceiver;
        private CalcBase_DataManager m_dataManager;
        private PromptCollection m_lstPrompt;

        private CalcComplx_DispManager m_dispManager;

        private CalcEqn m_mode;
        #endregion FIELDS

        public CalcEqn_InputReceiver(CalcEqn mode) 
        {
            m_mode = mode;
            m_dataManager = mode.DataManager_;
            m_lstPrompt = m_dataManager.LstPrompt;

            m_defaultInputReceiver = new CalcBasic_InputReceiver(mode);
            m_dispManager = m_defaultInputReceiver.DispManager_;
        }

        #region PROPERTIES
        public IDispManager DispManager { get { return m_dispManager; } }
        public CalcComplx_DispManager DispManager_ { get { return m_dispManager; } }
        #endregion PROPERTIES

        #region METHODS

        private bool CheckSolve(E_BTN_HARD btn)
        {
            if (btn == E_BTN_HARD.BTN_G0_OP_EQUAL && m_lstPrompt.IsFinalPrompt())
            {
                // A failed evaluation still returns true, so = on the final prompt is never
                // treated as go-forward.
                if (m_mode.Solver.Solve(false)) 
                {
                    m_lstPrompt.EditPromptValue(m_dataManager.NumResult);
                    m_mode.FinalSolve();
                    m_mode.EnterSmNavResult();
                }
                return true;
            }
            return false;
        }

        private void PostNavigatePrompt() 
        {
            // Every move ends by marking the whole display for redraw and reprinting the mode's
            // navigation report.
            m_dispManager.MarkUpdateDisplay_All();
            m_mode.ReportPrintNavigate();
        }

        private class CalcBasic_InputReceiver : CalcBase_InputReceiver
        {
            private CalcComplx_DispManager m_dispManagerRaw;

            public CalcBasic_InputReceiver(CalcEqn mode) : base (mode) 
            {
                m_dispManagerRaw = new CalcComplx_DispManager(mode, mode.DataManager_Eqn);
                InitCommonBtnHard(m_dispManagerRaw);
            }

            public CalcComplx_DispManager DispManager_ { get { return m_dispManagerRaw; } }
        }

        #region INPUT RECEIVER
        public void Click(E_BTN_HARD btn)
        {
            if (CheckSolve(btn)) 
            {
                return;
            }

            switch (btn) 
            {
                case E_BTN_HARD.DPAD_BTN_UP:
                case E_BTN_HARD.DPAD_BTN_DOWN:
                    if (m_dataManager.IsAllowNavPrompt && m_dataManager.IsNavUpDownAllow()) 
                    {
                        m_lstPrompt.NavigatePrompt(btn == E_BTN_HARD.DPAD_BTN_DOWN);
                        PostNavigatePrompt();
                    }
                    break;

                case E_BTN_HARD.BTN_G1_CALC:
                    m_dataManager.RefreshPrompt();
                    PostNavigatePrompt();
                   break;

                case E_BTN_HARD.BTN_G0_OP_EQUAL:
                    // go-forward
                    if (m_mode.Solver.Solve(false)) 
                    {
                        m_lstPrompt.EditPromptValue(m_dataManager.NumResult);
                        // When NavigatePromptForward reports no further prompt, the current one is
                        // refreshed instead.
                        if (!m_lstPrompt.NavigatePromptForward())
                        {
                            m_dataManager.RefreshPrompt();
                        }
                        PostNavigatePrompt();
                    }
                    break;

                case E_BTN_HARD.IMG_G1_ON:
                case E_BTN_HARD.BTN_G0A_AC:
                    // ON and AC both clear the equation and reprint the report.
                    m_mode.ClearEqn();
                    PostNavigatePrompt();
                    break;

                default:
                    m_defaultInputReceiver.Click(btn);
                   break;
            }
        }
        #endregion INPUT RECEIVER

        #endregion METHODS
    }
}
