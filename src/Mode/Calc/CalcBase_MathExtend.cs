/*
 * Provides the calculator's extended operations: lookups of fixed constants, unit-prefix scaling,
 * a table of unit conversions, angle-unit conversion and mixed degree entry. The static
 * constructor fills three lookup arrays once. The public methods cast their object argument to an
 * int index into these arrays and apply the entry to the first operand, arr[LEFT]. Conversions are
 * stored as IConvert objects. These are either a fixed multiplying factor or a wrapped function,
 * so linear and offset conversions share one table.
 */
using System;
using System.Text;

namespace Calculator.Mode.Calc
{
    internal static class CalcBase_MathExtend
    {
        /// <summary>
        /// Position of the only operand these methods read from the operand array.
        /// </summary>
        private const int LEFT = 0;

        /// <summary>
        /// Multipliers for unit prefixes: slots 0–9 are positive powers of ten, 10–19 the matching
        /// negative powers, 20–27 powers of 1024.
        /// </summary>
        private static INumericData[] s_arrConvPrefxFactor;
        /// <summary>
        /// Conversion objects in forward/inverse pairs: an even slot converts one way and the next
        /// odd slot converts back.
        /// </summary>
        private static IConvert[] s_arrConv;

        /// <summary>
        /// Hands out the array itself, so a caller can read or overwrite the stored factors.
        /// </summary>
        public static INumericData[] ArrConvPrefxFactor { get { return s_arrConvPrefxFactor; } }

        /// <summary>
        /// Forty values read by ConstTable by position, so the order of assignments below is the
        /// lookup key.
        /// </summary>
        private static double[] s_arrConst;

        static CalcBase_MathExtend()
        {
            InitArrConst();
            InitArrConvPrefx();
            InitArrConv();
        }

