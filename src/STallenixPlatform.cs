/*
 * Holds the clipboard and storage used by the app. The Init overloads let the host supply its own,
 * and InitRemain fills any that are still null with the Xamarin-based versions, so values the host
 * supplied are kept.
 */
namespace Calculator {
	public static class STallenixPlatform {
		private static ITallenixDiskData		s_tallenixDiskData		= null;
		private static ITallenixClipboard	s_tallenixClipboard	= null;
		public static void InitRemain() {
			if (null == s_tallenixClipboard) {
				s_tallenixClipboard = new XamarinClipboard();
			}
			if (null == s_tallenixDiskData) {
				s_tallenixDiskData = new XamarinDiskData();
			}

		}
		public static void Init(ITallenixClipboard value) {
			s_tallenixClipboard = value;
		}
		public static void Init(ITallenixDiskData value) {
			s_tallenixDiskData = value;
		}

		public static ITallenixDiskData Disk{ get{ return s_tallenixDiskData;  }}
		public static ITallenixClipboard Clipboard{ get{ return s_tallenixClipboard; }}
	}

}
