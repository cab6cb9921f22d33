// Stand-in for the phone: the Xamarin.Forms platform services, system resources, a ticker under
// which animations finish at once, the properties store kept in a file, and an in-memory clipboard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Calculator;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public class PhonePlatform : IPlatformServices
    {
        private readonly PhoneUiThread m_ui;

        public PhonePlatform(PhoneUiThread ui)
        {
            m_ui = ui;
        }

        public bool IsInvokeRequired => !m_ui.IsOnThread;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => "Phone";

        public void BeginInvokeOnMainThread(Action action) => m_ui.Post(_ => action(), null);
        public Ticker CreateTicker() => new PhoneTicker(m_ui);
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "");
            }
        }

        /// <summary>
        /// Every named size gives 14 here, whatever the size asked for, unlike a device, where each
        /// NamedSize maps to its own font size.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Task.FromResult<Stream>(new MemoryStream());
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) { }
        public void StartTimer(TimeSpan interval, Func<bool> callback) => m_ui.StartTimer(interval, callback);
        public void QuitApplication() { }
        /// <summary>
        /// Every view measures as zero by zero, so no layout is sized as on a device.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));
    }

    /// <summary>
    /// Drives animations to their end as soon as they start.
    /// </summary>
    public class PhoneTicker : Ticker
    {
        private readonly PhoneUiThread m_ui;
        private bool m_isEnabled;

        public PhoneTicker(PhoneUiThread ui)
        {
            m_ui = ui;
        }

        protected override void EnableTimer()
        {
            m_isEnabled = true;
            m_ui.Post(_ => Finish(), null);
        }

        protected override void DisableTimer()
        {
            m_isEnabled = false;
        }

        private void Finish()
        {
            for (int i = 0; i < 100 && m_isEnabled; i++)
            {
                // The ticker passes elapsed milliseconds to the animations, so a huge value brings
                // each one to its end on the first signal, instead of frame by frame.
                SendSignals(long.MaxValue);
            }
        }
    }

    public class PhoneResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>
    /// The properties store, kept in a text file: one "key, type, value" line per entry.
    /// </summary>
    public class PhoneStore : IDeserializer
    {
        public static string Path;

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            IDictionary<string, object> result = new Dictionary<string, object>();
            if (Path != null && File.Exists(Path))
            {
                foreach (var line in File.ReadAllLines(Path))
                {
                    var arr = line.Split('\t');
                    if (arr.Length != 3)
                    {
                        continue;
                    }
                    string value = Uri.UnescapeDataString(arr[2]);
                    switch (arr[1])
                    {
                        case "int": result[arr[0]] = int.Parse(value); break;
                        case "bool": result[arr[0]] = bool.Parse(value); break;
                        case "double": result[arr[0]] = double.Parse(value, System.Globalization.CultureInfo.InvariantCulture); break;
                        default: result[arr[0]] = value; break;
                    }
                }
            }
            return Task.FromResult(result);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            if (Path != null)
            {
                var builder = new StringBuilder();
                foreach (var pair in properties)
                {
                    // Only int, bool and double keep their type. Any other value is written
                    // through Convert.ToString and is read back as a string.
                    string type = pair.Value is int ? "int" : pair.Value is bool ? "bool" : pair.Value is double ? "double" : "string";
                    string value = pair.Value is double d ? d.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : Convert.ToString(pair.Value);
                    builder.Append(pair.Key).Append('\t').Append(type).Append('\t').Append(Uri.EscapeDataString(value ?? "")).Append('\n');
                }
                File.WriteAllText(Path, builder.ToString());
            }
            return Task.CompletedTask;
        }
    }

    public class PhoneClipboard : ITallenixClipboard
    {
        public string Text;

        public bool HasText => !string.IsNullOrEmpty(Text);

        public Task<string> GetTextAsync() => Task.FromResult(Text);

        public Task SetTextAsync(string value)
        {
            Text = value;
            return Task.CompletedTask;
        }
    }
}
