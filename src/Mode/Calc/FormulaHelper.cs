/*
 * Copies a range of the data manager's input keys into a reusable formula list. Each key is
 * wrapped with its index in that input list so later errors can point back at it. FormFormula
 * copies the range as is, while FormFormulaOutsideFuncWithArg copies it but drops everything
 * inside argument-taking functions. Both clear and refill the same Formula list, so a caller must
 * read Formula before the next call.
 */
namespace Calculator.Mode.Calc
{
    using InputKeyList = System.Collections.Generic.List<InputKeyTraceable>;

    internal class FormulaHelper
    {
        private System.Collections.Generic.IReadOnlyList<InputKey> m_lstInputKey;
        private KeySharedMap m_map;
        private IModeKeyData m_modeKeyData;

        public System.Collections.Generic.IList<InputKeyTraceable> Formula
        {
            get { return m_formula; }
        }

        private InputKeyList m_formula = new InputKeyList(); //if the current formula is a func with arg, return formula without that part
        private  System.Collections.Generic.Stack<int> m_stkArgFunc = new System.Collections.Generic.Stack<int>(); //stores the parenthese level for function with arg

        public FormulaHelper(CalcBase_DataManager dataManager)
        {
            m_lstInputKey = dataManager.LstInputKey;
            m_map = dataManager.Map;
            m_modeKeyData = dataManager.ModeKeyData;
        }

        /// <summary>
        /// Returns false when the range is empty, that is when startInclusive is not below
        /// endExclusive.
        /// </summary>
        public bool FormFormula(int startInclusive, int endExclusive)
        {
            m_formula.Clear();

            for (int i = startInclusive; i < endExclusive; i++)
            {
                m_formula.Add(InputKeyTraceable.Create(m_lstInputKey[i], i));
            }

            if (m_formula.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Each function-with-argument key counts as an opening parenthesis and pushes its level.
        /// While the stack is non-empty, keys are skipped, and the ')' that brings the level back
        /// down pops it. Parenthesis and function keys themselves are never appended. Example: 2 +
        /// F 3 , 5 ) × 4, with F a function with argument: F pushes level 1, then 3 , 5 are
        /// skipped, ')' closes level 1 and pops, giving 2 + × 4.
        /// </summary>
        public void FormFormulaOutsideFuncWithArg(int startInclusive, int endExclusive)
        {
            m_formula.Clear();
            m_stkArgFunc.Clear();

            InputKey inputKey;
            int parentheseLevel = 0;

            //form formula and skip the keys inside functions with arg
            for (int i = startInclusive; i < endExclusive; i++)
            {
                inputKey = m_lstInputKey[i];
                if (m_map.IsInputKeyMatch(inputKey, E_KEY_SHARED_SIMPLE.PARENTHESIS_A))
                {
                    ++parentheseLevel;
                }
                else if (m_map.IsInputKeyMatch(inputKey, E_KEY_SHARED_SIMPLE.PARENTHESIS_B)) //close a parenthese
                {
                    int lastParentheseLevel = parentheseLevel;
                    --parentheseLevel;
                    // Only the ')' that closes a function's own level ends skipping; a ')' closing
                    // an inner plain '(' leaves the function on the stack.
                    if (m_stkArgFunc.Count != 0)
                    {
                        if (m_stkArgFunc.Peek() == lastParentheseLevel)
                        {
                            m_stkArgFunc.Pop(); //stop check
                        }
                    }
                }
                else if (m_modeKeyData.GetSyntax(inputKey) == E_KEY_SYNTAX.FUNC_WITH_ARG)
                {
                    ++parentheseLevel;
                    m_stkArgFunc.Push(parentheseLevel);
                }
                else if (m_stkArgFunc.Count == 0)
                {
                    m_formula.Add(InputKeyTraceable.Create(inputKey, i)); //just append to formula
                }
            }
        }
    }
}
