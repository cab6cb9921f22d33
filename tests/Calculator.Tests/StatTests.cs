/*
 * Exercises SD and REG statistics through Keypad: data entry with M+, frequencies, the sum and
 * variable menus, the regression coefficients and estimates, the data editor, clearing, the normal
 * distribution functions, and copy and paste of the data set through btn_invisible. The constants
 * hold the repeated key sequences. SVAR ▶ ▶ reaches the coefficients and SVAR ▶ ▶ ▶ the estimates.
 * Each test starts from a cleared keypad, enters data, then reads Result, Input, Popup or
 * LastReport.
 */
using Xunit;

namespace Calculator.Tests
{
    public class StatTests
    {
        // Full button names of the keys these tests use again and again.
        private const string SD = "img_g1_mode img_g1_mode btn_g0_num1 ";
        private const string REG = "img_g1_mode img_g1_mode btn_g0_num2 ";
        /// <summary>
        /// Quadratic regression is option 3 on the second REG page.
        /// </summary>
        private const string QUAD = REG + "dpad_btn_right btn_g0_num3 ";
        /// <summary>
        /// Goes between a value and its frequency; the spaces on both sides let it sit between
        /// other key names.
        /// </summary>
        private const string SEMI = " img_g1_shift btn_g1_comma ";
        private const string SSUM = "img_g1_shift btn_g0_num1 ";
        private const string SVAR = "img_g1_shift btn_g0_num2 ";
        private const string COEFF = SVAR + "dpad_btn_right dpad_btn_right ";
        private const string EST = SVAR + "dpad_btn_right dpad_btn_right dpad_btn_right ";
        private const string DISTR = "img_g1_shift btn_g0_num3 ";
        /// <summary>
        /// SHIFT MODE 1 asks whether to clear the stat data, and = confirms before AC.
        /// </summary>
        private const string CLEAR = "img_g1_shift img_g1_mode btn_g0_num1 btn_g0_op_equal btn_g0a_ac ";
        private const string EQ = " btn_g0_op_equal";
        // SD data 1, 2, 3 (frequency 2), 5.
        private const string SD_DATA = "btn_g0_num1 btn_g1_m_plus btn_g0_num2 btn_g1_m_plus btn_g0_num3" + SEMI +
            "btn_g0_num2 btn_g1_m_plus btn_g0_num5 btn_g1_m_plus ";
        // Exp regression data x 0 1 2, y 3 6 12.
        private const string EXP_DATA = "btn_g0_num0 btn_g1_comma btn_g0_num3 btn_g1_m_plus btn_g0_num1 btn_g1_comma " +
            "btn_g0_num6 btn_g1_m_plus btn_g0_num2 btn_g1_comma btn_g0_num1 btn_g0_num2 btn_g1_m_plus ";

        [Fact]
        public void F1_SdDataWithFrequencyGivesSumsAndDeviations()
        {
            // Data 1, 2, 3, 3, 5: n = 5, Σx² = 1+4+9+9+25 = 48, Σx = 14, mean 2.8. The squared
            // deviations sum to 8.8, so σn = √(8.8/5) = 1.326649916 and s = √(8.8/4) =
            // 1.483239697.
            var calc = new Keypad().Type(SD + SD_DATA);
            Assert.Equal("n=", calc.Input);
            Assert.Equal("5.", calc.Result);
            Assert.Equal("48.", calc.Type(SSUM + "btn_g0_num1" + EQ).Result);
            Assert.Equal("14.", calc.Type(SSUM + "btn_g0_num2" + EQ).Result);
            Assert.Equal("2.8", calc.Type(SVAR + "btn_g0_num1" + EQ).Result);
            Assert.Equal("1.326649916", calc.Type(SVAR + "btn_g0_num2" + EQ).Result);
            Assert.Equal("1.483239697", calc.Type(SVAR + "btn_g0_num3" + EQ).Result);
        }

