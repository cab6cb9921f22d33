/*
 * Evaluates a postfix key list with a value stack. Number keys are resolved through the
 * communicator, OUT keys take two operands, and LEFT or RIGHT keys take one. Each result passes
 * the mode's math-error check before being pushed. Errors are written into the shared data's
 * SolveResult, and on success the single remaining value becomes Result. LstPostfix is read from
 * the data on each call, so the solver evaluates whatever the data built most recently.
 */
namespace Calculator.Mode.Calc
{
    using InputKeyStack = System.Collections.Generic.Stack<INumericData>;
    using IReadOnlyInputKeyList = System.Collections.Generic.IReadOnlyList<InputKeyTraceable>;

    internal class PostfixSolver
    {
        private KeySharedMap m_map;
        private IModeKeyData m_modeKeyData;
        private INumericData m_result;
        private InputKeyStack m_stkEval = new InputKeyStack();
        /// <summary>
        /// Reused operand buffer for ExeFunct: slot 0 holds the left or only operand, slot 1 the
        /// right one.
        /// </summary>
        private INumericData[] m_arrEval = new INumericData[2];

        private ISolverData m_data;

        public INumericData Result
        {
            get { return m_result; }
        }

        public PostfixSolver(ISolverData item)
        {
            m_data = item; //object reference
            m_map = item.Communicator.Map;
            m_modeKeyData = item.Communicator.ModeKeyData;
        }

        /// <summary>
        /// Example: postfix 3 4 + pushes 3 and 4; + is OUT, so 4 goes to slot 1 and 3 to slot 0,
        /// ExeFunct gives 7, and the stack ends with one value, so the call succeeds with 7.
        /// </summary>
        public bool SolvePostfix()
        {
            m_stkEval.Clear();
            InputKey inputKey;
            IReadOnlyInputKeyList lstInfix = m_data.LstPostfix;
            int pos;
            INumericData value;

            for (int i = 0; i < lstInfix.Count; i++)
            {
                inputKey = lstInfix[i].InputKey;
                pos = lstInfix[i].Pos;

                if (m_map.IsInputKeyMatch(inputKey, E_KEY_SHARED_EXTEND.NUMBER))
                {
                    value = m_data.Communicator.GetInputKeyNumber((NumberKeyExtraInfo)inputKey.ExtraInfo);
                }
                else
                {
                    switch (m_modeKeyData.GetSyntax(inputKey))
                    {
                        case E_KEY_SYNTAX.OUT:
                            {
                                // Pop order matters: the top of the stack is the right operand, so
                                // it fills slot 1 before the left one fills slot 0.
                                if (m_stkEval.Count >= 2)
                                {
                                    m_arrEval[1] = m_stkEval.Pop();
                                    m_arrEval[0] = m_stkEval.Pop();
                                }
                                else
                                {
                                    m_data.SolveResult.SetSyntaxError(pos);
                                    return false;
                                }

                                break;
                            }
                        case E_KEY_SYNTAX.LEFT:
                        case E_KEY_SYNTAX.RIGHT:
                            {
                                if (m_stkEval.Count >= 1)
                                {
                                    m_arrEval[0] = m_stkEval.Pop();
                                }
                                else
                                {
                                    m_data.SolveResult.SetSyntaxError(pos);
                                    return false;
                                }

                                break;
                            }
                        // Keys of any other syntax are skipped without pushing anything.
                        default:
                            {
                                continue;
                            }
                    }

                    value = m_modeKeyData.ExeFunct(inputKey, m_arrEval);
                }

                //infix should be able to solve with the order system.
                if (m_modeKeyData.IsReallyMathError(value))
                {
                    // The error is tied to the position of the key that produced the value.
                    m_data.SolveResult.SetErrorByNum(value, pos);
                    return false;
                }

                m_stkEval.Push(value);
            }

            // Exactly one value must remain. Zero or several values mean the operands and
            // operators did not pair up, which is reported at position 0.
            if (m_stkEval.Count == 1)
            {
                m_data.SolveResult.SetSuccess();
                if (m_stkEval.Count != 0)
                {
                    m_result = m_stkEval.Peek();
                    return true;
                }
                else
                {
                    m_result = NumDecimal.MathError;
                    return false;
                }
            }
            else
            {
                //just too many numbers or operators, meaning that they are not well connected
                m_data.SolveResult.SetSyntaxError(0);
                return false;
            }
        }
    }
}
