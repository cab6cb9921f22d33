/*
 * Backs the calculator's pop-up menus, alerts and clipboard copy and paste on top of a
 * Xamarin.Forms page and the current calculator mode. InitMainCtx stores the page and mode manager
 * in static fields, and most methods read one or both of them afterwards. Menus are action sheets:
 * the returned button text is looked up with Array.IndexOf in CtxHelper's text tables, and the
 * index is passed to CtxHelper.Execute, which calls back into the methods here. Alert messages are
 * built in CtxHelper's single shared StringBuilder, so each method gets it from CleanBuilder and
 * turns it into a string before the next method clears it.
 */
using Calculator;
using System;
using System.Text;
using Xamarin.Forms;

namespace CalcContextMenu
{
    internal static class ContextMenuMain
    {
        /// <summary>
        /// Both fields are null until InitMainCtx runs, and they stay shared across every menu
        /// opened afterwards.
        /// </summary>
        private static Page m_mainPage;
        private static ModeManager m_modeManager;

        public static Page MainPage { get { return m_mainPage; } }

        /// <summary>
        /// Must run before any menu or copy/paste method, since those dereference the stored page
        /// and mode manager without a null check.
        /// </summary>
        public static void InitMainCtx(Page value, ModeManager modeManager)
        {
            m_mainPage = value;
            m_modeManager = modeManager;
        }

        // Misc

        public static async void ContextCopy(string title, string txtValue)
        {
            await STallenixPlatform.Clipboard.SetTextAsync(txtValue);

            StringBuilder builder = CtxHelper.CleanBuilder();
            builder.Append(CtxHelper.TEXT_COPY);
            CtxHelper.BuilderAppendValue(txtValue);

            await m_mainPage.DisplayAlert(title, builder.ToString(), CtxHelper.TEXT_CANCEL);
        }

        /// <summary>
        /// Reads the clipboard, hands non-empty text to actPaste, and reports "Pasted!" or "Can't
        /// paste!" followed by the text that was read. Success depends only on the bool that
        /// actPaste returns.
        /// </summary>
        public static async void ContextPaste(string title, Func<string, bool> actPaste, bool isNormallyNotifyUser = true)
        {
            string txtValue = string.Empty;
            if (STallenixPlatform.Clipboard.HasText)
            {
                txtValue = await STallenixPlatform.Clipboard.GetTextAsync();
            }
            bool result = false;
            // Cleared before actPaste runs, so only an extra message set during this paste is
            // appended to the failure text.
            CtxHelper.ResetExtraErrorMsg();
            // An empty or text-less clipboard never reaches actPaste, so result stays false and
            // the alert shows "Value: []".
            if (!string.IsNullOrEmpty(txtValue))
            {
                result = actPaste(txtValue);
            }

            StringBuilder builder = CtxHelper.CleanBuilder();
            if (result)
            {
                builder.Append(CtxHelper.TEXT_PASTE);
            }
            else
            {
                builder.Append(CtxHelper.TEXT_PASTE_FAILED);

                string extraMsg;
                if (CtxHelper.GetExtraErrorMsg(out extraMsg))
                {
                    CtxHelper.BuilderAppendTextSeparation();
                    builder.Append(extraMsg);
                }
            }
            // Added in both branches, so the user always sees what was read from the clipboard.
            CtxHelper.BuilderAppendValue(txtValue);

            // When false, the finished message is left in CtxHelper's shared builder and no alert
            // is shown here.
            if (isNormallyNotifyUser)
            {
                await m_mainPage.DisplayAlert(title, builder.ToString(), CtxHelper.TEXT_CANCEL);
            }
        }

        /// <summary>
        /// Shows the current state through actGet on each pass. Pressing "Toggle" calls actSwitch
        /// and shows the alert again with the new state, and the loop stops only when Close is
        /// pressed.
        /// </summary>
        public static async void MenuToggle(string title, Func<bool> actGet, Action actSwitch)
        {
            bool hasResult;
            do
            {
                hasResult = await m_mainPage.DisplayAlert(title, string.Format("Current state: {0}", actGet() ? "On" : "Off"),
                                                            "Toggle", CtxHelper.TEXT_CANCEL);
                if (hasResult)
                {
                    actSwitch();
                }
            } while (hasResult);
        }

