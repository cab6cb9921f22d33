using System;
using System.Collections.Generic;

namespace Calculator
{


    /// <summary>
    /// Every lookup uses the dictionary indexer, so an enum value absent from the supplied table
    /// throws KeyNotFoundException instead of yielding a default.
    /// </summary>
    internal class KeySharedMap
    {
        private Dictionary<E_KEY_SHARED_SIMPLE, object> m_dictSimple;

        public Dictionary<E_KEY_SHARED_SIMPLE, object> DictSimple => m_dictSimple;

        private Dictionary<E_KEY_SHARED_EXTEND, object> m_dictExtend;

        public Dictionary<E_KEY_SHARED_EXTEND, object> DictExtend => m_dictExtend;

        /// <summary>
        /// Stores the given dictionaries themselves, not copies. Later changes made through
        /// DictSimple, DictExtend or the caller's own reference alter what every method here looks
        /// up.
        /// </summary>
        public KeySharedMap(Dictionary<E_KEY_SHARED_SIMPLE, object> dictSimple, Dictionary<E_KEY_SHARED_EXTEND, object> dictExtend)
        {
            m_dictSimple = dictSimple;
            m_dictExtend = dictExtend;
        }

        /// <summary>
        /// The digit travels as the extra information beside the DIGIT key object.
        /// </summary>
        public InputKey Digit(int digit)
        {
            return InputKey.IGeneral(m_dictExtend[E_KEY_SHARED_EXTEND.DIGIT], digit);
        }

        public InputKey Digit(E_BTN_HARD btn)
        {
            return Digit(COMMON_CONST.GetDigitBtn(btn));
        }

        /// <summary>
        /// A CONST number carries its value inside NumberKeyExtraInfo. NumberVar shares the same
        /// NUMBER key object but lets the caller choose the type and payload.
        /// </summary>
        public InputKey NumberConst(INumericData value)
        {
            return InputKey.IGeneral(m_dictExtend[E_KEY_SHARED_EXTEND.NUMBER], NumberKeyExtraInfo.Create(E_INPUTKEY_NUMBER_TYPE.CONST, value));
        }

        public InputKey NumberVar(E_INPUTKEY_NUMBER_TYPE type, object extraInfo)
        {
            return InputKey.IGeneral(m_dictExtend[E_KEY_SHARED_EXTEND.NUMBER], NumberKeyExtraInfo.Create(type, extraInfo));
        }

        public InputKey DegreeMix(DegreeMixExtraInfo extraInfo)
        {
            return InputKey.IGeneral(m_dictExtend[E_KEY_SHARED_EXTEND.DEGREE_MIX], extraInfo);
        }

        public InputKey StorableVar(E_STORABLE_VAR storableVar)
        {
            return InputKey.IGeneral(m_dictExtend[E_KEY_SHARED_EXTEND.STORABLE_VAR], storableVar);
        }

        public InputKey StoreToStorableVar(E_STORABLE_VAR storableVar)
        {
            return InputKey.IGeneral(m_dictExtend[E_KEY_SHARED_EXTEND.STORE_STORABLE_VAR], storableVar);
        }

        public InputKey ConvPrefx(E_CONV_PREFX idx)
        {
            return InputKey.IGeneral(m_dictExtend[E_KEY_SHARED_EXTEND.CONV_PREFIX], idx);
        }

        /// <summary>
        /// Simple keys carry no extra information, hence the null.
        /// </summary>
        public InputKey I(E_KEY_SHARED_SIMPLE key)
        {
            return InputKey.IGeneral(m_dictSimple[key], null);
        }

        public bool IsInputKeyMatch(InputKey inputKey, E_KEY_SHARED_EXTEND key)
        {
            // IsExt is tested first, so an extended key never matches a simple entry even if both
            // tables hold equal objects. After that, the table entry's own Equals decides.
            return inputKey.IsExt && m_dictExtend[key].Equals(inputKey.Key);
        }

        public bool IsInputKeyMatch(InputKey inputKey, E_KEY_SHARED_SIMPLE key)
        {
            return (!inputKey.IsExt) && m_dictSimple[key].Equals(inputKey.Key);    // オブジェクトが null か否かを確認するために静的な Equals は使用できない。
        }

        /* NOTE: 特殊  calc data 入力 */
        public Mode.Calc.E_SOLVE_TYPE TranslateSpecialInput(InputKey inputKey)
        {
            // Checks run in this order and the first match wins. A key that matches none of them
            // yields NONE.
            if (IsInputKeyMatch(inputKey, E_KEY_SHARED_EXTEND.STORE_STORABLE_VAR))
            {
                return Mode.Calc.E_SOLVE_TYPE.STORE_VAR;
            }

            if (IsInputKeyMatch(inputKey, E_KEY_SHARED_SIMPLE.MEMORY_ADDITION))
            {
                return Mode.Calc.E_SOLVE_TYPE.MEMORY_ADDITION;
            }

            if (IsInputKeyMatch(inputKey, E_KEY_SHARED_SIMPLE.MEMORY_SUBTRACTION))
            {
                return Mode.Calc.E_SOLVE_TYPE.MEMORY_SUBTRACTION;
            }

            if (IsInputKeyMatch(inputKey, E_KEY_SHARED_SIMPLE.PERCENT))
            {
                return Mode.Calc.E_SOLVE_TYPE.PERCENT;
            }

            if (IsInputKeyMatch(inputKey, E_KEY_SHARED_SIMPLE.PERCENT_ADDITION))
            {
                return Mode.Calc.E_SOLVE_TYPE.PERCENT_ADDITION;
            }

            if (IsInputKeyMatch(inputKey, E_KEY_SHARED_SIMPLE.PERCENT_SUBTRACTION))
            {
                return Mode.Calc.E_SOLVE_TYPE.PERCENT_SUBTRACTION;
            }

            return Mode.Calc.E_SOLVE_TYPE.NONE;
        }

        /// <summary>
        /// Only STORE_VAR and the two memory types give true. The percent types and NONE give
        /// false, so a PERCENT key sent through TranslateSpecialInput and then here returns false.
        /// </summary>
        public bool IsSpecialInputKeyExecuteSpecialSolve(Mode.Calc.E_SOLVE_TYPE solveType)
        {
            switch (solveType)
            {
                case Mode.Calc.E_SOLVE_TYPE.STORE_VAR:
                case Mode.Calc.E_SOLVE_TYPE.MEMORY_ADDITION:
                case Mode.Calc.E_SOLVE_TYPE.MEMORY_SUBTRACTION:
                    return true;
                default:
                    return false;
            }
        }
    }
}
