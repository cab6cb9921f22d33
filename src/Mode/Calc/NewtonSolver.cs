/*
 * Searches for an x where a caller-supplied function is exactly zero, using Newton iteration with
 * a numerical derivative from several starting points. Solve tries the user's guess, then 0, then
 * samples the function over a fixed grid and around the guess, brackets a sign change, narrows it,
 * and runs Newton from points inside the chosen bracket. m_status and m_result are rewritten by
 * each run, while m_lstNearSolution gathers points where Newton's step became tiny without an
 * exact zero; the closest of these is the fallback answer. Callers run Solve, then read GetResult
 * and NewInitialGuess.
 */
using System;
using System.Collections.Generic;

namespace Calculator.Mode.Calc
{
    class NewtonSolver
    {
        private const int LEFT = 0;
        private const int RIGHT = 1;

        public const string MSG_INITIAL_GUESS_IS_SOLUTION = "Initial guess=Solution";
        public const string MSG_NEWTON_NEAR_SOLUTION = "Near solution\n";
        public const string MSG_FORMAT_INITIAL_GUESS_UPDATE = "Initial guess={0}\n";

        /// <summary>
        /// Used as the derivative step, as the offset for probes beside a failing point, and as the
        /// inset from bracket ends for extra guesses.
        /// </summary>
        private const double SMALL_STEP = 0.00001;
        private const double DEFAULT_GUESS = 0;
        private const double GUESS_MAX = 1000000.0;
        private const double GUESS_MEDIUM = 100;

        /// <summary>
        /// The two status delegates report on the most recent m_func call, so the code reads them
        /// right after the call they refer to.
        /// </summary>
        private Func<INumericData, INumericData> m_func;
        private Func<bool> m_isLastFuncFailed;
        private Func<bool> m_isLastFuncMathError;

        private enum E_NEWTON_STATUS
        {
            NO_SOLUTION_FOUND = 0,
            SOLUTION_FOUND,
            ERROR
        }

        private E_NEWTON_STATUS m_status;
        private INumericData m_result;
        private bool m_isNearSolution;

        private double? m_newInitialGuess;
        public double? NewInitialGuess { get { return m_newInitialGuess; } }


        /// <summary>
        /// One sample of the function; a null Y marks an x where evaluation failed.
        /// </summary>
        private struct Xy
        {
            private double m_x;
            private double? m_y;

            public double X { get { return m_x; } }
            public double? Y { get { return m_y; } }

            public static Xy Create(double x, double? y)
            {
                Xy newXy;
                newXy.m_x = x;
                newXy.m_y = y;
                return newXy;
            }

            public static int CompareByX(Xy a, Xy b)
            {
                return a.m_x.CompareTo(b.m_x);
            }
        }

        /// <summary>
        /// Samples gathered by SetupGuess; they are sorted by X before sign changes are searched.
        /// </summary>
        List<Xy> m_lstXy = new List<Xy>();


        private struct Range
        {
            private double m_start;
            private double m_end;

            public double Start { get { return m_start; } }
            public double End { get { return m_end; } }

            public static Range Create(double start, double end)
            {
                Range newRange;
                newRange.m_start = start;
                newRange.m_end = end;
                return newRange;
            }
        }

        /// <summary>
        /// m_lstRange holds narrowed brackets and m_lstInitialGuess the starting points taken from
        /// the chosen bracket. m_lstNearSolution holds distinct near roots from all Newton runs of
        /// one Solve.
        /// </summary>
        List<Range> m_lstRange = new List<Range>();
        List<INumericData> m_lstNearSolution = new List<INumericData>();
        List<double> m_lstInitialGuess = new List<double>();

        public NewtonSolver(Func<INumericData, INumericData> func,
            Func<bool> isLastFuncFailed, Func<bool> isLastFuncMathError)

        {
            m_func = func;
            m_isLastFuncFailed = isLastFuncFailed;
            m_isLastFuncMathError = isLastFuncMathError;
        }

        /// <summary>
        /// Returns true only when a solution, exact or near, was accepted; isNearSolution tells
        /// which kind it is.
        /// </summary>
        public bool GetResult(out INumericData result, out bool isNearSolution)
        {
            result = m_result;
            isNearSolution = m_isNearSolution;
            return m_status == E_NEWTON_STATUS.SOLUTION_FOUND;
        }

        /// <summary>
        /// True only while the status is NO_SOLUTION_FOUND, so the search keeps going; an error or
        /// a found solution ends it.
        /// </summary>
        private bool IsApplyNewGuess()
        {
            return m_status != E_NEWTON_STATUS.ERROR
                && m_status != E_NEWTON_STATUS.SOLUTION_FOUND;
        }

