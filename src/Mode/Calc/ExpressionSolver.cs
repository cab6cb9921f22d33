/*
 * Evaluates one stored expression many times for different values of a single storable variable.
 * SetExpression records which variable is the free one and builds the postfix list once through
 * SolverData_Expression. During that translation, keys for that variable become a number key whose
 * value is looked up at solve time. Solve then stores the variable's value in the shared
 * communicator and runs PostfixSolver over the same data, so SetExpression must succeed before
 * Solve gives a meaningful result.
 */
namespace Calculator.Mode.Calc
{
    internal class ExpressionSolver
    {
        private SolverData_Expression m_data;
        private PostfixSolver m_postfixSolver;

        public SolverData Data
        {
            get { return m_data; }
        }

        /// <summary>
        /// The postfix solver is created after the data because its constructor reads Map and
        /// ModeKeyData from the data's communicator. It keeps a reference to this same data, so
        /// later postfix rebuilds are seen.
        /// </summary>
        public ExpressionSolver(ICalcSolver item)
        {
            m_data = new SolverData_Expression(item);

            m_postfixSolver = new PostfixSolver(m_data);
        }

        /// <summary>
        /// The variable is set before CreatePostfix because translation calls IsNumVar for each
        /// key; setting it afterwards would leave the variable keys untranslated. Returns false on
        /// a syntax or number error, which is recorded in Data.SolveResult.
        /// </summary>
        public bool SetExpression(System.Collections.Generic.IList<InputKeyTraceable> value, E_STORABLE_VAR expressionVar)
        {
            m_data.CommunicatorExpression.Var = expressionVar;
            return m_data.CreatePostfix(value);
        }
        
        /// <summary>
        /// The value is stored first so that every VAR_EXPRESSION number key read by the postfix
        /// pass gets it. On failure the detailed error stays in Data.SolveResult and only
        /// NumDecimal.MathError is returned.
        /// </summary>
        public INumericData Solve(INumericData value)
        {
            m_data.CommunicatorExpression.SetNumVarValue(value);
            if (m_postfixSolver.SolvePostfix())
            {
                return m_postfixSolver.Result;
            }
            else
            {
                return NumDecimal.MathError;
            }
        }

        private class SolverCommunicator_Expression : SolverCommunicator
        {
            private E_STORABLE_VAR m_var;
            private INumericData m_varValue;

            public E_STORABLE_VAR Var
            {
                get { return m_var; }
                set { m_var = value; }
            }

            public SolverCommunicator_Expression(ICalcSolver item) : base(item)
            {
            }

            public override bool IsNumVar(InputKey item)
            {
                // Matches only a storable-variable key whose ExtraInfo equals the variable chosen
                // by SetExpression; other stored variables keep their normal meaning.
                return Map.IsInputKeyMatch(item, E_KEY_SHARED_EXTEND.STORABLE_VAR) && (E_STORABLE_VAR)item.ExtraInfo == m_var;
            }

            protected override INumericData NumVarValue
            {
                get { return m_varValue; }
            }

            public void SetNumVarValue(INumericData value)
            {
                m_varValue = value;
            }
        }

        private class SolverData_Expression : SolverData
        {
            private SolverCommunicator_Expression m_communicatorExpression;

            public SolverCommunicator_Expression CommunicatorExpression
            {
                get { return m_communicatorExpression; }
            }

            public SolverData_Expression(ICalcSolver item) : base(item)
            {
            }

            /// <summary>
            /// Called from the SolverData base constructor, before this class's constructor body
            /// runs. The field has no initializer, so the assignment made here is kept.
            /// </summary>
            protected override SolverCommunicator InitCommnicator(ICalcSolver item)
            {
                m_communicatorExpression = new SolverCommunicator_Expression(item);
                return m_communicatorExpression;
            }
        }
    }
}
