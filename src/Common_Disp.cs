/*
 * Drives the calculator's segment-style screen through ITallenixUI, hiding and showing indicator
 * images, formula blocks and result digits. The Clear methods each hide a fixed group: mode and
 * setting indicators, modifier indicators, the 12 formula blocks, the four arrows, and the result
 * digits with exponent and signs. ClearDisplayAll runs all five. The Show methods read the current
 * settings from DataLoader and only switch images on, so they depend on the matching group having
 * been cleared first. The block and digit writers fill positions from the start of the given array
 * and leave later positions as they were.
 */
using System;
using System.Collections.Generic;

namespace Calculator
{
    class Common_Disp
    {
        ITallenixUI m_tallenixUI;

        public Common_Disp(ITallenixUI tallenixUI)
        {
            m_tallenixUI = tallenixUI;
        }

        public void ClearDisplayForMode()
        {
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G0_M);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G0_SD);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G0_REG);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G0_CMPLX);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G0_MAT);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G0_VCT);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G0_EQN);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G0_FIX);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G0_SCI);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G0_R_ANG_THETA);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G0_ENG);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G2_DISP);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G0_D);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G0_R);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G0_G);
        }

        private void ClearDisplayForAltInput()
        {
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G0_SHIFT);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G0_ALPHA);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G0_HYP);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G0_STO);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G0_RCL);
        }

        public void ClearDisplayForCalcFormula()
        {
            // Block indices 0 to 11; the same count of 12 bounds the EQUAL placement in
            // ShowRecallSymbol.
            for (Int32 i = 0; i < 12; ++i) {
                m_tallenixUI.DispBlock_Hide(i);
            }
        }

        void ClearDisplayForArrow()
        {
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G1_ARROW_UP);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G1_ARROW_DOWN);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G1_ARROW_LEFT);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G1_ARROW_RIGHT);
        }

        public void ClearDisplayForCalcResult()
        {
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G2_CVNUM_MINUS);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G2_X10_MINUS);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G2_X10);
            // Ten mantissa digits, three exponent digits and ten separator marks, matching the 0
            // to 9 range that UpdateDigit writes into.
            for (Int32 i = 0; i < 10; ++i) {
                m_tallenixUI.DispDigit_Hide(i);
            }
            for (Int32 i = 0; i < 3; ++i) {
                m_tallenixUI.DispDigitExp_Hide(i);
            }
            for (Int32 i = 0; i < 10; ++i) {
                m_tallenixUI.DispNumComma_Hide(i);
            }
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G0_RI);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G2_I);
            m_tallenixUI.Disp_Hide(E_UI_IMG.DISP_G2_ANG);
        }

        public void ClearDisplayAll()
        {
            ClearDisplayForAltInput();
            ClearDisplayForMode();
            ClearDisplayForCalcFormula();
            ClearDisplayForArrow();
            ClearDisplayForCalcResult();
        }

        public void ShowDisplayForMode()
        {
            // At most one mode indicator is shown; modes not listed here show none.
            switch (DataLoader.Mode) {
                case E_MODE_TYPE.COMPLX:
                    m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G0_CMPLX);
                    break;
                case E_MODE_TYPE.SD:
                    m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G0_SD);
                    break;
                case E_MODE_TYPE.REG_LIN:
                case E_MODE_TYPE.REG_LOG:
                case E_MODE_TYPE.REG_EXP:
                case E_MODE_TYPE.REG_PWR:
                case E_MODE_TYPE.REG_INV:
                case E_MODE_TYPE.REG_QUAD:
                    m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G0_REG);
                    break;
                case E_MODE_TYPE.EQN_UNKNOWNS_2:
                case E_MODE_TYPE.EQN_UNKNOWNS_3:
                case E_MODE_TYPE.EQN_DEGREE_2:
                case E_MODE_TYPE.EQN_DEGREE_3:
                case E_MODE_TYPE.EQN_UNKNOWNS_X:
                    m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G0_EQN);
                    break;
                case E_MODE_TYPE.MAT:
                    m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G0_MAT);
                    break;
                case E_MODE_TYPE.VCT:
                    m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G0_VCT);
                    break;
                default:
                    break;
            }

            switch (DataLoader.AngleUnit) {
                case E_ANGLE_UNIT.DEGREE:
                    m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G0_D);
                    break;
                case E_ANGLE_UNIT.RADIAN:
                    m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G0_R);
                    break;
                case E_ANGLE_UNIT.GRADIAN:
                    m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G0_G);
                    break;
                default:
                    break;
            }

            switch (DataLoader.ResultDisp) {
                case E_RESULT_DISP.FIX:
                    m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G0_FIX);
                    break;
                case E_RESULT_DISP.SCI:
                    m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G0_SCI);
                    break;
                default:
                    break;
            }

            // The ENG indicator is handled apart from FIX and SCI and can appear alongside either.
            if (DataLoader.IsDispEng) {
                m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G0_ENG);
            }
        }

        public void ShowDisplayForModeComplx()
        {
            // Only switches the polar indicator on; for rectangular form it stays off only if
            // ClearDisplayForMode hid it earlier.
            if (DataLoader.IsDispComplxPolarForm) {
                m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G0_R_ANG_THETA);
            }
        }

        public void UpdateDisplayForAltInput(IDataManager dataManager)
        {
            // Disp_Set takes the visibility flag, so each modifier indicator is turned on or off
            // in one call and no prior clear is needed.
            m_tallenixUI.Disp_Set(E_UI_IMG.DISP_G0_SHIFT, dataManager.IsDisplayAltKey(E_ALT_KEY.SHIFT));
            m_tallenixUI.Disp_Set(E_UI_IMG.DISP_G0_ALPHA, dataManager.IsDisplayAltKey(E_ALT_KEY.ALPHA));
            m_tallenixUI.Disp_Set(E_UI_IMG.DISP_G0_HYP, dataManager.IsDisplayAltKey(E_ALT_KEY.HYP));
            m_tallenixUI.Disp_Set(E_UI_IMG.DISP_G0_STO, dataManager.IsDisplayAltKey(E_ALT_KEY.STO));
            m_tallenixUI.Disp_Set(E_UI_IMG.DISP_G0_RCL, dataManager.IsDisplayAltKey(E_ALT_KEY.RCL));
        }

        void UpdateBlock(E_BLOCK_ITEM[] arr)
        {
            // Positions past arr.Length keep their previous content, so a shorter array needs a
            // clear beforehand.
            for (Int32 i = 0; i < arr.Length; ++i) {
                m_tallenixUI.DispBlock_Set(i, arr[i]);
            }
        }

        void UpdateDigit(E_DIGIT_ITEM[] arr)
        {
            // dip-digit-00 が先頭にある（面倒なので反転で対応）
            for (Int32 i = 0; i < arr.Length; ++i) {
                // Example: a three-item array goes to digit positions 9, 8 and 7, so arr[0] always
                // lands at index 9.
                m_tallenixUI.DispDigit_Set(9 - i, arr[i]);
            }
        }

        public void ShowRecallSymbol(IList<E_BLOCK_ITEM> arr)
        {
            // idx lives outside the loop so that, once the loop ends, it points at the first free
            // block.
            Int32 idx = 0;
            for (; idx < arr.Count; ++idx) {
                m_tallenixUI.DispBlock_Set(idx, arr[idx]);
            }
            // Three symbols fill blocks 0 to 2 and EQUAL goes to block 3; with 12 symbols every
            // block is used and no EQUAL is drawn.
            if (idx < 12) {
                m_tallenixUI.DispBlock_Set(idx, E_BLOCK_ITEM.EQUAL);
            }
        }

        public void StartMenu(DispMenuData data)
        {
            // Clearing first covers the positions UpdateBlock and UpdateDigit do not reach when
            // the menu arrays are short.
            ClearDisplayAll();
            UpdateBlock(data.ArrBlock);
            UpdateDigit(data.ArrDigit);
        }

        public void SetOneBlock(int idx, E_BLOCK_ITEM item)
        {
            // The block is hidden before the new item is set, in the same order
            // ClearDisplayForCalcFormula followed by UpdateBlock uses for the whole row.
            m_tallenixUI.DispBlock_Hide(idx);
            m_tallenixUI.DispBlock_Set(idx, item);
        }

        public void CloseHelp()
        {
            // Passing E_HELP_REF.NONE to ShowHelp is how help is dismissed; there is no separate
            // hide call.
            m_tallenixUI.ShowHelp(E_HELP_REF.NONE);
        }
    }
}
