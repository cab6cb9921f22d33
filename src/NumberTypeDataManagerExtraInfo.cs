/*
 * Bundles an int number id with untyped extra data; Create stores both as given, and a default
 * instance has id 0, which equals COMMON_CONST.ID_NUM_ANS.
 */
namespace Calculator {
    internal struct NumberTypeDataManagerExtraInfo {
        private int m_idNum;
        private object m_extraInfo;

        public int IdNum { get { return m_idNum; } }
        public object ExtraInfo { get { return m_extraInfo; } }

        public static NumberTypeDataManagerExtraInfo Create(int idNum, object extraInfo) {
            NumberTypeDataManagerExtraInfo instance = new NumberTypeDataManagerExtraInfo();
            instance.m_idNum = idNum;
            instance.m_extraInfo = extraInfo;
            return instance;
        }
    } // struct NumberTypeDataManagerExtraInfo
} // namespace Calculator
