/*
 * Keeps the calculator's persisted state: nine storable numbers, the current mode and six display
 * settings, plus two display tables. The static constructor reads everything once from
 * STallenixPlatform.Disk, falling back to defaults, and fills both an on-disk mirror and a working
 * copy of the storable numbers; callers change the working copy, and CheckSaveToDisk writes back
 * only the entries that differ. Numbers are stored as semicolon-separated text built by
 * SaveNumericData and read back by LoadNumericData. Settings go through SetSettings, which
 * validates a raw int and derives the typed properties from it; SaveSettings and SaveMode write
 * changes to disk, and the Clear methods reset RAM, disk or both.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using static Calculator.STallenixPlatform;
using Calculator.Mode.Calc.Complx;
using System.Reflection;


namespace Calculator {
    internal static class DataLoader {
        #region member
        /// <summary>
        /// Loaded from an embedded resource in the static constructor; stays null if the resource
        /// deserializes to some other type.
        /// </summary>
        private static int[][] m_arrBlockData;
        private static int[][] m_arrDigitData;
        /// <summary>
        /// Ranges of the packed FIX_SCI_NORM setting: 0 to 9 are FIX, 10 to 19 SCI, and 20 up to
        /// RESULT_DISP_TOTAL (exclusive) NORM.
        /// </summary>
        public const int RESULT_DISP_FIX_RANGE = 10;
        public const int RESULT_DISP_SCI_RANGE = 20;
        public const int RESULT_DISP_NORM_RANGE = 22;
        public const int RESULT_DISP_TOTAL = 22;
        /// <summary>
        /// 20 is the first NORM value, so this default decodes to NORM with extra info 0.
        /// </summary>
        private const int RESULT_DISP_DEFAULT = 20;
        #endregion // member

        #region Resource
        /// <summary>
        /// Last values written to disk; compared against s_arrStorableVar to find which slots need
        /// saving.
        /// </summary>
        private static INumericData[] s_arrStorableVarOnDisk;
        /// <summary>
        /// Working copy that other code reads and changes through ArrStorableVar, since the
        /// property returns the array itself.
        /// </summary>
        private static INumericData[] s_arrStorableVar;
        public static int[][] ArrBlockData { get { return m_arrBlockData; } }
        public static int[][] ArrDigitData { get { return m_arrDigitData; } }
        #endregion // Resource

        #region mode
        private static E_MODE_TYPE m_mode;
        private static E_ANGLE_UNIT s_angleUnit;
        private static E_RESULT_DISP s_resultDisp;
        private static int s_resultDispExtraInfoInt;
        private static bool s_isDispEng;
        private static bool s_isDispComplxPolarForm;
        private static bool s_isDispMixFraction;
        private static bool s_isDispDot;
        /// <summary>
        /// The three settings arrays are parallel and indexed by (int)E_SETTINGS, so their order
        /// must match the enum.
        /// </summary>
        private static string[] s_arrSettingsKey;
        private static int[] s_arrSettingsValue;
        private static int[] s_arrSettingsDefaultValue;
        private const string KEY_MODE = "mode";
        private const E_MODE_TYPE DEFAULT_MODE = E_MODE_TYPE.COMP;
        public static E_MODE_TYPE Mode { get { return m_mode; } }
        public static E_ANGLE_UNIT AngleUnit { get { return s_angleUnit; } }
        public static E_RESULT_DISP ResultDisp { get { return s_resultDisp; } }
        public static int ResultDispExtraInfoInt { get { return s_resultDispExtraInfoInt; } }
        public static bool IsDispEng { get { return s_isDispEng; } }
        public static bool IsDispComplxPolarForm { get { return s_isDispComplxPolarForm; } }
        public static bool IsDispMixFraction { get { return s_isDispMixFraction; } }
        public static bool IsDispDot { get { return s_isDispDot; } }
        #endregion // mode

        public static INumericData[] ArrStorableVar { get { return s_arrStorableVar; } }

        #region static construct / constructor
        /// <summary>
        /// Loads in a fixed order: embedded tables, storable numbers, mode, then settings. Any
        /// missing or mismatched disk entry takes a default, so a first run on an empty disk yields
        /// nine zeros, COMP and the default settings.
        /// </summary>
        static DataLoader() {
            LoadEmbeddedData(out m_arrBlockData, "Calculator.Resources.bin.disp.data.disp_data_block.bytes");

            InitArrDigitData(out m_arrDigitData);

            // LENGTH_ARR_EXT_NUM_DIGIT - 1 gives 9 slots, stored under the keys storable_var_0 to
            // storable_var_8.
            s_arrStorableVarOnDisk = new INumericData[COMMON_CONST.LENGTH_ARR_EXT_NUM_DIGIT - 1];
            for (int i = 0; i < s_arrStorableVarOnDisk.Length; i++) {
                string value;
                if (TryLoadData(GetStorableVarKey(i), out value)) {
                    s_arrStorableVarOnDisk[i] = LoadNumericData(value);
                } else {
                    s_arrStorableVarOnDisk[i] = NumDecimal.Zero;
                }
            }

            s_arrStorableVar = new INumericData[COMMON_CONST.LENGTH_ARR_EXT_NUM_DIGIT - 1];
            SS.CopyArrayAlt(s_arrStorableVarOnDisk, s_arrStorableVar);

            int mode;
            // The stored mode is used only if it is an int that also passes the SS.IsValidIdx
            // check against 17; otherwise the mode is COMP.
            if (TryLoadData(KEY_MODE, out mode) && SS.IsValidIdx(mode, 17)) {
                m_mode = (E_MODE_TYPE)mode;
            } else {
                m_mode = DEFAULT_MODE;
            }

            // Settings
            s_arrSettingsKey = new string[6] {
                "settings_angle_unit",
                "settings_fix_sci_norm",
                "settings_disp_eng",
                "settings_disp_complx_form",
                "settings_disp_fraction",
                "settings_disp_dotcomma"
            };

            s_arrSettingsDefaultValue = new int[6] {
                1,
                (int)RESULT_DISP_DEFAULT,
                2,
                1,
                1,
                1
            };

            // Must be allocated before the loop below, because each accepted SetSettings call
            // records its raw value here.
            s_arrSettingsValue = new int[6];
            for (int i = 0; i < s_arrSettingsKey.Length; i++) {
                // A missing value, or a stored value that SetSettings rejects, takes the listed
                // default.
                if (!TryLoadData(s_arrSettingsKey[i], out mode) || !SetSettings((E_SETTINGS)i, mode)) {
                    SetSettings((E_SETTINGS)i, s_arrSettingsDefaultValue[i]);
                }
            }

        }
        #endregion // static construct / constructor

        #region clear

        #region helper
        /// <summary>
        /// Keys are "storable_var_" followed by the slot number; for example, slot 3 uses
        /// storable_var_3.
        /// </summary>
        private static string GetStorableVarKey(int i) {
            return String.Format("storable_var_{0}", i);
        }
        #endregion // helper

        #region clear all
        public static void ClearMem() {
            ClearMemOnRam();
            ClearMemOnDisk();
        }

        public static void ClearMode() {
            ClearModeOnRam();
            ClearModeOnDisk();
        }
        #endregion // clear all

        #region clear partial
        /// <summary>
        /// Unlike calling ClearMem and ClearMode, this wipes every key on the platform disk through
        /// Disk.ClearAll, not only the keys this class owns.
        /// </summary>
        public static void ClearAll() {
            ClearMemOnRam();
            ClearModeOnRam();
            STallenixPlatform.Disk.ClearAll();
        }

        /// <summary>
        /// Sets mode to COMP, which equals DEFAULT_MODE, and reapplies each default through
        /// SetSettings so the typed properties are recomputed; the disk is untouched.
        /// </summary>
        private static void ClearModeOnRam() {
            m_mode = E_MODE_TYPE.COMP;
            for (int i = 0; i < s_arrSettingsValue.Length; i++) {
                SetSettings((E_SETTINGS)i, s_arrSettingsDefaultValue[i]);
            }
        }

        /// <summary>
        /// Only removes keys; the in-memory values stay until ClearModeOnRam runs.
        /// </summary>
        private static void ClearModeOnDisk() {
            Disk.ClearData(KEY_MODE);
            for (int i = 0; i < s_arrSettingsValue.Length; i++) {
                Disk.ClearData(s_arrSettingsKey[i]);
            }
        }

        /// <summary>
        /// Zeroes the disk mirror first, then hands it to SS.CopyArrayAlt together with the working
        /// copy, the same pairing the static constructor uses.
        /// </summary>
        private static void ClearMemOnRam() {
            for (int i = 0; i < s_arrStorableVarOnDisk.Length; i++) {
                s_arrStorableVarOnDisk[i] = NumDecimal.Zero;
            }
            SS.CopyArrayAlt(s_arrStorableVarOnDisk, s_arrStorableVar);
        }

        private static void ClearMemOnDisk() {
            for (int i = 0; i < s_arrStorableVarOnDisk.Length; i++) {
                Disk.ClearData(GetStorableVarKey(i));
            }
        }
        #endregion // clear partial

        #endregion // clear

        #region Load / Save data

        #region helper
        /// <summary>
        /// Returns true only when the key exists and the stored object is a T; a key holding
        /// another type counts as missing and yields default(T).
        /// </summary>
        private static bool TryLoadData<T>(string key, out T data) {
            if (Disk.IsDataExist(key)) {
                T dataTemp;
                object dataLoad = Disk.GetData(key);
                if (dataLoad is T) {
                    dataTemp = (T)dataLoad;
                    data = dataTemp;
                    return true;
                }
            }
            data = default(T);
            return false;
        }

        /// <summary>
        /// Writes five semicolon-separated fields: the numeric form as an int, the decimal value as
        /// G17 round-trip text, the fraction numerator, the denominator, and IsFraction as True or
        /// False. LoadNumericDataSub reads them back in this same order.
        /// </summary>
        private static void SaveNumericDataSub(StringBuilder builder, INumericData value) {
            builder.Append((int)value.Form);
            builder.Append(';');

            NumericData val_data = value.Data;
            builder.Append(RawNumStrConverter.ToStringRoundTrip(val_data.DecimalObj));
            builder.Append(';');

            builder.Append(val_data.FractionObj.Numerator);
            builder.Append(';');
            builder.Append(val_data.FractionObj.Denominator);
            builder.Append(';');
            builder.Append(val_data.IsFraction);
        }

        /// <summary>
        /// A value that SMathBasicComplex.IsReallyComplex accepts is written as its real part, a
        /// semicolon, then its imaginary part, giving ten fields; any other value gives five.
        /// </summary>
        private static string SaveNumericData(INumericData value) {
            StringBuilder builderValue = new StringBuilder();

            if (SMathBasicComplex.IsReallyComplex(value)) {
                SaveNumericDataSub(builderValue, value.Real);
                builderValue.Append(';');
                SaveNumericDataSub(builderValue, value.Imaginary);
            } else {
                SaveNumericDataSub(builderValue, value);
            }
            return builderValue.ToString();
        }

        /// <summary>
        /// Advances i by pre-increment before each read, so starting from -1 it consumes indices 0
        /// to 4 and leaves i at 4, letting a following call read 5 to 9. A field that fails to
        /// parse keeps the TryParse default of 0 or false, and an unknown form number returns zero
        /// instead of throwing.
        /// </summary>
        private static INumericData LoadNumericDataSub(string[] arr, ref int i) {
            int formInt;
            double valueDecimal;
            long valueFractionNumerator, valueFractionDenominator;
            bool valueIsFraction;
            Int32.TryParse(arr[++i], out formInt);
            Double.TryParse(arr[++i], out valueDecimal);
            Int64.TryParse(arr[++i], out valueFractionNumerator);
            Int64.TryParse(arr[++i], out valueFractionDenominator);
            Boolean.TryParse(arr[++i], out valueIsFraction);

            Fraction fractionValue = Fraction.ConstCreate(valueFractionNumerator, valueFractionDenominator);
            NumericData numericDataValue = NumericData.CreateRaw(valueDecimal, fractionValue, valueIsFraction);
            E_NUMERIC_FORM form = (E_NUMERIC_FORM)formInt;
            switch (form) {
                case E_NUMERIC_FORM.DECIMAL:
                    return (NumDecimal)numericDataValue;
                case E_NUMERIC_FORM.FRACTION:
                    return (NumFraction)numericDataValue;
                case E_NUMERIC_FORM.DEGREE:
                    return (NumDegree)numericDataValue;
                default:
                    return NumDecimal.Zero;
            }
        }

        private static INumericData LoadNumericData(string value) {
            // Five fields form one real value; ten fields are two back-to-back records from
            // SaveNumericData and are joined into a complex value; any other count gives zero. The
            // constant compared against equals 10.
            string[] arr = value.Split(PASTABLE_CHAR_HELP.ArrSeparatorSemicol);
            int i = -1;
            if (arr.Length == 5) {
                return LoadNumericDataSub(arr, ref i);
            } else if (arr.Length == COMMON_CONST.DISP_RESULT_DIGIT_COUNT) {
                INumericData realPart = LoadNumericDataSub(arr, ref i);
                INumericData imaginaryPart = LoadNumericDataSub(arr, ref i);
                return SMathBasicComplex.CheckCreateComplex(realPart, imaginaryPart);
            } else {
                return NumDecimal.Zero;
            }
        }
        #endregion // helper

        #region public
        /// <summary>
        /// Compares each working value with its disk mirror through IsEqual, stores and writes only
        /// the slots that differ, and calls Disk.SaveNow once at the end if at least one slot was
        /// written; when nothing has changed, the disk is not touched.
        /// </summary>
        public static void CheckSaveToDisk() {
            bool isSaveToDisk = false;
            for (int i = 0; i < s_arrStorableVarOnDisk.Length; i++) {
                if (false == IsEqual(s_arrStorableVarOnDisk[i], s_arrStorableVar[i])) {
                    s_arrStorableVarOnDisk[i] = s_arrStorableVar[i];
                    Disk.SetData(GetStorableVarKey(i), SaveNumericData(s_arrStorableVarOnDisk[i]));
                    isSaveToDisk = true;
                }
            }
            if (isSaveToDisk) {
                Disk.SaveNow();
            }
        }

        /// <summary>
        /// Writes the mode as an int, and only when it differs from the current one; no
        /// Disk.SaveNow call is made here.
        /// </summary>
        public static void SaveMode(E_MODE_TYPE mode) {
            if (m_mode != mode) {
                m_mode = mode;
                Disk.SetData(KEY_MODE, (int)m_mode);
            }

        }

        /// <summary>
        /// Validates a raw int for one setting, updates the typed field and the stored raw value,
        /// then returns true; a rejected value leaves both untouched and returns false. For
        /// FIX_SCI_NORM, once the SS.IsValidIdx check against 22 passes, 13 decodes to SCI with
        /// extra info 3 and 21 to NORM with extra info 1. The four flag settings accept only 1 or
        /// 2.
        /// </summary>
        private static bool SetSettings(E_SETTINGS item, int value) {
            switch (item) {
                case E_SETTINGS.ANGLE_UNIT:
                    int temp;
                    // The raw value goes through SS.OneBaseToZeroBaseAlt, and that converted value
                    // becomes the angle unit, while the raw value is what gets recorded for
                    // saving.
                    if (IsSettingEnumValid(3, value, out temp)) {
                        s_angleUnit = (E_ANGLE_UNIT)temp;
                        s_arrSettingsValue[(int)item] = value;
                        return true;
                    }
                    break;
                case E_SETTINGS.FIX_SCI_NORM:
                    if (SS.IsValidIdx(value, RESULT_DISP_TOTAL)) {
                        if (value < RESULT_DISP_FIX_RANGE) {
                            s_resultDisp = E_RESULT_DISP.FIX;
                            s_resultDispExtraInfoInt = value;
                        } else if (value < RESULT_DISP_SCI_RANGE) {
                            s_resultDisp = E_RESULT_DISP.SCI;
                            s_resultDispExtraInfoInt = value - RESULT_DISP_FIX_RANGE;
                        } else {
                            // value < RESULT_DISP_TOTAL
                            s_resultDisp = E_RESULT_DISP.NORM;
                            s_resultDispExtraInfoInt = value - RESULT_DISP_SCI_RANGE;
                        }
                        s_arrSettingsValue[(int)item] = value;
                        return true;
                    }
                    break;
                case E_SETTINGS.DISP_ENG:
                    if (IsSettingsBoolValid(value)) {
                        s_isDispEng = value == 1;
                        s_arrSettingsValue[(int)item] = value;
                        return true;
                    }
                    break;
                case E_SETTINGS.DISP_COMPLX_FORM:
                    if (IsSettingsBoolValid(value)) {
                        // Unlike the other flags, polar form is on for 2, not 1.
                        s_isDispComplxPolarForm = value == 2;
                        s_arrSettingsValue[(int)item] = value;
                        return true;
                    }
                    break;
                case E_SETTINGS.DISP_FRACTION:
                    if (IsSettingsBoolValid(value)) {
                        s_isDispMixFraction = value == 1;
                        s_arrSettingsValue[(int)item] = value;
                        return true;
                    }
                    break;
                case E_SETTINGS.DISP_DOTCOMMA:
                    if (IsSettingsBoolValid(value)) {
                        s_isDispDot = value == 1;
                        s_arrSettingsValue[(int)item] = value;
                        return true;
                    }
                    break;
            }
            return false;

        }

        private static bool IsSettingEnumValid(int total, int value, out int intConv) {
            intConv = SS.OneBaseToZeroBaseAlt(value);
            return SS.IsValidIdx(intConv, total);
        }

        private static bool IsSettingsBoolValid(int value) {
            return value == 1 || value == 2;
        }

        /// <summary>
        /// Skips unchanged values, so saving the current setting again costs no disk write; an
        /// invalid value is rejected by SetSettings and nothing is saved.
        /// </summary>
        public static void SaveSettings(E_SETTINGS item, int value) {
            if (s_arrSettingsValue[(int)item] != value && SetSettings(item, value)) {
                Disk.SetData(s_arrSettingsKey[(int)item], s_arrSettingsValue[(int)item]);
                Disk.SaveNow();
            }
        }
        #endregion // public

        #region lowest level
        /// <summary>
        /// Field-by-field comparison used only to decide whether to rewrite a slot: it checks the
        /// form, the decimal value with ==, then the fraction numerator, the denominator and the
        /// IsFraction flag, returning false at the first mismatch.
        /// </summary>
        private static bool IsEqual(INumericData a, INumericData b) {
            if (a.Form != b.Form) {
                return false;
            }

            NumericData an = a.Data;
            NumericData bn = b.Data;
            if (an.DecimalObj != bn.DecimalObj) {
                return false;
            }

            if (an.FractionObj.Numerator != bn.FractionObj.Numerator) {
                return false;
            }

            if (an.FractionObj.Denominator != bn.FractionObj.Denominator) {
                return false;
            }

            if (an.IsFraction != bn.IsFraction) {
                return false;
            }
            return true;
        }
        #endregion // lowest level

        #endregion // Load / Save data

        #region embedded data
        /// <summary>
        /// Deserializes the named manifest resource with BinaryFormatter and returns true only when
        /// the result is a T; otherwise saveData stays default(T).
        /// </summary>
        private static bool LoadEmbeddedData<T>(out T saveData, string resourceName) {
            saveData = default(T);
            bool isLoaded = false;
            object dataLoad;
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName)) {
                BinaryFormatter formatter = new BinaryFormatter();
                dataLoad = formatter.Deserialize(stream);
            }
            if (dataLoad is T) {
                saveData = (T)dataLoad;
                isLoaded = true;
            }
            return isLoaded;
        }
        #endregion // embedded data

        #region disk init

        /// <summary>
        /// Builds a fixed 24-entry jagged table indexed 0x0 to 0x17; each entry lists values from 0
        /// to 6, and entry 0xA lists none.
        /// </summary>
        private static void InitArrDigitData(out int[][] arr) {
            arr = new int[24][];
            arr[0x0] = new int[] { 1, 2, 3, 4, 5, 6 };
            arr[0x1] = new int[] { 3, 4 };
            arr[0x2] = new int[] { 2, 3, 0, 6, 5 };
            arr[0x3] = new int[] { 0, 2, 3, 4, 5 };
            arr[0x4] = new int[] { 0, 1, 3, 4 };
            arr[0x5] = new int[] { 0, 1, 2, 4, 5 };
            arr[0x6] = new int[] { 0, 1, 2, 4, 5, 6 };
            arr[0x7] = new int[] { 1, 2, 3, 4 };
            arr[0x8] = new int[] { 0, 1, 2, 3, 4, 5, 6 };
            arr[0x9] = new int[] { 0, 1, 2, 3, 4, 5 };
            arr[0xA] = new int[] { };
            arr[0xB] = new int[] { 0 };
            arr[0xC] = new int[] { 4, 5 };
            arr[0xD] = new int[] { 0, 1, 2, 3 };
            arr[0xE] = new int[] { 5 };
            arr[0xF] = new int[] { 0, 1, 2, 3, 4, 6 };
            arr[0x10] = new int[] { 0, 1, 4, 5, 6 };
            arr[0x11] = new int[] { 1, 2, 5, 6 };
            arr[0x12] = new int[] { 0, 3, 4, 5, 6 };
            arr[0x13] = new int[] { 0, 1, 2, 5, 6 };
            arr[0x14] = new int[] { 0, 1, 2, 6 };
            arr[0x15] = new int[] { 0, 1, 3, 4, 6 };
            arr[0x16] = new int[] { 0, 4, 5, 6 };
            arr[0x17] = new int[] { 1, 2, 6 };
        }
        #endregion // disk init
    } // static class DataLoader
} // namespace Calculator
