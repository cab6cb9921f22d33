/*
 * Routes a physical key press to one of several soft-button behaviours, chosen by the active
 * alternate-input state. BtnHard keeps one IBtnSoft per E_ALT_INPUT value. On Click it runs the
 * one for the given state, or falls back to the default when that slot is empty. The IBtnSoft
 * kinds differ in what follows the press: run an action and clear the alternate input, add an
 * alternate key, or just run an action. The ones that hold a mode act through its DataManager and
 * mark display updates through InputReceiver.DispManager.
 */
using System;

namespace Calculator
{
    class BtnHard
    {
        /// <summary>
        /// One slot per E_ALT_INPUT value, indexed by its integer cast, so the size of 5 has to
        /// cover every value used as an index.
        /// </summary>
        IBtnSoft[] m_arrBtnSoft;

        public BtnHard(IBtnSoft btnDefault)
        {
            m_arrBtnSoft = new IBtnSoft[5];
            SS.ResetArray(m_arrBtnSoft);

            // Marking the default narrows it to run only when no alternate input is active, so a
            // key with no button for the active modifier does not fire its plain action.
            m_arrBtnSoft[(int)E_ALT_INPUT.NONE] = btnDefault;
            if (btnDefault is BtnSoft_InputAct) {
                ((BtnSoft_InputAct)btnDefault).SetBtnIsDefault();
            }
        }

        public void SetBtnShift(IBtnSoft btn)
        {
            m_arrBtnSoft[(int)E_ALT_INPUT.SHIFT] = btn;
        }

        public void SetBtnAlpha(IBtnSoft btn)
        {
            m_arrBtnSoft[(int)E_ALT_INPUT.ALPHA] = btn;
        }

        public void SetStorableVar(IBtnSoft btnSto, IBtnSoft btnRcl)
        {
            m_arrBtnSoft[(int)E_ALT_INPUT.STO] = btnSto;
            m_arrBtnSoft[(int)E_ALT_INPUT.RCL] = btnRcl;
        }

        public void Click(E_ALT_INPUT altInput)
        {
            if (m_arrBtnSoft[(int)altInput] != null) {
                m_arrBtnSoft[(int)altInput].Click();
            } else {
                // The NONE slot is assumed non-null; it is the only slot the constructor fills.
                m_arrBtnSoft[(int)E_ALT_INPUT.NONE].Click();
            }
        }
    }

    class BtnSoft_Other : IBtnSoft
    {
        Action m_act;

        public BtnSoft_Other(Action act)
        {
            m_act = act;
        }

        public void Click()
        {
            // Runs the action only; the alternate input and the display marks are left as they
            // were.
            m_act();
        }
    }

    class BtnSoft_InputActNoAltCheck : IBtnSoft
    {
        IMode m_mode;
        Action m_act;

        public BtnSoft_InputActNoAltCheck(IMode mode, Action act)
        {
            m_mode = mode;
            m_act = act;
        }

        public void Click()
        {
            m_act();
            m_mode.DataManager.ResetAltInput();
            m_mode.InputReceiver.DispManager.MarkUpdateDisplay_All();
        }
    }

    class BtnSoft_InputAct : IBtnSoft
    {
        IMode m_mode;
        E_BTN_EXECUTE_FLAG m_executeFlag;
        Action m_act;

        public BtnSoft_InputAct(IMode mode, Action act)
        {
            m_mode = mode;
            m_act = act;
            m_executeFlag = E_BTN_EXECUTE_FLAG.ALWAYS;
        }

        public BtnSoft_InputAct(IMode mode)
        {
            m_mode = mode;
            m_act = m_mode.NotifyEmptyBtn;
            m_executeFlag = E_BTN_EXECUTE_FLAG.NEVER;
        }

        public void SetBtnIsDefault()
        {
            // Only ALWAYS is narrowed; a button built without an action is NEVER and stays that
            // way.
            if (m_executeFlag == E_BTN_EXECUTE_FLAG.ALWAYS) {
                m_executeFlag = E_BTN_EXECUTE_FLAG.ONLY_WHEN_ALT_INPUT_NONE;
            }
        }

        public void Click()
        {
            bool isExecute = false;
            switch (m_executeFlag) {
                case E_BTN_EXECUTE_FLAG.ALWAYS:
                    isExecute = true;
                    break;
                case E_BTN_EXECUTE_FLAG.ONLY_WHEN_ALT_INPUT_NONE:
                    if (m_mode.DataManager.AltInput == E_ALT_INPUT.NONE) {
                        isExecute = true;
                    }
                    break;
                default:
                    break;
            }
            if (isExecute) {
                m_act();
            } else {
                m_mode.NotifyEmptyBtn();
            }
            // The reset comes after the check and after the action, so the action still sees the
            // pending modifier, and the next key starts unmodified whether or not anything ran.
            m_mode.DataManager.ResetAltInput();
            // A skipped press changes only the modifier indicator, so only that element is marked
            // for redraw.
            if (isExecute) {
                m_mode.InputReceiver.DispManager.MarkUpdateDisplay_All();
            }
            else {
                m_mode.InputReceiver.DispManager.MarkUpdateDisplay_Item(E_UPDATE_DISPLAY_ELEMENT.ALT);
            }
        }
    }

    class BtnSoft_InputAlt : IBtnSoft
    {
        IMode m_mode;
        E_ALT_KEY m_altKey;

        public BtnSoft_InputAlt(IMode mode, E_ALT_KEY altKey)
        {
            m_mode = mode;
            m_altKey = altKey;
        }

        public void Click()
        {
            // Unlike the other buttons this leaves the alternate input in place and adds the key
            // to it, then redraws only the indicator.
            m_mode.DataManager.PushAltInput(m_altKey);
            m_mode.InputReceiver.DispManager.MarkUpdateDisplay_Item(E_UPDATE_DISPLAY_ELEMENT.ALT);
        }
    }
}
