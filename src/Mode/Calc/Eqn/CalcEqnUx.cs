/*
 * Runs a linear-equation mode. The user first enters how many unknowns there are. They then fill a
 * grid in which each row holds one equation's coefficients, followed in the last column by its
 * right-hand side, and finally solve it and step through the roots. The count prompt's final-solve
 * callback resizes the solver and both prompt arrays. The input receiver edits the grid and calls
 * FinalSolve on the last cell, which copies the grid into the solver and enters result navigation.
 * UNKNOWNS_X is read from the solver's root array, so the solver must be initialised before any
 * report or count comparison. Text previews of the grid and roots are reprinted after each move
 * and can be zoomed, copied or pasted through the context menu.
 */
using System.Text;
using Calculator.Mode.Calc.Complx;
using Calculator.Mode.Calc.Comp;

namespace Calculator.Mode.Calc.Eqn 
{
    internal class CalcEqnUx : CalcBase
    {
        #region FIELDS

        private const int DEFAULT_1D_PREVIEW_COL_COUNT = 10;
        private const int DEFAULT_2D_PREVIEW_ROW_COUNT = 4;
        private const int DEFAULT_2D_PREVIEW_COL_COUNT = 5;
        /// <summary>
        /// Shared by every instance and toggled from the context menu; it only changes
        /// MAX_UNKNOWNS_X, so an existing grid keeps its size until the count is entered again.
        /// </summary>
        private static bool s_isDimLimiter = true;
        
        private const int DEFAULT_UNKNOWNS_X = 4;
        private const int PROMPT_IDX_UNKNOWNS_X = 0;
        private const int MIN_UNKNOWNS_X = 2;
        /// <summary>
        /// Upper bound for the unknowns count: 20 while the limiter is on, otherwise int.MaxValue.
        /// </summary>
        private static int MAX_UNKNOWNS_X
        {
            get
            {
                return s_isDimLimiter ? 20 : int.MaxValue;
            }
        }
       
        /// <summary>
        /// Window sizes for the long-report previews: how many roots, and how many grid rows and
        /// columns, are shown around the cursor; the preview-zoom menu changes them.
        /// </summary>
        private int m_preview1DColCount = DEFAULT_1D_PREVIEW_COL_COUNT;
        private int m_preview2DRowCount = DEFAULT_2D_PREVIEW_ROW_COUNT;
        private int m_preview2DColCount = DEFAULT_2D_PREVIEW_COL_COUNT;

        #region DISP PROMPT

        /// <summary>
        /// Format pieces shared by the live previews and the zoom samples; a grid row prints as '1
        /// (u1) + 2 (u2) = 3' and roots are joined by STR_SOL_MID.
        /// </summary>
        private const string FORMAT_UNKNOWNS = "Unknowns {0}: ";
        private const string FORMAT_EQN = "eqn #{0}";
        private const string FORMAT_SOLUTION = "(u{0})";
        private const string STR_EQN_MID = " + ";
        private const string STR_EQN_END = " = ";
        private const string STR_SOL_MID = ";   ";
        private const string STR_SOL_END = " ";

        /// <summary>
        /// Display label handed with the grid data to SetPromptDataOnly; s_dispRecall plays the
        /// same part for the roots.
        /// </summary>
        private static E_BLOCK_ITEM[] s_dispPrompt = 
        {
            E_BLOCK_ITEM.LTR_LWC_I,
        };

        private static E_BLOCK_ITEM[] s_dispRecall = 
        {
            E_BLOCK_ITEM.LTR_LWC_U,
        };
        #endregion DISP PROMPT

        /// <summary>
        /// m_smPromptDim drives the count prompt, whose value lives in m_promptDim at
        /// PROMPT_IDX_UNKNOWNS_X; m_lstPrompt is the equation grid and m_lstRecall the root vector
        /// shown during result navigation.
        /// </summary>
        private SmPromptSimple m_smPromptDim;
        private PromptCollection m_promptDim;
        private PromptArr2D m_lstPrompt;
        private PromptArr1D m_lstRecall;
        private UnknownsSolver m_unkSolver;
        private SmNavResult m_smNavResult;
        #endregion FIELDS

