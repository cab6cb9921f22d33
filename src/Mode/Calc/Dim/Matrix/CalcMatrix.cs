/*
 * Implements the matrix flavour of the dimension calculator mode: it wires up the data manager,
 * input receiver and solver, plus two grid navigators, one for viewing the result and one for
 * editing a variable, each of which reprints a preview report whenever its cursor moves. Creating
 * a matrix variable takes two calls in order: SetupCreateVarPrompt queues a row prompt and then a
 * column prompt, and CreateVarAfterPrompting reads them back by index, stores a zero-filled matrix
 * and opens the edit menu, whose grid SetupEditVarPrompt fills. The other overrides handle display
 * rounding, dimension labels for stored variables and Ans, text copy/paste and the preview size.
 * That preview size lives in m_previewRowCount/m_previewColCount and is shared by every report
 * that draws a grid.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CalcContextMenu;

namespace Calculator.Mode.Calc.Dim.Matrix
{
	internal class CalcMatrix : CalcDim
	{
		/// <summary>
		/// Initial preview window size; ExecutePreviewZoom changes the two mutable counts below,
		/// and every grid report reads those counts rather than these constants.
		/// </summary>
		private const int PREVIEW_ROW_COUNT = 5;
		private const int PREVIEW_COL_COUNT = 4;
		private int m_previewRowCount = PREVIEW_ROW_COUNT;
		private int m_previewColCount = PREVIEW_COL_COUNT;

		/// <summary>
		/// Both arrays come from the data manager in InitDataAndDispManager: the recall array is
		/// used to view the result, and the prompt array is used to edit a stored variable.
		/// </summary>
		private PromptArr2D m_lstRecall2D;
		private PromptArr2D m_lstPrompt2D;

		/// <summary>
		/// Slot 3 of both label arrays starts as EMPTY and is overwritten in place with the target
		/// variable's glyph each time a create prompt is set up, so these arrays are shared,
		/// mutable state.
		/// </summary>
		private const int DISP_PROMPT_IDX_NAME = 3;
		/// <summary>
		/// These indices must match the order of the two AddPrompt calls in SetupCreateVarPrompt
		/// (row first, then column).
		/// </summary>
		private const int PROMPT_IDX_ROW = 0, PROMPT_IDX_COL = 1;
		/// <summary>
		/// Digit buffers that ApplyDimSimpleResult clears and refills on every call.
		/// </summary>
		private List<E_DIGIT_ITEM> m_dispDimRow = new List<E_DIGIT_ITEM>(), m_dispDimCol = new List<E_DIGIT_ITEM>();
		/// <summary>
		/// Prompt labels for the two sizes; they are identical except for the final letter, m for
		/// the row count and n for the column count.
		/// </summary>
		private E_BLOCK_ITEM[] m_dispPromptAskForRow = {
			E_BLOCK_ITEM.LTR_UPC_M, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_T, E_BLOCK_ITEM.EMPTY,
			E_BLOCK_ITEM.PARENTHESIS_A,
			E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.MULT, E_BLOCK_ITEM.LTR_LWC_N,
			E_BLOCK_ITEM.PARENTHESIS_B, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_LWC_M
		},
		m_dispPromptAskForCol = {
			E_BLOCK_ITEM.LTR_UPC_M, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_T, E_BLOCK_ITEM.EMPTY,
			E_BLOCK_ITEM.PARENTHESIS_A,
			E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.MULT, E_BLOCK_ITEM.LTR_LWC_N,
			E_BLOCK_ITEM.PARENTHESIS_B, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_LWC_N
		};



		public CalcMatrix(ModeManager modeManager)
			: base(modeManager)
		{
		}


		/// <summary>
		/// m_dataManagerRaw must be built first because both 2D arrays are taken from it. The
		/// result navigator reports with isEdit false (view) and the prompt navigator with isEdit
		/// true (edit).
		/// </summary>
		protected override void InitDataAndDispManager(out CalcBase_DataManager dataManager, out IInputReceiver defaultInpReceiver, out ICalcSolver solver)
		{
			m_dataManagerRaw = new CalcDim_DataManager(IKey.Map, IKey.Data, this);
			m_lstRecall2D = m_dataManagerRaw.ObjRecall.DataArr2D;
			m_lstPrompt2D = m_dataManagerRaw.ObjPrompt.DataArr2D;
			dataManager = m_dataManagerRaw;
			defaultInpReceiver = new CalcDim_InputReceiver(this, IKey.MenuDim);
			solver = new CalcDim_Solver(this);

			m_smNavResult = new SmNavResult(this, m_lstRecall2D);
			m_smNavResult.SetEventNewResultNavigated(() =>
			{
				ReportPrintNavigate(false, m_lstRecall2D);
			});
			m_smNavPrompt = new SmNavPrompt(this, m_lstPrompt2D);
			m_smNavPrompt.SetEventNewResultNavigated(() =>
			{
				ReportPrintNavigate(true, m_lstPrompt2D);
			});
		}

		/// <summary>
		/// Rounds each cell independently: a cell whose RoundNumValueFromDisplay succeeds is
		/// replaced by the rounded number, and any other cell keeps its original object. The result
		/// is replaced only if at least one cell rounded, and that flag is also the return value; a
		/// result that is not a matrix goes to the base behaviour. Example: in a 2x2 where only
		/// [0,0] rounds, the new matrix has the rounded [0,0] and the other three original entries.
		/// </summary>
		protected override bool ExecuteRoundNumFromDisplay()
		{
			if (m_dataManager.NumResult is NumMatrix data)
			{
				INumericData[,] arr = data.ArrData;
				int row = arr.GetLength(0), col = arr.GetLength(1);
				Double?[,] arrRoundNum = new Double?[row, col];
				bool isAllowed = false;
				Double num;
				for (int i = 0; i < row; i++)
				{
					for (int k = 0; k < col; k++)
					{
						if (ResultTranslator.RoundNumValueFromDisplay(arr[i, k].DecimalData, out num))
						{
							isAllowed = true;
							arrRoundNum[i, k] = num;
						}
						else
							arrRoundNum[i, k] = null;
					}
				}

				if (isAllowed)
				{
					INumericData[,] arrResult = new INumericData[row, col];
					for (int i = 0; i < row; i++)
						for (int k = 0; k < col; k++)
							arrResult[i, k] = arrRoundNum[i, k] is null ? arr[i, k] : NumDecimal.Create(arrRoundNum[i, k].Value);
					SetResult_UseInRoundNumFromDisplay(NumMatrix.Create(arrResult));
				}
				return isAllowed;
			}
			return base.ExecuteRoundNumFromDisplay();
		}

		/// <summary>
		/// The prompts default to the variable's current rows and columns when it already holds a
		/// matrix, and to 0 otherwise. The row prompt is added before the column prompt, so it ends
		/// up at PROMPT_IDX_ROW.
		/// </summary>
		protected override void SetupCreateVarPrompt()
		{
			m_tallenixUI.TriggerPopupMsg(MSG_CREATE);

			INumericData row, col;
			if (m_dataManagerRaw.GetZStorableVar(VarPromptDim) is NumMatrix data)
			{
				row = NumDecimal.Create(data.ArrData.GetLength(0));
				col = NumDecimal.Create(data.ArrData.GetLength(1));
			}
			else
				row = col = NumDecimal.Zero;

			// Takes the first glyph of the variable's display name and writes it into slot
			// DISP_PROMPT_IDX_NAME of both labels.
			E_BLOCK_ITEM item = DimCommon.ArrDispStorableVarRaw[(int)VarPromptDim][0];
			m_dispPromptAskForRow[DISP_PROMPT_IDX_NAME] = item;
			m_dispPromptAskForCol[DISP_PROMPT_IDX_NAME] = item;
			PromptCollection lstPrompt = m_dataManager.LstPrompt;
			lstPrompt.AddPrompt(m_dispPromptAskForRow, row);
			lstPrompt.AddPrompt(m_dispPromptAskForCol, col);
		}

		/// <summary>
		/// Always replaces the variable with a new all-zero matrix, so any previous contents are
		/// lost even when the size is unchanged, and then goes straight to the edit menu. The
		/// return value is always true.
		/// </summary>
		protected override bool CreateVarAfterPrompting(bool isStoreHistory)
		{
			PromptCollection lstPrompt = m_dataManager.LstPrompt;
			// Entered sizes are clamped to 1..MATRIX_LENGTH_MAX and truncated to int, so 0 or
			// negative input still makes a 1-wide dimension.
			int row = (int)SSMath.Clamp(lstPrompt.GetPromptValue(PROMPT_IDX_ROW).DecimalData, 1, DimCommon.MATRIX_LENGTH_MAX);
			int col = (int)SSMath.Clamp(lstPrompt.GetPromptValue(PROMPT_IDX_COL).DecimalData, 1, DimCommon.MATRIX_LENGTH_MAX);
			INumericData[,] arr = new INumericData[row, col];
			CalcMat_Math.ZeroAll(arr);
			m_dataManagerRaw.SetZStorableVar_ShallowCopy(VarPromptDim, NumMatrix.Create(arr));
			OpenMenuEditVar(VarPromptDim);
			return true;
		}

		/// <summary>
		/// Does nothing, not even the popup, when the variable does not hold a matrix.
		/// </summary>
		protected override void SetupEditVarPrompt()
		{
			if (m_dataManagerRaw.GetZStorableVar(VarPromptDim) is NumMatrix data)
			{
				INumericData[,] arr = data.ArrData;
				m_tallenixUI.TriggerPopupMsg(MSG_EDIT);

				m_lstPrompt2D.SetPrompt(DimCommon.ArrDispStorableVarRaw[(int)VarPromptDim], arr);
			}
		}

		public override Boolean IsNumDim(INumericData value)
		{
			return value is NumMatrix;
		}
		/// <summary>
		/// Values that are not matrices are returned unchanged.
		/// </summary>
		public override INumericData CloneNumDim(INumericData value)
		{
			if (value is NumMatrix mat)
				return NumMatrix.Create(CalcMat_Math.Clone(mat.ArrData));
			return value;
		}
		/// <summary>
		/// A matrix result is loaded into the recall grid under the Ans label and view navigation
		/// starts. Otherwise a popup shows the displayed scalar value instead.
		/// </summary>
		public override void NavigateInsideNumDimResult()
		{
			if (m_dataManager.NumResult is NumMatrix data)
			{
				m_lstRecall2D.SetPrompt(DimCommon.ArrDispAnsRaw, data.ArrData);
				m_smNavResult.EnterThisMode();
			}
			else
				m_tallenixUI.TriggerPopupMsg(String.Format("Error: Result (i.e. '{0}') ≠ {1}", RawNumStrConverter.ToString_DisplayFloat(m_dataManager.NumResultDisplay.DecimalData), "Matrix"));
		}


		/// <summary>
		/// For a matrix, the variable's dimension label is filled from its row and column counts;
		/// for anything else it is set to two question marks.
		/// </summary>
		public override void UpdateZStorableVarDisp(E_STORABLE_VAR item)
		{
			E_BLOCK_ITEM[] arr = IKey.GetDimDispOfZStorableVar(item);
			if (m_dataManagerRaw.GetZStorableVar(item) is NumMatrix data)
			{
				INumericData[,] arrData = data.ArrData;
				IKey.SetDimVarDisp(arr, DimCommon.GetDimDisp(arrData.GetLength(0), E_BLOCK_ITEM.LTR_LWC_M), DimCommon.GetDimDisp(arrData.GetLength(1), E_BLOCK_ITEM.LTR_LWC_N));
			}
			else
				IKey.SetDimVarDisp(arr, E_BLOCK_ITEM.MRK_QUESTION, E_BLOCK_ITEM.MRK_QUESTION);
		}
		/// <summary>
		/// A dim error still counts as a valid Ans display and shows ?x?. Any other non-matrix
		/// value leaves the dimension glyphs untouched and marks the Ans display type as not OK.
		/// </summary>
		public override void UpdateAnsVarDisp()
		{
			E_BLOCK_ITEM[] arr = IKey.GetDimDispOfAns();
			bool isOK = true;
			INumericData value = m_dataManager.NumResult;
			if (value is NumMatrix mat)
			{
				INumericData[,] arrData = mat.ArrData;
				IKey.SetDimVarDisp(arr, DimCommon.GetDimDisp(arrData.GetLength(0), E_BLOCK_ITEM.LTR_LWC_M), DimCommon.GetDimDisp(arrData.GetLength(1), E_BLOCK_ITEM.LTR_LWC_N));
			}
			else
			{
				if (DimCommon.IsDimError(value))
					IKey.SetDimVarDisp(arr, E_BLOCK_ITEM.MRK_QUESTION, E_BLOCK_ITEM.MRK_QUESTION);
				else
					isOK = false;
			}
			IKey.SetAnsDispType(isOK);
		}

		/// <summary>
		/// Builds the report only when exactly two prompts (row, column) are queued; otherwise it
		/// reports "Nothing!". The small diagram shows n running across and m running down, and
		/// IdxPrompt chooses which letter the user is asked for. Any index other than 0 or 1 leaves
		/// a blank.
		/// </summary>
		protected override void ReportPrintCreateVar()
		{
			StringBuilder builder = m_tallenixUI.CleanBuilderForLongReport();
			PromptCollection lstPrompt = m_dataManager.LstPrompt;
			if (lstPrompt.Count == 2)
			{
				char rowCol = ' ';
				int idx = -1;
				builder.Append(MSG_CREATE);
				// Arguments are evaluated left to right, so ++idx reads prompt 0 (rows) and then
				// prompt 1 (columns).
				builder.AppendFormat("{0}[{1}x{2}]", "Matrix", RawNumStrConverter.ToString_DisplayFloat(lstPrompt.GetPromptValue(++idx).DecimalData), RawNumStrConverter.ToString_DisplayFloat(lstPrompt.GetPromptValue(++idx).DecimalData));
				builder.AppendLine();
				builder.Append("↑←n→");
				builder.AppendLine();
				builder.Append('m');
				builder.AppendLine();
				builder.Append('↓');
				builder.AppendLine();
				switch (lstPrompt.IdxPrompt)
				{
					case 0:
						rowCol = 'm';
						break;
					case 1:
						rowCol = 'n';
						break;
				}
				builder.AppendFormat("Enter {0}.", rowCol);
			}
			else
			{
				builder.Append("Nothing!");
			}
			m_tallenixUI.TriggerPopupLongReport(builder.ToString());
		}
		/// <summary>
		/// Prints the done-hint, a view or edit label, then the preview grid at the current zoom
		/// with the navigator's current cell passed as the selection.
		/// </summary>
		private void ReportPrintNavigate(Boolean isEdit, PromptArr2D promptArr)
		{
			StringBuilder builder = m_tallenixUI.CleanBuilderForLongReport();
			builder.Append("Note: Press AC when done.");
			builder.AppendLine();
			if (isEdit)
				builder.Append(MSG_EDIT);
			else
				builder.Append(MSG_VIEW);
			NumMatrix.AppendPrintNavigate(builder, m_previewRowCount, m_previewColCount, promptArr.ArrValueRaw, promptArr.IdxRow, promptArr.IdxCol);
			m_tallenixUI.TriggerPopupLongReport(builder.ToString());
		}

		/// <summary>
		/// The enum name is formatted first. A dim error gives "[?x?]", a 3-by-2 matrix gives
		/// "[3x2]" after the name, and any other value gives an empty string.
		/// </summary>
		public override String PrintDimSimpleResult(E_STORABLE_VAR item)
		{
			INumericData value = m_dataManagerRaw.GetZStorableVar(item);
			if (DimCommon.IsDimError(value))
				return String.Format("{0}[{1}x{2}]", item, '?', '?');
			if (value is NumMatrix mat)
			{
				INumericData[,] arr = mat.ArrData;
				return String.Format("{0}[{1}x{2}]", item, arr.GetLength(0), arr.GetLength(1));
			}
			return String.Empty;
		}
		/// <summary>
		/// Besides the popup preview, builds a 10-slot digit display: column digits, then a filler
		/// sized to the remaining gap, then row digits. Example: a 12x3 matrix gives 2 row digits
		/// and 1 column digit, so max10Gap is 7. When the digits take 10 or more slots, the unknown
		/// display is used instead. Non-matrix values return false and leave the display untouched.
		/// </summary>
		public override Boolean ApplyDimSimpleResult(INumericData value)
		{
			if (value is NumMatrix mat)
			{
				StringBuilder builder = m_tallenixUI.CleanBuilderForLongReport();
				builder.AppendFormat("Note: You can press Shift+'=' to navigate inside the {0}.", "Matrix");
				builder.AppendLine();
				INumericData[,] arr = mat.ArrData;
				NumMatrix.AppendPrintNavigate(builder, m_previewRowCount, m_previewColCount, arr);
				m_tallenixUI.TriggerPopupLongReport(builder.ToString());

				m_dispNumDim.Clear();
				m_dispDimRow.Clear();
				m_dispDimCol.Clear();
				NumToDigitTranslator.SimpleAppendDigit(arr.GetLength(0), m_dispDimRow);
				NumToDigitTranslator.SimpleAppendDigit(arr.GetLength(1), m_dispDimCol);
				int max10Gap = 10 - (m_dispDimRow.Count + m_dispDimCol.Count);
				if (max10Gap > 0)
				{
					m_dispNumDim.AddRange(m_dispDimCol);
					FillForDispNumDim(max10Gap);
					m_dispNumDim.AddRange(m_dispDimRow);
				}
				else
					SetUnknownDispNumDim();

				ApplyDispNumDim();
				return true;
			}
			return false;
		}
		/// <summary>
		/// On a non-matrix result, an error text is written into the caller's builder and false is
		/// returned. For a matrix, SSDim decides the return value.
		/// </summary>
		public override Boolean CopyResult(StringBuilder builder)
		{
			if (m_dataManager.NumResult is NumMatrix mat)
			{
				INumericData[,] arr = mat.ArrData;
				return SSDim.AppendArray2D(arr, builder);
			}
			builder.AppendFormat("Error: Result (i.e. '{0}') ≠ {1}", RawNumStrConverter.ToString_DisplayFloat(m_dataManager.NumResultDisplay.DecimalData), "Matrix");
			return false;
		}
		/// <summary>
		/// Parse failure returns false and leaves the result unchanged.
		/// </summary>
		public override Boolean PasteResult(String text)
		{
			if (SSDim.PasteArray2D(text, out INumericData[,] arr))
			{
				ExecutePasteResult(NumMatrix.Create(arr));
				return true;
			}
			return false;
		}

		/// <summary>
		/// The first line holds the current row and column counts; below it is a placeholder grid
		/// at that size.
		/// </summary>
		public override String PrintPreviewZoomStatusFull()
		{
			StringBuilder builder = CtxHelper.CleanBuilder();
			builder.AppendFormat("{0} {1}", m_previewRowCount, m_previewColCount);
			builder.AppendLine();
			NumMatrix.AppendPrintNavigatePreview(builder, m_previewRowCount, m_previewColCount);
			return builder.ToString();
		}
		public override String PrintPreviewZoomStatusShort()
		{
			return String.Format("{0}: {1} {2}", "Matrix", m_previewRowCount, m_previewColCount);
		}

		public override String[] ArrPreviewZoomText
		{
			get { return SSDim.ArrPreview2DZoomText; }
		}
		/// <summary>
		/// Both preview counts are updated by reference, with the initial constants passed
		/// alongside.
		/// </summary>
		public override void ExecutePreviewZoom(Int32 idx)
		{
			SSDim.Execute2DPreviewZoom(idx, ref m_previewRowCount, ref m_previewColCount, PREVIEW_ROW_COUNT, PREVIEW_COL_COUNT);
		}
	}
}