        private void SetSolution(INumericData solution)
        {
            m_result = solution;
            m_status = E_NEWTON_STATUS.SOLUTION_FOUND;
        }

        /// <summary>
        /// An exact zero records the solution as a side effect, which SetupGuess checks to stop
        /// early.
        /// </summary>
        private void CalcXy(double x, out double? y)
        {
            y = null;
            NumDecimal xNum = NumDecimal.Create(x);
            INumericData yNum = m_func(xNum);
            if (!m_isLastFuncFailed())
            {
                y = yNum.DecimalData;
                if (y == 0)
                {
                    SetSolution(xNum);
                }

            }
        }

        /// <summary>
        /// Rejects x values already sampled and any beyond 1e15 in magnitude, so repeated grid
        /// points cost no extra evaluation.
        /// </summary>
        private bool IsInvalidForLstXy(double x)
        {
            return m_lstXy.Exists((Xy item) => item.X == x) || Math.Abs(x) > 1000000000000000;
        }

        private void AddXy(double x, out double? y)
        {
            y = null;
            if (IsInvalidForLstXy(x))
            {
                return;
            }

            CalcXy(x, out y);
            m_lstXy.Add(Xy.Create(x, y));
        }

        /// <summary>
        /// Records x only when evaluation fails or y moved by more than 0.5 from the last recorded
        /// y on this side. yCompare changes only when a point is recorded, so slow drifts add up
        /// until they cross the threshold.
        /// </summary>
        private void AddXyIfGoodChange(double x, ref double yCompare)
        {
            if (IsInvalidForLstXy(x))
            {
                return;
            }

            CalcXy(x, out double? y);
            if (y == null)
            {
                m_lstXy.Add(Xy.Create(x, y));
            }
            else
            {
                if(Math.Abs(yCompare - y.Value) > 0.5)
                {
                    yCompare = y.Value;
                    m_lstXy.Add(Xy.Create(x, y));
                }
            }
        }

        /// <summary>
        /// Samples the neighborhood of x. If f fails at x, it probes 1e-5 and 10 away on each side.
        /// Otherwise it walks 100 steps of 0.1 each way, out to about x±10, keeping points whose
        /// value changed noticeably; for x = 0 the walk covers roughly -10 to 10.
        /// </summary>
        private void TryGuessForSpecialPoint(double x)
        {
            AddXy(x, out double? y);
            if (y == null)
            {
                AddXy(x - SMALL_STEP, out double? y2);
                AddXy(x + SMALL_STEP, out y2);

                AddXy(x - 10, out y2);
                AddXy(x + 10, out y2);
            }
            else
            {
                double xLeft = x;
                double xRight = x;
                double yLeft = y.Value;
                double yRight = y.Value;
                for (int i = 0; i < 100; i++)
                {
                    xLeft = xLeft - 0.1;
                    xRight = xRight + 0.1;
                    AddXyIfGoodChange(xLeft, ref yLeft);
                    AddXyIfGoodChange(xRight, ref yRight);
                }
            }
        }

        /// <summary>
        /// Tries to move each bracket end to a candidate point. An end moves when the candidate's
        /// value has the same sign, judged by &lt; 0, as that end's value, so the sign change stays
        /// between the ends. An exact zero at a candidate collapses the bracket onto it, sets the
        /// solution and returns true through isReturnValueForParent. A set failure flag after a
        /// candidate's evaluation returns false there instead. isUpdate tells whether either end
        /// moved.
        /// </summary>
        private void NarrowGuessRangeSub(double newStart, double newEnd, ref double xStart, ref double xEnd,
            out bool isUpdate, out bool? isReturnValueForParent)
        {
            isUpdate = false;
            isReturnValueForParent = null;

            INumericData valStart = m_func(NumDecimal.Create(xStart));
            INumericData newStartNum = NumDecimal.Create(newStart);
            INumericData valNewStart = m_func(newStartNum);

            if(m_isLastFuncFailed())
            {
                isReturnValueForParent = false;
                return;
            }

            if (valNewStart.DecimalData == 0)
            {
                xStart = newStartNum.DecimalData;
                xEnd = newStartNum.DecimalData;
                SetSolution(newStartNum);
                isReturnValueForParent = true;
                return;
            }

            if ((valStart.DecimalData < 0) == (valNewStart.DecimalData < 0))
            {
                isUpdate = true;
                xStart = newStart;
            }

            INumericData valEnd = m_func(NumDecimal.Create(xEnd));
            INumericData newEndNum = NumDecimal.Create(newEnd);
            INumericData valNewEnd = m_func(newEndNum);

            if (m_isLastFuncFailed())
            {
                isReturnValueForParent = false;
                return;
            }

            if(valNewEnd.DecimalData == 0)
            {
                xStart = newEndNum.DecimalData;
                xEnd = newEndNum.DecimalData;
                SetSolution(newEndNum);
                isReturnValueForParent = true;

                return;
            }

            if ((valEnd.DecimalData < 0) == (valNewEnd.DecimalData < 0))
            {
                isUpdate = true;
                xEnd = newEnd;
            }
        }


