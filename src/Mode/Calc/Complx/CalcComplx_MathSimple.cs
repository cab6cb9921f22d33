/*
 * Maps each calculator operator to its complex-mode implementation. Operands arrive in an array
 * where index 0 is the left operand and index 1 the right. Functions defined here only for real
 * input wrap the base real implementation in a guard that returns NumDecimal.MathError when a
 * guarded operand has a nonzero imaginary part. Arithmetic, absolute value, negation, square and
 * cube, square root, inverse, conjugate, argument and polar conversion use SMathBasicComplex
 * instead, so they work on complex values.
 */
using System;

namespace Calculator.Mode.Calc.Complx
{
    internal static class CalcComplx_MathSimple
    {
        private const int LEFT = 0;
        private const int RIGHT = 1;

        /// <summary>
        /// Guard for functions with one input. Only the left operand is tested, so an unused right
        /// slot is never read.
        /// </summary>
        private static INumericData OnlyAllowReal_Left(INumericData[] arr,
                Func<INumericData[], INumericData> functReal)
        {
            if (SMathBasicComplex.IsReallyComplex(arr[LEFT]))
            {
                return NumDecimal.MathError;
            }

            return functReal.Invoke(arr);
        }

        /// <summary>
        /// Guard for binary functions. Both operands must be real, and the array must therefore
        /// hold at least two entries.
        /// </summary>
        private static INumericData OnlyAllowReal_LeftRight(INumericData[] arr,
                Func<INumericData[], INumericData> functReal)
        {
            if (SMathBasicComplex.IsReallyComplex(arr[LEFT])
                || SMathBasicComplex.IsReallyComplex(arr[RIGHT]))
            {
                return NumDecimal.MathError;
            }

            return functReal.Invoke(arr);
        }

        /// <summary>
        /// Only the exponent side must be real. SMathBasic.EXP is applied to the left operand's
        /// real and imaginary parts separately, each with the same real right operand, and the
        /// parts are then recombined.
        /// </summary>
        public static INumericData EXP(INumericData[] arr)
        {
            if (SMathBasicComplex.IsReallyComplex(arr[RIGHT]))
            {
                return NumDecimal.MathError;
            }

            INumericData real = SMathBasic.EXP(arr[LEFT].Real, arr[RIGHT].Real);
            // GetImaginary gives zero for a real left operand, so this call works without a null
            // check.
            INumericData img = SMathBasic.EXP(SMathBasicComplex.GetImaginary(arr[LEFT]), arr[RIGHT].Real);

            // When the imaginary result is zero, CheckCreateComplex returns just the real part, so
            // a real input gives a plain real result.
            return SMathBasicComplex.CheckCreateComplex(real, img);
        }

        /// <summary>
        /// From here to INT, each unary function runs the real implementation only on a real
        /// argument.
        /// </summary>
        public static INumericData TEN_CIRCUMFLEX_X(INumericData[] arr)
        {
            return OnlyAllowReal_Left(arr, CalcBase_MathSimple.TEN_CIRCUMFLEX_X);
        }

        public static INumericData DEGREE(INumericData[] arr)
        {
            return OnlyAllowReal_Left(arr, CalcBase_MathSimple.DEGREE);
        }

        public static INumericData SIN(INumericData[] arr)
        {
            return OnlyAllowReal_Left(arr, CalcBase_MathSimple.SIN);
        }

        public static INumericData SINH(INumericData[] arr)
        {
            return OnlyAllowReal_Left(arr, CalcBase_MathSimple.SINH);
        }

        public static INumericData COS(INumericData[] arr)
        {
            return OnlyAllowReal_Left(arr, CalcBase_MathSimple.COS);
        }

        public static INumericData COSH(INumericData[] arr)
        {
            return OnlyAllowReal_Left(arr, CalcBase_MathSimple.COSH);
        }

        public static INumericData TAN(INumericData[] arr)
        {
            return OnlyAllowReal_Left(arr, CalcBase_MathSimple.TAN);
        }

        public static INumericData TANH(INumericData[] arr)
        {
            return OnlyAllowReal_Left(arr, CalcBase_MathSimple.TANH);
        }

        /// <summary>
        /// From here to MOD, each two-operand function must have both operands real.
        /// </summary>
        public static INumericData FRACTION(INumericData[] arr)
        {
            return OnlyAllowReal_LeftRight(arr, CalcBase_MathSimple.FRACTION);
        }

        public static INumericData FRACTION_MIX(INumericData[] arr)
        {
            return OnlyAllowReal_LeftRight(arr, CalcBase_MathSimple.FRACTION_MIX);
        }

        public static INumericData CIRCUMFLEX(INumericData[] arr)
        {
            return OnlyAllowReal_LeftRight(arr, CalcBase_MathSimple.CIRCUMFLEX);
        }

        public static INumericData LOG(INumericData[] arr)
        {
            return OnlyAllowReal_Left(arr, CalcBase_MathSimple.LOG);
        }

        public static INumericData LN(INumericData[] arr)
        {
            return OnlyAllowReal_Left(arr, CalcBase_MathSimple.LN);
        }

        public static INumericData PERMUTATION(INumericData[] arr)
        {
            return OnlyAllowReal_LeftRight(arr, CalcBase_MathSimple.PERMUTATION);
        }