        private static void InitArrConst()
        {
            double[] array = new double[40];
            // Starting at -1 makes the first pre-increment write slot 0; the forty assignments
            // fill slots 0–39 exactly.
            int idx = -1;
            array[++idx] = 1.67262192369e-27;
            array[++idx] = 1.67492749804e-27;
            array[++idx] = 9.1093837015e-31;
            array[++idx] = 1.883531627e-28;
            array[++idx] = 5.29177210903e-11;
            array[++idx] = 6.62607015e-34;
            array[++idx] = 5.0507837461e-27;
            array[++idx] = 9.2740100783e-24;
            array[++idx] = 1.054571817e-34;
            array[++idx] = 0.0072973525693;
            array[++idx] = 2.8179403262e-15;
            array[++idx] = 2.42631023867e-12;
            array[++idx] = 2.6752218744e+08;
            array[++idx] = 1.32140985539e-15;
            array[++idx] = 1.31959090581e-15;
            array[++idx] = 1.097373156816e+07;
            array[++idx] = 1.6605390666e-27;
            array[++idx] = 1.41060679736e-26;
            array[++idx] = -9.2847647043e-24;
            array[++idx] = -9.6623651e-27;
            array[++idx] = -4.4904483e-26;
            array[++idx] = 96485.33212;
            array[++idx] = 1.602176634e-19;
            array[++idx] = 6.02214076e+23;
            array[++idx] = 1.380649e-23;
            array[++idx] = 0.02241396954;
            array[++idx] = 8.314462618;
            array[++idx] = 2.99792458e+08;
            array[++idx] = 3.741771852e-16;
            array[++idx] = 0.01438776877;
            array[++idx] = 5.670374419e-08;
            array[++idx] = 8.8541878128e-12;
            array[++idx] = 1.25663706212e-06;
            array[++idx] = 2.067833848e-15;
            array[++idx] = 9.80665;
            array[++idx] = 7.748091729e-05;
            array[++idx] = 376.730313668;
            array[++idx] = 273.15;
            array[++idx] = 6.6743e-11;
            array[++idx] = 101325;
            s_arrConst = array;
        }
        private static void InitArrConvPrefx()
        {
            s_arrConvPrefxFactor = new INumericData[28];
            // 10の乗数
            {
                // Exponents go 1, 2, 3, then step by 3 up to 24, so slot 3 holds 10^6 and slot 9
                // holds 10^24.
                int pow = 10;
                int idx = 0;
                s_arrConvPrefxFactor[0] = FactConvPrefx(pow, ++idx);
                s_arrConvPrefxFactor[1] = FactConvPrefx(pow, ++idx);
                s_arrConvPrefxFactor[2] = FactConvPrefx(pow, ++idx);
                s_arrConvPrefxFactor[3] = FactConvPrefx(pow, idx += 3);
                s_arrConvPrefxFactor[4] = FactConvPrefx(pow, idx += 3);
                s_arrConvPrefxFactor[5] = FactConvPrefx(pow, idx += 3);
                s_arrConvPrefxFactor[6] = FactConvPrefx(pow, idx += 3);
                s_arrConvPrefxFactor[7] = FactConvPrefx(pow, idx += 3);
                s_arrConvPrefxFactor[8] = FactConvPrefx(pow, idx += 3);
                s_arrConvPrefxFactor[9] = FactConvPrefx(pow, idx += 3);
                // Resetting to 0 mirrors the positive series: slot 10 is 10^-1, slot 13 is 10^-6,
                // slot 19 is 10^-24.
                idx = 0;
                s_arrConvPrefxFactor[10] = FactConvPrefx(pow, --idx);
                s_arrConvPrefxFactor[11] = FactConvPrefx(pow, --idx);
                s_arrConvPrefxFactor[12] = FactConvPrefx(pow, --idx);
                s_arrConvPrefxFactor[13] = FactConvPrefx(pow, idx -= 3);
                s_arrConvPrefxFactor[14] = FactConvPrefx(pow, idx -= 3);
                s_arrConvPrefxFactor[15] = FactConvPrefx(pow, idx -= 3);
                s_arrConvPrefxFactor[16] = FactConvPrefx(pow, idx -= 3);
                s_arrConvPrefxFactor[17] = FactConvPrefx(pow, idx -= 3);
                s_arrConvPrefxFactor[18] = FactConvPrefx(pow, idx -= 3);
                s_arrConvPrefxFactor[19] = FactConvPrefx(pow, idx -= 3);
            }
            // 2の乗数
            {
                // Consecutive powers of 1024: slot 20 is 1024, slot 21 is 1048576, up to slot 27
                // at 1024^8 = 2^80.
                int pow = 1024;
                int idx = 0;
                s_arrConvPrefxFactor[20] = FactConvPrefx(pow, ++idx);
                s_arrConvPrefxFactor[21] = FactConvPrefx(pow, ++idx);
                s_arrConvPrefxFactor[22] = FactConvPrefx(pow, ++idx);
                s_arrConvPrefxFactor[23] = FactConvPrefx(pow, ++idx);
                s_arrConvPrefxFactor[24] = FactConvPrefx(pow, ++idx);
                s_arrConvPrefxFactor[25] = FactConvPrefx(pow, ++idx);
                s_arrConvPrefxFactor[26] = FactConvPrefx(pow, ++idx);
                s_arrConvPrefxFactor[27] = FactConvPrefx(pow, ++idx);
            }
        }
        /// <summary>
        /// Raises pow to value as a double with Math.Pow and wraps it as a NumDecimal.
        /// </summary>
        private static INumericData FactConvPrefx(int pow, int value)
        {
            return NumDecimal.Create(Math.Pow(pow, value));
        }
        /// <summary>
        /// Wraps a function so offset conversions can sit in the same IConvert slots as factor
        /// conversions.
        /// </summary>
        private static CustomConvert C(Func<INumericData, INumericData> func)
        { return new CustomConvert(func); }
        private static void InitArrConv()
        {
            s_arrConv = new IConvert[40];
            {
                // 変換テーブル
                int idx = -1;
                InitConvTablePairFrac(ref idx, 127, 50);            // inchからcentimeter
                InitConvTablePairFrac(ref idx, 381, 1250);          // footからmeter
                InitConvTablePairFrac(ref idx, 1143, 1250);         // yardからmeter
                InitConvTablePairFrac(ref idx, 25146, 15625);       // mileからkilometer
                InitConvTablePairFrac(ref idx, 1852);               // nautical_mileからmeter
                InitConvTablePairDeci(ref idx, 4046.8564224);       // acreからsquare_meter
                InitConvTablePairFrac(ref idx, 473176473, 125000000);  // gallon(US)からliter
                InitConvTablePairFrac(ref idx, 454609, 100000);        // gallon(UK)からliter
                InitConvTablePairDeci(ref idx, 3.085677581491367e+13);   // parsecからkilometer

                InitConvTablePairFrac(ref idx, 5, 18);
                InitConvTablePairDeci(ref idx, 28.349523125);       // ounceからgram
                InitConvTablePairFrac(ref idx, 45359237, 100000000);   // poundからkilogram
                InitConvTablePairFrac(ref idx, 101325, 1);   // atmosphereからpascal
                InitConvTablePairFrac(ref idx, 166653, 1250);   // torrからpascal
                InitConvTablePairDeci(ref idx, 0.7456998715822702); // horsepowerからkilowatt
                InitConvTablePairFrac(ref idx, 196133, 2);
                InitConvTablePairFrac(ref idx, 196133, 20000);
                InitConvTablePairFrac(ref idx, 6894757, 1000000);   // psiからkilopascal

                // Temperature needs an offset as well as a scale, which a single factor can't
                // express, so slots 36 and 37 hold functions instead.
                s_arrConv[++idx] = C(new Func<INumericData, INumericData>(ConvertFahToCel));
                s_arrConv[++idx] = C(new Func<INumericData, INumericData>(ConvertCelToFah));
                // This last pair fills slots 38 and 39, which completes the 40-slot array; one
                // more entry would overrun it.
                InitConvTablePairFrac(ref idx, 5000, 20929);
            }
        }

