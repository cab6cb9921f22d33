/*
 * Checks the start screen and plain arithmetic. A new PhoneHost shows the logo, btn_skip_logo
 * hides it, and SHIFT AC brings it back. 1+2×3 evaluates to 7, with the product taken first.
 */
using Xunit;

namespace Calculator.Tests
{
    public class StartTests
    {
        [Fact]
        public void A1_LogoShowsAtStartSkipHidesItAndShiftAcBringsItBack()
        {
            var phone = new Phone.PhoneHost(System.IO.Path.GetTempFileName());
            Assert.True(phone.IsLogoShown);
            phone.Input("btn_skip_logo");
            Assert.False(phone.IsLogoShown);
            phone.Input("img_g1_shift");
            phone.Input("btn_g0a_ac");
            Assert.True(phone.IsLogoShown);
        }

        [Fact]
        public void B1_ArithmeticFollowsPrecedence()
        {
            var calc = new Keypad().Type("btn_g0_num1 btn_g0_op_add btn_g0_num2 btn_g0_op_mul btn_g0_num3 btn_g0_op_equal");
            Assert.Equal("1+2×3", calc.Input);
            Assert.Equal("7.", calc.Result);
        }
    }
}
