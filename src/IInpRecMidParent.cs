/*
 * Extends the input receiver contract with an error-handling call.
 */
namespace Calculator
{
	interface IInpRecMidParent : IInputReceiver
	{
		void HandleError();
	}
}