        private static void InitConvTablePair(ref int idx, NumericData data)
        {
            // Arguments are evaluated left to right, so the forward factor takes the lower slot
            // and its inverse the next one, and idx ends on the second slot.
            FactorConvert.CreateConvert(out s_arrConv[++idx], out s_arrConv[++idx], (NumDecimal)data);
        }
        private static void InitConvTablePairDeci(ref int idx, double value)
        { InitConvTablePair(ref idx, NumericData.Create(value)); }
        /// <summary>
        /// The denominator defaults to 1, so a whole-number factor such as 1852 needs only the
        /// numerator.
        /// </summary>
        private static void InitConvTablePairFrac(ref int idx, long numerator, long denominator = 1L)
        { InitConvTablePair(ref idx, NumericData.Create(Fraction.ConstCreate(numerator, denominator))); }

        /// <summary>
        /// Computes (F − 32) ÷ 9/5; for example 212 gives 180 ÷ 1.8 = 100.
        /// </summary>
        private static INumericData ConvertFahToCel(INumericData pLeft)
        { return SMathBasic.DIV(SMathBasic.SUBTRACT(pLeft, (NumDecimal)NumericData.Create(Fraction.ConstCreate(32, 1))), (NumDecimal)NumericData.Create(Fraction.ConstCreate(9, 5))); }
        /// <summary>
        /// Computes C × 9/5 + 32; for example 100 gives 180 + 32 = 212.
        /// </summary>
        private static INumericData ConvertCelToFah(INumericData pLeft)
        { return SMathBasic.ADD(SMathBasic.MULT(pLeft, (NumDecimal)NumericData.Create(Fraction.ConstCreate(9, 5))), (NumDecimal)NumericData.Create(Fraction.ConstCreate(32, 1))); }

        /// <summary>
        /// idx must unbox to an int in 0–39; each call wraps the stored double in a new NumDecimal.
        /// </summary>
        public static INumericData ConstTable(object idx)
        { return NumDecimal.Create(s_arrConst[(int)idx]); }
        /// <summary>
        /// Applies the converter at idx to arr[LEFT]; an even index converts forward and the odd
        /// index after it converts back.
        /// </summary>
        public static INumericData CONV_TABLE(object idx, INumericData[] arr)
        { return s_arrConv[(int)idx].Convert(arr[LEFT]); }
        /// <summary>
        /// Scales the operand by the stored factor; for example index 3 (10^6) turns 2 into
        /// 2,000,000, and index 20 turns 2 into 2048.
        /// </summary>
        public static INumericData CONV_PREFIX(object idx, INumericData[] arr)
        { return SMathBasic.MULT(arr[LEFT], s_arrConvPrefxFactor[(int)idx]); }

