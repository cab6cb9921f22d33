/*
 * Checks the EQN mode solvers through Keypad: linear systems of 2, 3 or X unknowns, quadratics and
 * cubics, stepping through roots with = and the d-pad, and the errors for singular systems and
 * zero leading coefficients. Each test builds a keypad, presses one of the menu prefixes below,
 * then types coefficients row by row, ending each with =. After the last coefficient the first
 * root shows, and each further = steps to the next. Input holds the root's label, Result its
 * value, and Popup the texts such as No Solution or the Unknowns X prompts.
 */
using Xunit;

namespace Calculator.Tests
{
    public class EquationTests
    {
        // MODE×3 1 opens the EQN menu; then 2 / 3 unknowns, ▶ 2 / 3 degree, ▶ ▶ 1 Unknowns X.
        private const string Unknowns2 = "img_g1_mode img_g1_mode img_g1_mode btn_g0_num1 btn_g0_num2 ";
        private const string Unknowns3 = "img_g1_mode img_g1_mode img_g1_mode btn_g0_num1 btn_g0_num3 ";
        private const string Degree2 = "img_g1_mode img_g1_mode img_g1_mode btn_g0_num1 dpad_btn_right btn_g0_num2 ";
        private const string Degree3 = "img_g1_mode img_g1_mode img_g1_mode btn_g0_num1 dpad_btn_right btn_g0_num3 ";
        /// <summary>
        /// Unknowns X first asks for the number of unknowns, so callers type the size and = before
        /// any coefficient.
        /// </summary>
        private const string UnknownsX = "img_g1_mode img_g1_mode img_g1_mode btn_g0_num1 dpad_btn_right dpad_btn_right btn_g0_num1 ";

        [Fact]
        public void E1_TwoUnknownsShowXThenY()
        {
            // Rows are a, b, c for ax+by=c: 2x+3y=8 and x−y=−1 give x = 1 and y = 2.
            var calc = new Keypad().Type(Unknowns2 + "btn_g0_num2 btn_g0_op_equal btn_g0_num3 btn_g0_op_equal btn_g0_num8 btn_g0_op_equal "
                + "btn_g0_num1 btn_g0_op_equal btn_g1_minus btn_g0_num1 btn_g0_op_equal btn_g1_minus btn_g0_num1 btn_g0_op_equal");
            Assert.Equal(("x=", "1."), (calc.Input, calc.Result));
            calc.Type("btn_g0_op_equal");
            Assert.Equal(("y=", "2."), (calc.Input, calc.Result));
        }

        [Fact]
        public void E2_ThreeUnknownsShowXYZ()
        {
            // x+y+z=6, 2x−y+z=3 and x+2y−z=2 give x = 1, y = 2, z = 3.
            var calc = new Keypad().Type(Unknowns3
                + "btn_g0_num1 btn_g0_op_equal btn_g0_num1 btn_g0_op_equal btn_g0_num1 btn_g0_op_equal btn_g0_num6 btn_g0_op_equal "
                + "btn_g0_num2 btn_g0_op_equal btn_g1_minus btn_g0_num1 btn_g0_op_equal btn_g0_num1 btn_g0_op_equal btn_g0_num3 btn_g0_op_equal "
                + "btn_g0_num1 btn_g0_op_equal btn_g0_num2 btn_g0_op_equal btn_g1_minus btn_g0_num1 btn_g0_op_equal btn_g0_num2 btn_g0_op_equal");
            Assert.Equal(("x=", "1."), (calc.Input, calc.Result));
            calc.Type("btn_g0_op_equal");
            Assert.Equal(("y=", "2."), (calc.Input, calc.Result));
            calc.Type("btn_g0_op_equal");
            Assert.Equal(("z=", "3."), (calc.Input, calc.Result));
        }