        /// <summary>
        /// Shows the full zoom status as a popup report, then an action sheet titled with the short
        /// status. A valid choice runs actExecutePreviewZoom with its index and reopens the sheet
        /// with refreshed status. Any answer not found in arrAction, such as Close, gives index -1
        /// and ends the loop.
        /// </summary>
        public static async void MenuPreviewZoom(Func<string> actPrintPreviewZoomStatusFull, Func<string> actPrintPreviewZoomStatusShort, Action<int> actExecutePreviewZoom, string[] arrAction)
        {
            string result;
            int resultIdx;
            bool hasResult;
            do
            {
                TallenixMaster.TallenixUI.TriggerPopupLongReport(actPrintPreviewZoomStatusFull());
                result = await m_mainPage.DisplayActionSheet(actPrintPreviewZoomStatusShort(), CtxHelper.TEXT_CANCEL, null, arrAction);
                resultIdx = Array.IndexOf(arrAction, result);
                if (SS.IsValidIdx(resultIdx, arrAction.Length))
                {
                    actExecutePreviewZoom(resultIdx);
                    hasResult = false;
                }
                else
                {
                    hasResult = true;
                }
            } while (!hasResult);
        }

        /// <summary>
        /// The chosen index is checked against arrAct.Length rather than arrText.Length, so a text
        /// with no matching action does nothing.
        /// </summary>
        public static async void MenuExecute(string title, string[] arrText, Action[] arrAct)
        {
            string result = await m_mainPage.DisplayActionSheet(title, CtxHelper.TEXT_CANCEL, null, arrText);
            int resultIdx = Array.IndexOf(arrText, result);
            if (SS.IsValidIdx(resultIdx, arrAct.Length))
            {
                arrAct[resultIdx]();
            }
        }

        public static async void ShowContextMenuNormal()
        {
            // Only -1 (Close, or a text not in the table) is rejected. Any other index is cast
            // straight to E_CONTEXT_MENU, so the text row order must match the enum.
            string result = await m_mainPage.DisplayActionSheet(CtxHelper.CTX_MENU_TITLE, CtxHelper.TEXT_CANCEL, null
                                            , CtxHelper.ArrText(E_MENU_TYPE.CONTEXT));
            int resultIdx = Array.IndexOf(CtxHelper.ArrText(E_MENU_TYPE.CONTEXT), result);
            if (resultIdx != -1)
            {
                CtxHelper.Execute((E_CONTEXT_MENU)resultIdx);
            }
        }

        // Start Related context menu specially for supporting Old Versions

        private static async void ExecuteContextMenuSpecial()
        {
            // The entries come from the current mode's own context menu, not from CtxHelper, and
            // the chosen index goes back to that same mode object.
            string[] arrText = m_modeManager.ModeCrt.ContextMenu.ArrText;

            string result = await m_mainPage.DisplayActionSheet(CtxHelper.MENU_SPECIAL, CtxHelper.TEXT_CANCEL, null, arrText);
            int resultIdx = Array.IndexOf(arrText, result);
            if (resultIdx != -1)
            {
                m_modeManager.ModeCrt.ContextMenu.ExecuteAction(resultIdx);
            }
        }
        //==
        private static async void ShowContextMenuSpecial()
        {
            string result = await m_mainPage.DisplayActionSheet(CtxHelper.CTX_MENU_TITLE, CtxHelper.TEXT_CANCEL, null
                                            , CtxHelper.ArrTextContextSpecial);
            int resultIdx = Array.IndexOf(CtxHelper.ArrTextContextSpecial, result);
            if (resultIdx != -1)
            {
                // The special list is the normal context texts plus "Special" at the end. With
                // four context items, indices 0–3 run the normal actions and index 4 opens the
                // mode's own menu.
                if (resultIdx < CtxHelper.ArrText(E_MENU_TYPE.CONTEXT).Length)
                {
                    CtxHelper.Execute((E_CONTEXT_MENU)resultIdx);
                }
                else
                {
                    ExecuteContextMenuSpecial();
                }
            }
        }

        // End Related context menu specially for supporting Old Versions

        // Interact with the App

        public static void ShowContextMenu()
        {
            // The list with "Special" appended is shown only when the current mode reports its
            // context menu as available.
            if(m_modeManager.ModeCrt.ContextMenu.IsAvailable)
            {
                ShowContextMenuSpecial();
                return;
            }

            ShowContextMenuNormal();
        }

