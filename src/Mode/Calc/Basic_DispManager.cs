/*
 * Base display logic that turns the calculator's formula, result, mode indicators and cursor into
 * calls on the shared UI surface. Callers set per-element flags with the MarkUpdateDisplay
 * methods, and UpdateDisplayAll then redraws only the flagged groups. The flags stay set until
 * ClearMarkUpdateDisplay is called. Formula text and cursor position come from FormulaTranslator,
 * and decimal results come from ResultTranslator. Subclasses supply the skip check and the result
 * rendering, and can hook in extra indicators before the result is drawn.
 */
using System;
using System.Collections.Generic;

namespace Calculator.Mode.Calc
{
    /// <summary>
    /// Display manager shared between Normal (CalcBase) and Stat (CalcStat) mode.
    /// </summary>
    internal abstract class Basic_DispManager : IDispManager
    {
        /// <summary>
        /// Caches the UI, the common display helper, the mode's data manager and its key-to-display
        /// translation, so every later draw uses the objects that existed at construction.
        /// </summary>
        public Basic_DispManager(CalcBase mode)
        {
            m_mode = mode;
            m_tallenixUI = TallenixMaster.TallenixUI;
            m_commonDisp = TallenixMaster.CommonDisp;
            m_dataManager = mode.DataManager_;
            m_funcTranslate = m_dataManager.ModeKeyData.TranslateToDisplay;
        }

        protected ITallenixUI m_tallenixUI;
        protected Common_Disp m_commonDisp;
        protected IMode m_mode;
        protected CalcBase_DataManager m_dataManager;
        protected Func<InputKey, E_BLOCK_ITEM[]> m_funcTranslate;
        /// <summary>
        /// Three-state blink cycle driven by UpdateCursorBlinking; FORCE_CURSOR makes the next tick
        /// draw the cursor whatever the previous phase was.
        /// </summary>
        protected E_CURSOR_BLINKING_STATE m_cursorBlinkingState;
        /// <summary>
        /// Display block currently holding the cursor, kept within 0–11 so it can be restored to
        /// normal when the cursor moves.
        /// </summary>
        protected int m_idxCursorPos;

        /// <summary>
        /// Block slots 10 and 11 hold the engineering separator and prefix symbol;
        /// CheckClearEngSymbol resets them.
        /// </summary>
        private const int IDX_ENG_SYMBOL_SEPARATOR = 10;
        private const int IDX_ENG_SYMBOL_ITEM = 11;

        protected FormulaTranslator m_formulaTranslator = new FormulaTranslator();
        protected ResultTranslator m_resultTranslator = new ResultTranslator();
        protected FractionResultTranslator m_fractionResultTranslator = new FractionResultTranslator();
        protected DegreeResultTranslator m_degreeResultTranslator = new DegreeResultTranslator();

        /// <summary>
        /// Use to determine whether the current result or formula number display process is to be skipped or not.
        /// </summary>
        protected abstract bool IsSkipThisResultDisplay();

        /// <summary>
        /// Show display for calculation result, according to updating item group flag.
        /// </summary>
        private void UpdateDisplayForResultAndFormula()
        {
            // A single skip suppresses the arrows, the formula and the result together.
            if (IsSkipThisResultDisplay()) { return; }
            // All four arrows are set on or off from the data manager here;
            // ShowDisplayForCalcFormula may later switch left or right on again from the
            // translator's overflow state.
            m_tallenixUI.Disp_Set(E_UI_IMG.DISP_G1_ARROW_UP, m_dataManager.IsDisplayArrow(E_DIR.UP));
            m_tallenixUI.Disp_Set(E_UI_IMG.DISP_G1_ARROW_DOWN, m_dataManager.IsDisplayArrow(E_DIR.DOWN));
            m_tallenixUI.Disp_Set(E_UI_IMG.DISP_G1_ARROW_LEFT, m_dataManager.IsDisplayArrow(E_DIR.LEFT));
            m_tallenixUI.Disp_Set(E_UI_IMG.DISP_G1_ARROW_RIGHT, m_dataManager.IsDisplayArrow(E_DIR.RIGHT));

            // Slots 2 and 3 are read by number here, whereas UpdateDisplayAll reads them through
            // the enum.
            if (m_arrIsUpdate[2])
            {
                UpdateDisplayForCalcFormula();
            }
            if (m_arrIsUpdate[3])
            {
                UpdateDisplayForCalcResult();
            }
        }

