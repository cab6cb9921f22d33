/*
 * Checks BASE-N mode through the in-process Keypad. Every test starts from the BaseN prefix and
 * then appends digit words, base keys, and logic-menu picks reached with Logic and Page. Results
 * carry a base letter. A result too long for the display shows collapsed with its digit count, and
 * the full digits go to a popup.
 */
using Xunit;

namespace Calculator.Tests
{
    public class BaseNTests
    {
        // MODE MODE 3 enters BASE-N; x² (DEC) sets the base, which the mode keeps between entries.
        private const string BaseN = "img_g1_mode img_g1_mode btn_g0_num3 btn_g1_x2 ";
        /// <summary>
        /// x⁻¹ opens the logic menu and each right arrow pages it on; items are then picked by
        /// digit.
        /// </summary>
        private const string Logic = "btn_g1_x_neg1 ";
        private const string Page = "dpad_btn_right ";
        /// <summary>
        /// 1 followed by ten zeros, 10^10, whose negation needs all sixteen hex digits.
        /// </summary>
        private const string TenBillion = "btn_g0_num1 btn_g0_num0 btn_g0_num0 btn_g0_num0 btn_g0_num0 btn_g0_num0 btn_g0_num0 btn_g0_num0 btn_g0_num0 btn_g0_num0 btn_g0_num0 ";

        /// <summary>
        /// Turns "255" into the key words for 2, 5 and 5, each followed by a space so more words
        /// can be appended.
        /// </summary>
        private static string Digits(string number)
        {
            var words = new System.Text.StringBuilder();
            foreach (char c in number) words.Append("btn_g0_num").Append(c).Append(' ');
            return words.ToString();
        }

        private static Keypad BaseNKeypad(string words) => new Keypad().Type(BaseN + words);

        /// <summary>
        /// 255 shows as 255. d, FF H, 11111111 b and 377 o; each base key only redraws the last
        /// result, and x² again leaves it decimal.
        /// </summary>
        [Fact]
        public void D1_BaseKeysShowTheResultInEachBaseWithItsLetter()
        {
            var calc = BaseNKeypad(Digits("255") + "btn_g0_op_equal");
            Assert.Equal("255. d", calc.Result);
            Assert.Equal("255. d", calc.Type("btn_g1_x2").Result);
            Assert.Equal("FF H", calc.Type("btn_g1_circumflex").Result);
            Assert.Equal("11111111 b", calc.Type("btn_g1_log").Result);
            Assert.Equal("377 o", calc.Type("btn_g1_ln").Result);
        }

        /// <summary>
        /// After ^ switches to hex, 1 then tan gives 1F, and 1F+1 is 20 H; the six letter keys in
        /// order enter ABCDEF, drawn with b and d in lower case.
        /// </summary>
        [Fact]
        public void D2_HexDigitsAreOnTheLetterKeys()
        {
            var calc = BaseNKeypad("btn_g1_circumflex btn_g0_num1 btn_g1_tan btn_g0_op_add btn_g0_num1 btn_g0_op_equal");
            Assert.Equal("20 H", calc.Result);
            Assert.Equal("AbCdEF H", calc.Type("btn_g0a_ac btn_g1_minus btn_g1_degree btn_g1_hyp btn_g1_sin btn_g1_cos btn_g1_tan btn_g0_op_equal").Result);
        }

        /// <summary>
        /// Each row picks from a logic-menu page. The first three expected values equal 12 and 10
        /// combined by bitwise and, or and xor. -9.223372037 x10^d18 is -2^63, the smallest signed
        /// 64-bit value, and the H16 rows show sixteen-digit results collapsed.
        /// </summary>
        [Theory]
        [InlineData("btn_g0_num1 btn_g0_num2 " + Logic + "btn_g0_num1 btn_g0_num1 btn_g0_num0", "8. d")]
        [InlineData("btn_g0_num1 btn_g0_num2 " + Logic + "btn_g0_num2 btn_g0_num1 btn_g0_num0", "14. d")]
        [InlineData("btn_g0_num1 btn_g0_num2 " + Logic + Page + "btn_g0_num1 btn_g0_num1 btn_g0_num0", "6. d")]
        [InlineData(Logic + Page + "btn_g0_num2 btn_g0_num5", "-6. d")]
        [InlineData(Logic + Page + "btn_g0_num3 btn_g0_num5", "-5. d")]
        [InlineData("btn_g1_circumflex btn_g0_num0 " + Logic + "btn_g0_num3 btn_g0_num0", "FFFF.F.FFFFF H16")]
        [InlineData("btn_g0_num1 btn_g0_num0 btn_g0_op_add " + Logic + Page + Page + "btn_g0_num2 btn_g0_num1 btn_g0_num0", "26. d")]
        [InlineData("btn_g1_circumflex btn_g0_num1 " + Logic + Page + Page + Page + "btn_g0_num1 btn_g0_num1 btn_g0_num0", "400 H")]
        [InlineData("btn_g0_num1 btn_g0_num0 " + Logic + Page + Page + Page + "btn_g0_num2 btn_g0_num1", "5. d")]
        [InlineData("btn_g0_num1 " + Logic + Page + Page + Page + "btn_g0_num3 btn_g0_num6 btn_g0_num3", "-9.223372037 x10^d18")]
        [InlineData("btn_g1_circumflex btn_g0_num1 " + Logic + Page + Page + Page + Page + "btn_g0_num1 btn_g0_num1", "8000.0.00000 H16")]
        public void D3_LogicMenuOperatorsPrefixesShiftsAndRotations(string keys, string result)
        {
            Assert.Equal(result, BaseNKeypad(keys + " btn_g0_op_equal").Result);
        }

