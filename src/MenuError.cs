/*
 * Shows one fixed screen, given by SetMenu, and returns to the current mode on any key.
 */
namespace Calculator {
	internal class MenuError : IInpRecMenu {
		private ModeManager		m_modeManager;
		private Common_Disp		m_comonDisp;
		private DispMenuData	m_data;

		#region IInputReceiver functions
		public IDispManager DispManager{ get{ return SingletonObj.EmptyDispManager; }}
		#endregion//IInputReceiver functions
	
		public MenuError(ModeManager modeManager) {
			m_modeManager	= modeManager;
			m_comonDisp		= TallenixMaster.CommonDisp;
		}

		public void SetMenu(DispMenuData data) {
			m_data	= data;
		}

		public void Show() {
			m_comonDisp.StartMenu(m_data);
		}
		/// <summary>
		/// Any key, whatever it is, leaves the menu.
		/// </summary>
		public void Click(E_BTN_HARD btn) {
			m_modeManager.ModeCrt.SetToMode();
		}
	}
}
