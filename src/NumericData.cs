/*
 * Holds one calculator number either as an exact fraction or as a double, with m_isFraction
 * choosing which field counts. Binary arithmetic goes through BasicFunc, which first tries to
 * express both operands as fractions and run the fraction operation, and falls back to the double
 * operation whenever a conversion or the fraction operation fails. The unary operations also try
 * the fraction form first. Values are structs passed by copy, so each operation edits its own copy
 * and returns it.
 */
using System;

namespace Calculator
{
	/// <summary>
	/// 実装用の値
	/// </summary>
	internal struct NumericData
	{
		/// <summary>
		/// Only meaningful when m_isFraction is false; Create(Fraction) leaves it at 0.
		/// </summary>
		private double		m_decimal;		// 少数がメイン

		private Fraction	m_fraction;
		private bool		m_isFraction;

		//----------
		/// <summary>数値演算処理で返す値（発生元で演算ができなかった場合、エラーを返す）</summary>
		public const double MATH_ERROR = double.NaN;

		//----------
		/// <summary>自身情報</summary>
		public double Decimal
		{
			// Gives a double in either form by converting held fraction data, unlike DecimalObj,
			// which returns the raw field.
			get { return m_isFraction ? m_fraction.Decimal : m_decimal; }
		}

		/// <summary>分数を持っているかどうか</summary>
		public bool IsFraction
		{
			get { return m_isFraction; }
		}
		/// <summary>自身の分数情報（分数を持っていない場合の値は不明）</summary>
		public Fraction FractionObj
		{
			get { return m_fraction; }
		}
		/// <summary>自身の小数情報</summary>
		public double DecimalObj
		{
			get { return m_decimal; }
		}

		/// <summary>ゼロを表す 特殊 値</summary>
		public static NumericData Zero
		{
			get { return s_zero; }
		}
		/// <summary>数値演算処理のエラーを表す 特殊 値</summary>
		public static NumericData MathError
		{
			get { return s_mathError; }
		}

		public INumericData ToNumericForFractionPowered(E_NUMERIC_FORM inputForm)
		{
			// A NumFraction comes back only when FRACTION is requested and fraction data is
			// actually held; any other combination is wrapped as NumDecimal.
			return (inputForm == E_NUMERIC_FORM.FRACTION && m_isFraction) ? (NumFraction)this : (INumericData)(NumDecimal)this;
		}

		//----------
		/// <summary>
		/// 小数から分数への変換を試みる
		/// </summary>
		/// <param name="item">分数を持っている場合、その情報。持っていない場合は Decimal から変換後の情報（変換ができない場合の値は不明）</param>
		/// <returns>変換の成功有無（分数を保持している場合は true）</returns>
		public bool TryGetFraction(out Fraction item)
		{
			bool ret = m_isFraction;

			if(ret)
			{
				item = m_fraction;
			}
			else
			{
				ret = Fraction.TryToConvertFromDecimal(m_decimal,out item);
			}

			return ret;
		}

		/// <summary>
		/// 分数として表示して問題ないかどうか
		/// </summary>
		/// <param name="item">小数から分数への変換を試みた場合の分数情報</param>
		/// <returns>true = 問題ない</returns>
		public bool IsAllowDisplayFraction(out Fraction item)
		{
			// A denominator of 1 means a whole number, so for example 6/1 gives false even though
			// the conversion succeeded.
			return TryGetFraction(out item) && item.Denominator != 1;
		}

		/// <summary>
		/// 引数の値をそのまま格納した NumericData を生成
		/// </summary>
		public static NumericData CreateRaw(double value,Fraction fraction,bool isFraction)
		{
			NumericData ret;

			ret.m_decimal = value;
			ret.m_fraction = fraction;
			ret.m_isFraction = isFraction;

			return ret;
		}

		/// <summary>小数を格納した NumericData を生成</summary>
		public static NumericData Create(double value)
		{
			NumericData ret = new NumericData();

			ret.m_decimal = value;
			ret.m_fraction = new Fraction();
			ret.m_isFraction = false;

			return ret;
		}

		/// <summary>分数を格納した NumericData を生成</summary>
		public static NumericData Create(Fraction value)
		{
			NumericData ret;

			ret.m_decimal = 0;
			ret.m_fraction = value;
			ret.m_isFraction = true;

			return ret;
		}



