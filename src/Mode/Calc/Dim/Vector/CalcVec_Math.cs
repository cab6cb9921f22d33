/*
 * Static vector arithmetic over plain INumericData arrays, with each element operation delegated
 * to SMathBasic. Every binary operation first checks lengths with DimCommon.IsLengthNoMatch and,
 * on a mismatch, returns DimError or false. All operations return new arrays except ZeroAll, which
 * fills the given array in place.
 */
using System;

namespace Calculator.Mode.Calc.Dim.Vector
{
	internal static class CalcVec_Math
	{
		/// <summary>
		/// Component indices used by CrossProduct.
		/// </summary>
		public const int X = 0, Y = 1, Z = 2;

		public static void ZeroAll(INumericData[] item)
		{
			for (int i = 0, iLength = item.Length; i < iLength; i++)
				item[i] = NumDecimal.Zero;
		}
		/// <summary>
		/// Builds a new array but shares the element objects with the source.
		/// </summary>
		public static INumericData[] Clone(INumericData[] item)
		{
			int i, iLength = item.Length;
			INumericData[] result = new INumericData[iLength];
			for (i = 0; i < iLength; i++)
				result[i] = item[i];
			return result;
		}

		/// <summary>
		/// Square root of the sum of squares; for example, [3, 4] gives 9 + 16 = 25, then 5.
		/// </summary>
		public static INumericData GetMagnitude(INumericData[] item)
		{
			INumericData result = NumDecimal.Zero;
			for (int i = 0; i < item.Length; i++)
				SMathBasic.ADD_ASSIGN(ref result, SMathBasic.X_SQUARE(item[i]));
			result = SMathBasic.ROOT_SQUARE(result);
			return result;
		}
		/// <summary>
		/// The loop length comes from IsLengthNoMatch. Example: [1, 2]·[3, 4] = 1·3 + 2·4 = 11.
		/// </summary>
		public static INumericData DotProduct(INumericData[] a, INumericData[] b)
		{
			int length;
			if (DimCommon.IsLengthNoMatch(a.Length, b.Length, out length))
				return DimCommon.DimError;


			INumericData result = NumDecimal.Zero;
			for (int i = 0; i < length; i++)
				SMathBasic.ADD_ASSIGN(ref result, SMathBasic.MULT(a[i], b[i]));
			return result;
		}
		/// <summary>
		/// Determinant form of the cross product; for example, (1,0,0)×(0,1,0) gives (0·0−0·1,
		/// 0·0−1·0, 1·1−0·0) = (0,0,1).
		/// </summary>
		private static void CrossProduct3D(INumericData ax, INumericData ay, INumericData az, INumericData bx, INumericData by, INumericData bz, out INumericData[] c)
		{
			c = new INumericData[3];
			c[0] = SMathBasic.SUBTRACT(SMathBasic.MULT(ay, bz), SMathBasic.MULT(az, by));
			c[1] = SMathBasic.SUBTRACT(SMathBasic.MULT(az, bx), SMathBasic.MULT(ax, bz));
			c[2] = SMathBasic.SUBTRACT(SMathBasic.MULT(ax, by), SMathBasic.MULT(ay, bx));
		}
		/// <summary>
		/// Two-element vectors are lifted to 3D with z = 0, so the result always has 3 elements.
		/// Example: (1,2)×(3,4) gives (0, 0, 1·4−2·3) = (0,0,−2). Any other length returns false.
		/// </summary>
		public static bool CrossProduct(INumericData[] a, INumericData[] b, out INumericData[] result)
		{
			result = null;
			int length;
			if (DimCommon.IsLengthNoMatch(a.Length, b.Length, out length))
				return false;

			switch (length)
			{
				case 2:
					CrossProduct3D(a[X], a[Y], NumDecimal.Zero, b[X], b[Y], NumDecimal.Zero, out result);
					break;
				case 3:
					CrossProduct3D(a[X], a[Y], a[Z], b[X], b[Y], b[Z], out result);
					break;
				default:
					return false;
			}
			return true;
		}

		/// <summary>
		/// With isMult false, GetMult supplies the division variant, which is what DIV relies on;
		/// the scalar is always the right-hand operand.
		/// </summary>
		public static INumericData[] ScalarProduct(bool isMult, INumericData[] item, INumericData scalar)
		{
			INumericData[] result = new INumericData[item.Length];
			Func<INumericData, INumericData, INumericData> MULT = SMathBasic.GetMult(isMult);
			for (int i = 0; i < item.Length; i++)
				result[i] = MULT(item[i], scalar);
			return result;
		}

		/// <summary>
		/// With isAdd false, GetAdd supplies subtraction, which is what SUBTRACT relies on.
		/// </summary>
		public static bool Add(bool isAdd, INumericData[] a, INumericData[] b, out INumericData[] result)
		{
			result = null;
			int length;
			if (DimCommon.IsLengthNoMatch(a.Length, b.Length, out length))
				return false;

			result = new INumericData[length];
			Func<INumericData, INumericData, INumericData> oper = SMathBasic.GetAdd(isAdd);
			for (int i = 0; i < length; i++)
				result[i] = oper(a[i], b[i]);
			return true;
		}

		public static INumericData[] Minus(INumericData[] item)
		{
			INumericData[] result = new INumericData[item.Length];
			for (int i = 0; i < item.Length; i++)
				result[i] = SMathBasic.MINUS(item[i]);
			return result;
		}
	}
}
