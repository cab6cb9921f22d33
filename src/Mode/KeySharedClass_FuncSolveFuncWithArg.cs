/*
 * Argument handling for calculator functions that take arguments, plus the helper through which
 * those routines reach the formula solver, expression solver, error state and UI. Each routine
 * first checks argument count and that no argument is empty; on failure it records a syntax error
 * position and shows a usage hint. It then solves each argument as its own formula, or registers
 * one argument as an expression in X. Last, it range-checks integer arguments, setting ARG_ERROR
 * at that argument's position. FuncWithArgHelper also provides a stopwatch for time limits and a
 * result slot that resets to a math error.
 */
using System;
using Calculator.Mode.Calc;
using System.Collections.Generic;
using System.Linq;

namespace Calculator.Mode
{
    internal static class SFuncWithArgHelper
    {



        #region Return True: if need to exit the solve
        /* Example: need, sample only
         * raw : Func (   function 'Rnd'
         * content: 
         *     '3' - '.' - '5' - ',' - '2' - ')'   1 arg only         
         *     if quantity is wrong, or result is math_err -> exit -> pass: false
         *  
         */
        // digit([0,15])
        public static bool GetFuncRndArgs(FuncWithArgHelper helper,
            FuncWithArgFormula data,
            out INumericData value, out int digits)
        {
            value = null;
            digits = 0;
            // Exactly two arguments. Rnd(7.777, 2) gives value 7.777 and digits 2; a digits
            // argument of 2.5 fails with the integer message, and 16 fails the [0, 15] range.
            if (GetFuncArgs(helper, data, 2, 2, "Rnd(value, digits) | e.g.: Rnd(7.777, 2) = 7.78",
                out INumericData[] numArgs) == false)
                return false;

            // ok arg
            value = numArgs[0];
            // The error is placed at the second argument's entry in ArrArgErrorPos.
            return ValiddateArgIntRange(helper, data.ArrArgErrorPos[1],
                numArgs[1].DecimalData, min: 0, max: 15, out digits);
        }
        #endregion

        #region RandNum
        public static bool GetFuncRandNumArgs(FuncWithArgHelper helper,
            FuncWithArgFormula data,
            out int minValue, out int maxValue)
        {
            minValue = 0;
            maxValue = 0;
            if (GetFuncArgs(helper, data, 2, 2, "Ran#(min, max) | e.g.: Ran#(-9,9)=[-9,9)",
                out INumericData[] numArgs) == false)
                return false;

            // min, max
            if (ValiddateArgIntRange(helper, data.ArrArgErrorPos[0],
                numArgs[0].DecimalData, int.MinValue, int.MaxValue, out minValue)
                == false)
                return false;
            if (ValiddateArgIntRange(helper, data.ArrArgErrorPos[1],
                numArgs[1].DecimalData, int.MinValue, int.MaxValue, out maxValue)
                == false)
                return false;
            // Equal bounds pass. Ran#(9, -9) reaches this branch and reports ARG_ERROR at the
            // first argument's position.
            if (minValue > maxValue)
            {
                helper.TriggerPopupMsg(string.Format("Error: min ≮ max (i.e. {0} ≮ {1})", minValue, maxValue));
                helper.SolveResult.SetErrorMisc(E_ERROR_MISC.ARG_ERROR, data.ArrArgErrorPos[0]);
                return false;
            }
            return true;
        }
        #endregion


