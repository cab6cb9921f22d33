/*
 * Builds a static context menu with two entries for the complex mode: copy the current result as a
 * two-element vector, and paste such a vector back as the result. Copy reads the active mode's
 * result and writes [real, imaginary] into a shared builder when the result has a nonzero
 * imaginary part. Otherwise it writes an error text that is shown in an alert. Paste parses text
 * into a one-dimensional array, requires exactly two numbers, stores them as a complex result,
 * then marks and redraws the result display.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Xamarin.Forms;

namespace Calculator.Mode.Calc.Complx.SpecialCtx
{
    internal class CalcComplx_ContextMenu
    {
        static ModeContextMenu s_specialContextMenu;
        const string COMPLX = "Complx";
        const string COPY_RESULT = "Copy Complx Result (Vector)";
        const string PASTE_RESULT = "Paste Complx Result (Vector)";

        public static ModeContextMenu SpecialContextMenu
        {
            get
            {
                return s_specialContextMenu;
            }
        }

        static CalcComplx_ContextMenu()
        {
            // Labels and actions are paired by index, so the two arrays must stay in the same
            // order and length.
            string[] arr = {
                            COPY_RESULT,
                            PASTE_RESULT
                        };
            Action[] sub = {
                            CopyResult,
                            PasteResult
                        };

            s_specialContextMenu =
                    new ModeContextMenu(arr, sub);
        }

        private static bool ExecuteCopyResult(StringBuilder builder)
        {
            IDataManager dataManager = TallenixMaster.ModeManager.ModeCrt.DataManager;
            INumericData numResult = dataManager.NumResult;

            // Only a result with a nonzero imaginary part is copied. A real result falls through
            // to the error text below.
            if (SMathBasicComplex.IsReallyComplex(numResult))
            {
                return SSDim.AppendArray1D(
                            new INumericData[2]
                            { numResult.Real, numResult.Imaginary },
                            builder
                        );
            }

            // The message goes into the same builder, so CopyResult can show it in the alert when
            // this method returns false.
            builder.AppendFormat("Error: Result (i.e. '{0}') ≠ {1}",
                                RawNumStrConverter.ToString_DisplayFloat(
                                    dataManager.NumResultDisplay.DecimalData
                                    ),
                                COMPLX);
            return false;
        }

        private static bool ExecutePasteResult(string text)
        {
            List<double> dblX;
            // On a parse failure this method sets no message of its own.
            if (!SSDim.PasteArray1D(text, out dblX))
            {
                return false;
            }

            if (dblX.Count != 2)
            {
                CalcContextMenu.CtxHelper.SetExtraErrorMsg(string.Format(
                                    "Error: Vector's Dimension (i.e. '{0}') ≠ 2",
                                    dblX.Count)
                                );
                return false;
            }

            // The value is always built as a complex number, even when the second element is 0.
            NumComplex val = NumComplex.CreateComplex(
                                           NumDecimal.Create(dblX[0]),
                                           NumDecimal.Create(dblX[1])
                                       );

            IMode mode = TallenixMaster.ModeManager.ModeCrt;
            IDataManager dataManager = mode.DataManager;
            dataManager.PasteResult(val, true);

            IInputReceiver inpRcv = mode.InputReceiver;
            // The result element is marked before UpdateDisplayAll so the pasted value is redrawn.
            inpRcv.DispManager.MarkUpdateDisplay_Item(E_UPDATE_DISPLAY_ELEMENT.RESULT);
            inpRcv.DispManager.UpdateDisplayAll();

            return true;
        }

        /// <summary>
        /// Takes the builder from CleanBuilder, so no text is left from an earlier action. On
        /// success the text is copied. On failure the error text is shown in an alert that is
        /// awaited.
        /// </summary>
        static async void CopyResult()
        {
            StringBuilder builder = CalcContextMenu.CtxHelper.CleanBuilder();

            if (ExecuteCopyResult(builder))
            {
                CalcContextMenu.ContextMenuMain.ContextCopy(COPY_RESULT, builder.ToString());
                return;
            }

            await CalcContextMenu.ContextMenuMain.MainPage.DisplayAlert(COPY_RESULT, builder.ToString(), "Close");
        }

        static void PasteResult()
        {
            // ContextPaste supplies the text, and ExecutePasteResult returns false to reject it.
            CalcContextMenu.ContextMenuMain.ContextPaste(PASTE_RESULT, ExecutePasteResult, true);
        }
    }
}
