/*
 * Names the left and right operands, with TOTAL equal to two.
 */
namespace Calculator
{
	enum E_EVAL_NUM
	{
		LEFT, RIGHT, TOTAL
	}
}
