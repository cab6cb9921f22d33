/*
 * Static store for the UI, the shared display and the mode manager. Set(ITallenixUI) also builds
 * the Common_Disp. The menus read both in their constructors, so it must run before a ModeManager
 * is created.
 */
namespace Calculator {
	internal static class TallenixMaster {
		private static ITallenixUI		s_tallenixUI;
		private static Common_Disp	s_commonDisp;
		private static ModeManager	s_modeManager;

		public static ITallenixUI TallenixUI				{ get{ return s_tallenixUI; } }
		public static Common_Disp CommonDisp	{ get{ return s_commonDisp; } }
		public static ModeManager ModeManager	{ get{ return s_modeManager; } }

		public static void Set(ITallenixUI tallenixUI) {
			s_tallenixUI		= tallenixUI;
			s_commonDisp = new Common_Disp(s_tallenixUI);
		}
		public static void Set(ModeManager modeManager) {
			s_modeManager = modeManager;
		}
	}
}
