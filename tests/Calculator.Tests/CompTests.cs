/*
 * Checks COMP-mode evaluation through the in-process Keypad. Each test types a formula as key
 * words, usually with equals appended, and compares the Result line, an Input line that shows an
 * error or prompt, or a popup. Facts chain several steps on one keypad when a later step reads
 * state from an earlier one, such as a stored variable or a toggled display. The tests after B16
 * cover percent, precedence, implied multiplication and the error paths.
 */
using System.Linq;
using Xunit;

namespace Calculator.Tests
{
    /// <summary>
    /// COMP jobs B2-B16 of JOBS.md, then the rules and error paths they rest on.
    /// </summary>
    public class CompTests
    {
        /// <summary>
        /// Four mode presses reach the angle page; 2 picks radians and 3 picks grads.
        /// </summary>
        private const string Rad = "img_g1_mode img_g1_mode img_g1_mode img_g1_mode btn_g0_num2 ";
        private const string Gra = "img_g1_mode img_g1_mode img_g1_mode img_g1_mode btn_g0_num3 ";
        /// <summary>
        /// Alpha with the right-parenthesis key types the variable X, which B12 shows on the Input
        /// line.
        /// </summary>
        private const string X = "img_g1_alpha btn_g1_parenthesis_b ";

        /// <summary>
        /// Each call starts from a new Keypad.
        /// </summary>
        private static Keypad Run(string keys) => new Keypad().Type(keys);

        /// <summary>
        /// 1⌟2 + 1⌟3 = 5⌟6. The fraction key toggles between 0.833333333 and 5⌟6, and shift with it
        /// turns mixed 2⌟1⌟3 into improper 7⌟3.
        /// </summary>
        [Fact]
        public void B2_FractionsAddAndSwitchToDecimalAndImproper()
        {
            var calc = Run("btn_g0_num1 btn_g1_fraction_abc btn_g0_num2 btn_g0_op_add btn_g0_num1 btn_g1_fraction_abc btn_g0_num3 btn_g0_op_equal");
            Assert.Equal("5⌟6", calc.Result);
            Assert.Equal("0.833333333", calc.Type("btn_g1_fraction_abc").Result);
            Assert.Equal("5⌟6", calc.Type("btn_g1_fraction_abc").Result);
            calc.Type("btn_g0a_ac btn_g0_num2 btn_g1_fraction_abc btn_g0_num1 btn_g1_fraction_abc btn_g0_num3 btn_g0_op_equal img_g1_shift btn_g1_fraction_abc");
            Assert.Equal("7⌟3", calc.Result);
        }

        /// <summary>
        /// Rows cover √2, the cube root of 27 by shift √, 2^10 = 1,024, 4⁻¹ = 0.25, and 3³ = 27 by
        /// shift x². Shift ^ is the x-th root: the 3rd root of 8⌟27 is 2⌟3, kept as a fraction.
        /// </summary>
        [Theory]
        [InlineData("btn_g1_root btn_g0_num2", "1.414213562")]
        [InlineData("img_g1_shift btn_g1_root btn_g0_num2 btn_g0_num7", "3.")]
        [InlineData("btn_g0_num2 btn_g1_circumflex btn_g0_num1 btn_g0_num0", "1,024.")]
        [InlineData("btn_g0_num4 btn_g1_x_neg1", "0.25")]
        [InlineData("btn_g0_num3 img_g1_shift btn_g1_x2", "27.")]
        [InlineData("btn_g0_num3 img_g1_shift btn_g1_circumflex btn_g1_parenthesis_a btn_g0_num8 btn_g1_fraction_abc btn_g0_num2 btn_g0_num7 btn_g1_parenthesis_b", "2⌟3")]
        public void B3_PowersAndRoots(string keys, string result)
        {
            Assert.Equal(result, Run(keys + " btn_g0_op_equal").Result);
        }

