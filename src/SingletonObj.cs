/*
 * Provides one shared IDispManager whose methods do nothing. Menus return it, so ModeManager's
 * display calls have no effect while a menu handles keys.
 */
namespace Calculator {
	internal static class SingletonObj {
		private class Empty_DispManager : IDispManager {
			public void UpdateCursorBlinking() {}
			public void ClearMarkUpdateDisplay() {}
			public void MarkUpdateDisplay_All() {}
			public void MarkUpdateDisplay_Item(E_UPDATE_DISPLAY_ELEMENT item) {}
			public void UpdateDisplayAll() {}
		}
		public static IDispManager EmptyDispManager{ get{ return s_emptyDispManager; }}
		private static Empty_DispManager s_emptyDispManager = new Empty_DispManager();
	}
}
