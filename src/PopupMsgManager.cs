/*
 * Shows a message in a label and a shadow label as a pair. TriggerPopupMsg sets the text and shows
 * both at full opacity. CheckFadePopupMsg acts only if a message was raised since the last check:
 * it fades the main label over 500 ms and hides the shadow at once.
 */
using System;

using Xamarin.Forms;

namespace Calculator {
	internal class PopupMsgManager {
		//Elements
		private Tuple<Label, Label>	m_lblPopupMsg;

		//Variables
		private bool	m_isMsgPoppedUp = false;

		public PopupMsgManager(Tuple<Label, Label> label) {
			m_lblPopupMsg = label;
		}

		/// <summary>
		/// A null msg keeps the old text and shows it again.
		/// </summary>
		private static void TriggerPopupMsgForLabel(Label lbl, string msg) {
			if (null != msg) {
				lbl.Text = msg;
			}

			// Stops any running fade so that the fade does not undo the opacity set next.
			lbl.CancelAnimations();
			lbl.Opacity = 1.0f;
		}
		/// <summary>
		/// async void: the caller goes on without waiting for the fade to finish.
		/// </summary>
		private static async void FadePopupMsgForLabel(Label lbl) {
			lbl.CancelAnimations();
			lbl.Opacity = 1.0f;

			await lbl.FadeTo(0.0f, 500, Easing.CubicInOut);
		}

		private static void TriggerPopupMsgForShadow(Label lbl, string msg) {
			if (null != msg) {
				lbl.Text = msg;
			}
			lbl.Opacity = 1.0f;
		}
		private static void FadePopupMsgForShadow(Label lbl) {
			lbl.Opacity = 0.0f;
		}

		public void TriggerPopupMsg(string msg) {
			m_isMsgPoppedUp = true;

			TriggerPopupMsgForLabel(	m_lblPopupMsg.Item1, msg);
			TriggerPopupMsgForShadow(	m_lblPopupMsg.Item2, msg);
		}
		public void CheckFadePopupMsg() {
			if(m_isMsgPoppedUp) {
				m_isMsgPoppedUp = false;

				FadePopupMsgForLabel(	m_lblPopupMsg.Item1);
				FadePopupMsgForShadow(	m_lblPopupMsg.Item2);
			}
		}
	}
}
