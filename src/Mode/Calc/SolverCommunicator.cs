/*
 * Gives the solver its key map, mode key data and number lookups, all taken from the owning calc
 * solver. GetInputKeyNumber resolves a number key by its type: a constant carried in the key, a
 * variable held by the data manager, or the expression variable supplied by NumVarValue. The two
 * virtual members let a derived communicator declare which key is the free variable and supply its
 * value; in this class no key is one and its value is zero.
 */
namespace Calculator.Mode.Calc
{
    internal class SolverCommunicator : ISolverCommunicator
    {
        private CalcBase_DataManager m_dataManager;
        private KeySharedMap m_map;
        private IModeKeyData m_modeKeyData;

        #region propertires

        public KeySharedMap Map
        {
            get { return m_map; }
        }

        public IModeKeyData ModeKeyData
        {
            get { return m_modeKeyData; }
        }

        #endregion propertires

        public SolverCommunicator(ICalcSolver item)
        {
            //init the important data
            m_dataManager = item.Mode.DataManager_;
            m_map = item.KeyMap;
            m_modeKeyData = item.KeyData;
        }

        public int IdxCursorEndPos
        {
            get { return m_dataManager.IdxCursorEndPos; }
        }

        public virtual bool IsNumVar(InputKey item)
        {
            return false;
        }

        protected virtual INumericData NumVarValue
        {
            get { return NumDecimal.Zero; }
        }

        /// <summary>
        /// Any number type not listed resolves to zero rather than failing.
        /// </summary>
        public INumericData GetInputKeyNumber(NumberKeyExtraInfo data)
        {
            switch (data.Type)
            {
                case E_INPUTKEY_NUMBER_TYPE.CONST:
                    {
                        return (INumericData)data.ExtraInfo;
                    }
                case E_INPUTKEY_NUMBER_TYPE.DATA_MANAGER:
                    {
                        return m_dataManager.GetNumVar((NumberTypeDataManagerExtraInfo)data.ExtraInfo);
                    }
                case E_INPUTKEY_NUMBER_TYPE.VAR_EXPRESSION:
                    {
                        return NumVarValue;
                    }
                default:
                    {
                        return NumDecimal.Zero;
                    }
            }
        }
    }
}
