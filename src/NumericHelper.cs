/*
 * Decides, from the forms of two operands and the kind of interaction, which single form both
 * should take before they are combined, and performs that conversion. The static constructor fills
 * a lookup table once; ConvertForInteraction reads it and converts to fraction, degree or decimal.
 * The fraction case falls back to decimal for both operands when either cannot become a fraction.
 * TryConvertToFraction applies the same all-or-nothing rule to three operands.
 */
using System;
using System.Collections.Generic;

namespace Calculator
{
	/// <summary>
	/// 数値演算処理に関わるヘルパークラス
	/// </summary>
	static class NumericHelper
	{
		/// <summary>
		/// 相互作用をするための期待される形式を決定する Dictionary で使うための Key
		/// </summary>
		private struct ExpectedFormKey
		{
			/// <summary>
			/// Sorting the two forms gives (FRACTION, DECIMAL) and (DECIMAL, FRACTION) equal keys,
			/// so each pair is registered once; dictionary lookups rely on the struct's default
			/// value equality.
			/// </summary>
			private E_NUMERIC_FORM m_min,m_max;		// どっちが先でも同じと扱いたいから、順番を固定する
			private E_NUMERIC_INTERACTION m_interaction;

			//----------
			private static void MinMaxForm(E_NUMERIC_FORM a,E_NUMERIC_FORM b,out E_NUMERIC_FORM min,out E_NUMERIC_FORM max)
			{
				min = a < b ? a : b;
				max = a > b ? a : b;
			}

			//----------
			public static ExpectedFormKey Create(E_NUMERIC_FORM a,E_NUMERIC_FORM b,E_NUMERIC_INTERACTION interaction)
			{
				ExpectedFormKey ret = new ExpectedFormKey();

				MinMaxForm(a,b,out ret.m_min,out ret.m_max);
				ret.m_interaction = interaction;

				return ret;
			}


		}

		//----------
		private static Dictionary<ExpectedFormKey,E_NUMERIC_FORM> s_dictExpectedForm;

		//----------
		static NumericHelper()
		{
			s_dictExpectedForm = new Dictionary<ExpectedFormKey,E_NUMERIC_FORM>();

			InitDictExpectedForm();
		}

		//----------
		private static void InitDictExpectedForm()
		{
			// 分数
			DictExpectedFrm_Comn	  (E_NUMERIC_FORM.FRACTION,E_NUMERIC_INTERACTION.PLUS_SUB);
			// Because operand order does not matter, each pair may appear only once:
			// Dictionary.Add throws on a duplicate key, so also registering (DECIMAL, FRACTION)
			// would make the static constructor fail.
			DictExpectedFrm_RetA	  (E_NUMERIC_FORM.FRACTION,E_NUMERIC_FORM.DECIMAL,E_NUMERIC_INTERACTION.PLUS_SUB);
			DictExpectedFrm_DegRetDeci(E_NUMERIC_FORM.FRACTION,E_NUMERIC_INTERACTION.PLUS_SUB);
			DictExpectedFrm_Comn	  (E_NUMERIC_FORM.FRACTION,E_NUMERIC_INTERACTION.MULT_DIV);
			DictExpectedFrm_RetA	  (E_NUMERIC_FORM.FRACTION,E_NUMERIC_FORM.DECIMAL,E_NUMERIC_INTERACTION.MULT_DIV);
			DictExpectedFrm_RetA	  (E_NUMERIC_FORM.DEGREE  ,E_NUMERIC_FORM.FRACTION,E_NUMERIC_INTERACTION.MULT_DIV);
		
			// 小数
			DictExpectedFrm_Comn	  (E_NUMERIC_FORM.DECIMAL,E_NUMERIC_INTERACTION.PLUS_SUB);
			DictExpectedFrm_DegRetDeci(E_NUMERIC_FORM.DECIMAL,E_NUMERIC_INTERACTION.PLUS_SUB);
			DictExpectedFrm_Comn	  (E_NUMERIC_FORM.DECIMAL,E_NUMERIC_INTERACTION.MULT_DIV);
			DictExpectedFrm_RetA	  (E_NUMERIC_FORM.DEGREE ,E_NUMERIC_FORM.DECIMAL,E_NUMERIC_INTERACTION.MULT_DIV);

			// 度
			DictExpectedFrm_Comn	  (E_NUMERIC_FORM.DEGREE,E_NUMERIC_INTERACTION.PLUS_SUB);
			// Two degree values under MULT_DIV become decimal, while under PLUS_SUB they stay
			// degree.
			DictExpectedFrm_DegRetDeci(E_NUMERIC_FORM.DEGREE,E_NUMERIC_INTERACTION.MULT_DIV);
		}

		//----------
		/// <summary>
		/// Dictionary に共通の登録
		/// </summary>
		private static void DictExpectedFrm_Comn(E_NUMERIC_FORM a,E_NUMERIC_INTERACTION interaction)
		{
			s_dictExpectedForm.Add(ExpectedFormKey.Create(a,a,interaction),a);
		}

		/// <summary>
		/// Dictionary に共通の登録
		/// </summary>
		private static void DictExpectedFrm_RetA(E_NUMERIC_FORM a,E_NUMERIC_FORM b,E_NUMERIC_INTERACTION interaction)
		{
			s_dictExpectedForm.Add(ExpectedFormKey.Create(a,b,interaction),a);
		}

