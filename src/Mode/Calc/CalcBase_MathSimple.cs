/*
 * Implements the calculator's basic operators, each taking an operand array with the left or only
 * operand at index 0 and the right at index 1. Many delegate straight to SMathBasic. Others
 * compute in double through DecimalData and wrap the result in a NumDecimal. The fraction
 * operators try exact Fraction arithmetic first and fall back to doubles. The factorial helpers
 * back the factorial, permutation and combination operators, and the percent operators combine the
 * operands with the constant 100.
 */
using System;
using System.Numerics;

namespace Calculator.Mode.Calc
{
    internal static class CalcBase_MathSimple
    {
        /// <summary>
        /// Operand positions within the array every operator receives.
        /// </summary>
        private const int LEFT = 0;
        private const int RIGHT = 1;

        public const int MIN_FACTORIAL = 0;
        /// <summary>
        /// 170 is the largest n whose n! fits in a double; 171! exceeds double.MaxValue.
        /// </summary>
        public const int MAX_FACTORIAL = 170;

        /// <summary>
        /// Multiplies 2 through value exactly; any value below 2, negatives included, gives 1, and
        /// 5 gives 120.
        /// </summary>
        public static BigInteger GetFactorial(int value)
        {
            BigInteger result = BigInteger.One;
            for (int i = 2; i <= value; i++)
            { result *= i; }
            return result;
        }
        /// <summary>
        /// Returns NaN for non-integers or values outside MIN_FACTORIAL–MAX_FACTORIAL as
        /// SSMath.IsInRange judges them, so any quotient built from it also becomes NaN.
        /// </summary>
        private static double Factorial(double value)
        {
            if (SS.IsInteger(value))
            {
                int n = (int)value;
                if (SSMath.IsInRange(n, MIN_FACTORIAL, MAX_FACTORIAL))
                { return (double)GetFactorial(n); }
            }
            return double.NaN;
        }

        public static INumericData EXP(INumericData[] arr)
        { return SMathBasic.EXP(arr[LEFT], arr[RIGHT]); }
        public static INumericData ADD(INumericData[] arr) { return SMathBasic.ADD(arr[LEFT], arr[RIGHT]); }
        public static INumericData SUBTRACT(INumericData[] arr) { return SMathBasic.SUBTRACT(arr[LEFT], arr[RIGHT]); }
        public static INumericData MULT(INumericData[] arr) { return SMathBasic.MULT(arr[LEFT], arr[RIGHT]); }
        public static INumericData DIV(INumericData[] arr) { return SMathBasic.DIV(arr[LEFT], arr[RIGHT]); }
        public static INumericData MOD(INumericData[] arr) { return SMathBasic.MOD(arr[LEFT], arr[RIGHT]); }
        public static INumericData INT(INumericData[] arr)
        {
            // SMathBasic.INT(arr[LEFT])では、decimalでは1.0E+29以上を扱えないため、doubleに切り替える。
            NumDecimal x = NumDecimal.Create(Math.Truncate(arr[LEFT].DecimalData));
            return x;
        }
        public static INumericData ABS(INumericData[] arr) { return SMathBasic.ABS(arr[LEFT]); }

        /// <summary>
        /// Unary plus returns the operand instance unchanged.
        /// </summary>
        public static INumericData PLUS(INumericData[] arr) { return arr[LEFT]; }
        public static INumericData MINUS(INumericData[] arr) { return SMathBasic.MINUS(arr[LEFT]); }
        /// <summary>
        /// Re-wraps the operand's data as a NumDegree so it is treated as a degree value.
        /// </summary>
        public static INumericData DEGREE(INumericData[] arr) { return (NumDegree)arr[LEFT].Data; }

        public static INumericData SIN(INumericData[] arr) { return SMathBasic.SIN(arr[LEFT]); }
        public static INumericData SINH(INumericData[] arr) { return SMathBasic.SINH(arr[LEFT]); }
        public static INumericData COS(INumericData[] arr) { return SMathBasic.COS(arr[LEFT]); }
        public static INumericData COSH(INumericData[] arr) { return SMathBasic.COSH(arr[LEFT]); }
        public static INumericData TAN(INumericData[] arr) { return SMathBasic.TAN(arr[LEFT]); }
        public static INumericData TANH(INumericData[] arr) { return SMathBasic.TANH(arr[LEFT]); }

        /// <summary>
        /// Exact path: for example, 1 and 3 give the fraction 1/3. If either operand can't become a
        /// Fraction, or Divide reports failure, it divides the doubles with SS.Divide.
        /// </summary>
        public static INumericData FRACTION(INumericData[] arr)
        {
            if (arr[LEFT].Data.TryGetFraction(out Fraction fLeft))
            {
                if (arr[RIGHT].Data.TryGetFraction(out Fraction fRight))
                {
                    if (Fraction.Divide(fLeft, fRight, out Fraction fractionResult))
                    {
                        return (NumFraction)fractionResult;
                    }
                }
            }
            return NumDecimal.Create(SS.Divide(arr[LEFT].DecimalData, arr[RIGHT].DecimalData));
        }

