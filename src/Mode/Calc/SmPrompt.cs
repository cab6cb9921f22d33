/*
 * Abstract sub-mode for entering values at prompts. EnterThisMode closes any prompt that is
 * already open, records the receiver it came from unless that is the default one, makes itself the
 * mode's receiver, sets the data manager's prompt flags, backs up the formula and shows the
 * current prompt value. Click first offers the key to the subclass through CheckSolve, then
 * handles D-pad, CALC, '=', ON and AC itself and forwards every other key to the default receiver.
 * ExitPromptCommon is the shared way out: a normal exit restores the saved formula and returns to
 * the parent, and a complete exit passes null.
 */
using System;
using System.Linq;

namespace Calculator.Mode.Calc
{
    internal abstract class SmPrompt : IInputReceiver
    {
        #region Data
        protected CalcBase m_mode;
        private IDispManager m_dispManager;
        protected CalcBase_DataManager m_dataManager;
        protected PromptMulti m_promptMulti;
        private Action m_actEventNewResultNavigated;
        private Action m_actEventEnterMode;
        private Action m_actEventExitMode;
        private IInputReceiver m_defaultInputReceiver;
        /// <summary>
        /// Null when the prompt was entered straight from the default receiver; otherwise the
        /// receiver that was current at entry, used on exit and for error handling.
        /// </summary>
        private IInputReceiver m_parentInputReceiver;
        /// <summary>
        /// Formula snapshot taken at entry; a normal exit puts it back, a complete exit does not.
        /// </summary>
        private InputKey[] m_orgFormula;
        #endregion

        #region Abstract
        /// <summary>
        /// Copied into the data manager's IsAllowNavPrompt at entry, where it gates D-pad
        /// navigation between prompts.
        /// </summary>
        protected abstract bool IsAllowNav { get; }
        /// <summary>
        /// Check if need to solve prompt. Return false if std nav btns.
        /// </summary>
        /// <param name="btn"></param>
        protected abstract bool CheckSolve(E_BTN_HARD btn);
        #endregion

        #region Property, Constructor
        public IDispManager DispManager
        {
            get { return m_dispManager; }
        }
        public SmPrompt(CalcBase mode, PromptMulti promptMulti)
        {
            // param
            m_mode = mode;
            m_defaultInputReceiver = mode.DefaultInputReceiver;
            m_dataManager = m_mode.DataManager_;
            m_promptMulti = promptMulti;

            // init
            m_dispManager = m_defaultInputReceiver.DispManager;
        }
        public void SetEventNewResultNavigated(Action actEventNewResultNavigated)
        {
            m_actEventNewResultNavigated = actEventNewResultNavigated;
        }
        public void SetEventEnterExit(Action actEnter, Action actExit)
        {
            m_actEventEnterMode = actEnter;
            m_actEventExitMode = actExit;
        }
        #endregion


        #region Privates
        protected void PostNavigatePrompt()
        {
            m_dispManager.MarkUpdateDisplay_All();
            m_actEventNewResultNavigated?.Invoke();
        }
        protected void UpdateInputOnDisplay()
        {
            m_dataManager.ResetAltInput();
            m_dispManager.MarkUpdateDisplay_All();
        }
        #endregion


        #region Common for both Simple & Mulit
        /// <summary>
        /// The exit callback fires first, while IsPromptMode is still true. Prompt state and alt
        /// input are cleared before the receiver switch, and SetToMode runs last in both branches.
        /// </summary>
        protected void ExitPromptCommon(bool isCompleteExit= false)
        {
            m_actEventExitMode?.Invoke();
            m_dataManager.IsPromptMode = false;
            m_dataManager.ResetAltInput();

            if (isCompleteExit)
            {
                m_mode.ComeBackToThisMode(null);
            }
            else
            {
                // Only a normal exit (AC, or a subclass solve) restores the formula and returns to
                // the parent; the ON path skips both.
                m_dataManager.RestoreFormula(m_orgFormula);
                m_mode.ComeBackToThisMode(m_parentInputReceiver);
            }
            m_mode.SetToMode();
        }

