/*
 * Vector flavour of the dimension calculator mode. It wires a CalcDim_DataManager, an input
 * receiver and a solver to two navigators, one over recalled results and one over prompt values.
 * It then turns vector results and storable vector variables into prompts, display blocks, popup
 * reports and clipboard text. Creating a variable takes two steps: SetupCreateVarPrompt asks for a
 * length, and CreateVarAfterPrompting builds a zero vector and opens the editor, whose prompt
 * SetupEditVarPrompt fills from the stored elements. m_previewColCount is the one mutable view
 * setting; the navigation and preview reports read it, and only ExecutePreviewZoom changes it.
 */
using System.Text;

namespace Calculator.Mode.Calc.Dim.Vector
{
    internal class CalcVector : CalcDim
    {
        /// <summary>
        /// Cached one-dimensional arrays of the recall and prompt stores, assigned in
        /// InitDataAndDispManager; the later ! dereferences rely on that method having run first.
        /// </summary>
        PromptArr1D? m_lstRecall1D = null;
        PromptArr1D? m_lstPrompt1D = null;
        
        /// <summary>
        /// Slot in m_dispPromptAskForCol that receives the chosen variable's name block.
        /// </summary>
        const int DISP_PROMPT_IDX_NAME = 3;
        /// <summary>
        /// Index of the length value among the prompt values, and also of the block taken from the
        /// variable's display row.
        /// </summary>
        const int PROMPT_IDX_COL = 0;
        /// <summary>
        /// Default number of preview columns; it is also passed as the reset value to the zoom
        /// routine and used as the width when padding the length display.
        /// </summary>
        const int PREVIEW_COL_COUNT = 10;

        int m_previewColCount = PREVIEW_COL_COUNT;
        /// <summary>
        /// Label shown when asking for a vector length; the EMPTY entry at index 3 is overwritten
        /// with the target variable's name each time SetupCreateVarPrompt runs, so this one array
        /// is reused and mutated.
        /// </summary>
        E_BLOCK_ITEM[] m_dispPromptAskForCol = new E_BLOCK_ITEM[9]
        {
            E_BLOCK_ITEM.LTR_UPC_V, E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.LTR_LWC_T, E_BLOCK_ITEM.EMPTY,
            E_BLOCK_ITEM.PARENTHESIS_A, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.PARENTHESIS_B, E_BLOCK_ITEM.EMPTY,
            E_BLOCK_ITEM.LTR_LWC_M
        };

        public CalcVector(ModeManager modeManager) : base(modeManager) { }

        protected override void InitDataAndDispManager(
            out CalcBase_DataManager dataManager,
            out IInputReceiver defaultInpReceiver,
            out ICalcSolver solver
        )
        {
            // The manager is kept in its CalcDim_DataManager type for the storable-variable calls,
            // while the out parameter hands the same object to the base as CalcBase_DataManager.
            m_dataManagerRaw = new CalcDim_DataManager(IKey.Map, IKey.Data, this);
            m_lstRecall1D = m_dataManagerRaw.ObjRecall.DataArr1D;
            m_lstPrompt1D = m_dataManagerRaw.ObjPrompt.DataArr1D;

            dataManager = m_dataManagerRaw;
            defaultInpReceiver = new CalcDim_InputReceiver(this, IKey.MenuDim);
            solver = new CalcDim_Solver(this);

            // Each navigator reports through ReportPrintNavigate when its index moves: the result
            // navigator as a view (isEdit false) over recalled data, the prompt navigator as an
            // edit over prompt values.
            m_smNavResult = new SmNavResult(this, m_lstRecall1D);
            m_smNavResult.SetEventNewResultNavigated(() => ReportPrintNavigate(false, m_lstRecall1D));

            m_smNavPrompt = new SmNavPrompt(this, m_lstPrompt1D);
            m_smNavPrompt.SetEventNewResultNavigated(() => ReportPrintNavigate(true, m_lstPrompt1D));
        }