        /// <summary>
        /// x²−3x+2 gives x1 = 2 and x2 = 1. x²−2x+1 has the double root 1, so the next = goes back
        /// to the a? prompt. x²+2x+5 gives −1±2i, with S = showing the imaginary part. a = 0 is
        /// Math ERROR, and AC returns to a? holding 0.
        /// </summary>
        [Theory]
        [InlineData("btn_g0_num1 btn_g0_op_equal btn_g1_minus btn_g0_num3 btn_g0_op_equal btn_g0_num2 btn_g0_op_equal",
            "x{SM_SUBS_1}=", "2.", "btn_g0_op_equal", "x{SM_SUBS_2}=", "1.")]
        [InlineData("btn_g0_num1 btn_g0_op_equal btn_g1_minus btn_g0_num2 btn_g0_op_equal btn_g0_num1 btn_g0_op_equal",
            "x=", "1.", "btn_g0_op_equal", "a{MRK_QUESTION}", "1.")]
        [InlineData("btn_g0_num1 btn_g0_op_equal btn_g0_num2 btn_g0_op_equal btn_g0_num5 btn_g0_op_equal",
            "x{SM_SUBS_1}=", "-1.", "img_g1_shift btn_g0_op_equal", "x{SM_SUBS_1}=", "2. i")]
        [InlineData("btn_g0_num0 btn_g0_op_equal btn_g0_num2 btn_g0_op_equal btn_g0_num5 btn_g0_op_equal",
            "  Math ERROR", "", "btn_g0a_ac", "a{MRK_QUESTION}", "0.")]
        public void E3_QuadraticGivesRealDoubleOrComplexRootsAndMathErrorForZeroA(string coefficients, string input, string result,
            string next, string nextInput, string nextResult)
        {
            // Degree2 prefix, then a, b and c each closed by =; next is either another = or a
            // different key.
            var calc = new Keypad().Type(Degree2 + coefficients);
            Assert.Equal((input, result), (calc.Input, calc.Result));
            calc.Type(next);
            Assert.Equal((nextInput, nextResult), (calc.Input, calc.Result));
        }

        [Fact]
        public void E4_CubicRootsStepWithEqualAndDpad()
        {
            // x³−6x²+11x−6 = (x−1)(x−2)(x−3). The roots step 1, 2, 3 with =, and d-pad up steps
            // back to 2.
            var calc = new Keypad().Type(Degree3 + "btn_g0_num1 btn_g0_op_equal btn_g1_minus btn_g0_num6 btn_g0_op_equal "
                + "btn_g0_num1 btn_g0_num1 btn_g0_op_equal btn_g1_minus btn_g0_num6 btn_g0_op_equal");
            Assert.Equal(("x{SM_SUBS_1}=", "1."), (calc.Input, calc.Result));
            calc.Type("btn_g0_op_equal btn_g0_op_equal");
            Assert.Equal(("x{SM_SUBS_3}=", "3."), (calc.Input, calc.Result));
            calc.Type("dpad_btn_up");
            Assert.Equal(("x{SM_SUBS_2}=", "2."), (calc.Input, calc.Result));
        }

        [Fact]
        public void E5_UnknownsXAsksTheSizeThenTakesTheGridAndGivesTheRoots()
        {
            // Before a size is given the result line shows 4. After 2 =, the popup asks for
            // equation 1. The system from E1 then gives u1 = 1 and u2 = 2, with the popup's first
            // line naming the shown unknown.
            var calc = new Keypad().Type(UnknownsX);
            Assert.Equal("4.", calc.Result);
            calc.Type("btn_g0_num2 btn_g0_op_equal");
            Assert.StartsWith("Unknowns 2: eqn #1", calc.Phone.Popup());
            calc.Type("btn_g0_num2 btn_g0_op_equal btn_g0_num3 btn_g0_op_equal btn_g0_num8 btn_g0_op_equal "
                + "btn_g0_num1 btn_g0_op_equal btn_g1_minus btn_g0_num1 btn_g0_op_equal btn_g1_minus btn_g0_num1 btn_g0_op_equal");
            Assert.Equal(("1.", "Unknowns 2: (u1)"), (calc.Result, calc.Phone.Popup().Split('\n')[0]));
            calc.Type("btn_g0_op_equal");
            Assert.Equal(("2.", "Unknowns 2: (u2)"), (calc.Result, calc.Phone.Popup().Split('\n')[0]));
        }

