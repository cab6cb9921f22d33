/*
 * Tags extra key data with an E_INPUTKEY_NUMBER_TYPE; Create stores both unchanged, and a default
 * instance holds the enum's zero value and null.
 */
namespace Calculator {
    internal struct NumberKeyExtraInfo {
        private E_INPUTKEY_NUMBER_TYPE m_type;
        private object m_extraInfo;

        public E_INPUTKEY_NUMBER_TYPE Type { get { return m_type; } }
        public object ExtraInfo { get { return m_extraInfo; } }

        public static NumberKeyExtraInfo Create(E_INPUTKEY_NUMBER_TYPE type, object extraInfo) {
            NumberKeyExtraInfo instance = new NumberKeyExtraInfo();
            instance.m_type = type;
            instance.m_extraInfo = extraInfo;
            return instance;
        }
    } // struct NumberKeyExtraInfo
} // namespace Calculator
