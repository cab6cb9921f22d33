/*
 * Holds the labels and matching actions for a mode's context menu, and runs the action at a chosen
 * index. Empty is one shared instance with IsAvailable false and null arrays, so callers check
 * IsAvailable before they read ArrText or run an action.
 */
using System;

namespace Calculator {
	internal class ModeContextMenu {
		private bool	m_isAvailable;

		private string[]	m_arrText;
		private Action[]	m_arrAction;

		public bool IsAvailable { get{ return m_isAvailable; }}
		public string[] ArrText { get{ return m_arrText; }}

		public void ExecuteAction(int idx) {
			m_arrAction[idx]();
		}

		/// <summary>
		/// arrText[i] labels arrAction[i]. ExecuteAction uses the same index.
		/// </summary>
		public ModeContextMenu(string[] arrText, Action[] arrAction) {
			m_isAvailable	= true;

			m_arrText	= arrText;
			m_arrAction	= arrAction;
		}
		private ModeContextMenu() {//Leave arr_xxx as null since poping sub_menu isn't available
			m_isAvailable = false;
		}

		private static ModeContextMenu s_empty = new ModeContextMenu();
		public static ModeContextMenu Empty{ get{ return s_empty; }}
	}
}
