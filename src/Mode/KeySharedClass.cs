/*
 * Per-key data tables for a mode. KeyDataBase holds syntax, associativity, order, a replace rule
 * and an optional solver for functions with arguments. KeyDataSimple adds one display and a
 * function of the operands; KeyDataExtend adds display variants chosen by an extra index.
 * ModeKeyData keeps one array of each, indexed by casting an enum or InputKey.Key to int, and uses
 * InputKey.IsExt to pick the array for every lookup. Its second constructor builds a mode's tables
 * from the shared IKeyShared.Data through a KeySharedMap, either sharing the entry objects or
 * copying their fields.
 */
using System;
using Calculator.Mode.Calc;

namespace Calculator.Mode
{
    internal abstract class KeyDataBase
    {
        /// <summary>
        /// Fields are assigned one by one, so the copy holds the same delegate instances as src.
        /// </summary>
        protected void BaseDeepCopy(KeyDataBase src)
        {
            m_syntax = src.m_syntax;
            m_assoc = src.m_assoc;
            m_order = src.m_order;

            m_replaceType = src.m_replaceType;
            m_funcReplace = src.m_funcReplace;
            m_funcSolveFuncWithArg = src.m_funcSolveFuncWithArg;
        }
        #region data
        private E_KEY_SYNTAX m_syntax;
        private E_KEY_ASSOC m_assoc;
        private E_KEY_ORDER m_order;

        private E_KEY_REPLACE_TYPE m_replaceType;
        private Func<KeySharedMap, object, InputKey> m_funcReplace;
        private Func<FuncWithArgHelper, FuncWithArgFormula, bool> m_funcSolveFuncWithArg;
        #endregion

        #region Property
        public E_KEY_SYNTAX Syntax { get => m_syntax; set => m_syntax = value; }
        public E_KEY_ASSOC Assoc { get => m_assoc; set => m_assoc = value; }
        public E_KEY_ORDER Order { get => m_order; set => m_order = value; }

        public E_KEY_REPLACE_TYPE ReplaceType => m_replaceType;
        public Func<KeySharedMap, object, InputKey> FuncReplace => m_funcReplace;
        public Func<FuncWithArgHelper, FuncWithArgFormula, bool> FuncSolveFuncWithArg => m_funcSolveFuncWithArg;
        #endregion

        #region Method
        public void SetReplaceType(E_KEY_REPLACE_TYPE type, Func<KeySharedMap, object, InputKey> funcReplace)
        {
            m_replaceType = type;
            m_funcReplace = funcReplace;
        }
        public void SetSolveFuncWithArg(Func<FuncWithArgHelper, FuncWithArgFormula, bool> func)
        {
            m_funcSolveFuncWithArg = func;
        }
        #endregion
    }
    internal class KeyDataSimple : KeyDataBase
    {
        /// <summary>
        /// Display is assigned by reference: after the copy, both objects point to one
        /// E_BLOCK_ITEM[] array.
        /// </summary>
        public void DeepCopy(KeyDataSimple src)
        {
            BaseDeepCopy(src);
            m_display = src.m_display;
            m_funct = src.m_funct;
        }
        #region Data
        private E_BLOCK_ITEM[] m_display;
        private Func<INumericData[], INumericData> m_funct;
        #endregion

        #region Property
        public E_BLOCK_ITEM[] Display { get => m_display; set => m_display = value; }
        public Func<INumericData[], INumericData> Funct { get => m_funct; set => m_funct = value; }
        #endregion
    }
    internal class KeyDataExtend : KeyDataBase
    {
        /// <summary>
        /// The limit is copied as a field rather than through the Display setter, so it matches src
        /// even when src's Display is null.
        /// </summary>
        public void DeepCopy(KeyDataExtend src)
        {
            BaseDeepCopy(src);
            m_display = src.m_display;
            m_funct = src.m_funct;
            m_limitExtraInfo = src.m_limitExtraInfo;
        }
        #region Data
        private E_BLOCK_ITEM[][] m_display;
        private Func<object, INumericData[], INumericData> m_funct;
        private int? m_limitExtraInfo;
        #endregion

        #region Property
        public E_BLOCK_ITEM[][] Display
        {
            get => m_display;
            // A non-null array sets the limit to its length; three display variants give a limit
            // of 3, which TryParse checks extra indexes against. Assigning null leaves the
            // previous limit in place.
            set
            {
                m_display = value;
                if (m_display != null)
                {
                    m_limitExtraInfo = m_display.Length;
                }
            }
        }
        public Func<object, INumericData[], INumericData> Funct { get => m_funct; set => m_funct = value; }
        public int? LimitExtraInfo => m_limitExtraInfo;
        #endregion
    }

    /* ModeKeyData: 
     * KeyDataSimple[], KeyDataExtend[]: shares PTR
     *   -> if 1 modes copies Null PTR, no dupe, since sharing IKeyShared.NOT_AVAILABLE_DISP
     */
    internal class ModeKeyData : IModeKeyData
    {
        // store _dispSimple in array, faster than dictionary due to less delegate (for loop E_BLOCK_ITEM[])
        private KeyDataSimple[] m_arrSimple;
        private KeyDataExtend[] m_arrExtend;
        private Type m_typeSimple;
        private Type m_typeExtend;
        // for shared key (shared grid)
        private Action<FormingNumData> m_functFormNumber;
        private Func<INumericData, bool> m_functIsReallyMathError;

