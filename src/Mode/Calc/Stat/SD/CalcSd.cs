/*
 * One-variable statistics mode. It builds its data manager from CalcSd_Definition and uses the
 * shared statistics input receiver and solver, storing the manager and solver in the base class's
 * raw fields as well as returning them.
 */
namespace Calculator.Mode.Calc.Stat.SD
{
    /// <summary>
    /// 1変数統計（SD）モード
    /// </summary>
    class CalcSd : CalcStat
    {
        #region コンストラクタ
        public CalcSd(ModeManager modeManager) : base(modeManager, IKey.MenuSsum, IKey.MenuSvar) { }
        #endregion

        /// <summary>
        /// データ管理、インプットレシーバ、計算クラスなどを初期化する
        /// </summary>
        protected override void InitDataAndDispManager(out CalcBase_DataManager dataManager, out IInputReceiver defaultInpReceiver, out ICalcSolver solver)
        {
            CalcSd_Definition definition = new CalcSd_Definition();
            m_dataManagerRaw = new CalcStat_DataManager(definition);
            dataManager = m_dataManagerRaw;
            defaultInpReceiver = new CalcStat_InputReceiver(this);
            m_solverRaw = new CalcStat_Solver(this);
            solver = m_solverRaw;
        }
    }
}
