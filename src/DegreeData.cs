/*
 * Exact fractions and degree–minute–second handling. Fraction keeps two Int64 fields. Its checked
 * add, subtract, multiply and divide report overflow as false, and otherwise reduce the result
 * through Simplify and BinaryGCD. TryToConvertFromDecimal turns a double into a Fraction, either
 * directly when the value is integral or through the digit strings from SplitFraction. DegreeFull
 * splits a decimal angle into whole, minute and second parts. Its AddMinute and AddSecond convert
 * a minute or second value to degrees, exactly as a Fraction where possible and as a double
 * otherwise. DegreeMixExtraInfo feeds those adds from input keys, and NumDegree wraps NumericData
 * so that arithmetic results keep the DEGREE form.
 */
using System;
using System.Linq;
using System.Text;

using Xamarin.Forms;

namespace Calculator
{
    /// <summary>
    /// Ratio of two Int64 values. ConstCreate, Minus, Abs and Inverse neither reduce it nor move
    /// its sign, so the denominator can be negative or share factors until Simplify runs. Every
    /// failed Create, arithmetic or conversion call hands back the default 0/0.
    /// </summary>
    struct Fraction
    {
        /// <summary>
        /// Values closer to zero than this are refused by TryToConvertFromDecimal; an exact 0 has
        /// already been taken by Create before this test.
        /// </summary>
        const double FRACTION_TINY_LIMIT = 1E-15;

        long m_numerator;
        long m_denominator;

        #region Property
        //------------------------------------------------------//
        public Int64 Numerator
        {
            get { return m_numerator; }
        }
        public Int64 Denominator
        {
            get { return m_denominator; }
        }
        public double Decimal
        {
            get { return (double)m_numerator / m_denominator; }
        }
        //------------------------------------------------------//
        #endregion // Property

        #region Public Static Func
        //------------------------------------------------------//
        public static bool ConvertToMixFraction(Fraction item,
            out Int64 outInteger, out Int64 outNumerator,out Int64 outDenominator)
        {
            // Integer division truncates toward zero, so 7/2 gives 3 with remainder 1 and -7/2
            // gives -3 with remainder -1. When the whole part is 0, the numerator is kept as it is
            // instead of being taken as a remainder.
            outInteger = item.m_numerator / item.m_denominator;
            if (outInteger != 0) {
                outNumerator = item.m_numerator % item.m_denominator;
            }
            else {
                outNumerator = item.m_numerator;
            }
            // Only magnitudes are stored, and the sign goes back on the whole part alone, so -7/2
            // ends as -3, 1, 2.
            outInteger = SSMath.Abs(outInteger);
            outNumerator = SSMath.Abs(outNumerator);
            outDenominator = SSMath.Abs(item.m_denominator);

            if (item.m_numerator < 0 || item.m_denominator < 0) {
                outInteger = -outInteger;
            }
            // True only when both the whole part and the remainder are nonzero: 7/2 gives true,
            // while 4/2 and 1/2 give false, though the out values are still filled.
            return (outInteger != 0 && outNumerator != 0);
        }

        public static Fraction ConstCreate(Int64 numerator, Int64 denominator = 1)
        {
            Fraction item;
            item.m_numerator = numerator;
            item.m_denominator = denominator;
            return item;
        }

        //============= Create ===============//
        public static bool Create(double value,
            out Fraction item)
        {
            // Accepts only integral values of magnitude up to 999999999999999, so 3.0 becomes 3/1,
            // while 2.5 and 1e16 return false.
            if (SS.IsConvertableToInt64(value))
            {
                item.m_numerator = (Int64)value;
                item.m_denominator = 1;
                return true;
            }
            item = new Fraction();
            return false;
        }

