/*
 * Evaluates a key-by-key formula in two passes. FormMainFormula lifts every call of a function
 * that takes arguments out of the key list and solves it through the mode's key data when its
 * closing parenthesis arrives, which leaves a flat main formula. SolveFormula then builds postfix
 * from that formula, adapts it to the solve type and runs the postfix solver. Any failure along
 * the way returns a math-error value.
 */
using System.Collections.Generic;

namespace Calculator.Mode.Calc {
    internal class FormulaSolver {
        private ISolverCommunicator m_communicator;
        private KeySharedMap m_map;
        private IModeKeyData m_modeKeyData;

        private SolverData m_data;
        private PostfixSolver m_postfixSolver;
        private SmFollowUp m_smFollowUp;
        private List<InputKeyTraceable> m_mainFormula;
        private FuncWithArgHelper m_funcWithArgHelper;

        /// <summary>
        /// Registers the mode's percent follow-ups for the add and subtract buttons; SolveFormula
        /// later passes this follow-up's EnterThisMode into the postfix change for the solve type.
        /// </summary>
        public FormulaSolver(CalcBase_Solver item) {
            m_data = new SolverData(item);
            m_communicator = m_data.Communicator;
            m_map = m_communicator.Map;
            m_modeKeyData = m_communicator.ModeKeyData;
            m_postfixSolver = new PostfixSolver(m_data);

            var mode = item.Mode;
            m_smFollowUp = new SmFollowUp(mode);
            m_smFollowUp.SetLstFollowUp(new List<System.Tuple<E_BTN_HARD, System.Action>>() {
                System.Tuple.Create(E_BTN_HARD.BTN_G0_OP_ADD, (System.Action)mode.PercentFollowUp_Add),
                System.Tuple.Create(E_BTN_HARD.BTN_G0_OP_SUB, (System.Action)mode.PercentFollowUp_Sub),
            });

            m_mainFormula = new List<InputKeyTraceable>();
            m_funcWithArgHelper = new FuncWithArgHelper(item, this);
        }
        public SolverData Data { get { return m_data; } }

        /// <summary>
        /// Skips call extraction and the solve-type change, so the formula must already be flat; a
        /// failed postfix build or solve gives MathError.
        /// </summary>
        public INumericData SolveFormulaSimple(IList<InputKeyTraceable> formula) {
            if (m_data.CreatePostfix(formula)) {
                if (m_postfixSolver.SolvePostfix()) {
                    return m_postfixSolver.Result;
                }
            }
            return NumDecimal.MathError;
        }

        /// <summary>
        /// Closes the innermost call's last argument at pos, solves the call and pops it. The pop
        /// happens whether or not the solve succeeds, so callers stop on m_data's failed state.
        /// </summary>
        private void SolveAndPopPeekFunc(Stack<FuncWithArgFormula> stkFunc, int pos) {
            var peek = stkFunc.Peek();
            peek.AppendArg(pos);
            m_funcWithArgHelper.ResetResult();
            if (m_modeKeyData.SolveFuncWithArg(m_funcWithArgHelper, peek)) {
                peek.SetFuncResult(m_map.NumberConst(m_funcWithArgHelper.Result));
            }
            stkFunc.Pop();
        }

        private void FormMainFormula(IList<InputKeyTraceable> lstInputKey) {
            m_mainFormula.Clear();
            m_data.ResetError();
            var stkFunc = new Stack<FuncWithArgFormula>();
            // parenthesisLv counts open parentheses, including the one each function key carries.
            // With f taking arguments, f( 2 , 3 ) sets the level to 1 and pushes f at level 1. The
            // values 2 and 3 go into its arguments, and the comma closes the first one. The
            // closing parenthesis has a previous level of 1, equal to f's, so f is solved and that
            // parenthesis is consumed.
            int parenthesisLv = 0; {
                int cnt = lstInputKey.Count;
                for (int i = 0; i < cnt; ++i) {
                    if (m_data.IsLastSolveFailed()) { break; }

                    var inputKey = lstInputKey[i].InputKey;
                    int pos = lstInputKey[i].Pos;

                    if (m_map.IsInputKeyMatch(inputKey, E_KEY_SHARED_SIMPLE.PARENTHESIS_A)) {
                        ++parenthesisLv;
                    } else if (m_map.IsInputKeyMatch(inputKey, E_KEY_SHARED_SIMPLE.PARENTHESIS_B)) {
                        int prevLv = parenthesisLv;
                        --parenthesisLv;
                        if (stkFunc.Count > 0) {
                            // Only a closing parenthesis at the level the call opened ends the
                            // call; one that closes an inner plain parenthesis falls through and
                            // is kept as an ordinary key.
                            if (stkFunc.Peek().ParentTheseLevel == prevLv) {
                                SolveAndPopPeekFunc(stkFunc, pos);
                                continue;
                            }
                        }
                    }

                    var syntax = m_modeKeyData.GetSyntax(inputKey);
                    if (syntax == E_KEY_SYNTAX.FUNC_WITH_ARG) {
                        ++parenthesisLv;
                        stkFunc.Push(FuncWithArgFormula.Create(lstInputKey[i], parenthesisLv,
                            stkFunc.Count == 0 ? m_mainFormula : stkFunc.Peek().CrtArgFormula));
                        continue;
                    }
                    if (syntax == E_KEY_SYNTAX.SEMICOLON) {
                        m_data.SolveResult.SetSyntaxError(pos);
                        continue;
                    }

                    if (stkFunc.Count == 0) {
                        if (syntax == E_KEY_SYNTAX.COMMA) {
                            m_data.SolveResult.SetSyntaxError(pos);
                            continue;
                        }
                        m_mainFormula.Add(lstInputKey[i]);
                        continue;
                    }
                    if (syntax == E_KEY_SYNTAX.COMMA) {
                        var topFunc = stkFunc.Peek();
                        topFunc.AppendArg(pos);
                        // Resetting to the call's level discards any parentheses left open inside
                        // the finished argument.
                        parenthesisLv = topFunc.ParentTheseLevel;
                        continue;
                    }
                    stkFunc.Peek().AppendToCrtArg(lstInputKey[i]);
                }
            }

            // Calls still open at the end are closed at the cursor's end position, innermost
            // first, until one fails.
            for (; !m_data.IsLastSolveFailed() && stkFunc.Count > 0;) {
                SolveAndPopPeekFunc(stkFunc, m_communicator.IdxCursorEndPos);
            }
        }

        public INumericData SolveFormula(IList<InputKeyTraceable> formula, E_SOLVE_TYPE solveType) {
            FormMainFormula(formula);
            if (m_data.IsLastSolveFailed()) { return NumDecimal.MathError; }

            bool isPostfixCreated = false;
            if (m_data.CreatePostfix(m_mainFormula)) {
                // Special solve types use the postfix as built; other types must also pass the
                // solve-type change.
                if (!m_map.IsSpecialInputKeyExecuteSpecialSolve(solveType)) {

                    if (m_data.ChangePostfixForSolveType(solveType, m_smFollowUp.EnterThisMode)) {
                        isPostfixCreated = true;
                    }

                } else {
                    isPostfixCreated = true;
                }
            }
            if (isPostfixCreated) {
                if (m_postfixSolver.SolvePostfix()) {
                    return m_postfixSolver.Result;
                }
            }
            return NumDecimal.MathError;
        }
    }
}
