/*
 * Static, stateless numeric helpers. They cover conversion between angle units, driven by the
 * global DataLoader.AngleUnit, a long absolute value, powers of ten, real powers and cube roots of
 * negative bases, clamps and range tests, and decimal and engineering exponents.
 */
using System;
using Xamarin.Forms;

namespace Calculator
{
    //============================================================================//
    //============================================================================//
    //============================================================================//
    static class SSMath
    {
        #region Constants and Field
        //-------------------------------------------------------//
        // Trigonometric
        public const double RADIAN_TO_DEGREE = 180.0 / System.Math.PI;       // 57.295779513082317
        /// <summary>
        /// Multiply a value in the first unit by the factor to get the second; 180 degrees, 200
        /// gradians and pi radians are the same angle.
        /// </summary>
        public const double RADIAN_TO_GRADIAN = 200.0 / System.Math.PI;      // 63.661977236758136
        public const double DEGREE_TO_RADIAN = System.Math.PI / 180.0;       // 0.017453292519943
        public const double DEGREE_TO_GRADIAN = 200.0 / 180.0;                    // 1.1111111111111112
        public const double GRADIAN_TO_RADIAN = System.Math.PI / 200.0;      // 0.015707963267948967
        public const double GRADIAN_TO_DEGREE = 180.0 / 200.0;                    // 0.9

        // Engineer
        public const int ENG_STEP = 3;

        //-------------------------------------------------------//
        #endregion // Constants and Field

        #region Static Function
        //-------------------------------------------------------//
        public static bool IsMathError(double value)
        {
            return (Double.IsNaN(value) || Double.IsInfinity(value));
        }

        // Trigonometric Related -------------------------- //
        public static double ToRadian(double value)
        {
            // An unlisted setting is treated as DEGREE, so 90 becomes pi/2.
            switch (DataLoader.AngleUnit)
            {
                case E_ANGLE_UNIT.RADIAN: return value;
                case E_ANGLE_UNIT.GRADIAN: return (value * GRADIAN_TO_RADIAN);
                case E_ANGLE_UNIT.DEGREE:
                default: return (value * DEGREE_TO_RADIAN);
            }
        }

        // Trigo(Unlimited Input Range): Inverse & To
        public static double FromRadianToResult(double value)
        {
            // Inverse of ToRadian under the same setting: pi/2 becomes 90 in DEGREE and 100 in
            // GRADIAN.
            switch (DataLoader.AngleUnit)
            {
                case E_ANGLE_UNIT.RADIAN: return value;
                case E_ANGLE_UNIT.GRADIAN: return (value * RADIAN_TO_GRADIAN);
                case E_ANGLE_UNIT.DEGREE:
                default: return (value * RADIAN_TO_DEGREE);
            }
        }

        // Math Function --------------------------------- //
        public static long Abs(long value)
        {
            // long.MinValue has no positive counterpart in long, so 0 is returned for it instead
            // of negating it.
            if (value == long.MinValue)
            {
                return 0;  // *
            }
            if (value < 0)
            {
                return -value;
            }
            return value;
        }

        // 10 ^ x
        public static double E(double value)
        {
            return System.Math.Pow(10.0, value);
        }

        // Math.Pow(): ^y
        public static double Circumflex(double x, double y)
        {
            // A negative base with a fractional exponent gives a real result only for odd roots. y
            // = 1/3 gives 1/y = 3 within 1e-10, which is odd, so (-8)^(1/3) = -2. y = 0.5 gives 2,
            // which is even, so NaN; 2/3, whose inverse is 1.5, also gives NaN.
            if (x < 0 && !SS.IsInteger(y))
            {
                double res = 1.0 / y;   // 1/3
                if (SS.ToInteger(res, out res) && ((int)res % 2) != 0)
                {
                    return -System.Math.Pow(-x, y);
                }
                return double.NaN;
            }
            return System.Math.Pow(x, y);
        }

        // Math.Pow(): ^(1/3)
        public static double CubeRoot(double value)
        {
            // 3√(−8) = −2
            if (value < 0)
            {
                // Math.Pow returns NaN for a negative base with exponent 1/3, so the root is taken
                // of the magnitude and negated.
                return -System.Math.Pow(-value, (1.0 / 3.0));
            }
            return System.Math.Pow(value, (1.0 / 3.0));
        }

        public static double Clamp(double value, double min, double max)
        {
            if (value < min)
            {
                return min;
            }
            if (value > max)
            {
                return max;
            }
            return value;
        }

        public static int Clamp(int value, int min, int max)
        {
            if (value < min)
            {
                return min;
            }
            if (value > max)
            {
                return max;
            }
            return value;
        }

        public static bool IsInRange(int value, int min, int max)
        {
            return (min <= value && value <= max);
        }

        public static bool IsInRange(Int64 value, int min, int max)
        {
            return (min <= value && value <= max);
        }

        public static bool IsInRange(double value, int min, int max)
        {
            return (min <= value && value <= max);
        }

        /// <summary>
        /// Floor rather than truncation keeps the exponent of values below 1 negative; the sign of
        /// value is ignored.
        /// </summary>
        public static int GetExp(double value)
        {
            // 500 -> 2,   5000 -> 3
            // .5  -> -1    .05 -> -2   .005 -> -3
            return (int)System.Math.Floor(System.Math.Log10(System.Math.Abs(value)));
        }

        // AbsValue >= 1 for engineering exp
        public static int GetFirstEngExp(int exp, bool isAddExp)
        {
            // Snaps exp to a multiple of 3, upward when isAddExp is set and downward otherwise. C#
            // % keeps the dividend's sign, hence the two branches: 4 becomes 6 or 3, and -4
            // becomes -3 or -6. Multiples of 3 are returned unchanged.
            int mod = exp % ENG_STEP;
            int absMod = System.Math.Abs(mod);
            int val = ENG_STEP - absMod;

            if (mod > 0)
            {
                if (isAddExp)
                {
                    exp += val;
                }
                else
                {
                    exp -= absMod;
                }
            }
            else if (mod < 0)
            {
                if (isAddExp)
                {
                    exp += absMod;
                }
                else
                {
                    exp -= val;
                }
            }
            return exp;
        }

        #endregion // Static Function
    }

    
    // ============================================================== //
    // ============================================================== //
}