        [Fact]
        public void F2_EditorReplacesDeletesAndLeaves()
        {
            // Three downs reach entry 3 (x=3, freq 2). ▶ moves to its frequency, ◀ moves back, and
            // 4 = replaces x, so the mean becomes (1+2+4+4+5)/5 = 3.2. SHIFT M+ on a selected
            // entry deletes it, and n drops to 3.
            var calc = new Keypad().Type(SD + SD_DATA + "dpad_btn_down dpad_btn_down dpad_btn_down");
            Assert.Equal("x3=", calc.Input);
            Assert.Contains(">#3: x=3 | freq=2", calc.Phone.Popup());
            calc.Type("dpad_btn_right");
            Assert.Equal("Freq3=", calc.Input);
            calc.Type("dpad_btn_left btn_g0_num4" + EQ);
            Assert.Equal("Edited: x=4 | freq=2", calc.Phone.Popup());
            Assert.Equal("3.2", calc.Type("btn_g0a_ac " + SVAR + "btn_g0_num1" + EQ).Result);
            calc.Type("dpad_btn_down dpad_btn_down dpad_btn_down img_g1_shift btn_g1_m_plus");
            Assert.Equal("Deleted: x=4 | freq=2", calc.Phone.Popup());
            Assert.Equal("n=", calc.Input);
            Assert.Equal("3.", calc.Result);
            calc.Type("btn_g0a_ac");
            Assert.DoesNotContain("=", calc.Input);
        }

        [Fact]
        public void F3_ClearEmptiesTheData()
        {
            var calc = new Keypad().Type(SD + SD_DATA + "img_g1_shift img_g1_mode btn_g0_num1");
            Assert.Equal("Stat clear", calc.Input);
            calc.Type("btn_g0_op_equal btn_g0a_ac");
            Assert.Equal("n=", calc.Input);
            Assert.Equal("0.", calc.Result);
        }

        [Fact]
        public void F4_DistributionMenuGivesPQRAndZScore()
        {
            // DISTR shows the P( Q( R( →t menu, and 1 picks P(. P(1) is read from the table as
            // 0.84134.
            var calc = new Keypad().Type(SD + SD_DATA + DISTR);
            Assert.Equal("P( Q( R( {ARROW_RIGHT}t", calc.Input);
            calc.Type("btn_g0_num1 btn_g0_num1 btn_g1_parenthesis_b" + EQ);
            Assert.Equal("P(1)", calc.Input);
            Assert.Equal("0.84134", calc.Result);
            // (3 - 2.8) / 1.326649916
            Assert.Equal("0.150755672", calc.Type("btn_g0_num3 " + DISTR + "btn_g0_num4" + EQ).Result);
        }

        [Fact]
        public void F5_LinearRegressionGivesCoefficientsAndEstimates()
        {
            // x 1..5 against y 2, 4, 5, 4, 5: Sxy = 6 and Sxx = 10, so B = 0.6 and A = 4 − 0.6·3 =
            // 2.2. With Syy = 6, r = 6/√60 = 0.774596669. ŷ(6) = 2.2+3.6 = 5.8, and x̂(5) =
            // (5−2.2)/0.6 = 4.666666667.
            var calc = new Keypad().Type(REG + "btn_g0_num1 " +
                "btn_g0_num1 btn_g1_comma btn_g0_num2 btn_g1_m_plus btn_g0_num2 btn_g1_comma btn_g0_num4 btn_g1_m_plus " +
                "btn_g0_num3 btn_g1_comma btn_g0_num5 btn_g1_m_plus btn_g0_num4 btn_g1_comma btn_g0_num4 btn_g1_m_plus " +
                "btn_g0_num5 btn_g1_comma btn_g0_num5 btn_g1_m_plus");
            Assert.Equal("2.2", calc.Type(COEFF + "btn_g0_num1" + EQ).Result);
            Assert.Equal("0.6", calc.Type(COEFF + "btn_g0_num2" + EQ).Result);
            Assert.Equal("0.774596669", calc.Type(COEFF + "btn_g0_num3" + EQ).Result);
            Assert.Equal("5.8", calc.Type("btn_g0_num6 " + EST + "btn_g0_num2" + EQ).Result);
            Assert.Equal("4.666666667", calc.Type("btn_g0_num5 " + EST + "btn_g0_num1" + EQ).Result);
        }