        /// <summary>
        /// log 100 = 2, ln e = 1 with alpha ln typing e, 10^3 by shift log, and e^1 by shift ln.
        /// </summary>
        [Theory]
        [InlineData("btn_g1_log btn_g0_num1 btn_g0_num0 btn_g0_num0", "2.")]
        [InlineData("btn_g1_ln img_g1_alpha btn_g1_ln", "1.")]
        [InlineData("img_g1_shift btn_g1_log btn_g0_num3", "1,000.")]
        [InlineData("img_g1_shift btn_g1_ln btn_g0_num1", "2.718281828")]
        public void B4_LogarithmsAndExponentials(string keys, string result)
        {
            Assert.Equal(result, Run(keys + " btn_g0_op_equal").Result);
        }

        /// <summary>
        /// In degrees, sin 30 = 0.5 and tan⁻¹ 1 = 45. In radians, cos π = -1 and cos⁻¹ -1 = π, with
        /// shift exp typing π. In grads, sin 100 = 1 and sin⁻¹ 1 = 100.
        /// </summary>
        [Theory]
        [InlineData("btn_g1_sin btn_g0_num3 btn_g0_num0", "0.5")]
        [InlineData("img_g1_shift btn_g1_tan btn_g0_num1", "45.")]
        [InlineData(Rad + "btn_g1_cos img_g1_shift btn_g0_exp", "-1.")]
        [InlineData(Rad + "img_g1_shift btn_g1_cos btn_g1_minus btn_g0_num1", "3.141592654")]
        [InlineData(Gra + "btn_g1_sin btn_g0_num1 btn_g0_num0 btn_g0_num0", "1.")]
        [InlineData(Gra + "img_g1_shift btn_g1_sin btn_g0_num1", "100.")]
        public void B5_TrigonometryInDegRadGra(string keys, string result)
        {
            Assert.Equal(result, Run(keys + " btn_g0_op_equal").Result);
        }

        /// <summary>
        /// The hyp key gives sinh 1 and, with shift, cosh⁻¹ 2.
        /// </summary>
        [Theory]
        [InlineData("btn_g1_hyp btn_g1_sin btn_g0_num1", "1.175201194")]
        [InlineData("btn_g1_hyp img_g1_shift btn_g1_cos btn_g0_num2", "1.316957897")]
        public void B6_Hyperbolic(string keys, string result)
        {
            Assert.Equal(result, Run(keys + " btn_g0_op_equal").Result);
        }

        /// <summary>
        /// 1°20'30" + 2°45' carries 65 minutes into 1°5', giving 4°5'30". Shift ° turns it into 4 +
        /// 5/60 + 30/3600 = 4.091666667.
        /// </summary>
        [Fact]
        public void B7_DegreesMinutesSecondsAddAndTurnDecimal()
        {
            var calc = Run("btn_g0_num1 btn_g1_degree btn_g0_num2 btn_g0_num0 btn_g1_degree btn_g0_num3 btn_g0_num0 btn_g1_degree " +
                           "btn_g0_op_add btn_g0_num2 btn_g1_degree btn_g0_num4 btn_g0_num5 btn_g1_degree btn_g0_op_equal");
            Assert.Equal("4°5°30.", calc.Result);
            Assert.Equal("4.091666667", calc.Type("img_g1_shift btn_g1_degree").Result);
        }

        /// <summary>
        /// ENG rewrites 12345 with an exponent of 03; shift 6 types the k prefix, so 5k is 5,000.
        /// </summary>
        [Fact]
        public void B8_EngNotationAndUnitPrefix()
        {
            var calc = Run("btn_g0_num1 btn_g0_num2 btn_g0_num3 btn_g0_num4 btn_g0_num5 btn_g0_op_equal btn_g1_eng");
            Assert.Equal("12.345 x10^03", calc.Result);
            calc.Type("btn_g0a_ac btn_g0_num5 img_g1_shift btn_g0_num6 btn_g0_op_equal");
            Assert.Equal("5k", calc.Input);
            Assert.Equal("5,000.", calc.Result);
        }

