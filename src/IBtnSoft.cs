/*
 * Declares a single-method contract for an object that reacts to a click.
 */
namespace Calculator
{
	internal interface IBtnSoft
	{
		void Click();
	}
}
