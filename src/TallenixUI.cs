/*
 * Implements ITallenixUI on Xamarin.Forms elements that the host passes in through the Init
 * methods, which must all run before the other members are used. Most members index those arrays
 * by an enum value or a position and show, hide or animate one element. Short and long messages
 * each have their own PopupMsgManager, and the long one gets a shared StringBuilder. The context
 * menu and logo are shown through callbacks from the host.
 */
using System;
using System.Text;

using Xamarin.Forms;

namespace Calculator {
	///<summary>
	///A class for managing UIs element. It has a hook from external code.
	///</summary>
	internal class TallenixUI : ITallenixUI {
		//Functions
		private Action		m_showCtxMenu;
		/// <summary>
		/// Host callback. It gets true to show the logo and false to hide it.
		/// </summary>
		private Action<bool> m_showLogo;

		//Elements
		private VisualElement[]	m_arrHelpRef;

		private ProgressBar		m_progressBar;

		private PopupMsgManager		m_popShortReport;
		private PopupMsgManager		m_popLongReport;

		private Image[]			m_arrDisp;

		private ImageButton[]	m_arrDpadBtn;

		//Variables
		private StringBuilder	m_builderLongReport;

		public void InitFunc(Action showCtxMenu, Action<bool> showLogo) {
			m_showCtxMenu = showCtxMenu;
			m_showLogo = showLogo;
		}
		public void InitExtra(VisualElement[] arrHelpRef, ProgressBar progressBar, Tuple<Label, Label> lblPopupMsg, Tuple<Label, Label> lblLongReport) {
			m_arrHelpRef = arrHelpRef;
			m_progressBar   = progressBar;
			m_popShortReport= new PopupMsgManager(lblPopupMsg);
			m_popLongReport = new PopupMsgManager(lblLongReport);

			// One builder is reused for every long report, and it is cleared before each use.
			m_builderLongReport     = new StringBuilder();
		}

		private cvDigit[] m_arrCvDigit;
		private cvDigit[] m_arrCvDigitExp;
		private cvNumComma[]	m_arrCvNumComma;
		private cvBlock[]		m_arrCvBlock;

		public void InitDisplayNumber(cvDigit[] arrCvDigit, cvDigit[] arrCvDigitExp, cvNumComma[] arrCvNumComma, cvBlock[] arrCvBlock) {
			m_arrCvDigit	= arrCvDigit;
			m_arrCvDigitExp = arrCvDigitExp;
			m_arrCvNumComma	= arrCvNumComma;
			m_arrCvBlock	= arrCvBlock;
		}

		public void InitDisplayImg(Image[] arrImg) {
			m_arrDisp = arrImg;
		}
		public void InitBtn(ImageButton[] arrDpadBtn) {
			m_arrDpadBtn	= arrDpadBtn;
		}

		/// <summary>
		/// async void: the call returns before the bar animation ends. A new call cancels any
		/// animation still running.
		/// </summary>
		public async void TriggerAnimUpdateAll(double startProgress) {
			m_progressBar.CancelAnimations();

			m_progressBar.Progress = SSMath.Clamp(startProgress, 0.0f, 1.0f);

			// The rest of the bar sets the length. Start 0.3 gives 0.7 * 2000 = 1400 ms. Start
			// 0.95 gives 100, raised to 200. Start -0.5 gives 3000, cut to 2000, while the bar
			// itself starts at 0.
			uint animLength		= (uint)SSMath.Clamp( (1.0f - startProgress) * 2000.0f, 200.0f, 2000.0f);
			await m_progressBar.ProgressTo(1.0f, animLength, Easing.BounceOut);
		}

		/// <summary>
		/// Shows only the chosen help element; m_arrHelpRef needs one entry per value from NONE up
		/// to TOTAL.
		/// </summary>
		public void ShowHelp(E_HELP_REF value) {
			// Every entry is set each call, so choosing NONE hides every help element except the
			// one at index NONE.
			for(E_HELP_REF itr = E_HELP_REF.NONE; itr < E_HELP_REF.TOTAL; itr++) {
				m_arrHelpRef[(int)itr].IsVisible = (value == itr);
			}
		}
		public void TriggerPopupMsg(string value) {
			m_popShortReport.TriggerPopupMsg(value);
		}
		public void TriggerPopupLongReport(string value) {
			m_popLongReport.TriggerPopupMsg(value);
		}
		/// <summary>
		/// Each call returns the same builder emptied, so text from an earlier report is lost.
		/// </summary>
		public StringBuilder CleanBuilderForLongReport() {
			m_builderLongReport.Clear();
			return m_builderLongReport;
		}
		public void CheckFadePopupMsg() {
			m_popShortReport.CheckFadePopupMsg();
			m_popLongReport.CheckFadePopupMsg();
		}
		/// <summary>
		/// Handlers are added with +=, so calling this twice for one button runs each handler
		/// twice.
		/// </summary>
		public void AssignBtnEvent(E_DIR btnDpad, EventHandler pressed, EventHandler released) {
			m_arrDpadBtn[(int)btnDpad].Pressed += pressed;
			m_arrDpadBtn[(int)btnDpad].Released += released;
		}
		public void Disp_Hide(E_UI_IMG item) {
			m_arrDisp[(int)item].IsVisible = false;
		}
		public void Disp_Show(E_UI_IMG item) {
			m_arrDisp[(int)item].IsVisible = true;
		}
		public void Disp_Set(E_UI_IMG item, bool isVisible) {
			m_arrDisp[(int)item].IsVisible = isVisible;
		}
		/// <summary>
		/// item is a digit position on the display, and the value picks the glyph shown there.
		/// </summary>
		public void DispDigit_Set(int item, E_DIGIT_ITEM value) {
			m_arrCvDigit[item].ShowItem(value);
		}
		public void DispDigit_Hide(int item) {
			m_arrCvDigit[item].HideDisplay();
		}
		public void DispBlock_Set(int item, E_BLOCK_ITEM value) {
			m_arrCvBlock[item].ShowItem(value);
		}
		public void DispBlock_Hide(int item) {
			m_arrCvBlock[item].HideDisplay();
		}
		public void DispDigitExp_Hide(int item) {
			m_arrCvDigitExp[item].HideDisplay();
		}
		public void DispNumComma_Hide(int item) {
			m_arrCvNumComma[item].HideDisplay();
		}

		public void DispBlock_BlinkToNormal(int item) {
			m_arrCvBlock[item].BlinkToNormal();
		}
		public void DispBlock_BlinkToCursor(int item, bool isCursorIns) {
			m_arrCvBlock[item].BlinkToCursor(isCursorIns);
		}
		public void DispNumComma_Show(int item, bool isShowComma) {
			m_arrCvNumComma[item].Show(isShowComma);
		}
		public void DispDigitExp_Set(int item, E_DIGIT_ITEM value) {
			m_arrCvDigitExp[item].ShowItem(value);
		}
		public void ShowContextMenu() {
			// Calls the host callback given to InitFunc.
			m_showCtxMenu();
		}
		public void ShowLogo(bool isShow) {
			m_showLogo(isShow);
		}
	}
}
