/*
 * Collects the comma-separated arguments of one argument-taking function key and hands the
 * function's result back to the formula that contains it. Keys go into the current argument
 * through AppendToCrtArg, and AppendArg closes that argument and records a position for it.
 * SetFuncResult writes a result key into the upper formula at the function key's position. As a
 * struct holding list references, its copies share the same lists, and an instance has usable
 * lists only when made through Create.
 */
namespace Calculator.Mode.Calc
{
    using InputKeyList = System.Collections.Generic.List<InputKeyTraceable>;

    internal struct FuncWithArgFormula
    {
        private InputKeyTraceable m_function;
        private System.Collections.Generic.List<System.Collections.Generic.IList<InputKeyTraceable>> m_arrArgs; //args of this function are separated with ","
        private System.Collections.Generic.List<int> m_arrArgErrorPos;
        private InputKeyList m_crtArgFormula; //the current arg formula
        private InputKeyList m_upperFormula; //the upper formula that calls this instance. When this instance is closed by right parenthese, result will be added to upperFormula.
        private int m_parentheseLevel;

        #region Properties

        public InputKeyTraceable Function
        {
            get { return m_function; }
        }

        public int ParentTheseLevel
        {
            get { return m_parentheseLevel; }
        }

        public InputKeyList CrtArgFormula
        {
            get { return m_crtArgFormula; }
        }

        public System.Collections.Generic.IList<System.Collections.Generic.IList<InputKeyTraceable>> ArrArgs
        {
            get { return m_arrArgs; }
        }

        public System.Collections.Generic.IList<int> ArrArgErrorPos
        {
            get { return m_arrArgErrorPos; }
        }

        #endregion Properties

        #region Instance constructor

        public static FuncWithArgFormula Create(InputKeyTraceable value, int parentheseLevel, InputKeyList upperFormula)
        {
            var result = new FuncWithArgFormula();
            result.m_function = value;
            result.m_parentheseLevel = parentheseLevel;
            result.m_upperFormula = upperFormula;
            result.m_arrArgs = new System.Collections.Generic.List<System.Collections.Generic.IList<InputKeyTraceable>>();
            result.m_arrArgErrorPos = new System.Collections.Generic.List<int>();
            result.m_crtArgFormula = new InputKeyList();
            return result;
        }

        #endregion Instance constructor

        #region Valid instance operations

        public void AppendToCrtArg(InputKeyTraceable value)
        {
            m_crtArgFormula.Add(value);
        }

        /// <summary>
        /// ToArray takes a snapshot, so clearing the current argument afterwards does not empty the
        /// stored one. The pos goes into ArrArgErrorPos at the same index as its argument.
        /// </summary>
        public void AppendArg(int pos)
        {
            m_arrArgs.Add(m_crtArgFormula.ToArray());
            m_arrArgErrorPos.Add(pos);
            m_crtArgFormula.Clear();
        }

        /// <summary>
        /// The result key takes the function key's Pos, so any error raised on it points at the
        /// function in the input.
        /// </summary>
        public void SetFuncResult(InputKey value)
        {
            m_upperFormula.Add(InputKeyTraceable.Create(value, m_function.Pos));
        }

        #endregion Valid instance operations
    }
}
