/*
 * Shows a formula split into statements one at a time and solves each in turn. The caller fills
 * the list returned by ClearStatements, then calls EnterThisMode, which backs up the whole
 * formula, keeps the solve callback and loads the current statement into the data manager. The =
 * key moves to the next statement, wrapping to the first, and solves it, while CALC solves the
 * current one again. AC, ON and some arrow keys leave, restoring the formula. IsShowDispIcon is
 * set while statements remain after the current one.
 */
using System;

namespace Calculator.Mode.Calc
{
    class SmDisplay : IInpRecMidParent,
        IInputReceiver
    {
        CalcBase m_mode;
        IDispManager m_dispManager;
        CalcBase_DataManager m_dataManager;
        IInputReceiver m_defaultInputReceiver;

        public IDispManager DispManager { get { return m_dispManager; } }

        System.Collections.Generic.List<InputKey[]> m_lstMultiStatement;
        /// <summary>
        /// Requires at least one statement, since it indexes the list directly.
        /// </summary>
        public InputKey[] MultiStatement { get { return m_lstMultiStatement[m_idxStatement]; } }
        InputKey[] m_orgFormula;
        public InputKey[] OrgFormula { get { return m_orgFormula; } }

        int m_idxStatement;
        public SmDisplay(CalcBase mode)
        {
            m_lstMultiStatement = new System.Collections.Generic.List<InputKey[]>();

            m_mode = mode;
            m_defaultInputReceiver = mode.DefaultInputReceiver;
            m_dataManager = m_mode.DataManager_;
            m_dispManager = m_defaultInputReceiver.DispManager;
        }


        /// <summary>
        /// Returns the live list so the caller can add statements; the index restarts at the first
        /// one.
        /// </summary>
        public System.Collections.Generic.List<InputKey[]> ClearStatements()
        {
            m_idxStatement = 0;
            m_lstMultiStatement.Clear();
            return m_lstMultiStatement;
        }

        public bool IsStatementMulti()
        {
            return m_lstMultiStatement.Count > 1;
        }

        Func<bool, bool> m_solveAction;

        // IInpRecMidParent

        public void EnterThisMode(Func<bool, bool> solveAction)
        {
            m_orgFormula = m_dataManager.BackupFormula();

            m_solveAction = solveAction;
            CheckShowDispIcon();
            m_mode.EnterSubMode(this);
            m_dataManager.RestoreFormula(MultiStatement);
        }
        /// <summary>
        /// With 3 statements the icon shows at indices 0 and 1 and clears at 2.
        /// </summary>
        public void CheckShowDispIcon()
        {
            m_dataManager.IsShowDispIcon = m_idxStatement < (m_lstMultiStatement.Count - 1);
        }
        private void NavigateNextStatement()
        {
            ++m_idxStatement;
            if (m_idxStatement >= m_lstMultiStatement.Count)
            {
                m_idxStatement = 0;
            }

            m_dataManager.RestoreFormula(MultiStatement);
            CheckShowDispIcon();
        }

        /// <summary>
        /// Start of the current statement within the original formula: each earlier statement's
        /// length plus one separator. With lengths 3 and 4 and index 2, the offset is 3+1+4+1 = 9.
        /// </summary>
        public int GetOffsetCursorToOrgFormula()
        {
            int iOffset = 0;
            for(int i = 0; i < m_idxStatement; ++i)
            {
                iOffset += m_lstMultiStatement[i].Length + 1; // 1 => extra for ":"
            }
            return iOffset;
        }

        private void CleanStuffToPrepareForExit()
        {
            m_dataManager.IsShowDispIcon = false;
            m_mode.ComeBackToThisMode(null);
            m_dataManager.ResetAltInput();
        }

        private void UpdateAfterSolve(bool isSolveSuccess)
        {
            if (isSolveSuccess)
            {
                m_dispManager.MarkUpdateDisplay_All();
            }
            else
            {
                HandleError();
            }
        }
        /// <summary>
        /// The default receiver handles the key first, then the sub-mode is left and the main mode
        /// set.
        /// </summary>
        private void ExitDispMode(E_BTN_HARD btn)
        {
            m_defaultInputReceiver.Click(btn);
            CleanStuffToPrepareForExit();
            m_mode.SetToMode();
        }

        private void ExitDispMode_RestoreFormula()
        {
            HandleError();
            m_dataManager.EnterEditMode(false);
            m_mode.SetToMode();
        }
        /// <summary>
        /// True while the data manager is not showing a result.
        /// </summary>
        private bool IsInTempSolveMode { get { return !m_dataManager.IsResultMode; } }

        public void Click(E_BTN_HARD btn)
        {
            switch (btn)
            {
                case E_BTN_HARD.DPAD_BTN_LEFT:
                case E_BTN_HARD.DPAD_BTN_RIGHT:
                    // Outside result mode, left and right go to the default receiver. In result
                    // mode they leave only when the icon is off, restoring the formula first.
                    if (IsInTempSolveMode)
                    {
                        m_defaultInputReceiver.Click(btn);
                    }
                    else if (!m_dataManager.IsShowDispIcon)
                    {
                        m_dataManager.RestoreFormula(this);
                        ExitDispMode(btn);
                    }
                    break;
                case E_BTN_HARD.DPAD_BTN_UP:
                    if (IsInTempSolveMode)
                    {
                        ExitDispMode_RestoreFormula();
                    }
                    else if (!m_dataManager.IsShowDispIcon)
                    {
                        ExitDispMode(btn);
                    }
                    break;
                case E_BTN_HARD.BTN_G1_CALC:
                    m_dataManager.RestoreFormula(MultiStatement);
                    // Replaces the shown formula with the stored current statement before solving,
                    // with history storing on.
                    UpdateAfterSolve(m_solveAction(true));
                    break;
                case E_BTN_HARD.BTN_G0_OP_EQUAL:
                    // Outside result mode, = solves the shown input without storing history and
                    // stays on the same statement.
                    if (IsInTempSolveMode)
                    {
                        if (m_solveAction(false))
                        {
                            m_dispManager.MarkUpdateDisplay_All();
                        }
                    }
                    else
                    {
                        NavigateNextStatement();
                        UpdateAfterSolve(m_solveAction(true));
                    }
                    break;
                case E_BTN_HARD.IMG_G1_ON:
                    ExitDispMode(btn);
                    break;
                case E_BTN_HARD.BTN_G0A_AC:
                    ExitDispMode_RestoreFormula();
                    break;
                case E_BTN_HARD.DPAD_BTN_DOWN:
                    break;
                case E_BTN_HARD.IMG_G1_SHIFT:
                case E_BTN_HARD.IMG_G1_ALPHA:
                case E_BTN_HARD.IMG_G1_MODE:
                // Other keys go to the default receiver, and forcing the icon on keeps left, right
                // and up from exiting in result mode afterward.
                default:
                    m_defaultInputReceiver.Click(btn);
                    m_dataManager.IsShowDispIcon = true;
                    break;
            }
        }

        /// <summary>
        /// Used after a failed solve and on exit: restores the formula through the overload that
        /// takes this display, then leaves the sub-mode.
        /// </summary>
        public void HandleError()
        {
            m_dataManager.RestoreFormula(this);
            CleanStuffToPrepareForExit();
        }
    }

}