        /// <summary>
        /// Shrinks the bracket between two samples. The first loop tries moving each end 90% of the
        /// way across, and the second loop bisects; each loop stops early when no end moves.
        /// Example, f(x) = x - 9.3 on [0, 10]: 9 replaces 0, giving [9, 10], then 9.9 and 9.1
        /// change nothing. Bisection then gives [9, 9.5] and [9.25, 9.5].
        /// </summary>
        private bool NarrowGuessRange(int idxA, int idxB, out double xStart, out double xEnd)
        {
            xStart = Math.Min(m_lstXy[idxA].X, m_lstXy[idxB].X);
            xEnd = Math.Max(m_lstXy[idxA].X, m_lstXy[idxB].X);

            double offset;
            double newStart;
            double newEnd;

            bool isUpdate;
            bool? isReturnValueForParent;

            for (int i = 0; i < 10; i++)
            {
                offset = (Math.Abs(xStart - xEnd)) / 10;
                newStart = xEnd - offset;
                newEnd = xStart + offset;

                NarrowGuessRangeSub(newStart, newEnd, ref xStart, ref xEnd,
                    out isUpdate, out isReturnValueForParent);

                if (isReturnValueForParent != null)
                {
                    return isReturnValueForParent.Value;
                }

                if (!isUpdate)
                {
                    break;
                }
            }


            for (int i = 0; i < 10; i++)
            {
                offset = (Math.Abs(xStart - xEnd)) / 2;
                newStart = xStart + offset;
                newEnd = xEnd - offset;

                NarrowGuessRangeSub(newStart, newEnd, ref xStart, ref xEnd,
                    out isUpdate, out isReturnValueForParent);

                if (isReturnValueForParent != null)
                {
                    return isReturnValueForParent.Value;
                }

                if (!isUpdate)
                {
                    break;
                }
            }

            // At most ten halvings are done, so the returned bracket need not be small; it only
            // seeds Newton's starting points.
            return true;
        }

        /// <summary>
        /// Accepts only points strictly inside the bracket and not yet listed, so a tiny bracket
        /// does not repeat guesses.
        /// </summary>
        private void AddInitialGuess(double xStart, double xEnd, double x)
        {
            if ((x > xStart) && (x < xEnd))
            {
                if (!m_lstInitialGuess.Contains(x))
                {
                    m_lstInitialGuess.Add(x);
                }
            }
        }