        #region Unknowns
        /// <summary>
        /// The current count is taken from the solver's root array rather than the prompt, so it
        /// reflects the last count actually applied.
        /// </summary>
        private int UNKNOWNS_X { get { return m_unkSolver.ArrRoot.Length; } }
        
        #endregion

        #region Dim Limiter
        /// <summary>
        /// Used with GetDimLimiter as the toggle and state query of the 'Dimension Limiter' menu
        /// entry.
        /// </summary>
        public static void SwitchDimLimiter() 
        {
            s_isDimLimiter = !s_isDimLimiter;
        }

        public static bool GetDimLimiter() 
        {
            return s_isDimLimiter;
        }
        #endregion

        /// <summary>
        /// m_lstRecall, m_promptDim and m_lstPrompt are assigned only in InitDataAndDispManager, so
        /// that override has to have run before this body uses them. The mode starts by opening the
        /// count prompt.
        /// </summary>
        public CalcEqnUx (ModeManager modeManager) : base(modeManager) 
        {
            m_unkSolver = new UnknownsSolver();
            m_smNavResult = new SmNavResultEqnUx(this, m_lstRecall);
            // Each time the user moves between roots in the result state, the roots preview is
            // reprinted.
            m_smNavResult.SetEventNewResultNavigated(ReportPrintNavigate_Solution);

            // The solver is initialised before anything reads UNKNOWNS_X, which depends on its
            // root array.
            SetupUnknows(DEFAULT_UNKNOWNS_X);
            // The count prompt starts at the same default that SetupUnknows just applied, so
            // confirming it unchanged does not rebuild the grid.
            m_promptDim.AddPrompt(CalcBase_MenuData.DISP_UNKNOWNS_X, NumDecimal.Create(DEFAULT_UNKNOWNS_X));

            m_smPromptDim = new SmPromptSimple(this, m_dataManager.LstPrompt);
            // Entering the count is not kept in history, and confirming it runs
            // SetupUnknownsAfterPrompting.
            m_smPromptDim.SetIsStoreHistory(false);
            m_smPromptDim.SetFuncFinalSolve(SetupUnknownsAfterPrompting);
            OpenMenuSetupUnknowns();
        }

        protected override void EventAfterSetToThisMode() 
        {
            // Only when neither the count prompt nor result navigation owns input does returning
            // to this mode re-enable prompt editing and refocus the grid.
            if(InputReceiver == DefaultInputReceiver)
            {
                this.m_dataManager.IsPromptMode = true;
                this.m_dataManager.IsAllowNavPrompt = true;
                SetFocusOnLstPrompt();
            }
        }

        private void SetFocusOnLstPrompt() 
        {
            this.m_lstPrompt.FocusThisPrompt();
            this.m_lstPrompt.ApplyPromptValueToResult();
        }

        #region SETUP_UNKNOWNS

        private void OpenMenuSetupUnknowns() 
        {
            // Focus moves to the count prompt before its state machine takes over input, so the
            // value being edited is the count.
            m_promptDim.FocusThisPrompt();
            m_smPromptDim.EnterThisMode();
        }

        private bool SetupUnknownsAfterPrompting(bool isStoreHistory) 
        {
            // The prompt holds a decimal, so fractional and out-of-range counts can arrive here.
            var valueRaw = m_promptDim.GetPromptValue(PROMPT_IDX_UNKNOWNS_X).DecimalData;
            // The entry is clamped and then truncated to an int, so a count beyond the int range
            // is never cast. For example, 25.7 becomes 20 (limiter on); the differing raw value
            // triggers the popup and the prompt is rewritten to 20.
            var value = (int) SSMath.Clamp(valueRaw, MIN_UNKNOWNS_X, MAX_UNKNOWNS_X);
            // Any difference, from clamping or from dropping a fraction, is reported and written
            // back; an in-range whole number such as 3 passes silently.
            if (valueRaw - value != 0) 
            {
                m_tallenixUI.TriggerPopupMsg(string.Format("X = {2} → {3} (X∈[{0}, {1}])", MIN_UNKNOWNS_X, MAX_UNKNOWNS_X, valueRaw, value));
                m_promptDim.EditPromptValue(NumDecimal.Create(value));
            }
            // Rebuilding zeroes every cell, so it happens only when the count changes; confirming
            // the same count keeps the entered coefficients.
            if (value != UNKNOWNS_X)
            {
                SetupUnknows(value);
                m_lstPrompt.ApplyPromptValueToResult();
            }
            // The grid preview is shown after every confirmation, changed or not.
            ReportPrintNavigate_Eqn();
            return true;
        }

