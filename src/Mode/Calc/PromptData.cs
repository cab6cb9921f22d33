/*
 * Pairs an E_BLOCK_ITEM display sequence with a numeric value; NewItemWithValue reuses the same
 * display array and replaces only the value.
 */
namespace Calculator.Mode.Calc
{
	internal struct PromptData
	{
		private E_BLOCK_ITEM[] m_display;
		private INumericData m_value;

		public E_BLOCK_ITEM[] Display => this.m_display;
		public INumericData Value => this.m_value;

		public PromptData NewItemWithValue(INumericData value) {
			return PromptData.I(this.m_display, value);
		}
		//method
		public static PromptData I(E_BLOCK_ITEM[] display, INumericData value) {
			PromptData result;
			result.m_display = display;
			result.m_value = value;
			return result;
		}
	}
}