        /// <summary>
        /// Update display, if it is marked as should be updated.
        /// </summary>
        public void UpdateDisplayAll()
        {
            // Order matters: ALT and MODE are drawn first, then formula and result, and the
            // animation ratio is computed from the same flags afterwards.
            if (m_arrIsUpdate[(int)E_UPDATE_DISPLAY_ELEMENT.ALT])
            {
                m_commonDisp.UpdateDisplayForAltInput(m_mode.DataManager);
            }

            if (m_arrIsUpdate[(int)E_UPDATE_DISPLAY_ELEMENT.MODE])
            {
                UpdateDisplayForMode();
            }

            if (m_arrIsUpdate[(int)E_UPDATE_DISPLAY_ELEMENT.FORMULA] ||
                m_arrIsUpdate[(int)E_UPDATE_DISPLAY_ELEMENT.RESULT])
            {
                UpdateDisplayForResultAndFormula();
            }

            PlayAnimUpdateDisplayAll();
        }

        /// <summary>
        /// One flag per display element, indexed by E_UPDATE_DISPLAY_ELEMENT; only
        /// ClearMarkUpdateDisplay resets them.
        /// </summary>
        protected bool[] m_arrIsUpdate = new bool[4];

        /// <summary>
        /// Update display for cursor blinking.
        /// </summary>
        public void UpdateCursorBlinking()
        {
            // Nothing blinks while a result or a prompt symbol is on screen, because the blocks
            // then show no editable formula.
            if (m_dataManager.IsResultMode || m_dataManager.IsFormulaShowPromptSymbol()) { return; }
            // When the translator moves the cursor, the old block is restored first so no stale
            // cursor image is left behind.
            if (m_idxCursorPos != m_formulaTranslator.IdxDispCursorPos)
            {
                m_tallenixUI.DispBlock_BlinkToNormal(m_idxCursorPos);
                // Positions past the last block clamp to 11. For example, a translated position of
                // 13 puts the cursor on block 11.
                if (m_formulaTranslator.IdxDispCursorPos >= 12)
                {
                    m_idxCursorPos = 11;
                }
                else
                {
                    m_idxCursorPos = m_formulaTranslator.IdxDispCursorPos;
                }
            }
            switch (m_cursorBlinkingState)
            {
                case E_CURSOR_BLINKING_STATE.NORMAL:
                    m_tallenixUI.DispBlock_BlinkToCursor(m_idxCursorPos, m_dataManager.IsCursorIns);
                    m_cursorBlinkingState = E_CURSOR_BLINKING_STATE.CURSOR;
                    break;
                case E_CURSOR_BLINKING_STATE.CURSOR:
                    m_tallenixUI.DispBlock_BlinkToNormal(m_idxCursorPos);
                    m_cursorBlinkingState = E_CURSOR_BLINKING_STATE.NORMAL;
                    break;
                // Forcing returns to NORMAL rather than CURSOR, so the next tick draws the cursor
                // again and it stays visible for two ticks after a redraw.
                case E_CURSOR_BLINKING_STATE.FORCE_CURSOR:
                    m_tallenixUI.DispBlock_BlinkToCursor(m_idxCursorPos, m_dataManager.IsCursorIns);
                    m_cursorBlinkingState = E_CURSOR_BLINKING_STATE.NORMAL;
                    break;
            }
        }