        /// <summary>
        /// Shift RCL stores 7 in A, shown as 7→A, and alpha A recalls it, giving 21 for A×3;
        /// storing to A does not light M. M+ adds 5 and 3, and shift M+ subtracts 2, so the popup
        /// reports M=6 and RCL M+ reads 6 back.
        /// </summary>
        [Fact]
        public void B9_StoreRecallAndMemory()
        {
            var calc = Run("btn_g0_num7 img_g1_shift btn_g1_rcl btn_g1_minus");
            Assert.Equal("7{ARROW_RIGHT}A", calc.Input);
            Assert.Equal("21.", calc.Type("btn_g0a_ac img_g1_alpha btn_g1_minus btn_g0_op_mul btn_g0_num3 btn_g0_op_equal").Result);
            Assert.DoesNotContain("M", calc.Indicators);
            calc.Type("btn_g0a_ac btn_g0_num5 btn_g1_m_plus btn_g0_num3 btn_g1_m_plus btn_g0_num2 img_g1_shift btn_g1_m_plus");
            Assert.Equal("M=6", calc.Phone.Popup());
            Assert.StartsWith("M ", calc.Indicators);
            Assert.Equal("6.", calc.Type("btn_g0a_ac btn_g1_rcl btn_g1_m_plus").Result);
        }

        /// <summary>
        /// 5! = 120, 5P2 = 20, 5C2 = 10, Abs -3 = 3, and 7 with 3 leaves remainder 1. Int -2.5 is
        /// -2, and Rnd to 2 places takes 7.777 to 7.78 and 0.125 to 0.13.
        /// </summary>
        [Theory]
        [InlineData("btn_g0_num5 img_g1_shift btn_g1_x_neg1", "120.")]
        [InlineData("btn_g0_num5 img_g1_shift btn_g0_op_mul btn_g0_num2", "20.")]
        [InlineData("btn_g0_num5 img_g1_shift btn_g0_op_div btn_g0_num2", "10.")]
        [InlineData("img_g1_shift btn_g1_parenthesis_b btn_g1_minus btn_g0_num3", "3.")]
        [InlineData("btn_g0_num7 img_g1_alpha btn_g0_op_div btn_g0_num3", "1.")]
        [InlineData("img_g1_alpha btn_g0_op_mul btn_g1_minus btn_g0_num2 btn_g0_dot btn_g0_num5", "-2.")]
        [InlineData("img_g1_alpha btn_g0_num0 btn_g0_num7 btn_g0_dot btn_g0_num7 btn_g0_num7 btn_g0_num7 btn_g1_comma btn_g0_num2 btn_g1_parenthesis_b", "7.78")]
        [InlineData("img_g1_alpha btn_g0_num0 btn_g0_num0 btn_g0_dot btn_g0_num1 btn_g0_num2 btn_g0_num5 btn_g1_comma btn_g0_num2 btn_g1_parenthesis_b", "0.13")]
        public void B10_FactorialPermutationsAbsModIntRnd(string keys, string result)
        {
            Assert.Equal(result, Run(keys + " btn_g0_op_equal").Result);
        }

        /// <summary>
        /// Pol(3,4) gives 5 and 53.13, and Rec(2,60) gives 1 and 1.73; the Result line shows the
        /// first value and the popup shows both as E and F.
        /// </summary>
        [Theory]
        [InlineData("img_g1_shift btn_g0_op_add btn_g0_num3 btn_g1_comma btn_g0_num4", "5.", "E=5 | F=53.13")]
        [InlineData("img_g1_shift btn_g0_op_sub btn_g0_num2 btn_g1_comma btn_g0_num6 btn_g0_num0", "1.", "E=1 | F=1.73")]
        public void B10_PolAndRecSetEandF(string keys, string result, string popup)
        {
            var calc = Run(keys + " btn_g1_parenthesis_b btn_g0_op_equal");
            Assert.Equal(result, calc.Result);
            Assert.Equal(popup, calc.Phone.Popup());
        }

