/*
 * Drives the calculator in CMPLX mode through Keypad and checks complex arithmetic, polar entry
 * and conversion, arg, abs and conjugate, rounding, both division branches and the errors for
 * real-only operations. Cmplx makes a fresh keypad, selects the mode and types a space-separated
 * string of short key names. Names translates those short names into button names, so later
 * presses on the same keypad use the same short forms. Many tests read the real part or magnitude
 * first, then press S = to see the imaginary part or the angle of the same result.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Calculator.Tests
{
    public class ComplexTests
    {
        /// <summary>
        /// Short key name to button name. A token missing from this table is taken as a digit, so
        /// every digit has to be its own token.
        /// </summary>
        private static readonly Dictionary<string, string> s_keys = new Dictionary<string, string>
        {
            ["+"] = "btn_g0_op_add", ["-"] = "btn_g0_op_sub", ["×"] = "btn_g0_op_mul", ["÷"] = "btn_g0_op_div",
            ["="] = "btn_g0_op_equal", ["i"] = "btn_g1_eng", ["("] = "btn_g1_parenthesis_a", [")"] = "btn_g1_parenthesis_b",
            ["S"] = "img_g1_shift", ["(−)"] = "btn_g1_minus", [","] = "btn_g1_comma", ["√"] = "btn_g1_root",
            ["^"] = "btn_g1_circumflex", ["sin"] = "btn_g1_sin", ["log"] = "btn_g1_log", ["AC"] = "btn_g0a_ac",
            ["MODE"] = "img_g1_mode", ["▶"] = "dpad_btn_right", ["ALPHA"] = "img_g1_alpha", ["."] = "btn_g0_dot",
        };

        /// <summary>
        /// A keypad in CMPLX mode; keys are typed in the short forms of JOBS.md (S = SHIFT).
        /// </summary>
        private static Keypad Cmplx(string keys) => new Keypad().Type("img_g1_mode btn_g0_num2").Type(Names(keys));

        /// <summary>
        /// Splits on single spaces and maps each token. For example "( 1 + 2 i )" becomes
        /// btn_g1_parenthesis_a btn_g0_num1 btn_g0_op_add btn_g0_num2 btn_g1_eng
        /// btn_g1_parenthesis_b.
        /// </summary>
        private static string Names(string keys) =>
            string.Join(" ", keys.Split(' ').Select(k => s_keys.TryGetValue(k, out var n) ? n : "btn_g0_num" + k));

        /// <summary>
        /// Setup keys that make r∠θ the default result form, as the indicator check below confirms.
        /// The trailing space lets more short keys follow straight on.
        /// </summary>
        private const string PolarSetting = "MODE MODE MODE MODE MODE MODE 1 ▶ 2 ";

        [Fact]
        public void C1_ComplexArithmeticShowsRealThenImaginaryPart()
        {
            var calc = Cmplx("( 1 + 2 i ) × ( 3 + 4 i ) =");
            Assert.Equal("-5.", calc.Result);
            Assert.Contains("R⇔I", calc.Indicators);
            calc.Type(Names("S ="));
            Assert.Equal("10. i", calc.Result);
            // (1+2i)/(3+4i) = (1+2i)(3−4i)/25 = (11+2i)/25 = 0.44+0.08i.
            calc.Type(Names("AC ( 1 + 2 i ) ÷ ( 3 + 4 i ) ="));
            Assert.Equal("0.44", calc.Result);
            calc.Type(Names("S ="));
            Assert.Equal("0.08 i", calc.Result);
        }

        [Fact]
        public void C2_PolarEntryAndConversionToPolarForm()
        {
            // S (−) enters the angle. 2∠30 in degrees gives 2·cos30 = 1.732050808 and 2·sin30 = 1.
            var calc = Cmplx("2 S (−) 3 0 =");
            Assert.Equal("1.732050808", calc.Result);
            calc.Type(Names("S ="));
            Assert.Equal("1. i", calc.Result);
            // S + just before = asks for polar form. |1+i| = √2, and the angle 45 shows after S =.
            calc.Type(Names("AC 1 + i S + ="));
            Assert.Equal("1.414213562", calc.Result);
            calc.Type(Names("S ="));
            Assert.Equal("∠ 45.", calc.Result);
        }

        [Fact]
        public void C3_ArgAbsConjgAndRootOfNegative()
        {
            // S (, S ) and S , act on the bracketed value: arg(1+i) = 45, |3+4i| = 5, and the
            // conjugate of 3+4i is 3−4i.
            Assert.Equal("45.", Cmplx("S ( ( 1 + i ) =").Result);
            Assert.Equal("5.", Cmplx("S ) ( 3 + 4 i ) =").Result);
            var calc = Cmplx("S , ( 3 + 4 i ) =");
            Assert.Equal("3.", calc.Result);
            Assert.Equal("-4. i", calc.Type(Names("S =")).Result);
            // The root of a negative real gives an imaginary result in this mode instead of an
            // error.
            Assert.Equal("2. i", Cmplx("√ (−) 4 =").Result);
        }

        [Fact]
        public void C4_RealOnlyFunctionOfComplexIsMathError()
        {
            Assert.Contains("Math ERROR", Cmplx("sin ( 1 + i ) =").Input);
        }

        [Fact]
        public void RndRoundsHalvesOfBothPartsAwayFromZero()
        {
            // ALPHA 0 starts a function that takes a value and a place count. Each part of
            // 2.5+0.5i is rounded to 0 places away from zero, giving 3 and 1.
            var calc = Cmplx("ALPHA 0 2 . 5 + 0 . 5 i , 0 ) =");
            Assert.Equal("3.", calc.Result);
            Assert.Equal("1. i", calc.Type(Names("S =")).Result);
        }

        /// <summary>
        /// (1+2i)/(4+3i) = (10+5i)/25 = 0.4+0.2i, and (1+2i)/i = 2−i. One divisor has the larger
        /// real part and the other a zero real part, so each branch runs.
        /// </summary>
        [Theory]
        [InlineData("( 1 + 2 i ) ÷ ( 4 + 3 i ) =", "0.4", "0.2 i")]
        [InlineData("( 1 + 2 i ) ÷ i =", "2.", "-1. i")]
        public void DivisionTakesEitherBranchBySizeOfDivisorParts(string keys, string real, string imaginary)
        {
            var calc = Cmplx(keys);
            Assert.Equal(real, calc.Result);
            Assert.Equal(imaginary, calc.Type(Names("S =")).Result);
        }

        [Fact]
        public void DivisionOfComplexByZeroIsMathError()
        {
            Assert.Contains("Math ERROR", Cmplx("( 1 + i ) ÷ 0 =").Input);
        }

        [Fact]
        public void SetupPolarFormDecidesResultFormUnlessForcedForThatCalculation()
        {
            // With polar set in setup, |−5+10i| = √125 = 11.18033989. S − before = forces
            // rectangular form for that calculation only. The next plain calculation, 1+i, is
            // polar again at √2.
            var calc = Cmplx(PolarSetting + "( 1 + 2 i ) × ( 3 + 4 i ) =");
            Assert.Contains("r∠θ", calc.Indicators);
            Assert.Equal("11.18033989", calc.Result);
            calc.Type(Names("AC ( 1 + 2 i ) × ( 3 + 4 i ) S - ="));
            Assert.Equal("-5.", calc.Result);
            calc.Type(Names("AC 1 + i ="));
            Assert.Equal("1.414213562", calc.Result);
        }

        [Fact]
        public void FormKeyBeforeTheEndIsSyntaxError()
        {
            // A form key anywhere but directly before = is rejected.
            Assert.Contains("Syntax ERROR", Cmplx("1 + i S + + 1 =").Input);
        }

        [Fact]
        public void ImaginaryViewStaysWithItsResultOnly()
        {
            // After S = shows the imaginary part, AC and a new calculation show the new real part
            // 2, not the imaginary part 3.
            var calc = Cmplx("( 1 + 2 i ) × ( 3 + 4 i ) = S = AC 2 + 3 i =");
            Assert.Equal("2.", calc.Result);
        }

        /// <summary>
        /// log of a complex value, a complex exponent and a complex magnitude in ∠ entry each give
        /// Math ERROR.
        /// </summary>
        [Theory]
        [InlineData("log ( 1 + i ) =")]
        [InlineData("2 ^ i =")]
        [InlineData("i S (−) 3 0 =")]
        public void RealOnlyOperandsRejectComplexValues(string keys)
        {
            Assert.Contains("Math ERROR", Cmplx(keys).Input);
        }
    }
}
