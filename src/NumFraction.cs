/*
 * Wraps a NumericData as a value that reports fraction form and hands arithmetic to NumericData.
 * Each binary operation picks the result wrapper from the returned data: fraction data stays
 * NumFraction and anything else becomes NumDecimal, so an operation can turn a fraction into a
 * decimal when the fraction computation fails.
 */
using System;

namespace Calculator
{
	/// <summary>
	/// 数値バッファ（分数）
	/// </summary>
	internal struct NumFraction : INumericData
	{
		private NumericData m_data;

		//----------
		/// <summary>自身情報</summary>
		public NumericData Data
		{
			get { return m_data; }
		}

		/// <summary>自分がどんな形式の情報を保持しているか</summary>
		public E_NUMERIC_FORM Form
		{
			get { return E_NUMERIC_FORM.FRACTION; }
		}

		/// <summary>小数の数値情報</summary>
		public double DecimalData
		{
			get { return m_data.Decimal; }
		}

		/// <summary>自分が保持しているクラスだけ返す</summary>
		public object FormData
		{
			// Returns the Fraction field as object; if the wrapped data holds no fraction, this is
			// the default Fraction that Create(double) stored.
			get { return m_data.FractionObj; }
		}

		/// <summary>実数部として取得</summary>
		public INumericData Real
		{
			get { return this; }
		}

		/// <summary>虚数部として取得</summary>
		public INumericData Imaginary
		{
			get { return null; }
		}
		//----------
		public static explicit operator NumFraction(NumericData value)
		{
			NumFraction ret;

			ret.m_data = value;

			return ret;
		}

		public static explicit operator NumFraction(Fraction value)
		{
			NumFraction ret;

			ret.m_data = NumericData.Create(value);

			return ret;
		}

		/// <summary>乗算</summary>
		public INumericData Multiply(INumericData value)
		{
			NumericData item = NumericData.Multiply(m_data,value.Data);
			// Example: if NumericData.Multiply falls back to its double path, IsFraction is false
			// and the caller receives a NumDecimal instead of a NumFraction.
			return item.IsFraction ? (NumFraction)item : (INumericData)(NumDecimal)item;
		}

		/// <summary>除算</summary>
		public INumericData Divide(INumericData value)
		{
			NumericData item = NumericData.Divide(m_data,value.Data);
			return item.IsFraction ? (NumFraction)item : (INumericData)(NumDecimal)item;
		}

		/// <summary>加算</summary>
		public INumericData Add(INumericData value)
		{
			NumericData item = NumericData.Add(m_data,value.Data);
			return item.IsFraction ? (NumFraction)item : (INumericData)(NumDecimal)item;
		}

		/// <summary>減算</summary>
		public INumericData Subtract(INumericData value)
		{
			NumericData item = NumericData.Subtract(m_data,value.Data);
			return item.IsFraction ? (NumFraction)item : (INumericData)(NumDecimal)item;
		}

		/// <summary>
		/// 前置詞「-」
		/// </summary>
		/// <returns>演算後の値</returns>
		public INumericData Minus()
		{
			// Minus keeps the fraction flag of the data it negates, so unlike the binary
			// operations the wrapper stays NumFraction.
			return (NumFraction)NumericData.Minus(m_data);
		}


	}
}