        /// <summary>
        /// idx names the unit the operand is in, and the result comes out in DataLoader.AngleUnit,
        /// which is read on every call. The work is done in double through DecimalData, and the
        /// result is always a NumDecimal.
        /// </summary>
        public static INumericData DRG(object idx, INumericData[] arr)
        {
            // Each constant turns a value in the first unit into the second; for example 90 ×
            // mathDToR ≈ 1.5708.
            const double mathDToR = 0.017453292519943295;
            const double mathDToGred = 1.1111111111111112;

            const double mathRToD = 57.29577951308232;
            const double mathRToGred = 63.66197723675813;

            const double mathGredToD = 0.9;
            const double mathGredToR = 0.015707963267948967;

            double d = arr[LEFT].DecimalData;
            double result;
            E_ANGLE_UNIT fromUnit = (E_ANGLE_UNIT)idx;
            // An unrecognised source unit is handled as degrees, and an unrecognised current unit
            // likewise falls to the degree branch.
            switch (fromUnit)
            {
                case E_ANGLE_UNIT.RADIAN:
                    switch (DataLoader.AngleUnit)
                    {
                        default:
                        case E_ANGLE_UNIT.DEGREE:
                            // For example, π radians with degrees as the current unit gives about
                            // 180.
                            result = d * mathRToD;
                            break;
                        case E_ANGLE_UNIT.RADIAN:
                            result = d;
                            break;
                        case E_ANGLE_UNIT.GRADIAN:
                            result = d * mathRToGred;
                            break;
                    }
                    break;
                case E_ANGLE_UNIT.GRADIAN:
                    switch (DataLoader.AngleUnit)
                    {
                        default:
                        case E_ANGLE_UNIT.DEGREE:
                            // For example, 100 gradians with degrees as the current unit gives 90.
                            result = d * mathGredToD;
                            break;
                        case E_ANGLE_UNIT.RADIAN:
                            result = d * mathGredToR;
                            break;
                        case E_ANGLE_UNIT.GRADIAN:
                            result = d;
                            break;
                    }
                    break;
                case E_ANGLE_UNIT.DEGREE:
                default:
                    switch (DataLoader.AngleUnit)
                    {
                        default:
                        case E_ANGLE_UNIT.DEGREE:
                            result = d;
                            break;
                        case E_ANGLE_UNIT.RADIAN:
                            result = d * mathDToR;
                            break;
                        case E_ANGLE_UNIT.GRADIAN:
                            result = d * mathDToGred;
                            break;
                    }
                    break;
            }
            INumericData data = NumDecimal.Create(result);
            return data;
        }

        public static INumericData DEGREE_MIX(object extraInfo, INumericData[] arr)
        {
            // extraInfo must be a DegreeMixExtraInfo, or the cast throws InvalidCastException; its
            // mixed degree value is combined with the operand's data by DegreeFull.AddDegree.
            DegreeMixExtraInfo info = (DegreeMixExtraInfo)extraInfo;
            return (NumDegree)DegreeFull.AddDegree(info.FormDegreeMix(), arr[LEFT].Data);
        }
        /// <summary>
        /// Lets the conversion table hold factor-based and function-based converters side by side.
        /// </summary>
        private interface IConvert
        {
            INumericData Convert(INumericData pLeft);
        }
        /// <summary>
        /// A linear conversion that multiplies its input by a fixed factor.
        /// </summary>
        private class FactorConvert : IConvert
        {
            private INumericData m_factor;
            public FactorConvert(INumericData value)
            { m_factor = value; }
            public INumericData Convert(INumericData pLeft)
            { return SMathBasic.MULT(pLeft, m_factor); }
            /// <summary>
            /// Builds the forward converter and its reciprocal from one factor; X_INVERSE runs once
            /// here rather than on every conversion.
            /// </summary>
            public static void CreateConvert(out IConvert item, out IConvert itemInv, INumericData pLeft)
            {
                item = new FactorConvert(pLeft);
                itemInv = new FactorConvert(SMathBasic.X_INVERSE(pLeft));
            }
        }
        /// <summary>
        /// A conversion done by an arbitrary function, used where a plain factor does not fit.
        /// </summary>
        private class CustomConvert : IConvert
        {
            private Func<INumericData, INumericData> m_funcConv;
            public CustomConvert(Func<INumericData, INumericData> funcConv)
            { m_funcConv = funcConv; }
            public INumericData Convert(INumericData pLeft)
            { return m_funcConv(pLeft); }
        }
    }
}
