/*
 * Input receiver used while browsing and editing statistics data. EnterThisMode saves the current
 * formula, clears input, turns on prompt mode and makes this the mode's receiver. ExitMode
 * reverses this and restores the saved formula unless told not to. While active, Click handles
 * direction keys, AC, SET and the exit keys, and forwards every other key to the default receiver.
 */
using System.Text;

namespace Calculator.Mode.Calc.Stat
{
    /// <summary>統計データの編集用インプットレシーバ</summary>
    class SmDataEditor : IInputReceiver
    {
        #region メンバ変数
        /// <summary>モード</summary>
        private CalcStat m_mode;

        /// <summary>既定のインプットレシーバ</summary>
        private IInputReceiver m_defaultInputReceiver;

        /// <summary>表示マネージャ</summary>
        private IDispManager m_dispManager;

        /// <summary>モードのデータマネージャ</summary>
        private CalcStat_DataManager m_dataManager;

        private ITallenixUI m_tallenixUI;

        /// <summary>編集開始前の式</summary>
        private InputKey[] m_orgFormula;
        #endregion

        /// <summary>表示マネージャ</summary>
        public IDispManager DispManager => m_dispManager;

        public SmDataEditor(CalcStat mode)
        {
            m_mode = mode;
            m_defaultInputReceiver = m_mode.DefaultInputReceiver;
            m_dispManager = m_defaultInputReceiver.DispManager;
            m_dataManager = m_mode.DataManagerStat;
            m_tallenixUI = TallenixMaster.TallenixUI;
        }

        /// <summary>このインプットレシーバモードにいるか</summary>
        public bool IsInThisMode => (ReferenceEquals(m_mode.InputReceiver, this));

        public void EnterThisMode()
        {
            if (!IsInThisMode)
            {
                // The formula backup is restored by ExitMode. The guard above prevents a repeated
                // entry from overwriting the backup with cleared input.
                m_orgFormula = m_dataManager.BackupFormula();
                m_dataManager.ClearRecall();
                m_dataManager.ClearLstInputKey();

                m_dataManager.IsPromptMode = true;
                m_dataManager.IsAllowNavPrompt = true;

                m_mode.EnterSubMode(this);
                m_dispManager.MarkUpdateDisplay_All();
                ReportCrtEditorData();
            }
        }
        
        public void ExitMode(bool isRestoreFormula = true)
        {
            if (IsInThisMode)
            {
                // Passing false keeps the current input instead of the formula saved on entry.
                if (isRestoreFormula) { m_dataManager.RestoreFormula(m_orgFormula); }
                m_dataManager.IsPromptMode = false;
                m_mode.ComeBackToThisMode(null);
                m_mode.SetToMode();
            }
        }
        private void ExecuteExit(bool isCompleteExit)
        {
            ExitMode(true);
            if (isCompleteExit)
            {
                // After leaving the editor, the ON key is passed to the default receiver so it
                // handles the key as well.
                m_defaultInputReceiver.Click(E_BTN_HARD.IMG_G1_ON);
            }
        }
        /// <summary>変更しようとしているデータを報告 </summary>
        private void ReportCrtEditorData()
        {
            StringBuilder builder = m_tallenixUI.CleanBuilderForLongReport();
            m_dataManager.ReportCrtEditorData(builder);
            // A popup appears only when the data manager wrote something to report.
            if (builder.Length > 0)
            {
                m_tallenixUI.TriggerPopupLongReport(builder.ToString());
            }
        }

        private void NaviateData(E_DIR dir)
        {
            // Navigation is ignored when the data manager does not allow it.
            if (!m_dataManager.IsNavUpDownAllow())
            {
                return;
            }
            m_dataManager.NavigateData(dir);
            m_dispManager.MarkUpdateDisplay_All();
            ReportCrtEditorData();
        }

        public void Click(E_BTN_HARD btn)
        {
            switch (btn)
            {
                // ナビゲートキー&カーソルキー
                case E_BTN_HARD.DPAD_BTN_UP:    // 上
                case E_BTN_HARD.DPAD_BTN_DOWN:  // 下
                case E_BTN_HARD.DPAD_BTN_LEFT:  // 左
                case E_BTN_HARD.DPAD_BTN_RIGHT: // 右
                    NaviateData(COMMON_CONST.GetDir(btn));
                    return;

                // AC
                case E_BTN_HARD.BTN_G1_CALC:
                    m_dataManager.ClearLstInputKey();
                    m_dispManager.MarkUpdateDisplay_All();
                    return;

                // SET
                case E_BTN_HARD.BTN_G0_OP_EQUAL:
                    // When navigation is allowed, SET moves down to the next point. Otherwise it
                    // applies the typed input to the current data through EditCrtData and clears
                    // the keys for the next entry.
                    if (m_dataManager.IsNavUpDownAllow())
                    {
                        NaviateData(E_DIR.DOWN);
                    }
                    else
                    {
                        m_mode.EditCrtData();
                        m_dataManager.ClearLstInputKey();
                        m_dispManager.MarkUpdateDisplay_All();
                    }
                    return;

                // EXIT
                case E_BTN_HARD.IMG_G1_ON:
                // ON exits fully and replays itself to the default receiver, while the other key
                // only leaves this editor.
                case E_BTN_HARD.BTN_G0A_AC:
                    ExecuteExit(btn == E_BTN_HARD.IMG_G1_ON);
                    return;
                // その他のキーは既定のインプットレシーバへ
                default:
                    m_defaultInputReceiver.Click(btn);
                    return;
            }

        }
    }
}