        /// <summary>
        /// Builds a mixed number by adding magnitudes and then setting the sign; for example, −2
        /// and 1/3 give −7/3.
        /// </summary>
        public static INumericData FRACTION_MIX(INumericData[] arr)
        {
            if (arr[LEFT].Data.TryGetFraction(out Fraction fLeft))
            {
                if (arr[RIGHT].Data.TryGetFraction(out Fraction fRight))
                {
                    if (Fraction.Add(Fraction.Abs(fLeft), Fraction.Abs(fRight), out Fraction fractionResult))
                    {
                        // A sign may sit on a numerator or a denominator, so all four negative
                        // parts are counted, and an odd count makes the result negative.
                        int count = 0;
                        if (fLeft.Numerator < 0) { count++; }
                        if (fLeft.Denominator < 0) { count++; }
                        if (fRight.Numerator < 0) { count++; }
                        if (fRight.Denominator < 0) { count++; }
                        if ((count & 1) != 0) { fractionResult = Fraction.Minus(fractionResult); }
                        return (NumFraction)fractionResult;
                    }
                }
            }

            {
                // The double fallback uses the same parity rule; for example, −2 and 0.5 give
                // −2.5.
                double dLeft = arr[LEFT].DecimalData;
                double dRight = arr[RIGHT].DecimalData;
                double dResult = SS.Add(Math.Abs(dLeft), Math.Abs(dRight));
                int count = 0;
                if (dLeft < 0.0) { count++; }
                if (dRight < 0.0) { count++; }
                if ((count & 1) != 0) { dResult = -dResult; }

                return NumDecimal.Create(dResult);
            }
        }

        public static INumericData ROOT_SQUARE(INumericData[] arr) { return SMathBasic.ROOT_SQUARE(arr[LEFT]); }
        public static INumericData X_SQUARE(INumericData[] arr) { return SMathBasic.X_SQUARE(arr[LEFT]); }
        public static INumericData CIRCUMFLEX(INumericData[] arr)
        {
            // The exponent is taken as a double through Data.Decimal, and the left operand's Form
            // decides the form of the result.
            NumericData data = NumericData.Circumflex(arr[LEFT].Data, arr[RIGHT].Data.Decimal);
            return data.ToNumericForFractionPowered(arr[LEFT].Form);
        }
        public static INumericData LOG(INumericData[] arr) { return SMathBasic.LOG(arr[LEFT]); }
        public static INumericData LN(INumericData[] arr) { return SMathBasic.LN(arr[LEFT]); }

        public static INumericData X_INVERSE(INumericData[] arr) { return SMathBasic.X_INVERSE(arr[LEFT]); }

        public static INumericData PERMUTATION(INumericData[] arr)
        {
            double n = arr[LEFT].DecimalData;
            double r = arr[RIGHT].DecimalData;
            // Computes n!/(n−r)!; for example, 5 and 2 give 120/6 = 20. The result is NaN when
            // either factorial is out of range or not an integer.
            return NumDecimal.Create(Factorial(n) / Factorial(n - r));
        }
        public static INumericData COMBINATION(INumericData[] arr)
        {
            double n = arr[LEFT].DecimalData;
            double r = arr[RIGHT].DecimalData;
            // Computes n!/(r!(n−r)!); for example, 5 and 2 give 120/(2×6) = 10.
            return NumDecimal.Create(Factorial(n) / (Factorial(r) * Factorial(n - r)));
        }

        public static INumericData SIN_INVERSE(INumericData[] arr)
        {
            // Math.Asin returns radians, or NaN outside −1…1, and SSMath.FromRadianToResult then
            // converts that.
            return NumDecimal.Create(SSMath.FromRadianToResult(Math.Asin(arr[LEFT].DecimalData)));
        }

        public static INumericData SINH_INVERSE(INumericData[] arr)
        {
            double x = arr[LEFT].DecimalData;
            // Computes asinh as ln(x + √(x²+1)), which is defined for every real x.
            return NumDecimal.Create(Math.Log(x + Math.Sqrt(x * x + 1.0)));
        }
        public static INumericData COS_INVERSE(INumericData[] arr) { return SMathBasic.COS_INVERSE(arr[LEFT]); }
        public static INumericData COSH_INVERSE(INumericData[] arr)
        {
            double x = arr[LEFT].DecimalData;
            // For x below 1 the square root is of a negative number, so the result is NaN.
            return NumDecimal.Create(Math.Log(x + Math.Sqrt(x * x - 1.0)));
        }
        public static INumericData TAN_INVERSE(INumericData[] arr)
        {
            // Math.Atan returns radians for any input, which SSMath.FromRadianToResult then
            // converts.
            return NumDecimal.Create(SSMath.FromRadianToResult(Math.Atan(arr[LEFT].DecimalData)));
        }
        public static INumericData TANH_INVERSE(INumericData[] arr)
        {
            double x = arr[LEFT].DecimalData;
            // Computes atanh as ½·ln((1+x)/(1−x)): x = 1 gives +Infinity, and |x| > 1 gives NaN;
            // for example, 1.5 gives ln(−5).
            return NumDecimal.Create(0.5 * Math.Log((1.0 + x) / (1.0 - x)));
        }

