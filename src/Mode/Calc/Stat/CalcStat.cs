/*
 * Drives the statistics mode: adding, editing and deleting data entries, listing summary and
 * statistic variables, and copying or pasting the whole data set. Entries are staged in the data
 * manager's editor data. Each change is first tried through the solver's IsSolveCauseMathError, so
 * a change that would give a math error is refused before anything is stored. The constructor
 * builds a data-editor sub-mode and registers it with the data manager, and editing and deletion
 * work only while that sub-mode is active. After a change, SolveUpdatedData gets true for an added
 * entry and false for a removed one.
 */
using System.Collections.Generic;

namespace Calculator.Mode.Calc.Stat {
    internal abstract class CalcStat : CalcBase {
        private const string MSG_ENTER_EDIT_MODE_REMINDER = "Press up to select data first";
        protected CalcStat_Solver m_solverRaw;
        protected CalcStat_DataManager m_dataManagerRaw;
        public CalcStat_DataManager DataManagerStat { get { return m_dataManagerRaw; } }

        private SmDataEditor m_dataEditorMode;

        private MenuPageData m_menuSSum;
        private MenuPageData m_menuSVar;

        public override ModeContextMenu ContextMenu {
            get { return SpecialCtx.CalcStat_ContextMenu.SpecialContextMenu; } }
        public CalcStat(ModeManager modeManager, MenuPageData menuSSum, MenuPageData menuSVar) : base(modeManager) {
            m_dataEditorMode = new SmDataEditor(this);
            m_menuSSum = menuSSum;
            m_menuSVar = menuSVar;
            m_dataManagerRaw.AssignDataEditorMode(m_dataEditorMode);
        }
        /// <summary>
        /// Makes this instance StatCommon's current data each time the mode becomes active.
        /// </summary>
        protected override void EventAfterSetToThisMode() { StatCommon.SetCurrentData(this); }

        public void ClearStat() {
            m_dataEditorMode.ExitMode(true);
            OpenClear(StatCommon.Clear);
        }
        private void ShowMathError() { ShowError(E_COMMON_ERROR_DISP.MATH_ERROR, 0); }
        /// <summary>
        /// Lists each summary variable as name: value in a long-report popup. The popup is shown
        /// only when at least one line was written, but the page opens either way.
        /// </summary>
        public void OpenSSumMenu() {
            var builder = m_tallenixUI.CleanBuilderForLongReport();
            var lstVipVar = m_dataManagerRaw.InvMapVipVar;
            int cnt = lstVipVar.Length;
            for (int i = 0; i < cnt; ++i) {
                builder.Append(StatCommon.MSG_VIP_VAR(lstVipVar[i]));
                builder.Append(": ");
                builder.Append(RawNumStrConverter.ToString_DisplayFloat(
                    m_dataManagerRaw.GetVipVar(lstVipVar[i]).DecimalData));
                builder.AppendLine();
            }
            if (builder.Length > 0) { m_tallenixUI.TriggerPopupLongReport(builder.ToString()); }
            OpenPage(m_menuSSum);
        }

        /// <summary>
        /// Same layout as OpenSSumMenu, here for the statistic variables.
        /// </summary>
        public void OpenSVarMenu() {
            var builder = m_tallenixUI.CleanBuilderForLongReport();
            var lstStatVar = m_dataManagerRaw.InvMapStatVar;
            int cnt = lstStatVar.Length;
            for (int i = 0; i < cnt; ++i) {
                builder.Append(StatCommon.MSG_STAT_VAR(lstStatVar[i]));
                builder.Append(": ");
                // Read as the key reads it, so a coefficient solved in transformed form (ln A in
                // Exp and Pwr) is shown converted back (A).
                builder.Append(RawNumStrConverter.ToString_DisplayFloat(m_dataManagerRaw.GetNumVar(
                    NumberTypeDataManagerExtraInfo.Create(StatCommon.ID_NUM_STAT_VAR, m_dataManagerRaw.MapStatVar[lstStatVar[i]])).DecimalData));
                builder.AppendLine();
            }
            if (builder.Length > 0) { m_tallenixUI.TriggerPopupLongReport(builder.ToString()); }
            OpenPage(m_menuSVar);
        }
        //===================== Stat Data =============================
        public void SolveAddData() {
            // In the editor, a typed input leaves the editor first and is read as new data;
            // without one, the entry loaded in the editor is added again.
            bool canAdd = false;
            if (m_dataEditorMode.IsInThisMode) {
                if (!m_dataManagerRaw.IsExistInputKey()) {
                    canAdd = true;
                } else { m_dataEditorMode.ExitMode(false); }
            }
            // Outside the editor, or after leaving it, the typed input must be read successfully;
            // otherwise the solver's own error is shown and nothing is added.
            if (!canAdd) {
                if (m_solverRaw.GetData()) {
                    canAdd = true;
                } else { m_solverRaw.ShowError(); }
            }
            if (canAdd) {
                // A dry run of adding the entry: on a math error nothing has been stored yet, so
                // the data set stays as it was.
                if (m_solverRaw.IsSolveCauseMathError(true)) {
                    ShowMathError();
                    return;
                }

                m_dataManagerRaw.AddEditorData();
                m_solverRaw.SolveUpdatedData(true);
                m_dataManagerRaw.EnterRecallModeForVarN();
                m_tallenixUI.TriggerPopupMsg(m_dataManagerRaw.PrintCrtEditorData());
            }
        }

