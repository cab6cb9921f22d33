namespace Calculator.Mode.Calc.Dim.Matrix
{
    internal static partial class CalcMat_Math
    {
        /// <summary>
        /// LU factorization with partial pivoting: matFactor holds U on and above the diagonal
        /// and the multipliers of L below it; arrPivot[j] is the row swapped with row j at step
        /// j. False only for a non-square matrix; a singular one leaves a zero on the diagonal.
        /// </summary>
        static bool CreateLU(INumericData[,] item, out int[] arrPivot, out INumericData[,] matFactor, out int n)
        {
            n = item.GetLength(0);
            arrPivot = null;
            matFactor = null;
            if (n != item.GetLength(1))
            {
                return false;
            }

            matFactor = Clone(item);
            arrPivot = new int[n];
            for (int j = 0; j < n; j++)
            {
                int p = j;
                for (int i = j + 1; i < n; i++)
                {
                    if (System.Math.Abs(matFactor[i, j].DecimalData) > System.Math.Abs(matFactor[p, j].DecimalData))
                    {
                        p = i;
                    }
                }
                arrPivot[j] = p;
                if (p != j)
                {
                    for (int k = 0; k < n; k++)
                    {
                        var swap = matFactor[j, k];
                        matFactor[j, k] = matFactor[p, k];
                        matFactor[p, k] = swap;
                    }
                }
                if (SS.IsEqual(matFactor[j, j].DecimalData, 0))
                {
                    continue;
                }
                for (int i = j + 1; i < n; i++)
                {
                    matFactor[i, j] = SMathBasic.DIV(matFactor[i, j], matFactor[j, j]);
                    for (int k = j + 1; k < n; k++)
                    {
                        matFactor[i, k] = SMathBasic.SUBTRACT(matFactor[i, k], SMathBasic.MULT(matFactor[i, j], matFactor[j, k]));
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Matrix product; false when the columns of a don't match the rows of b.
        /// </summary>
        public static bool Mult(INumericData[,] a, INumericData[,] b, out INumericData[,] result)
        {
            result = null;
            int numRows = a.GetLength(0);
            int numInner = a.GetLength(1);
            int numCols = b.GetLength(1);
            if (numInner != b.GetLength(0))
            {
                return false;
            }
            result = new INumericData[numRows, numCols];
            for (int i = 0; i < numRows; i++)
            {
                for (int j = 0; j < numCols; j++)
                {
                    INumericData sum = NumDecimal.Zero;
                    for (int k = 0; k < numInner; k++)
                    {
                        SMathBasic.ADD_ASSIGN(ref sum, SMathBasic.MULT(a[i, k], b[k, j]));
                    }
                    result[i, j] = sum;
                }
            }
            return true;
        }

        /// <summary>
        /// Inverse through the LU factorization: RESULT_DIM_ERROR for a non-square matrix,
        /// RESULT_MATH_ERROR for a singular one.
        /// </summary>
        public static byte Inv(INumericData[,] item, out INumericData[,] result)
        {
            result = null;
            if (!CreateLU(item, out int[] arrPivot, out INumericData[,] matFactor, out int n))
            {
                return RESULT_DIM_ERROR;
            }
            for (int j = 0; j < n; j++)
            {
                if (SS.IsEqual(matFactor[j, j].DecimalData, 0))
                {
                    return RESULT_MATH_ERROR;
                }
            }

            result = CreateIdentity(n);
            // The row swaps of the factorization are applied to the identity in the same order.
            for (int j = 0; j < n; j++)
            {
                if (arrPivot[j] != j)
                {
                    for (int k = 0; k < n; k++)
                    {
                        var swap = result[j, k];
                        result[j, k] = result[arrPivot[j], k];
                        result[arrPivot[j], k] = swap;
                    }
                }
            }
            for (int c = 0; c < n; c++)
            {
                // Forward substitution with the unit lower triangle, then back substitution with U.
                for (int i = 1; i < n; i++)
                {
                    for (int k = 0; k < i; k++)
                    {
                        result[i, c] = SMathBasic.SUBTRACT(result[i, c], SMathBasic.MULT(matFactor[i, k], result[k, c]));
                    }
                }
                for (int i = n - 1; i >= 0; i--)
                {
                    for (int k = i + 1; k < n; k++)
                    {
                        result[i, c] = SMathBasic.SUBTRACT(result[i, c], SMathBasic.MULT(matFactor[i, k], result[k, c]));
                    }
                    result[i, c] = SMathBasic.DIV(result[i, c], matFactor[i, i]);
                }
            }
            return RESULT_OK;
        }
    }
}
