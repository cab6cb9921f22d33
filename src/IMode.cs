/*
 * Describes a mode: its manager, menu, data and input receivers, plus calls for entering it,
 * returning to it and empty buttons.
 */
namespace Calculator
{
	interface IMode
	{
		ModeManager ModeManager { get; }
		ModeContextMenu ContextMenu { get; }
		IInputReceiver DefaultInputReceiver { get; }
		IInputReceiver InputReceiver { get; }
		IDataManager DataManager { get; }


		void WaitBeforeSetToMode();

		void SetToMode();

		void ComeBackToThisMode(IInputReceiver value);


		void NotifyEmptyBtn();
	}
}