        public static async void ShowAbout()
        {
            // The title is looked up in the context text table, so renaming the "About" entry also
            // renames this alert.
            string title = CtxHelper.ArrText(E_CONTEXT_MENU.ABOUT);

            await m_mainPage.DisplayAlert(title, "♔♔♔♔♔♔♔♔♔♔♔♔♔♔♔" +
                                            "\n● App: Scientific Calculator" +
                                            "\n● Author: Jane Doe" +
                                            "\n● Email: jane.doe@mail.example" +
                                            "\n● © 2022 Sample Studio", CtxHelper.TEXT_CANCEL);
        }

        //===========
        
        private static void GetFullResultInteger(long value, StringBuilder builder)
        {
            // Fills the builder with decimal, display, binary, octal and hexadecimal forms. For
            // example, 10 gives "1010₂" and "12₈".
            string strValue_DisplayInt = RawNumStrConverter.ToString_DisplayInt(value);
            string strValue_DisplayHex = RawNumStrConverter.ToString_DisplayHex(value);

            string strValue_DisplayFull = RawNumStrConverter.ToStringFull(value);
            // Convert.ToString with base 2 or 8 prints negative longs as 64-bit two's complement,
            // so -1 shows 64 ones in binary.
            string strValue_Binary = Convert.ToString(value, 2) + "₂";
            string strValue_Octal = Convert.ToString(value, 8) + "₈";
            string strValue_Hexadecimal = strValue_DisplayHex + "₁₆";
            
            builder.Append("Decimal:");
            builder.AppendLine();
            builder.Append(strValue_DisplayInt);

            CtxHelper.BuilderAppendTextSeparation();
            builder.Append("Display:");
            builder.AppendLine();
            builder.Append(strValue_DisplayFull);

            CtxHelper.BuilderAppendTextSeparation();
            builder.Append("Binary:");
            builder.AppendLine();
            builder.Append(strValue_Binary);

            CtxHelper.BuilderAppendTextSeparation();
            builder.Append("Octal:");
            builder.AppendLine();
            builder.Append(strValue_Octal);

            CtxHelper.BuilderAppendTextSeparation();
            builder.Append("Hexadecimal:");
            builder.AppendLine();
            builder.Append(strValue_Hexadecimal);
        }
        /// <summary>
        /// Always writes the round-trip decimal and the display form. A fraction section and a
        /// degree/minute/second section are added only when their checks pass.
        /// </summary>
        private static void GetFullResultDecimal(INumericData value, StringBuilder builder)
        {
            string strValue_RoundTrip = RawNumStrConverter.ToStringRoundTrip(value.DecimalData);
            string strValue_DisplayFull = RawNumStrConverter.ToStringFull(value.DecimalData);

            builder.Append("Decimal:");
            builder.AppendLine();
            builder.Append(strValue_RoundTrip);

            CtxHelper.BuilderAppendTextSeparation();
            builder.Append("Display:");
            builder.AppendLine();
            builder.Append(strValue_DisplayFull);

            Fraction fraction;
            if (value.Data.IsAllowDisplayFraction(out fraction))
            {
                CtxHelper.BuilderAppendTextSeparation();
                builder.Append("Fraction:");
                builder.AppendLine();
                builder.Append(fraction.Numerator);
                builder.Append('/');
                builder.Append(fraction.Denominator);
            } // if

            DegreeFull degree;
            if (DegreeFull.Create(value.DecimalData, out degree))
            {
                // A value whose minutes and seconds are both zero gets no sexagesimal section, and
                // neither does one whose whole-degree part is 1e10 or larger.
                if (degree.Minute > 0 || degree.Second > 0)
                {
                    if (Math.Abs(degree.Hour) < 1e10)
                    {
                        CtxHelper.BuilderAppendTextSeparation();
                        builder.Append("Sexagesimal:");
                        builder.AppendLine();
                        // The sign comes from IsMinus and is written separately from Hour, before
                        // the degree figure.
                        if (degree.IsMinus) builder.Append('-');
                        builder.Append(degree.Hour);
                        builder.Append("° ");
                        builder.Append(degree.Minute);
                        builder.Append("′ ");
                        builder.Append(degree.Second);
                        builder.Append('″');
                    }                    
                } // if
            } // if
        }
        //==
        public static async void ShowResultRaw()
        {
            INumericData value = m_modeManager.ModeCrt.DataManager.NumResultDisplay;
            string title = CtxHelper.ArrText(E_CONTEXT_MENU.SHOW_RESULT_RAW);

            StringBuilder builder = CtxHelper.CleanBuilder();
            // Values that are integer fractions show the numerator in integer bases. All other
            // values use the decimal layout.
            if (NumericHelper.IsFractionInt(value))
            {
                GetFullResultInteger(value.Data.FractionObj.Numerator, builder);
            }
            else
            {
                GetFullResultDecimal(value, builder);
            }

            // The text must be captured here, because ContextCopy clears and rewrites the same
            // shared builder.
            string txtValue = builder.ToString();
            builder.Clear();

            // "Copy" returns true and puts the full multi-line text on the clipboard with its own
            // confirmation alert.
            bool hasResult = await m_mainPage.DisplayAlert(title, txtValue, "Copy", CtxHelper.TEXT_CANCEL);
            if (hasResult)
            {
                ContextCopy(title, txtValue);
            }
        }
        //==
        public static async void UndoRedoMain()
        {
            UndoManager undoObj = m_modeManager.ModeCrt.DataManager.UndoObj;
            // StartRedo and EndRedo bracket the whole session, so every Undo or Redo picked in the
            // loop happens between them.
            undoObj.StartRedo();

            string result;
            string title;
            bool isQuit;
            do
            {
                // For example, 2 undone steps out of 5 give the title "Undo/Redo. 2/5". The title
                // is rebuilt on each pass, so the counts stay current.
                title = string.Format("{0}. {1}/{2}", CtxHelper.URD_MENU_TITLE, undoObj.UndoCount, undoObj.TotalCount);
                result = await m_mainPage.DisplayActionSheet(title, CtxHelper.TEXT_CANCEL, null, CtxHelper.ArrText(E_MENU_TYPE.UNDO_REDO));
                int resultIdx = Array.IndexOf(CtxHelper.ArrText(E_MENU_TYPE.UNDO_REDO), result);
                if (resultIdx != -1)
                {
                    // After each Undo or Redo the formula is marked dirty and redrawn, and the
                    // sheet reopens until Close is chosen.
                    CtxHelper.Execute((E_UDO_RDO_MENU)resultIdx);

                    // Refresh the screen
                    m_modeManager.ModeCrt.InputReceiver.DispManager.MarkUpdateDisplay_Item(E_UPDATE_DISPLAY_ELEMENT.FORMULA);
                    m_modeManager.ModeCrt.InputReceiver.DispManager.UpdateDisplayAll();
                    isQuit = false;
                }
                else
                {
                    isQuit = true;
                }
            } while (!isQuit);

            undoObj.EndRedo();
        }