        [Theory]
        [InlineData(Unknowns2, "btn_g0_num1 btn_g0_op_equal btn_g0_num1 btn_g0_op_equal btn_g0_num3", "No Solution")]
        [InlineData(Unknowns2, "btn_g0_num2 btn_g0_op_equal btn_g0_num2 btn_g0_op_equal btn_g0_num4", "Infinite Solutions")]
        [InlineData(UnknownsX + "btn_g0_num2 btn_g0_op_equal ", "btn_g0_num1 btn_g0_op_equal btn_g0_num1 btn_g0_op_equal btn_g0_num3", "No Solution")]
        public void E6_DependentRowsGiveNoSolutionOrInfiniteSolutions(string mode, string secondRow, string message)
        {
            // Every case starts with x+y=2. secondRow leaves off its final =, which is added here.
            // x+y=3 contradicts the first row. 2x+2y=4 repeats it, so there are infinitely many
            // solutions. The third case runs the first through Unknowns X with size 2.
            var calc = new Keypad().Type(mode + "btn_g0_num1 btn_g0_op_equal btn_g0_num1 btn_g0_op_equal btn_g0_num2 btn_g0_op_equal "
                + secondRow + " btn_g0_op_equal");
            Assert.Equal(("  Math ERROR", message), (calc.Input, calc.Phone.Popup()));
        }

        // 0x + 1/3 y = 1/2, 1/2 x + 0y = 1/3: the first pivot is zero, so the rows swap; x = 2/3 and y = 3/2 stay fractions.
        // x+y+z=6, x+y+2z=9, x+2y+z=8: the second pivot turns zero only after the first column is cleared.
        [Theory]
        [InlineData(Unknowns2 + "btn_g0_num0 btn_g0_op_equal btn_g0_num1 btn_g1_fraction_abc btn_g0_num3 btn_g0_op_equal "
            + "btn_g0_num1 btn_g1_fraction_abc btn_g0_num2 btn_g0_op_equal btn_g0_num1 btn_g1_fraction_abc btn_g0_num2 btn_g0_op_equal "
            + "btn_g0_num0 btn_g0_op_equal btn_g0_num1 btn_g1_fraction_abc btn_g0_num3 btn_g0_op_equal", "2⌟3", "1⌟1⌟2")]
        [InlineData(Unknowns3 + "btn_g0_num1 btn_g0_op_equal btn_g0_num1 btn_g0_op_equal btn_g0_num1 btn_g0_op_equal btn_g0_num6 btn_g0_op_equal "
            + "btn_g0_num1 btn_g0_op_equal btn_g0_num1 btn_g0_op_equal btn_g0_num2 btn_g0_op_equal btn_g0_num9 btn_g0_op_equal "
            + "btn_g0_num1 btn_g0_op_equal btn_g0_num2 btn_g0_op_equal btn_g0_num1 btn_g0_op_equal btn_g0_num8 btn_g0_op_equal", "1.", "2.")]
        public void ZeroPivotSwapsRowsAndFractionsStayExact(string keys, string first, string second)
        {
            // 1⌟1⌟2 is the mixed form of 3/2. In the second case the results are x = 1 and y = 2.
            var calc = new Keypad().Type(keys);
            Assert.Equal(first, calc.Result);
            calc.Type("btn_g0_op_equal");
            Assert.Equal(second, calc.Result);
        }

