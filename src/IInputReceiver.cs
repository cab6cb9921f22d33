/*
 * Receives hard button clicks and exposes a display manager.
 */
namespace Calculator
{
	interface IInputReceiver
	{
		IDispManager DispManager { get; }

		void Click(E_BTN_HARD btn);
	}
}
