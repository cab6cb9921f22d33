/*
 * Operator entry points that receive their operands as an array, with the left operand at index 0
 * and the right at index 1. Each one applies vector rules when the relevant operands are
 * NumVector, and otherwise falls back to CalcBase_MathSimple, except DIV and Z_DOT, which return
 * MathError for some combinations. Unary operators look only at arr[LEFT].
 */
namespace Calculator.Mode.Calc.Dim.Vector
{
	internal static class CalcVector_MathSimple
	{
		private const int LEFT = 0;
		private const int RIGHT = 1;


		public static INumericData MINUS(INumericData[] arr)
		{
			INumericData item = arr[LEFT];
			if (item is NumVector vec)
				return NumVector.Create(CalcVec_Math.Minus(vec.ArrData));
			return CalcBase_MathSimple.MINUS(arr);
		}
		/// <summary>
		/// For a vector, the result is a scalar: its magnitude.
		/// </summary>
		public static INumericData ABS(INumericData[] arr)
		{
			INumericData item = arr[LEFT];
			if (item is NumVector vec)
				return CalcVec_Math.GetMagnitude(vec.ArrData);
			return CalcBase_MathSimple.ABS(arr);
		}
		/// <summary>
		/// A vector is scaled by SSMath.E of the right operand. When that operand's decimal value
		/// is a math error, the call falls through to the base EXP.
		/// </summary>
		public static INumericData EXP(INumericData[] arr)
		{
			INumericData item = arr[LEFT];
			if (item is NumVector vec)
			{
				if (!SSMath.IsMathError(arr[RIGHT].DecimalData))
					return NumVector.Create(CalcVec_Math.ScalarProduct(true, vec.ArrData, NumDecimal.Create(SSMath.E(arr[RIGHT].DecimalData))));
			}
			return CalcBase_MathSimple.EXP(arr);
		}

		/// <summary>
		/// Only vector+vector is handled here, and a length mismatch gives DimError. Vector plus
		/// scalar goes to the base ADD.
		/// </summary>
		public static INumericData ADD(INumericData[] arr)
		{
			INumericData item = arr[LEFT];
			if (item is NumVector a)
			{
				item = arr[RIGHT];
				if (item is NumVector b)
				{
					if (CalcVec_Math.Add(true, a.ArrData, b.ArrData, out INumericData[] result))
						return NumVector.Create(result);
					return DimCommon.DimError;
				}
			}
			return CalcBase_MathSimple.ADD(arr);
		}
		public static INumericData SUBTRACT(INumericData[] arr)
		{
			INumericData item = arr[LEFT];
			if (item is NumVector a)
			{
				item = arr[RIGHT];
				if (item is NumVector b)
				{
					if (CalcVec_Math.Add(false, a.ArrData, b.ArrData, out INumericData[] result))
						return NumVector.Create(result);
					return DimCommon.DimError;
				}
			}
			return CalcBase_MathSimple.SUBTRACT(arr);
		}
		/// <summary>
		/// Vector×vector is the cross product, so only lengths 2 and 3 succeed and any other length
		/// gives DimError; the dot product lives in Z_DOT. With exactly one vector operand, it is
		/// scaled by the other operand on either side, always as element × scalar.
		/// </summary>
		public static INumericData MULT(INumericData[] arr)
		{
			INumericData[] arrLeft = null;
			INumericData[] arrRight = null;
			bool isLeftVec = false;
			bool isRightVec = false;

			INumericData item = arr[LEFT];
			if (item is NumVector a)
			{
				isLeftVec = true;
				arrLeft = a.ArrData;
			}
			item = arr[RIGHT];
			if (item is NumVector b)
			{
				isRightVec = true;
				arrRight = b.ArrData;
			}

			if (isLeftVec)
			{
				if (isRightVec)
				{
					if (CalcVec_Math.CrossProduct(arrLeft, arrRight, out INumericData[] result))
						return NumVector.Create(result);
					return DimCommon.DimError;
				}
				return NumVector.Create(CalcVec_Math.ScalarProduct(true, arrLeft, arr[RIGHT]));
			}
			else if (isRightVec)
				return NumVector.Create(CalcVec_Math.ScalarProduct(true, arrRight, arr[LEFT]));

			return CalcBase_MathSimple.MULT(arr);
		}
		/// <summary>
		/// Only vector ÷ scalar is allowed, and it divides each element. Vector ÷ vector and scalar
		/// ÷ vector both give MathError.
		/// </summary>
		public static INumericData DIV(INumericData[] arr)
		{
			INumericData[] arrLeft = null;
			bool isLeftVec = false, isRightVec = false;

			INumericData item = arr[LEFT];
			if (item is NumVector a)
			{
				isLeftVec = true;
				arrLeft = a.ArrData;
			}
			item = arr[RIGHT];
			if (item is NumVector b)
			{
				isRightVec = true;
				INumericData[] arrRight = b.ArrData;
			}

			if (isLeftVec)
			{
				if (isRightVec)
					return NumDecimal.MathError;
				return NumVector.Create(CalcVec_Math.ScalarProduct(false, arrLeft, arr[RIGHT]));
			}
			else if (isRightVec)
				return NumDecimal.MathError;

			return CalcBase_MathSimple.DIV(arr);
		}

		/// <summary>
		/// Requires two vectors; anything else is a MathError, and a length mismatch gives DimError
		/// from DotProduct.
		/// </summary>
		public static INumericData Z_DOT(INumericData[] arr)
		{
			INumericData item = arr[LEFT];
			if (item is NumVector a)
			{
				item = arr[RIGHT];
				if (item is NumVector b)
					return CalcVec_Math.DotProduct(a.ArrData, b.ArrData);
			}
			return NumDecimal.MathError;
		}
	}
}
