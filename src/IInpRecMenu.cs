/*
 * Extends the input receiver contract with a Show call.
 */
namespace Calculator
{
	interface IInpRecMenu : IInputReceiver
	{
		void Show();
	}
}
