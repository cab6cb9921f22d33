/*
 * Complex arithmetic on INumericData values. Each value has a Real part and an optional Imaginary
 * part. A missing imaginary part is read as zero through GetImaginary, and most results pass
 * through CheckCreateComplex, so a zero imaginary part gives back a plain real value. Polar
 * helpers build on the magnitude from ABS and the phase from Atan2, and root and power functions
 * reuse MULT, DIV and the polar conversion.
 */
using System;

namespace Calculator.Mode.Calc.Complx
{
    internal static class SMathBasicComplex
    {
        /// <summary>
        /// Uses real = magnitude × cos(phase) and imaginary = magnitude × sin(phase). With
        /// magnitude 2 and phase 0, the imaginary part is 0, so plain real 2 is returned.
        /// </summary>
        public static INumericData ConvertPolarToRect(INumericData magnitude, double phaseRadian)
        {
            var real = SMathBasic.MULT(magnitude, SMathBasic.RADIAN_COS(phaseRadian));
            var img = SMathBasic.MULT(magnitude, SMathBasic.RADIAN_SIN(phaseRadian));

            return CheckCreateComplex(real, img);
        }

        public static INumericData GetPhase(INumericData item)
        {
            return NumDecimal.Create(SSMath.FromRadianToResult(GetPhaseRadian(item)));
        }

        /// <summary>
        /// The returned NumComplex holds the magnitude in its real slot and the phase angle in its
        /// imaginary slot. It is always built as a complex value, even when the phase is zero.
        /// </summary>
        public static NumComplex ConvertRectToPolar(INumericData rectForm)
        {
            INumericData magnitude = GetMagnitude(rectForm);
            INumericData angle = GetPhase(rectForm);

            return NumComplex.CreateComplex(magnitude, angle);
        }

        /// <summary>
        /// Passes the real part first and the imaginary part (zero when absent) second.
        /// </summary>
        public static double GetPhaseRadian(INumericData item)
        {
            return SMathBasic.Atan2(item.Real, GetImaginary(item));
        }

        public static INumericData GetMagnitude(INumericData item)
        {
            return ABS(item);
        }

        /// <summary>
        /// A null part and an exact 0.0 both count as no imaginary part.
        /// </summary>
        private static bool IsImaginaryAvailable(INumericData imaginary)
        {
            return (imaginary != null && imaginary.DecimalData != 0.0);
        }

        public static bool IsReallyComplex(INumericData item)
        {
            return IsImaginaryAvailable(item.Imaginary);
        }

        public static INumericData GetImaginary(INumericData item)
        {
            if (item.Imaginary == null)
            {
                INumericData temp = NumDecimal.Zero;
                return temp;
            }
            return item.Imaginary;
        }

        /// <summary>
        /// Collapses results with no imaginary part to real, so callers need not check before
        /// returning.
        /// </summary>
        public static INumericData CheckCreateComplex(INumericData real, INumericData imaginary)
        {
            if (IsImaginaryAvailable(imaginary))
            {
                return NumComplex.CreateComplex(real, imaginary);
            }

            return real;
        }

        /// <summary>
        /// Adds parts separately: (1+2i) + (3−2i) gives imaginary 0, so plain real 4 is returned.
        /// </summary>
        public static INumericData ADD(INumericData pLeft, INumericData pRight)
        {
            INumericData img;

            INumericData real = pLeft.Real;
            INumericData leftImg = GetImaginary(pLeft);

            INumericData pRealRight = pRight.Real;
            INumericData pImgRight = GetImaginary(pRight);

            var calX = SMathBasic.ADD(real, pRealRight);
            img = SMathBasic.ADD(leftImg, pImgRight);

            return CheckCreateComplex(calX, img);
        }

        public static INumericData SUBTRACT(INumericData pLeft, INumericData pRight)
        {
            INumericData img;

            INumericData real = pLeft.Real;
            INumericData leftImg = GetImaginary(pLeft);

            INumericData pRealRight = pRight.Real;
            INumericData pImgRight = GetImaginary(pRight);

            var calX = SMathBasic.SUBTRACT(real, pRealRight);
            img = SMathBasic.SUBTRACT(leftImg, pImgRight);

            return CheckCreateComplex(calX, img);
        }

        /// <summary>
        /// Uses (a+bi)(c+di) = (ac−bd) + (ad+bc)i. For example, (1+2i)(3+4i) = (3−8) + (4+6)i =
        /// −5+10i.
        /// </summary>
        public static INumericData MULT(INumericData pLeft, INumericData pRight)
        {
            INumericData result_img, result_real;

            INumericData leftReal = pLeft.Real;
            INumericData leftImg = GetImaginary(pLeft);

            INumericData rightReal = pRight.Real;
            INumericData rightImg = GetImaginary(pRight);

            result_real = SMathBasic.SUBTRACT(
                                    SMathBasic.MULT(leftReal, rightReal),
                                    SMathBasic.MULT(leftImg, rightImg)
                                );

            result_img = SMathBasic.ADD(
                                    SMathBasic.MULT(leftReal, rightImg),
                                    SMathBasic.MULT(leftImg, rightReal)
                                );

            return CheckCreateComplex(result_real, result_img);
        }

