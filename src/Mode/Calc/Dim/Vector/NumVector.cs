/*
 * A value type that wraps an array of elements so a vector can travel through the INumericData
 * interface. Its scalar-facing members report math error, NaN or MathError results, so generic
 * arithmetic never treats a vector as a number; real vector math goes through
 * CalcVector_MathSimple. The static printers build the text for the navigation report and the zoom
 * preview.
 */
using System;
using System.Text;

namespace Calculator.Mode.Calc.Dim.Vector
{
	internal struct NumVector : INumericData
	{
		/// <summary>
		/// This member and the following scalar members give error or NaN values instead of real
		/// data. Real returns the vector itself, and Imaginary returns null.
		/// </summary>
		public NumericData Data
		{
			get { return NumericData.MathError; }
		}
		public E_NUMERIC_FORM Form
		{
			get { return E_NUMERIC_FORM.DECIMAL; }
		}
		public Double DecimalData
		{
			get { return Double.NaN; }
		}
		public Object FormData
		{
			get { return Double.NaN; }
		}
		public INumericData Real
		{
			get { return this; }
		}
		public INumericData Imaginary
		{
			get { return null; }
		}
		public INumericData Add(INumericData value)
		{
			return NumDecimal.MathError;
		}
		public INumericData Divide(INumericData value)
		{
			return NumDecimal.MathError;
		}
		public INumericData Minus()
		{
			return NumDecimal.MathError;
		}
		public INumericData Multiply(INumericData value)
		{
			return NumDecimal.MathError;
		}
		public INumericData Subtract(INumericData value)
		{
			return NumDecimal.MathError;
		}


		public INumericData[] ArrData
		{
			get { return m_arrData; }
		}

		public const string SZ_NAME = "Vector";
		public const string MSG_FORMAT_DIM_SIMPLE_RESULT = "{0}[{1}]";
		private INumericData[] m_arrData;
		/// <summary>
		/// Stores the given array reference rather than a copy, so later writes to that array are
		/// visible through the vector. A default NumVector has a null array.
		/// </summary>
		public static NumVector Create(INumericData[] arrData)
		{
			NumVector result;
			result.m_arrData = arrData;
			return result;
		}

		/// <summary>
		/// The header reads Vector[length], followed by the 1-based selected index when sel ≥ 0.
		/// SSDim picks the visible window, and "..." marks elements clipped on either side.
		/// </summary>
		public static void AppendPrintNavigate(StringBuilder builder, int colDispCount, INumericData[] arrData, int sel = -1)
		{
			builder.AppendFormat(MSG_FORMAT_DIM_SIMPLE_RESULT, SZ_NAME, arrData.Length);
			if (sel >= 0)
				builder.AppendFormat(" {0}", SS.ZeroBaseToOneBase(sel));
			builder.Append(':');
			builder.AppendLine();

			int idxDispStart, idxDispEndPlus1;
			SSDim.GetDisplayRange(colDispCount, sel, arrData.Length, out idxDispStart, out idxDispEndPlus1);

			bool hasLeftDot, hasRightDot;
			SSDim.GetDisplayRange_ShowDot(arrData.Length, idxDispStart, idxDispEndPlus1, out hasLeftDot, out hasRightDot);

			if (hasLeftDot)
				builder.Append("...");

			string sz;
			String format;

			for (int i = idxDispStart, iLast = idxDispEndPlus1 - 1; i < idxDispEndPlus1; i++)
			{
				sz = RawNumStrConverter.ToString_DisplayFloat(arrData[i].DecimalData);
				// Every element except the last in the window is left-aligned in 10 characters, so
				// the columns line up; the selected element is wrapped in angle brackets.
				if (i != iLast)
					format = "{0,-10} ";
				else
					format = "{0} ";
				if (i == sel)
					builder.AppendFormat(format, String.Format("<{0}>", sz));
				else
					builder.AppendFormat(format, sz);
			}
			if (hasRightDot)
				builder.Append("...");
		}

		/// <summary>
		/// Shows the layout of a colDispCount-wide window with zeros as placeholders and ∞ in place
		/// of the length and index, so the zoom can be previewed without real data.
		/// </summary>
		public static void AppendPrintNavigatePreview(StringBuilder builder, int colDispCount)
		{
			builder.AppendFormat(MSG_FORMAT_DIM_SIMPLE_RESULT, SZ_NAME, '∞');
			builder.Append(" ∞:");
			builder.AppendLine();

			builder.Append("...");

			String format;

			for (int i = 0, iLast = colDispCount - 1; i < colDispCount; i++)
			{
				if (i != iLast)
					format = "{0,-10} ";
				else
					format = "{0} ";
				builder.AppendFormat(format, '0');
			}
			builder.Append("...");
		}
	}
}
