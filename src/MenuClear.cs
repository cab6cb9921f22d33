/*
 * Runs a clear menu in three stages: the selection screen, a confirmation of the chosen item, then
 * a done screen. A digit key picks the item, equals runs that item's Action, and any key after
 * that returns to the current mode. Any other key at the first two stages leaves without acting.
 * SetMenu must be called before Show, which restarts at the selection stage.
 */
using System;

namespace Calculator {
	internal class MenuClear : IInpRecMenu {
		private ModeManager	m_modeManager;
		private Common_Disp	m_commonDisp;

		private int		m_select	= 0;
		/// <summary>
		/// 0 while selecting, 1 while confirming, 2 and above once the action has run.
		/// </summary>
		private int		m_stage		= 0;

		//Setting------------
		private MenuClearData	m_menu	= null;
		//^^^^SETTING^^^^^^^^
	
		#region IInputReceiver functions
		public IDispManager DispManager{ get{ return SingletonObj.EmptyDispManager; }}
		#endregion//IInputReceiver functions

		public const int ARR_ITEM_COUNT = 3;
		public MenuClear(ModeManager item) {
			m_modeManager	= item;
			m_commonDisp	= TallenixMaster.CommonDisp;
		}

		public void SetMenu(MenuClearData menu) {
			m_menu	= menu;
		}

		#region IInpRecMenu functions
		public void Click(E_BTN_HARD btn) {
			switch(m_stage) {
			case 0:
				if (E_BTN_HARD.BTN_G0_NUM1 <= btn && btn <= E_BTN_HARD.BTN_G0_NUM3) {
					// The pressed digit goes through SS.OneBaseToZeroBaseAlt, and the result
					// indexes ArrItem for both later stages.
					m_select = SS.OneBaseToZeroBaseAlt( COMMON_CONST.GetDigitBtn( btn ) );

					m_stage++;
					m_commonDisp.StartMenu( m_menu.ArrItem[m_select].DispConfirm );
				} else {
					Exit();
				}
				break;
			case 1:
				if (E_BTN_HARD.BTN_G0_OP_EQUAL == btn) {
					m_menu.ArrItem[m_select].Action();
					m_stage++;
					m_commonDisp.StartMenu( m_menu.ArrItem[m_select].DispDone );
				} else {
					Exit();
				}
				break;
			default:
				// The action may have changed the saved mode, so the current mode is reloaded from
				// DataLoader.Mode before Exit calls SetToMode on it.
				m_modeManager.RefreshModeCrt();
				Exit();
				break;
			}
		}
		public void Show() {
			m_select		= 0;
			m_stage			= 0;

			m_commonDisp.StartMenu( m_menu.DispSelect );
		}
		#endregion//IInpRecMenu functions

		private void Exit() {
			m_modeManager.ModeCrt.SetToMode();
		}
	}
}