        // return: integer.fraction
        static bool SplitFraction(double num,
            out string szWholeNum,
            out string szDeciFrac)
        {
            szWholeNum = string.Empty;
            szDeciFrac = string.Empty;
            bool isEnoughPrecise = true;

            // E17 writes 18 significant digits as d.ddddddddddddddddddE+xxx; for the positive
            // input callers pass, indexes 13 and 14 hold the 12th and 13th digits after the point.
            string szResult = RawNumStrConverter.ToStringNoCulture(num, "E17");
            // 3.9999999999999897E-14 | 2.0000000000000099E17
            if (SS.IsValidIdx(14, szResult.Length))
            {
                char checkChar1 = szResult[13];
                char checkChar2 = szResult[14];
                // A pair of 99 or 00 at those positions is taken as a short decimal carrying
                // rounding noise, so the split goes ahead; 2.5 has 00 there. Any other pair makes
                // the method return false without splitting.
                if ((checkChar1 == '9' && checkChar2 == '9') ||
                    (checkChar1 == '0' && checkChar2 == '0'))
                {
                    isEnoughPrecise = false;
                }
            }
            if (isEnoughPrecise)
            {
                return false;
            }

            bool isMinus;
            int exp;
            string szNumWithoutDot;
            // The digits are taken again at E12 precision; a digit run that is empty or 12 or more
            // characters long is refused.
            if (!RawNumStrConverter.GetNumData(num,
                out isMinus, out exp, out szNumWithoutDot, "E12"))
            {
                return false;
            }
            System.Text.StringBuilder builder;
            RawNumStrConverter.FormDigitSimple(szNumWithoutDot, out builder);
            if (builder.Length == 0)
            {
                return false;
            }

            if (builder.Length >= 12)
            {
                return false;
            }

            int idxInteger;
            // idxInteger is where the whole part ends. The character at that index is skipped as
            // the separator and the rest becomes szDeciFrac. Leading zeros stay in szDeciFrac,
            // which matters because its length sets the denominator.
            RawNumStrConverter.FormDigitComplete(isMinus, exp, builder, out idxInteger);

            // 12.3000 (whole .fraction) & 0.00123456789012 (fraction)
            int idxDot = idxInteger + 1;   // cannot SS.IsValidIdx(num digit);   

            szWholeNum = builder.ToString(0, idxInteger);
            szDeciFrac = builder.ToString(idxDot, builder.Length-idxDot);

            return true;
        }

        public static bool TryToConvertFromDecimal(double value,
            out Fraction item)
        {
            // 36000000000.00000 --> reduced numerator & denominator
            if (Create(value, out item))
            {
                return true;
            }

            // The upper bound matches the one Create uses for exact Int64 conversion.
            double absVal = System.Math.Abs(value);
            if (absVal > 999999999999999.0 || absVal < FRACTION_TINY_LIMIT)
            {
                return false;
            }
            // ---------------- Possible 
            // 24.60016351496106, get 0.00016351496106 first
            string szWholeNum, szDeciFrac;
            double wholeNum, deciNum;
            if (SplitFraction(absVal, out szWholeNum, out szDeciFrac) &&
                double.TryParse(szWholeNum, out wholeNum) &&
                double.TryParse(szDeciFrac, out deciNum))
            {
                // The decimal digits are read as an integer over 10 raised to their count. For
                // 2.5, "2" and "5" give 2/1 + 5/10, and 5/10 reduces to 1/2, so the result is 5/2;
                // a szDeciFrac of "05" would give 5/100. The split used the absolute value, so
                // isMinus puts the sign back at the end.
                double denominator = SSMath.E(szDeciFrac.Length);
                bool isMinus = (value < 0);

                if (Create(wholeNum, deciNum, denominator, isMinus, out item))
                {
                    return true;
                }
            }
            return false;
        }