        /// <summary>
        /// Set all display update flags.
        /// </summary>
        public void MarkUpdateDisplay_All()
        {
            for (int i = 0; i < m_arrIsUpdate.Length; i++)
            {
                m_arrIsUpdate[i] = true;
            }
        }

        /// <summary>
        /// Set display update flag for given item.
        /// </summary>
        public void MarkUpdateDisplay_Item(E_UPDATE_DISPLAY_ELEMENT item)
        {
            m_arrIsUpdate[(int)item] = true;
        }

        /// <summary>
        /// Clear display update flag for all items.
        /// </summary>
        public void ClearMarkUpdateDisplay()
        {
            // Called separately from UpdateDisplayAll, so the flags survive the redraw until the
            // caller clears them.
            SS.ResetArray(m_arrIsUpdate);
        }

        /// <summary>
        /// Play display update animation.
        /// </summary>
        protected void PlayAnimUpdateDisplayAll()
        {
            double ratio;
            int trueCount = 0;
            // Counts the flagged elements out of the four slots; the ratio is 1 minus that share.
            // One flag gives 0.75, all four give 0.0, and none gives 1.0.
            for (int i = 0; i < m_arrIsUpdate.Length; i++)
            {
                if (m_arrIsUpdate[i])
                {
                    ++trueCount;
                }
            }
            ratio = 1.0 - trueCount / (double)m_arrIsUpdate.Length;
            m_tallenixUI.TriggerAnimUpdateAll(ratio);
        }

        /// <summary>
        /// Show display of entire mode settings group.
        /// </summary>
        private void UpdateDisplayForMode()
        {
            m_commonDisp.ClearDisplayForMode();
            ShowDisplayForMode();
        }

        /// <summary>
        /// Show display of calculation formula.
        /// </summary>
        private void UpdateDisplayForCalcFormula()
        {
            m_commonDisp.ClearDisplayForCalcFormula();

            // Recall takes precedence over the prompt symbol, and either one replaces the normal
            // formula text.
            if (m_dataManager.IsFormulaShowRecall())
            {
                ShowRecallSymbol();
            }
            else if (m_dataManager.IsFormulaShowPromptSymbol())
            {
                ShowPromptSymbol();
            }
            else
            {
                ShowDisplayForCalcFormula();
                // The blocks were just cleared and redrawn, so the cursor is forced visible
                // immediately instead of waiting for the next blink phase.
                m_cursorBlinkingState = E_CURSOR_BLINKING_STATE.FORCE_CURSOR;
                UpdateCursorBlinking();
            }
        }

        /// <summary>
        /// Clear engineer symbol and separator, if currently only show normal exponent.
        /// </summary>
        private void CheckClearEngSymbol()
        {
            // Runs only when engineering display is enabled and a result is shown. It hides both
            // engineering slots and loads their default items, so a plain exponent result shows no
            // leftover prefix.
            if (DataLoader.IsDispEng && m_dataManager.IsResultMode)
            {
                m_tallenixUI.DispBlock_Hide(IDX_ENG_SYMBOL_SEPARATOR);
                m_tallenixUI.DispBlock_Set(IDX_ENG_SYMBOL_SEPARATOR, E_BLOCK_ITEM.SQUARE_BRACKET_A);
                m_tallenixUI.DispBlock_Hide(IDX_ENG_SYMBOL_ITEM);
                m_tallenixUI.DispBlock_Set(IDX_ENG_SYMBOL_ITEM, E_BLOCK_ITEM.EMPTY);
            }
        }

        protected virtual void ShowExtraIndicatorForResult() { }
        protected virtual void PrepareOfficialUpdateDisplayForCalcResult() { }

        /// <summary>
        /// Clears the result area, then lets the subclass add indicators, then clears engineering
        /// slots; toggles in the subclass reuse this before drawing directly.
        /// </summary>
        protected void PrepareShowDisplayForCalcResult()
        {
            m_commonDisp.ClearDisplayForCalcResult();
            ShowExtraIndicatorForResult();
            CheckClearEngSymbol();
        }

