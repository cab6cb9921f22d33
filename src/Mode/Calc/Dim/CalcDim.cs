/*
 * Provides the shared base for the Dim calculator modes together with a static helper class.
 * CalcDim connects a prompt state machine, which defines a variable, to a result-navigation state
 * machine that saves the shown result on entry and restores it on exit. Type-specific checks,
 * cloning, printing and display are left to subclass hooks. DimCommon holds the length limits, an
 * error sentinel that marks unset variables, and display tables built once in its static
 * constructor. It also builds the Dim menu, whose click handlers turn a hard button into a
 * storable variable and call back into the current CalcDim mode.
 */
using System;
using System.Collections.Generic;

namespace Calculator.Mode.Calc.Dim {
	/// <summary>
	/// Partial implementation of the Dim modes.
	/// </summary>
	internal abstract class CalcDim : CalcBase {
		protected const string MSG_EDIT = "Edit ";
		protected const string MSG_VIEW = "View ";
		protected const string MSG_CREATE = "Define ";

		protected CalcDim_DataManager m_dataManagerRaw;

		protected SmNavResult m_smNavResult;
		protected SmNavPrompt m_smNavPrompt;

		private SmPromptSimple m_smPromptDim;
		/// <summary>
		/// Holds the variable targeted by the open create or edit prompt. OpenMenuCreateVar and
		/// ExecuteOpenMenuEditVar set it before calling the subclass setup hook, so the hook can
		/// read it through VarPromptDim.
		/// </summary>
		private E_STORABLE_VAR m_varPromptDim;

		/// <summary>
		/// Holds the snapshot of NumResult taken when result navigation is entered; it is pasted
		/// back on exit.
		/// </summary>
		private INumericData m_numDimResultTemp;

		/// <summary>
		/// Holds the digit cells for the dim display. ApplyDispNumDim writes entry i to UI digit
		/// cell i.
		/// </summary>
		protected List<E_DIGIT_ITEM> m_dispNumDim = new List<E_DIGIT_ITEM>();

		protected E_STORABLE_VAR VarPromptDim => m_varPromptDim;

		public override ModeContextMenu ContextMenu {
			get {
				return SpecialCtx.CalcDim_ContextMenu.SpecialContextMenu;
			}
		}

		public CalcDim_DataManager DataManagerRaw {
			get {
				return m_dataManagerRaw;
			}
		}

		public CalcDim(ModeManager modeManager): base(modeManager) {
			// The prompt skips history. Its final solve runs CreateVarAfterPrompting, and each
			// newly navigated result runs ReportPrintCreateVar.
			m_smPromptDim = new SmPromptSimple(this, m_dataManager.LstPrompt);
			m_smPromptDim.SetIsStoreHistory(false);
			m_smPromptDim.SetFuncFinalSolve(CreateVarAfterPrompting);
			m_smPromptDim.SetEventNewResultNavigated(ReportPrintCreateVar);

			// The enter action saves the current result and the exit action pastes it back, so any
			// result change made while navigating is dropped on exit.
			m_smNavResult.SetEventEnterExit(new Action(() => {
				m_numDimResultTemp = m_dataManager.NumResult;
			}), new Action(() => {
				m_dataManager.PasteResult(m_numDimResultTemp, false);
			}));
		}

		/// <summary>
		/// Gives the dim error display only to ERROR_BY_NUM results whose NumError is the DimCommon
		/// sentinel. Every other result goes to the base handling.
		/// </summary>
		protected override bool GetErrorDisp(Result item, out DispMenuData disp) {
			if (item.Type == E_SOLVE_RESULT_TYPE.ERROR_BY_NUM) {
				if (DimCommon.IsDimError(item.NumError)) {
					disp = DimCommon.COMMON_MENU_DISP(E_COMMON_MENU_DISP.DIM_ERROR);
					return true;
				}
			}
			return base.GetErrorDisp(item, out disp);
		}
		protected abstract void SetupCreateVarPrompt();
		protected abstract void ReportPrintCreateVar();
		protected abstract bool CreateVarAfterPrompting(bool isStoreHistory);
		/// <summary>
		/// Follows a fixed order: switch to this mode, record the target, push a Z_STORABLE_VAR key
		/// for it, prepare the prompt list, run the subclass setup, then enter the prompt.
		/// </summary>
		public void OpenMenuCreateVar(E_STORABLE_VAR item) {
			SetToMode();
			m_varPromptDim = item;
			m_dataManager.PushInputKey(InputKey.IGeneral(E_KEY_EXTEND.Z_STORABLE_VAR, item));
			m_dataManager.LstPrompt.SetupPrompt();
			SetupCreateVarPrompt();
			m_smPromptDim.EnterThisMode();
		}

