/*
 * Prompt variant that allows navigation and solves only on Shift+CALC. Pressing '=' on the final
 * prompt shows a popup hint and then still takes the normal '=' handling. When the formula shows a
 * prompt symbol, Shift+CALC exits, runs the supplied solve and, on success, enters recall mode for
 * the variable that matches the current prompt index.
 */
using System;
using System.Collections.Generic;

namespace Calculator.Mode.Calc
{
    internal class SmPrompt_Newt : SmPrompt
    {
        #region Data
        Func<bool> m_finalSolve;
        IReadOnlyList<E_STORABLE_VAR> m_lstVarForSolve;
        PromptCollection m_promptMultiRaw;
        #endregion

        #region Property, Constructor
        public SmPrompt_Newt(CalcBase mode, PromptCollection promptMulti,
            IReadOnlyList<E_STORABLE_VAR> lstVarForSolve) : base(mode, promptMulti)
        {
            m_promptMultiRaw = promptMulti;
            m_lstVarForSolve = lstVarForSolve;
        }
        protected override bool IsAllowNav
        {
            get { return true; }
        }
        public void SetFinalSolve(Func<bool> finalSolve)
        {
            m_finalSolve = finalSolve;
        }
        #endregion

        #region SmToPrompt
        protected override bool CheckSolve(E_BTN_HARD btn)
        {
            if (btn == E_BTN_HARD.BTN_G0_OP_EQUAL && m_promptMultiRaw.IsFinalPrompt())
            {
                TallenixMaster.TallenixUI.TriggerPopupMsg("Note: Press Shift+'CALC' to solve.");
                return false;
            }
            // Shift Calc
            if (btn == E_BTN_HARD.BTN_G1_CALC && m_dataManager.AltInput == E_ALT_INPUT.SHIFT)
            {
                if (m_dataManager.IsFormulaShowPromptSymbol())
                {
                    ExitPromptCommon();
                    if (m_finalSolve())
                    {
                        // IdxPrompt is read after ExitPromptCommon, and m_lstVarForSolve needs an
                        // entry at that index.
                        m_dataManager.EnterRecallModeForVar(m_lstVarForSolve[m_promptMultiRaw.IdxPrompt]);
                    }
                    else
                    {
                        HandleErrorIfNeeded();
                    }
                }
                else
                {
                    // Shift+CALC without a prompt symbol only clears shift and repaints the ALT
                    // indicator; returning true skips the base CALC refresh.
                    m_dataManager.ResetAltInput();
                    DispManager.MarkUpdateDisplay_Item(E_UPDATE_DISPLAY_ELEMENT.ALT);
                }
                return true;
            }
            return false;   // normal other btn
        }
        #endregion
    }
}