		//----------
		private static Fraction? FractionAdd(Fraction left,Fraction right)
		{
			Fraction value;

			if(Fraction.Add(left,right,out value))
			{
				return new Fraction?(value);
			}
			return new Fraction?();
		}

		private static Fraction? FractionSub(Fraction left,Fraction right)
		{
			Fraction value;

			if(Fraction.Subtract(left,right,out value))
			{
				return new Fraction?(value);
			}
			return new Fraction?();
		}

		private static Fraction? FractionMul(Fraction left,Fraction right)
		{
			Fraction value;

			if(Fraction.Multiply(left,right,out value))
			{
				return new Fraction?(value);
			}
			return new Fraction?();
		}

		private static Fraction? FractionDiv(Fraction left,Fraction right)
		{
			Fraction value;

			if(Fraction.Divide(left,right,out value))
			{
				return new Fraction?(value);
			}
			return new Fraction?();
		}

		/// <summary>
		/// left and right are copies, so writing converted fractions into their m_fraction fields
		/// through out leaves the caller's values alone. Example with a fraction on the left and a
		/// decimal on the right: if TryToConvertFromDecimal succeeds and FractionFunc returns a
		/// value, the result is fraction data; if either fails, DoubleFunc runs on the left
		/// fraction's Decimal and the right raw double.
		/// </summary>
		private static NumericData BasicFunc(NumericData left,NumericData right,Func<double,double,double> DoubleFunc,Func<Fraction,Fraction,Fraction?> FractionFunc)
		{
			Fraction? tmpFrac;

			if(left.m_isFraction)
			{
				if(right.m_isFraction)
				{
					if((tmpFrac = FractionFunc(left.m_fraction,right.m_fraction)).HasValue)
					{
						return Create(tmpFrac.Value);
					}
					else
					{
						// Both sides are fractions but FractionFunc gave no value, so the doubles
						// of both fractions are combined instead.
						return Create(DoubleFunc(left.m_fraction.Decimal,right.m_fraction.Decimal));
					}
				}
				else
				{
					if(Fraction.TryToConvertFromDecimal(right.m_decimal,out right.m_fraction))
					{
						if((tmpFrac = FractionFunc(left.m_fraction,right.m_fraction)).HasValue)
						{
							return Create(tmpFrac.Value);
						}
					}
					return Create(DoubleFunc(left.m_fraction.Decimal,right.m_decimal));
				}
			}
			else
			{
				if(right.m_isFraction)
				{
					if(Fraction.TryToConvertFromDecimal(left.m_decimal,out left.m_fraction))
					{
						if((tmpFrac = FractionFunc(left.m_fraction,right.m_fraction)).HasValue)
						{
							return Create(tmpFrac.Value);
						}
					}
					return Create(DoubleFunc(left.m_decimal,right.m_fraction.Decimal));
				}
				else
				{
					// The && short-circuits, so the right operand is not converted once the left
					// fails, and the double path is used.
					if(Fraction.TryToConvertFromDecimal(left.m_decimal,out left.m_fraction) && Fraction.TryToConvertFromDecimal(right.m_decimal,out right.m_fraction))
					{
						if((tmpFrac = FractionFunc(left.m_fraction,right.m_fraction)).HasValue)
						{
							return Create(tmpFrac.Value);
						}
					}
					return Create(DoubleFunc(left.m_decimal,right.m_decimal));
				}
			}
		}

		public static NumericData Add(NumericData left,NumericData right)
		{
			return BasicFunc(left,right,SS.Add,FractionAdd);
		}
		public static NumericData Subtract(NumericData left,NumericData right)
		{
			return BasicFunc(left,right,SS.Subtract,FractionSub);
		}
		public static NumericData Multiply(NumericData left,NumericData right)
		{
			return BasicFunc(left,right,SS.Multiply,FractionMul);
		}
		public static NumericData Divide(NumericData left,NumericData right)
		{
			return BasicFunc(left,right,SS.Divide,FractionDiv);
		}