		protected abstract void SetupEditVarPrompt();
		private void ExecuteOpenMenuEditVar(E_STORABLE_VAR item) {
			SetToMode();
			m_varPromptDim = item;
			SetupEditVarPrompt();
			m_smNavPrompt.EnterThisMode();
		}
		public void OpenMenuEditVar(E_STORABLE_VAR item) {
			// A stored value that the subclass does not accept as a dim value, such as a slot
			// still holding the initial DimError sentinel, opens the define prompt instead of the
			// edit view.
			INumericData value = m_dataManagerRaw.GetZStorableVar(item);
			if (!IsNumDim(value)) {
				OpenMenuCreateVar(item);
				return;
			}
			ExecuteOpenMenuEditVar(item);
		}

		public abstract bool IsNumDim(INumericData value);

		public abstract INumericData CloneNumDim(INumericData value);

		public abstract void NavigateInsideNumDimResult();

		public abstract void UpdateZStorableVarDisp(E_STORABLE_VAR item);

		public abstract void UpdateAnsVarDisp();

		/// <summary>
		/// Appends count underscores without clearing, so callers reset the list first when they
		/// need an exact length.
		/// </summary>
		protected void FillForDispNumDim(int count) {
			for (int a = 0; a < count; ++a) {
				m_dispNumDim.Add(E_DIGIT_ITEM.UNDERSCORE);
			}
		}
		/// <summary>
		/// Resets the display to exactly ten underscores.
		/// </summary>
		protected void SetUnknownDispNumDim() {
			m_dispNumDim.Clear();
			FillForDispNumDim(10);
		}
		protected void ApplyDispNumDim() {
			// Only indexes 0 to Count-1 are written. UI cells beyond that keep their previous
			// content.
			for (int idx = 0, end = m_dispNumDim.Count; idx < end; ++idx) {
				m_tallenixUI.DispDigit_Set(idx, m_dispNumDim[idx]);
			}
		}

		public abstract string PrintDimSimpleResult(E_STORABLE_VAR item);

		public abstract bool ApplyDimSimpleResult(INumericData value);

		public abstract bool CopyResult(System.Text.StringBuilder builder);

		public abstract bool PasteResult(string text);

		protected void ExecutePasteResult(INumericData value) {
			// Pastes without the flag set, then marks result and formula as dirty before one full
			// redraw so that both areas refresh.
			m_dataManager.PasteResult(value, false);
			InputReceiver.DispManager.MarkUpdateDisplay_Item(E_UPDATE_DISPLAY_ELEMENT.RESULT);
			InputReceiver.DispManager.MarkUpdateDisplay_Item(E_UPDATE_DISPLAY_ELEMENT.FORMULA);
			InputReceiver.DispManager.UpdateDisplayAll();
		}

		public abstract string PrintPreviewZoomStatusFull();
		public abstract string PrintPreviewZoomStatusShort();
		public abstract string[] ArrPreviewZoomText { get; }
		public abstract void ExecutePreviewZoom(int idx);
	}

	/// <summary>
	/// Holds constants, lookup tables and menu builders shared by all Dim modes. The static
	/// constructor fills every table on first use.
	/// </summary>
	internal static class DimCommon {
		public const int DIM_LENGTH_MIN = 1;
		/// <summary>
		/// Returns 100 while the limiter is on (the start state) and int.MaxValue once
		/// SwitchDimLimiter turns it off.
		/// </summary>
		public static int MATRIX_LENGTH_MAX {
			get {
				return s_isDimLimiter ? 100 : int.MaxValue;
			}
		}
		/// <summary>
		/// Returns 1000 under the limiter and int.MaxValue without it.
		/// </summary>
		public static int VECTOR_LENGTH_MAX {
			get {
				return s_isDimLimiter ? 1000 : int.MaxValue;
			}
		}

		private static bool s_isDimLimiter = true;

		public static void SwitchDimLimiter() {
			s_isDimLimiter = !s_isDimLimiter;
		}
		public static bool GetDimLimiter() {
			return s_isDimLimiter;
		}

