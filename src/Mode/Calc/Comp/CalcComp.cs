/*
 * Wires the computation mode to its key tables, input receiver and solver, and runs Newton solving
 * in two steps. SolveNewton checks the expression and opens a variable prompt, and the prompt
 * later calls SolveNewtonAfterPrompting, which stores the entered values and solves.
 * m_lstVarForSolve is filled by the first step and read by the prompt and by the second step, so
 * it has to stay unchanged between them.
 */
using Xamarin.Essentials;
namespace Calculator.Mode.Calc.Comp
{
    internal class CalcComp : CalcBase
    {
        CalcComp_Solver m_solverRaw;
        SmPrompt_Newt m_promptNewt;
        public CalcComp(ModeManager modeManager) : base(modeManager) { }
        protected override void InitDataAndDispManager(out CalcBase_DataManager dataManager, out IInputReceiver defaultInpReceiver, out ICalcSolver solver)
        {
            dataManager = new CalcBase_DataManager(IKey.Map, IKey.Data);
            defaultInpReceiver = new CalcComp_InputReceiver(this);
            m_solverRaw = new CalcComp_Solver(this);
            solver = m_solverRaw;
            m_promptNewt = new SmPrompt_Newt(this, m_dataManager.LstPrompt, m_lstVarForSolve);
        }
        void SolveNewton()
        {
            if (!m_solverRaw.GetPromptExpressionVarForNewton(m_lstVarForSolve)) return;
            if (m_lstVarForSolve.Count == 0)
            {
                ShowError(E_COMMON_ERROR_DISP.CANT_SOLVE, 0);
                return;
            }

            if (!m_solverRaw.TestNewton(out var isInitialGuessEqualRoot)) return;
            if (isInitialGuessEqualRoot) m_tallenixUI.TriggerPopupMsg("Initial guess=Solution");
            m_promptNewt.SetFinalSolve(SolveNewtonAfterPrompting);
            m_promptNewt.EnterThisMode();
        }
        bool SolveNewtonAfterPrompting()
        {
            // IdxPrompt picks which listed variable to solve for, so it must be a valid index into
            // m_lstVarForSolve. For example, index 2 with two variables is rejected with
            // CANT_SOLVE.
            if (m_dataManager.LstPrompt.IdxPrompt >= m_lstVarForSolve.Count)
            {
                ShowError(E_COMMON_ERROR_DISP.CANT_SOLVE, 0);
                return false;
            }
            m_dataManager.StoreVarFromPrompt(m_lstVarForSolve);
            return m_solverRaw.SolveNewton(m_lstVarForSolve[m_dataManager.LstPrompt.IdxPrompt]);
        }
        #region commands
        public void Newton()
        {
            SolveNewton();
        }
        #endregion commands
    }
}
