/*
 * Provides element-wise and structural helpers for matrices stored as two-dimensional INumericData
 * arrays: copy, zero, identity, transpose, negate, absolute value, scalar scaling, addition and
 * determinant. Clone, Trn, ScalarProduct, Add, Minus and Abs return new arrays and leave their
 * input untouched, while ZeroAll writes in place. The byte result codes are what Inv returns, and
 * the matrix operator layer turns them into a matrix, a dimension error or a math error.
 */
namespace Calculator.Mode.Calc.Dim.Matrix
{
    internal static partial class CalcMat_Math
    {
        public const byte RESULT_OK = 0;
        public const byte RESULT_DIM_ERROR = 1;
        public const byte RESULT_MATH_ERROR = 2;
        /// <summary>
        /// Produces an array of the same shape holding the same element objects, so replacing a
        /// cell in the copy leaves the source array unchanged.
        /// </summary>
        public static INumericData[,] Clone(INumericData[,] item)
        {
            var numRows = item.GetLength(0);
            var numCols = item.GetLength(1);
            var newItem = new INumericData[numRows, numCols];
            for (int i = 0; i < numRows; i++)
            {
                for (int j = 0; j < numCols; j++)
                {
                    newItem[i, j] = item[i, j];
                }
            }
            return newItem;
        }

        public static void ZeroAll(INumericData[,] item)
        {
            int numRows = item.GetLength(0);
            int numCols = item.GetLength(1);
            for (int i = 0; i < numRows; i++)
            {
                for (int j = 0; j < numCols; j++)
                {
                    item[i, j] = NumDecimal.Zero;
                }
            }
        }

        /// <summary>
        /// Multiplies the diagonal of the LU factor, negating the diagonal term wherever
        /// arrPivot[j] differs from j. Example with n = 2, arrPivot {1, 1} and diagonal 3 and 4:
        /// row 0 gives det = 1 × -3, and row 1 gives -3 × 4 = -12.
        /// </summary>
        static INumericData CalcDet(int[] arrPivot, INumericData[,] matFactor, int n)
        {
            INumericData det = NumDecimal.One;
            for (int j = 0; j < n; j++)
            {
                if (arrPivot[j] != j)
                {
                    SMathBasic.MULT_ASSIGN(ref det, SMathBasic.MINUS(matFactor[j, j]));
                }
                else
                {
                    SMathBasic.MULT_ASSIGN(ref det, matFactor[j, j]);
                }
            }
            return det;
        }

        /// <summary>
        /// When CreateLU reports failure, the DimError value is returned in place of a number, so
        /// callers have to check for it rather than assume a determinant.
        /// </summary>
        public static INumericData Det(INumericData[,] item)
        {
            if (!CreateLU(item, out int[] arrPivot, out INumericData[,] matFactor, out int n))
            {
                return DimCommon.DimError;
            }
            return CalcDet(arrPivot, matFactor, n);
        }

        /// <summary>
        /// Every cell is zeroed first because a fresh array of interface references holds nulls.
        /// With n = 3, the loop then puts ones at (0,0), (1,1) and (2,2).
        /// </summary>
        public static INumericData[,] CreateIdentity(int n)
        {
            var item = new INumericData[n, n];
            ZeroAll(item);
            for (int i = 0; i < n; i++)
            {
                item[i, i] = NumDecimal.One;
            }
            return item;
        }

        /// <summary>
        /// Swaps the shape: a 2×3 input yields a 3×2 result, with result[j, i] taken from item[i,
        /// j].
        /// </summary>
        public static INumericData[,] Trn(INumericData[,] item)
        {
            var numRows = item.GetLength(0);
            var numCols = item.GetLength(1);
            var result = new INumericData[numCols, numRows];
            for (int i = 0; i < numRows; i++)
            {
                for (int j = 0; j < numCols; j++)
                {
                    result[j, i] = item[i, j];
                }
            }
            return result;
        }

        public static INumericData[,] ScalarProduct(bool isMult, INumericData[,] item, INumericData scalar)
        {
            var numRows = item.GetLength(0);
            var numCols = item.GetLength(1);
            // isMult picks the element operation once, outside the loops. The scalar is always the
            // right operand, as in item[i, j] op scalar.
            var Operation = SMathBasic.GetMult(isMult);
            var result = new INumericData[numRows, numCols];
            for (int i = 0; i < numRows; i++)
            {
                for (int j = 0; j < numCols; j++)
                {
                    result[i, j] = Operation(item[i, j], scalar);
                }
            }
            return result;
        }

        public static bool Add(bool isAdd, INumericData[,] a, INumericData[,] b, out INumericData[,] result)
        {
            result = null;
            // Both the row and column counts must match. On a mismatch, result stays null and
            // false is returned, which the matrix operators report as DimError. The || skips the
            // column check once the row check fails, so numCols is used only when both checks
            // pass.
            if (DimCommon.IsLengthNoMatch(a.GetLength(0), b.GetLength(0), out int numRows) ||
                DimCommon.IsLengthNoMatch(a.GetLength(1), b.GetLength(1), out int numCols))
            {
                return false;
            }
            result = new INumericData[numRows, numCols];
            var Operation = SMathBasic.GetAdd(isAdd);
            for (int i = 0; i < numRows; i++)
            {
                for (int j = 0; j < numCols; j++)
                {
                    result[i, j] = Operation(a[i, j], b[i, j]);
                }
            }
            return true;
        }

        public static INumericData[,] Minus(INumericData[,] item)
        {
            var numRows = item.GetLength(0);
            var numCols = item.GetLength(1);
            var result = new INumericData[numRows, numCols];
            for (int i = 0; i < numRows; i++)
            {
                for (int j = 0; j < numCols; j++)
                {
                    result[i, j] = SMathBasic.MINUS(item[i, j]);
                }
            }
            return result;
        }

        public static INumericData[,] Abs(INumericData[,] item)
        {
            var numRows = item.GetLength(0);
            var numCols = item.GetLength(1);
            var result = new INumericData[numRows, numCols];
            for (int i = 0; i < numRows; i++)
            {
                for (int j = 0; j < numCols; j++)
                {
                    result[i, j] = SMathBasic.ABS(item[i, j]);
                }
            }
            return result;
        }
    }
}