        /// <summary>
        /// Ran# must show as 0.… or in exponent form with a negative exponent. Each equals draws a
        /// new RanInt, and with bounds 1 and 6 all twenty draws must fall in 1 to 5.
        /// </summary>
        [Fact]
        public void B11_RandomNumbersStayInRange()
        {
            Assert.Matches(@"^(0\.\d*|\d\.\d* x10\^-\d\d)$", Run("img_g1_shift btn_g0_dot btn_g0_op_equal").Result);
            var calc = Run("img_g1_alpha btn_g0_dot btn_g0_num1 btn_g1_comma btn_g0_num6 btn_g1_parenthesis_b btn_g0_op_equal");
            var seen = Enumerable.Range(0, 20).Select(_ => calc.Type("btn_g0_op_equal").Result).ToList();
            Assert.All(seen, v => Assert.Contains(v, new[] { "1.", "2.", "3.", "4.", "5." }));
        }

        /// <summary>
        /// CALC prompts X? and evaluates X²+1 with the typed value: 3 gives 10, and CALC again with
        /// 4 gives 17.
        /// </summary>
        [Fact]
        public void B12_CalcAsksForXAndSolves()
        {
            var calc = Run(X + "btn_g1_x2 btn_g0_op_add btn_g0_num1 btn_g1_calc");
            Assert.Equal("X{MRK_QUESTION}", calc.Input);
            Assert.Equal("10.", calc.Type("btn_g0_num3 btn_g0_op_equal").Result);
            Assert.Equal("17.", calc.Type("btn_g1_calc btn_g0_num4 btn_g0_op_equal").Result);
        }

        /// <summary>
        /// Shift CALC pressed twice solves X²−4 = 0, giving 2 with X= on the Input line; a formula
        /// without X cannot be solved.
        /// </summary>
        [Fact]
        public void B13_SolveFindsXOrCannot()
        {
            var calc = Run(X + "btn_g1_x2 btn_g0_op_sub btn_g0_num4 img_g1_shift btn_g1_calc img_g1_shift btn_g1_calc");
            Assert.Equal("X=", calc.Input);
            Assert.Equal("2.", calc.Result);
            Assert.Contains("t solve", Run("btn_g0_num2 btn_g0_op_add btn_g0_num3 img_g1_shift btn_g1_calc").Input);
        }

        /// <summary>
        /// ∫ x² from 0 to 3 is 9, and the derivative of x² at 7 is 14.
        /// </summary>
        [Theory]
        [InlineData("btn_g1_dx " + X + "btn_g1_x2 btn_g1_comma btn_g0_num0 btn_g1_comma btn_g0_num3", "9.")]
        [InlineData("img_g1_shift btn_g1_dx " + X + "btn_g1_x2 btn_g1_comma btn_g0_num7", "14.")]
        public void B14_IntegralAndDerivative(string keys, string result)
        {
            Assert.Equal(result, Run(keys + " btn_g1_parenthesis_b btn_g0_op_equal").Result);
        }

        /// <summary>
        /// Sums X over 1 to 4: 1+2+3+4 = 10.
        /// </summary>
        [Fact]
        public void B15_SumOverX()
        {
            Assert.Equal("10.", Run("img_g1_alpha btn_g0_num7 " + X + "btn_g1_comma btn_g0_num1 btn_g1_comma btn_g0_num4 btn_g1_parenthesis_b btn_g0_op_equal").Result);
        }