        public static INumericData DIV(INumericData pLeft, INumericData pRight)
        {
            INumericData result_real, result_img;

            INumericData leftReal = pLeft.Real;
            INumericData leftImg = GetImaginary(pLeft);

            INumericData rightReal = pRight.Real;
            INumericData rightImg = GetImaginary(pRight);

            // Scaled division: the divisor is divided through by its larger-magnitude part, which
            // avoids squaring large values. For (1+2i)/(3+4i), |4| ≥ |3| selects the else branch
            // with ratio 0.75 and denom 4+3×0.75 = 6.25. Real is (2+0.75)/6.25 = 0.44 and
            // imaginary is (−1+1.5)/6.25 = 0.08.
            if (Math.Abs(rightImg.DecimalData) < Math.Abs(rightReal.DecimalData))
            {
                INumericData ratio = SMathBasic.DIV(rightImg, rightReal);
                INumericData denom = SMathBasic.ADD(rightReal, SMathBasic.MULT(rightImg, ratio));

                result_real = SMathBasic.DIV(
                                    SMathBasic.ADD(leftReal, SMathBasic.MULT(leftImg, ratio)),
                                        denom
                                    );

                result_img = SMathBasic.DIV(
                                    SMathBasic.SUBTRACT(leftImg, SMathBasic.MULT(leftReal, ratio)),
                                        denom
                                    );
            }
            else
            {
                INumericData ratio = SMathBasic.DIV(rightReal, rightImg);
                INumericData denom = SMathBasic.ADD(rightImg, SMathBasic.MULT(rightReal, ratio));

                result_real = SMathBasic.DIV(
                                    SMathBasic.ADD(leftImg, SMathBasic.MULT(leftReal, ratio)),
                                        denom
                                    );

                result_img = SMathBasic.DIV(
                                    SMathBasic.ADD(SMathBasic.MINUS(leftReal), SMathBasic.MULT(leftImg, ratio)),
                                        denom
                                    );
            }

            return CheckCreateComplex(result_real, result_img);
        }

        /// <summary>
        /// A real argument uses the real absolute value. A complex argument with an error in either
        /// part returns a math error before any arithmetic.
        /// </summary>
        public static INumericData ABS(INumericData pLeft)
        {
            if (!IsReallyComplex(pLeft))
            {
                return SMathBasic.ABS(pLeft);
            }

            if (SSMath.IsMathError(pLeft.Real.DecimalData) || SSMath.IsMathError(pLeft.Imaginary.DecimalData))
            {
                return NumDecimal.MathError;
            }

            /* http://www.calculatorsoup.com/calculators/algebra/vector-absolute-value-magnitude-calculator.php */

            INumericData temp_max = SMathBasic.ABS(pLeft.Real);
            INumericData temp_min = SMathBasic.ABS(pLeft.Imaginary);

            // The larger part must be temp_max, so that min/max is at most 1. For 3+4i: max 4, min
            // 3, ratio 0.75, and 4 × √(1+0.5625) = 4 × 1.25 = 5.
            if (temp_max.DecimalData < temp_min.DecimalData)
            {
                SS.Swap(ref temp_max, ref temp_min);
            }

            INumericData result = SMathBasic.MULT(
                                temp_max,
                                SMathBasic.ROOT_SQUARE(
                                    SMathBasic.ADD(
                                            NumDecimal.One,
                                            SMathBasic.X_SQUARE(
                                                    SMathBasic.DIV(temp_min, temp_max)
                                                )
                                        )
                                    )
                                );

            return result;
        }

        /// <summary>
        /// The complex result is built directly rather than through CheckCreateComplex, because a
        /// negated nonzero imaginary part stays nonzero.
        /// </summary>
        public static INumericData MINUS(INumericData pLeft)
        {
            if (!IsReallyComplex(pLeft))
            {
                return pLeft.Minus();
            }

            return NumComplex.CreateComplex(
                                pLeft.Real.Minus(),
                                pLeft.Imaginary.Minus()
                            );
        }

        /// <summary>
        ///  complex_2 = {sqrt_r * e ^[i * (r_theta * 0.5) * pi / 180]
        /// </summary>
        /// <param name="pLeft"></param>
        /// <returns></returns>
        public static INumericData ROOT_SQUARE(INumericData pLeft)
        {
            // Only non-negative reals use the real square root. Negative reals and complex values
            // go through polar form: the square root of the magnitude at half the phase.
            if (!IsReallyComplex(pLeft)
                    && pLeft.DecimalData >= 0.0)
            {
                return SMathBasic.ROOT_SQUARE(pLeft);
            }

            var root_from_r = SMathBasic.ROOT_SQUARE(GetMagnitude(pLeft));
            double phase = GetPhaseRadian(pLeft) * 0.5;

            return ConvertPolarToRect(root_from_r, phase);
        }

        public static INumericData X_SQUARE(INumericData pLeft)
        {
            if (!IsReallyComplex(pLeft))
            {
                return SMathBasic.X_SQUARE(pLeft);
            }

            // Complex powers reuse MULT, so the result collapses to real when its imaginary part
            // cancels to zero.
            return MULT(pLeft, pLeft);
        }

        public static INumericData X_CUBE(INumericData pLeft)
        {
            if (!IsReallyComplex(pLeft))
            {
                return SMathBasic.X_CUBE(pLeft);
            }

            return MULT(MULT(pLeft, pLeft), pLeft);
        }

        public static INumericData X_INVERSE(INumericData pLeft)
        {
            if (!IsReallyComplex(pLeft))
            {
                return SMathBasic.X_INVERSE(pLeft);
            }

            // Computes the complex reciprocal as 1 divided by the value through the scaled DIV.
            return DIV(NumDecimal.One, pLeft);
        }

        public static INumericData Z_CONJG(INumericData pLeft)
        {
            // A real value is its own conjugate and is returned unchanged.
            if (!IsReallyComplex(pLeft))
            {
                return pLeft;
            }

            return NumComplex.CreateComplex(
                                    pLeft.Real,
                                    pLeft.Imaginary.Minus()
                                );
        }
    }
}