		/// <summary>
		/// 正負の符号を反転させる
		/// </summary>
		/// <param name="item">対象の値</param>
		/// <returns>反転後の値</returns>
		public static NumericData Minus(NumericData item)
		{
			if(item.m_isFraction)
			{
				// Only the field in use is negated and the flag is left unchanged, so the form is
				// kept.
				item.m_fraction = Fraction.Minus(item.m_fraction);
			}
			else
			{
				item.m_decimal = -item.m_decimal;
			}

			return item;
		}

		/// <summary>
		/// 逆数を求める
		/// </summary>
		/// <param name="item">対象の値</param>
		/// <returns>演算後の値</returns>
		public static NumericData Inverse(NumericData item)
		{
			// The flag is set from the conversion attempt, so decimal input that converts becomes
			// fraction data; otherwise 1 / m_decimal follows double rules and gives an infinity
			// for zero.
			item.m_isFraction = item.TryGetFraction(out Fraction fraction);

			if(item.m_isFraction)
			{
				item.m_fraction = Fraction.Inverse(fraction);
			}
			else
			{
				item.m_decimal = 1 / item.m_decimal;
			}

			return item;
		}

		/// <summary>
		/// 2乗根を求める
		/// </summary>
		/// <param name="item">対象の値</param>
		/// <returns>演算後の値</returns>
		public static NumericData Sqrt(NumericData item)
		{
			if(item.m_isFraction)
			{
				// Numerator and denominator are rooted separately; for 4/9, root1 is 2 and root2
				// is 3, which are handed to Fraction.Create. A negative numerator makes Math.Sqrt
				// return NaN.
				double root1 = Math.Sqrt(item.m_fraction.Numerator);
				double root2 = Math.Sqrt(item.m_fraction.Denominator);

				// 分数化を試みる
				if(Fraction.Create(root1,root2,out Fraction fraction))
				{
					return Create(fraction);
				}

				// 分数化できない場合は小数で計算
				return Create(root1 / root2);
			}
			return Create(Math.Sqrt(item.m_decimal));
		}

		/// <summary>
		/// 3乗根を求める
		/// </summary>
		/// <param name="item">対象の値</param>
		/// <returns>演算後の値</returns>
		public static NumericData Cbrt(NumericData item)
		{
			if(item.m_isFraction)
			{
				double root1 = SSMath.CubeRoot(item.m_fraction.Numerator);
				double root2 = SSMath.CubeRoot(item.m_fraction.Denominator);

				// 分数化を試みる
				if(Fraction.Create(root1,root2,out Fraction fraction))
				{
					return Create(fraction);
				}

				// 分数化できない場合は小数で計算
				return Create(root1 / root2);
			}
			return Create(SSMath.CubeRoot(item.m_decimal));
		}

		/// <summary>
		/// 指定のべき乗を求める
		/// </summary>
		/// <param name="x">対象の値</param>
		/// <param name="y">乗数</param>
		/// <returns>演算後の値</returns>
		public static NumericData Circumflex(NumericData x,double y)
		{
			if(x.TryGetFraction(out Fraction fraction))
			{
				// The power is applied with |y|, and for negative y the numerator and denominator
				// are swapped to form the reciprocal; for 2/3 with y = -2, both parts are raised
				// with exponent 2 and then exchanged.
				double abs = Math.Abs(y);
				double numerator = SSMath.Circumflex(fraction.Numerator,abs);
				double denominator = SSMath.Circumflex(fraction.Denominator,abs);

				if(y < 0)
				{
					// マイナスの場合は分子、分母を入れ替える
					SS.Swap(ref numerator,ref denominator);
				}

				// 演算結果の分数化を試みる
				if(Fraction.Create(numerator,denominator,out Fraction fraction2))
				{
					return Create(fraction2);
				}

				// 分数化できない場合は小数で計算
				return Create(numerator / denominator);
			}
			// Reached only when TryGetFraction found no fraction form, so the raw double is raised
			// directly.
			return Create(SSMath.Circumflex(x.m_decimal,y));
		}

		//----------
		private static NumericData s_zero			= Create(Fraction.ConstCreate(0,1));		// ゼロを表す 特殊 値
		private static NumericData s_mathError		= Create(MATH_ERROR);						// 数値演算処理のエラーを表す 特殊 値
	}
}
