/*
 * Specialises the data, display, input and solver components for CalcDim modes, each keeping a
 * typed reference to the mode so it can call the mode's hooks. The data manager adds nine variable
 * slots that start as DimCommon.DimError. Reads tagged with ID_NUM_Z_STORABLE_VAR resolve to these
 * slots, and dim values are stored there instead of in the base storage. The display manager and
 * solver give the mode the first chance at error display and memory add/subtract, and fall back to
 * base behaviour when the mode declines.
 */
using System;

namespace Calculator.Mode.Calc.Dim {
	using Calculator.Mode.Calc;
	/// <summary>
	/// Single definition of implementation for various CalcDim modes.
	/// </summary>
	class CalcDim_DataManager: CalcBase_DataManager {
		public CalcDim_DataManager(KeySharedMap map, IModeKeyData modeKeyData, CalcDim mode): base(map, modeKeyData) {
			m_modeRaw = mode;
			// Nine slots, one for each variable GetStorableVar can return, indexed by
			// (int)E_STORABLE_VAR.
			m_arrZStorableVar = new INumericData[9];
			SS.AssignArray1DWithValue(m_arrZStorableVar, DimCommon.DimError);
		}

		public override INumericData GetNumVar(NumberTypeDataManagerExtraInfo item) {
			if (item.IdNum == DimCommon.ID_NUM_Z_STORABLE_VAR) {
				return SS.GetVar(m_arrZStorableVar, (int)item.ExtraInfo);
			} else {
				return base.GetNumVar(item);
			}
		}

		/// <summary>
		/// Update Ans display.
		/// </summary>
		protected override void SetNumResult(INumericData value) {
			// The null check covers calls made before this constructor stores the mode, such as
			// from the base constructor.
			base.SetNumResult(value);
			if (m_modeRaw != null) {
				m_modeRaw.UpdateAnsVarDisp();
			}
		}

		/// <summary>
		/// Values the mode accepts as dims go into the slots as clones. All other values use the
		/// base storage.
		/// </summary>
		public override void StoreVar(E_STORABLE_VAR item, INumericData value) {
			if (m_modeRaw.IsNumDim(value)) {
				SetZStorableVar(item, value);
			} else {
				base.StoreVar(item, value);
			}
		}
		private INumericData[] m_arrZStorableVar;
		public void SetZStorableVar(E_STORABLE_VAR item, INumericData value) {
			m_arrZStorableVar[(int)item] = m_modeRaw.CloneNumDim(value);
			m_modeRaw.UpdateZStorableVarDisp(item);
		}
		/// <summary>
		/// Stores the reference as it is, so the caller and the slot share the object. Both setters
		/// then refresh that variable's display.
		/// </summary>
		public void SetZStorableVar_ShallowCopy(E_STORABLE_VAR item, INumericData value) {
			m_arrZStorableVar[(int)item] = value;
			m_modeRaw.UpdateZStorableVarDisp(item);
		}
		public INumericData GetZStorableVar(E_STORABLE_VAR item) {
			return m_arrZStorableVar[(int)item];
		}

		private CalcDim m_modeRaw;
	}

	/// <summary>
	/// Single definition of implementation for various CalcDim modes.
	/// </summary>
	class CalcDim_DispManager: CalcBase_DispManager {
		public CalcDim_DispManager(CalcDim mode): base(mode) {
			m_modeRaw = mode;
		}
		protected override void ApplyDecimalResultError() {
			// Lets the mode render the value first. When the mode does, the RI indicator is shown
			// instead of the base error output.
			if (m_modeRaw.ApplyDimSimpleResult(m_resultTranslator.DecimalValue)) {
				m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G0_RI);
			} else {
				base.ApplyDecimalResultError();
			}
		}
		private CalcDim m_modeRaw;
	}

	/// <summary>
	/// Single definition of implementation for various CalcDim modes.
	/// </summary>
	class CalcDim_InputReceiver: CalcBase_InputReceiver {
		public CalcDim_InputReceiver(CalcDim mode, MenuPageData menuDim): base(mode) {
			m_modeRaw = mode;

			CalcDim_DispManager dispManager = new CalcDim_DispManager(m_modeRaw);
			InitModeBtnHard(menuDim);
			InitCommonBtnHard(dispManager);
		}

		private CalcDim m_modeRaw;

		/// <summary>
		/// The second action on buttons 4 and 5 opens the Dim menu. On '=', the first action solves
		/// and the second navigates inside the result.
		/// </summary>
		private void InitModeBtnHard(MenuPageData menuDim) {
			// Dim mode menuDim navigation.
			{
				BtnSoft_InputActNoAltCheck inpEnterDim = GenSB_InpKeyNoAltCheck(() => {
					m_mode.OpenPage(menuDim);
				});
				{
					var btn = E_BTN_HARD.BTN_G0_NUM4;
					GenHB(btn, GenSB_InpKey(m_map.Digit(btn)), inpEnterDim);
				}
				{
					var btn = E_BTN_HARD.BTN_G0_NUM5;
					GenHB(btn, GenSB_InpKey(m_map.Digit(btn)), inpEnterDim);
				}
			}

			GenHB(
				E_BTN_HARD.BTN_G0_OP_EQUAL,
				GenSB_InpKeyNoAltCheck(m_mode.Solve),
				GenSB_InpKey(m_modeRaw.NavigateInsideNumDimResult)
			);
		}
	}

	/// <summary>
	/// Single definition of implementation for various CalcDim modes.
	/// </summary>
	class CalcDim_Solver: CalcBase_Solver {
		public CalcDim_Solver(CalcDim mode): base(mode) {
			m_modeRaw = mode;
			m_dataManagerRaw = m_modeRaw.DataManagerRaw;
		}

		private CalcDim m_modeRaw;
		private CalcDim_DataManager m_dataManagerRaw;

		/// <summary>
		/// Combines M's slot with value. M is written back only if the result is not a real math
		/// error, and a popup reports whether M changed.
		/// </summary>
		private void DoMemoryAddSubForDim(INumericData value, bool isAdd) {
			var result = m_simple.GetAdd(isAdd)(
				m_dataManagerRaw.GetZStorableVar(E_STORABLE_VAR.M), value
			);
			bool isRealResult = !m_modeKeyData.IsReallyMathError(result);
			if (isRealResult) {
				m_dataManager.StoreVar(E_STORABLE_VAR.M, result);
			}
			m_tallenixUI.TriggerPopupMsg(isRealResult ? "M is updated" : "M is unchanged");
		}
		protected override void DoMemoryAddSub(INumericData value, bool isAdd) {
			if (m_modeRaw.IsNumDim(value)) {
				DoMemoryAddSubForDim(value, isAdd);
			} else {
				base.DoMemoryAddSub(value, isAdd);
			}
		}
	}
}