        // value1.FFFFF & numerator/denominator
        public static bool Create(double numerator, double denominator,
            out Fraction item)
        {
            // Both values must pass the integral and 15-digit test, and the result is reduced: 6
            // and -4 give -3/2.
            if (SS.IsConvertableToInt64(numerator) &&
                SS.IsConvertableToInt64(denominator))
            {
                item.m_numerator = (Int64)numerator;
                item.m_denominator = (Int64)denominator;
                item.Simplify();         // .Decimal still the same.
                return true;
            }
            item = new Fraction();
            return false;
        }
        /// <summary>
        /// Builds whole + numerator/denominator from magnitudes and negates the sum when isMinus is
        /// set. A failed step gives 0/0 and false: a non-integral part, a part beyond the 15-digit
        /// bound, or an overflowing Add.
        /// </summary>
        static bool Create(
            double absInteger, double absNumerator, double absDenominator,
            bool isMinus, out Fraction item)
        {
            Fraction itemInteger, itemFrac;
            if (Create(absInteger, out itemInteger) &&
                   Create(absNumerator, absDenominator, out itemFrac) &&
                   Add(itemInteger, itemFrac, out item))
            {
                if (isMinus)
                {
                    item = Fraction.Minus(item);
                }
                return true;
            }
            item = new Fraction();
            return false;
        }

        //============= +-*/ ===============//
        public static bool Add(Fraction left, Fraction right, out Fraction result)
        {
            // n1 / d1 + n2 / d2
            // nd + rn / rd
            try
            {
                // Cross-multiplies over the product of the denominators, so 1/2 + 1/3 = (1*3 +
                // 2*1)/6 = 5/6. Each product and the sum are checked, and an overflow becomes a
                // false return instead of an exception. Reduction happens only afterwards, so
                // large denominators can overflow even when the reduced sum would fit.
                Int64 d = checked(left.m_denominator * right.m_denominator);
                Int64 nd = checked(left.m_numerator * right.m_denominator);
                Int64 rn = checked(left.m_denominator * right.m_numerator);

                result.m_numerator = checked(nd + rn);
                result.m_denominator = d;
            }
            catch (OverflowException)
            {
                result = new Fraction();
                return false;
            }
            result.Simplify();
            return true;
        }

        public static bool Subtract(Fraction left, Fraction right, out Fraction result)
        {
            // n1 / d1 - n2 / d2
            // nd - rn / rd
            try
            {
                Int64 d = checked(left.m_denominator * right.m_denominator);
                Int64 nd = checked(left.m_numerator * right.m_denominator);
                Int64 rn = checked(left.m_denominator * right.m_numerator);

                // Same as Add with the second term subtracted: 1/2 - 1/3 = (3 - 2)/6 = 1/6.
                result.m_numerator = checked(nd - rn);
                result.m_denominator = d;
            }
            catch (OverflowException)
            {
                result = new Fraction();
                return false;
            }
            result.Simplify();
            return true;
        }

        public static bool Multiply(Fraction left, Fraction right, out Fraction result)
        {
            // n1 * n2 / d1 * d2
            try
            {
                result.m_numerator = checked(left.m_numerator * right.m_numerator);
                result.m_denominator = checked(left.m_denominator * right.m_denominator);
            }
            catch (OverflowException)
            {
                result = new Fraction();
                return false;
            }
            result.Simplify();
            return true;
        }

        public static bool Divide(Fraction left, Fraction right, out Fraction result)
        {
            // n1 / d1 / (n2 / d2)     ==> n1 * d2 / d1 / n2 
            // n1 * d2 / (d1 * n2)
            try
            {
                // Multiplies by the inverse of right: 1/2 ÷ 3/4 = 4/6, which Simplify reduces to
                // 2/3. A negative right numerator lands in the denominator, and Simplify then
                // moves that sign to the numerator.
                result.m_numerator = checked(left.m_numerator * right.m_denominator);
                result.m_denominator = checked(left.m_denominator * right.m_numerator);
            }
            catch (OverflowException)
            {
                result = new Fraction();
                return false;
            }
            result.Simplify();
            return true;
        }

        //============== Unary ============//
        public static Fraction Minus(Fraction value)
        {
            value.m_numerator = -value.m_numerator;
            return value;
        }

        public static Fraction Abs(Fraction value)
        {
            value.m_numerator = SSMath.Abs(value.m_numerator);
            value.m_denominator = SSMath.Abs(value.m_denominator);
            return value;
        }