        /// <summary>
        /// Resizes the solver and gives both prompts zero-filled arrays. The grid gets a new array
        /// shaped like the solver's matrix, which FinalSolve later copies into that matrix, while
        /// the recall prompt is given the solver's own root array.
        /// </summary>
        private void SetupUnknows(int unkCount) 
        {
            m_unkSolver.Init(unkCount);
            var arrAlt1 = m_unkSolver.Matrix;
            var arrRaw1 = new INumericData[arrAlt1.GetLength(0), arrAlt1.GetLength(1)];
            var arrRaw2 = m_unkSolver.ArrRoot;
            // Filling with zero gives every cell a value before it is displayed, copied or solved.
            SS.AssignArray2DWithValue<INumericData>(arrRaw1, NumDecimal.Zero);
            SS.AssignArray1DWithValue<INumericData>(arrRaw2, NumDecimal.Zero);

            m_lstPrompt.SetPromptDataOnly(s_dispPrompt, arrRaw1);
            m_lstRecall.SetPromptDataOnly(s_dispRecall, arrRaw2);
        }

        /// <summary>
        /// Installs a pasted grid, which PasteEqnData has checked to have one more column than
        /// rows. The solver and root vector are rebuilt, and the count prompt updated, only when
        /// the row count differs from UNKNOWNS_X. The grid always takes the pasted array, then an
        /// AC press goes through the current input receiver and the whole display is redrawn.
        /// </summary>
        private void SetupUnknows(INumericData[,] arr2D) 
        {
            var arr1Len = arr2D.GetLength(0);

            if (arr1Len != UNKNOWNS_X) 
            {
                m_unkSolver.Init(arr1Len);
                var arrRaw2 = m_unkSolver.ArrRoot;
                SS.AssignArray1DWithValue<INumericData>(arrRaw2, NumDecimal.Zero);
                m_lstRecall.SetPromptDataOnly(s_dispRecall, arrRaw2);

                m_promptDim.EditPromptValue(NumDecimal.Create(arr1Len));
            }

            m_lstPrompt.SetPromptDataOnly(s_dispPrompt, arr2D);
            
            InputReceiver.Click(E_BTN_HARD.BTN_G0A_AC);
            InputReceiver.DispManager.UpdateDisplayAll();
        }

        #endregion

        #region INIT

        /// <summary>
        /// Besides creating the data manager, default receiver and solver, this caches the count
        /// prompt list, the 2D equation grid and the 1D recall vector that the rest of the mode
        /// works on.
        /// </summary>
        protected override void InitDataAndDispManager(out CalcBase_DataManager dataManager, out IInputReceiver defaultInpReceiver, out ICalcSolver solver) 
        {
            dataManager = new CalcBase_DataManager(Comp.IKey.Map, Comp.IKey.Data);
            defaultInpReceiver = new CalcEqnUx_InputReceiver(this);
            solver = new CalcBase_Solver(this);

            m_promptDim = dataManager.LstPrompt;
            m_lstPrompt = dataManager.ObjPrompt.DataArr2D;
            m_lstRecall = dataManager.ObjRecall.DataArr1D;
        }

        #endregion INIT

        #region METHODS

        /// <summary>
        /// Wipes all entered data and goes back to asking for the count; used by AC/ON and after a
        /// failed solve.
        /// </summary>
        public void ClearEqn() 
        {
            m_dataManager.ClearAll();
            OpenMenuSetupUnknowns();
        }