        #region Valide arg
        public static bool ValiddateArgIntRange(FuncWithArgHelper helper,
            int errorPos,
            double value, int min, int max,
            out int result)
        {
            result = 0;
            // The integer test comes first: a value failing SS.IsInteger gets the integer message,
            // and one passing it but outside [min, max] gets the range message; both set ARG_ERROR
            // at errorPos.
            if (SS.IsInteger(value))
            {
                if (SSMath.IsInRange(value, min, max))
                {
                    result = (int)value;
                    return true;
                }
                else
                {
                    helper.TriggerPopupMsg(string.Format("Arg must be in range [{0}, {1}]", min, max));
                    helper.SolveResult.SetErrorMisc(E_ERROR_MISC.ARG_ERROR, errorPos);
                    return false;
                }
            }
            else
            {
                helper.TriggerPopupMsg("Arg must be integer");
                helper.SolveResult.SetErrorMisc(E_ERROR_MISC.ARG_ERROR, errorPos);
                return false;
            }
        }
        /// <summary>
        /// The usage hint is shown only on failure, after the syntax error position has already
        /// been recorded.
        /// </summary>
        private static bool ValidateArg(FuncWithArgHelper helper, FuncWithArgFormula data,
            int minArgCount, int maxArgCount, string szSyntaxRemind)
        {
            bool isValid = ExecuteValidateArg(helper, data, minArgCount, maxArgCount);
            if (isValid == false)
                helper.TriggerPopupMsg(szSyntaxRemind);

            return isValid;
        }
        /// <summary>
        /// The first failing check wins. Zero arguments mark the function's own position; too few
        /// mark the last error position; too many mark the entry at maxArgCount-1 (index 1 when at
        /// most two are allowed); then the first empty argument is marked.
        /// </summary>
        private static bool ExecuteValidateArg(FuncWithArgHelper helper, FuncWithArgFormula data,
            int minArgCount, int maxArgCount)
        {
            var funcArgs = data.ArrArgs;
            var funcErrorPos = data.ArrArgErrorPos;
            if (funcArgs.Count == 0)
            {
                helper.SolveResult.SetSyntaxError(data.Function.Pos);
                return false;
            }

            if (funcArgs.Count < minArgCount)
            {
                helper.SolveResult.SetSyntaxError(funcErrorPos[funcErrorPos.Count - 1]);
                return false;
            }
            if (funcArgs.Count > maxArgCount)
            {
                helper.SolveResult.SetSyntaxError(funcErrorPos[maxArgCount - 1]);
                return false;
            }
            for (int i = 0; i < funcArgs.Count; i++)
            {
                if (funcArgs[i].Count == 0)   // error empty content, but still 2/3 separator
                {
                    helper.SolveResult.SetSyntaxError(funcErrorPos[i]);
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region GetArg
        /// <summary>
        /// get func arg and solved arg = numData for std arg
        /// </summary>
        public static bool GetFuncArgs(FuncWithArgHelper helper,
            FuncWithArgFormula data,
            int minArgCount, int maxArgCount, string szSyntaxRemind,

            out INumericData[] arrNumArg)
        {
            arrNumArg = null;
            if (ValidateArg(helper, data, minArgCount, maxArgCount, szSyntaxRemind) == false)
                return false;

            var funcArgs = data.ArrArgs;
            // format
            arrNumArg = new INumericData[funcArgs.Count];
            // Arguments are solved left to right and solving stops at the first failure; arrNumArg
            // is then only partly filled and the routine returns false.
            for (int i = 0; i < funcArgs.Count; i++)
            {
                arrNumArg[i] = helper.Formula_Solve(funcArgs[i]);
                if (helper.Formula_IsLastSolveFailed())
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// get func arg and solved arg = expression for 'expressionVar'
        /// </summary>
        public static bool GetFuncArgs_OneArgIsExpression(FuncWithArgHelper helper,
            FuncWithArgFormula data,
            int minArgCount, int maxArgCount, string szSyntaxRemind,

            out INumericData[] arrNumArg,
            int idxExpression = 0)
        {
            arrNumArg = null;
            if (ValidateArg(helper, data, minArgCount, maxArgCount, szSyntaxRemind) == false)
                return false;

            var funcArgs = data.ArrArgs;
            // format
            arrNumArg = new INumericData[funcArgs.Count];
            for (int i = 0; i < funcArgs.Count; i++)
            {
                // The expression argument stays null in arrNumArg and is handed to the expression
                // solver with X as its variable; every other argument is solved to a number.
                // idxExpression defaults to the first argument.
                if (i == idxExpression)
                {
                    arrNumArg[i] = null;
                    if (helper.SetExpression(funcArgs[i],
                        expressionVar: E_STORABLE_VAR.X) == false)  // x as standard x
                    {
                        return false;
                    }
                }
                else
                {
                    arrNumArg[i] = helper.Formula_Solve(funcArgs[i]);
                    if (helper.Formula_IsLastSolveFailed())
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion
    }
    internal class FuncWithArgHelper
    {
        private ITallenixUI m_tallenixUI;
        private FormulaSolver m_formula;
        private CalcBase m_mode;

        private ExpressionSolver m_expression;
        private SimpleSolver m_simple;

        // result
        private INumericData m_result;

        // watch
        System.Diagnostics.Stopwatch m_stopWatch = new System.Diagnostics.Stopwatch();
        /// <summary>
        /// Limit in milliseconds, derived from seconds: StartWatch(5) stores 5000.
        /// </summary>
        int m_maxTimeMilliseconds;
        const int TO_MILLI = 1000;

        public FuncWithArgHelper(CalcBase_Solver item, FormulaSolver formula)
        {
            m_expression = item.Expression;
            m_simple = item.Simple;
            m_mode = item.Mode;

            m_tallenixUI = TallenixMaster.TallenixUI;
            m_formula = formula;
        }

        #region watch
        public void StartWatch(int maxTimeSec)
        {
            m_maxTimeMilliseconds = maxTimeSec * TO_MILLI;
            m_stopWatch.Reset();
            m_stopWatch.Start();
        }
        /// <summary>
        /// StartWatch must run first. The test is strictly greater, so exactly the limit still
        /// counts as in time, and the watch stops once time is up.
        /// </summary>
        public bool CheckIsTimeUp()
        {
            if (m_stopWatch.ElapsedMilliseconds > m_maxTimeMilliseconds)
            {
                m_stopWatch.Stop();
                return true;
            }
            return false;
        }
        public void ReportTimeUpError(int loopCount, int errPos)
        {
            SolveResult.SetErrorMisc(E_ERROR_MISC.CANT_SOLVE, errPos);
            // Seconds are shown by dividing the stored milliseconds by 1000, so a limit of 5000
            // prints 5.
            TriggerPopupMsg(string.Format("Time's up! (looped {0} times in {1}s)",
                RawNumStrConverter.ToString_DisplayInt(loopCount),
            RawNumStrConverter.ToString_DisplayInt(m_maxTimeMilliseconds / TO_MILLI)));
        }
        #endregion

        #region Helper for result
        public INumericData Result => m_result;
        public void ResetResult()
        {
            // After a reset the result reads as a math error until SetResult stores a value.
            m_result = NumDecimal.MathError;
        }
        public void SetResult(INumericData value)
        {
            m_result = value;
        }
        #endregion

        #region Helper for TallenixUI
        public void TriggerPopupMsg(string msg)
        {
            m_tallenixUI.TriggerPopupMsg(msg);
        }
        public void HandleTwoResult(INumericData value1, INumericData value2)
        {
            m_mode.HandleTwoResult(value1, value2);
        }
        #endregion

        #region Helper for Simple/Data
        /// <summary>
        /// The same Result object that every error-setting routine above writes to.
        /// </summary>
        public Result SolveResult => m_formula.Data.SolveResult;
        #region Formula Access
        public INumericData Formula_Solve(IList<InputKeyTraceable> formula)
        {
            return m_formula.SolveFormulaSimple(formula);
        }
        public bool Formula_IsLastSolveFailed()
        {
            return m_formula.Data.IsLastSolveFailed();
        }
        #endregion

        // expression    readonly to prevent call to Data directly
        public Func<INumericData, INumericData> Expression_Solve => m_expression.Solve;
        /// <summary>
        /// The delegate is bound to the Data object present when this property is read.
        /// </summary>
        public Func<bool> Expression_IsLastSolveFailed => m_expression.Data.IsLastSolveFailed;
        public bool SetExpression(IList<InputKeyTraceable> value, E_STORABLE_VAR expressionVar)
        {
            return m_expression.SetExpression(value, expressionVar);
        }
        public bool Expression_PassError()
        {
            return m_expression.Data.PassError(m_formula.Data);
        }

        public SimpleSolver Simple => m_simple;
        #endregion
    }
}