        public static INumericData COMBINATION(INumericData[] arr)
        {
            return OnlyAllowReal_LeftRight(arr, CalcBase_MathSimple.COMBINATION);
        }

        public static INumericData SIN_INVERSE(INumericData[] arr)
        {
            return OnlyAllowReal_Left(arr, CalcBase_MathSimple.SIN_INVERSE);
        }

        public static INumericData SINH_INVERSE(INumericData[] arr)
        {
            return OnlyAllowReal_Left(arr, CalcBase_MathSimple.SINH_INVERSE);
        }

        public static INumericData COS_INVERSE(INumericData[] arr)
        {
            return OnlyAllowReal_Left(arr, CalcBase_MathSimple.COS_INVERSE);
        }

        public static INumericData COSH_INVERSE(INumericData[] arr)
        {
            return OnlyAllowReal_Left(arr, CalcBase_MathSimple.COSH_INVERSE);
        }

        public static INumericData TAN_INVERSE(INumericData[] arr)
        {
            return OnlyAllowReal_Left(arr, CalcBase_MathSimple.TAN_INVERSE);
        }

        public static INumericData TANH_INVERSE(INumericData[] arr)
        {
            return OnlyAllowReal_Left(arr, CalcBase_MathSimple.TANH_INVERSE);
        }

        public static INumericData ROOT_CUBE(INumericData[] arr)
        {
            return OnlyAllowReal_Left(arr, CalcBase_MathSimple.ROOT_CUBE);
        }

        public static INumericData ROOT_X(INumericData[] arr)
        {
            return OnlyAllowReal_LeftRight(arr, CalcBase_MathSimple.ROOT_X);
        }

        public static INumericData E_CIRCUMFLEX_X(INumericData[] arr)
        {
            return OnlyAllowReal_Left(arr, CalcBase_MathSimple.E_CIRCUMFLEX_X);
        }

        public static INumericData FACTORIAL(INumericData[] arr)
        {
            return OnlyAllowReal_Left(arr, CalcBase_MathSimple.FACTORIAL);
        }

        public static INumericData INT(INumericData[] arr)
        {
            return OnlyAllowReal_Left(arr, CalcBase_MathSimple.INT);
        }

        public static INumericData MOD(INumericData[] arr)
        {
            return OnlyAllowReal_LeftRight(arr, CalcBase_MathSimple.MOD);
        }

        /// <summary>
        /// The operators from here down need no guard, because SMathBasicComplex handles complex
        /// and real operands alike.
        /// </summary>
        public static INumericData ADD(INumericData[] arr)
        {
            return SMathBasicComplex.ADD(arr[LEFT], arr[RIGHT]);
        }

        public static INumericData SUBTRACT(INumericData[] arr)
        {
            return SMathBasicComplex.SUBTRACT(arr[LEFT], arr[RIGHT]);
        }

        public static INumericData MULT(INumericData[] arr)
        {
            return SMathBasicComplex.MULT(arr[LEFT], arr[RIGHT]);
        }

        public static INumericData DIV(INumericData[] arr)
        {
            return SMathBasicComplex.DIV(arr[LEFT], arr[RIGHT]);
        }

        public static INumericData ABS(INumericData[] arr)
        {
            return SMathBasicComplex.ABS(arr[LEFT]);
        }

        public static INumericData MINUS(INumericData[] arr)
        {
            return SMathBasicComplex.MINUS(arr[LEFT]);
        }

        public static INumericData ROOT_SQUARE(INumericData[] arr)
        {
            return SMathBasicComplex.ROOT_SQUARE(arr[LEFT]);
        }

        public static INumericData X_SQUARE(INumericData[] arr)
        {
            return SMathBasicComplex.X_SQUARE(arr[LEFT]);
        }

        public static INumericData X_INVERSE(INumericData[] arr)
        {
            return SMathBasicComplex.X_INVERSE(arr[LEFT]);
        }

        public static INumericData X_CUBE(INumericData[] arr)
        {
            return SMathBasicComplex.X_CUBE(arr[LEFT]);
        }

        /// <summary>
        /// Treats the left operand as the magnitude and the right operand's decimal value as an
        /// angle, converting the angle to radians before building the rectangular value.
        /// </summary>
        private static INumericData FromPolarCoordinates(INumericData[] arr)
        {
            return SMathBasicComplex.ConvertPolarToRect(
                                arr[LEFT],
                                SSMath.ToRadian(arr[RIGHT].DecimalData)
                            );
        }

        /// <summary>
        /// Both the magnitude and the angle must be real before the polar-to-rectangular
        /// conversion.
        /// </summary>
        public static INumericData Z_ANGLE(INumericData[] arr)
        {
            return OnlyAllowReal_LeftRight(arr, FromPolarCoordinates);
        }

        /// <summary>
        /// Returns the phase as a real number in the unit chosen by SSMath.FromRadianToResult.
        /// </summary>
        public static INumericData Z_ARG(INumericData[] arr)
        {
            return SMathBasicComplex.GetPhase(arr[LEFT]);
        }

        public static INumericData Z_CONJG(INumericData[] arr)
        {
            return SMathBasicComplex.Z_CONJG(arr[LEFT]);
        }
    }
}