        /// <summary>
        /// Builds m_lstInitialGuess from samples around 0, at ±1e6, at multiples of 10 up to ±100
        /// and of 100 up to ±1000, and around a nonzero user guess. Any exact zero found while
        /// sampling ends the work.
        /// </summary>
        private void SetupGuess(double userGuess)
        {
            m_lstXy.Clear();
            m_lstRange.Clear();
            m_lstInitialGuess.Clear();

            TryGuessForSpecialPoint(DEFAULT_GUESS);

            AddXy(-GUESS_MAX, out double? y);
            AddXy(GUESS_MAX, out y);
            // 100 is reached both at i = 10 for the tens and at i = 1 for the hundreds, but
            // IsInvalidForLstXy lets it be sampled once.
            for (int i = 1; i <= 10; ++i)
            {
                int x = i * 10;
                AddXy(-x, out y);
                AddXy(x, out y);
                x = i * 100;
                AddXy(-x, out y);
                AddXy(x, out y);
            }

            if (userGuess != 0)
            {
                TryGuessForSpecialPoint(userGuess);

                AddXy(userGuess - GUESS_MAX, out y);
                AddXy(userGuess + GUESS_MAX, out y);
                AddXy(userGuess - GUESS_MEDIUM, out y);
                AddXy(userGuess + GUESS_MEDIUM, out y);
            }

            if (m_status == E_NEWTON_STATUS.SOLUTION_FOUND)
            {
                return;
            }

            m_lstXy.Sort(Xy.CompareByX);
            double xStart = 0;
            double xEnd = 0;

            bool isPositiveLeft;
            bool isPositiveRight;
            // For each valid sample, finds the first sample to its right with the opposite sign,
            // stopping at a failed sample so a bracket never spans a point where evaluation
            // failed.
            for (int i = 0; i < m_lstXy.Count; ++i)
            {
                if (m_lstXy[i].Y != null)
                {
                    if (m_lstXy[i].Y > 0)
                    {
                        isPositiveLeft = true;
                    }
                    else
                    {
                        isPositiveLeft = false;
                    }

                    for (int j = i + 1; j < m_lstXy.Count; ++j)
                    {
                        if (m_lstXy[j].Y == null)
                        {
                            break;
                        }

                        if (m_lstXy[j].Y > 0)
                        {
                            isPositiveRight = true;
                        }
                        else
                        {
                            isPositiveRight = false;
                        }

                        if (isPositiveLeft != isPositiveRight)
                        {
                            if (NarrowGuessRange(i, j,
                                out xStart, out xEnd))
                            {
                                m_lstRange.Add(Range.Create(xStart, xEnd));
                            }

                            if (m_status != E_NEWTON_STATUS.SOLUTION_FOUND)
                            {
                                // This break leaves only the inner loop; the outer loop goes on
                                // and may add a bracket for each later left sample.
                                break;
                            }

                            return;
                        }
                    }

                }
            }

            if (m_status == E_NEWTON_STATUS.SOLUTION_FOUND)
            {
                return;
            }

            // Picks the bracket with the smallest sum of width and midpoint distance from 0. For
            // example, [9, 9.5] scores 0.5 + 9.25 = 9.75 and [-1, -0.5] scores 0.5 + 0.75 = 1.25,
            // so the second wins.
            if (m_lstRange.Count > 0)
            {
                Range rangeSel = m_lstRange[0];
                double diff;

                for (int i = 0; i < m_lstRange.Count; ++i)
                {
                    diff = Math.Abs(rangeSel.Start - rangeSel.End) + Math.Abs((rangeSel.End + rangeSel.Start) * 0.5);
                    if ((Math.Abs(m_lstRange[i].Start - m_lstRange[i].End) + Math.Abs((m_lstRange[i].End + m_lstRange[i].Start) * 0.5)) < diff)
                    {
                        rangeSel = m_lstRange[i];
                    }
                }

                xStart = rangeSel.Start;
                xEnd = rangeSel.End;
                // Guesses are tried in this order: start, just inside start, midpoint, just inside
                // end, end.
                m_lstInitialGuess.Add(xStart);
                AddInitialGuess(xStart, xEnd, xStart + SMALL_STEP);
                AddInitialGuess(xStart, xEnd, xStart + (Math.Abs(xStart - xEnd) * 0.5));
                AddInitialGuess(xStart, xEnd, xEnd - SMALL_STEP);
                m_lstInitialGuess.Add(xEnd);
            }
        }

        /// <summary>
        /// Deduplicates by exact decimal value, since several runs can converge to the same point.
        /// </summary>
        private void AddNearSolution(INumericData nearSolution)
        {
            if (!m_lstNearSolution.Exists((INumericData item) => item.DecimalData == nearSolution.DecimalData))
            {
                m_lstNearSolution.Add(nearSolution);
            }
        }

        /// <summary>
        /// Runs Newton from the user's guess, then from 0 if the guess was nonzero, then from each
        /// guess SetupGuess derives, stopping at the first solution or error. NewInitialGuess is
        /// set to each derived guess as it is tried. After success it names the guess that worked,
        /// and it stays null when the user's guess, 0 or sampling itself found the root.
        /// </summary>
        public void Solve(INumericData userGuess)
        {
            m_isNearSolution = false;
            m_lstNearSolution.Clear();

            m_newInitialGuess = null;
            NewtonMethod(m_func, m_isLastFuncFailed, m_isLastFuncMathError, AddNearSolution,
                userGuess, out m_result, out m_status);

            if (!IsApplyNewGuess())
            {
                return;
            }

            if (userGuess.DecimalData != 0)
            {
                NewtonMethod(m_func, m_isLastFuncFailed, m_isLastFuncMathError, AddNearSolution,
                NumDecimal.Create(0), out m_result, out m_status);

                if (!IsApplyNewGuess())
                {
                    return;
                }
            }

            SetupGuess(userGuess.DecimalData);
            if (!IsApplyNewGuess())
            {
                return;
            }

            for(int i = 0; i < m_lstInitialGuess.Count; ++i)
            {
                m_newInitialGuess = m_lstInitialGuess[i];
                NewtonMethod(m_func, m_isLastFuncFailed, m_isLastFuncMathError, AddNearSolution,
                NumDecimal.Create(m_newInitialGuess.Value), out m_result, out m_status);

                if (!IsApplyNewGuess())
                {
                    return;
                }
            }

            // Fallback: among near solutions, picks the one with the smallest |f(x)|, breaking
            // ties by smaller |x|, and reports it as a near solution.
            if (IsApplyNewGuess())
            {
                m_newInitialGuess = null;

                if (m_lstNearSolution.Count > 0)
                {
                    INumericData closestX = m_lstNearSolution[0];
                    // The function is evaluated again here because only the x values were stored.
                    double closestY = Math.Abs(m_func(closestX).DecimalData);
                    double closestYCompare;

                    for (int i = 1; i < m_lstNearSolution.Count; ++i)
                    {
                        closestYCompare = Math.Abs(m_func(m_lstNearSolution[i]).DecimalData);
                        if ((closestYCompare < closestY) ||
                            ((closestYCompare == closestY) &&
                            (Math.Abs(m_lstNearSolution[i].DecimalData) < Math.Abs(closestX.DecimalData))))
                        {
                            closestX = m_lstNearSolution[i];
                            closestY = closestYCompare;
                        }
                    }

                    m_isNearSolution = true;
                    m_result = closestX;
                    m_status = E_NEWTON_STATUS.SOLUTION_FOUND;
                }
            }
        }

