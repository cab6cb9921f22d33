/*
 * Shared helpers for array previews and general numeric and array work. SSDim holds the
 * preview-zoom context menu texts and applies a chosen menu index to row and column counts passed
 * by reference. It also computes which slice of a list to show around a selected item, and whether
 * dots mark hidden items at either end. Its other job is converting INumericData arrays to '/'-
 * and ';'-separated text and back. SS holds exact-integer tests, array copy and fill routines,
 * index base conversions and bounds checks.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Xamarin.Forms;
using CalcContextMenu;

namespace Calculator
{
    //============================================================================//
    //============================================================================//
    //============================================================================//

    static class SSDim  // [ context menu ]
    {
        #region Field
        //-------------------------------------------------------//
        public const string PREVIEW_ZOOM = "Preview Zoom";  // Context Menu
        public const string DIMENSION_LIMITER = "Dimension Limiter";
        public const string DOT_ROW = "..........";
        public const string DOT_COL = "...";

        // Predefined
        static string[] m_arrPreview2DZoomText = new string[]
            {
                // ---- 2D view
                "Row Zoom In",
                "Row Zoom Out",
                "Column Zoom In",
                "Column Zoom Out",
                "Reset"
            };

        // Predefined
        static string[] m_arrPreview1DZoomText = new string[]
            {
                // ---- 1D view
                "Zoom In",
                "Zoom Out",
                "Reset"
            };

        /// <summary>
        /// Both getters return the shared static array itself, so writing into it changes the menu
        /// for every later reader; the index constants below follow its order.
        /// </summary>
        public static string[] ArrPreview2DZoomText
        {
            get { return SSDim.m_arrPreview2DZoomText; }
        }

        public static string[] ArrPreview1DZoomText
        {
            get { return SSDim.m_arrPreview1DZoomText; }
        }

        //-------------------------------------------------------//
        #endregion // Field

        #region Static
        //-------------------------------------------------------//
        const int IDX_CTX_MENU_1D_COL_ZOOM_IN = 0;
        const int IDX_CTX_MENU_1D_COL_ZOOM_OUT = 1;
        const int IDX_CTX_MENU_1D_ZOOM_RESET = 2;

        //------
        // Context Menu by sequence [0 1 2 3 4]
        const int IDX_CTX_MENU_2D_ROW_ZOOM_IN = 0;
        const int IDX_CTX_MENU_2D_ROW_ZOOM_OUT = 1;
        const int IDX_CTX_MENU_2D_COL_ZOOM_IN = 2;
        const int IDX_CTX_MENU_2D_COL_ZOOM_OUT = 3;
        const int IDX_CTX_MENU_2D_ZOOM_RESET = 4;

        //------
        public static void Execute1DPreviewZoom(
            int idx, 
            ref int m_previewColCount,
            int defaultPreviewColCount)
        {
            // Zoom In lowers the column count, never below 0, so fewer columns show. Zoom Out
            // raises it with no upper bound, and Reset restores the default. Any other idx changes
            // nothing.
            switch (idx)
            {
                // Col
                case IDX_CTX_MENU_1D_COL_ZOOM_IN:
                    if (m_previewColCount > 0)
                    {
                        m_previewColCount--;
                    }
                    break;

                case IDX_CTX_MENU_1D_COL_ZOOM_OUT:
                    m_previewColCount++;
                    break;

                // Both
                case IDX_CTX_MENU_1D_ZOOM_RESET:
                    m_previewColCount = defaultPreviewColCount;
                    break;
            }
        }
        
        public static void Execute2DPreviewZoom(
            int idx, 
            ref int previewRowCount, 
            ref int previewColCount,
            int defaultPreviewRowCount,
            int defaultPreviewColCount)
        {
            // Same rules as the 1D version, applied to rows or columns, with Reset restoring both
            // defaults.
            switch (idx)
            {
                // Row
                case IDX_CTX_MENU_2D_ROW_ZOOM_IN:
                    if (previewRowCount > 0)
                    {
                        previewRowCount--;
                    }
                    break;

                case IDX_CTX_MENU_2D_ROW_ZOOM_OUT:
                    previewRowCount++;
                    break;

                // Col
                case IDX_CTX_MENU_2D_COL_ZOOM_IN:
                    if (previewColCount > 0)
                    {
                        previewColCount--;
                    }
                    break;

                case IDX_CTX_MENU_2D_COL_ZOOM_OUT:
                    previewColCount++;
                    break;

                // Both
                case IDX_CTX_MENU_2D_ZOOM_RESET:
                    previewRowCount = defaultPreviewRowCount;
                    previewColCount = defaultPreviewColCount;
                    break;
            }
        }
        //-------------------------------------------------------//
        #endregion // Static

        #region Impl Normal
        //-------------------------------------------------------//
        //  9 | 9 
        //  i     i + 9
        public static void GetDisplayRange(
            int reportCount, int idxData, int totalDataCount,
            out int idxFirst, out int idxCount)
        {
            // Simple Init View
            //  9 | 0
            if (idxData < 0)
            {
                // A negative idxData means no selection, so the view starts at the top. Here and
                // below, idxCount is an exclusive end index, not a length.
                idxFirst = 0;
                idxCount = System.Math.Min(
                    reportCount, totalDataCount);
                return;
            }

            //  4 | 9  --> Check First
            // 78 | 9  --> Check Last
            int quotient = reportCount / 2;

            // Centres the window by starting reportCount/2 items before idxData, clamped at 0:
            // with reportCount 9 and idxData 10, idxFirst is 6 and the end is 15 when enough items
            // exist.
            idxFirst = System.Math.Max(0, idxData - quotient);
            idxCount = System.Math.Min(
                idxFirst + reportCount, totalDataCount);

            // If Scroll to End
            // We reach the bottom idxCount = totalDataCount
            if (idxCount == totalDataCount &&
                idxFirst != 0)
            {
                // A window that hits the end may hold fewer than reportCount items, so idxFirst
                // steps back one per missing slot, stopping at 0. With 9, 20 and idxData 18,
                // idxFirst 14 shows 6 items, so it moves back 3 to 11 and items 11 to 19 fill the
                // view.
                int defBlankCount = idxCount - idxFirst;
                for (int i = defBlankCount; i < reportCount; ++i)
                {
                    if (idxFirst == 0)
                    {
                        break;
                    }
                    idxFirst--;
                }
            }
        }

        public static void GetDisplayRange_ShowDot(
            int totalDataCount, int idxFirst, int idxCount,
            out bool isDotAtFirst, out bool isDotAtLast)
        {
            // Relies on idxCount being the end index from GetDisplayRange.
            isDotAtFirst = !(idxFirst == 0);     // Not Begin
            isDotAtLast = !(idxCount == totalDataCount);      // Not End
        }
        //-------------------------------------------------------//

        public static bool AppendArray1D(INumericData[] arrData,
            System.Text.StringBuilder builder)
        {
            // Values are written as round-trip text joined by '/', with none after the last, so
            // [5, 6, 7] appends 5/6/7.
            const char SEPARATOR_SLASH = '/';

            // Append --> Separator : '/'
            for (int i = 0; i < arrData.Length; ++i)
            {
                builder.Append(RawNumStrConverter.ToStringRoundTrip(arrData[i].DecimalData));
                if (i != arrData.Length - 1)
                {
                    builder.Append(SEPARATOR_SLASH);
                }
            }

            // The test covers the whole builder, so text it already held counts as success; an
            // empty array with an empty builder gives Nothing! and false.
            if (builder.Length > 0)
            {
                return true;
            }
            builder.Append("Nothing!");
            return false;
        }

        
        public static bool AppendArray2D(INumericData[,] arrData,
            System.Text.StringBuilder builder)
        {
            const char SEPARATOR_SLASH = '/';
            const char SEPARATOR_SEMICOLON = ';';

            int row = arrData.GetLength(0);
            int col = arrData.GetLength(1);


            // Cells are joined by '/', and each row ends with ';' and a line break, so [[1, 2],
            // [3, 4]] appends "1/2;" and "3/4;" on separate lines.
            int colLastIdx = col - 1;
            // Append --> Separator : '/'  and  ';'
            for (int r = 0; r < row; ++r)
            {
                for (int c = 0; c < col; ++c)
                {
                    builder.Append(
                        RawNumStrConverter.ToStringRoundTrip(arrData[r, c].DecimalData));
                    if (c != colLastIdx)   // ; no need '\n'
                    {
                        builder.Append(SEPARATOR_SLASH);
                    }
                }
                builder.Append(SEPARATOR_SEMICOLON);
                builder.AppendLine();
            }

            if (builder.Length > 0)
            {
                return true;
            }
            builder.Append("Nothing!");
            return false;
        }

        // D1D 5/6/7
        public static bool PasteArray1D(string text, out List<double> lstData)
        {
            // Blank segments are skipped, so 5//7 gives [5, 7]. double.TryParse reads with the
            // current culture.
            string[] segments = text.Split(PASTABLE_CHAR_HELP.ArrSeparatorSlash);

            lstData = new List<double>();

            double temp;
            for (int i = 0; i < segments.Length; i++)
            {
                if (!string.IsNullOrWhiteSpace(segments[i]))
                {
                    if (double.TryParse(segments[i], out temp))
                    {
                        lstData.Add(temp);
                    }
                    else
                    {
                        // The first bad segment stops parsing with an error naming it; lstData
                        // keeps the values read before it. All-blank text returns true with an
                        // empty list.
                        CtxHelper.SetExtraErrorMsg(COMMON_CONST.FormatFailedData(segments[i]));
                        return false;
                    }
                }
            }
            return true;
        }

        // D2D 2/3/4/5;
        // D2D 6/7/8/9;
        // D2D A/B/C/D;
        // Every row must have the same column count.
        public static bool PasteArray2D(string text, out INumericData[,] arrData)
        {
            arrData = null;
            List<double[]> lstDataIn2D = new List<double[]>();
            int? colCount = null;

            string[] semicolSegments = text.Split(PASTABLE_CHAR_HELP.ArrSeparatorSemicol);

            string[] segments;
            string semicolSegment;
            List<double> tempList = new List<double>();
            double temp;
            for (int i = 0; i < semicolSegments.Length; i++)
            {
                // Trimming drops the line break that follows each ';', and empty rows, such as the
                // one after a trailing ';', are skipped.
                semicolSegment = semicolSegments[i].Trim();
                if (!string.IsNullOrEmpty(semicolSegment))
                {
                    // tempList is reused for every row and copied by ToArray before being stored,
                    // so clearing it leaves earlier rows intact.
                    tempList.Clear();
                    segments = semicolSegment.Split(PASTABLE_CHAR_HELP.ArrSeparatorSlash);

                    for (int j = 0; j < segments.Length; j++)
                    {
                        if (!string.IsNullOrWhiteSpace(segments[j]))
                        {
                            if (double.TryParse(segments[j], out temp))
                            {
                                tempList.Add(temp);
                            }
                            else
                            {
                                CtxHelper.SetExtraErrorMsg(COMMON_CONST.FormatFailedData(segments[j]));
                                return false;
                            }
                        }
                    }

                    // if Data = Effective
                    if (tempList.Count != 0)
                    {
                        // if First time => Use FirstLength. Otherwise Dim Error!
                        if (!colCount.HasValue)
                        {
                            colCount = tempList.Count;
                        }
                        // Each row must match the first row's count: 1/2;3; fails with a Dim Error
                        // quoting the row "3".
                        if (tempList.Count != colCount.Value)
                        {
                            CtxHelper.SetExtraErrorMsg(
                                $"Dim Error: {COMMON_CONST.FormatFailedData(semicolSegment)}");
                            return false;
                        }
                        lstDataIn2D.Add(tempList.ToArray());
                    } // tempList.Count != 0
                }
            }

            // Text with no numbers at all, such as ;;, ends here with arrData still null.
            if (lstDataIn2D.Count == 0)
            {
                CtxHelper.SetExtraErrorMsg("Nothing!");
                return false;
            }

            // The rectangular array is built only after every row has parsed, so arrData stays
            // null on any failure.
            arrData = new INumericData[lstDataIn2D.Count, colCount.Value];
            for (int r = 0; r < lstDataIn2D.Count; ++r)
            {
                for (int c = 0; c < colCount.Value; ++c)
                {
                    arrData[r, c] = (INumericData)NumDecimal.Create(lstDataIn2D[r][c]);
                }
            }

            return true;
        }
        //-------------------------------------------------------//
        #endregion // Impl Normal
    }

    static class SS
    {
        #region Literal
        //========================================================//
        #region Consts and Fields
        //--------------------------------------------------------//
        public const int ROW = 0;
        public const int COL = 1;

        //-------------------------------------------------------//
        #endregion
        
        #region Static Funcs
        //========================================================//
        //--------------------------------------------------------//
        //============= Enum ================//
        public static bool TryParseEnum(Type type, string strEnum, 
            out object objEnum)
        {
            if (Enum.IsDefined(type, strEnum))
            {
                objEnum = Enum.Parse(type, strEnum);
                return true;
            }
            objEnum = null;
            return false;
        }

        //============= Wrapper ================//
        public static void SetDispItem(E_BLOCK_ITEM[][] arrExt, object idx, 
            params E_BLOCK_ITEM[] arrContent)
        {
            // idx must unbox to int, as a boxed int or int-based enum does, otherwise the cast
            // throws; the slot keeps the params array itself.
            arrExt[(int)idx] = arrContent;
        }

        // Cool Math Code (No pow)
        // Check 4.4/2 =  2.2000000000000002   (8.8) | 2.2000000000000006   (2.2)
        public static bool IsInteger(double value)
        {
            // double.Epsilon is the smallest positive double, so this is an exact test: 4.0 passes
            // and 2.2000000000000002 fails. NaN and infinities give NaN for % 1 and return false.
            return (System.Math.Abs(value % 1) < double.Epsilon);   // true | false
        }

        public static bool ToInteger(double value, out double result)
        {
            // Math.Round rounds halves to even, and a value within 1e-10 of the result counts as
            // integral. So 2.99999999999 gives true with 3, while 2.5 gives false with 2.
            result = System.Math.Round(value);
            return (System.Math.Abs(value - result) < 0.0000000001);
        }

        public static bool IsPreciseForInt64(double value)
        {
            // Fifteen nines stay below 2^53, where doubles hold every integer exactly, so the
            // Int64 casts that follow this check are exact.
            return System.Math.Abs(value) <= 999999999999999.0;
        }

        // Check 36000000000.000000 / 3600 => isInteger: true
        public static bool IsConvertableToInt64(double value)
        {
            return IsInteger(value) && IsPreciseForInt64(value);
        }

        public static double Add(double left, double right)
        {
            return left + right;
        }

        public static double Subtract(double left, double right)
        {
            return left - right;
        }

        public static double Multiply(double left, double right)
        {
            return left * right;
        }

        public static double Divide(double left, double right)
        {
            return left / right;
        }

        public static bool IsEqual(double left, double right)
        {
            // Only a difference of exactly 0 is below double.Epsilon, so 0.1 + 0.2 and 0.3 compare
            // unequal.
            return System.Math.Abs(left - right) < double.Epsilon;
        }

        //========================================//
        // ========================= //
        public static void ResetArray(Array array)
        {
            Array.Clear(array, 0, array.Length);
        }

        public static void CopyArray(Array source, Array dest, int count)
        {
            // Buffer.BlockCopy counts bytes, not elements, and takes only arrays of primitive
            // types: copying 3 ints needs count 12.
            Buffer.BlockCopy(source, 0,
                dest, 0, count);
        }

        public static void CopyArrayAlt(Array source, Array dest)
        {
            Array.Copy(source, dest, source.Length);
        }

        // Custom combination
        public static void CopyArrayAlt(Array source1, Array source2, Array dest)
        {
            // [0] -- [5] ==> [s1.Length] --- [s1.Length + s2.Length - 1]
            Array.Copy(source1, dest, source1.Length);
            // source2 lands directly after source1, so with 2 and 3 elements it fills dest[2..4];
            // dest needs at least their total length.
            Array.Copy(source2, 0, dest, source1.Length, source2.Length);
        }

        //========================= //
        public static void InitArray1D<T>(IList<T> outArray) where T : new()
        {
            for (int i = 0; i < outArray.Count; ++i)
            {
                // Every slot is replaced by a fresh instance; for value types that is the default
                // value.
                outArray[i] = new T();
            }
        }

        public static void InitArray1DIfNull<T>(IList<T> outArray) where T : new()
        {
            for (int i = 0; i < outArray.Count; ++i)
            {
                // For value types this check is never true, so only reference-type slots are
                // filled.
                if (outArray[i] == null)
                {
                    outArray[i] = new T();
                }
            }
        }

        // --------------------- //
        public static void InitArray1DWithValue<T>(int count, T value,
            out T[] outArray)
        {
            outArray = new T[count];
            for (int i = 0; i < count; ++i)
            {
                // For a reference type, all slots share the one object.
                outArray[i] = value;
            }
        }

        public static void AssignArray1DWithValue<T>(IList<T> arr, T value)
        {
            for (int i = 0; i < arr.Count; ++i)
            {
                arr[i] = value;
            }
        }

        public static void AssignArray2DWithValue<T>(T[,] arr, T value)
        {
            int r = 0, c;
            int rowCount = arr.GetLength(0);
            int colCount = arr.GetLength(1);
            for (; r < rowCount; ++r)
            {
                for (c = 0; c < colCount; ++c)
                {
                    arr[r, c] = value;
                }
            }
        }
        //========================= //

        public static void OneBaseToZeroBase(ref int value)
        {
            value = value - 1;
        }

        public static int OneBaseToZeroBaseAlt(int value)
        {
            // The assignment changes only the local copy; callers get the result only from the
            // return value, as with ZeroBaseToOneBase.
            return value = value - 1;
        }

        public static int ZeroBaseToOneBase(int value)
        {
            return value = value + 1;
        }

        #endregion // Static Funcs

        #region Extended APIs
        //========================================================//
        //-------------------------------------------------------//
        public static void Swap<T>(ref T a, ref T b)
        {
            T t = a;
            a = b;
            b = t;
        }

        public static bool IsValidIdx(int idx, int length)
        {
            return (0 <= idx && idx < length);
        }

        public static INumericData GetVar(INumericData[] arr, int idx)
        {
            // A negative or too-large index returns NumDecimal.Zero instead of throwing.
            if (IsValidIdx(idx, arr.Length))
            {
                return arr[idx];
            }
            return NumDecimal.Zero;
        }

        //-------------------------------------------------------//
        #endregion // Extended APis
        #endregion // Literal
    }

    // ============================================================== //
    // ============================================================== //
}