        /// <summary>
        /// Rounds each element of a vector result as displayed. An element whose rounding fails
        /// keeps its original object; e.g. for [a, b] where only a rounds to r, the new result is
        /// [r, b]. If no element rounds, the result is left untouched and false is returned;
        /// non-vector results go to the base behaviour.
        /// </summary>
        protected override bool ExecuteRoundNumFromDisplay()
        {
            var numResult = m_dataManager.NumResult;
            if (numResult is NumVector vector)
            {
                var arrData = vector.ArrData;
                int len = arrData.Length;
                double?[] arrRoundValue = new double?[len];
                // Set when at least one element rounded; it decides both whether a new vector is
                // built and the return value.
                bool wsRoundedOne = false;
                for (int i = 0; i < len; i++)
                {
                    if (ResultTranslator.RoundNumValueFromDisplay(arrData[i].DecimalData, out double roundValue))
                    {
                        wsRoundedOne = true;
                        arrRoundValue[i] = roundValue;
                    }
                    else
                    {
                        arrRoundValue[i] = null;
                    }
                }

                if (wsRoundedOne)
                {
                    INumericData[] arrCreate = new INumericData[len];
                    for (int i = 0; i < len; i++)
                    {
                        arrCreate[i] = arrRoundValue[i] == null
                                ? arrData[i]
                                : NumDecimal.Create(arrRoundValue[i]!.Value)
                                ;
                    }
                    SetResult_UseInRoundNumFromDisplay(NumVector.Create(arrCreate));
                }

                return wsRoundedOne;
            }
            return base.ExecuteRoundNumFromDisplay();
        }

        protected override void SetupCreateVarPrompt()
        {
            m_tallenixUI.TriggerPopupMsg(MSG_CREATE);

            // Default answer for the length prompt is the target variable's current length if it
            // already holds a vector, otherwise zero.
            INumericData numGetCount;
            if (m_dataManagerRaw.GetZStorableVar(VarPromptDim) is NumVector vector)
            {
                numGetCount = NumDecimal.Create(vector.ArrData.Length);
            }
            else
            {
                numGetCount = NumDecimal.Zero;
            }

            // Copies the variable's name block into the shared label before queuing the prompt.
            m_dispPromptAskForCol[DISP_PROMPT_IDX_NAME] = DimCommon.ArrDispStorableVarRaw[(int)VarPromptDim][PROMPT_IDX_COL];
            m_dataManager.LstPrompt.AddPrompt(m_dispPromptAskForCol, numGetCount);
        }

        protected override bool CreateVarAfterPrompting(bool isStoreHistory)
        {
            // The typed length is clamped to 1..VECTOR_LENGTH_MAX and then cast to int, so 0 or a
            // negative value gives a one-element vector and a fraction is truncated after
            // clamping, e.g. 3.7 becomes 3.
            INumericData[] arrCreate = new INumericData[
                    (int)SSMath.Clamp(m_dataManager.LstPrompt.GetPromptValue(PROMPT_IDX_COL).DecimalData, 1, DimCommon.VECTOR_LENGTH_MAX)
                ];
            CalcVec_Math.ZeroAll(arrCreate);
            // The new all-zero vector replaces whatever the variable held, and the editor opens
            // straight away so the elements can be filled in.
            m_dataManagerRaw.SetZStorableVar_ShallowCopy(VarPromptDim, NumVector.Create(arrCreate));
            OpenMenuEditVar(VarPromptDim);
            return true;
        }

        protected override void SetupEditVarPrompt()
        {
            // Only a variable that already holds a vector can be edited; otherwise nothing is
            // prompted and no message appears.
            if (m_dataManagerRaw.GetZStorableVar(VarPromptDim) is NumVector vector)
            {
                INumericData[] arrPrompt = vector.ArrData;

                m_tallenixUI.TriggerPopupMsg(MSG_EDIT);
                m_lstPrompt1D!.SetPrompt(DimCommon.ArrDispStorableVarRaw[(int)VarPromptDim], arrPrompt);
            }
        }

        public override bool IsNumDim(INumericData value) => value is NumVector;

        /// <summary>
        /// Wraps a CalcVec_Math.Clone of the element array in a new NumVector; anything that is not
        /// a vector is returned as the same reference.
        /// </summary>
        public override INumericData CloneNumDim(INumericData value)
        {
            if (value is NumVector v1)
            {
                return NumVector.Create(CalcVec_Math.Clone(v1.ArrData));
            }
            return value;
        }

