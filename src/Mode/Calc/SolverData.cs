/*
 * Turns a list of input keys into a postfix key list and records why it failed when it does.
 * CreatePostfix clears the work lists and translates keys into infix form, grouping digits into
 * numbers, replacing keys by context and inserting implied multiplications. It then merges degree
 * patterns, checks each infix key against its neighbours, appends missing closing parentheses,
 * reorders into postfix with an operator stack and checks fraction runs. Every failing step sets
 * SolveResult with the position of the offending key and stops the chain.
 * ChangePostfixForSolveType can later swap the final operator for a percent variant, and PassError
 * copies a failure into another instance.
 */
namespace Calculator.Mode.Calc
{
    using InputKeyList = System.Collections.Generic.List<InputKeyTraceable>;
    using IReadOnlyInputKeyList = System.Collections.Generic.IReadOnlyList<InputKeyTraceable>;
    using IInputKeyList = System.Collections.Generic.IList<InputKeyTraceable>;

    internal class SolverData : ISolverData
    {
        /// <summary>
        /// Created through the virtual InitCommnicator so a derived class can supply its own
        /// communicator.
        /// </summary>
        private SolverCommunicator m_communicator;
        private KeySharedMap m_map;
        private IModeKeyData m_modeKeyData;

        /// <summary>
        /// Outcome of the last CreatePostfix or postfix evaluation; PostfixSolver also writes to it
        /// through SolveResult.
        /// </summary>
        private Result m_solveResult = new Result();
        private InputKeyList m_lstInfix = new InputKeyList();
        private InputKeyList m_lstPostfix = new InputKeyList();
        /// <summary>
        /// Operator stack used only while reordering infix into postfix.
        /// </summary>
        private System.Collections.Generic.Stack<InputKeyTraceable> m_stkOperator = new System.Collections.Generic.Stack<InputKeyTraceable>();
        /// <summary>
        /// Read-only view handed out as LstPostfix. It is made once in the constructor and, as a
        /// wrapper over m_lstPostfix, shows later changes to that list.
        /// </summary>
        private IReadOnlyInputKeyList m_lstPostfixReadOnly;

        public IReadOnlyInputKeyList LstPostfix
        {
            get { return m_lstPostfixReadOnly; }
        }

        public ISolverCommunicator Communicator
        {
            get { return m_communicator; }
        }

        public Result SolveResult
        {
            get { return m_solveResult; }
        }

        /// <summary>
        /// Digit collector built over m_lstInfix, driven through Reset, AppendInputDigit and
        /// FormNumber for each run of digit keys.
        /// </summary>
        private FormingNumData m_formingNumData;

        /// <summary>
        /// The read-only view is made first so LstPostfix is never null. InitCommnicator is virtual
        /// and runs here, inside the base constructor, so an override sees a derived object whose
        /// constructor body has not run yet. Map and ModeKeyData are then taken from whichever
        /// communicator it returns.
        /// </summary>
        public SolverData(ICalcSolver item)
        {
            m_lstPostfixReadOnly = m_lstPostfix.AsReadOnly();
            m_communicator = InitCommnicator(item);
            m_map = m_communicator.Map;
            m_modeKeyData = m_communicator.ModeKeyData;
            m_formingNumData = new FormingNumData(m_map, m_lstInfix);
        }

        protected virtual SolverCommunicator InitCommnicator(ICalcSolver item)
        {
            return new SolverCommunicator(item);
        }

        public bool IsLastSolveFailed()
        {
            return !m_solveResult.IsSuccess;
        }

        /// <summary>
        /// True only for errors raised from a computed value through SetErrorByNum, not for syntax
        /// errors.
        /// </summary>
        public bool IsLastSolveMathError()
        {
            return (m_solveResult.Type == E_SOLVE_RESULT_TYPE.ERROR_BY_NUM);
        }

        public void ResetError()
        {
            m_solveResult.SetSuccess();
        }

        /// <summary>
        /// Clears all three work lists so a new CreatePostfix never mixes keys from an earlier
        /// formula.
        /// </summary>
        private void ClearData()
        {
            m_lstInfix.Clear();
            m_lstPostfix.Clear();
            m_stkOperator.Clear();
        }