		/// <summary>
		/// This id is carried in NumberTypeDataManagerExtraInfo by Z_STORABLE_VAR keys.
		/// CalcDim_DataManager.GetNumVar checks for it to read from its own slots instead of the
		/// base storage.
		/// </summary>
		public const int ID_NUM_Z_STORABLE_VAR = 3;

		/// <summary>
		/// Maps each shared extended key to the mode key of the same name.
		/// </summary>
		private static Dictionary<E_KEY_SHARED_EXTEND, object> s_arrMatchExtend;
		public static Dictionary<E_KEY_SHARED_EXTEND, object> ArrMatchExtend => s_arrMatchExtend;

		public const E_BLOCK_ITEM DIM_DISP_ERROR = E_BLOCK_ITEM.MRK_QUESTION;

		private static DispMenuData[] s_arrCommonMenuDisp;
		/// <summary>
		/// Indexes the two-entry table by the enum's int value, so only enum values 0 and 1 are
		/// valid.
		/// </summary>
		public static DispMenuData COMMON_MENU_DISP(E_COMMON_MENU_DISP item) {
			return s_arrCommonMenuDisp[(int)item];
		}

		private static E_BLOCK_ITEM[][] s_arrDispStorableVarRaw;
		public static E_BLOCK_ITEM[][] ArrDispStorableVarRaw => s_arrDispStorableVarRaw;
		private static E_BLOCK_ITEM[] s_arrDispAnsRaw;
		public static E_BLOCK_ITEM[] ArrDispAnsRaw => s_arrDispAnsRaw;

		/// <summary>
		/// This sentinel marks a missing or failed dim value. Every arithmetic call returns
		/// NumDecimal.MathError, and its numeric views are MathError and NaN. Real returns itself
		/// and Imaginary returns null.
		/// </summary>
		private struct NumDimError: INumericData {
			public NumericData Data {
				get {
					return NumericData.MathError;
				}
			}
			public E_NUMERIC_FORM Form {
				get {
					return E_NUMERIC_FORM.DECIMAL;
				}
			}
			public double DecimalData {
				get {
					return double.NaN;
				}
			}
			public object FormData {
				get {
					return double.NaN;
				}
			}
			public INumericData Real {
				get {
					return this;
				}
			}
			public INumericData Imaginary {
				get {
					return null;
				}
			}
			public INumericData Add(INumericData value) {
				return NumDecimal.MathError;
			}
			public INumericData Divide(INumericData value) {
				return NumDecimal.MathError;
			}
			public INumericData Minus() {
				return NumDecimal.MathError;
			}
			public INumericData Multiply(INumericData value) {
				return NumDecimal.MathError;
			}
			public INumericData Subtract(INumericData value) {
				return NumDecimal.MathError;
			}
		}
		private static NumDimError s_numDimError;
		public static INumericData DimError {
			get {
				return s_numDimError;
			}
		}
		/// <summary>
		/// Checks by type rather than by instance, so any boxed NumDimError, including the one
		/// DimError returns, is recognised.
		/// </summary>
		public static bool IsDimError(INumericData item) {
			return item is NumDimError;
		}

		public const string MSG_REMIND_NUM_DIM_NAV_EXIT = "Note: Press AC when done.";
		public const string MSG_FORMAT_REMIND_OPEN_INSIDE_NUM_DIM = "Note: You can press Shift+'=' to navigate inside the {0}.";
		public const string MSG_FORMAT_ALIGN_TEN = "{0,-10} ";
		public const string MSG_FORMAT_ALIGN_ZERO = "{0} ";

		/// <summary>
		/// Returns true when the current mode's active input receiver is its default receiver.
		/// </summary>
		public static bool IsInputReceiverCalcDim() {
			IMode crt = TallenixMaster.ModeManager.ModeCrt;
			return crt.InputReceiver == crt.DefaultInputReceiver;
		}

		/// <summary>
		/// Always outputs length1. For example, (3, 4) gives n = 3 and returns true, while (4, 4)
		/// gives n = 4 and returns false.
		/// </summary>
		public static bool IsLengthNoMatch(int length1, int length2, out int n) {
			n = length1;
			return length1 != length2;
		}