        /// <summary>
        /// Loads a vector result into the recall navigator and enters it; any other result only
        /// produces an error popup showing the displayed value.
        /// </summary>
        public override void NavigateInsideNumDimResult()
        {
            if (m_dataManager.NumResult is NumVector vector)
            {
                m_lstRecall1D!.SetPrompt(DimCommon.ArrDispAnsRaw, vector.ArrData);
                m_smNavResult.EnterThisMode();
                return;
            }
            m_tallenixUI.TriggerPopupMsg(string.Format("Error: Result (i.e. '{0}') ≠ {1}", RawNumStrConverter.ToString_DisplayFloat(m_dataManager.NumResultDisplay.DecimalData), "Vector"));
        }

        /// <summary>
        /// Writes the stored vector's length into the variable's key display, or a question mark
        /// when the variable does not hold a vector.
        /// </summary>
        public override void UpdateZStorableVarDisp(E_STORABLE_VAR item)
        {
            var arrDisp = IKey.GetDimDispOfZStorableVar(item);
            if (m_dataManagerRaw.GetZStorableVar(item) is NumVector vector)
            {
                IKey.SetDimVarDisp(arrDisp, DimCommon.GetDimDisp(vector.ArrData.Length, E_BLOCK_ITEM.LTR_LWC_N));
            }
            else
            {
                IKey.SetDimVarDisp(arrDisp, E_BLOCK_ITEM.MRK_QUESTION);
            }
        }

        /// <summary>
        /// The ANS key gets the dimensional form for a vector or a dimension error and the plain
        /// form for any other result, as decided by isDimResult.
        /// </summary>
        public override void UpdateAnsVarDisp()
        {
            var arrDisp = IKey.GetDimDispOfAns();
            bool isDimResult = true;
            var dNumResult = m_dataManager.NumResult;
            if (dNumResult is NumVector vector)
            {
                IKey.SetDimVarDisp(arrDisp, DimCommon.GetDimDisp(vector.ArrData.Length, E_BLOCK_ITEM.LTR_LWC_N));
            }
            else if (DimCommon.IsDimError(dNumResult))
            {
                IKey.SetDimVarDisp(arrDisp, E_BLOCK_ITEM.MRK_QUESTION);
            }
            else
            {
                isDimResult = false;
            }
            IKey.SetAnsDispType(isDimResult);
        }

        /// <summary>
        /// Describes the pending creation; exactly one prompt value (the length) is expected, and
        /// any other count prints "Nothing!".
        /// </summary>
        protected override void ReportPrintCreateVar()
        {
            var builder = m_tallenixUI.CleanBuilderForLongReport();
            var prompt = m_dataManager.LstPrompt;
            if (prompt.Count == 1)
            {
                // Starts at -1 so that ++idx reads prompt index 0.
                int idx = -1;
                builder.Append(MSG_CREATE);
                builder.AppendFormat("{0}[{1}]", "Vector", RawNumStrConverter.ToString_DisplayFloat(prompt.GetPromptValue(++idx).DecimalData));
                builder.AppendLine();
                builder.Append("←m→");
                builder.AppendLine();
                builder.Append("Enter m.");
            }
            else
            {
                builder.Append("Nothing!");
            }
            m_tallenixUI.TriggerPopupLongReport(builder.ToString());
        }

        /// <summary>
        /// Shared report for both navigators; promptArr.Idx marks the current element in the
        /// printed preview.
        /// </summary>
        void ReportPrintNavigate(bool isEdit, PromptArr1D promptArr)
        {
            var builder = m_tallenixUI.CleanBuilderForLongReport();
            builder.Append("Note: Press AC when done.");
            builder.AppendLine();

            if (isEdit)
            {
                builder.Append(MSG_EDIT);
            }
            else
            {
                builder.Append(MSG_VIEW);
            }
            NumVector.AppendPrintNavigate(builder, m_previewColCount, promptArr.ArrValueRaw, promptArr.Idx);
            m_tallenixUI.TriggerPopupLongReport(builder.ToString());
        }