        public static void Undo()
        {
            m_modeManager.ModeCrt.DataManager.UndoObj.Undo();
        }

        public static void Redo()
        {
            m_modeManager.ModeCrt.DataManager.UndoObj.Redo();
        }

        //==
        public static async void ShowCopyPasteMenu()
        {
            string result = await m_mainPage.DisplayActionSheet(CtxHelper.CPP_MENU_TITLE, CtxHelper.TEXT_CANCEL, null
                                            , CtxHelper.ArrText(E_MENU_TYPE.COPY_PASTE));
            int resultIdx = Array.IndexOf(CtxHelper.ArrText(E_MENU_TYPE.COPY_PASTE), result);
            if (resultIdx != -1)
            {
                CtxHelper.Execute((E_CPY_PAS_MENU)resultIdx);
            }
        }

        //---
        public static void CopyResult()
        {
            // Copies the displayed result's decimal data in the result-copy format.
            string txtValue = RawNumStrConverter.ToString_ResultCopy(m_modeManager.ModeCrt.DataManager.NumResultDisplay.DecimalData);

            string title = CtxHelper.ArrText(E_CPY_PAS_MENU.COPY_RESULT);
            ContextCopy(title, txtValue);
        }
        private static bool ExecutePasteResult(string text)
        {
            double dblValue;
            // double.TryParse uses the current culture, so the accepted decimal separator follows
            // the device locale. Text it cannot parse returns false, and ContextPaste reports a
            // failure.
            if (double.TryParse(text, out dblValue))
            {
                // The pasted value is validated like a result before it replaces the current result.
                m_modeManager.ModeCrt.DataManager.PasteResult(NumDecimal.Create(dblValue), isValidate: true);

                // Refresh the screen
                m_modeManager.ModeCrt.InputReceiver.DispManager.MarkUpdateDisplay_Item(E_UPDATE_DISPLAY_ELEMENT.RESULT);
                m_modeManager.ModeCrt.InputReceiver.DispManager.UpdateDisplayAll();

                return true;
            }

            return false;
        }
        public static void PasteResult()
        {
            string title = CtxHelper.ArrText(E_CPY_PAS_MENU.PASTE_RESULT);
            // The result entry's menu text is used as the alert title.
            ContextPaste(title, ExecutePasteResult, isNormallyNotifyUser: true);
        }

