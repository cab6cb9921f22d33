/*
 * Test driver around PhoneHost. Each Keypad gets its own store file in the temp folder, skips the
 * logo and, by default, runs the clear-all keys. Type then presses buttons by name and returns the
 * same keypad, so calls chain. Result and Indicators read the display straight from the host.
 * Input rebuilds text from the input line's dot rows by matching each cell's lit dots against a
 * glyph table loaded once from the App assembly. The assembly attribute turns off parallel test
 * runs for every test class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Phone;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Calculator.Tests
{
    /// <summary>
    /// Starts the real App through the phone stand-in and taps its buttons by name, as the start
    /// command does. Each keypad begins from cleared memory and settings (CLR All).
    /// </summary>
    public class Keypad
    {
        public PhoneHost Phone { get; }
        public string StorePath { get; }
        public string LastReport { get; private set; } = "";

        public Keypad(bool isClear = true)
        {
            // A new GUID per keypad keeps the stored memory and settings of each test apart.
            StorePath = Path.Combine(Path.GetTempPath(), "calc-test-" + Guid.NewGuid().ToString("N") + ".txt");
            Phone = new PhoneHost(StorePath);
            Type("btn_skip_logo");
            if (isClear)
            {
                // SHIFT MODE 3 = then AC; passing false skips it.
                Type("img_g1_shift img_g1_mode btn_g0_num3 btn_g0_op_equal btn_g0a_ac");
            }
        }

        /// <summary>
        /// Taps each word; a word answers a dialog when one shows.
        /// </summary>
        public Keypad Type(string words)
        {
            foreach (var word in words.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                // Only the report of the last word is kept in LastReport. A word the host does not
                // know fails the test at once.
                LastReport = Phone.Input(word);
                Assert.DoesNotContain("unknown button", LastReport);
            }
            return this;
        }

        public string Result => Phone.ResultLine();

        public string Indicators => Phone.Indicators();

        /// <summary>
        /// The input line read back as text, each cell named by the glyph it shows.
        /// </summary>
        public string Input
        {
            get
            {
                // The input line is read as 12 cells over 6 rows. Each cell is 5 dots wide plus
                // one gap column, so 6 characters per cell. A lit dot becomes r*5+x; for example
                // row 1, column 2 of a cell is 7.
                var rows = Phone.InputDots();
                var text = new System.Text.StringBuilder();
                for (int c = 0; c < 12; c++)
                {
                    var parts = new List<int>();
                    for (int r = 0; r < 6; r++)
                        for (int x = 0; x < 5; x++)
                            if (rows[r][c * 6 + x] == '#') parts.Add(r * 5 + x);
                    text.Append(Glyph(parts));
                }
                // Trailing blank cells are dropped and leading ones kept, which is why error texts
                // start with two spaces.
                return text.ToString().TrimEnd();
            }
        }

        /// <summary>
        /// Filled on first use; entry i is the dot list of (E_BLOCK_ITEM)i.
        /// </summary>
        private static int[][] s_glyphs;
        private static readonly Dictionary<string, string> s_names = new Dictionary<string, string>
        {
            ["EMPTY"] = " ", ["ADD"] = "+", ["SUBTRACT"] = "-", ["MULT"] = "×", ["DIV"] = "÷", ["EQUAL"] = "=",
            ["DOT"] = ".", ["MINUS"] = "−", ["PARENTHESIS_A"] = "(", ["PARENTHESIS_B"] = ")", ["FRACTION"] = "⌟",
            ["MRK_COMMA"] = ",", ["CUR_DEFAULT"] = "_", ["CUR_INS"] = "|", ["EXP"] = "E", ["DEGREE"] = "°",
        };

        /// <summary>
        /// Finds the first table entry whose dot list equals parts in the same order, then names
        /// it. NUM_ names lose their prefix. LTR_UPC_ and LTR_LWC_ lose theirs, and lower-case
        /// letters are lowered. Names in s_names map to their character, any other name shows as
        /// {NAME}, and a pattern with no match is ?.
        /// </summary>
        private static string Glyph(List<int> parts)
        {
            if (s_glyphs == null)
            {
                using (var stream = typeof(App).Assembly.GetManifestResourceStream("Calculator.Resources.bin.disp.data.disp_data_block.bytes"))
                {
#pragma warning disable SYSLIB0011
                    s_glyphs = (int[][])new BinaryFormatter().Deserialize(stream);
#pragma warning restore SYSLIB0011
                }
            }
            for (int i = 0; i < s_glyphs.Length; i++)
            {
                if (s_glyphs[i].SequenceEqual(parts))
                {
                    string name = ((E_BLOCK_ITEM)i).ToString();
                    if (name.StartsWith("NUM_")) return name.Substring(4);
                    if (name.StartsWith("LTR_UPC_") || name.StartsWith("LTR_LWC_"))
                        return name.StartsWith("LTR_UPC_") ? name.Substring(8) : name.Substring(8).ToLowerInvariant();
                    return s_names.TryGetValue(name, out var s) ? s : "{" + name + "}";
                }
            }
            return "?";
        }
    }
}