        public static Fraction Inverse(Fraction value)
        {
            // The sign stays on whichever field held it, so -1/2 becomes 2/-1 until Simplify is
            // called.
            SS.Swap(ref value.m_numerator, ref value.m_denominator);
            return value;
        }

        
        //------------------------------------------------------//
        #endregion //  Public Static Func

        #region Private Func
        //------------------------------------------------------//
        //============ Private ===============//
        bool BinaryGCD(out Int64 value)
        {
            // Stein's binary GCD on the magnitudes, with a as the smaller one. gcd(0, b) is b.
            // When both are 0 the result is 0 and the method returns false, so Simplify skips the
            // division.
            Int64 absNum, absDen;
            absNum = SSMath.Abs(m_numerator);
            absDen = SSMath.Abs(m_denominator);

            Int64 a = System.Math.Min(absNum, absDen);
            Int64 b = System.Math.Max(absNum, absDen);

            if (a == 0)
            {
                value = b;
            }
            else
            {
                // a != 0 && b != 0
                // 2 ^ n
                int x = 0;
                while (((a|b) & 1) == 0)   // ~xxxx0
                {
                    a >>= 1;
                    b >>= 1;
                    x++;
                }

                // The shared factors of 2 are already counted in x; any further 2s in a are not
                // common to both, so a is made odd.
                while ((a & 1) == 0)
                {
                    a >>= 1;
                }

                // now a or <a> is odd
                do
                {
                    // Each pass makes b odd, orders the pair so that a <= b, and sets b to b - a;
                    // the loop ends when b reaches 0. For 12 and 18, x = 1 leaves 6 and 9, and a
                    // becomes 3. Then b goes 9 → 6 → 3 → 0, so the result is 3 << 1 = 6.
                    while ((b & 1) == 0)
                    {
                        b >>= 1;
                    }
                    if (a > b)
                    {
                        SS.Swap(ref a, ref b);
                    }
                    b -= a;
                } while (b != 0);
                
                value = a << x;
            }
            // if (v == 0)  Div by 0!
            return (value != 0);
        }

        //------------------------------------------------------//
        #endregion //  Private Func

        #region Public Func
        //------------------------------------------------------//
        //=========== Normallized ===========//

        // ---------------------------------------------------- //
        public void Simplify()
        {
            // Divides both fields by the GCD, then moves a negative denominator's sign onto the
            // numerator, so 4/-6 becomes -2/3; 0/0 is left unchanged.
            Int64 gcd;
            if (BinaryGCD(out gcd))
            {
                m_numerator /= gcd;
                m_denominator /= gcd;
            }

            if (m_denominator < 0)
            {
                m_numerator = -m_numerator;
                m_denominator = -m_denominator;
            }
        }
        //------------------------------------------------------//
        #endregion //  Public Func
    }

    // ============================================================== //
    // ============================================================== //
    struct NumDegree : INumericData
    {
        /// <summary>
        /// The only state; it is filled through the explicit conversion from NumericData.
        /// </summary>
        NumericData m_data;
        public NumericData Data
        {
            get { return m_data; }
        }

        public E_NUMERIC_FORM Form
        {
            get { return E_NUMERIC_FORM.DEGREE; }
        }

        // Single
        public double DecimalData
        {
            get { return m_data.Decimal; }
        }

        // ============ Recalculate type ============//
        // Mix    --      Decimal
        public object FormData
        {
            get { return m_data.Decimal; }
        }

        // Single    Real == This
        public INumericData Real
        {
            get { return this; }
        }

        // Single    Imaginary == null
        public INumericData Imaginary
        {
            get { return null; }
        }

        // =========================== //
        public static explicit operator NumDegree(NumericData value)
        {
            NumDegree item;
            item.m_data = value;
            return item;
        }

        public INumericData Multiply(INumericData value)
        {
            // Each operation works on the NumericData of both sides and casts the result back, so
            // the result is a NumDegree whatever form the operand had.
            NumDegree result = (NumDegree)NumericData.Multiply(m_data, value.Data);
            return result;
        }