        [Theory]
        // Log: y = 1 + (2 / ln 2) ln x at x 1 2 4.
        [InlineData("btn_g0_num2", "btn_g0_num1 btn_g1_comma btn_g0_num1 btn_g1_m_plus btn_g0_num2 btn_g1_comma btn_g0_num3 btn_g1_m_plus btn_g0_num4 btn_g1_comma btn_g0_num5 btn_g1_m_plus", "1.", "2.885390082", "1")]
        [InlineData("btn_g0_num3", EXP_DATA, "3.", "0.693147181", "3.00")]
        [InlineData("dpad_btn_right btn_g0_num1", "btn_g0_num1 btn_g1_comma btn_g0_num2 btn_g1_m_plus btn_g0_num2 btn_g1_comma btn_g0_num8 btn_g1_m_plus btn_g0_num4 btn_g1_comma btn_g0_num3 btn_g0_num2 btn_g1_m_plus", "2.", "2.", "2.00")]
        // Inv: y = 1 + 4 / x at x 1 2 4.
        [InlineData("dpad_btn_right btn_g0_num2", "btn_g0_num1 btn_g1_comma btn_g0_num5 btn_g1_m_plus btn_g0_num2 btn_g1_comma btn_g0_num3 btn_g1_m_plus btn_g0_num4 btn_g1_comma btn_g0_num2 btn_g1_m_plus", "1.", "4.", "1")]
        public void F6_LogExpPwrInvRegressionsGiveAAndBOnKeyAndPopup(string type, string data, string a, string b, string popupA)
        {
            // SVAR's popup shows coefficient A, and ▶ ▶ 1 then reads it. Exp data fits y = 3·2^x
            // (a = 3, b = ln 2), and Pwr fits y = 2x² (a = 2, b = 2). Every fit is exact, so r =
            // 1.
            var calc = new Keypad().Type(REG + type + " " + data + " " + SVAR);
            Assert.Contains("Coefficient A (Line): " + popupA + System.Environment.NewLine, calc.Phone.Popup());
            Assert.Equal(a, calc.Type("dpad_btn_right dpad_btn_right btn_g0_num1" + EQ).Result);
            Assert.Equal(b, calc.Type(COEFF + "btn_g0_num2" + EQ).Result);
            Assert.Equal("1.", calc.Type(COEFF + "btn_g0_num3" + EQ).Result);
        }

        [Fact]
        public void F7_QuadraticRegressionGivesCoefficientsAndEstimates()
        {
            // y = 1+2x+3x² at x 0..3, giving A = 1, B = 2, C = 3 and ŷ(4) = 1+8+48 = 57. For y =
            // 17, 3x²+2x−16 = 0 gives x = (−2±14)/6, which is 2 or −2.666666667.
            var calc = new Keypad().Type(QUAD +
                "btn_g0_num0 btn_g1_comma btn_g0_num1 btn_g1_m_plus btn_g0_num1 btn_g1_comma btn_g0_num6 btn_g1_m_plus " +
                "btn_g0_num2 btn_g1_comma btn_g0_num1 btn_g0_num7 btn_g1_m_plus btn_g0_num3 btn_g1_comma btn_g0_num3 btn_g0_num4 btn_g1_m_plus");
            Assert.Equal("1.", calc.Type(COEFF + "btn_g0_num1" + EQ).Result);
            Assert.Equal("2.", calc.Type(COEFF + "btn_g0_num2" + EQ).Result);
            Assert.Equal("3.", calc.Type(COEFF + "btn_g0_num3" + EQ).Result);
            Assert.Equal("57.", calc.Type("btn_g0_num4 " + EST + "btn_g0_num3" + EQ).Result);
            Assert.Equal("2.", calc.Type("btn_g0_num1 btn_g0_num7 " + EST + "btn_g0_num1" + EQ).Result);
            Assert.Equal("-2.666666667", calc.Type("btn_g0_num1 btn_g0_num7 " + EST + "btn_g0_num2" + EQ).Result);
        }