        /// <summary>
        /// In binary, 2 is not a digit and gives Syntax ERROR. 9223372036854775807 is the largest
        /// signed 64-bit value, so adding 1 gives Math ERROR. Division drops the fraction, so 7÷2 =
        /// 3.
        /// </summary>
        [Fact]
        public void D4_DigitOutsideTheBaseOverflowAndIntegerDivision()
        {
            var calc = BaseNKeypad("btn_g1_log btn_g0_num2 btn_g0_op_equal");
            Assert.Equal("Syntax ERROR", calc.Input.Trim());
            calc = BaseNKeypad(Digits("9223372036854775807") + "btn_g0_op_add btn_g0_num1 btn_g0_op_equal");
            Assert.Equal("Math ERROR", calc.Input.Trim());
            Assert.Equal("3. d", BaseNKeypad("btn_g0_num7 btn_g0_op_div btn_g0_num2 btn_g0_op_equal").Result);
        }

        /// <summary>
        /// 1023 fits as ten binary digits, so the popup is empty. 1024 needs eleven and shows as
        /// the first four digits, a middle mark and the last five, with the count 11. Negated 10^10
        /// in hex is FFFFFFFDABF41C00, whose differing hidden digits show as _. In decimal it
        /// becomes an exponent with the plain number in the popup.
        /// </summary>
        [Theory]
        [InlineData("btn_g0_num1 btn_g0_num0 btn_g0_num2 btn_g0_num3 btn_g0_op_equal btn_g1_log", "1111111111 b", "")]
        [InlineData("btn_g0_num1 btn_g0_num0 btn_g0_num2 btn_g0_num4 btn_g0_op_equal btn_g1_log", "1000.0.00000 b11", "10000000000")]
        [InlineData(Logic + Page + "btn_g0_num3 " + TenBillion + "btn_g0_op_equal btn_g1_circumflex", "FFFF._.41C00 H16", "FFFFFFFDABF41C00")]
        [InlineData(Logic + Page + "btn_g0_num3 " + TenBillion + "btn_g0_op_equal", "-1. x10^d10", "-10,000,000,000")]
        public void LongResultShowsCollapsedWithItsLengthAndInFullInAPopup(string keys, string result, string popup)
        {
            var calc = BaseNKeypad(keys);
            Assert.Equal(result, calc.Result);
            Assert.Equal(popup, calc.Phone.Popup());
        }

        /// <summary>
        /// Sixteen F's read as 64-bit two's complement, so x² shows -1; a seventeenth F no longer
        /// fits and gives Math ERROR.
        /// </summary>
        [Fact]
        public void SixteenHexDigitsReadAsTwosComplementAndASeventeenthOverflows()
        {
            string f16 = string.Concat(System.Linq.Enumerable.Repeat("btn_g1_tan ", 16));
            var calc = BaseNKeypad("btn_g1_circumflex " + f16 + "btn_g0_op_equal btn_g1_x2");
            Assert.Equal("-1. d", calc.Result);
            calc = BaseNKeypad("btn_g1_circumflex " + f16 + "btn_g1_tan btn_g0_op_equal");
            Assert.Equal("Math ERROR", calc.Input.Trim());
        }

        /// <summary>
        /// In the decimal base, a hex letter key gives a Syntax ERROR.
        /// </summary>
        [Fact]
        public void HexLetterInDecimalIsASyntaxError()
        {
            Assert.Equal("Syntax ERROR", BaseNKeypad("btn_g1_minus btn_g0_op_equal").Input.Trim());
        }

        /// <summary>
        /// A non-integer such as 2.64, a logic-menu pick on 1, and division by zero each give Math
        /// ERROR.
        /// </summary>
        [Theory]
        [InlineData("btn_g0_num2 btn_g0_dot btn_g0_num6 btn_g0_num4")]
        [InlineData("btn_g0_num1 " + Logic + Page + Page + Page + "btn_g0_num1 btn_g0_num6 btn_g0_num4")]
        [InlineData("btn_g0_num1 btn_g0_op_div btn_g0_num0")]
        public void OutOfRangeOperationsGiveMathError(string keys)
        {
            Assert.Equal("Math ERROR", BaseNKeypad(keys + " btn_g0_op_equal").Input.Trim());
        }
    }
}