		/// <summary>
		/// Maps a single digit to its block, so 5 gives the digit-5 block. Values outside 0 to 9,
		/// such as 12, give dimDispDefault.
		/// </summary>
		public static E_BLOCK_ITEM GetDimDisp(int value, E_BLOCK_ITEM dimDispDefault) {
			return SSMath.IsInRange(value, 0, 9) ? COMMON_CONST.ArrBlockItemDigit[value] : dimDispDefault;
		}
		/// <summary>
		/// The offset counts back from the end. With length 5, offset 1 writes index 4 and offset 2
		/// writes index 3.
		/// </summary>
		public static void SetDimDisp(int backwardOffsetDimDisp, E_BLOCK_ITEM[] arrDisp, E_BLOCK_ITEM value) {
			arrDisp[arrDisp.Length - backwardOffsetDimDisp] = value;
		}

		static DimCommon() {
			s_arrMatchExtend = new Dictionary<E_KEY_SHARED_EXTEND, object>() {
				{ E_KEY_SHARED_EXTEND.NUMBER, E_KEY_EXTEND.NUMBER },
				{ E_KEY_SHARED_EXTEND.DEGREE_MIX, E_KEY_EXTEND.DEGREE_MIX },
				{ E_KEY_SHARED_EXTEND.DIGIT, E_KEY_EXTEND.DIGIT },
				{ E_KEY_SHARED_EXTEND.CONST_TABLE, E_KEY_EXTEND.CONST_TABLE },
				{ E_KEY_SHARED_EXTEND.CONV_PREFIX, E_KEY_EXTEND.CONV_PREFIX },
				{ E_KEY_SHARED_EXTEND.DRG, E_KEY_EXTEND.DRG },
				{ E_KEY_SHARED_EXTEND.CONV_TABLE, E_KEY_EXTEND.CONV_TABLE },
				{ E_KEY_SHARED_EXTEND.STORABLE_VAR, E_KEY_EXTEND.STORABLE_VAR },
				{ E_KEY_SHARED_EXTEND.STORE_STORABLE_VAR, E_KEY_EXTEND.STORE_STORABLE_VAR }
			};

			// Captures the shared display blocks for the storable variables and for Ans. The Init*
			// builders below combine them with a dim suffix.
			s_arrDispStorableVarRaw = IKeyShared.Data.ExtendS(E_KEY_SHARED_EXTEND.STORABLE_VAR).Display;
			s_arrDispAnsRaw = IKeyShared.Data.SimpleS(E_KEY_SHARED_SIMPLE.ANS).Display;

			// Error
			s_numDimError = default(NumDimError);

			// MenuPageData.
			s_arrCommonMenuDisp = new DispMenuData[2];
			s_arrCommonMenuDisp[0] = new DispMenuData(
				InpDataShared.GenArrBlock(
					E_BLOCK_ITEM.LTR_UPC_A,
					E_BLOCK_ITEM.SUBTRACT,
					E_BLOCK_ITEM.SUBTRACT,
					E_BLOCK_ITEM.LTR_UPC_M,
					E_BLOCK_ITEM.EMPTY,
					E_BLOCK_ITEM.LTR_UPC_C, E_BLOCK_ITEM.LTR_LWC_U, E_BLOCK_ITEM.LTR_LWC_R, E_BLOCK_ITEM.LTR_LWC_S, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_R
				), InpDataShared.ArrDigit190_Minus
			);
			s_arrCommonMenuDisp[1] = new DispMenuData(
				InpDataShared.GenArrBlock(
					E_BLOCK_ITEM.EMPTY,
					E_BLOCK_ITEM.EMPTY,
					E_BLOCK_ITEM.EMPTY,
					E_BLOCK_ITEM.LTR_UPC_D,
					E_BLOCK_ITEM.LTR_LWC_I,
					E_BLOCK_ITEM.LTR_LWC_M,
					E_BLOCK_ITEM.EMPTY,
					E_BLOCK_ITEM.LTR_UPC_E,
					E_BLOCK_ITEM.LTR_UPC_R,
					E_BLOCK_ITEM.LTR_UPC_R,
					E_BLOCK_ITEM.LTR_UPC_O,
					E_BLOCK_ITEM.LTR_UPC_R
				), InpDataShared.EmptyArrDigit
			);
		}

