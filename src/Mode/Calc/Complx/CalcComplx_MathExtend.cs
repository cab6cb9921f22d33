/*
 * Complex-mode wrappers for the extended functions. DEGREE_MIX, DRG and CONV_TABLE call the real
 * implementations only when the left operand has no nonzero imaginary part, and return a math
 * error otherwise. CONV_PREFIX accepts complex input and scales the whole value by a prefix
 * factor.
 */
using System;

namespace Calculator.Mode.Calc.Complx
{
    internal static class CalcComplx_MathExtend
    {
        private const int LEFT = 0;

        /// <summary>
        /// Only arr[0] is checked, and any further operands pass through unchecked.
        /// </summary>
        private static INumericData OnlyAllowReal_Left(
                    object extraInfo,
                    INumericData[] arr,
                    Func <object, INumericData[], INumericData> functReal)
        {
            if (SMathBasicComplex.IsReallyComplex(arr[LEFT]))
            {
                return NumDecimal.MathError;
            }

            return functReal.Invoke(extraInfo, arr);
        }

        public static INumericData DEGREE_MIX(object extraInfo, INumericData[] arr)
        {
            return OnlyAllowReal_Left(extraInfo, arr, CalcBase_MathExtend.DEGREE_MIX);
        }

        /// <summary>
        /// idx must be a boxed int that indexes ArrConvPrefxFactor. Multiplying through the complex
        /// MULT scales the real and imaginary parts alike.
        /// </summary>
        public static INumericData CONV_PREFIX(object idx, INumericData[] arr)
        {
            return SMathBasicComplex.MULT(arr[LEFT],
                                        CalcBase_MathExtend.ArrConvPrefxFactor[(int) idx]);
        }

        public static INumericData DRG(object extraInfo, INumericData[] arr)
        {
            return OnlyAllowReal_Left(extraInfo, arr, CalcBase_MathExtend.DRG);
        }

        public static INumericData CONV_TABLE(object extraInfo, INumericData[] arr)
        {
            return OnlyAllowReal_Left(extraInfo, arr, CalcBase_MathExtend.CONV_TABLE);
        }
    }
}