        //if the previous input key expects item to be its right, for example "(", return the function
        private bool IsPrevInfixExpectRight()
        {
            // Reads the last infix key, so callers must make sure m_lstInfix is not empty; both
            // callers check Count first.
            return COMMON_CONST.IsExpectRight(m_modeKeyData.GetSyntax(m_lstInfix[m_lstInfix.Count - 1].InputKey));
        }

        //if meet some output keys, return back to up function
        private void AddInfixNum(IInputKeyList lstInputKey, ref int i)
        {
            // Reset gets the first digit's position, so number errors point at the start of the
            // number.
            m_formingNumData.Reset(lstInputKey[i].Pos);
            bool toReturn = false;
            // Consumes digits from i onward. On the first non-digit, i is stepped back one so the
            // caller's loop increment lands on that key. If the list ends in digits, i finishes at
            // Count and the caller's loop stops. Example: keys 1 2 + 3 with i = 0: digits at 0 and
            // 1 are appended, and '+' at 2 stops the loop with i set to 1.
            while (i < lstInputKey.Count)
            {
                if (m_modeKeyData.GetSyntax(lstInputKey[i].InputKey) == E_KEY_SYNTAX.DIGIT)
                {
                    m_formingNumData.AppendInputDigit(lstInputKey[i]);
                }
                else
                {
                    toReturn = true;
                }

                if (toReturn)
                {
                    --i;
                    break;
                }

                ++i;
            }

            // No other step in this class adds digit keys to m_lstInfix; the collected digits are
            // handed to FormNumber through m_formingNumData, which holds m_lstInfix from the
            // constructor.
            m_modeKeyData.FormNumber(m_formingNumData);
        }

        //try to add the implied character in the right place
        private bool AddInfixCmd(InputKeyTraceable value)
        {
            var item = value.InputKey;
            var pos = value.Pos;
            var replaceType = m_modeKeyData.GetReplaceType(item);

            // An OPERATION key is swapped for its replacement only when it starts the formula or
            // follows a key that still waits for a right operand, so the same key can mean
            // different things by position.
            if (replaceType == E_KEY_REPLACE_TYPE.OPERATION)
            {
                bool replace = false;

                if (m_lstInfix.Count > 0)
                {
                    if (IsPrevInfixExpectRight())
                    {
                        replace = true;
                    }
                }
                else
                {
                    replace = true;
                }

                if (replace)
                {
                    item = m_modeKeyData.ReplaceKey(m_map, item);
                }
            }

            bool toAdd = false;

            // The free variable is checked before the VALUE replacement, so a key that is both
            // becomes the VAR_EXPRESSION number key, whose value is read at solve time.
            if (m_communicator.IsNumVar(item))
            {
                item = m_map.NumberVar(E_INPUTKEY_NUMBER_TYPE.VAR_EXPRESSION, null);
                toAdd = true;
            }
            else if (replaceType == E_KEY_REPLACE_TYPE.VALUE)
            {
                item = m_modeKeyData.ReplaceKey(m_map, item);
                toAdd = true;
            }

            // A RIGHT-syntax key takes its operand on the right; if it directly follows a finished
            // operand, a multiplication is implied between them.
            bool isItemExpectLeft = (m_modeKeyData.GetSyntax(item) == E_KEY_SYNTAX.RIGHT);

            // Implied multiplication is only inserted after a key that does not wait for a right
            // operand. Example: a number followed by the free variable gets IMPLIED_MULT_VAR
            // between them, and a number followed by a RIGHT-syntax key gets IMPLIED_MULT_FUNC.
            // Both inserted keys take the current key's position.
            if ((isItemExpectLeft || toAdd) && m_lstInfix.Count > 0 && !IsPrevInfixExpectRight())
            {
                if (isItemExpectLeft)
                {
                    // MINUS is the one RIGHT-syntax key refused here instead of getting an implied
                    // multiplication; the false return becomes a syntax error at this key.
                    if(m_map.IsInputKeyMatch(item, E_KEY_SHARED_SIMPLE.MINUS))
                    {
                        return false;
                    }

                    m_lstInfix.Add(InputKeyTraceable.Create(m_map.I(E_KEY_SHARED_SIMPLE.IMPLIED_MULT_FUNC), pos));
                }
                else if (toAdd)
                {
                    m_lstInfix.Add(InputKeyTraceable.Create(m_map.I(E_KEY_SHARED_SIMPLE.IMPLIED_MULT_VAR), pos));
                }
            }

            m_lstInfix.Add(InputKeyTraceable.Create(item, pos));
            return true;
        }