		/// <summary>
		/// Replaces a Z_STORABLE_VAR key with a number read from the data manager under
		/// ID_NUM_Z_STORABLE_VAR. The extra info, which is the variable, picks the slot.
		/// </summary>
		private static InputKey KEY_Z_STORABLE_VAR(KeySharedMap map, object extraInfo) {
			return map.NumberVar(
				E_INPUTKEY_NUMBER_TYPE.DATA_MANAGER,
				NumberTypeDataManagerExtraInfo.Create(ID_NUM_Z_STORABLE_VAR, extraInfo)
			);
		}
		public static void InitCommonModeKeyData(ModeKeyData data) {
			data.Extend(E_KEY_EXTEND.Z_STORABLE_VAR).SetReplaceType(E_KEY_REPLACE_TYPE.VALUE, KEY_Z_STORABLE_VAR);
			data.Extend(E_KEY_EXTEND.Z_STORABLE_VAR).Syntax = E_KEY_SYNTAX.STORABLE_VAR;
			data.Extend(E_KEY_EXTEND.Z_STORABLE_VAR).Order = E_KEY_ORDER.NONE;
		}

		/// <summary>
		/// Sizes the new array for the Ans blocks plus the dim blocks, then fills it with
		/// SS.CopyArrayAlt.
		/// </summary>
		public static E_BLOCK_ITEM[] InitArrDispAnsVar(E_BLOCK_ITEM[] dispDim) {
			var arrDispAnsRaw = IKeyShared.Data.SimpleS(E_KEY_SHARED_SIMPLE.ANS).Display;
			E_BLOCK_ITEM[] arrDispAnsVar = new E_BLOCK_ITEM[arrDispAnsRaw.Length + dispDim.Length];
			SS.CopyArrayAlt(arrDispAnsRaw, dispDim, arrDispAnsVar);
			return arrDispAnsVar;
		}
		/// <summary>
		/// Builds one display per storable variable, each sized as that variable's raw display plus
		/// dispDim.
		/// </summary>
		public static E_BLOCK_ITEM[][] InitArrDispExtZStorableVar(E_BLOCK_ITEM[] dispDim) {
			E_BLOCK_ITEM[][] ret = new E_BLOCK_ITEM[(int)E_STORABLE_VAR.TOTAL][];
			var arrDispRaw = ArrDispStorableVarRaw;
			for (int idx = 0, end = (int)E_STORABLE_VAR.TOTAL; idx < end; ++idx) {
				ret[idx] = new E_BLOCK_ITEM[arrDispRaw[idx].Length + dispDim.Length];
				SS.CopyArrayAlt(arrDispRaw[idx], dispDim, ret[idx]);
			}
			return ret;
		}

