/*
 * Reads a two-digit number from the keypad and hands it to the current mode. Show draws the screen
 * and sets the write position. Each digit is drawn in the next block. After the second digit the
 * number is converted, clamped, queued as a general input key under m_keyExt, and the menu returns
 * to the mode after a wait. Any key that is not a digit closes the help display and returns at
 * once.
 */
using System;
using System.Collections.Generic;

namespace Calculator {
	internal class MenuTable : IInpRecMenu {
		/// <summary>
		/// Holds the ModeManager.
		/// </summary>
		private ModeManager		m_commonTable;
		private Common_Disp		m_commonDisp;

		//Setting
		private object			m_keyExt;
		/// <summary>
		/// Exclusive upper bound on the value sent. The clamp keeps it in 0 to m_limitExtraInfo -
		/// 1.
		/// </summary>
		private int				m_limitExtraInfo;
		//^^^^SETTING^^^^^^^^^^

		private DispMenuData	m_data;

		private List<int>		m_lstDigit;
		private int				m_idxSeleModeCursor;

		#region IInputReceiver functions
		public IDispManager DispManager{ get{ return SingletonObj.EmptyDispManager; }}
		#endregion//IInputReceiver functions

		public MenuTable(ModeManager modeManager) {
			m_commonTable	= modeManager;
			m_commonDisp	= TallenixMaster.CommonDisp;

			m_lstDigit = new List<int>();
		}

		#region IInpRecMenu functions
		public void Click(E_BTN_HARD btn) {
			switch(btn) {
			case E_BTN_HARD.BTN_G0_NUM1:
			case E_BTN_HARD.BTN_G0_NUM2:
			case E_BTN_HARD.BTN_G0_NUM3:
			case E_BTN_HARD.BTN_G0_NUM4:
			case E_BTN_HARD.BTN_G0_NUM5:
			case E_BTN_HARD.BTN_G0_NUM6:
			case E_BTN_HARD.BTN_G0_NUM7:
			case E_BTN_HARD.BTN_G0_NUM8:
			case E_BTN_HARD.BTN_G0_NUM9:
			case E_BTN_HARD.BTN_G0_NUM0:
				PushDigit( COMMON_CONST.GetDigitBtn(btn) );
				break;
			default:
				m_commonDisp.CloseHelp();
				m_commonTable.ModeCrt.SetToMode();
				break;
			}
		}

		public void SetMenu(DispMenuData data, object keyExt, int limitExtraInfo) {
			m_data	= data;

			m_keyExt		= keyExt;
			m_limitExtraInfo= limitExtraInfo;
		}

		public void Show() {
			m_commonDisp.StartMenu(m_data);

			m_lstDigit.Clear();
			// Starts at the second-to-last block so the two digits fill the last two blocks. With
			// 16 blocks they go to 14 and 15. The screen needs at least two blocks.
			m_idxSeleModeCursor	= m_data.ArrBlock.Length - 2;
		}
		#endregion//IInpRecMenu functions

		private void PushDigit(int digit) {
			m_lstDigit.Add(digit);

			m_commonDisp.SetOneBlock( m_idxSeleModeCursor, COMMON_CONST.ArrBlockItemDigit[digit]);
			m_idxSeleModeCursor++;

			if (2 <= m_lstDigit.Count) {
				// The first digit is the tens digit. Keys 1 then 2 give 12.
				int value = m_lstDigit[0] * 10 + m_lstDigit[1];

				value	= SS.OneBaseToZeroBaseAlt(value);
				// With m_limitExtraInfo 10, a converted 12 becomes 9. Anything below 0 becomes 0.
				value	= SSMath.Clamp(value, 0, m_limitExtraInfo - 1);

				m_commonTable.ModeCrt.DataManager.PushInputKey( InputKey.IGeneral(m_keyExt, value) );
				m_commonDisp.CloseHelp();

				m_commonTable.ModeCrt.WaitBeforeSetToMode();
			}
		}
	}
}