        //---
        public static void CopyFormula()
        {
            StringBuilder builder = CtxHelper.CleanBuilder();
            m_modeManager.ModeCrt.DataManager.CopyFormula(builder);
            string txtValue = string.Empty;
            // When the mode writes nothing, an empty string is still copied and shown as "Value:
            // []".
            if (builder.Length > 0)
            {
                txtValue = builder.ToString();
            }

            string title = CtxHelper.ArrText(E_CPY_PAS_MENU.COPY_FORMULA);
            ContextCopy(title, txtValue);
        }
        private static bool ExecutePasteFormula(string text)
        {
            // Always returns true, so ContextPaste reports success for any non-empty clipboard
            // text. Problems can surface only as an extra error message.
            m_modeManager.ModeCrt.DataManager.PasteFormula(text);

            // Refresh the screen
            m_modeManager.ModeCrt.InputReceiver.DispManager.MarkUpdateDisplay_Item(E_UPDATE_DISPLAY_ELEMENT.FORMULA);
            m_modeManager.ModeCrt.InputReceiver.DispManager.UpdateDisplayAll();

            return true;
        }
        /// <summary>
        /// Runs the paste without its alert, then shows the shared builder's text with an extra
        /// button that copies the list of pastable characters.
        /// </summary>
        public static async void PasteFormula()
        {
            // isNormallyNotifyUser: false, we will show this message inside the code below, with a suggestion at the end :D
            ContextPaste(null, ExecutePasteFormula, isNormallyNotifyUser: false);

            string title = CtxHelper.ArrText(E_CPY_PAS_MENU.PASTE_FORMULA);
            // Reads whatever ContextPaste left in the shared builder, without clearing it first.
            string txtValue = CtxHelper.GetCrtStringInBuilder();
            bool hasResult = await m_mainPage.DisplayAlert(title, txtValue, "Copy pastable characters", CtxHelper.TEXT_CANCEL);
            if (hasResult)
            {
                StringBuilder builder = CtxHelper.CleanBuilder();
                // The help text is built in the shared builder after it is cleared, then copied
                // through ContextCopy, which clears it again.
                PASTABLE_CHAR_HELP.AppendHelp(builder);
                string txtValuePastableHelp = builder.ToString();

                ContextCopy("Copy pastable characters", txtValuePastableHelp);
            }
        }

        //---
        public static void CopyFormulaCode()
        {
            StringBuilder builder = CtxHelper.CleanBuilder();
            // Same flow as CopyFormula, but the mode writes its formula-code form.
            m_modeManager.ModeCrt.DataManager.CopyFormulaCode(builder);
            string txtValue = string.Empty;
            if (builder.Length > 0)
            {
                txtValue = builder.ToString();
            }

            string title = CtxHelper.ArrText(E_CPY_PAS_MENU.COPY_FORMULA_CODE);
            ContextCopy(title, txtValue);
        }
        private static bool ExecutePasteFormulaCode(string text)
        {
            // Like ExecutePasteFormula, this always reports success once the text has been handed
            // to the mode.
            m_modeManager.ModeCrt.DataManager.PasteFormulaCode(text);

            // Refresh the screen
            m_modeManager.ModeCrt.InputReceiver.DispManager.MarkUpdateDisplay_Item(E_UPDATE_DISPLAY_ELEMENT.FORMULA);
            m_modeManager.ModeCrt.InputReceiver.DispManager.UpdateDisplayAll();

            return true;
        }
        public static void PasteFormulaCode()
        {
            string title = CtxHelper.ArrText(E_CPY_PAS_MENU.PASTE_FORMULA_CODE);
            ContextPaste(title, ExecutePasteFormulaCode, isNormallyNotifyUser: true);
        }

        //===========
    }
}