        /// <summary>
        /// Called when = is pressed on the last grid cell; the grid values are copied into the
        /// solver's matrix before SolveGaussian runs on it.
        /// </summary>
        public void FinalSolve() 
        {
            SS.CopyArrayAlt(m_lstPrompt.ArrValueRaw, m_unkSolver.Matrix);
            // 0 leads to result navigation over the roots; 1 and 2 report infinite or no
            // solutions.
            switch (m_unkSolver.SolveGaussian()) 
            {
                case 0:
                    m_lstRecall.FocusThisPrompt();
                    m_smNavResult.EnterThisMode();
                    break;

                case 1:
                    NotifyNoSolution("Infinite Solutions");
                    break;

                case 2:
                    NotifyNoSolution("No Solution");
                    break;
            }
        }

        private void NotifyNoSolution(string msg) 
        {
            // Clearing first puts the user back at the count prompt before the math error and the
            // specific popup are shown.
            ClearEqn();
            ShowError(E_COMMON_ERROR_DISP.MATH_ERROR, 0);
            m_tallenixUI.TriggerPopupMsg(msg);
        }
        
        // CONTEXT MENU

        public bool CopyEqnData(StringBuilder builder) 
        {
            // The boolean from SSDim goes to the context menu, which copies the builder text on
            // true and shows it in an alert on false.
            return SSDim.AppendArray2D(m_lstPrompt.ArrValueRaw, builder);
        }

        public bool PasteEqnData(string text) 
        {
            INumericData[,] data;
            if (SSDim.PasteArray2D(text, out data)) 
            {
                var len1 = data.GetLength(0);
                var len2 = data.GetLength(1);

                // A system of n unknowns needs n rows and n + 1 columns: a 2 by 3 matrix is
                // accepted, while a 3 by 3 one is rejected with '(3 + 1 ≠ 3)'.
                if (len1 + 1 == len2) 
                {
                    SetupUnknows(data);
                }
                else 
                {
                    CalcContextMenu.CtxHelper.SetExtraErrorMsg(string.Format("Matrix[{0}, {1}]; Error: 'row + 1' must equal 'col' ({0} + 1 ≠ {1})", len1, len2));
                    return false;
                }
                return true;
            }
            // Text SSDim cannot parse returns false without an extra message.
            return false;
        }

        public bool CopySolutionData(StringBuilder builder) 
        {
            // Roots are copied only while the result-navigation state owns input; otherwise the
            // error text goes into the builder for the menu's alert.
            if (InputReceiver == m_smNavResult) 
            {
                return SSDim.AppendArray1D(m_unkSolver.ArrRoot, builder);
            }
            builder.Append("Error: Not solution screen.");
            return false;
        }

