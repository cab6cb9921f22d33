/*
 * Binds keys to one-shot actions for a single key press. EnterThisMode enters only when the
 * default receiver is active, and SetLstFollowUp must be called before the first key because
 * ExecuteFollowUp reads the list. The next key of any kind returns to the main mode, then runs the
 * first action bound to that key or passes the key to the default receiver.
 */
using System;
using System.Collections.Generic;


namespace Calculator.Mode.Calc
{
    class SmFollowUp:
        IInputReceiver
    {
        CalcBase m_mode;
        IDispManager m_dispManager;
        IInputReceiver m_defaultInputReceiver;

        IReadOnlyList<Tuple<E_BTN_HARD, Action>> m_lstFollowUp;

        public IDispManager DispManager { get { return m_dispManager; } }

        public SmFollowUp(CalcBase mode)
        {
            m_mode = mode;
            m_defaultInputReceiver = mode.DefaultInputReceiver;
            m_dispManager = m_defaultInputReceiver.DispManager;
        }

        public bool EnterThisMode()
        {
            bool isCanEnterMode = (m_mode.InputReceiver == m_mode.DefaultInputReceiver);

            if (isCanEnterMode)
            {
                m_mode.EnterSubMode(this);
            }

            return isCanEnterMode;
        }

        public void SetLstFollowUp(IReadOnlyList<Tuple<E_BTN_HARD, Action>> lstFollowUp)
        {
            m_lstFollowUp = lstFollowUp;
        }

        private void ExecuteFollowUp(E_BTN_HARD btn)
        {
            for (int i = 0; i < m_lstFollowUp.Count; ++i)
            {
                if (m_lstFollowUp[i].Item1.Equals(btn))
                {
                    m_lstFollowUp[i].Item2();
                    return;
                }
            }

            m_defaultInputReceiver.Click(btn);
        }

        public void Click(E_BTN_HARD btn)
        {
            // Leaving first means the action or forwarded key runs with the main mode active, so
            // this sub-mode lasts exactly one key.
            m_mode.ComeBackToThisMode(null);
            m_mode.SetToMode();
            ExecuteFollowUp(btn);
        }
    }
}
