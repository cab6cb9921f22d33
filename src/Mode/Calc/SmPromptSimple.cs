/*
 * Prompt variant with navigation off. On the final prompt, '=' solves, stores the value, leaves
 * the prompt and runs a caller-supplied final solve with the history flag. On earlier prompts, '='
 * falls through to SmPrompt's handling.
 */
using System;

namespace Calculator.Mode.Calc
{
    internal class SmPromptSimple : SmPrompt
    {
        #region Data
        private PromptCollection m_promptMultiRaw;
        private Func<bool, bool> m_finalSolve;
        private bool m_isStoreHistory;
        #endregion

        #region Property, Constructor
        public void SetFuncFinalSolve(Func<bool, bool> value)
        {
            m_finalSolve = value;
        }
        public void SetIsStoreHistory(bool value)
        {
            m_isStoreHistory = value;
        }
        public SmPromptSimple(CalcBase mode, PromptCollection promptMulti) : base(mode, promptMulti)
        {
            m_promptMultiRaw = promptMulti;
        }
        #endregion

        #region SmToPrompt
        protected override bool CheckSolve(E_BTN_HARD btn)
        {
            if (btn == E_BTN_HARD.BTN_G0_OP_EQUAL && m_promptMultiRaw.IsFinalPrompt())
            {
                // whether prompt is available
                if (m_mode.Solver.Solve(/*isEqual*/false))
                {
                    m_promptMulti.EditPromptValue(m_dataManager.NumResult);

                    ExitPromptCommon();
                    // m_finalSolve must be set before the final '=' is pressed. A false result
                    // hands the error to the parent receiver, if that parent can handle it.
                    if (!m_finalSolve(m_isStoreHistory))
                    {
                        HandleErrorIfNeeded();
                    }
                }
                // Returns true even when Solve fails, so the base '=' handling never runs on the
                // final prompt.
                return true;
            }
            return false;
        }
        #endregion

        #region override
        protected override bool IsAllowNav
        {
            get { return false; }
        }
        #endregion
    }
}