        /// <summary>
        /// Has an effect only when the parent also implements IInpRecMidParent; for a prompt
        /// entered from the default receiver the parent is null and nothing happens.
        /// </summary>
        protected void HandleErrorIfNeeded()
        {
            // if this is a prompt enter from another prompt, let the parent input receiver handle the error
            if (m_parentInputReceiver != null)
            {
                var midParentForHandleError = m_parentInputReceiver as IInpRecMidParent;
                midParentForHandleError?.HandleError();
            }
        }
        #endregion


        #region Implementation of IInputReceiver
        public void EnterThisMode()
        {
            // if this is a prompt enter from another prompt
            SmPrompt pMayBePrompt = m_mode.InputReceiver as SmPrompt;
            // Opening a prompt from inside another closes that one first, restoring its formula
            // and sending it back to its own parent, so the parent recorded below is read only
            // after that exit has run.
            if (pMayBePrompt != null)
            {
                pMayBePrompt.ExitPromptCommon();
            }

            m_actEventEnterMode?.Invoke();
            m_parentInputReceiver = m_mode.InputReceiver;

            // if this is not a prompt entered from another prompt, put null. (Handle error usually from last prompt)
            if (m_parentInputReceiver == m_defaultInputReceiver)
            {
                m_parentInputReceiver = null;
            }

            m_mode.EnterSubMode(this);
            m_dataManager.IsPromptMode = true;

            m_dataManager.IsAllowNavPrompt = IsAllowNav;
            // The backup is taken before the prompt value is applied, so a later restore returns
            // the formula as it was before this prompt changed it.
            m_orgFormula = m_dataManager.BackupFormula();

            m_promptMulti.ApplyPromptValueToResult();
            PostNavigatePrompt();
        }
        public void Click(E_BTN_HARD btn)
        {
            // check overridable prompt
            if (CheckSolve(btn)) return;

            switch (btn)
            {
                case E_BTN_HARD.DPAD_BTN_UP:
                case E_BTN_HARD.DPAD_BTN_DOWN:
                case E_BTN_HARD.DPAD_BTN_LEFT:
                case E_BTN_HARD.DPAD_BTN_RIGHT:
                    // specific case
                    if (m_dataManager.IsAllowNavPrompt && m_dataManager.IsNavUpDownAllow())
                    {
                        m_promptMulti.NavigatePrompt(COMMON_CONST.GetDir(btn));
                        PostNavigatePrompt();
                    }
                    else if (!m_dataManager.IsNavUpDownAllow() &&
                             (btn == E_BTN_HARD.DPAD_BTN_LEFT || btn == E_BTN_HARD.DPAD_BTN_RIGHT))
                    {
                        m_defaultInputReceiver.Click(btn);
                    }
                    break;
                case E_BTN_HARD.BTN_G1_CALC:
                    m_dataManager.RefreshPrompt();
                    UpdateInputOnDisplay();
                    break;
                case E_BTN_HARD.BTN_G0_OP_EQUAL:
                    // whether prompt is available
                    if (m_mode.Solver.Solve(/*isEqual*/false))
                    {
                        m_promptMulti.EditPromptValue(m_dataManager.NumResult);
                        if (!m_promptMulti.NavigatePromptForward())
                            m_dataManager.RefreshPrompt();

                        PostNavigatePrompt();
                    }
                    break;
                case E_BTN_HARD.IMG_G1_ON:
                    // Complete exit first, so the default receiver handles ON with prompt state
                    // already cleared.
                    ExitPromptCommon(true);
                    m_defaultInputReceiver.Click(btn);
                    break;
                case E_BTN_HARD.BTN_G0A_AC:
                    // Normal exit, then edit mode is entered on the restored formula.
                    ExitPromptCommon();
                    m_dataManager.EnterEditMode();
                    break;
                default:    // standard behavior
                    m_defaultInputReceiver.Click(btn);
                    break;
            }
        }
        #endregion
    }
}
