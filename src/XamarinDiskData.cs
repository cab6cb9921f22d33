/*
 * Stores key-value data in Application.Current.Properties. A missing key makes GetData throw
 * KeyNotFoundException, so callers check IsDataExist first. SaveNow starts writing to disk without
 * waiting for it.
 */
using System.Collections.Generic;

using Xamarin.Forms;

namespace Calculator {
	internal class XamarinDiskData : ITallenixDiskData {
		public object GetData(string key) {
			return Application.Current.Properties[key];
		}

		public bool IsDataExist(string key) {
			return Application.Current.Properties.ContainsKey(key);
		}

		public void SaveNow() {
			// The returned task is not awaited, so the save may still be running when this
			// returns.
			Application.Current.SavePropertiesAsync();
		}

		public void SetData(string key, object data) {
			Application.Current.Properties[key] = data;
		}
		public void ClearData(string key) {
			Application.Current.Properties.Remove(key);
		}
		public void ClearAll() {
			Application.Current.Properties.Clear();
		}
	}
}
