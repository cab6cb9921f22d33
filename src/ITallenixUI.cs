/*
 * Declares the interface the calculator uses for its screen: logo, context menu, help tables,
 * popup messages and long reports, update animation, D-pad button events, and display cells
 * addressed by integer index for digits, blocks, exponent digits and number commas.
 */
using System;
using System.Text;

namespace Calculator
{
	/// <summary>
	/// NONE means no help table; TOTAL equals the count of members before it, four.
	/// </summary>
	public enum E_HELP_REF
	{
		NONE, CONST_TABLE, CONV_TABLE, CONV_PREFX, TOTAL
	}

	interface ITallenixUI
	{
		void ShowLogo(bool isShow);

		void ShowContextMenu();

		void ShowHelp(E_HELP_REF value);

		void TriggerPopupMsg(string value);

		void TriggerPopupLongReport(string value);

		StringBuilder CleanBuilderForLongReport();

		void CheckFadePopupMsg();

		void TriggerAnimUpdateAll(double startProgress);

		/// <summary>
		/// Takes one handler for pressing and another for releasing a single D-pad direction.
		/// </summary>
		void AssignBtnEvent(E_DIR btnDpad, EventHandler pressed, EventHandler released);

		void Disp_Hide(E_UI_IMG item);

		void Disp_Show(E_UI_IMG item);

		void Disp_Set(E_UI_IMG item, bool isVisible);

		void DispDigit_Set(int item, E_DIGIT_ITEM value);

		void DispDigit_Hide(int item);

		void DispBlock_Set(int item, E_BLOCK_ITEM value);

		void DispBlock_Hide(int item);

		void DispBlock_BlinkToNormal(int item);

		void DispBlock_BlinkToCursor(int item, bool isCursorIns);

		void DispDigitExp_Set(int item, E_DIGIT_ITEM value);

		void DispDigitExp_Hide(int item);

		void DispNumComma_Hide(int item);

		void DispNumComma_Show(int item, bool isShowComma);
	}
}
