/*
 * Pairs an enum of display parts with a contract for marking parts or all of them for update,
 * clearing marks, redrawing and cursor blinking.
 */
namespace Calculator
{
	enum E_UPDATE_DISPLAY_ELEMENT
	{
		ALT, MODE, FORMULA, RESULT, TOTAL
	}

	interface IDispManager
	{
		void UpdateCursorBlinking();

		void ClearMarkUpdateDisplay();

		void MarkUpdateDisplay_All();

		void MarkUpdateDisplay_Item(E_UPDATE_DISPLAY_ELEMENT item);


		void UpdateDisplayAll();
	}
}