        /// <summary>
        /// Builds a text preview of the grid window around the cursor. GetDisplayRange gives a
        /// start and an exclusive end for rows and for columns, sized by the zoom settings. Dot
        /// markers are printed on each side whose show-dot flag is set. The header shows the count
        /// and the one-based equation number, e.g. 'Unknowns 3: eqn #2'.
        /// </summary>
        public void ReportPrintNavigate_Eqn() 
        {
            var stb = m_tallenixUI.CleanBuilderForLongReport();

            var arrAlt = this.m_lstPrompt.ArrValueRaw;
            var arrAltRow = this.m_lstPrompt.IdxRow;
            var arrAltCol = this.m_lstPrompt.IdxCol;
            var arrAltLenRow = arrAlt.GetLength(0);
            var arrAltLenCol = arrAlt.GetLength(1);
            // arrAltEndCol is the right-hand-side column, which gets no unknown label;
            // arrAltEnd2Col is the last coefficient, followed by ' = ' instead of ' + '.
            var arrAltEndCol = arrAltLenCol - 1;
            var arrAltEnd2Col = arrAltLenCol - 2;

            int previewStart1R, previewEnd1R;
            SSDim.GetDisplayRange(m_preview2DRowCount, arrAltRow, arrAltLenRow, out previewStart1R, out previewEnd1R);
            bool showDot1R, showDot2R;
            SSDim.GetDisplayRange_ShowDot(arrAltLenRow, previewStart1R, previewEnd1R, out showDot1R, out showDot2R);

            int previewStart1C, previewEnd1C;
            SSDim.GetDisplayRange(m_preview2DColCount, arrAltCol, arrAltLenCol, out previewStart1C, out previewEnd1C);
            bool showDot1C, showDot2C;
            SSDim.GetDisplayRange_ShowDot(arrAltLenCol, previewStart1C, previewEnd1C, out showDot1C, out showDot2C);
            
            stb.AppendFormat(FORMAT_UNKNOWNS, UNKNOWNS_X);
            stb.AppendFormat(FORMAT_EQN, SS.ZeroBaseToOneBase(arrAltRow));
            
            stb.AppendLine();

            if (showDot1R) 
            {
                stb.Append("..........");
                stb.AppendLine();
            }
            
            string disp;
            for (int i = previewStart1R; i < previewEnd1R; i++) 
            {
                if (showDot1C) 
                {
                    stb.Append("...");
                }
                
                for (int j = previewStart1C; j < previewEnd1C; j++) 
                {
                    disp = RawNumStrConverter.ToString_DisplayFloat(arrAlt[i,j].DecimalData);
                    // The cell under the cursor is wrapped in angle brackets, e.g. '<2>'.
                    if (i == arrAltRow && j == arrAltCol) 
                    {
                        stb.AppendFormat("<{0}>", disp);
                    }
                    else 
                    {
                        stb.Append(disp);                     
                    }
                    
                    // For a 3-column row '1 2 3' this yields '1 (u1) + 2 (u2) = 3'.
                    if (j < arrAltEndCol) 
                    {
                        stb.Append(' ');
                        stb.AppendFormat(FORMAT_SOLUTION, SS.ZeroBaseToOneBase(j));
                        if (j < arrAltEnd2Col) 
                        {
                            stb.Append(STR_EQN_MID);
                        }
                        else 
                        {
                            stb.Append(STR_EQN_END);
                        }
                    }
                }
                if (showDot2C) 
                {
                    stb.Append("...");
                }
                stb.AppendLine();
            }
            
            if (showDot2R) 
            {
                stb.Append("..........");
            }
            m_tallenixUI.TriggerPopupLongReport(stb.ToString());
        }

        #region Solution Navigate
        
        /// <summary>
        /// Same scheme for the roots: a 1D window around the recall index, values joined by ';   '
        /// with a trailing space after the last root, e.g. '1;   &lt;2&gt;;   3 ' for three roots
        /// with the cursor on the second.
        /// </summary>
        private void ReportPrintNavigate_Solution() 
        {
            var stb = m_tallenixUI.CleanBuilderForLongReport();

            var arrAlt = this.m_unkSolver.ArrRoot;
            var arrAltIdx1D = this.m_lstRecall.Idx;
            var arrAltLen1D = arrAlt.Length;
            var arrAltEnd1D = arrAltLen1D - 1;
            
            int previewStart1D, previewEnd1D;
            SSDim.GetDisplayRange(m_preview1DColCount, arrAltIdx1D, arrAltLen1D, out previewStart1D, out previewEnd1D);
            bool showDot1D, showDot2D;
            SSDim.GetDisplayRange_ShowDot(arrAltLen1D, previewStart1D, previewEnd1D, out showDot1D, out showDot2D);

            stb.AppendFormat(FORMAT_UNKNOWNS, UNKNOWNS_X);
            stb.AppendFormat(FORMAT_SOLUTION, SS.ZeroBaseToOneBase(arrAltIdx1D));
            
            stb.AppendLine();

            if (showDot1D) 
            {
                stb.Append("...");
            }
            
            string disp;
            for (int i = previewStart1D; i < previewEnd1D; i++) 
            {
                disp = RawNumStrConverter.ToString_DisplayFloat(arrAlt[i].DecimalData);
                if (i == arrAltIdx1D) 
                {
                    stb.AppendFormat("<{0}>", disp);
                }
                else 
                {
                    stb.Append(disp);                     
                }
                
                if (i != arrAltEnd1D) 
                {
                    stb.Append(STR_SOL_MID);
                }
                else 
                {
                    stb.Append(STR_SOL_END);
                }
            }
            if (showDot2D) 
            {
                stb.Append("...");
            }
            m_tallenixUI.TriggerPopupLongReport(stb.ToString());
        }
        #endregion

