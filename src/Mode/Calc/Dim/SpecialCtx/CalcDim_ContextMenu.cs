/*
 * Builds the matrix/vector mode's extra context menu once, from a label array and an action array
 * kept in matching order. Each action first checks that the current mode is CalcDim. If it is not,
 * the action calls NotifyEmptyBtn, so no CalcDim-specific member is called while another mode is
 * active.
 */
using System;
using Xamarin.Forms;

namespace Calculator.Mode.Calc.Dim.SpecialCtx
{
    /// <summary>
    /// Provides special context menu for dimension mode.
    /// </summary>
    internal class CalcDim_ContextMenu
    {
        //constants
        static ModeContextMenu s_specialContextMenu;
        const string COPY_RESULT = "Copy Result (Matrix/Vector)";
        const string PASTE_RESULT = "Paste Result (Matrix/Vector)";
        #region property
        public static ModeContextMenu SpecialContextMenu
        {
            get
            {
                return s_specialContextMenu;
            }
        }
        #endregion property
        static CalcDim_ContextMenu()
        {
            string[] arrText = { COPY_RESULT, PASTE_RESULT, "Preview Zoom", "Dimension Limiter" };
            // The fourth action toggles the dimension limiter using DimCommon's getter and switch.
            // Its label repeats the string in arrText, so edit both together to keep them the
            // same.
            Action[] arrAction = { CopyResult, PasteResult, PreviewZoomMain,
                () => CalcContextMenu.ContextMenuMain.MenuToggle("Dimension Limiter", DimCommon.GetDimLimiter, DimCommon.SwitchDimLimiter) };
            s_specialContextMenu = new ModeContextMenu(arrText, arrAction);
        }
        /// <summary>
        /// mode.CopyResult writes into the builder either the text to copy or, when it returns
        /// false, a message. That message is then shown in an alert instead of the copy menu.
        /// </summary>
        static async void CopyResult()
        {
            if (TallenixMaster.ModeManager.ModeCrt is CalcDim mode)
            {
                var builder = CalcContextMenu.CtxHelper.CleanBuilder();
                //if copy result ok -> open context menu for result
                if (mode.CopyResult(builder))
                {
                    CalcContextMenu.ContextMenuMain.ContextCopy(COPY_RESULT, builder.ToString());
                }
                else
                {
                    //else, show alert
                    await CalcContextMenu.ContextMenuMain.MainPage.DisplayAlert(COPY_RESULT, builder.ToString(), "Close");
                }
            }
            else
            {
                TallenixMaster.ModeManager.ModeCrt.NotifyEmptyBtn();
            }
        }
        static void PasteResult()
        {
            if (TallenixMaster.ModeManager.ModeCrt is CalcDim mode)
            {
                CalcContextMenu.ContextMenuMain.ContextPaste(PASTE_RESULT, mode.PasteResult, true);
            }
            else
            {
                TallenixMaster.ModeManager.ModeCrt.NotifyEmptyBtn();
            }
        }
        static void PreviewZoomMain()
        {
            if (TallenixMaster.ModeManager.ModeCrt is not CalcDim mode)
            {
                TallenixMaster.ModeManager.ModeCrt.NotifyEmptyBtn();
                return;
            }
            CalcContextMenu.ContextMenuMain.MenuPreviewZoom(mode.PrintPreviewZoomStatusFull, mode.PrintPreviewZoomStatusShort,
                mode.ExecutePreviewZoom, mode.ArrPreviewZoomText);
        }
    }
}
