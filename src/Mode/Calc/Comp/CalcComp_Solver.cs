/*
 * Finds a root of the entered expression or equation with Newton's method for the complex
 * calculator mode. CreateFormulaForNewton turns the input keys into one formula to drive to zero.
 * An expression is copied as is, while an equation split at the EQUAL_SOLVE key becomes its left
 * side minus its right side. Every key keeps an index into the original input, so errors point at
 * what the user typed. TestNewton evaluates that formula once with the current variables, and
 * SolveNewton loads it into m_expression and runs m_newton, with errors gathered in m_formula.Data
 * and shown through ShowError.
 */
using System;
using System.Collections.Generic;
using Calculator.Mode.Calc;

namespace Calculator.Mode.Calc.Comp
{
    /// <summary>
    /// For complex mode.
    /// </summary>
    class CalcComp_Solver : CalcBase_Solver
    {
        /// <summary>
        /// Built once in the constructor around m_expression's evaluator, so each solve works on
        /// whatever SetExpression last loaded.
        /// </summary>
        NewtonSolver m_newton;
        public CalcComp_Solver(CalcBase mode)
            :base(mode)
        {
            // The evaluator and its two error checks are passed as delegates, which is how the
            // solver learns whether an evaluation failed or hit a math error.
            m_newton = new NewtonSolver(m_expression.Solve, m_expression.Data.IsLastSolveFailed, m_expression.Data.IsLastSolveMathError);
        }

        /// <summary>
        /// Prepare variable for newton.
        /// </summary>
        /// <param name="lstVar"></param>
        /// <returns></returns>
        public bool GetPromptExpressionVarForNewton(List<E_STORABLE_VAR> lstVar)
        {
            IReadOnlyList<InputKey> lstInput = m_dataManager.LstInputKey;
            // Any key with FUNC_WITH_ARG syntax rejects the input before variables are collected:
            // a syntax error is set at the first such key's index, and false is returned with
            // lstVar left as it was.
            for (int i = 0; i < lstInput.Count; ++i)
            {
                if (m_modeKeyData.GetSyntax(lstInput[i]) == E_KEY_SYNTAX.FUNC_WITH_ARG)
                {
                    m_formula.Data.SolveResult.SetSyntaxError(i);
                    ShowError();
                    return false;
                }
            }
            GetPromptExpressionVar(m_dataManager.LstInputKey, lstVar);
            return true;
        }

        /// <summary>
        /// Builds left-minus-right from an equation split into exactly two statements. For x^2=4
        /// the left side becomes (x^2 followed by its missing closing parentheses, then -( and the
        /// right side, giving (x^2)-(4 when one parenthesis is needed. Left keys keep their own
        /// indices, every added key takes arr.Count (3 here, the separator's index), and right keys
        /// start one past it (4 for the 4).
        /// </summary>
        bool FormStatementForNewton(IReadOnlyList<InputKey[]> lstStatement, out IList<InputKeyTraceable> newtonFormula, out int errorPos)
        {
            if (lstStatement.Count != 2)
            {
                newtonFormula = null;
                // With three or more statements the error points at the second separator: for
                // x+1=2=3 the lengths 3 and 1 give 3+1+1 = 5, the index of the second =. Fewer
                // than two statements report position 0.
                if (lstStatement.Count > 2)
                {
                    errorPos = lstStatement[0].Length + lstStatement[1].Length + 1;
                }
                else
                {
                    errorPos = 0;
                }
                return false;
            }

            List<InputKeyTraceable> newFormula = new List<InputKeyTraceable>();

            newFormula.Add(InputKeyTraceable.Create(m_map.I(E_KEY_SHARED_SIMPLE.PARENTHESIS_A), 0)); // "("

            IReadOnlyList<InputKey> arr = lstStatement[0];
            for (int i = 0; i < arr.Count; ++i)
            {
                newFormula.Add(InputKeyTraceable.Create(arr[i], i));
            }
            int rightParentheseMustAdd;
            // The count is taken on newFormula, which already starts with the added "(", so the
            // left side is closed off before the minus. An unbalanced left side fails here with
            // errorPos set by the helper.
            if (!SolverHelper.GetMissingRightParentheseCount(newFormula, m_map, out errorPos, out rightParentheseMustAdd))
            {
                newtonFormula = null;
                return false;
            }
            int startIndex = arr.Count;
            if (rightParentheseMustAdd > 0)
            {
                for (int i = 0; i < rightParentheseMustAdd; ++i)
                {
                    newFormula.Add(InputKeyTraceable.Create(m_map.I(E_KEY_SHARED_SIMPLE.PARENTHESIS_B), startIndex));
                }
            }

            newFormula.Add(InputKeyTraceable.Create(m_map.I(E_KEY_SHARED_SIMPLE.SUBTRACT), startIndex)); // "-"
            newFormula.Add(InputKeyTraceable.Create(m_map.I(E_KEY_SHARED_SIMPLE.PARENTHESIS_A), startIndex)); // "("

            arr = lstStatement[1];
            int newStartIndex = startIndex + 1;
            for (int i = 0; i < arr.Count; ++i)
            {
                newFormula.Add(InputKeyTraceable.Create(arr[i], newStartIndex + i));
            }
            newtonFormula = newFormula;
            return true;
        }

