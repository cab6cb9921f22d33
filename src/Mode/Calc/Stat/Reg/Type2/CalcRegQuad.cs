/*
 * Sets up the quadratic regression mode y = A + Bx + Cx² on the shared statistics classes, using
 * the IKey tables and menus of this namespace.
 */
namespace Calculator.Mode.Calc.Stat.Reg.Type2
{
    /// <summary>
    /// 模式 “回歸 反矩陣解”
    ///
    /// 所有反矩陣解 逆矩陣 的 quadratic 二次 模式
    ///
    /// </summary>
    internal class CalcRegQuad : CalcStat
    {
        private CalcReg_Definition m_def;



        /// <summary>
        /// 建構
        /// </summary>
        public CalcRegQuad(ModeManager modeManager)
            : base(modeManager, IKey.MenuSsum, IKey.MenuSvar)
        {
        }


        protected override void InitDataAndDispManager(out CalcBase_DataManager dataManager, out IInputReceiver defaultInpReceiver, out ICalcSolver solver)
        {
            // The definition receives its delegates before it is handed to CalcStat_DataManager,
            // so it is complete when the manager gets it: no value transform (null), and no
            // position or variable inverted.
            m_def = new CalcReg_Definition(IKey.Data, IKey.InvMapVipVar, IKey.InvMapStatVar, IKey.InvMapStatVarFuncA, IKey.MapVipVar, IKey.MapStatVar, IKey.MapStatVarFuncA);

            //回歸使用
            m_def.InitFuncGetDataItemForSolve(null, CalcReg_Definition.FALSE, CalcReg_Definition.FALSE, "y = A + Bx + Cx²");//x² 轉2次方變數符號

            m_dataManagerRaw = new CalcStat_DataManager(m_def);
            dataManager = m_dataManagerRaw;


            defaultInpReceiver = new CalcStat_InputReceiver(this);

            m_solverRaw = new CalcStat_Solver(this);
            solver = m_solverRaw;
        }
    }
}