        /// <summary>
        /// Returns the name followed by "[?]" for a dimension error or by "[length]" for a vector,
        /// e.g. "[5]" for five elements, and an empty string otherwise.
        /// </summary>
        public override string PrintDimSimpleResult(E_STORABLE_VAR item)
        {
            var value = m_dataManagerRaw.GetZStorableVar(item);
            if (DimCommon.IsDimError(value))
            {
                return string.Format("{0}[{1}]", item, '?');
            }
            else if (value is NumVector vector)
            {
                return string.Format("{0}[{1}]", item, vector.ArrData.Length);
            }
            return string.Empty;
        }

        /// <summary>
        /// For a vector, shows a preview popup and sets the number display to the vector length;
        /// for any other value nothing happens and false is returned.
        /// </summary>
        public override bool ApplyDimSimpleResult(INumericData value)
        {
            if (value is NumVector vector)
            {
                var builder = m_tallenixUI.CleanBuilderForLongReport();
                builder.AppendFormat("Note: You can press Shift+'=' to navigate inside the {0}.", "Vector");
                builder.AppendLine();
                NumVector.AppendPrintNavigate(builder, m_previewColCount, vector.ArrData, -1);
                m_tallenixUI.TriggerPopupLongReport(builder.ToString());

                m_dispNumDim.Clear();
                NumToDigitTranslator.SimpleAppendDigit(vector.ArrData.Length, m_dispNumDim);
                // Padding is measured against the fixed PREVIEW_COL_COUNT, not the zoomed
                // m_previewColCount; when the length's entries already fill ten places or more,
                // the display is set to unknown instead.
                int fillCount = PREVIEW_COL_COUNT - m_dispNumDim.Count;
                if (fillCount > 0)
                {
                    FillForDispNumDim(fillCount);
                }
                else
                {
                    SetUnknownDispNumDim();
                }
                ApplyDispNumDim();

                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes a vector result as a one-dimensional array through SSDim; for any other result,
        /// an error line goes into the same builder and false is returned.
        /// </summary>
        public override bool CopyResult(StringBuilder builder)
        {
            if (m_dataManager.NumResult is NumVector vector)
            {
                return SSDim.AppendArray1D(vector.ArrData, builder);
            }
            else
            {
                builder.AppendFormat("Error: Result (i.e. '{0}') ≠ {1}", RawNumStrConverter.ToString_DisplayFloat(m_dataManager.NumResultDisplay.DecimalData), "Vector");
                return false;
            }
        }

        /// <summary>
        /// A parse failure returns false as is; an empty list also sets the extra error message
        /// "Nothing!". Otherwise every parsed number becomes a NumDecimal element of the pasted
        /// vector.
        /// </summary>
        public override bool PasteResult(string text)
        {
            if (!SSDim.PasteArray1D(text, out var arr))
            {
                return false;
            }

            if (arr.Count == 0)
            {
                CalcContextMenu.CtxHelper.SetExtraErrorMsg("Nothing!");
                return false;
            }

            INumericData[] arrData = new INumericData[arr.Count];
            for (int i = 0; i < arr.Count; i++)
            {
                arrData[i] = NumDecimal.Create(arr[i]);
            }

            ExecutePasteResult(NumVector.Create(arrData));
            return true;
        }

        /// <summary>
        /// Full zoom status: the current column count on the first line, then a sample preview at
        /// that width.
        /// </summary>
        public override string PrintPreviewZoomStatusFull()
        {
            var builder = CalcContextMenu.CtxHelper.CleanBuilder();
            builder.AppendFormat("{0}", m_previewColCount);
            builder.AppendLine();
            NumVector.AppendPrintNavigatePreview(builder, m_previewColCount);
            return builder.ToString();
        }

        public override string PrintPreviewZoomStatusShort()
        {
            return string.Format("{0}: {1}", "Vector", m_previewColCount);
        }

        public override string[] ArrPreviewZoomText => SSDim.ArrPreview1DZoomText;
        /// <summary>
        /// Changes m_previewColCount by reference according to the chosen zoom entry, with
        /// PREVIEW_COL_COUNT supplied as the default.
        /// </summary>
        public override void ExecutePreviewZoom(int idx)
        {
            SSDim.Execute1DPreviewZoom(idx, ref m_previewColCount, PREVIEW_COL_COUNT);
        }
    }
}