        /// <summary>
        /// Runs at most 20 Newton steps x &lt;- x - f(x)/f'(x), with f' from SMathBasic.Derivative
        /// using step 1e-5, and only an exact zero counts as solved. A failed evaluation ends with
        /// NO_SOLUTION_FOUND when it is a math error, so Solve keeps searching, and with ERROR
        /// otherwise, which stops Solve. Example, f(x) = x² - 2 from 1: f = -1 and f' ≈ 2, so the
        /// next x ≈ 1.5, then ≈ 1.4167.
        /// </summary>
        private static void NewtonMethod(Func<INumericData, INumericData> func,
            Func<bool> isLastFuncFailed, Func<bool> isLastFuncMathError, Action<INumericData> addNearSolution,
            INumericData initialGuess, out INumericData result, out E_NEWTON_STATUS status)
        {

            NumDecimal xSmallNum = NumDecimal.Create(SMALL_STEP);
            // Start Newton Method
            INumericData fXi;
            INumericData fXi_Prime;
            INumericData diffDiv;
            INumericData xi = initialGuess;
            INumericData xNew = xi;
            result = initialGuess;
            double diffDivDecimalForNearSolution = double.MaxValue;

            for (int i = 0; i < 20; ++i)
            {
                fXi = func(xi);
                if (isLastFuncFailed())
                {
                    if (isLastFuncMathError())
                    {
                        status = E_NEWTON_STATUS.NO_SOLUTION_FOUND;
                    }
                    else
                    {
                        status = E_NEWTON_STATUS.ERROR;
                    }
                    return;
                }

                if (fXi.DecimalData == 0)
                {
                    result = xi;
                    status = E_NEWTON_STATUS.SOLUTION_FOUND;
                    return;
                }

                fXi_Prime = SMathBasic.Derivative(func, isLastFuncFailed, xi, xSmallNum);
                if (isLastFuncFailed())
                {
                    if (isLastFuncMathError())
                    {
                        status = E_NEWTON_STATUS.NO_SOLUTION_FOUND;
                    }
                    else
                    {
                        status = E_NEWTON_STATUS.ERROR;
                    }
                    return;
                }

                // A near-flat slope would make the step huge, so this start is abandoned.
                if (Math.Abs(fXi_Prime.DecimalData) < 0.00000000000001)
                {
                    status = E_NEWTON_STATUS.NO_SOLUTION_FOUND;
                    return;
                }

                diffDiv = SMathBasic.DIV(fXi, fXi_Prime);
                xNew = SMathBasic.SUBTRACT(xi, diffDiv);

                diffDivDecimalForNearSolution = diffDiv.DecimalData;
                // A nonzero step that leaves x unchanged means the step is below the number's
                // precision, so further steps would only repeat.
                if (diffDiv.DecimalData != 0
                    && xi.DecimalData == xNew.DecimalData)
                {
                    // no change, no need to do more
                    break;
                }

                xi = xNew;
            }


            // Uses the last step size: if it fell below 1e-7, the final x is kept as a near
            // solution, though the run still reports no solution.
            if (Math.Abs(diffDivDecimalForNearSolution) < 0.0000001)
            {
                addNearSolution(xNew);
            }
            //=> no solution
            status = E_NEWTON_STATUS.NO_SOLUTION_FOUND;
        }

    }
}