        bool CreateFormulaForNewton(out IList<InputKeyTraceable> formula)
        {
            E_KEY_SHARED_SIMPLE KEY_ID = E_KEY_SHARED_SIMPLE.EQUAL_SOLVE;

            // For case " equation;x "
            if (m_dataManager.IsLstInputKeyContains(m_map.I(KEY_ID)))
            {
                List<InputKey[]> lstStatement = new List<InputKey[]>();
                int posError;
                // FormStatementForNewton runs only if CheckMultiStatement succeeds, so posError
                // holds the failure position of whichever step failed.
                if (m_dataManager.CheckMultiStatement(lstStatement, KEY_ID, out posError) 
                    && FormStatementForNewton(lstStatement, out formula, out posError))
                {
                    return true;
                }
                else
                {
                    m_formula.Data.SolveResult.SetSyntaxError(posError);
                    ShowError();
                    formula = null;
                    return false;
                }
            }


            // Without the separator the whole input is the expression whose root is sought, and
            // each key is traced to its own index.
            IReadOnlyList<InputKey> arrInput = m_dataManager.LstInputKey;
            formula = new List<InputKeyTraceable>(arrInput.Count);
            for (int i = 0; i < arrInput.Count; i++)
            {
                formula.Add(InputKeyTraceable.Create(arrInput[i], i));
            }
            return true;
        }

        /// <summary>
        /// Test if it is able to apply Newton method.
        /// </summary>
        /// <param name="isAlreadySolved">
        /// <para>:=true if solution for variable A,B,C... or X(depending on the promopt) is already in input line before calling this function</para>
        /// <para>:=false if it is not in the above situation</para>
        /// </param>
        /// <returns>
        /// <para>:=true if it is able to apply newton method.</para>
        /// <para>:=false if syntax error.</para></returns>
        public bool TestNewton(out bool isAlreadySolved)
        {
            isAlreadySolved = false;

            IList<InputKeyTraceable> srcFormula;
            if (!CreateFormulaForNewton(out srcFormula))
            {
                return false;
            }
            
            // Evaluates with the variables' current values. A successful result of exactly 0 means
            // the stored value already satisfies the formula. Other failures still return true so
            // Newton can be tried; only a syntax error aborts.
            INumericData result = m_formula.SolveFormula(srcFormula, E_SOLVE_TYPE.NONE);
            if (!m_formula.Data.IsLastSolveFailed())
            {
                isAlreadySolved = result.DecimalData == 0;
            }
            else if (m_formula.Data.SolveResult.IsSyntaxError)
            {
                ShowError();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Solve an expression using Newton's method.
        /// </summary>
        /// <param name="solutionVar"></param>
        /// <returns>
        /// <para>false if fail</para>
        /// <para>true if success</para>
        /// </returns>
        public bool SolveNewton(E_STORABLE_VAR solutionVar)
        {
            IList<InputKeyTraceable> srcFormula;
            if (!CreateFormulaForNewton(out srcFormula))
            {
                return false;
            }

            // Clears errors from any earlier run, so the checks after the solve reflect this run
            // only.
            m_expression.Data.ResetError();
            if (!m_expression.SetExpression(srcFormula, solutionVar))
            {
                return false;
            }

            // The variable's currently stored value is handed to the solver.
            m_newton.Solve(m_dataManager.ArrStorableVar[(int)solutionVar]);

            int errorPos = 0;
            // A math error from the last evaluation is read for its position and then cleared, so
            // that position can label a CANT_SOLVE error if no result comes back.
            if (m_expression.Data.IsLastSolveMathError())
            {
                errorPos = m_expression.Data.SolveResult.ErrorPos;
                m_expression.Data.ResetError();
            }

            m_formula.Data.ResetError();
            if (m_expression.Data.PassError(m_formula.Data))
            {
                INumericData resultValue;
                bool isNearSolution;

                // On success the root becomes the displayed result, the cursor returns to the
                // start, and the root is stored in solutionVar. A popup notes a replaced initial
                // guess or that the answer is only near a solution.
                if (m_newton.GetResult(out resultValue, out isNearSolution))
                {
                    // Store the solution.
                    m_dataManager.SetResult(resultValue, false);
                    m_dataManager.ResetCursorToPos(0);
                    m_dataManager.StoreVar(solutionVar, resultValue);

                    string note = string.Empty;
                    if (m_newton.NewInitialGuess.HasValue)
                    {
                        note += string.Format("Initial guess={0}\n", RawNumStrConverter.ToString_DisplayFloat(m_newton.NewInitialGuess.Value));
                    }
                    if (isNearSolution)
                    {
                        note += "Near solution\n";
                    }
                    if (!string.IsNullOrEmpty(note))
                    {
                        m_tallenixUI.TriggerPopupMsg(note);
                    }
                }
                else
                {
                    m_formula.Data.SolveResult.SetErrorMisc(E_ERROR_MISC.CANT_SOLVE, errorPos);
                }
            }

            if (m_formula.Data.IsLastSolveFailed())
            {
                ShowError();
            }

            // Returns true only when no error remains in m_formula.Data; any error has already
            // been shown.
            return !m_formula.Data.IsLastSolveFailed();
        }
    }
}