        /// <summary>
        /// Shift equals is %, and the Input line ends with its mark. 4×25% = 1, and for 4+5% the
        /// expected 180 equals (4+5)÷5×100.
        /// </summary>
        [Theory]
        [InlineData("btn_g0_num4 btn_g0_op_mul btn_g0_num2 btn_g0_num5", "1.")]
        [InlineData("btn_g0_num4 btn_g0_op_add btn_g0_num5", "180.")]
        public void B16_Percent(string keys, string result)
        {
            var calc = Run(keys + " img_g1_shift btn_g0_op_equal");
            Assert.Equal(result, calc.Result);
            Assert.EndsWith("{PERCENT}", calc.Input);
        }

        // ---- rules and error paths ----

        [Theory]
        [InlineData("btn_g0_num5 btn_g0_op_sub btn_g0_num4 img_g1_shift btn_g0_op_equal", "25.")]
        [InlineData("btn_g0_num1 btn_g0_op_div btn_g0_num4 img_g1_shift btn_g0_op_equal", "25.")]
        [InlineData("btn_g0_num4 btn_g0_op_mul btn_g0_num2 btn_g0_num5 img_g1_shift btn_g0_op_equal btn_g0_op_add", "5.")]
        [InlineData("btn_g0_num4 btn_g0_op_mul btn_g0_num2 btn_g0_num5 img_g1_shift btn_g0_op_equal btn_g0_op_sub", "3.")]
        public void PercentRewritesEachOperator(string keys, string result)
        {
            // 5−4% gives (5−4)÷4×100 = 25, and 1÷4% gives 1÷4×100 = 25. After 4×25% = 1, pressing
            // + or − adds or subtracts that 1 from 4, giving 5 or 3.
            Assert.Equal(result, Run(keys).Result);
        }

        /// <summary>
        /// 2+3×4² = 50, because ^ binds before × and × before +. −2² = −4, because the square
        /// applies before the sign. 12÷2÷3 = 2 runs left to right, and an unclosed parenthesis is
        /// accepted at equals.
        /// </summary>
        [Theory]
        [InlineData("btn_g0_num2 btn_g0_op_add btn_g0_num3 btn_g0_op_mul btn_g0_num4 btn_g1_circumflex btn_g0_num2", "50.")]
        [InlineData("btn_g1_minus btn_g0_num2 btn_g1_x2", "-4.")]
        [InlineData("btn_g0_num1 btn_g0_num2 btn_g0_op_div btn_g0_num2 btn_g0_op_div btn_g0_num3", "2.")]
        [InlineData("btn_g1_parenthesis_a btn_g0_num1 btn_g0_op_add btn_g0_num2", "3.")]
        public void PrecedenceAndOpenParenthesis(string keys, string result)
        {
            Assert.Equal(result, Run(keys + " btn_g0_op_equal").Result);
        }

        /// <summary>
        /// Placing terms side by side multiplies them: 2π, 2 sin 30 = 1, (1+2)(3+4) = 21, and 7A
        /// with A = 7 gives 14. 6÷2(1+2) = 1 shows that implied multiplication binds before ÷.
        /// </summary>
        [Theory]
        [InlineData("btn_g0_num2 img_g1_shift btn_g0_exp", "6.283185307")]
        [InlineData("btn_g0_num2 btn_g1_sin btn_g0_num3 btn_g0_num0", "1.")]
        [InlineData("btn_g1_parenthesis_a btn_g0_num1 btn_g0_op_add btn_g0_num2 btn_g1_parenthesis_b btn_g1_parenthesis_a btn_g0_num3 btn_g0_op_add btn_g0_num4 btn_g1_parenthesis_b", "21.")]
        [InlineData("btn_g0_num6 btn_g0_op_div btn_g0_num2 btn_g1_parenthesis_a btn_g0_num1 btn_g0_op_add btn_g0_num2 btn_g1_parenthesis_b", "1.")]
        [InlineData("btn_g0_num7 img_g1_shift btn_g1_rcl btn_g1_minus btn_g0_num2 img_g1_alpha btn_g1_minus", "14.")]
        public void ImpliedMultiplication(string keys, string result)
        {
            Assert.Equal(result, Run(keys + " btn_g0_op_equal").Result);
        }

