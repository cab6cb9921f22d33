/*
 * Pairs an InputKey with an int position given to Create; as structs, both are copied by value
 * when passed around.
 */
namespace Calculator {
    internal struct InputKeyTraceable {
        private InputKey m_inputKey;
        private int m_pos;

        public InputKey InputKey { get { return m_inputKey; } }
        public int Pos { get { return m_pos; } }

        public static InputKeyTraceable Create(InputKey inputKey, int pos) {
            InputKeyTraceable instance = new InputKeyTraceable();
            instance.m_inputKey = inputKey;
            instance.m_pos = pos;
            return instance;
        }
    } // struct InputKeyTraceable
} // namespace Calculator
