/*
 * Turns the current key-input list into a numeric result and applies its side effect. Solve resets
 * the error state held in m_formula.Data, then lets GetSolveType split off a leading variable
 * assignment or a trailing special key and flag misplaced ones. It passes the remaining keys to
 * FormulaSolver and, on success, stores the result and runs the store-to-variable or memory
 * add/subtract step. ExpressionSolver, SimpleSolver and FormulaSolver each receive this object,
 * and they are built last in the constructor, after every shared field is set.
 */
using System.Collections.Generic;

namespace Calculator.Mode.Calc
{
    class CalcBase_Solver : ICalcSolver
    {
        protected CalcBase_DataManager m_dataManager;
        protected ITallenixUI m_tallenixUI;

        private CalcBase m_mode;
        protected KeySharedMap m_map;
        protected IModeKeyData m_modeKeyData;
        protected FormulaSolver m_formula;

        public CalcBase Mode { get { return m_mode; } }

        public KeySharedMap KeyMap { get { return m_map; } }

        public IModeKeyData KeyData { get { return m_modeKeyData; } }

        protected ExpressionSolver     m_expression;
        public    ExpressionSolver        Expression  { get { return m_expression; } }

        protected SimpleSolver          m_simple;
        public    SimpleSolver          Simple { get { return m_simple; } }

        public CalcBase_Solver(CalcBase mode)
        {
            m_mode = mode;
            m_dataManager = m_mode.DataManager_;
            m_map = m_dataManager.Map;
            m_modeKeyData = m_dataManager.ModeKeyData;
            m_tallenixUI = TallenixMaster.TallenixUI;

            m_expression = new ExpressionSolver(this);
            m_simple    = new SimpleSolver(this);
            m_formula   = new FormulaSolver(this);
        }

        /// <summary>
        /// Scans the input once and classifies it. A colon is a syntax error, a special-calculation
        /// key is accepted only as the last key and sets the solve type, and an equal-solve key is
        /// accepted only at index 1 after a storable variable, turning the input into a store.
        /// Every other key is copied with its original index. On a syntax error the scan stops and
        /// the out values keep what they held so far.
        /// </summary>
        protected virtual void GetSolveType(out E_SOLVE_TYPE solveType, out object solveTypeExtraInfo, out List<InputKeyTraceable> lstInputKey)
        {
            var formula = m_dataManager.LstInputKey;
            lstInputKey = new List<InputKeyTraceable>(formula.Count);
            solveType = E_SOLVE_TYPE.NONE;
            solveTypeExtraInfo = null;

            int iLast = formula.Count - 1;
            InputKey key;

            for (int i = 0; i < formula.Count; ++i)
            {
                key = formula[i];
                switch (m_modeKeyData.GetSyntax(key))
                {
                    case E_KEY_SYNTAX.COLON:
                        m_formula.Data.SolveResult.SetSyntaxError(i);
                        return;
                    case E_KEY_SYNTAX.SPECIAL_CALC:
                        if ((solveType == E_SOLVE_TYPE.NONE) && (i == iLast))
                        {
                            // The special key itself is never copied into lstInputKey, because
                            // this case returns before the add at the end of the loop.
                            solveType = m_map.TranslateSpecialInput(key);
                            if (key.ExtraInfo != null)
                            {
                                solveTypeExtraInfo = key.ExtraInfo;
                            }
                        }
                        else
                        {
                            m_formula.Data.SolveResult.SetSyntaxError(i);
                        }

                        return;
                    case E_KEY_SYNTAX.EQUAL_SOLVE:
                        // Example: keys [var, =, 2, +, 3] give STORE_VAR with the variable's
                        // ExtraInfo. The already-copied variable key is cleared, and 2, +, 3 are
                        // kept with indices 2, 3, 4. A second equal key fails because solveType is
                        // no longer NONE.
                        if ((solveType == E_SOLVE_TYPE.NONE) && 
                            (i == 1) &&
                            (m_modeKeyData.GetSyntax(formula[0]) == E_KEY_SYNTAX.STORABLE_VAR))
                        {
                            solveType = E_SOLVE_TYPE.STORE_VAR;
                            solveTypeExtraInfo = formula[0].ExtraInfo;
                            lstInputKey.Clear();
                            continue;
                        }
                        else
                        {
                            m_formula.Data.SolveResult.SetSyntaxError(i);
                        }

                        return;
                }

                // Keeping index i lets each kept key still refer to its position in the full
                // input, even after the variable prefix was cleared.
                lstInputKey.Add(InputKeyTraceable.Create(key, i));
            }
        }

