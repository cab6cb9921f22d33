/*
 * Wraps a NumericData as a value that reports decimal form, handing every arithmetic step to
 * NumericData's static operations and rewrapping the result as NumDecimal even when the returned
 * data holds a fraction. Moving between the wrapper and raw data is a plain field copy through the
 * explicit operator, and ToFraction is the route for turning the value into a NumFraction.
 */
using System;

namespace Calculator
{
	/// <summary>
	/// 数値バッファ（少数）
	/// </summary>
	internal struct NumDecimal : INumericData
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
			get { return E_NUMERIC_FORM.DECIMAL; }
		}

		/// <summary>小数の数値情報</summary>
		public double DecimalData
		{
			get { return m_data.Decimal; }
		}

		/// <summary>自分が保持しているクラスだけ返す</summary>
		public object FormData
		{
			// Reads through Decimal, so a wrapper holding fraction data still yields its double
			// value, boxed as object.
			get { return m_data.Decimal; }
		}

		/// <summary>実数部として取得</summary>
		public INumericData Real
		{
			get { return this; }
		}

		/// <summary>虚数部として取得</summary>
		public INumericData Imaginary
		{
			// A decimal value has no imaginary part, so this is always null.
			get { return null; }
		}


		//----------
		/// <summary>ゼロを表す 特殊 値</summary>
		public static NumDecimal Zero
		{
			get { return s_zero; }
		}
		

		public static NumDecimal One
		{
			get { return s_one; }
		}

		/// <summary>数値演算処理のエラーを表す 特殊 値</summary>
		public static NumDecimal MathError
		{
			get { return s_mathError; }
		}


		//----------
		public static explicit operator NumDecimal(NumericData value)
		{
			NumDecimal ret;

			ret.m_data = value;

			return ret;
		}

		public static implicit operator double(NumDecimal value)
		{
			return value.m_data.Decimal;
		}

		/// <summary>数値を格納した NumDecimal を生成</summary>
		public static NumDecimal Create(double value)
		{
			return (NumDecimal)NumericData.Create(value);
		}

		/// <summary>
		/// Stored fraction data is returned unchanged; otherwise Fraction.Create is tried on the
		/// raw decimal field, and on failure item is a default NumFraction and the result is false.
		/// </summary>
		public bool ToFraction(out NumFraction item)
		{
			if(m_data.IsFraction)
			{
				item = (NumFraction)m_data;
				return true;
			}
			else
			{
				if(Fraction.Create(m_data.DecimalObj,out Fraction item2))
				{
					item = (NumFraction)item2;
					return true;
				}
			}
			item = new NumFraction();
			return false;
		}

		/// <summary>乗算</summary>
		public INumericData Multiply(INumericData value)
		{
			return (NumDecimal)NumericData.Multiply(m_data,value.Data);
		}

		/// <summary>除算</summary>
		public INumericData Divide(INumericData value)
		{
			return (NumDecimal)NumericData.Divide(m_data,value.Data);
		}

		/// <summary>加算</summary>
		public INumericData Add(INumericData value)
		{
			return (NumDecimal)NumericData.Add(m_data,value.Data);
		}

		/// <summary>減算</summary>
		public INumericData Subtract(INumericData value)
		{
			return (NumDecimal)NumericData.Subtract(m_data,value.Data);
		}

		/// <summary>
		/// 前置詞「-」
		/// </summary>
		/// <returns>演算後の値</returns>
		public INumericData Minus()
		{
			return (NumDecimal)NumericData.Minus(m_data);
		}

		//----------
		private static NumDecimal s_zero			= (NumDecimal)NumericData.Zero;			// ゼロを表す 特殊 値
		/// <summary>
		/// Built from the fraction 1/1, so One carries fraction data while wrapped as NumDecimal;
		/// Zero likewise wraps NumericData.Zero, the fraction 0/1.
		/// </summary>
		private static NumDecimal s_one				= (NumDecimal)NumericData.Create(Fraction.ConstCreate(1,1));	// 1を表す 特殊 値
		private static NumDecimal s_mathError		= (NumDecimal)NumericData.MathError;	// 数値演算処理のエラーを表す 特殊 値
	}
}