		/// <summary>
		/// Returns the variable under the cursor only when the current mode is a CalcBase and the
		/// key at the cursor has STORABLE_VAR syntax. Otherwise it shows a hint and returns TOTAL.
		/// </summary>
		private static E_STORABLE_VAR GetStorableVarAtCursor(MenuPage menu) {
			CalcBase mode = menu.ModeManager.ModeCrt as CalcBase;
			if (mode != null) {
				CalcBase_DataManager dataManager = mode.DataManager_;
				InputKey item;
				if (dataManager.GetInputKeyAtCursor(out item)) {
					if (dataManager.ModeKeyData.GetSyntax(item) == E_KEY_SYNTAX.STORABLE_VAR) {
						return (E_STORABLE_VAR)item.ExtraInfo;
					}
				}
			}
			TallenixMaster.TallenixUI.TriggerPopupMsg(string.Format("Move cursor to {0}, then try again.", "a variable (A, B,...)"));
			return E_STORABLE_VAR.TOTAL;
		}
		/// <summary>
		/// Two button groups map to the same nine variables A to F, X, Y and M. NUM0 reads the
		/// cursor instead, and any other button returns TOTAL, which callers treat as no selection.
		/// </summary>
		public static E_STORABLE_VAR GetStorableVar(MenuPage menu, E_BTN_HARD btn) {
			switch (btn) {
				case E_BTN_HARD.BTN_G0_NUM0:
					return GetStorableVarAtCursor(menu);
				case E_BTN_HARD.BTN_G0_NUM1:
					return E_STORABLE_VAR.A;
				case E_BTN_HARD.BTN_G0_NUM2:
					return E_STORABLE_VAR.B;
				case E_BTN_HARD.BTN_G0_NUM3:
					return E_STORABLE_VAR.C;
				case E_BTN_HARD.BTN_G0_NUM4:
					return E_STORABLE_VAR.D;
				case E_BTN_HARD.BTN_G0_NUM5:
					return E_STORABLE_VAR.E;
				case E_BTN_HARD.BTN_G0_NUM6:
					return E_STORABLE_VAR.F;
				case E_BTN_HARD.BTN_G0_NUM7:
					return E_STORABLE_VAR.X;
				case E_BTN_HARD.BTN_G0_NUM8:
					return E_STORABLE_VAR.Y;
				case E_BTN_HARD.BTN_G0_NUM9:
					return E_STORABLE_VAR.M;

				case E_BTN_HARD.BTN_G1_MINUS:
					return E_STORABLE_VAR.A;
				case E_BTN_HARD.BTN_G1_DEGREE:
					return E_STORABLE_VAR.B;
				case E_BTN_HARD.BTN_G1_HYP:
					return E_STORABLE_VAR.C;
				case E_BTN_HARD.BTN_G1_SIN:
					return E_STORABLE_VAR.D;
				case E_BTN_HARD.BTN_G1_COS:
					return E_STORABLE_VAR.E;
				case E_BTN_HARD.BTN_G1_TAN:
					return E_STORABLE_VAR.F;
				case E_BTN_HARD.BTN_G1_PARENTHESIS_B:
					return E_STORABLE_VAR.X;
				case E_BTN_HARD.BTN_G1_COMMA:
					return E_STORABLE_VAR.Y;
				case E_BTN_HARD.BTN_G1_M_PLUS:
					return E_STORABLE_VAR.M;
				default:
					return E_STORABLE_VAR.TOTAL;
			}
		}
		/// <summary>
		/// Builds 4 + n pages: slot 0 is the top page, slots 1 to 3 are the create, edit and add
		/// selectors, and slots 4 onward chain the operator pages. With n = 2, page 4 has side 5
		/// and previous 0, and page 5 has no side and previous 4.
		/// </summary>
		public static MenuPageData InitDimMenu(E_BLOCK_ITEM ltrDimName1, E_BLOCK_ITEM ltrDimName2, E_BLOCK_ITEM ltrDimName3, params Tuple<Action<MenuPage, E_BTN_HARD>, DispMenuData>[] arrMenuOperator) {
			// CALC_MENU_DIM.
			PageMenuItem[] arrMenuDim = new PageMenuItem[4 + arrMenuOperator.Length];
			{
				int? idxAbove = null, idxBelow = null, idxReturn = null;
				int idxReal = 0;
				int? idxSide = 4;
				arrMenuDim[idxReal] = PageMenuItem.Init(
					idxSide, idxBelow, idxReturn,
					Click_DIM_MENU_CreateEditAdd,
					new DispMenuData(
						InpDataShared.GenArrBlock(
							E_BLOCK_ITEM.LTR_UPC_D,
							E_BLOCK_ITEM.LTR_LWC_I,
							E_BLOCK_ITEM.LTR_LWC_M,
							E_BLOCK_ITEM.EMPTY,
							E_BLOCK_ITEM.LTR_UPC_E,
							E_BLOCK_ITEM.LTR_LWC_D,
							E_BLOCK_ITEM.LTR_LWC_I,
							E_BLOCK_ITEM.LTR_LWC_T,
							E_BLOCK_ITEM.EMPTY,
							ltrDimName1,
							ltrDimName2,
							ltrDimName3
						), InpDataShared.ArrDigit123_33
					)
				);

				int idxNext = 4;
				// Links each operator page back to the page before it and forward to the next
				// slot. The last page gets a null side link, which ends the chain.
				for (int idx = 0, end = arrMenuOperator.Length - 1; idx < arrMenuOperator.Length; ++idx) {
					idxAbove = idxReal;
					idxReal = idxSide.Value;
					if (idx == end) {
						idxSide = null;
					} else {
						idxSide = ++idxNext;
					}
					arrMenuDim[idxReal] = PageMenuItem.Init(
						idxSide, idxAbove, idxReturn,
						arrMenuOperator[idx].Item1, arrMenuOperator[idx].Item2
					);
				}
			}
			// CALC_MENU_DIM_CREATE_EDIT.
			{
				// Passes 0 as the third argument so that the three selector pages link back to the
				// top page.
				int? idxAbove = 0, idxBelow = null, idxSide = null;
				int idxReal = 1;
				arrMenuDim[idxReal] = PageMenuItem.Init(
					idxSide, idxBelow, idxAbove,
					Click_DIM_MENU_CreateVar, COMMON_MENU_DISP(E_COMMON_MENU_DISP.STORABLE_VAR)
				);

				idxReal = 2;
				arrMenuDim[idxReal] = PageMenuItem.Init(
					idxSide, idxBelow, idxAbove,
					Click_DIM_MENU_EditVar, COMMON_MENU_DISP(E_COMMON_MENU_DISP.STORABLE_VAR)
				);

				idxReal = 3;
				arrMenuDim[idxReal] = PageMenuItem.Init(
					idxSide, idxBelow, idxAbove,
					Click_DIM_MENU_VarAdd, COMMON_MENU_DISP(E_COMMON_MENU_DISP.STORABLE_VAR)
				);
			}
			

			return new MenuPageData(arrMenuDim, E_BTN_HARD.IMG_G1_MODE);
		}
		/// <summary>
		/// Prints nothing unless the current mode is a CalcDim. Each variable's summary is
		/// left-aligned and padded to ten characters by MSG_FORMAT_ALIGN_TEN.
		/// </summary>
		private static void ReportListDimVar(MenuPage menu, string title) {
			CalcDim mode = menu.ModeManager.ModeCrt as CalcDim;
			if (mode != null) {
				ITallenixUI tallenixUI = TallenixMaster.TallenixUI;
				var builder = tallenixUI.CleanBuilderForLongReport();
				builder.Append(title);
				builder.Append(':');
				builder.AppendLine();
				for (int a = 0, end = (int)E_STORABLE_VAR.TOTAL; a < end; ++a) {
					builder.AppendFormat(MSG_FORMAT_ALIGN_TEN, mode.PrintDimSimpleResult((E_STORABLE_VAR)a));
				}
				builder.AppendLine();
				builder.Append("Note: You can press [1--9] or [A--M] to select the variable.");
				tallenixUI.TriggerPopupLongReport(builder.ToString());
			}
		}
		/// <summary>
		/// Buttons 1, 2 and 3 list every variable, then switch to the create, edit or add selector.
		/// Other buttons do nothing.
		/// </summary>
		private static void Click_DIM_MENU_CreateEditAdd(MenuPage menu, E_BTN_HARD btn) {
			switch (btn) {
				case E_BTN_HARD.BTN_G0_NUM1: {
						ReportListDimVar(menu, "Dim");
						menu.ApplyPage(E_DIM_MENU_COMMON.CREATE_SELECT);
					}
					break;
				case E_BTN_HARD.BTN_G0_NUM2: {
						ReportListDimVar(menu, "Edit");
						menu.ApplyPage(E_DIM_MENU_COMMON.EDIT_SELECT);
					}
					break;
				case E_BTN_HARD.BTN_G0_NUM3: {
						ReportListDimVar(menu, "Select");
						menu.ApplyPage(E_DIM_MENU_COMMON.ADD_SELECT);
					}
					break;
			}
		}