		/// <summary>
		/// Dictionary に共通の登録
		/// </summary>
		private static void DictExpectedFrm_DegRetDeci(E_NUMERIC_FORM a,E_NUMERIC_INTERACTION interaction)
		{
			// Pairs the given form with DEGREE and maps the pair to DECIMAL whatever form a is.
			s_dictExpectedForm.Add(ExpectedFormKey.Create(a,E_NUMERIC_FORM.DEGREE,interaction),E_NUMERIC_FORM.DECIMAL);
		}

		//----------
		/// <summary>
		/// 相互作用のための変換を行う
		/// </summary>
		/// <param name="a">相互作用予定のオペランド</param>
		/// <param name="b">相互作用予定のオペランド</param>
		/// <param name="interaction">相互作用内容</param>
		/// <param name="outA">a を変換し終えた値</param>
		/// <param name="outB">b を変換し終えた値</param>
		public static void ConvertForInteraction(INumericData a, INumericData b,E_NUMERIC_INTERACTION interaction,out INumericData outA,out INumericData outB)
		{
			// The indexer throws KeyNotFoundException for a form pair and interaction that were
			// never registered. Example: FRACTION and DECIMAL under PLUS_SUB map to FRACTION, so
			// the decimal operand is tried as a fraction.
			switch(s_dictExpectedForm[ExpectedFormKey.Create(a.Form,b.Form,interaction)])
			{
			case E_NUMERIC_FORM.FRACTION:
				bool isSuccess = true;

				// 両方が分数にできるかどうかの確認
				if(a.Form == E_NUMERIC_FORM.FRACTION)
				{
					outA = a;
				}
				else
				{
					if(Fraction.Create(a.DecimalData,out Fraction item))
					{
						outA = (NumFraction)item;
					}
					else
					{
						outA = null;
						isSuccess = false;
					}
				}
				if(b.Form == E_NUMERIC_FORM.FRACTION)
				{
					outB = b;
				}
				else
				{
					if(Fraction.Create(b.DecimalData,out Fraction item))
					{
						outB = (NumFraction)item;
					}
					else
					{
						outB = null;
						isSuccess = false;
					}
				}

				// If either conversion failed, the other one's result is discarded too and both
				// operands become decimal, so a fraction is never mixed with a decimal here.
				if(!isSuccess)
				{
					// 分数にできない場合は小数とする
					outA = a.Form == E_NUMERIC_FORM.DECIMAL ? a : (INumericData)(NumDecimal)a.Data;
					outB = b.Form == E_NUMERIC_FORM.DECIMAL ? b : (INumericData)(NumDecimal)b.Data;
				}
				break;
			case E_NUMERIC_FORM.DEGREE:
				// Non-degree operands are rewrapped as NumDegree over their existing data without
				// changing the stored number.
				outA = a.Form == E_NUMERIC_FORM.DEGREE ? a : (INumericData)(NumDegree)a.Data;
				outB = b.Form == E_NUMERIC_FORM.DEGREE ? b : (INumericData)(NumDegree)b.Data;
				break;
			default:
				outA = a.Form == E_NUMERIC_FORM.DECIMAL ? a : (INumericData)(NumDecimal)a.Data;
				outB = b.Form == E_NUMERIC_FORM.DECIMAL ? b : (INumericData)(NumDecimal)b.Data;
				break;
			}
		}

		//----------
		/// <summary>
		/// 3 つの変数が分数に変換できるかどうかを確認し、1 つでも変換できない場合は少数のままとする。
		/// </summary>
		/// <param name="a">変換対象</param>
		/// <param name="b">変換対象</param>
		/// <param name="c">変換対象</param>
		/// <param name="outA">変換結果（1 つでも失敗した場合は a を Decimal に変換したもの）</param>
		/// <param name="outB">変換結果（1 つでも失敗した場合は b を Decimal に変換したもの）</param>
		/// <param name="outC">変換結果（1 つでも失敗した場合は c を Decimal に変換したもの）</param>
		public static void TryConvertToFraction(INumericData a,INumericData b,INumericData c,out INumericData outA,out INumericData outB,out INumericData outC)
		{
			// Each later operand is tried only if the earlier ones succeeded; one failure sends
			// all three to NumDecimal, even those already holding fractions.
			if(a.Data.TryGetFraction(out Fraction formA))
			{
				if(b.Data.TryGetFraction(out Fraction formB))
				{
					if(c.Data.TryGetFraction(out Fraction formC))
					{
						outA = (NumFraction)formA;
						outB = (NumFraction)formB;
						outC = (NumFraction)formC;
						return;
					}
				}
			}
			outA = (NumDecimal)a.Data;
			outB = (NumDecimal)b.Data;
			outC = (NumDecimal)c.Data;
		}

		/// <summary>
		/// 対象が整数かどうか
		/// </summary>
		/// <param name="item">対象</param>
		public static bool IsFractionInt(INumericData item)
		{
			// Only stored fraction data counts, so a decimal operand equal to a whole number still
			// gives false.
			return item.Data.IsFraction ? item.Data.FractionObj.Denominator == 1 : false;
		}
	}
}
