/*
 * Operator entry points for the matrix mode: each takes an operand array and handles the cases
 * where one or both operands are NumMatrix values through CalcMat_Math. Otherwise it falls back to
 * the scalar versions in CalcBase_MathSimple, with index LEFT as the first operand and RIGHT as
 * the second. Matrix errors come back as values, not exceptions: a failed shape check gives
 * DimCommon.DimError, and an operation with no matrix meaning gives NumDecimal.MathError. Z_DET
 * and Z_TRN have no scalar fallback.
 */
namespace Calculator.Mode.Calc.Dim.Matrix
{
    internal static class CalcMatrix_MathSimple
    {
        const int LEFT = 0;
        const int RIGHT = 1;
        public static INumericData X_INVERSE(INumericData[] arr)
        {
            if (arr[LEFT] is NumMatrix m)
            {
                // Inv's result code selects the return value: RESULT_OK wraps the inverse,
                // RESULT_DIM_ERROR gives DimError, and any other code, including
                // RESULT_MATH_ERROR, gives MathError.
                switch (CalcMat_Math.Inv(m.ArrData, out var a))
                {
                    case CalcMat_Math.RESULT_OK: return NumMatrix.Create(a);
                    case CalcMat_Math.RESULT_DIM_ERROR: return DimCommon.DimError;
                    default: return NumDecimal.MathError;
                }
            }
            return CalcBase_MathSimple.X_INVERSE(arr);
        }

        public static INumericData MINUS(INumericData[] arr)
        {
            if (arr[LEFT] is NumMatrix mLeft)
            {
                return NumMatrix.Create(CalcMat_Math.Minus(mLeft.ArrData));
            }
            return CalcBase_MathSimple.MINUS(arr);
        }

        public static INumericData ABS(INumericData[] arr)
        {
            if (arr[LEFT] is NumMatrix mLeft)
            {
                return NumMatrix.Create(CalcMat_Math.Abs(mLeft.ArrData));
            }
            return CalcBase_MathSimple.ABS(arr);
        }

        public static INumericData EXP(INumericData[] arr)
        {
            // This path is taken only when a matrix is on the left and the right operand is not a
            // math error. The matrix is then scaled by SSMath.E of the right operand; every other
            // combination goes to the scalar EXP.
            if ((arr[LEFT] is NumMatrix mLeft) &&
                !SSMath.IsMathError(arr[RIGHT].DecimalData))
            {
                var multRHS = NumDecimal.Create(SSMath.E(arr[RIGHT].DecimalData));
                return NumMatrix.Create(CalcMat_Math.ScalarProduct(true, mLeft.ArrData, multRHS));
            }
            return CalcBase_MathSimple.EXP(arr);
        }

        public static INumericData ADD(INumericData[] arr)
        {
            // Both sides must be matrices; a matrix plus a scalar falls through to the scalar ADD.
            if ((arr[LEFT] is NumMatrix mLeft) &&
                (arr[RIGHT] is NumMatrix mRight))
            {
                if (CalcMat_Math.Add(true, mLeft.ArrData, mRight.ArrData, out var a))
                {
                    return NumMatrix.Create(a);
                }
                return DimCommon.DimError;
            }
            return CalcBase_MathSimple.ADD(arr);
        }

        public static INumericData SUBTRACT(INumericData[] arr)
        {
            if ((arr[LEFT] is NumMatrix mLeft) &&
                (arr[RIGHT] is NumMatrix mRight))
            {
                if (CalcMat_Math.Add(false, mLeft.ArrData, mRight.ArrData, out var a))
                {
                    return NumMatrix.Create(a);
                }
                return DimCommon.DimError;
            }
            return CalcBase_MathSimple.SUBTRACT(arr);
        }

        /// <summary>
        /// There are four cases. Matrix × matrix uses Mult and gives DimError when Mult reports
        /// failure. Matrix × scalar and scalar × matrix both scale the matrix, with the scalar as
        /// the right operand. Scalar × scalar uses the scalar MULT.
        /// </summary>
        public static INumericData MULT(INumericData[] arr)
        {
            INumericData[,] mLeft = null;
            INumericData[,] mRight = null;
            bool isLeftMatrix = false;
            bool isRightMatrix = false;
            if (arr[LEFT] is NumMatrix nmLeft)
            {
                isLeftMatrix = true;
                mLeft = nmLeft.ArrData;
            }
            if (arr[RIGHT] is NumMatrix nmRight)
            {
                isRightMatrix = true;
                mRight = nmRight.ArrData;
            }
            if (isLeftMatrix)
            {
                if (isRightMatrix)
                {
                    if (CalcMat_Math.Mult(mLeft, mRight, out var a))
                    {
                        return NumMatrix.Create(a);
                    }
                    return DimCommon.DimError;
                }
                return NumMatrix.Create(CalcMat_Math.ScalarProduct(true, mLeft, arr[RIGHT]));
            }
            else
            {
                if (isRightMatrix)
                {
                    return NumMatrix.Create(CalcMat_Math.ScalarProduct(true, mRight, arr[LEFT]));
                }
            }
            return CalcBase_MathSimple.MULT(arr);
        }

        /// <summary>
        /// Only a matrix divided by a scalar is supported, through ScalarProduct with isMult false.
        /// Matrix by matrix and scalar by matrix give MathError, and two scalars go to the scalar
        /// DIV.
        /// </summary>
        public static INumericData DIV(INumericData[] arr)
        {
            INumericData[,] mLeft = null;
            INumericData[,] mRight;
            bool isLeftMatrix = false;
            bool isRightMatrix = false;
            if (arr[LEFT] is NumMatrix nmLeft)
            {
                isLeftMatrix = true;
                mLeft = nmLeft.ArrData;
            }
            if (arr[RIGHT] is NumMatrix nmRight)
            {
                isRightMatrix = true;
                mRight = nmRight.ArrData;
            }
            if (isLeftMatrix)
            {
                if (isRightMatrix)
                {
                    return NumDecimal.MathError;
                }
                return NumMatrix.Create(CalcMat_Math.ScalarProduct(false, mLeft, arr[RIGHT]));
            }
            else
            {
                if (isRightMatrix)
                {
                    return NumDecimal.MathError;
                }
            }
            return CalcBase_MathSimple.DIV(arr);
        }

        /// <summary>
        /// Returns the determinant of a matrix operand, which may itself be DimError from Det. A
        /// non-matrix operand gives MathError.
        /// </summary>
        public static INumericData Z_DET(INumericData[] arr)
        {
            if (arr[LEFT] is NumMatrix mLeft)
            {
                return CalcMat_Math.Det(mLeft.ArrData);
            }
            return NumDecimal.MathError;
        }
        public static INumericData Z_TRN(INumericData[] arr)
        {
            if (arr[LEFT] is NumMatrix mLeft)
            {
                return NumMatrix.Create(CalcMat_Math.Trn(mLeft.ArrData));
            }
            return NumDecimal.MathError;
        }
        /// <summary>
        /// Takes a number, not a matrix, as its operand. It builds an identity matrix of that size
        /// when SSMath.IsInRange accepts the number against 1 and DimCommon.MATRIX_LENGTH_MAX, and
        /// returns MathError otherwise.
        /// </summary>
        public static INumericData Z_ID(INumericData[] arr)
        {
            var n = arr[LEFT].DecimalData;
            if (SSMath.IsInRange(n, 1, DimCommon.MATRIX_LENGTH_MAX))
            {
                return NumMatrix.Create(CalcMat_Math.CreateIdentity((int)n));
            }
            return NumDecimal.MathError;
        }
    }
}