        // Rank-deficient systems are only recognised when elimination leaves exact zeros (sevenths, tenths).
        // The third case has a zero row with a zero constant before one with a non-zero constant.
        [Theory]
        [InlineData("btn_g0_num4 btn_g0_op_equal btn_g0_num5 btn_g0_op_equal btn_g0_num6 btn_g0_op_equal btn_g0_num1 btn_g0_num5",
            "btn_g0_num7 btn_g0_op_equal btn_g0_num8 btn_g0_op_equal btn_g0_num9 btn_g0_op_equal btn_g0_num2 btn_g0_num4", "Infinite Solutions")]
        [InlineData("btn_g0_num4 btn_g0_op_equal btn_g0_num5 btn_g0_op_equal btn_g0_num6 btn_g0_op_equal btn_g0_num1 btn_g0_num5",
            "btn_g0_num7 btn_g0_op_equal btn_g0_num8 btn_g0_op_equal btn_g0_num9 btn_g0_op_equal btn_g0_num2 btn_g0_num5", "No Solution")]
        [InlineData("btn_g0_num2 btn_g0_op_equal btn_g0_num4 btn_g0_op_equal btn_g0_num6 btn_g0_op_equal btn_g0_num1 btn_g0_num2",
            "btn_g0_num1 btn_g0_op_equal btn_g0_num2 btn_g0_op_equal btn_g0_num3 btn_g0_op_equal btn_g0_num7", "No Solution")]
        [InlineData("btn_g0_dot btn_g0_num4 btn_g0_op_equal btn_g0_dot btn_g0_num5 btn_g0_op_equal btn_g0_dot btn_g0_num6 btn_g0_op_equal btn_g0_num1 btn_g0_dot btn_g0_num5",
            "btn_g0_dot btn_g0_num7 btn_g0_op_equal btn_g0_dot btn_g0_num8 btn_g0_op_equal btn_g0_dot btn_g0_num9 btn_g0_op_equal btn_g0_num2 btn_g0_dot btn_g0_num4", "Infinite Solutions")]
        public void DependentRowsAreFoundExactly(string secondRow, string thirdRow, string message)
        {
            // All cases share x+2y+3z=6. (7,8,9) = 2·(4,5,6) − (1,2,3) and 24 = 2·15 − 6, so 24 is
            // consistent and 25 is not. In the third case 2,4,6 | 12 is twice the first row and
            // 1,2,3 | 7 contradicts it. The decimal case scales the last two rows by a tenth.
            var calc = new Keypad().Type(Unknowns3 + "btn_g0_num1 btn_g0_op_equal btn_g0_num2 btn_g0_op_equal btn_g0_num3 btn_g0_op_equal btn_g0_num6 btn_g0_op_equal "
                + secondRow + " btn_g0_op_equal " + thirdRow + " btn_g0_op_equal");
            Assert.Equal(message, calc.Phone.Popup());
        }

        // x² + 0x + 5 (a = 0, b = 0) and the cubic with a = 0 divide by zero too.
        [Theory]
        [InlineData(Degree2 + "btn_g0_num0 btn_g0_op_equal btn_g0_num0 btn_g0_op_equal btn_g0_num5 btn_g0_op_equal")]
        [InlineData(Degree3 + "btn_g0_num0 btn_g0_op_equal btn_g0_num1 btn_g0_op_equal btn_g0_num2 btn_g0_op_equal btn_g0_num3 btn_g0_op_equal")]
        public void ZeroLeadingCoefficientIsMathError(string keys)
        {
            // Input shows the error while the result line is empty.
            var calc = new Keypad().Type(keys);
            Assert.Equal(("  Math ERROR", ""), (calc.Input, calc.Result));
        }

        [Fact]
        public void UnknownsXClampsTheSizeToTwo()
        {
            // A size of 1 is raised to the lower bound 2. The popup reports the change before the
            // first equation prompt.
            var calc = new Keypad().Type(UnknownsX + "btn_g0_num1 btn_g0_op_equal");
            Assert.StartsWith("X = 1 → 2 (X∈[2, 20]) | Unknowns 2: eqn #1", calc.Phone.Popup());
        }
    }
}