        [Fact]
        public void F8_CopyThenPasteIntoAnEmptyListGivesTheSameSums()
        {
            // btn_invisible 5 1 copies the data to the clipboard as text starting with the count,
            // and the following 1 answers the alert. After clearing, 5 2 pastes into the empty
            // list. The sums, the Exp coefficients and the third entry then match the copied data.
            var calc = new Keypad().Type(REG + "btn_g0_num3 " + EXP_DATA + "btn_invisible 5 1");
            Assert.Contains("[alert] Copy Database", calc.LastReport);
            Assert.StartsWith("N_COUNT:3;", calc.Phone.Clipboard.Text);
            calc.Type("1 " + CLEAR + "btn_invisible 5 2");
            Assert.Contains("Pasted!", calc.LastReport);
            calc.Type("1");
            Assert.Equal("3.", calc.Type(SSUM + "btn_g0_num3" + EQ).Result);
            Assert.Equal("3.", calc.Type(SSUM + "btn_g0_num2" + EQ).Result);
            Assert.Equal("3.", calc.Type(COEFF + "btn_g0_num1" + EQ).Result);
            Assert.Equal("0.693147181", calc.Type(COEFF + "btn_g0_num2" + EQ).Result);
            Assert.Contains(">#3: x=2 | y=12 | freq=1", calc.Type("btn_g0a_ac dpad_btn_up").Phone.Popup());
        }

        [Theory]
        // A frequency counts the value that many times; frequency 0 counts it not at all.
        [InlineData("btn_g0_num4" + SEMI + "btn_g0_num3 btn_g1_m_plus btn_g0_num2 btn_g1_m_plus", "4.", "3.5")]
        [InlineData("btn_g0_num4" + SEMI + "btn_g0_num0 btn_g1_m_plus btn_g0_num2 btn_g1_m_plus", "1.", "2.")]
        public void FrequencyWeightsNAndMean(string data, string n, string mean)
        {
            // Value 4 with frequency 3, then 2: n = 4 and the mean is (12+2)/4 = 3.5. With
            // frequency 0: n = 1 and the mean is 2.
            var calc = new Keypad().Type(SD + data);
            Assert.Equal(n, calc.Result);
            Assert.Equal(mean, calc.Type(SVAR + "btn_g0_num1" + EQ).Result);
        }

        [Theory]
        // σn divides by n, s by n - 1: with one value s is a division by zero.
        [InlineData("btn_g0_num1 btn_g1_m_plus btn_g0_num3 btn_g1_m_plus", "1.", "1.414213562")]
        [InlineData("btn_g0_num4 btn_g1_m_plus", "0.", "Math ERROR")]
        public void PopulationDividesByNAndSampleByNMinusOne(string data, string popSd, string sampleSd)
        {
            // For 1 and 3, σn = 1 and s = √2. A single 4 gives σn = 0, and s divides by zero. The
            // check joins Result and Input because the error shows on Input.
            var calc = new Keypad().Type(SD + data);
            Assert.Equal(popSd, calc.Type(SVAR + "btn_g0_num2" + EQ).Result);
            calc.Type(SVAR + "btn_g0_num3" + EQ);
            Assert.Contains(sampleSd, calc.Result + calc.Input);
        }

        [Fact]
        public void EmptyDataSetHasNZeroNoMeanAndNoEditor()
        {
            // After clearing, SSUM 3 reads 0 and the mean divides by zero. The editor and the
            // delete key each say in Popup that there is nothing to act on.
            var calc = new Keypad().Type(SD + SD_DATA + CLEAR);
            Assert.Equal("0.", calc.Type(SSUM + "btn_g0_num3" + EQ).Result);
            Assert.Contains("Math ERROR", calc.Type(SVAR + "btn_g0_num1" + EQ).Input);
            calc.Type("btn_g0a_ac dpad_btn_down");
            Assert.Equal("No editable data", calc.Phone.Popup());
            calc.Type("btn_g0a_ac img_g1_shift btn_g1_m_plus");
            Assert.Equal("Press up to select data first", calc.Phone.Popup());
        }