        #region Preview Zoom

        public const string PREVIEW_ZOOM_EQN = "Preview Zoom EQN";
        /// <summary>
        /// Menu label with the current zoom, e.g. 'Preview Zoom EQN: 4 5' at the defaults.
        /// </summary>
        public string PrintPreviewZoomStatusShort_Eqn() // for menu
        {
            return string.Format("{0}: {1} {2}", PREVIEW_ZOOM_EQN, m_preview2DRowCount, m_preview2DColCount);
        }

        public const string PREVIEW_ZOOM_SOLUTION = "Preview Zoom SOLUTION";
        public string PrintPreviewZoomStatusShort_Solution() // for menu
        {
            return string.Format("{0}: {1}", PREVIEW_ZOOM_SOLUTION, m_preview1DColCount);
        }
        
        /// <summary>
        /// Sample layout for the zoom popup: a block of the current row and column counts filled
        /// with zeros and '∞' placeholders, framed by dot markers.
        /// </summary>
        public string PrintPreviewZoomStatusFull_Eqn() // for popup
        {
            var stb = CalcContextMenu.CtxHelper.CleanBuilder();
            stb.AppendFormat("{0} {1}", m_preview2DRowCount, m_preview2DColCount);
            stb.AppendLine();
            stb.AppendFormat(FORMAT_UNKNOWNS, '∞');
            stb.AppendFormat(FORMAT_EQN, '∞');
            stb.AppendLine();
            
            stb.Append("..........");
            stb.AppendLine();
            for (int i = 0; i < m_preview2DRowCount; i++) 
            {
                for (int j = 0; j < m_preview2DColCount; j++) 
                {
                    stb.Append("0 ");
                    stb.AppendFormat(FORMAT_SOLUTION, '∞');
                    stb.Append(STR_EQN_MID);
                }
                stb.Append("...");
                stb.AppendLine();
            }
            
            stb.Append("..........");
            return stb.ToString();
        }

        /// <summary>
        /// Same sample for the roots, one zero per shown column.
        /// </summary>
        public string PrintPreviewZoomStatusFull_Solution() // for popup
        {
            var stb = CalcContextMenu.CtxHelper.CleanBuilder();
            stb.Append(m_preview1DColCount);
            stb.AppendLine();
            stb.AppendFormat(FORMAT_UNKNOWNS, '∞');
            stb.AppendFormat(FORMAT_SOLUTION, '∞');

            stb.AppendLine();
            stb.Append("...");
            for (int i = 0; i < m_preview1DColCount; i++) 
            {
                stb.Append('0');
                stb.Append(STR_SOL_MID);
            }
            stb.Append("...");
            return stb.ToString();
        }

        /// <summary>
        /// SSDim applies zoom choice idx to the counts by reference, with the defaults passed
        /// alongside.
        /// </summary>
        public void ExecutePreviewZoom_Eqn(int idx) 
        {
            SSDim.Execute2DPreviewZoom(idx, ref this.m_preview2DRowCount, ref this.m_preview2DColCount, DEFAULT_2D_PREVIEW_ROW_COUNT, DEFAULT_2D_PREVIEW_COL_COUNT);
        }

        public void ExecutePreviewZoom_Solution(int idx) 
        {
            SSDim.Execute1DPreviewZoom(idx, ref this.m_preview1DColCount, DEFAULT_1D_PREVIEW_COL_COUNT);
        }

        #endregion

        #endregion METHODS

        #region OVERRIDES

        /// <summary>
        /// Every instance returns the same static menu, whose actions find the active mode through
        /// the mode manager.
        /// </summary>
        public override ModeContextMenu ContextMenu 
        {
            get { return SpecialCtx.CalcEqnUx_ContextMenu.SpecialContextMenu; }
        }

        #endregion OVERRIDES
    }
}