        /// <summary>
        /// Walks the input once: keys with NOT_AVAILABLE syntax fail at their position, digit runs
        /// are collected by AddInfixNum, and every other key goes through AddInfixCmd. Only after
        /// the whole list is translated does ValidateInfix run.
        /// </summary>
        private bool TranslateInputKeyToInfix(IInputKeyList lstInputKey)
        {
            InputKeyTraceable item;
            E_KEY_SYNTAX syntax;

            for (int i = 0; i < lstInputKey.Count; i++)
            {
                item = lstInputKey[i];

                syntax = m_modeKeyData.GetSyntax(item.InputKey);
                if (syntax != E_KEY_SYNTAX.NOT_AVAILABLE)
                {
                    if (syntax == E_KEY_SYNTAX.DIGIT)
                    {
                        AddInfixNum(lstInputKey, ref i);
                        //return false if failed
                        if (m_formingNumData.SolveResult.IsSuccess)
                        {
                            // continue skips AddInfixCmd because the digits were already consumed;
                            // the loop increment moves to the first key after the number.
                            continue;
                        }
                        else
                        {
                            m_solveResult = m_formingNumData.SolveResult; //simply pass it
                            return false;
                        }
                    }
                }
                else
                {
                    m_solveResult.SetSyntaxError(item.Pos);
                    return false;
                }

                if (!AddInfixCmd(item))
                {
                    m_solveResult.SetSyntaxError(item.Pos);
                    return false;
                }
            }

            return ValidateInfix();
        }

