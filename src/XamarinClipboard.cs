/*
 * Passes clipboard calls to Xamarin.Essentials.Clipboard.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;

namespace Calculator {
	internal class XamarinClipboard : ITallenixClipboard {
		public bool HasText => Xamarin.Essentials.Clipboard.HasText;

		public async Task<string> GetTextAsync() {
			return await Xamarin.Essentials.Clipboard.GetTextAsync();
		}

		public async Task SetTextAsync(string value) {
			await Xamarin.Essentials.Clipboard.SetTextAsync(value);
		}
	}
}
