/*
 * Turns the four direction keys into clicks on the mode manager: one click for a short tap and
 * repeated clicks while a key is held. The UI's press and release events only record or clear a
 * per-direction state. UpdateDpadPress, called from outside, fires a click for every held
 * direction each time it runs. On release a click is fired only if no update call fired one during
 * that press.
 */
using System;

namespace Calculator
{
    class DpadBtnManager
    {
        ModeManager m_modeManager;
        /// <summary>
        /// Indexed by the integer value of E_DIR, so the four directions must map to 0 to 3 for the
        /// array and the cast in UpdateDpadPress to agree.
        /// </summary>
        E_STATE[] m_arrState = new E_STATE[4];

        public DpadBtnManager()
        {
            // The mode manager and UI are fetched from TallenixMaster here, so both must exist
            // before this object is built.
            m_modeManager = TallenixMaster.ModeManager;
            ITallenixUI tallenixUI = TallenixMaster.TallenixUI;
            tallenixUI.AssignBtnEvent(E_DIR.UP, BtnUp_Pressed, BtnUp_Released);
            tallenixUI.AssignBtnEvent(E_DIR.DOWN, BtnDown_Pressed, BtnDown_Released);
            tallenixUI.AssignBtnEvent(E_DIR.LEFT, BtnLeft_Pressed, BtnLeft_Released);
            tallenixUI.AssignBtnEvent(E_DIR.RIGHT, BtnRight_Pressed, BtnRight_Released);
        }

        void Click(E_DIR dir)
        {
            E_BTN_HARD targetBtn;
            switch (dir) {
                case E_DIR.UP:
                    targetBtn = E_BTN_HARD.DPAD_BTN_UP;
                    break;
                case E_DIR.DOWN:
                    targetBtn = E_BTN_HARD.DPAD_BTN_DOWN;
                    break;
                case E_DIR.LEFT:
                    targetBtn = E_BTN_HARD.DPAD_BTN_LEFT;
                    break;
                case E_DIR.RIGHT:
                    targetBtn = E_BTN_HARD.DPAD_BTN_RIGHT;
                    break;
                default:
                    targetBtn = E_BTN_HARD.DPAD_BTN_RIGHT;      // 非該当（エラー）
                    break;
            }
            m_modeManager.Click(targetBtn);
        }

        public void UpdateDpadPress()
        {
            int dirCnt = m_arrState.Length;
            // Example: pressing UP, then two UpdateDpadPress calls, then releasing gives two
            // clicks, both from the updates; pressing and releasing with no update between gives
            // one click, from the release.
            for (int i = 0; i < dirCnt; ++i) {
                if (m_arrState[i] != E_STATE.DEFAULT) {
                    Click((E_DIR)i);
                    m_arrState[i] = E_STATE.UPDATED;
                }
            }
        }

        void Btn_Pressed(E_DIR dir)
        {
            m_arrState[(int)dir] = E_STATE.PRESSED;
        }

        void Btn_Released(E_DIR dir)
        {
            // A press already served by UpdateDpadPress is not clicked again on release.
            if (m_arrState[(int)dir] != E_STATE.UPDATED) {
                Click(dir);
            }
            m_arrState[(int)dir] = E_STATE.DEFAULT;
        }

        private void BtnUp_Pressed(Object sender, EventArgs e)
        {
            Btn_Pressed(E_DIR.UP);
        }

        private void BtnUp_Released(Object sender, EventArgs e)
        {
            Btn_Released(E_DIR.UP);
        }

        private void BtnDown_Pressed(Object sender, EventArgs e)
        {
            Btn_Pressed(E_DIR.DOWN);
        }

        private void BtnDown_Released(Object sender, EventArgs e)
        {
            Btn_Released(E_DIR.DOWN);
        }

        private void BtnLeft_Pressed(Object sender, EventArgs e)
        {
            Btn_Pressed(E_DIR.LEFT);
        }

        private void BtnLeft_Released(Object sender, EventArgs e)
        {
            Btn_Released(E_DIR.LEFT);
        }

        private void BtnRight_Pressed(Object sender, EventArgs e)
        {
            Btn_Pressed(E_DIR.RIGHT);
        }

        private void BtnRight_Released(Object sender, EventArgs e)
        {
            Btn_Released(E_DIR.RIGHT);
        }

        enum E_STATE
        {
            DEFAULT,
            PRESSED,
            UPDATED
        }
    }
}
