/*
 * Drives the calculator by typing key words in two ways. Most tests type into an in-process Keypad
 * and check its Input, Result and Indicators lines or the Phone's table, clipboard, dialog and
 * popup state. RunProgram instead starts a separate process against a store file, so values read
 * at start-up can be checked. The mode, setup and display menus are reached by repeated mode
 * presses, so the constants hold those press counts and tests append a menu digit. A5 reads the
 * saved settings back from the store file, and later tests feed store files to fresh processes.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Calculator.Tests
{
    public class AppTests
    {
        /// <summary>
        /// One mode press opens the first mode page and each further press moves one page on, so
        /// these constants differ only in how many pages they pass before a digit picks an item.
        /// </summary>
        private const string MODE = "img_g1_mode ";
        /// <summary>
        /// Five presses reach the setup page, where 1, 2 and 3 choose FIX, SCI and Norm, each
        /// followed by a digit, as A4 shows.
        /// </summary>
        private const string SETUP = "img_g1_mode img_g1_mode img_g1_mode img_g1_mode img_g1_mode ";
        /// <summary>
        /// The display settings sit under item 1 one page past SETUP; their first page offers EngON
        /// and EngOFF, and right arrows step to the later pages that A5 changes.
        /// </summary>
        private const string DISP = SETUP + "img_g1_mode btn_g0_num1 ";
        /// <summary>
        /// Four presses reach the angle page, where 1, 2 and 3 set D, R and G.
        /// </summary>
        private const string ANGLE = "img_g1_mode img_g1_mode img_g1_mode img_g1_mode ";

        /// <summary>
        /// Runs the stand-in program as its own process (the store is loaded once per process) and
        /// returns what it prints.
        /// </summary>
        private static string RunProgram(string store, string keys)
        {
            // Redirecting both streams needs UseShellExecute off; the host assembly path is passed
            // to dotnet as the first argument.
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            start.ArgumentList.Add(typeof(Phone.PhoneHost).Assembly.Location);
            start.ArgumentList.Add("--store");
            // The store path follows the --store flag, so two runs given the same path share saved
            // memory, settings and mode.
            start.ArgumentList.Add(store);
            using (var process = Process.Start(start))
            {
                // Each run starts with btn_skip_logo and sends every key on one line; closing
                // input gives the program end of input, so it can finish and exit.
                process.StandardInput.WriteLine("btn_skip_logo " + keys);
                process.StandardInput.Close();
                // Output is read to its end before WaitForExit, so a full output pipe cannot leave
                // the two processes waiting on each other.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // A nonzero exit code fails the test before the caller checks any output.
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }

        /// <summary>
        /// Each mode press or right arrow pages on, left pages back, and the arrow indicators show
        /// where more pages lie. Picking 2 on the SD REG BASE page opens a sub-menu marked ▲. AC
        /// steps back one level at a time: the first returns to the parent page and the second
        /// leaves the menu with only D lit. The final ON press leaves the menu and REG stays
        /// selected.
        /// </summary>
        [Fact]
        public void A2_ModeMenuPagesAndPicks()
        {
            var calc = new Keypad().Type("img_g1_mode");
            Assert.Equal("COMP COMPLX", calc.Input);
            Assert.Equal("D ▶", calc.Indicators);
            calc.Type("dpad_btn_right img_g1_mode");
            Assert.Equal("EQN MAT VCT", calc.Input);
            Assert.Equal("D ◀ ▶", calc.Indicators);
            calc.Type("dpad_btn_left btn_g0_num2");
            Assert.Equal("Lin Log Exp", calc.Input);
            Assert.Equal("D ▲ ▶", calc.Indicators);
            calc.Type("btn_g0a_ac");
            Assert.Equal("SD REG BASE", calc.Input);
            calc.Type("btn_g0a_ac");
            Assert.Equal("D", calc.Indicators);
            calc.Type(MODE + MODE + "btn_g0_num2 dpad_btn_right btn_g0_num3");
            Assert.Equal("REG D", calc.Indicators);
            calc.Type(MODE + "dpad_btn_right img_g1_on");
            Assert.Equal("REG D", calc.Indicators);
        }

        /// <summary>
        /// The mode name comes before the angle letter, hence StartsWith on indicator plus " D";
        /// both EQN rows pick from a sub-menu after one or two right arrows and still show EQN.
        /// </summary>
        [Theory]
        [InlineData("img_g1_mode btn_g0_num2", "CMPLX")]
        [InlineData("img_g1_mode img_g1_mode btn_g0_num1", "SD")]
        [InlineData("img_g1_mode img_g1_mode btn_g0_num2 btn_g0_num2", "REG")]
        [InlineData("img_g1_mode img_g1_mode img_g1_mode btn_g0_num1 dpad_btn_right btn_g0_num3", "EQN")]
        [InlineData("img_g1_mode img_g1_mode img_g1_mode btn_g0_num1 dpad_btn_right dpad_btn_right btn_g0_num1", "EQN")]
        [InlineData("img_g1_mode img_g1_mode img_g1_mode btn_g0_num2", "MAT")]
        [InlineData("img_g1_mode img_g1_mode img_g1_mode btn_g0_num3", "VCT")]
        public void ModeMenuReachesEveryMode(string keys, string indicator)
        {
            var calc = new Keypad().Type(keys);
            Assert.StartsWith(indicator + " D", calc.Indicators);
        }

        /// <summary>
        /// Each pick replaces the angle letter; after returning to D, sin 30 must give 0.5, so the
        /// unit reaches the trig functions as well as the indicator.
        /// </summary>
        [Fact]
        public void A3_AngleUnitSetsIndicatorAndTrig()
        {
            var calc = new Keypad().Type(ANGLE + "btn_g0_num2");
            Assert.Equal("R", calc.Indicators);
            calc.Type(ANGLE + "btn_g0_num3");
            Assert.Equal("G", calc.Indicators);
            calc.Type(ANGLE + "btn_g0_num1 btn_g1_sin btn_g0_num3 btn_g0_num0 btn_g0_op_equal");
            Assert.Equal("D", calc.Indicators);
            Assert.Equal("0.5", calc.Result);
        }

        /// <summary>
        /// Changing a display setting redraws the last result without new input: 1÷3 shows 0.33
        /// under FIX 2, then 3.333 x10^-01 under SCI, then 0.333333333 under Norm 1. Under Norm 1
        /// the value .001 shows as 1. x10^-03, while Norm 2 shows it as 0.001.
        /// </summary>
        [Fact]
        public void A4_FixSciNorm()
        {
            var calc = new Keypad().Type(SETUP + "btn_g0_num1 btn_g0_num2 btn_g0_num1 btn_g0_op_div btn_g0_num3 btn_g0_op_equal");
            Assert.Equal("D FIX", calc.Indicators);
            Assert.Equal("0.33", calc.Result);
            calc.Type(SETUP + "btn_g0_num2 btn_g0_num3");
            Assert.Equal("D SCI", calc.Indicators);
            Assert.Equal("3.333 x10^-01", calc.Result);
            calc.Type(SETUP + "btn_g0_num3 btn_g0_num1");
            Assert.Equal("0.333333333", calc.Result);
            calc.Type("btn_g0_dot btn_g0_num0 btn_g0_num0 btn_g0_num1 btn_g0_op_equal");
            Assert.Equal("1. x10^-03", calc.Result);
            calc.Type(SETUP + "btn_g0_num3 btn_g0_num2");
            Assert.Equal("0.001", calc.Result);
        }

        /// <summary>
        /// With EngON, 12345 shows as 12.345 with the k prefix at the end of the input line. The
        /// later DISP pages set the complex form, shown as r∠θ once CMPLX is on; the fraction
        /// format, which turns 1⌟2+1 into 3⌟2; and the decimal mark, which turns 1.5 into 1,5. Each
        /// choice is written to the store file.
        /// </summary>
        [Fact]
        public void A5_DispPagesChangeTheResultAndAreSaved()
        {
            var calc = new Keypad().Type(DISP);
            Assert.Equal("EngON EngOFF", calc.Input);
            calc.Type("btn_g0_num1 btn_g0_num1 btn_g0_num2 btn_g0_num3 btn_g0_num4 btn_g0_num5 btn_g0_op_equal");
            Assert.Equal("D ENG", calc.Indicators);
            Assert.Equal("12.345", calc.Result);
            Assert.EndsWith("k", calc.Input);
            calc.Type(DISP + "dpad_btn_right btn_g0_num2 " + MODE + "btn_g0_num2");
            Assert.Equal("CMPLX D r∠θ ENG", calc.Indicators);
            calc.Type(MODE + "btn_g0_num1");
            calc.Type(DISP + "dpad_btn_right dpad_btn_right btn_g0_num2");
            calc.Type(DISP + "dpad_btn_right dpad_btn_right dpad_btn_right btn_g0_num2");
            calc.Type(DISP + "btn_g0_num2 btn_g0_num1 btn_g1_fraction_abc btn_g0_num2 btn_g0_op_add btn_g0_num1 btn_g0_op_equal");
            Assert.Equal("3⌟2", calc.Result);
            calc.Type("btn_g1_fraction_abc");
            Assert.Equal("1,5", calc.Result);
            // Store lines are a tab-separated name, type and value, so each assertion matches one
            // whole entry.
            string store = File.ReadAllText(calc.StorePath);
            Assert.Contains("settings_disp_complx_form\tint\t2", store);
            Assert.Contains("settings_disp_fraction\tint\t2", store);
            Assert.Contains("settings_disp_dotcomma\tint\t2", store);
        }

        /// <summary>
        /// 200 followed by shift Ans opens the unit menu; picking 3 marks 200 as grads, and 200
        /// grads is 180 degrees in the default D mode.
        /// </summary>
        [Fact]
        public void A6_DrgInsertsTheUnitMark()
        {
            var calc = new Keypad().Type("btn_g0_num2 btn_g0_num0 btn_g0_num0 img_g1_shift btn_g0_ans");
            Assert.Equal("D  R   G", calc.Input);
            calc.Type("btn_g0_num3 btn_g0_op_equal");
            Assert.Equal("180.", calc.Result);
        }

        /// <summary>
        /// The Mcl Mode All prompt waits for equals: pressing 2 and then + leaves every indicator
        /// as it was. Confirming Mode drops CMPLX and FIX but keeps memory, so M D remains;
        /// confirming Mcl then clears memory and leaves only D.
        /// </summary>
        [Fact]
        public void A7_ClearMemoryAndModeConfirmedWithEquals()
        {
            var calc = new Keypad().Type("btn_g0_num5 btn_g1_m_plus " + MODE + "btn_g0_num2 " + SETUP + "btn_g0_num1 btn_g0_num2");
            Assert.Equal("M CMPLX D FIX", calc.Indicators);
            calc.Type("img_g1_shift img_g1_mode");
            Assert.Equal("Mcl Mode All", calc.Input);
            calc.Type("btn_g0_num2 btn_g0_op_add");
            Assert.Equal("M CMPLX D FIX", calc.Indicators);
            calc.Type("img_g1_shift img_g1_mode btn_g0_num2 btn_g0_op_equal btn_g0a_ac");
            Assert.Equal("M D", calc.Indicators);
            calc.Type("img_g1_shift img_g1_mode btn_g0_num1 btn_g0_op_equal btn_g0a_ac");
            Assert.Equal("D", calc.Indicators);
        }

        /// <summary>
        /// TableShown names the open table, and the keypad stays hidden while it is open; after the
        /// second digit and a wait, the keypad returns and the picked value enters the formula. The
        /// shifted table turns 10 into 25.4, and the alpha 9 prefix table turns 2 into 2,000.
        /// Pressing + instead of a digit closes the table, leaving TableShown null.
        /// </summary>
        [Fact]
        public void A8_ReferenceTablesPickWithTwoDigits()
        {
            var calc = new Keypad().Type("btn_g1_const btn_g0_num2");
            Assert.Equal("constants", calc.Phone.TableShown);
            Assert.False(calc.Phone.IsKeypadShown);
            calc.Type("btn_g0_num8 wait btn_g0_op_equal");
            Assert.True(calc.Phone.IsKeypadShown);
            Assert.Equal("299,792,458.", calc.Result);
            calc.Type("btn_g0_num1 btn_g0_num0 img_g1_shift btn_g1_const btn_g0_num0 btn_g0_num1 wait btn_g0_op_equal");
            Assert.Equal("25.4", calc.Result);
            calc.Type("btn_g0_num2 img_g1_alpha btn_g0_num9 btn_g0_num0 btn_g0_num3 wait btn_g0_op_equal");
            Assert.Equal("2,000.", calc.Result);
            calc.Type("btn_g0a_ac img_g1_alpha btn_g0_num9");
            Assert.Equal("prefixes", calc.Phone.TableShown);
            calc.Type("btn_g0_op_add");
            Assert.Null(calc.Phone.TableShown);
            Assert.True(calc.Phone.IsKeypadShown);
        }

        /// <summary>
        /// btn_invisible opens the context menu; its numbered entries are typed as bare digits and
        /// dialog buttons as their captions. Entry 1 reports the result in several forms, and Copy
        /// takes the Decimal section with 17 significant digits. Under entry 3, item 3 copies the
        /// formula as text with * for ×, and item 4 pastes it back; entry 4 at top level is About.
        /// Opening the menu and pressing Close leaves no dialog showing.
        /// </summary>
        [Fact]
        public void A9_ContextMenuFullResultCopyPasteAndAbout()
        {
            var calc = new Keypad().Type("btn_g0_num1 btn_g0_op_div btn_g0_num3 btn_g0_op_equal btn_invisible 1");
            Assert.Contains("[alert] Show Full Result", calc.LastReport);
            Assert.Contains("Fraction:\n1/3", calc.LastReport);
            calc.Type("Copy Close");
            Assert.StartsWith("Decimal:\n0.33333333333333331", calc.Phone.Clipboard.Text);
            calc.Type("btn_g0_num1 btn_g0_op_add btn_g0_num2 btn_g0_op_mul btn_g0_num3 btn_g0_op_equal btn_invisible 3 3");
            Assert.Equal("1+2*3", calc.Phone.Clipboard.Text);
            calc.Type("Close btn_g0a_ac btn_invisible 3 4");
            Assert.Contains("Pasted!", calc.LastReport);
            calc.Type("Close btn_g0_op_equal");
            Assert.Equal("1+2×3", calc.Input);
            Assert.Equal("7.", calc.Result);
            calc.Type("btn_invisible 4");
            Assert.Contains("[alert] About", calc.LastReport);
            calc.Type("Close btn_invisible Close");
            Assert.False(calc.Phone.IsDialogShowing);
        }

        /// <summary>
        /// Entry 3 then 2 pastes the clipboard as the result: a number replaces it and reports
        /// Pasted!, while words or an empty clipboard report Can't paste! and keep 7.
        /// </summary>
        [Theory]
        [InlineData("12.5", "Pasted!", "12.5")]
        [InlineData("twelve", "Can't paste!", "7.")]
        [InlineData("", "Can't paste!", "7.")]
        public void PasteResultTakesOnlyANumber(string clipboard, string report, string result)
        {
            var calc = new Keypad().Type("btn_g0_num7 btn_g0_op_equal");
            calc.Phone.Clipboard.Text = clipboard;
            calc.Type("btn_invisible 3 2");
            Assert.Contains(report, calc.LastReport);
            Assert.Equal(result, calc.Result);
        }

        /// <summary>
        /// Items 3 5 copy the formula as semicolon-separated tokens, and 3 6 rebuild it after AC;
        /// the rebuilt sin 30 + 1⌟2 evaluates to 1.
        /// </summary>
        [Fact]
        public void FormulaCodeCopyThenPasteGivesTheSameFormula()
        {
            var calc = new Keypad().Type("btn_g1_sin btn_g0_num3 btn_g0_num0 btn_g0_op_add btn_g0_num1 btn_g1_fraction_abc btn_g0_num2 btn_g0_op_equal");
            calc.Type("btn_invisible 3 5 Close btn_g0a_ac btn_invisible 3 6 Close btn_g0_op_equal");
            Assert.Equal("1.", calc.Result);
            Assert.StartsWith("s.SIN;e.DIGIT.3;", calc.Phone.Clipboard.Text);
        }

        /// <summary>
        /// The sheet reports position over count: after 1, 2, 3 it shows 2/2, each Undo removes one
        /// digit down to 1_ at 0/2, and Redo steps forward again.
        /// </summary>
        [Fact]
        public void UndoRedoSheetStepsThroughEarlierFormulas()
        {
            var calc = new Keypad().Type("btn_g0_num1 btn_g0_num2 btn_g0_num3 btn_invisible 2");
            Assert.Contains("Undo/Redo. 2/2", calc.LastReport);
            calc.Type("Undo");
            Assert.Equal("12_", calc.Input);
            calc.Type("Undo");
            Assert.Contains("Undo/Redo. 0/2", calc.LastReport);
            Assert.Equal("1_", calc.Input);
            calc.Type("Redo Close");
            Assert.Equal("12_", calc.Input);
        }

        /// <summary>
        /// Two left arrows put the cursor on 2 and shift DEL turns on insert, drawn as | over the
        /// digit while it blinks, so 9 goes in before 2 and gives 1923. DEL at the end removes 5,
        /// and alpha DEL undoes that. Up steps back through history one formula at a time with its
        /// result, and down steps forward.
        /// </summary>
        [Fact]
        public void A10_EditingAndHistory()
        {
            var calc = new Keypad().Type("btn_g0_num1 btn_g0_num2 btn_g0_num3 dpad_btn_left dpad_btn_left img_g1_shift btn_g0a_del");
            Assert.Equal("1|3", calc.Input);
            // The cursor blinks about every half second; a pause shifts each one-second wait off that beat.
            for (int i = 0; i < 6 && calc.Input != "123"; i++)
            {
                System.Threading.Thread.Sleep(250);
                calc.Type("wait");
            }
            Assert.Equal("123", calc.Input);
            calc.Type("btn_g0_num9 btn_g0_op_equal");
            Assert.Equal("1,923.", calc.Result);
            calc.Type("btn_g0a_ac btn_g0_num4 btn_g0_num5 btn_g0a_del");
            Assert.Equal("4_", calc.Input);
            calc.Type("img_g1_alpha btn_g0a_del");
            Assert.Equal("45_", calc.Input);
            calc.Type("btn_g0a_ac btn_g0_num1 btn_g0_op_add btn_g0_num1 btn_g0_op_equal btn_g0_num2 btn_g0_op_add btn_g0_num2 btn_g0_op_equal");
            calc.Type("btn_g0_num3 btn_g0_op_add btn_g0_num3 btn_g0_op_equal dpad_btn_up");
            Assert.Equal("2+2", calc.Input);
            calc.Type("dpad_btn_up");
            Assert.Equal("1+1", calc.Input);
            Assert.Equal("2.", calc.Result);
            calc.Type("dpad_btn_down");
            Assert.Equal("2+2", calc.Input);
        }

        /// <summary>
        /// A fresh keypad has nothing to undo, so alpha DEL pops up this message.
        /// </summary>
        [Fact]
        public void UndoWithNothingLeftSaysSo()
        {
            var calc = new Keypad().Type("img_g1_alpha btn_g0a_del");
            Assert.Equal("No More Undos", calc.Phone.Popup());
        }

        /// <summary>
        /// Error text is padded, hence Trim. Left arrow returns to the formula with the cursor
        /// drawn over the operator at the place of the error: the ÷ of 1÷0 and the + of 1+×2.
        /// </summary>
        [Theory]
        [InlineData("btn_g0_num1 btn_g0_op_div btn_g0_num0 btn_g0_op_equal", "Math ERROR", "1_0")]
        [InlineData("btn_g0_num1 btn_g0_op_add btn_g0_op_mul btn_g0_num2 btn_g0_op_equal", "Syntax ERROR", "1_×2")]
        public void A11_ErrorScreenReturnsToTheFault(string keys, string error, string back)
        {
            var calc = new Keypad().Type(keys);
            Assert.Equal(error, calc.Input.Trim());
            calc.Type("dpad_btn_left");
            Assert.Equal(back, calc.Input);
        }

        /// <summary>
        /// The first run stores 7 in A, sets FIX 2 and switches to CMPLX. The second run uses the
        /// same store and recalls A as 7.00, which needs FIX 2 to be reloaded, and it prints CMPLX
        /// D FIX.
        /// </summary>
        [Fact]
        public void A12_MemorySettingsAndModeSurviveARestart()
        {
            string store = Path.GetTempFileName();
            RunProgram(store, "btn_g0_num7 img_g1_shift btn_g1_rcl btn_g1_minus " + SETUP + "btn_g0_num1 btn_g0_num2 " + MODE + "btn_g0_num2");
            string output = RunProgram(store, "btn_g1_rcl btn_g1_minus");
            Assert.Contains("indicators: CMPLX D FIX\n", output);
            Assert.EndsWith("result: 7.00\n", output);
        }

        /// <summary>
        /// Each store holds values the store rejects: a number, a value typed as string, or two
        /// entries at once. The run falls back to the defaults, with only D lit and 1÷3 shown under
        /// Norm 1.
        /// </summary>
        [Theory]
        [InlineData("settings_fix_sci_norm\tint\t99\n")]
        [InlineData("settings_fix_sci_norm\tstring\t2\n")]
        [InlineData("settings_angle_unit\tint\t7\nmode\tint\t17\n")]
        public void StoredValueTheStoreRejectsTakesTheDefault(string store)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, store);
            string output = RunProgram(path, "btn_g0_num1 btn_g0_op_div btn_g0_num3 btn_g0_op_equal");
            Assert.Contains("indicators: D\n", output);
            Assert.EndsWith("result: 0.333333333\n", output);
        }
    }
}