        protected abstract void ShowDisplayForCalcResult();
        private void UpdateDisplayForCalcResult()
        {
            // Order is subclass preparation hook, then clearing and indicators, then the
            // subclass's actual rendering.
            PrepareOfficialUpdateDisplayForCalcResult();
            PrepareShowDisplayForCalcResult();
            ShowDisplayForCalcResult();
        }

        /// <summary>
        /// Show display for mode activation.
        /// </summary>
        protected virtual void ShowDisplayForMode()
        {
            m_commonDisp.ShowDisplayForMode();
            if (m_dataManager.IsShowDispIcon)
            {
                m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G2_DISP);
            }
            // The M indicator appears only while the stored M value is nonzero.
            if (m_dataManager.ArrStorableVar[(int)E_STORABLE_VAR.M].DecimalData != 0)
            {
                m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G0_M);
            }
        }

        /// <summary>
        /// Show prompt symbol for current calc data.
        /// </summary>
        private void ShowPromptSymbol()
        {
            if (!m_dataManager.IsSafeToDispPrompt())
            {
                return;
            }
            int digitCounter;
            IList<E_BLOCK_ITEM> lstProSym = m_dataManager.GetPromptSymbolForDisp();
            // Symbols fill blocks from index 0. With 3 symbols, blocks 0–2 get them and the mark
            // lands on block 3. With 12 or more, no mark is drawn.
            for (digitCounter = 0; digitCounter < lstProSym.Count; digitCounter++)
            {
                m_tallenixUI.DispBlock_Set(digitCounter, lstProSym[digitCounter]);
            }
            if (digitCounter < 12)
            {
                m_tallenixUI.DispBlock_Set(digitCounter, m_dataManager.GetPromptSymbolMarkForDisp());
            }
        }

        /// <summary>
        /// Show display for recalled formula.
        /// </summary>
        private void ShowRecallSymbol()
        {
            m_commonDisp.ShowRecallSymbol(m_dataManager.ObjRecall.PromptDisplay);
        }

        private void ShowDisplayForCalcFormula()
        {
            // The translator works out which blocks are visible around the cursor, whether text
            // overflows either side, and the display cursor index used by UpdateCursorBlinking.
            m_formulaTranslator.Translate(m_dataManager.LstInputKey, m_dataManager.IdxCursorPos, m_funcTranslate);
            if (m_formulaTranslator.IsMoreLeft)
            {
                m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G1_ARROW_LEFT);
            }
            if (m_formulaTranslator.IsMoreRight)
            {
                m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G1_ARROW_RIGHT);
            }
            for (int i = 0; i < m_formulaTranslator.BlockCount; i++)
            {
                m_tallenixUI.DispBlock_Set(i, m_formulaTranslator.ArrBlock[i]);
            }
        }

        private void ApplyDecimalResultNumber()
        {
            int digitCounter;
            IReadOnlyList<int> lst;
            // Fraction digits take the lowest digit indices starting at 0, and integer digits
            // continue right after them.
            lst = m_resultTranslator.LstResultFraDigit;
            digitCounter = 0;
            for (int i = 0; i < lst.Count; i++)
            {
                m_tallenixUI.DispDigit_Set(digitCounter, COMMON_CONST.ArrDigitItem[lst[i]]);
                ++digitCounter;
            }
            lst = m_resultTranslator.LstResultIntDigit;
            digitCounter = m_resultTranslator.LstResultFraDigit.Count;
            for (int i = 0; i < lst.Count; i++)
            {
                m_tallenixUI.DispDigit_Set(digitCounter, COMMON_CONST.ArrDigitItem[lst[i]]);
                ++digitCounter;
            }
            // The minus sign takes the next digit slot if fewer than 10 digits are used; otherwise
            // it goes to the separate minus image.
            if (m_resultTranslator.IsMinusRes)
            {
                if (digitCounter < 10)
                {
                    m_tallenixUI.DispDigit_Set(digitCounter, E_DIGIT_ITEM.MINUS);
                }
                else
                {
                    m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G2_CVNUM_MINUS);
                }
            }
            // The separator goes at the fraction/integer boundary with the inverted dot setting,
            // and group marks go every 3 digits after it. With 2 fraction digits and 9 digits in
            // total, the separator is at 2 and group marks at 5 and 8.
            int X_L_OFLOW_IDX = m_resultTranslator.LstResultFraDigit.Count;
            int S_L_IDX = m_resultTranslator.CurrentDigitCount;
            m_tallenixUI.DispNumComma_Show(X_L_OFLOW_IDX, !DataLoader.IsDispDot);
            digitCounter = X_L_OFLOW_IDX + 3;
            for (; digitCounter < S_L_IDX; digitCounter += 3)
            {
                m_tallenixUI.DispNumComma_Show(digitCounter, DataLoader.IsDispDot);
            }

            lst = m_resultTranslator.LstResultExpDigit;
            if (lst.Count > 0)
            {
                m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G2_X10);
                for (digitCounter = 0; digitCounter < lst.Count; digitCounter++)
                {
                    m_tallenixUI.DispDigitExp_Set(digitCounter, COMMON_CONST.ArrDigitItem[lst[digitCounter]]);
                }
                // As with the mantissa, the exponent minus takes a digit slot only when fewer than
                // 3 exponent digits were written.
                if (m_resultTranslator.IsMinusExp)
                {
                    if (digitCounter < 3)
                    {
                        m_tallenixUI.DispDigitExp_Set(digitCounter, E_DIGIT_ITEM.MINUS);
                    }
                    else
                    {
                        m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G2_X10_MINUS);
                    }
                }
            }
        }

        protected void ApplyEngDecimalResultNumber(E_CONV_PREFX engSymbol)
        {
            ApplyDecimalResultNumber();

            // TOTAL means no prefix; otherwise the first display item of the prefix's entry is
            // written into block 11.
            if (engSymbol != E_CONV_PREFX.TOTAL)
            {
                E_BLOCK_ITEM item = IKeyShared.Data.ExtendS(E_KEY_SHARED_EXTEND.CONV_PREFIX).Display[(int)engSymbol][0];
                int idx = 11;
                m_tallenixUI.DispBlock_Hide(idx);
                m_tallenixUI.DispBlock_Set(idx, item);
            }
        }

        protected virtual void ApplyDecimalResultError()
        {
            E_DIGIT_ITEM[] arrDigit = COMMON_CONST.ArrDispResultError;
            for (int i = 0; i < arrDigit.Length; i++)
            {
                m_tallenixUI.DispDigit_Set(i, arrDigit[i]);
            }
        }

        protected void ApplyDecimalResult()
        {
            // An error value shows the fixed error digits instead of any translated number.
            if (SSMath.IsMathError(m_resultTranslator.DecimalValue.DecimalData))
            {
                ApplyDecimalResultError();
            }
            else
            {
                ApplyDecimalResultNumber();
            }
        }

        /// <summary>
        /// Translate and apply display for decimal result.
        /// </summary>
        protected void TranslateAndApplyDecimalResult(INumericData numValue)
        {
            E_CONV_PREFX engSymbol;

            // The engineering translation is attempted only in result mode with engineering
            // display on; if it declines, the plain translation with the configured result format
            // is used instead.
            if (DataLoader.IsDispEng &&
                m_dataManager.IsResultMode &&
                m_resultTranslator.TranslateEng(numValue, out engSymbol))
            {
                ApplyEngDecimalResultNumber(engSymbol);
            }
            else
            {
                m_resultTranslator.Translate(numValue, DataLoader.ResultDisp);
                ApplyDecimalResult();
            }
        }

        protected enum E_CURSOR_BLINKING_STATE
        {
            NORMAL,
            CURSOR,
            FORCE_CURSOR
        }
    }
}