        /// <summary>
        /// Collapses DEGREE NUMBER DEGREE, optionally followed by NUMBER DEGREE, into one
        /// degree-mix key at the first DEGREE's index. Example: 30 ° 15 ° 10 ° matches at the first
        /// °: 15 goes to SetMin and 10 to SetSec, the four keys after that ° are removed, and the °
        /// becomes the degree-mix key, leaving 30 and that key. The loop then moves on to whatever
        /// followed the pattern.
        /// </summary>
        private void CheckMergeDegreeToDegreeMix()
        {
            for (int i = 0; i < m_lstInfix.Count; i++)
            {
                //searching the pattern: degree, number, degree and optionally number, degree after it
                if (m_map.IsInputKeyMatch(m_lstInfix[i].InputKey, E_KEY_SHARED_SIMPLE.DEGREE) && i + 2 < m_lstInfix.Count)
                {
                    if (m_map.IsInputKeyMatch(m_lstInfix[i + 1].InputKey, E_KEY_SHARED_EXTEND.NUMBER))
                    {
                        if (m_map.IsInputKeyMatch(m_lstInfix[i + 2].InputKey, E_KEY_SHARED_SIMPLE.DEGREE))
                        {
                            // The communicator's GetInputKeyNumber method is handed over together
                            // with the number keys' extra info, not their values.
                            var degreeMixExtraInfo = DegreeMixExtraInfo.Create(m_communicator.GetInputKeyNumber);
                            int removeCount = 2;
                            int removeStart = i + 1;
                            int pos = m_lstInfix[i].Pos;
                            degreeMixExtraInfo.SetMin((NumberKeyExtraInfo)m_lstInfix[i + 1].InputKey.ExtraInfo);

                            // The longer form needs two more keys, so it is only checked when
                            // index i + 4 exists.
                            if (i + 4 < m_lstInfix.Count)
                            {
                                if (m_map.IsInputKeyMatch(m_lstInfix[i + 3].InputKey, E_KEY_SHARED_EXTEND.NUMBER))
                                {
                                    if (m_map.IsInputKeyMatch(m_lstInfix[i + 4].InputKey, E_KEY_SHARED_SIMPLE.DEGREE))
                                    {
                                        removeCount += 2;
                                        degreeMixExtraInfo.SetSec((NumberKeyExtraInfo)m_lstInfix[i + 3].InputKey.ExtraInfo);
                                    }
                                }
                            }

                            //replace the whole pattern with one degree mix key
                            m_lstInfix.RemoveRange(removeStart, removeCount);
                            m_lstInfix[i] = InputKeyTraceable.Create(m_map.DegreeMix(degreeMixExtraInfo), pos);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the degree merge first so the neighbour checks see the merged keys. For each key,
        /// the syntax of its neighbours decides validity. LEFT needs a previous key that does not
        /// wait for a right operand, and RIGHT needs a following key that does not wait for a left
        /// operand. OUT needs both neighbours and neither may be waiting, while IN only rejects
        /// neighbours that take input from its side. Any other syntax fails at once.
        /// </summary>
        private bool ValidateInfix()
        {
            CheckMergeDegreeToDegreeMix();

            E_KEY_SYNTAX? prevSyntax, subsSyntax;
            bool toReturnFalse;
            int errorPos, missingRightParentheseCount;

            for (int i = 0; i < m_lstInfix.Count; i++)
            {
                //get various data
                prevSyntax = (i > 0) ? (E_KEY_SYNTAX?)m_modeKeyData.GetSyntax(m_lstInfix[i - 1].InputKey) : null;
                subsSyntax = (i < m_lstInfix.Count - 1) ? (E_KEY_SYNTAX?)m_modeKeyData.GetSyntax(m_lstInfix[i + 1].InputKey) : null;
                toReturnFalse = false;

                //check wether the syntax of the key is valid
                switch (m_modeKeyData.GetSyntax(m_lstInfix[i].InputKey))
                {
                    case E_KEY_SYNTAX.LEFT:
                        {
                            if (prevSyntax.HasValue)
                            {
                                if (COMMON_CONST.IsExpectRight(prevSyntax.Value))
                                {
                                    toReturnFalse = true;
                                }
                            }
                            else
                            {
                                toReturnFalse = true;
                            }

                            break;
                        }
                    case E_KEY_SYNTAX.RIGHT:
                        {
                            //set the error flag
                            if (subsSyntax.HasValue)
                            {
                                if (COMMON_CONST.IsExpectLeft(subsSyntax.Value))
                                {
                                    toReturnFalse = true;
                                }
                            }
                            else
                            {
                                toReturnFalse = true;
                            }

                            break;
                        }
                    case E_KEY_SYNTAX.OUT:
                        {
                            if (prevSyntax.HasValue && subsSyntax.HasValue)
                            {
                                if (COMMON_CONST.IsExpectRight(prevSyntax.Value) || COMMON_CONST.IsExpectLeft(subsSyntax.Value))
                                {
                                    toReturnFalse = true;
                                }
                            }
                            else
                            {
                                toReturnFalse = true;
                            }

                            break;
                        }
                    case E_KEY_SYNTAX.IN:
                        {
                            if (prevSyntax.HasValue)
                            {
                                if (COMMON_CONST.IsInputRight(prevSyntax.Value))
                                {
                                    toReturnFalse = true;
                                }
                            }

                            if (subsSyntax.HasValue)
                            {
                                if (COMMON_CONST.IsInputLeft(subsSyntax.Value))
                                {
                                    toReturnFalse = true;
                                }
                            }

                            break;
                        }
                    default: //cover the syntax types that are not considered 
                        {
                            toReturnFalse = true;
                            break;
                        }

                }

                //set error state if syntax is not right
                if (toReturnFalse)
                {
                    m_solveResult.SetSyntaxError(m_lstInfix[i].Pos);
                    return false;
                }
            }

            //get the count of missing right parenthese according to the expression. for example "3*(3+4)+(2+5" lacks 1 right parenthese, and the handling operator() is ")"
            if (!SolverHelper.GetMissingRightParentheseCount(m_lstInfix, m_map, out errorPos, out missingRightParentheseCount))
            {
                m_solveResult.SetSyntaxError(errorPos);
                return false;
            }

            //add missing right parenthese
            if (missingRightParentheseCount > 0)
            {
                // Missing ')' keys are placed at the cursor end position, so an error reported on
                // one of them points at the end of the input.
                for (int i = 0; i < missingRightParentheseCount; i++)
                {
                    m_lstInfix.Add(InputKeyTraceable.Create(m_map.I(E_KEY_SHARED_SIMPLE.PARENTHESIS_B), m_communicator.IdxCursorEndPos));
                }
            }

            // Success is set here so a failure left from an earlier call is cleared once the infix
            // is valid.
            m_solveResult.SetSuccess();
            return true;
        }

        /// <summary>
        /// Operator-stack reordering. Numbers go straight to output, while '(' and RIGHT-syntax
        /// keys are pushed as is. A ')' pops into output until its '(' and drops both. Any other
        /// key first pops stacked keys of higher order, or of equal order when the new key is
        /// left-associative, and is then pushed. Example, if × has a higher order than +: 2 + 3 × 4
        /// gives 2 3 4 × +.
        /// </summary>
        private bool TranslateInfixToPostfix()
        {
            InputKey item;
            InputKeyTraceable lastOperator;
            int i;

            for (i = 0; i < m_lstInfix.Count; i++)
            {
                item = m_lstInfix[i].InputKey;

                if (m_map.IsInputKeyMatch(item, E_KEY_SHARED_EXTEND.NUMBER))
                {
                    m_lstPostfix.Add(m_lstInfix[i]);
                }
                else if (m_map.IsInputKeyMatch(item, E_KEY_SHARED_SIMPLE.PARENTHESIS_A) || m_modeKeyData.GetSyntax(item) == E_KEY_SYNTAX.RIGHT)
                {
                    m_stkOperator.Push(m_lstInfix[i]);
                }
                else if (m_map.IsInputKeyMatch(item, E_KEY_SHARED_SIMPLE.PARENTHESIS_B))
                {
                    while (m_stkOperator.Count != 0)
                    {
                        lastOperator = m_stkOperator.Pop();
                        if (m_map.IsInputKeyMatch(lastOperator.InputKey, E_KEY_SHARED_SIMPLE.PARENTHESIS_A))
                        {
                            break;
                        }
                        m_lstPostfix.Add(lastOperator);
                    }
                }
                else
                {
                    while (m_stkOperator.Count != 0)
                    {
                        lastOperator = m_stkOperator.Peek();

                        bool toBreak = true;

                        if (!m_map.IsInputKeyMatch(lastOperator.InputKey, E_KEY_SHARED_SIMPLE.PARENTHESIS_A))
                        {
                            // A right-associative key of equal order stays above the stacked one,
                            // so equal-order right-associative keys are applied right to left.
                            if (m_modeKeyData.GetOrder(lastOperator.InputKey) > m_modeKeyData.GetOrder(item) || m_modeKeyData.GetOrder(lastOperator.InputKey) == m_modeKeyData.GetOrder(item) && m_modeKeyData.GetAssoc(item) == E_KEY_ASSOC.LEFT)
                            {
                                m_lstPostfix.Add(lastOperator);
                                m_stkOperator.Pop();

                                toBreak = false;
                            }
                        }

                        if (toBreak)
                        {
                            break;
                        }
                    }

                    m_stkOperator.Push(m_lstInfix[i]);
                }
            }

            // Whatever remains is flushed; an unmatched '(' at this point is a syntax error at its
            // position.
            while (m_stkOperator.Count != 0)
            {
                lastOperator = m_stkOperator.Pop();
                if (m_map.IsInputKeyMatch(lastOperator.InputKey, E_KEY_SHARED_SIMPLE.PARENTHESIS_A))
                {
                    m_solveResult.SetSyntaxError(lastOperator.Pos);
                    return false;
                }
                else
                {
                    m_lstPostfix.Add(lastOperator);
                }
            }

            return ValidatePostfix();
        }

        /// <summary>
        /// Counts runs of adjacent FRACTION keys in the postfix, and any other key resets the
        /// count. The second fraction of a run becomes FRACTION_MIX and a third fails at its
        /// position, so a run may hold at most one plain fraction and one mixed one.
        /// </summary>
        private bool ValidatePostfix()
        {
            int fractionCount = 0;

            for (int i = 0; i < m_lstPostfix.Count; i++)
            {
                InputKey item = m_lstPostfix[i].InputKey;

                if (m_map.IsInputKeyMatch(item, E_KEY_SHARED_SIMPLE.FRACTION))
                {
                    ++fractionCount;

                    //replace the second consecutive fraction with fraction mix
                    if (fractionCount == 2)
                    {
                        m_lstPostfix[i] = InputKeyTraceable.Create(m_map.I(E_KEY_SHARED_SIMPLE.FRACTION_MIX), m_lstPostfix[i].Pos);
                    }
                    else if (fractionCount > 2) //more than 1 mix fraction
                    {
                        m_solveResult.SetSyntaxError(m_lstPostfix[i].Pos);
                        return false;
                    }
                }
                else
                {
                    fractionCount = 0;
                }
            }

            return true;
        }

        /// <summary>
        /// Each call starts from empty lists. The &amp;&amp; stops at the first failing stage, so
        /// the postfix list is only complete when this returns true.
        /// </summary>
        public bool CreatePostfix(IInputKeyList formula)
        {
            ClearData();

            return TranslateInputKeyToInfix(formula) && TranslateInfixToPostfix();
        }

        /// <summary>
        /// Takes the last postfix key, which is the operator applied last, and swaps it for a
        /// percent variant chosen by solveType while showing an explanatory popup. Requires a
        /// non-empty postfix list. Example: 4 + 5 has postfix 4 5 +, so PERCENT turns the final +
        /// into ADD_PERCENT.
        /// </summary>
        public bool ChangePostfixForSolveType(E_SOLVE_TYPE solveType, System.Func<bool> enterFollowUpMode)
        {
            int index = m_lstPostfix.Count - 1;
            InputKey item = m_lstPostfix[index].InputKey;
            int pos = m_lstPostfix[index].Pos;

            InputKey newKey;
            var tallenixUI = TallenixMaster.TallenixUI;
            // The long-report builder is cleaned on every call, even when no popup follows.
            var longReportBuilder = tallenixUI.CleanBuilderForLongReport();

            switch (solveType)
            {
                // For PERCENT, a last key other than the four arithmetic operators is left
                // unchanged and the call still returns true.
                case E_SOLVE_TYPE.PERCENT:
                    {
                        if (m_map.IsInputKeyMatch(item, E_KEY_SHARED_SIMPLE.ADD))
                        {
                            longReportBuilder.Append("Rate of Change:");
                            longReportBuilder.AppendLine();
                            longReportBuilder.Append(" A + B [%]: If A is added to B, by what percent does B change?");
                            longReportBuilder.AppendLine();
                            longReportBuilder.Append(" e.g.: 4 + 5 [%] = 180");
                            longReportBuilder.AppendLine();
                            longReportBuilder.Append("       4 + 5 = 9; 9 is 180% of 5");
                            tallenixUI.TriggerPopupLongReport(longReportBuilder.ToString());
                            newKey = m_map.I(E_KEY_SHARED_SIMPLE.ADD_PERCENT);
                            m_lstPostfix[index] = InputKeyTraceable.Create(newKey, pos);
                        }
                        else if (m_map.IsInputKeyMatch(item, E_KEY_SHARED_SIMPLE.SUBTRACT))
                        {
                            longReportBuilder.Append("Rate of Change:");
                            longReportBuilder.AppendLine();
                            longReportBuilder.Append(" A - B [%]: If B becomes A, by what percent does B change?");
                            longReportBuilder.AppendLine();
                            longReportBuilder.Append(" e.g.: 5 - 4 [%] = 25");
                            longReportBuilder.AppendLine();
                            longReportBuilder.Append("       5 - 4 = 1; 1 is 25% of 4");
                            tallenixUI.TriggerPopupLongReport(longReportBuilder.ToString());
                            newKey = m_map.I(E_KEY_SHARED_SIMPLE.SUBTRACT_PERCENT);
                            m_lstPostfix[index] = InputKeyTraceable.Create(newKey, pos);
                        }
                        else if (m_map.IsInputKeyMatch(item, E_KEY_SHARED_SIMPLE.MULT))
                        {
                            // The follow-up callback runs only for multiplication under PERCENT;
                            // when it returns true, a note line is put before the explanation.
                            if (enterFollowUpMode.Invoke())
                            {
                                longReportBuilder.Append("Note: Press Add(+)/Subtract(-) to calculate Premium/Discount.");
                                longReportBuilder.AppendLine();
                            }
                            longReportBuilder.Append("Percentage:");
                            longReportBuilder.AppendLine();
                            longReportBuilder.Append(" A × B [%]: What is B percent of A?");
                            longReportBuilder.AppendLine();
                            longReportBuilder.Append(" e.g.: 4 × 25 [%] = 25% of 4 = 1");
                            tallenixUI.TriggerPopupLongReport(longReportBuilder.ToString());
                            newKey = m_map.I(E_KEY_SHARED_SIMPLE.MULT_PERCENT);
                            m_lstPostfix[index] = InputKeyTraceable.Create(newKey, pos);

                        }
                        else if (m_map.IsInputKeyMatch(item, E_KEY_SHARED_SIMPLE.DIV))
                        {
                            longReportBuilder.Append("Ratio:");
                            longReportBuilder.AppendLine();
                            longReportBuilder.Append(" A ÷ B [%]: What percent of B is A?");
                            longReportBuilder.AppendLine();
                            longReportBuilder.Append(" e.g.: 1 ÷ 4 [%] = 25; 25% of 4 is 1");
                            tallenixUI.TriggerPopupLongReport(longReportBuilder.ToString());
                            newKey = m_map.I(E_KEY_SHARED_SIMPLE.DIV_PERCENT);
                            m_lstPostfix[index] = InputKeyTraceable.Create(newKey, pos);
                        }

                        break;
                    }
                // Premium and discount accept only a final multiplication; anything else is a
                // syntax error at that key.
                case E_SOLVE_TYPE.PERCENT_ADDITION:
                    {
                        if (m_map.IsInputKeyMatch(item, E_KEY_SHARED_SIMPLE.MULT))
                        {
                            longReportBuilder.Append("Premium:");
                            longReportBuilder.AppendLine();
                            longReportBuilder.Append(" A × B [%+]: What is A increased by B percent?");
                            longReportBuilder.AppendLine();
                            longReportBuilder.Append(" e.g.: 4 × 25 [%+] = 4 + (25% of 4) = 5");
                            tallenixUI.TriggerPopupLongReport(longReportBuilder.ToString());
                            newKey = m_map.I(E_KEY_SHARED_SIMPLE.MULT_PERCENT_PS);
                            m_lstPostfix[index] = InputKeyTraceable.Create(newKey, pos);
                        }
                        else
                        {
                            m_solveResult.SetSyntaxError(pos);
                            return false;
                        }

                        break;
                    }
                case E_SOLVE_TYPE.PERCENT_SUBTRACTION:
                    {
                        if (m_map.IsInputKeyMatch(item, E_KEY_SHARED_SIMPLE.MULT))
                        {
                            longReportBuilder.Append("Discount:");
                            longReportBuilder.AppendLine();
                            longReportBuilder.Append(" A × B [%-]: What is A decreased by B percent?");
                            longReportBuilder.AppendLine();
                            longReportBuilder.Append(" e.g.: 4 × 25 [%-] = 4 - (25% of 4) = 3");
                            tallenixUI.TriggerPopupLongReport(longReportBuilder.ToString());
                            newKey = m_map.I(E_KEY_SHARED_SIMPLE.MULT_PERCENT_MS);
                            m_lstPostfix[index] = InputKeyTraceable.Create(newKey, pos);
                        }
                        else
                        {
                            m_solveResult.SetSyntaxError(pos);
                            return false;
                        }

                        break;
                    }
            }

            // Solve types not handled above leave the postfix unchanged and succeed.
            return true;
        }

        /// <summary>
        /// Copies the error into dest only when the last solve failed. The return value is true
        /// when it succeeded, so callers can use it directly as a check.
        /// </summary>
        public bool PassError(SolverData dest)
        {
            if (IsLastSolveFailed())
            {
                dest.SolveResult.Copy(m_solveResult);
            }

            return !IsLastSolveFailed();
        }
    }
}