		/// <summary>
		/// A TOTAL result, meaning no variable was chosen, is ignored, as are modes that are not a
		/// CalcDim.
		/// </summary>
		private static void Click_DIM_MENU_CreateVar(MenuPage menu, E_BTN_HARD btn) {
			E_STORABLE_VAR item = GetStorableVar(menu, btn);
			if (item != E_STORABLE_VAR.TOTAL) {
				CalcDim mode = menu.ModeManager.ModeCrt as CalcDim;
				if (mode != null) {
					mode.OpenMenuCreateVar(item);
				}
			}
		}
		private static void Click_DIM_MENU_EditVar(MenuPage menu, E_BTN_HARD btn) {
			E_STORABLE_VAR item = GetStorableVar(menu, btn);
			if (item != E_STORABLE_VAR.TOTAL) {
				CalcDim mode = menu.ModeManager.ModeCrt as CalcDim;
				if (mode != null) {
					mode.OpenMenuEditVar(item);
				}
			}
		}
		/// <summary>
		/// Inserts the variable key into the input. The hint appears when a non-default receiver is
		/// active.
		/// </summary>
		private static void Click_DIM_MENU_VarAdd(MenuPage menu, E_BTN_HARD btn) {
			E_STORABLE_VAR item = GetStorableVar(menu, btn);
			if (item != E_STORABLE_VAR.TOTAL) {
				MenuPage.PushInputKeySimple(menu, E_KEY_EXTEND.Z_STORABLE_VAR, item);
				if (!IsInputReceiverCalcDim()) {
					TallenixMaster.TallenixUI.TriggerPopupMsg("Note: You're in Dim Edit mode. Press AC to exit.");
				}
			}
		}
	}
}
