/*
 * Builds the context menu shared by every CalcEqnUx instance: copy and paste of the equation
 * matrix, copy of the solution vector, a preview-zoom submenu and the dimension-limiter toggle.
 * The static constructor lists labels and actions in matching order. Every action looks up the
 * active mode through TallenixMaster.ModeManager; if that is not a CalcEqnUx, it only raises the
 * empty-button notice. Otherwise it hands the mode's own methods to the shared CalcContextMenu
 * helpers.
 */
using System;
using Calculator.Mode.Calc.Eqn;

namespace Calculator.Mode.Calc.Eqn.SpecialCtx
{
    internal class CalcEqnUx_ContextMenu
    {
        #region CONTEXT MENU CONST
        private static ModeContextMenu s_specialContextMenu;
        private const string COPY_EQN = "Copy Eqn (Matrix)";
        private const string PASTE_EQN = "Paste Eqn (Matrix)";
        private const string COPY_SOLUTION = "Copy Solution (Vector)";
        
        /// <summary>
        /// Entries of the Preview Zoom submenu, matched by index with s_arrActPreviewZoom.
        /// </summary>
        private static string[] s_arrTextPreviewZoom = 
        {
            CalcEqnUx.PREVIEW_ZOOM_EQN,
            CalcEqnUx.PREVIEW_ZOOM_SOLUTION
        };
        private static Action[] s_arrActPreviewZoom =
        {
            PreviewZoomEqn,
            PreviewZoomSolution
        };
        #endregion CONTEXT MENU CONST

        public static ModeContextMenu SpecialContextMenu 
        { 
            get { return s_specialContextMenu; }
        }

        static CalcEqnUx_ContextMenu() 
        {
            string[] btnPressText = 
            {
                COPY_EQN,
                PASTE_EQN,
                COPY_SOLUTION,
                "Preview Zoom",
                "Dimension Limiter"
            };

            // The limiter toggle reads and flips the static flag on CalcEqnUx, so it affects every
            // instance at the next count entry.
            Action[] btnPressAction =
            {
                CopyEqn,
                PasteEqn,
                CopySolution,
                () => {CalcContextMenu.ContextMenuMain.MenuExecute("Preview Zoom", s_arrTextPreviewZoom, s_arrActPreviewZoom);},
                () => {CalcContextMenu.ContextMenuMain.MenuToggle("Dimension Limiter", CalcEqnUx.GetDimLimiter, CalcEqnUx.SwitchDimLimiter);}
            };

            s_specialContextMenu = new ModeContextMenu(btnPressText, btnPressAction);
        }

        /// <summary>
        /// async void so it can await the alert; when CopyEqnData returns false, the builder text
        /// is shown in the alert instead of being copied.
        /// </summary>
        private static async void CopyEqn() 
        {
            var ctx = TallenixMaster.ModeManager.ModeCrt as CalcEqnUx;
            if (ctx != null) 
            {
                var stb = CalcContextMenu.CtxHelper.CleanBuilder();
                if (ctx.CopyEqnData(stb)) {
                    CalcContextMenu.ContextMenuMain.ContextCopy(COPY_EQN, stb.ToString());
                }
                else 
                {
                    await CalcContextMenu.ContextMenuMain.MainPage.DisplayAlert(COPY_EQN, stb.ToString(), "Close");
                }
            }
            else 
            {
                TallenixMaster.ModeManager.ModeCrt.NotifyEmptyBtn();
            }
        }

        private static void PasteEqn() 
        {
            var ctx = TallenixMaster.ModeManager.ModeCrt as CalcEqnUx;
            if (ctx != null) {
                // PasteEqnData is handed over as the callback that receives the text; its false
                // result covers both unparseable text and a matrix of the wrong shape.
                CalcContextMenu.ContextMenuMain.ContextPaste(PASTE_EQN, ctx.PasteEqnData, true);
            }
            else 
            {
                TallenixMaster.ModeManager.ModeCrt.NotifyEmptyBtn();
            }
        }

        private static async void CopySolution() 
        {
            var ctx = TallenixMaster.ModeManager.ModeCrt as CalcEqnUx;
            if (ctx != null) 
            {
                var stb = CalcContextMenu.CtxHelper.CleanBuilder();
                if (ctx.CopySolutionData(stb)) {
                    CalcContextMenu.ContextMenuMain.ContextCopy(COPY_SOLUTION, stb.ToString());
                }
                else 
                {
                    // Outside the result-navigation state this alert shows 'Error: Not solution
                    // screen.'
                    await CalcContextMenu.ContextMenuMain.MainPage.DisplayAlert(COPY_SOLUTION, stb.ToString(), "Close");
                }
            }
            else 
            {
                TallenixMaster.ModeManager.ModeCrt.NotifyEmptyBtn();
            }
        }

        
        private static void PreviewZoomEqn() 
        {
            var ctx = TallenixMaster.ModeManager.ModeCrt as CalcEqnUx;
            if (ctx == null) 
            {
                TallenixMaster.ModeManager.ModeCrt.NotifyEmptyBtn();
                return;
            }

            // The helper receives the popup sample, the menu label, the apply action and the 2D
            // zoom choices, all bound to the current mode instance.
            CalcContextMenu.ContextMenuMain.MenuPreviewZoom(
                ctx.PrintPreviewZoomStatusFull_Eqn,
                ctx.PrintPreviewZoomStatusShort_Eqn,
                ctx.ExecutePreviewZoom_Eqn,
                SSDim.ArrPreview2DZoomText);
        }

        private static void PreviewZoomSolution() 
        {
            var ctx = TallenixMaster.ModeManager.ModeCrt as CalcEqnUx;
            if (ctx == null) 
            {
                TallenixMaster.ModeManager.ModeCrt.NotifyEmptyBtn();
                return;
            }

            // Same wiring for the roots preview, with the 1D zoom choices.
            CalcContextMenu.ContextMenuMain.MenuPreviewZoom(
                ctx.PrintPreviewZoomStatusFull_Solution,
                ctx.PrintPreviewZoomStatusShort_Solution,
                ctx.ExecutePreviewZoom_Solution,
                SSDim.ArrPreview1DZoomText);
        }
    }
}
