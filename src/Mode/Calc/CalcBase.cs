/*
 * Holds the shared behaviour of a calculation mode: it decides which IInputReceiver receives key
 * input, runs the solver, and opens menus and error screens. Input starts at the default receiver
 * built by the subclass; opening a menu redirects input to that menu. EnterSubMode records a
 * come-back receiver, which SetToMode then restores in place of the default one. Solving passes
 * through AllowMultiStatement, which first checks whether the input splits into colon-separated
 * statements. SolveCalc then either solves at once or asks the prompt for variable values first,
 * finishing later in SolveCalcAfterPrompting.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Calculator.Mode.Calc {
	internal abstract class CalcBase : IMode {
		/// <summary>
		/// The receiver that currently gets key input; OpenMenu, EnterSubMode and SetToMode
		/// reassign it.
		/// </summary>
		private IInputReceiver m_inputReceiver;
		private IInputReceiver m_defaultInpReceiver;
		/// <summary>
		/// Null until ComeBackToThisMode or EnterSubMode sets it; once it is set, SetToMode uses it
		/// instead of the default receiver.
		/// </summary>
		private IInputReceiver m_comeBackInpReceiver;

		private SmDisplay m_smDisplay;

		private ICalcSolver m_solver;
		private ModeManager m_modeManager;

		protected ITallenixUI m_tallenixUI;
		protected CalcBase_DataManager m_dataManager;
		private SmPromptSimple m_promptCalc;

		/// <summary>
		/// Filled by SolveCalc and read later by SolveCalcAfterPrompting, so the prompt values go
		/// to the same variables the solver asked for. The 9 is only an initial capacity.
		/// </summary>
		protected List<E_STORABLE_VAR> m_lstVarForSolve = new List<E_STORABLE_VAR>(9);



		public ModeManager ModeManager => this.m_modeManager;
		public virtual ModeContextMenu ContextMenu => ModeContextMenu.Empty;

		public IDataManager DataManager => this.m_dataManager;
		public CalcBase_DataManager DataManager_ => this.m_dataManager;
		public IInputReceiver DefaultInputReceiver => this.m_defaultInpReceiver;
		public IInputReceiver InputReceiver => this.m_inputReceiver;

		protected SmDisplay SmDisplay => this.m_smDisplay;
		public ICalcSolver Solver => this.m_solver;
		//--------------------------------------------------
		public CalcBase(ModeManager modeManager) {
			this.m_modeManager = modeManager;

			this.m_tallenixUI = TallenixMaster.TallenixUI;

			// The data manager has to exist before the next line, because the prompt reads its
			// LstPrompt.
			this.InitDataAndDispManager(out this.m_dataManager, out this.m_defaultInpReceiver, out this.m_solver);

			this.m_promptCalc = new SmPromptSimple(this, this.m_dataManager.LstPrompt);
			// When the prompt finishes collecting values, it calls back into
			// SolveCalcAfterPrompting.
			this.m_promptCalc.SetFuncFinalSolve(this.SolveCalcAfterPrompting);

			this.m_smDisplay = new SmDisplay(this);

			this.m_inputReceiver = this.m_defaultInpReceiver;
		}

		protected abstract void InitDataAndDispManager(out CalcBase_DataManager dataManager, out IInputReceiver defaultInpReceiver, out ICalcSolver solver);

		protected virtual void EventAfterSetToThisMode() {
		}
		//--------------------------------------------------
		public void HandleTwoResult(INumericData value1, INumericData value2) {
			this.m_dataManager.StoreVar(E_STORABLE_VAR.E, value1);
			this.m_dataManager.StoreVar(E_STORABLE_VAR.F, value2);

			this.m_tallenixUI.TriggerPopupMsg($"E={RawNumStrConverter.ToString_DisplayFloat(value1.DecimalData)} | F={RawNumStrConverter.ToString_DisplayFloat(value2.DecimalData)}");
		}

		/// <summary>
		/// Waits 500 ms, then switches to this mode. It calls UpdateDisplayAll instead of only
		/// marking the display, so the redraw happens right away.
		/// </summary>
		public async void WaitBeforeSetToMode() {
			await Task.Delay(500);
			this.SetToMode();
			this.m_inputReceiver.DispManager.UpdateDisplayAll();
		}

		/// <summary>
		/// Chooses the come-back receiver over the default one, requests a full redraw of that
		/// receiver, and only then calls the subclass hook.
		/// </summary>
		public void SetToMode() {
			if (this.m_comeBackInpReceiver != null) {
				this.m_inputReceiver = this.m_comeBackInpReceiver;
			}
			else {
				this.m_inputReceiver = this.m_defaultInpReceiver;
			}
			this.m_inputReceiver.DispManager.MarkUpdateDisplay_All();
			this.EventAfterSetToThisMode();
		}

		public void ComeBackToThisMode(IInputReceiver value) {
			this.m_comeBackInpReceiver = value;
		}

		/// <summary>
		/// A popup appears only when the undo object reports that there was nothing to undo.
		/// </summary>
		public void UndoWithoutRedo() {
			if (!this.m_dataManager.UndoObj.UndoWithoutRedo()) {
				this.m_tallenixUI.TriggerPopupMsg("No More Undos");
			}
		}

		public void NotifyEmptyBtn() {
			this.m_tallenixUI.TriggerPopupMsg("Nothing!");
		}

		/// <summary>
		/// If the solver lists no prompt variables, the expression is solved now. Otherwise the
		/// prompt takes over and true is returned right away; the real solve happens in
		/// SolveCalcAfterPrompting. For example, an expression that needs one variable gives a list
		/// count of 1, so the prompt opens.
		/// </summary>
		private bool SolveCalc(bool isStoreHistory) {
			this.m_solver.GetPromptExpressionVarForCalc(this.m_lstVarForSolve);
			if (this.m_lstVarForSolve.Count == 0) {
				return this.m_solver.Solve(isStoreHistory);
			}
			else {
				this.m_promptCalc.SetIsStoreHistory(isStoreHistory);
				this.m_promptCalc.EnterThisMode();
				return true;
			}
		}
		private bool SolveCalcAfterPrompting(bool isStoreHistory) {
			this.m_dataManager.StoreVarFromPrompt(this.m_lstVarForSolve);
			return this.m_solver.Solve(isStoreHistory);
		}
		/// <summary>
		/// Calc goes through the prompt path in SolveCalc, whereas Solve hands m_solver.Solve
		/// straight to AllowMultiStatement.
		/// </summary>
		public void Calc() {
			this.AllowMultiStatement(this.SolveCalc);
		}



		/// <summary>
		/// The menu receives every key from here on, until something assigns m_inputReceiver again.
		/// </summary>
		public void OpenMenu(IInpRecMenu menu) {
			menu.Show();
			this.m_inputReceiver = menu;
		}

		public void OpenPage(MenuPageData item) {
			MenuPage menu = this.m_modeManager.MenuPage;
			menu.SetMenu(item);
			this.OpenMenu(menu);
		}

		public void OpenClear(MenuClearData item) {
			MenuClear menu = this.m_modeManager.MenuClear;
			menu.SetMenu(item);
			this.OpenMenu(menu);
		}

		/// <summary>
		/// Each supported help reference maps to its table data and extend key. Any other value
		/// returns without showing anything.
		/// </summary>
		public void OpenTable(E_HELP_REF value) {
			DispMenuData dispData;
			E_KEY_SHARED_EXTEND extendRef;
			switch (value) {
				case E_HELP_REF.CONST_TABLE: {
					dispData = CalcBase_MenuData.TableConst;
					extendRef = E_KEY_SHARED_EXTEND.CONST_TABLE;
					break;
				}
				case E_HELP_REF.CONV_TABLE: {
					dispData = CalcBase_MenuData.TableConv;
					extendRef = E_KEY_SHARED_EXTEND.CONV_TABLE;
					break;
				}
				case E_HELP_REF.CONV_PREFX: {
					dispData = CalcBase_MenuData.TableConvPrefx;
					extendRef = E_KEY_SHARED_EXTEND.CONV_PREFIX;
					break;
				}
				default: {
					return;
				}
			}

			// Returns before ShowHelp when the extend entry has no limit value, so help is never
			// shown without its table.
			if (!IKeyShared.Data.ExtendS(extendRef).LimitExtraInfo.HasValue) {
				return;
			}

			this.m_tallenixUI.ShowHelp(value);

			MenuTable menu = this.m_modeManager.MenuTable;
			menu.SetMenu(dispData, this.m_dataManager.Map.DictExtend[extendRef], IKeyShared.Data.ExtendS(extendRef).LimitExtraInfo.Value);
			this.OpenMenu(menu);
		}

		/// <summary>
		/// Turns a solve result into error menu data. A false return means no error menu is defined
		/// for that result, and ShowError(Result) then does nothing. Subclasses may override it to
		/// add cases.
		/// </summary>
		protected virtual bool GetErrorDisp(Result item, out DispMenuData disp) {
			disp = null;
			switch (item.Type) {
				case E_SOLVE_RESULT_TYPE.ERROR_BY_NUM: {
					disp = CalcBase_MenuData.ArrError(E_COMMON_ERROR_DISP.MATH_ERROR);
					break;
				}
				case E_SOLVE_RESULT_TYPE.ERROR_MISC: {
					switch (item.ErrorMisc) {
						case E_ERROR_MISC.SYNTAX_ERROR: {
							disp = CalcBase_MenuData.ArrError(E_COMMON_ERROR_DISP.SYNTAX_ERROR);
							break;
						}
						case E_ERROR_MISC.ARG_ERROR: {
							disp = CalcBase_MenuData.ArrError(E_COMMON_ERROR_DISP.ARG_ERROR);
							break;
						}
						case E_ERROR_MISC.CANT_SOLVE: {
							disp = CalcBase_MenuData.ArrError(E_COMMON_ERROR_DISP.CANT_SOLVE);
							break;
						}
						default: {
							return false;
						}
					}
					break;
				}
				default: {
					return false;
				}
			}
			return true;
		}

		public void ShowError(Result item) {
			DispMenuData disp;
			if (this.GetErrorDisp(item, out disp)) {
				this.ShowError(disp, item.ErrorPos);
			}
		}
		public void ShowError(E_COMMON_ERROR_DISP item, int pos = 0) {
			this.ShowError(CalcBase_MenuData.ArrError(item), pos);
		}

		/// <summary>
		/// The cursor moves to the error position before the menu opens; error mode is entered only
		/// after the menu takes over input.
		/// </summary>
		private void ShowError(DispMenuData item, int pos) {
			this.m_dataManager.ResetCursorToPos(pos);

			MenuError menu = this.m_modeManager.MenuError;
			menu.SetMenu(item);
			this.OpenMenu(menu);
			this.m_dataManager.EnterErrorMode();
		}

		public void ClearAll() {
			this.m_dataManager.ClearAll();
			this.m_inputReceiver.DispManager.MarkUpdateDisplay_All();
		}
		/// <summary>
		/// Unlike ClearAll, this keeps the history.
		/// </summary>
		public void Clear() {
			this.m_dataManager.ClearAllButHistory();
			this.m_inputReceiver.DispManager.MarkUpdateDisplay_All();
		}

		/// <summary>
		/// The sub-mode also becomes the come-back receiver, so a later SetToMode returns to it
		/// instead of the default receiver.
		/// </summary>
		public void EnterSubMode(IInputReceiver value) {
			this.m_inputReceiver = value;
			this.ComeBackToThisMode(value);
		}

		public void CopyMultiStatementFromHistory() {
			if (!this.m_dataManager.CopyMultiStatementFromHistory()) {
				this.m_tallenixUI.TriggerPopupMsg("Move up to several histories, then try again.");
			}
		}

		/// <summary>
		/// Does nothing when there is no input. If the statements do not split correctly on COLON,
		/// a syntax error is shown at the position CheckMultiStatement reports.
		/// </summary>
		protected void AllowMultiStatement(Func<bool, bool> solveAction) {
			if (!this.m_dataManager.IsExistInputKey()) {
				return;
			}
			int errorPos;
			if (this.m_dataManager.CheckMultiStatement(this.SmDisplay.ClearStatements(), E_KEY_SHARED_SIMPLE.COLON, out errorPos)) {
				if (this.SmDisplay.IsStatementMulti()) {
					// The multi-statement display is given the action before the first solve, so
					// it can carry on with the following statements; a failed first solve is
					// handed to HandleError.
					this.SmDisplay.EnterThisMode(solveAction);
					if (!solveAction(true)) {
						this.SmDisplay.HandleError();
					}
				}
				else {
					// A single statement is solved once, and its result is not checked here.
					solveAction(true);
				}
			}
			else {
				this.ShowError(E_COMMON_ERROR_DISP.SYNTAX_ERROR, errorPos);
			}
		}

		/// <summary>
		/// Adds the store-to-variable key for the chosen variable to the input, then solves with
		/// history stored.
		/// </summary>
		public void StoreToVar(E_STORABLE_VAR item) {
			//var
			{
				this.m_dataManager.PushSpecialInputKey(this.m_dataManager.Map.StoreToStorableVar(item));
				this.m_solver.Solve(true);
			}
		}

		public void RecallVar(E_STORABLE_VAR item) {
			//var
			{
				this.m_dataManager.EnterRecallModeForVar(item);
			}
		}

		public void RecallVarAtCursor() {
			if (!this.m_dataManager.EnterRecallModeForVarAtCursor()) {
				this.m_tallenixUI.TriggerPopupMsg($"Move cursor to {(CalcBase_MenuData.IsUseVar ? "a variable" : "Ans")}, then try again.");
			}
		}

		/// <summary>
		/// Each action from here to PercentFollowUp_Sub pushes one special key and then solves with
		/// history stored.
		/// </summary>
		public void DoMemoryAddition() {
			this.m_dataManager.PushSpecialInputKey(this.m_dataManager.Map.I(E_KEY_SHARED_SIMPLE.MEMORY_ADDITION));
			this.m_solver.Solve(true);
		}

		public void DoMemorySubtraction() {
			this.m_dataManager.PushSpecialInputKey(this.m_dataManager.Map.I(E_KEY_SHARED_SIMPLE.MEMORY_SUBTRACTION));
			this.m_solver.Solve(true);
		}

		public void CalculatePercent() {
			this.m_dataManager.PushSpecialInputKey(this.m_dataManager.Map.I(E_KEY_SHARED_SIMPLE.PERCENT));
			this.m_solver.Solve(true);
		}

		public void PercentFollowUp_Add() {
			this.m_dataManager.PushSpecialInputKey(this.m_dataManager.Map.I(E_KEY_SHARED_SIMPLE.PERCENT_ADDITION));
			this.m_solver.Solve(true);
		}

		public void PercentFollowUp_Sub() {
			this.m_dataManager.PushSpecialInputKey(this.m_dataManager.Map.I(E_KEY_SHARED_SIMPLE.PERCENT_SUBTRACTION));
			this.m_solver.Solve(true);
		}

		public void Solve() {
			this.AllowMultiStatement(this.m_solver.Solve);
		}

		protected void SetResult_UseInRoundNumFromDisplay(INumericData value) {
			this.m_dataManager.SetResult(value, false);
		}
		/// <summary>
		/// Rounds the current result to the value the display shows and replaces the result only
		/// when rounding changed it. The false passed to SetResult is the same in every such call.
		/// </summary>
		protected virtual bool ExecuteRoundNumFromDisplay() {
			double targetValue;
			bool isModified = ResultTranslator.RoundNumValueFromDisplay(this.m_dataManager.NumResult.DecimalData, out targetValue);
			if (isModified) {
				this.SetResult_UseInRoundNumFromDisplay(NumDecimal.Create(targetValue));
			}
			return isModified;
		}

		/// <summary>
		/// Works only in result mode; the popup says whether Ans was changed.
		/// </summary>
		public void RoundNumFromDisplay() {
			if (this.m_dataManager.IsResultMode) {
				bool isModified = this.ExecuteRoundNumFromDisplay();
				this.m_tallenixUI.TriggerPopupMsg(isModified ? "Updated Ans" : "Same Ans");
			}
			else {
				this.m_tallenixUI.TriggerPopupMsg("Enter result mode (Press '='), then try again.");
			}
		}
	}
}