        //===================== Stat Data Editor =============================
        public void EnterDataEditorMode(bool isJumpEnd) {
            // With no data there is nothing to navigate, so the editor is not entered. isJumpEnd
            // goes to NavigateDataJump to choose which entry is jumped to.
            if (m_dataManagerRaw.DataCount > 0) {
                m_dataManagerRaw.NavigateDataJump(isJumpEnd);
                m_dataEditorMode.EnterThisMode();
            } else {
                m_tallenixUI.TriggerPopupMsg("No editable data");
                m_dataManagerRaw.EnterRecallModeForVarN();
            }
        }
        /// <summary>
        /// Loads the entry at idxData into the editor data and asks whether removing it would give
        /// a math error.
        /// </summary>
        private bool IsClearCrtDataCauseMathError(int idxData) {
            m_dataManagerRaw.GetEditorData(idxData);
            return m_solverRaw.IsSolveCauseMathError(false);
        }
        public void ClearCrtData() {
            if (m_dataEditorMode.IsInThisMode) {
                if (m_dataManagerRaw.IsIdxDataValid()) {
                    int idxData = m_dataManagerRaw.IdxData;
                    if (IsClearCrtDataCauseMathError(idxData)) {
                        ShowMathError();
                        return;
                    }

                    // The entry is loaded again after the check so that the removal and the
                    // statistics update work on it.
                    m_dataManagerRaw.GetEditorData(idxData);
                    m_dataManagerRaw.RemoveEditorDataAt(idxData);
                    m_solverRaw.SolveUpdatedData(false);
                }
                m_dataManagerRaw.EnterRecallModeForVarN();
                m_tallenixUI.TriggerPopupMsg(string.Format("Deleted: {0}", m_dataManagerRaw.PrintCrtEditorData()));
            } else { m_tallenixUI.TriggerPopupMsg(MSG_ENTER_EDIT_MODE_REMINDER); }
        }
        /// <summary>
        /// An edit is treated as a removal followed by an addition, and both steps are checked.
        /// First the old entry's removal is tried, then its addition with the sub value replaced by
        /// NumResult. If that second check fails while the editor is active, UpdateCrtDataValue
        /// runs before the error is reported.
        /// </summary>
        private bool IsEditCrtDataCauseMathError(int idxData) {
            m_dataManagerRaw.GetEditorData(idxData);
            if (m_solverRaw.IsSolveCauseMathError(false)) { return true; }

            m_dataManagerRaw.SetCrtDataSub(m_dataManagerRaw.NumResult);
            if (m_solverRaw.IsSolveCauseMathError(true)) {
                if (m_dataEditorMode.IsInThisMode) { m_dataManagerRaw.UpdateCrtDataValue(); }
                return true;
            }
            return false;
        }
        public void EditCrtData() {
            if (m_dataEditorMode.IsInThisMode) {
                // The typed input must solve first; if it fails, the solver's error is shown and
                // nothing changes.
                if (m_solverRaw.Solve(false)) {
                    if (m_dataManagerRaw.IsIdxDataValid()) {
                        int idxData = m_dataManagerRaw.IdxData;
                        if (IsEditCrtDataCauseMathError(idxData)) {
                            ShowMathError();
                            return;
                        }

                        // Reloads the old entry, because the check replaced its sub value. The old
                        // entry is then removed and reinserted at the same index with the new
                        // value, and the statistics are updated after each step.
                        m_dataManagerRaw.GetEditorData(idxData);
                        m_dataManagerRaw.RemoveEditorDataAt(idxData);
                        m_solverRaw.SolveUpdatedData(false);

                        m_dataManagerRaw.SetCrtDataSub(m_dataManagerRaw.NumResult);
                        m_dataManagerRaw.InsertEditorDataAt(idxData);
                        m_solverRaw.SolveUpdatedData(true);
                        m_tallenixUI.TriggerPopupMsg(string.Format("Edited: {0}", m_dataManagerRaw.PrintCrtEditorData()));
                    }
                } else { m_solverRaw.ShowError(); return; }
            } else { m_tallenixUI.TriggerPopupMsg(MSG_ENTER_EDIT_MODE_REMINDER); }
        }
        //======================================
        private void UpdateScreenAfterPasteDatabase() {
            // Marks every display area, redraws them all and clears the marks, so pasted data
            // shows at once.
            m_dataManagerRaw.EnterRecallModeForVarN();
            IDispManager dispMng = InputReceiver.DispManager;
            dispMng.MarkUpdateDisplay_All();
            dispMng.UpdateDisplayAll();
            dispMng.ClearMarkUpdateDisplay();
        }
        public bool PasteAppendDatabase(string text) {
            List<System.Tuple<double[], double>> temp;
            string strMsg;
            // Pasted text is parsed into tuples first; a parse failure leaves the data unchanged
            // and passes the message to the context menu.
            if (!m_solverRaw.CopyPaste_TextConvLstData(text, out temp, out strMsg)) {
                CalcContextMenu.CtxHelper.SetExtraErrorMsg(strMsg);
                return false;
            }

            // The whole appended list is checked for a math error before any of it is added.
            if (m_solverRaw.CopyPaste_IsSolveAppendCauseMathError(temp)) {
                ShowMathError();
                return false;
            }

            m_solverRaw.CopyPaste_SolveAppend(temp);
            UpdateScreenAfterPasteDatabase();
            return true;
        }
        public bool PasteDatabase(string text) {
            string msg;
            // Parsing and replacing both happen inside CopyPaste_SolveSet, and its failure message
            // is passed to the context menu.
            if (!m_solverRaw.CopyPaste_SolveSet(text, out msg)) {
                CalcContextMenu.CtxHelper.SetExtraErrorMsg(msg);
                return false;
            }
            UpdateScreenAfterPasteDatabase();
            return true;
        }

        /// <summary>
        /// Writes the data set into the caller's builder through the solver.
        /// </summary>
        public void CopyDatabase(System.Text.StringBuilder builder) { m_solverRaw.CopyPaste_CopyDataBase(builder); }
    }
}