        public static INumericData ROOT_CUBE(INumericData[] arr) { return SMathBasic.ROOT_CUBE(arr[LEFT]); }
        public static INumericData X_CUBE(INumericData[] arr) { return SMathBasic.X_CUBE(arr[LEFT]); }

        public static INumericData ROOT_X(INumericData[] arr)
        {
            // The left operand is the root's degree and the right the radicand, so 3 and 8 give
            // 8^(1/3) ≈ 2.
            double dPow = 1.0 / arr[LEFT].DecimalData;
            NumericData data = NumericData.Circumflex(arr[RIGHT].Data, dPow);
            return data.ToNumericForFractionPowered(arr[RIGHT].Form);
        }

        public static INumericData TEN_CIRCUMFLEX_X(INumericData[] arr) { return SMathBasic.TEN_CIRCUMFLEX_X(arr[LEFT]); }
        public static INumericData E_CIRCUMFLEX_X(INumericData[] arr) { return SMathBasic.E_CIRCUMFLEX_X(arr[LEFT]); }

        /// <summary>
        /// Non-integers and values outside 0–170 yield NaN, not an error.
        /// </summary>
        public static INumericData FACTORIAL(INumericData[] arr) { return NumDecimal.Create(Factorial(arr[LEFT].DecimalData)); }

        // 増減させる数をA, 増減比率をB, 基準値をCと置く。
        // (A * C / B) + C
        public static INumericData ADD_PERCENT(INumericData[] arr)
        {
            // Works on the values TryConvertToFraction returns for left, right and 100, computing
            // left×100/right + 100; for example, 50 and 25 give 200 + 100 = 300.
            NumericHelper.TryConvertToFraction(arr[LEFT], arr[RIGHT], NumDecimal.Create(100.0), out INumericData dLeft, out INumericData dRight, out INumericData dConst);
            INumericData work = dLeft.Multiply(dConst).Divide(dRight);
            return (NumDecimal)work.Add(dConst).Data;
        }
        public static INumericData SUBTRACT_PERCENT(INumericData[] arr)
        {
            // Computes left×100/right − 100; for example, 50 and 25 give 200 − 100 = 100.
            NumericHelper.TryConvertToFraction(arr[LEFT], arr[RIGHT], NumDecimal.Create(100.0), out INumericData dLeft, out INumericData dRight, out INumericData dConst);
            INumericData work = dLeft.Multiply(dConst).Divide(dRight);
            return (NumDecimal)work.Subtract(dConst).Data;
        }
        public static INumericData MULT_PERCENT(INumericData[] arr)
        {
            NumericHelper.TryConvertToFraction(arr[LEFT], arr[RIGHT], NumDecimal.Create(100.0), out INumericData dLeft, out INumericData dRight, out INumericData dConst);
            // Computes right×left/100; for example, 200 and 15 give 3000/100 = 30.
            INumericData work = dRight.Multiply(dLeft).Divide(dConst);
            return (NumDecimal)work.Data;
        }
        public static INumericData DIV_PERCENT(INumericData[] arr)
        {
            NumericHelper.TryConvertToFraction(arr[LEFT], arr[RIGHT], NumDecimal.Create(100.0), out INumericData dLeft, out INumericData dRight, out INumericData dConst);
            // Computes left×100/right; for example, 30 and 15 give 3000/15 = 200.
            INumericData work = dLeft.Multiply(dConst).Divide(dRight);
            return (NumDecimal)work.Data;
        }
        // 増減させる数をA, 増減比率をB, 基準値をCと置く。
        // (C + B) * A / C
        public static INumericData MULT_PERCENT_PS(INumericData[] arr)
        {
            NumericHelper.TryConvertToFraction(arr[LEFT], arr[RIGHT], NumDecimal.Create(100.0), out INumericData dLeft, out INumericData dRight, out INumericData dConst);
            // Computes (100 + right)×left/100; for example, 200 and 10 give 110×200/100 = 220.
            INumericData work = dConst.Add(dRight).Multiply(dLeft).Divide(dConst);
            return (NumDecimal)work.Data;
        }
        // (C - B) * A / C
        public static INumericData MULT_PERCENT_MS(INumericData[] arr)
        {
            NumericHelper.TryConvertToFraction(arr[LEFT], arr[RIGHT], NumDecimal.Create(100.0), out INumericData dLeft, out INumericData dRight, out INumericData dConst);
            // Computes (100 − right)×left/100; for example, 200 and 10 give 90×200/100 = 180.
            INumericData work = dConst.Subtract(dRight).Multiply(dLeft).Divide(dConst);
            return (NumDecimal)work.Data;
        }
    }
}
