// Stand-in for the phone: it starts the real App, taps its buttons by name, answers its dialogs
// and prints what the display shows, read from the visible images only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Calculator;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public class PhoneHost
    {
        private static readonly PhoneUiThread s_ui = new PhoneUiThread();
        private static PhoneHost s_current;

        private readonly App m_app;
        private readonly Page m_page;
        private readonly List<string> m_dialogButtons = new List<string>();
        private AlertArguments m_alert;
        private ActionSheetArguments m_sheet;

        public PhoneClipboard Clipboard { get; } = new PhoneClipboard();

        static PhoneHost()
        {
            Device.PlatformServices = new PhonePlatform(s_ui);
            DependencyService.Register<ISystemResourcesProvider, PhoneResources>();
            DependencyService.Register<IDeserializer, PhoneStore>();
            // On a phone the platform shows a native dialog for these signals; here the arguments
            // are only kept, and the task that DisplayAlert or DisplayActionSheet returned stays
            // pending until Input gives an answer.
            MessagingCenter.Subscribe<Page, AlertArguments>(s_ui, Page.AlertSignalName, (page, args) => s_current?.OnAlert(args));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(s_ui, Page.ActionSheetSignalName, (page, args) => s_current?.OnSheet(args));
        }

        /// <summary>
        /// Starts the app as a phone does, with the properties store kept in storePath.
        /// </summary>
        public PhoneHost(string storePath)
        {
            s_ui.Attach();
            s_current = this;
            PhoneStore.Path = storePath;
            STallenixPlatform.Init(Clipboard);
            m_app = new App();
            m_page = m_app.MainPage;
            // The page is on screen, so its dialogs show at once.
            typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetSetMethod(true).Invoke(m_page, new object[] { true });
            m_app.SendStart();
            s_ui.RunPending();
        }

        public bool IsDialogShowing => m_alert != null || m_sheet != null;

        /// <summary>
        /// One word of input: a button name (one tap), "wait" (a second passes), or the answer to
        /// a showing dialog. Returns what the phone reports: a dialog that opened, an unknown word.
        /// </summary>
        public string Input(string word)
        {
            if (IsDialogShowing)
            {
                if (!Answer(word))
                {
                    return $"no such choice: {word}\n" + DialogText();
                }
            }
            else if (word == "wait")
            {
                // The Stopwatch clock really runs for a second, and timers started by the app fire
                // on this thread as they fall due.
                s_ui.Wait(TimeSpan.FromSeconds(1));
            }
            else
            {
                var btn = m_page.FindByName<ImageButton>(word);
                if (btn == null)
                {
                    return $"unknown button: {word}\n";
                }
                IButtonController controller = btn;
                // The tap has no duration. Pressed and Released come back to back, with only
                // already-queued work run between them, unlike a finger held on a phone's screen.
                controller.SendPressed();
                s_ui.RunPending();
                controller.SendReleased();
                s_ui.RunPending();
                controller.SendClicked();
            }
            s_ui.RunPending();
            return IsDialogShowing ? DialogText() : "";
        }

        /// <summary>
        /// The phone sends the app to sleep, as when it is closed; the app saves then.
        /// </summary>
        public void Sleep()
        {
            m_app.SendSleep();
            s_ui.RunPending();
        }

        private void OnAlert(AlertArguments args)
        {
            m_alert = args;
            m_dialogButtons.Clear();
            if (args.Accept != null) m_dialogButtons.Add(args.Accept);
            if (args.Cancel != null) m_dialogButtons.Add(args.Cancel);
        }

        private void OnSheet(ActionSheetArguments args)
        {
            m_sheet = args;
            m_dialogButtons.Clear();
            if (args.Destruction != null) m_dialogButtons.Add(args.Destruction);
            if (args.Buttons != null) m_dialogButtons.AddRange(args.Buttons.Where(b => b != null));
            if (args.Cancel != null) m_dialogButtons.Add(args.Cancel);
        }

        private bool Answer(string word)
        {
            string choice = null;
            if (int.TryParse(word, out int idx) && 1 <= idx && idx <= m_dialogButtons.Count)
            {
                choice = m_dialogButtons[idx - 1];
            }
            else
            {
                choice = m_dialogButtons.FirstOrDefault(b => string.Equals(b, word, StringComparison.OrdinalIgnoreCase));
            }
            if (choice == null)
            {
                return false;
            }

            var alert = m_alert;
            var sheet = m_sheet;
            m_alert = null;
            m_sheet = null;
            if (alert != null)
            {
                alert.SetResult(alert.Accept != null && choice == alert.Accept);
            }
            else
            {
                sheet.SetResult(choice);
            }
            return true;
        }

        public string DialogText()
        {
            var builder = new StringBuilder();
            if (m_alert != null)
            {
                builder.Append("[alert] ").Append(m_alert.Title).Append('\n');
                if (!string.IsNullOrEmpty(m_alert.Message)) builder.Append(m_alert.Message).Append('\n');
            }
            else if (m_sheet != null)
            {
                builder.Append("[sheet] ").Append(m_sheet.Title).Append('\n');
            }
            for (int i = 0; i < m_dialogButtons.Count; i++)
            {
                builder.Append("  ").Append(i + 1).Append(") ").Append(m_dialogButtons[i]).Append('\n');
            }
            return builder.ToString();
        }

        #region the screen

        private static readonly (string Name, string Text)[] s_indicators =
        {
            ("shift", "S"), ("alpha", "A"), ("hyp", "hyp"), ("m", "M"), ("sto", "STO"), ("rcl", "RCL"),
            ("sd", "SD"), ("reg", "REG"), ("cmplx", "CMPLX"), ("mat", "MAT"), ("vct", "VCT"), ("eqn", "EQN"),
            ("d", "D"), ("r", "R"), ("g", "G"), ("fix", "FIX"), ("sci", "SCI"), ("r_ang_theta", "r∠θ"),
            ("eng", "ENG"), ("ri", "R⇔I"),
        };

        private static readonly (string Name, string Text)[] s_arrows =
        {
            ("left", "◀"), ("up", "▲"), ("down", "▼"), ("right", "▶"),
        };

        // Segments in the order of the seven images of a digit cell: middle, upper left, top,
        // upper right, lower right, bottom, lower left.
        private static readonly Dictionary<string, char> s_segments = new Dictionary<string, char>
        {
            ["0111111"] = '0', ["0001100"] = '1', ["1011011"] = '2', ["1011110"] = '3', ["1101100"] = '4',
            ["1110110"] = '5', ["1110111"] = '6', ["0111100"] = '7', ["1111111"] = '8', ["1111110"] = '9',
            ["0000000"] = ' ', ["1000000"] = '-', ["0000110"] = '⌟', ["1111000"] = '°', ["0000010"] = '_',
            ["1111101"] = 'A', ["1100111"] = 'b', ["0110011"] = 'C', ["1001111"] = 'd', ["1110011"] = 'E',
            ["1110001"] = 'F', ["1101101"] = 'H', ["1000111"] = 'o', ["0110001"] = 'r',
        };

        private bool IsShown(Element element)
        {
            // Visibility is judged only by IsVisible on the element and its parents. Opacity, size
            // and position are ignored, unlike what a phone screen would show.
            for (var e = element; e != null; e = e.Parent)
            {
                if (e is VisualElement v && !v.IsVisible)
                {
                    return false;
                }
            }
            return true;
        }

        private bool IsShown(string name) => IsShown(m_page.FindByName<Element>(name));

        private bool IsPartShown(Element view, string name) => IsShown(view.FindByName<Image>(name));

        private char DigitCell(string name)
        {
            var digit = m_page.FindByName<ContentView>(name);
            var key = string.Concat(Enumerable.Range(0, 7).Select(i => IsPartShown(digit, $"disp_g2_numpart{i:00}") ? '1' : '0'));
            return s_segments.TryGetValue(key, out char c) ? c : '?';
        }

        /// <summary>
        /// The result line: sign, the ten digit cells with their points or commas, the x10
        /// exponent and the marks.
        /// </summary>
        public string ResultLine()
        {
            var builder = new StringBuilder();
            if (IsShown("disp_g2_cvNum_minus")) builder.Append('-');
            for (int i = 1; i <= 10; i++)
            {
                builder.Append(DigitCell($"disp_g2_cvNum_{i:00}"));
                var comma = m_page.FindByName<ContentView>($"disp_g2_cvNumComma_{i:00}");
                if (IsPartShown(comma, "disp_g2_numpart_dot"))
                {
                    builder.Append(IsPartShown(comma, "disp_g2_numpart_comma") ? ',' : '.');
                }
            }
            string text = builder.ToString().Trim();
            if (text.StartsWith("-")) text = "-" + text.Substring(1).Trim();
            if (IsShown("disp_g2_x10"))
            {
                text += " x10^" + (IsShown("disp_g2_x10_minus") ? "-" : "");
                for (int i = 1; i <= 3; i++) text += DigitCell($"disp_g2_x10_cvNum{i:00}").ToString().Trim();
            }
            else
            {
                // Without x10 the exponent cells may still hold marks (the BASE-N letter, a length).
                string marks = string.Concat(Enumerable.Range(1, 3).Select(i => DigitCell($"disp_g2_x10_cvNum{i:00}"))).Trim();
                if (marks.Length > 0) text += " " + marks;
            }
            if (IsShown("disp_g2_ang")) text = "∠ " + text;
            if (IsShown("disp_g2_i")) text += " i";
            if (IsShown("disp_g2_disp")) text += " [Disp]";
            return text;
        }

        /// <summary>
        /// The input line: 12 cells of 5 x 6 dots, one text line per dot row.
        /// </summary>
        public string[] InputDots()
        {
            var rows = new string[6];
            for (int r = 0; r < 6; r++)
            {
                var builder = new StringBuilder();
                for (int c = 1; c <= 12; c++)
                {
                    var block = m_page.FindByName<ContentView>($"disp_g1_cvBlock_{c:00}");
                    if (c > 1) builder.Append(' ');
                    for (int x = 0; x < 5; x++)
                    {
                        builder.Append(IsPartShown(block, $"disp_g1_block{r * 5 + x:00}") ? '#' : '.');
                    }
                }
                rows[r] = builder.ToString();
            }
            return rows;
        }

        public string Indicators() =>
            string.Join(" ", s_indicators.Where(i => IsShown("disp_g0_" + i.Name)).Select(i => i.Text)
                .Concat(s_arrows.Where(a => IsShown("disp_g1_arrow_" + a.Name)).Select(a => a.Text)));

        public string Popup()
        {
            var texts = new[] { "lblPopupMsg", "lblLongReport" }
                .Select(n => m_page.FindByName<Label>(n))
                .Where(l => l.Opacity > 0 && !string.IsNullOrEmpty(l.Text))
                .Select(l => l.Text);
            return string.Join(" | ", texts);
        }

        public bool IsLogoShown => IsShown("TallenixLogo");

        public string TableShown =>
            IsShown("imgTableRef1") ? "constants" : IsShown("imgTableRef2") ? "conversions" : IsShown("imgTableRef3") ? "prefixes" : null;

        public bool IsKeypadShown => IsShown("gridBtnGrp1");

        public string Screen()
        {
            var builder = new StringBuilder();
            if (IsLogoShown) builder.Append("[logo]\n");
            if (TableShown != null) builder.Append($"[table: {TableShown}]\n");
            if (!IsKeypadShown) builder.Append("[keys hidden]\n");
            builder.Append("indicators: ").Append(Indicators()).Append('\n');
            foreach (var row in InputDots()) builder.Append("  ").Append(row).Append('\n');
            builder.Append("result: ").Append(ResultLine()).Append('\n');
            string popup = Popup();
            if (popup.Length > 0) builder.Append("popup: ").Append(popup).Append('\n');
            return builder.ToString();
        }

        #endregion
    }
}