        /// <summary>
        /// log −1, ln 0, √−4, tan 90°, sin⁻¹ 2, tanh⁻¹ 1, a fraction over 0, and 171! (about 1.24 ×
        /// 10^309) each give Math ERROR.
        /// </summary>
        [Theory]
        [InlineData("btn_g1_log btn_g1_minus btn_g0_num1")]
        [InlineData("btn_g1_ln btn_g0_num0")]
        [InlineData("btn_g1_root btn_g1_minus btn_g0_num4")]
        [InlineData("btn_g1_tan btn_g0_num9 btn_g0_num0")]
        [InlineData("img_g1_shift btn_g1_sin btn_g0_num2")]
        [InlineData("btn_g1_hyp img_g1_shift btn_g1_tan btn_g0_num1")]
        [InlineData("btn_g0_num2 btn_g1_fraction_abc btn_g0_num0")]
        [InlineData("btn_g0_num1 btn_g0_num7 btn_g0_num1 img_g1_shift btn_g1_x_neg1")]
        public void DomainFaultGivesMathError(string keys)
        {
            Assert.Equal("Math ERROR", Run(keys + " btn_g0_op_equal").Input.Trim());
        }

        /// <summary>
        /// 1+×2, empty parentheses, an unmatched ), and Rnd with one argument each give Syntax
        /// ERROR, matched without Trim.
        /// </summary>
        [Theory]
        [InlineData("btn_g0_num1 btn_g0_op_add btn_g0_op_mul btn_g0_num2")]
        [InlineData("btn_g1_parenthesis_a btn_g1_parenthesis_b")]
        [InlineData("btn_g0_num1 btn_g0_op_add btn_g0_num2 btn_g1_parenthesis_b")]
        [InlineData("img_g1_alpha btn_g0_num0 btn_g0_num1 btn_g1_parenthesis_b")]
        public void MalformedFormulaGivesSyntaxError(string keys)
        {
            Assert.Equal("Syntax ERROR", Run(keys + " btn_g0_op_equal").Input);
        }

        /// <summary>
        /// X²+1 = 0 has no real root, so solving shows Can't solve, with the apostrophe written as
        /// a markup token.
        /// </summary>
        [Fact]
        public void SolveWithoutRealRootCannotSolve()
        {
            var calc = Run(X + "btn_g1_x2 btn_g0_op_add btn_g0_num1 img_g1_shift btn_g1_calc img_g1_shift btn_g1_calc");
            Assert.Equal("Can{MRK_APOSTROPHE}t solve", calc.Input.Trim());
        }

        [Fact]
        public void AtmConstantIsInPascal()
        {
            // Picking 4 then 0 from the constants table gives 101,325.
            Assert.Equal("101,325.", Run("btn_g1_const btn_g0_num4 btn_g0_num0 wait btn_g0_op_equal").Result);
        }

        /// <summary>
        /// −π×0 is negative zero, which must show as 0.
        /// </summary>
        [Fact]
        public void NegativeZeroResultShowsZero()
        {
            Assert.Equal("0.", Run("btn_g1_minus img_g1_shift btn_g0_exp btn_g0_op_mul btn_g0_num0 btn_g0_op_equal").Result);
        }

        /// <summary>
        /// 1÷8 = 0.125 hours is 7.5 minutes, so the sexagesimal form is 0° 7′ 30″; carriage returns
        /// are removed before matching.
        /// </summary>
        [Fact]
        public void FullResultSexagesimalHourBelowOneIsZero()
        {
            var calc = Run("btn_g0_num1 btn_g0_op_div btn_g0_num8 btn_g0_op_equal btn_invisible 1");
            Assert.Contains("Sexagesimal:\n0° 7′ 30″", calc.LastReport.Replace("\r", ""));
        }
    }
}