        public ModeKeyData(int totalSimple, int totalExtend, Type typeSimple, Type typeExtend,
            Action<FormingNumData> functFormNumber, Func<INumericData, bool> functIsReallyMathError)
        {
            m_typeSimple = typeSimple;
            m_typeExtend = typeExtend;

            m_arrSimple = new KeyDataSimple[totalSimple];
            m_arrExtend = new KeyDataExtend[totalExtend];
            SS.InitArray1D(m_arrSimple);
            SS.InitArray1D(m_arrExtend);

            // shared
            m_functFormNumber = functFormNumber;
            m_functIsReallyMathError = functIsReallyMathError;
        }
        public ModeKeyData(int totalSimple, int totalExtend,
            Type typeSimple, Type typeExtend, KeySharedMap map, bool isShallowCopy)
        {
            m_typeSimple = typeSimple;
            m_typeExtend = typeExtend;

            m_arrSimple = new KeyDataSimple[totalSimple];
            m_arrExtend = new KeyDataExtend[totalExtend];

            // Map keys are slot indexes in the shared table and map values are slot indexes here;
            // a pair (Key 5, Value 2) fills local slot 2 from shared slot 5.
            ModeKeyData other = IKeyShared.Data;
            if (isShallowCopy)
            {
                // need copy PTR (cant be null)
                // shallow: copy object , even null val
                foreach (var pair in map.DictSimple)
                {
                    // In shallow mode each mapped slot is the very object of the shared table, so
                    // a change made through either table to such a slot shows in both.
                    m_arrSimple[(int)pair.Value] = other.m_arrSimple[(int)pair.Key];
                }
                foreach (var pair in map.DictExtend)
                {
                    m_arrExtend[(int)pair.Value] = other.m_arrExtend[(int)pair.Key];
                }

                // init For shallow copy (share PTR)
                SS.InitArray1DIfNull(m_arrSimple);
                SS.InitArray1DIfNull(m_arrExtend);
            }
            else
            {
                SS.InitArray1D(m_arrSimple);
                SS.InitArray1D(m_arrExtend);

                foreach (var pair in map.DictSimple)
                {
                    // In deep mode each mapped slot gets its own object with copied fields, though
                    // display arrays stay shared, as DeepCopy assigns them by reference.
                    m_arrSimple[(int)pair.Value].DeepCopy(other.m_arrSimple[(int)pair.Key]);
                }
                foreach (var pair in map.DictExtend)
                {
                    m_arrExtend[(int)pair.Value].DeepCopy(other.m_arrExtend[(int)pair.Key]);
                }
            }

            // shared
            m_functFormNumber = other.m_functFormNumber;
            m_functIsReallyMathError = other.m_functIsReallyMathError;
        }
        public void SetFunctFormNumber(Action<FormingNumData> value)
        {
            m_functFormNumber = value;
        }
        public void SetFunctIsReallyMathError(Func<INumericData, bool> value)
        {
            m_functIsReallyMathError = value;
        }

        #region Set Data
        /// <summary>
        /// dest is an enum value cast to int; src's fields are copied into the object already in
        /// that slot.
        /// </summary>
        public void DeepCopy(KeyDataSimple src, object dest)
        {
            m_arrSimple[(int)dest].DeepCopy(src);
        }
        public void DeepCopy(KeyDataExtend src, object dest)
        {
            m_arrExtend[(int)dest].DeepCopy(src);
        }

        #region Simple
        public void SetDispSimple(object idx, params E_BLOCK_ITEM[] arrContent)
        {
            m_arrSimple[(int)idx].Display = arrContent;
        }
        // PERF on MS. Frequent call. convert to enum for perf
        public KeyDataSimple SimpleS(E_KEY_SHARED_SIMPLE idx)
        {
            return m_arrSimple[(int)idx];
        }
        public KeyDataExtend ExtendS(E_KEY_SHARED_EXTEND idx)
        {
            return m_arrExtend[(int)idx];
        }
        // others
        public KeyDataSimple Simple(object idx)
        {
            return m_arrSimple[(int)idx];
        }
        public KeyDataExtend Extend(object idx)
        {
            return m_arrExtend[(int)idx];
        }
        #endregion
        #region Method
        /// <summary>
        /// Same dispatch as the other lookups: IsExt selects the extend array, otherwise the simple
        /// array, both indexed by Key.
        /// </summary>
        public E_KEY_SYNTAX GetSyntax(InputKey inputKey)
        {
            if (inputKey.IsExt) // standard keys
                return m_arrExtend[(int)inputKey.Key].Syntax;
            else
                return m_arrSimple[(int)inputKey.Key].Syntax;
        }
        public E_KEY_ASSOC GetAssoc(InputKey inputKey)
        {
            if (inputKey.IsExt) // standard keys
                return m_arrExtend[(int)inputKey.Key].Assoc;
            else
                return m_arrSimple[(int)inputKey.Key].Assoc;
        }
        #endregion

