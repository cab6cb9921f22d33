/*
 * Routes key presses while the CalcEqnUx grid is being filled. Pressing = on the bottom-right cell
 * evaluates the entry, stores it and calls FinalSolve, while = elsewhere stores the value and
 * moves forward. The four arrows move between cells when the data manager allows it; otherwise
 * left and right are passed on for editing inside the entry. AC and ON clear the equation, and
 * every other key goes to a nested basic receiver built on a CalcBase_DispManager, whose display
 * manager this class exposes. Each move ends in PostNavigatePrompt, which marks the display for
 * redraw and reprints the grid preview.
 */
using Calculator.Mode.Calc.Comp;
using Calculator.Mode.Calc.Complx;

namespace Calculator.Mode.Calc.Eqn 
{
    internal class CalcEqnUx_InputReceiver : IInputReceiver
    {
        #region FIELDS
        private CalcBasic_InputReceiver m_defaultInputReceiver;
        private CalcBase_DataManager m_dataManager;
        private IDispManager m_dispManager;
        private CalcEqnUx m_mode;
        private PromptArr2D m_lstPrompt;
        #endregion FIELDS

        public CalcEqnUx_InputReceiver (CalcEqnUx mode) 
        {
            m_mode = mode;
            m_dataManager = mode.DataManager_;
            m_lstPrompt = m_dataManager.ObjPrompt.DataArr2D;
            m_defaultInputReceiver = new CalcBasic_InputReceiver(mode);
            m_dispManager = m_defaultInputReceiver.DispManager;
        }

        #region PROPERTIES
        public IDispManager DispManager { get { return m_dispManager; } }
        #endregion PROPERTIES

        #region METHODS
        #region INPUT RECEIVER

        private bool IsFinalPrompt() 
        {
            var arr = m_lstPrompt.ArrValueRaw;
            // True only on the last column of the last row, the right-hand side of the final
            // equation.
            return m_lstPrompt.IdxRow == arr.GetLength(0) - 1
                && m_lstPrompt.IdxCol == arr.GetLength(1) - 1;
        }

        private bool CheckSolve(E_BTN_HARD btn)
        {
            // Returns true whenever = hits the last cell, even if evaluating the entry fails, so
            // the same press never also falls into the go-forward case below.
            if (btn == E_BTN_HARD.BTN_G0_OP_EQUAL && IsFinalPrompt())
            {
                if (m_mode.Solver.Solve(false)) 
                {
                    m_lstPrompt.EditPromptValue(m_dataManager.NumResult);
                    m_mode.FinalSolve();
                }
                return true;
            }
            return false;
        }

        private void PostNavigatePrompt() 
        {
            m_dispManager.MarkUpdateDisplay_All();
            m_mode.ReportPrintNavigate_Eqn();
        }

        /// <summary>
        /// Gives this receiver the common hard-button handling bound to its own
        /// CalcBase_DispManager.
        /// </summary>
        private class CalcBasic_InputReceiver : CalcBase_InputReceiver
        {
            public CalcBasic_InputReceiver(CalcBase mode) : base(mode) 
            {
                var dispManager = new CalcBase_DispManager(mode);
                InitCommonBtnHard(dispManager);
            }
        }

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
                case E_BTN_HARD.DPAD_BTN_LEFT:
                case E_BTN_HARD.DPAD_BTN_RIGHT:
                    // With navigation locked, up and down do nothing and left/right go to the
                    // basic receiver; with IsNavUpDownAllow true but IsAllowNavPrompt false, every
                    // arrow is ignored.
                    if (m_dataManager.IsAllowNavPrompt && m_dataManager.IsNavUpDownAllow()) 
                    {
                        m_lstPrompt.NavigatePrompt(COMMON_CONST.GetDir(btn));
                        PostNavigatePrompt();
                    }
                    else if (!m_dataManager.IsNavUpDownAllow())
                    {
                        if (btn == E_BTN_HARD.DPAD_BTN_LEFT || btn == E_BTN_HARD.DPAD_BTN_RIGHT)
                        {
                            m_defaultInputReceiver.Click(btn);
                        }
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
                        // If there is no cell to advance to, the prompt is refreshed in place
                        // instead.
                        if (!m_lstPrompt.NavigatePromptForward())
                        {
                            m_dataManager.RefreshPrompt();
                        }
                        PostNavigatePrompt();
                    }
                    break;

                case E_BTN_HARD.IMG_G1_ON:
                case E_BTN_HARD.BTN_G0A_AC:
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
