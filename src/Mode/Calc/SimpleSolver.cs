/*
 * Adds or subtracts two numeric values by running the mode's own add or subtract key function, so
 * results follow that mode's arithmetic.
 */
namespace Calculator.Mode.Calc {
    internal class SimpleSolver {
        private KeySharedMap m_map;
        private IModeKeyData m_modeKeyData;

        private InputKey m_iAdd;
        private InputKey m_iSub;
        /// <summary>
        /// A shared argument buffer reused by every Add and Sub call; each call overwrites both
        /// slots before ExeFunct runs.
        /// </summary>
        private INumericData[] m_arrEval = new INumericData[2];

        public SimpleSolver(CalcBase_Solver item) {
            m_map = item.KeyMap;
            m_modeKeyData = item.KeyData;

            m_iAdd = m_map.I(E_KEY_SHARED_SIMPLE.ADD);
            m_iSub = m_map.I(E_KEY_SHARED_SIMPLE.SUBTRACT);
        }

        /// <summary>
        /// Lets a caller pick the operation once and then apply it as a delegate.
        /// </summary>
        public System.Func<INumericData, INumericData, INumericData> GetAdd(bool isAdd) {
            return isAdd ? Add : (System.Func<INumericData, INumericData, INumericData>)Sub;
        }

        public INumericData Add(INumericData left, INumericData right) {
            m_arrEval[0] = left; m_arrEval[1] = right;
            return m_modeKeyData.ExeFunct(m_iAdd, m_arrEval);
        }
        public INumericData Sub(INumericData left, INumericData right) {
            m_arrEval[0] = left; m_arrEval[1] = right;
            return m_modeKeyData.ExeFunct(m_iSub, m_arrEval);
        }
    }
}