        public INumericData Divide(INumericData value)
        {
            NumDegree result = (NumDegree)NumericData.Divide(m_data, value.Data);
            return result;
        }

        public INumericData Add(INumericData value)
        {
            NumDegree result = (NumDegree)NumericData.Add(m_data, value.Data);
            return result;
        }

        public INumericData Subtract(INumericData value)
        {
            NumDegree result = (NumDegree)NumericData.Subtract(m_data, value.Data);
            return result;
        }

        public INumericData Minus()
        {
            NumDegree result = (NumDegree)NumericData.Minus(m_data);
            return result;
        }
    }

    // ============================================================== //
    struct DegreeFull
    {
        #region Field
        //-------------------------------------------------------//
        //  127.5678           hour   minute   second
        
        public const double NUM_BASE = 60.0;
        public const double NUM_BASE_SQUARE = 60.0 * 60.0;
        public const double TO_SECOND = 1.0 / NUM_BASE_SQUARE;
        public const double TO_MINUTE = 1.0 / NUM_BASE;
        
        /// <summary>
        /// All three parts are magnitudes with the sign kept in m_isMinus; m_hour holds the
        /// whole-number part of the split value.
        /// </summary>
        double m_hour;
        double m_minute;
        double m_second;
        bool m_isMinus;

        //-------------------------------------------------------//
        #endregion //  Field

        #region Property
        //-------------------------------------------------------//
        public double Hour
        {
            get { return m_hour; }
        }

        public double Minute
        {
            get { return m_minute; }
        }

        public double Second
        {
            get { return m_second; }
        }

        public bool IsMinus
        {
            get { return m_isMinus; }
        }

        //-------------------------------------------------------//
        #endregion //  Property

        #region Static
        //-------------------------------------------------------//

        public static bool Create(double value, out DegreeFull item)
        {
            // Seconds are taken first, so that minutes and the whole part come from what is left.
            // For 127.5678: 127.5678 * 3600 = 459244.08, and mod 60 gives 4.08 seconds. Then
            // (0.5678 - 4.08/3600) * 60 = 34 minutes, and 127.5678 - 34/60 - 4.08/3600 = 127,
            // giving 127, 34, 4.08.
            item.m_isMinus = value < 0;
            double absVal = System.Math.Abs(value);

            // 0.5678 * 3600 = 2030.4
            double second = absVal * NUM_BASE_SQUARE;
            second %= NUM_BASE;

            // Seconds keep 2 decimals; if rounding lifts 59.996 to 60, the modulo turns it into 0.
            item.m_second = System.Math.Round(second,2);
            if (item.m_second >= NUM_BASE)
            {
                item.m_second = item.m_second % NUM_BASE;
            }

            double minute = (absVal - System.Math.Truncate(absVal)) - item.m_second * TO_SECOND;
            minute *= NUM_BASE;

            item.m_minute = System.Math.Round(minute);
            if (item.m_minute >= NUM_BASE)
            {
                item.m_minute = item.m_minute % NUM_BASE;
            }
            // The whole part is absVal minus the rounded minutes and seconds, so a carry dropped
            // by the wraps above appears here: 1.99999999 gives 2, 0, 0.
            double hour = absVal - item.m_minute * TO_MINUTE - item.m_second * TO_SECOND;
            // Whole part is what is left after rounded minutes and seconds, then rounded to absorb
            // floating noise; a tiny negative rest would round to -0, so the magnitude is kept.
            item.m_hour = System.Math.Abs(System.Math.Round(hour));
            return !SSMath.IsMathError(item.m_hour);
        }

        static Fraction s_FRAC_BASE = Fraction.ConstCreate(60);
        static Fraction s_FRAC_BASE_SQUARE = Fraction.ConstCreate(60 * 60);

