/*
 * Carries one input key as an untyped key plus optional extra data; IGeneral sets IsExt to true
 * exactly when the extra data is non-null.
 */
namespace Calculator {
    internal struct InputKey {
        private object m_key;
        private bool m_isExt;
        private object m_extraInfo;

        public bool IsExt { get { return m_isExt; } }
        public object Key { get { return m_key; } }
        public object ExtraInfo { get { return m_extraInfo; } }

        public static InputKey IGeneral(object key, object extraInfo) {
            InputKey inputKey = new InputKey();
            inputKey.m_key = key;
            inputKey.m_extraInfo = extraInfo;
            inputKey.m_isExt = extraInfo != null;
            return inputKey;
        }
    } // struct InputKey
} // namespace Calculator
