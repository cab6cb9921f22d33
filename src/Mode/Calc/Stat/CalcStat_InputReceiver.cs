/*
 * Binds the statistics-mode hardware buttons to actions on the CalcStat mode, after the common
 * buttons are set up with a display manager built for that mode. The up and down pad buttons open
 * the data editor with true and false. The mode key opens the mode menu or clears statistics, M+
 * adds or clears the current data, and digit keys 1 to 3 keep digit entry while also offering the
 * sum, variable and distribution menus.
 */
namespace Calculator.Mode.Calc.Stat
{
    internal class CalcStat_InputReceiver : CalcBase_InputReceiver
    {
        /// <summary>
        /// Same mode as the base m_mode but typed as CalcStat, so stat-only actions such as
        /// ClearStat can be bound.
        /// </summary>
        private CalcStat m_modeRaw;
        public CalcStat_InputReceiver(CalcStat mode) : base(mode)
        {
            this.m_modeRaw = mode;
            var dispManager = new CalcBase_DispManager(mode);

            this.InitModeBtnHard();
            this.InitCommonBtnHard(dispManager);
        }

        private void InitModeBtnHard()
        {
            this.GenHB(E_BTN_HARD.DPAD_BTN_UP,
                this.GenSB_InpKeyNoAltCheck(() =>
                {
                    this.m_modeRaw.EnterDataEditorMode(true);
                }), null, null);

            this.GenHB(E_BTN_HARD.DPAD_BTN_DOWN,
                this.GenSB_InpKeyNoAltCheck(() =>
                {
                    this.m_modeRaw.EnterDataEditorMode(false);
                }), null, null);

            this.GenHB(E_BTN_HARD.IMG_G1_MODE,
                this.GenSB_InpKeyNoAltCheck(() =>
                {
                    this.m_mode.OpenPage(CalcBase_MenuData.Mode);
                }),
                this.GenSB_InpKeyNoAltCheck(this.m_modeRaw.ClearStat), null);

            // M+ is registered as a storable-variable key for M, with adding data and clearing the
            // current row as its two actions.
            this.GenHB_StorableVar(E_BTN_HARD.BTN_G1_M_PLUS, E_STORABLE_VAR.M,
                this.GenSB_InpKeyNoAltCheck(this.m_modeRaw.SolveAddData),
                this.GenSB_InpKeyNoAltCheck(this.m_modeRaw.ClearCrtData));

            this.GenHB(E_BTN_HARD.BTN_G0_NUM1,
                this.GenSB_InpKey(this.m_map.Digit(E_BTN_HARD.BTN_G0_NUM1)),
                this.GenSB_InpKeyNoAltCheck(this.m_modeRaw.OpenSSumMenu), null);

            this.GenHB(E_BTN_HARD.BTN_G0_NUM2,
                this.GenSB_InpKey(this.m_map.Digit(E_BTN_HARD.BTN_G0_NUM2)),
                this.GenSB_InpKeyNoAltCheck(this.m_modeRaw.OpenSVarMenu), null);

            this.GenHB(E_BTN_HARD.BTN_G0_NUM3,
                this.GenSB_InpKey(this.m_map.Digit(E_BTN_HARD.BTN_G0_NUM3)),
                this.GenSB_InpKeyNoAltCheck(() =>
                {
                    this.m_mode.OpenPage(StatCommon.MenuDistr);
                }), null);
        }
    }
}
