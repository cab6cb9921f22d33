/*
 * Sub-mode for browsing results held by a PromptMulti. Entering applies the current prompt value
 * to the result, makes this object the mode's input receiver and repaints the display. D-pad keys
 * step between prompts. '=' steps forward until no prompt follows and then exits; ON and AC exit
 * at once. A fixed set of keys go straight to the default receiver, and any other key is passed
 * there before the sub-mode is left. Optional enter, exit and navigated callbacks fire around
 * these steps.
 */
using System;

namespace Calculator.Mode.Calc
{
    internal class SmNavResult : IInputReceiver
    {
        #region Data
        protected CalcBase m_mode;
        protected IInputReceiver m_defaultInputReceiver;
        protected CalcBase_DataManager m_dataManager;
        private IDispManager m_dispManager;
        protected PromptMulti m_promptMulti;
        private Action m_actEventNewResultNavigated;
        private Action m_actEventEnterMode;
        private Action m_actEventExitMode;
        #endregion

        #region Property, Constructor
        public IDispManager DispManager
        {
            get { return m_dispManager; }
        }
        public SmNavResult(CalcBase mode, PromptMulti promptMulti)
        {
            m_mode = mode;
            // The default receiver is captured once here and serves twice: its display manager
            // becomes this object's, and unhandled keys are forwarded to it.
            m_defaultInputReceiver = mode.DefaultInputReceiver;
            m_dataManager = m_mode.DataManager_;
            m_dispManager = m_defaultInputReceiver.DispManager;
            m_promptMulti = promptMulti;
        }
        #endregion

        #region Public Method
        public void SetEventNewResultNavigated(Action actEventNewResultNavigated)
        {
            m_actEventNewResultNavigated = actEventNewResultNavigated;
        }
        public void SetEventEnterExit(Action actEnter, Action actExit)
        {
            m_actEventEnterMode = actEnter;
            m_actEventExitMode = actExit;
        }
        public void EnterThisMode()
        {
            // With nothing available in PromptMulti, entering does nothing: no callback fires and
            // the mode keeps its current receiver.
            if (m_promptMulti.IsAvailable() == false) return;

            // Order: enter callback, then the PreEnterAction hook, then the receiver switch, and
            // only after that the prompt value is applied and the display marked.
            m_actEventEnterMode?.Invoke();
            PreEnterAction();

            m_mode.EnterSubMode(this);
            m_promptMulti.ApplyPromptValueToResult();
            PostNavigatePrompt();
        }
        #endregion

        #region Action
        /// <summary>
        /// Leaves without PostExitAction or the exit callback; ClickDefaultCase uses only this, so
        /// leaving on an unhandled key neither calls EnterEditMode(false) nor fires the exit event.
        /// </summary>
        private void ExitMode()
        {
            m_mode.ComeBackToThisMode(null);
            m_mode.SetToMode();
        }
        protected void UpdateInputOnDisplay()
        {
            m_dataManager.ResetAltInput();
            m_dispManager.MarkUpdateDisplay_All();
        }
        // pre enter
        protected virtual void PreEnterAction()
        {

        }
        // post exit - can override if there is specific requirement
        protected virtual void PostExitAction()
        {
            m_dataManager.EnterEditMode(false);
            UpdateInputOnDisplay();
        }
        /// <summary>
        /// Full exit: return the mode first, then run the PostExitAction hook, and fire the exit
        /// callback last so listeners see the finished state.
        /// </summary>
        protected void ExecuteExit()
        {
            ExitMode();
            PostExitAction();
            m_actEventExitMode?.Invoke();
        }

        /// <summary>
        /// Shared by entry and every navigation step: it repaints everything and then notifies the
        /// navigated listener.
        /// </summary>
        protected void PostNavigatePrompt()
        {
            m_dispManager.MarkUpdateDisplay_All();
            m_actEventNewResultNavigated?.Invoke();
        }
        protected void NavigatePrompt(E_DIR dir)
        {
            m_promptMulti.NavigatePrompt(dir);
            PostNavigatePrompt();
        }

        /// <summary>
        /// The key is forwarded before the sub-mode is left; subclasses can override this to keep
        /// the sub-mode open for extra keys.
        /// </summary>
        protected virtual void ClickDefaultCase(E_BTN_HARD btn)
        {
            m_defaultInputReceiver.Click(btn);
            ExitMode();
        }
        #endregion

        #region Implementation of IInputReceiver
        public virtual void Click(E_BTN_HARD btn)
        {
            switch (btn)
            {
                // always allowed to nav
                case E_BTN_HARD.DPAD_BTN_UP:
                case E_BTN_HARD.DPAD_BTN_DOWN:
                case E_BTN_HARD.DPAD_BTN_LEFT:
                case E_BTN_HARD.DPAD_BTN_RIGHT:
                    NavigatePrompt(COMMON_CONST.GetDir(btn));
                    break;
                case E_BTN_HARD.BTN_G0_OP_EQUAL:
                    // If NavigatePromptForward returns true, another prompt followed and the view
                    // only refreshes; on false (already at the last one) this is a full exit.
                    if (m_promptMulti.NavigatePromptForward())
                        PostNavigatePrompt();
                    else
                        ExecuteExit();
                    break;
                case E_BTN_HARD.IMG_G1_ON:
                case E_BTN_HARD.BTN_G0A_AC:
                    ExecuteExit();
                    break;
                // Allows.
                case E_BTN_HARD.BTN_INVISIBLE:
                case E_BTN_HARD.IMG_G1_SHIFT:
                case E_BTN_HARD.IMG_G1_MODE:
                case E_BTN_HARD.BTN_G1_FRACTION_ABC:
                case E_BTN_HARD.BTN_G1_DEGREE:
                case E_BTN_HARD.BTN_G1_ENG:
                    m_defaultInputReceiver.Click(btn);
                    break;
                default:
                    ClickDefaultCase(btn);
                    break;
            }
        }
        #endregion
    }
}