        public void GetPromptExpressionVarForCalc(List<E_STORABLE_VAR> lstVar)
        {

            GetPromptExpressionVar(m_dataManager.LstInputKey, lstVar);
        }

        /// <summary>
        /// Collects each distinct storable variable in the formula in order of first appearance, so
        /// X+Y*X gives X, Y. It then rebuilds the prompt list with one entry per variable: its
        /// display name and its current value from ArrStorableVar. The caller's lstVar is cleared
        /// first.
        /// </summary>
        protected void GetPromptExpressionVar(IReadOnlyList<InputKey> formula, List<E_STORABLE_VAR> lstVar)
        {
            lstVar.Clear();
            E_STORABLE_VAR expVar;
            for (int i = 0; i < formula.Count; ++i)
            {
                if (m_map.IsInputKeyMatch(formula[i], E_KEY_SHARED_EXTEND.STORABLE_VAR))
                {
                    expVar = (E_STORABLE_VAR)(formula[i].ExtraInfo);
                    if (!lstVar.Contains(expVar))
                    {
                        lstVar.Add(expVar);
                    }
                }
            }

            m_dataManager.LstPrompt.SetupPrompt();
            for (int i = 0; i < lstVar.Count; ++i)
            {
                m_dataManager.LstPrompt.AddPrompt(m_modeKeyData.TranslateToDisplay(m_map.StorableVar(lstVar[i])),
                    m_dataManager.ArrStorableVar[(int)lstVar[i]]);
            }
        }

        public void ShowError()
        {
            m_mode.ShowError(m_formula.Data.SolveResult);
        }


        /// <summary>
        /// Applies SimpleSolver's add or subtract function to the value in slot 8 of ArrStorableVar
        /// and the new result. A math-error outcome leaves M untouched. Either way the popup shows
        /// slot 8 after the step, tagged unchanged when nothing was stored.
        /// </summary>
        protected virtual void DoMemoryAddSub(INumericData value, bool isAdd)
        {
            INumericData mem = m_simple.GetAdd(isAdd)(m_dataManager.ArrStorableVar[8], value);
            bool isChanged = !SSMath.IsMathError(mem.DecimalData);
            if (isChanged)
            {
                m_dataManager.StoreVar(E_STORABLE_VAR.M, mem);
            }

            m_tallenixUI.TriggerPopupMsg(string.Format(isChanged?"M={0}": "M={0} (unchanged)", 
                RawNumStrConverter.ToString_DisplayFloat(m_dataManager.ArrStorableVar[8].DecimalData)));
        }

        /// <summary>
        /// Returns true on success or when there is no input at all. It returns false after any
        /// syntax or evaluation error; then the error is shown and no result or variable is
        /// written.
        /// </summary>
        public bool Solve(bool isStoreHistory)
        {
            if (!m_dataManager.IsExistInputKey())
            {
                return true;
            }
      
            // Clears the previous error so an old failure cannot block this solve.
            m_formula.Data.ResetError();

            GetSolveType(out E_SOLVE_TYPE solveType, out object solveTypeExtraInfo, out List<InputKeyTraceable> lstInputKey);


            INumericData result = NumDecimal.MathError;
            // GetSolveType may have flagged a syntax error; then the formula is not evaluated and
            // result stays MathError.
            if (!m_formula.Data.IsLastSolveFailed())
            {
                result = m_formula.SolveFormula(lstInputKey, solveType);
            }

            if (!m_formula.Data.IsLastSolveFailed())
            {
                m_dataManager.SetResult(result, isStoreHistory);
                // Side effects run only after SetResult, so a store or memory step uses the same
                // value that is displayed.
                m_dataManager.ResetCursorToPos(0);

                switch(solveType)
                {
                    case E_SOLVE_TYPE.STORE_VAR:
                        m_dataManager.StoreVar((E_STORABLE_VAR)solveTypeExtraInfo, result);
                        break;
                    case E_SOLVE_TYPE.MEMORY_ADDITION:
                        DoMemoryAddSub(result, true);
                        break;
                    case E_SOLVE_TYPE.MEMORY_SUBTRACTION:
                        DoMemoryAddSub(result, false);
                        break;
                }
            }
            else
            {
                ShowError();
            }

            return !m_formula.Data.IsLastSolveFailed();
        }

    }

}
