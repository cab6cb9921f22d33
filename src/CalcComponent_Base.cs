
/*
 * Names the alternate key states and the alternate input states, with TOTAL counting the input
 * states.
 */
namespace Calculator {
	public enum E_ALT_KEY { SHIFT, ALPHA, HYP, RCL, STO}
	public enum E_ALT_INPUT { NONE, SHIFT, ALPHA, RCL, STO, TOTAL }
}