        [Theory]
        // The table row is |z| to hundredths (0.29 is 28.999... x 100); P is mirrored for z < 0.
        [InlineData("btn_g0_num1 btn_g0_num0 btn_g0_dot btn_g0_num2 btn_g0_num9", "0.61409")]
        [InlineData("btn_g0_num1 btn_g0_num0 btn_g0_dot btn_g0_num1 btn_g0_num6", "0.56356")]
        [InlineData("btn_g0_num1 btn_g1_minus btn_g0_num1", "0.15866")]
        [InlineData("btn_g0_num2 btn_g1_minus btn_g0_num1", "0.34134")]
        [InlineData("btn_g0_num3 btn_g0_num1", "0.15866")]
        [InlineData("btn_g0_num1 btn_g0_num5", "1.")]
        public void DistributionReadsTheNormalTable(string funcAndArg, string expected)
        {
            // Without data, DISTR, then a function digit, its argument and ). P(0.29) = 0.61409,
            // P(0.16) = 0.56356, P(−1) = 0.15866, Q(−1) = 0.34134, R(1) = 0.15866, and P(5) = 1.
            var calc = new Keypad().Type(SD + DISTR + funcAndArg + " btn_g1_parenthesis_b" + EQ);
            Assert.Equal(expected, calc.Result);
        }

        [Fact]
        public void LogRegressionRefusesXZeroAndKeepsTheData()
        {
            // A Log point with x = 0 raises Math ERROR on entry. After AC AC, SSUM 3, which reads
            // 0 for an empty set, shows 1.
            var calc = new Keypad().Type(REG + "btn_g0_num2 btn_g0_num1 btn_g1_comma btn_g0_num1 btn_g1_m_plus " +
                "btn_g0_num0 btn_g1_comma btn_g0_num1 btn_g1_m_plus");
            Assert.Contains("Math ERROR", calc.Input);
            Assert.Equal("1.", calc.Type("btn_g0a_ac btn_g0a_ac " + SSUM + "btn_g0_num3" + EQ).Result);
        }

        [Fact]
        public void QuadraticXEstimateWithoutRealRootIsMathError()
        {
            // Fitted to y = 1+2x+3x² at x 0..2. For y = −10, 3x²+2x+11 = 0 has discriminant 4−132
            // < 0, so no real x exists.
            var calc = new Keypad().Type(QUAD +
                "btn_g0_num0 btn_g1_comma btn_g0_num1 btn_g1_m_plus btn_g0_num1 btn_g1_comma btn_g0_num6 btn_g1_m_plus " +
                "btn_g0_num2 btn_g1_comma btn_g0_num1 btn_g0_num7 btn_g1_m_plus btn_g1_parenthesis_a btn_g1_minus btn_g0_num1 btn_g0_num0 btn_g1_parenthesis_b " + EST + "btn_g0_num1" + EQ);
            Assert.Contains("Math ERROR", calc.Input);
        }

        [Fact]
        public void PasteAppendAddsEachEntryWithItsFrequency()
        {
            // Appends 7, and 8 with frequency 2, to 1, 2, 3, 3, 5. This gives n = 8 and Σx =
            // 14+7+16 = 37.
            var calc = new Keypad().Type(SD + SD_DATA);
            calc.Phone.Clipboard.Text = "7;8:2;";
            calc.Type("btn_invisible 5 3");
            Assert.Contains("Pasted!", calc.LastReport);
            Assert.Equal("8.", calc.Type("1 " + SSUM + "btn_g0_num3" + EQ).Result);
            Assert.Equal("37.", calc.Type(SSUM + "btn_g0_num2" + EQ).Result);
        }

        [Fact]
        public void PasteOfTextThatIsNoDatabaseChangesNothing()
        {
            // Text without the expected separator is refused with that message, and SSUM 3 still
            // reads 5.
            var calc = new Keypad().Type(SD + SD_DATA);
            calc.Phone.Clipboard.Text = "1;2;3";
            calc.Type("btn_invisible 5 2");
            Assert.Contains("There must be one '|'", calc.LastReport);
            Assert.Equal("5.", calc.Type("1 " + SSUM + "btn_g0_num3" + EQ).Result);
        }
    }
}