        /// <summary>
        /// Converts a minute or second amount to degrees and adds it to degree. A fraction operand,
        /// or a decimal that TryToConvertFromDecimal can express, is divided exactly by the
        /// Fraction base, so 30 minutes becomes 30/60 = 1/2. When no fraction is available or the
        /// division overflows, the double is multiplied by numSubConvertTo instead.
        /// </summary>
        static NumericData AddSubDegree(NumericData degree, NumericData subDegree,
            Fraction fracSubConvertBase, double numSubConvertTo)
        {
            bool isSubIntegerOrFrac = false;
            Fraction fracDegree;

            // Sub Fraction + Degree
            if (subDegree.IsFraction)
            {
                fracDegree = subDegree.FractionObj;
                isSubIntegerOrFrac = true;
            }
            // Sub Decimal + Degree 
            else if (Fraction.TryToConvertFromDecimal((subDegree).DecimalObj, out fracDegree))
            {
                isSubIntegerOrFrac = true;
            }
            Fraction resultFrac;
            if (isSubIntegerOrFrac && Fraction.Divide(fracDegree, fracSubConvertBase, out resultFrac))
            {
                return NumericData.Add(degree, NumericData.Create(resultFrac));
            }
            return NumericData.Add(degree, NumericData.Create(subDegree.DecimalObj * numSubConvertTo));
        }

        public static NumericData AddMinute(NumericData degree, NumericData minute)
        {
            return AddSubDegree(degree, minute, s_FRAC_BASE, TO_MINUTE);            
        }

        public static NumericData AddSecond(NumericData degree, NumericData second)
        {
            return AddSubDegree(degree, second, s_FRAC_BASE_SQUARE, TO_SECOND);
        }

        public static NumericData AddDegree(NumericData degree, NumericData otherDegree)
        {
            return NumericData.Add(degree, otherDegree);
        }
        //-------------------------------------------------------//
        #endregion // Static
    }

    /// <summary>
    /// Create must be used so that the resolver delegate is set before FormDegreeMix calls it for a
    /// part that was set. Being a struct, SetMin and SetSec change only the variable they are
    /// called on.
    /// </summary>
    struct DegreeMixExtraInfo
    {
        NumberKeyExtraInfo m_min;
        NumberKeyExtraInfo m_sec;

        // DataLoader.InputNumberPool.GetInputKeyNumber
        Func<NumberKeyExtraInfo, INumericData> m_funcGetInputKeyNumber;

        // allow  Minute & Second  NULL !
        bool m_isMinExist;
        /// <summary>
        /// An unset part is skipped, not resolved, so its NumberKeyExtraInfo is never read.
        /// </summary>
        bool m_isSecExist;

        public void SetMin(NumberKeyExtraInfo value)
        {
            m_min = value;
            m_isMinExist = true;
        }

        public void SetSec(NumberKeyExtraInfo value)
        {
            m_sec = value;
            m_isSecExist = true;
        }

        /// <summary>
        /// Sums only the minute and second shares, as degrees, starting from zero, with minutes
        /// added first. With 30 minutes and 36 seconds set, the result is worth 1/2 + 1/100 = 0.51
        /// degree.
        /// </summary>
        public NumericData FormDegreeMix()
        {
            NumericData degree = NumericData.Zero;
            if (m_isMinExist)
            {
                degree = DegreeFull.AddMinute(degree, 
                    m_funcGetInputKeyNumber(m_min).Data);
            }

            if (m_isSecExist)
            {
                degree = DegreeFull.AddSecond(degree, 
                    m_funcGetInputKeyNumber(m_sec).Data);
            }
            return degree;
        }

        public static DegreeMixExtraInfo Create(
            Func<NumberKeyExtraInfo, INumericData> funcGetInputKeyNumber)
        {
            DegreeMixExtraInfo item = new DegreeMixExtraInfo();
            item.m_funcGetInputKeyNumber = funcGetInputKeyNumber;

            item.m_min = new NumberKeyExtraInfo();
            item.m_sec = new NumberKeyExtraInfo();
            item.m_isMinExist = false;
            item.m_isSecExist = false;

            return item;
        }
    }

    // ============================================================== //
    // ============================================================== //
}
