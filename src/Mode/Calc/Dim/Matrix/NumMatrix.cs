/*
 * Carries a matrix as a value type that wraps a two-dimensional array of numeric elements. Through
 * INumericData it reports no usable scalar: Data and every arithmetic method give MathError, and
 * DecimalData is NaN. Code that works on matrices therefore reads ArrData. The static print
 * helpers write a text view of a window of the matrix with an optional selected cell, or a
 * placeholder preview with infinite dimensions.
 */
using System.Text;

namespace Calculator.Mode.Calc.Dim.Matrix
{
    struct NumMatrix : INumericData
    {
        #region プロパティ

        public const string SZ_NAME = "Matrix";

        /// <summary>
        /// With SZ_NAME, a 3 by 4 matrix gives "Matrix[3x4]".
        /// </summary>
        public const string MSG_FORMAT_DIM_SIMPLE_RESULT = "{0}[{1}x{2}]";

        public NumericData Data
        {get{return NumericData.MathError;}}

        public E_NUMERIC_FORM Form
        {get{return E_NUMERIC_FORM.DECIMAL;}}

        public double DecimalData
        {get{return double.NaN;}}

        public object FormData
        {get{return double.NaN;}}

        /// <summary>
        /// Real returns the matrix itself, and Imaginary is null.
        /// </summary>
        public INumericData Real
        {get{return this;}}

        public INumericData Imaginary
        {get{return null;}}

        public INumericData[,] ArrData
        {get{return m_arrData;}}
        /// <summary>
        /// Null in a default-constructed NumMatrix; only Create sets it.
        /// </summary>
        INumericData[,] m_arrData;

        #endregion

        #region メソッド::演算

        /// <summary>
        /// Arithmetic through the interface always yields MathError.
        /// </summary>
        public INumericData Add(INumericData value)
        {
            return NumDecimal.MathError;
        }

        public INumericData Divide(INumericData value)
        {
            return NumDecimal.MathError;
        }

        public INumericData Minus()
        {
            return NumDecimal.MathError;
        }

        public INumericData Multiply(INumericData value)
        {
            return NumDecimal.MathError;
        }

        public INumericData Subtract(INumericData value)
        {
            return NumDecimal.MathError;
        }

        #endregion

        #region メソッド

        /// <summary>
        /// Stores the caller's array reference without copying, so later writes to that array show
        /// through the matrix.
        /// </summary>
        public static NumMatrix Create(INumericData[,] arrData)
        {
            var result = new NumMatrix();

            result.m_arrData = arrData;
            return result;
        }

        /// <summary>
        /// Writes a header, then the visible rows and columns chosen by SSDim.GetDisplayRange
        /// around the selection. Dots mark rows or columns that are cut off at either end. selX is
        /// the row and selY the column of the selected cell.
        /// </summary>
        public static void AppendPrintNavigate(StringBuilder builder,
            int rowDispCount, int colDispCount,
            INumericData[,] arrData, int selX = -1, int selY = -1)
        {
            var rows = arrData.GetLength(0);
            var cols = arrData.GetLength(1);

            builder.AppendFormat(MSG_FORMAT_DIM_SIMPLE_RESULT, SZ_NAME, rows, cols);
            // The defaults of -1 mean no selection, so the position part of the header is left
            // out.
            if (selX >= 0 && selY >= 0)
            {
                builder.AppendFormat(" {0}, {1}", SS.ZeroBaseToOneBase(selX), SS.ZeroBaseToOneBase(selY));
            }
            builder.Append(':');
            builder.AppendLine();

            int row0, rowEx;
            SSDim.GetDisplayRange(rowDispCount, selX, arrData.GetLength(0), out row0, out rowEx);

            bool showDotRow0, showDotRowEx;
            SSDim.GetDisplayRange_ShowDot(arrData.GetLength(0), row0, rowEx, out showDotRow0, out showDotRowEx);

            int col0, colEx;
            SSDim.GetDisplayRange(colDispCount, selY, arrData.GetLength(1), out col0, out colEx);

            bool showDotCol0, showDotColEx;
            SSDim.GetDisplayRange_ShowDot(arrData.GetLength(1), col0, colEx, out showDotCol0, out showDotColEx);

            string valStr;
            string format;

            if (showDotRow0)
            {
                builder.Append("..........");
                builder.AppendLine();
            }
            for (int r = row0; r < rowEx; r++)
            {
                if (showDotCol0)
                {
                    builder.Append("...");
                }
                // Every column but the last is left-aligned and padded to width 10, and the last
                // one is unpadded.
                for (int c = col0, endCol = colEx - 1; c < colEx; c++)
                {
                    valStr = RawNumStrConverter.ToString_DisplayFloat(arrData[r, c].DecimalData);
                    if (c != endCol)
                        format = "{0,-10} ";
                    else
                        format = "{0} ";

                    // The selected cell is wrapped as "<value>" before padding, so its brackets
                    // count toward the width of 10.
                    if (r == selX && c == selY)
                        builder.AppendFormat(format, string.Format("<{0}>", valStr));
                    else
                        builder.AppendFormat(format, valStr);
                }
                if (showDotColEx)
                {
                    builder.Append("...");
                }
                builder.AppendLine();
            }
            if (showDotRowEx)
            {
                builder.Append("..........");
            }
        }

        /// <summary>
        /// Writes a sample view with "∞" for the size and the selection, dots above and below, and
        /// rowDispCount rows of colDispCount zeros, each row followed by dots. For counts 2 and 3,
        /// it writes two rows of three zeros.
        /// </summary>
        public static void AppendPrintNavigatePreview(StringBuilder builder,
            int rowDispCount, int colDispCount)
        {
            builder.AppendFormat(MSG_FORMAT_DIM_SIMPLE_RESULT, SZ_NAME, '∞', '∞');
            builder.Append(" ∞, ∞:");
            builder.AppendLine();
            builder.Append("..........");
            builder.AppendLine();

            string format;
            for (int r = 0; r < rowDispCount; r++)
            {
                for (int c = 0, endCol = colDispCount - 1; c < colDispCount; c++)
                {
                    if (c != endCol)
                        format = "{0,-10} ";
                    else
                        format = "{0} ";
                    builder.AppendFormat(format, '0');
                }
                builder.Append("...");
                builder.AppendLine();
            }
            builder.Append("..........");
        }

        #endregion
    }
}
