/*
 * Binds the computation mode's hard calculation button to three soft actions: the mode's Calc
 * command, its Newton command, and the shared EQUAL_SOLVE key as mapped through this mode's key
 * map.
 */
namespace Calculator.Mode.Calc.Comp
{
    internal class CalcComp_InputReceiver : CalcBase_InputReceiver
    {
        CalcComp m_modeRaw;
        public CalcComp_InputReceiver(CalcComp mode) : base(mode)
        {
            m_modeRaw = mode;
            var dispManager = new CalcBase_DispManager(mode);
            InitModeBtnHard();
            InitCommonBtnHard(dispManager);
        }
        void InitModeBtnHard()
        {
            GenHB(E_BTN_HARD.BTN_G1_CALC,
                GenSB_InpKeyNoAltCheck(m_mode.Calc),
                GenSB_InpKeyNoAltCheck(m_modeRaw.Newton),
                GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.EQUAL_SOLVE)));
        }
    }
}