        #endregion

        #region Functional
        // funct
        public INumericData ExeFunct(InputKey inputKey, INumericData[] arr)
        {
            // Extend functions also receive ExtraInfo, which selects the variant; simple functions
            // get only the operands.
            if (inputKey.IsExt)
                return m_arrExtend[(int)inputKey.Key].Funct(inputKey.ExtraInfo, arr);
            else
                return m_arrSimple[(int)inputKey.Key].Funct(arr);
        }

        public void FormNumber(FormingNumData data)
        {
            // Requires a delegate from the first constructor, the shared table or
            // SetFunctFormNumber; invoking a null delegate throws NullReferenceException.
            m_functFormNumber(data);
        }
        public bool IsReallyMathError(INumericData value)
        {
            return m_functIsReallyMathError(value);
        }

        public E_KEY_REPLACE_TYPE GetReplaceType(InputKey inputKey)
        {
            KeyDataBase temp;
            if (inputKey.IsExt) // standard keys
                temp = m_arrExtend[(int)inputKey.Key];
            else
                temp = m_arrSimple[(int)inputKey.Key];

            return temp.ReplaceType;
        }
        public InputKey ReplaceKey(KeySharedMap map, InputKey inputKey)
        {
            KeyDataBase temp;
            if (inputKey.IsExt) // standard keys
                temp = m_arrExtend[(int)inputKey.Key];
            else
                temp = m_arrSimple[(int)inputKey.Key];

            // FuncReplace is invoked without a null check, so the key needs a replace function set
            // through SetReplaceType.
            return temp.FuncReplace(map, inputKey.ExtraInfo);
        }

        public bool SolveFuncWithArg(FuncWithArgHelper helper, FuncWithArgFormula data)
        {
            InputKey inputKey = data.Function.InputKey;
            KeyDataBase temp;
            if (inputKey.IsExt) // standard keys
                temp = m_arrExtend[(int)inputKey.Key];
            else
                temp = m_arrSimple[(int)inputKey.Key];

            // The && short-circuits, so a key without a solver yields false without any call.
            return (temp.FuncSolveFuncWithArg != null) && temp.FuncSolveFuncWithArg(helper, data);
        }
        #endregion

        #region Othwer
        public E_BLOCK_ITEM[] TranslateToDisplay(InputKey inputKey)
        {
            if (inputKey.IsExt) // std keys
            {
                var paramExtend = m_arrExtend[(int)inputKey.Key];
                var arrDisplay = paramExtend.Display;
                // An extend key without display variants shows the shared NOT_AVAILABLE_DISP;
                // otherwise ExtraInfo picks the row. A simple key returns its Display as stored,
                // null included.
                if (arrDisplay == null)
                    return IKeyShared.NOT_AVAILABLE_DISP;

                // else
                return arrDisplay[(int)inputKey.ExtraInfo];
            }
            return m_arrSimple[(int)inputKey.Key].Display;
        }

        public E_KEY_ORDER GetOrder(InputKey inputKey)
        {
            if (inputKey.IsExt) // std keys
                return m_arrExtend[(int)inputKey.Key].Order;

            return m_arrSimple[(int)inputKey.Key].Order;
        }
        #endregion

        #region readable string
        public bool TryParse(string value, out InputKey result)
        {
            // result stays default on every path that returns false.
            result = default(InputKey);
            // value.e.BlockInput::Cos
            if (!string.IsNullOrWhiteSpace(value))
            {
                var arr = value.Split(PASTABLE_CHAR_HELP.ArrSeparatorDot);
                if (arr.Length >= 2)// enum for sure
                {
                    string keyType = arr[0];
                    string keyName = arr[1];
                    // The type marker must be one character: 'e' or 's'. Any other value falls
                    // through to false.
                    if (keyType.Length == 1)
                    {
                        object enumValue;
                        switch (keyType[0])
                        {
                            case 'e':
                                int extraIdx;
                                // Extend needs exactly three parts, a name valid in m_typeExtend
                                // and an integer third part. The index is then checked against
                                // LimitExtraInfo, so a key that never had a display is rejected.
                                if( arr.Length == 3 // extend
                                    && SS.TryParseEnum(m_typeExtend, keyName, out enumValue)
                                    && int.TryParse(arr[2], out extraIdx))
                                {
                                    int? limit = m_arrExtend[(int)enumValue].LimitExtraInfo;
                                    if (limit.HasValue && SS.IsValidIdx(extraIdx, limit.Value))
                                    {
                                        result = InputKey.IGeneral(enumValue, extraIdx);
                                        return true;
                                    }
                                }
                                break;
                            case 's':// simple
                                // Simple keys accept two or more parts and ignore any beyond the
                                // name; a third part in simple input is dropped, and ExtraInfo
                                // stays null.
                                if (SS.TryParseEnum(m_typeSimple, keyName, out enumValue))
                                {
                                    result = InputKey.IGeneral(enumValue, null);
                                    return true;
                                }
                                break;
                        }
                    }
                }
            }

            return false;
        }


        #endregion
    }
}
