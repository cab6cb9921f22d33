/*
 * Performs base-N arithmetic, bitwise, shift and rotate operations on 64-bit signed integers.
 * Operations convert their operands with GetInt and rebuild results with CreateInt. A non-integer
 * operand, an overflow, a zero divisor, or an out-of-range shift or exponent yields
 * NumDecimal.MathError instead of an exception. CalcBaseN_MathSimple forwards operand arrays
 * (index 0 left, 1 right) to SMathBasicBaseN. CalcBaseN_MenuData builds the five-page Logic menu
 * once in its static constructor. Picking an item pushes the matching operator or base key into
 * the current mode and calls SetToMode.
 */
using System;
using System.Numerics;

namespace Calculator.Mode.Calc.BaseN {
	/// <summary>
	/// The private Check* helpers take already-converted longs, and the public upper-case methods
	/// reach them through BasicFunc.
	/// </summary>
	static class SMathBasicBaseN
	{
		/// <summary>
		/// Width of a long. Shift and rotate counts must lie in BIT_SHIFT_MIN..BIT_SHIFT_MAX, and
		/// rotates use this width for the complementary shift.
		/// </summary>
		const int BIT_COUNT = 64;
		const int BIT_SHIFT_MIN = 0;
		const int BIT_SHIFT_MAX = BIT_COUNT - 1;



		/// <summary>
		/// Wraps an integer as the fraction value/1, so 5 becomes 5/1 and results stay exact.
		/// </summary>
		public static INumericData CreateInt(long intValue) { return (INumericData)(NumDecimal)NumericData.Create(Fraction.ConstCreate(intValue, 1)); }

		/// <summary>
		/// Tries the exact fraction first and takes its numerator when IsFractionInt holds.
		/// Otherwise it falls back to the decimal form when SS.IsPreciseForInt64 accepts it. On
		/// failure intValue is 0 and false is returned, which callers turn into MathError.
		/// </summary>
		public static bool GetInt(INumericData item, out long intValue)
		{
			if (NumericHelper.IsFractionInt(item)) {
				intValue = item.Data.FractionObj.Numerator;
				return true;
			}

			if (SS.IsPreciseForInt64(item.DecimalData)) {
				intValue = (long)item.DecimalData;
				return true;
			}

			intValue = 0;
			return false;
		}



		/// <summary>
		/// checked makes overflow throw and the catch turns it into MathError, so long.MaxValue + 1
		/// gives MathError instead of wrapping to long.MinValue.
		/// </summary>
		static INumericData CheckAdd(long intLeft, long intRight) { long nRes; try { nRes = checked(intLeft + intRight); } catch (Exception) { return (INumericData)NumDecimal.MathError; } return CreateInt(nRes); }
		static INumericData CheckSub(long intLeft, long intRight) { long nRes; try { nRes = checked(intLeft - intRight); } catch (Exception) { return (INumericData)NumDecimal.MathError; } return CreateInt(nRes); }
		/// <summary>
		/// Products overflow the same way: 2^32 × 2^32 = 2^64 exceeds a long and becomes MathError.
		/// </summary>
		static INumericData CheckMul(long intLeft, long intRight) { long nRes; try { nRes = checked(intLeft * intRight); } catch (Exception) { return (INumericData)NumDecimal.MathError; } return CreateInt(nRes); }
		/// <summary>
		/// Not checked, but integer division still throws on a zero divisor and on long.MinValue /
		/// -1, and both are caught. Quotients truncate toward zero, so -7 / 2 = -3.
		/// </summary>
		static INumericData CheckDiv(long intLeft, long intRight) { long nRes; try { nRes = intLeft / intRight; } catch (Exception) { return (INumericData)NumDecimal.MathError; } return CreateInt(nRes); }
		/// <summary>
		/// Negating long.MinValue has no positive counterpart, so it overflows and returns
		/// MathError.
		/// </summary>
		static INumericData CheckMinus(long intLeft) { long nRes; try { nRes = checked(-intLeft); } catch (Exception) { return (INumericData)NumDecimal.MathError; } return CreateInt(nRes); }
		/// <summary>
		/// A zero divisor throws and returns MathError. The remainder takes the dividend's sign, so
		/// -7 mod 3 = -1.
		/// </summary>
		static INumericData CheckMod(long intLeft, long intRight) { long nRes; try { nRes = intLeft % intRight; } catch (Exception) { return (INumericData)NumDecimal.MathError; } return CreateInt(nRes); }


		//X << Y: X lsh Y
		static INumericData CheckLsh(long intLeft, long intRight)
		{
			//If (Y < 0) or (Y >= 64): Math error
			if (!SSMath.IsInRange(intRight, BIT_SHIFT_MIN, BIT_SHIFT_MAX)) {
				return (INumericData)NumDecimal.MathError;
			}

			// The range check above makes this narrowing cast lossless.
			int nRightBit = (int)intRight;
			// Bits pushed past bit 63 are dropped without error: 1 lsh 63 = long.MinValue, and 3
			// lsh 63 is also long.MinValue.
			return CreateInt(intLeft << nRightBit);
		}
		//X >> Y: X rsh Y
		static INumericData CheckRsh(long intLeft, long intRight)
		{
			//If (Y < 0) or (Y >= 64): Math error
			if (!SSMath.IsInRange(intRight, BIT_SHIFT_MIN, BIT_SHIFT_MAX)) {
				return (INumericData)NumDecimal.MathError;
			}

			int nRightBit = (int)intRight;
			// On a long, >> is arithmetic and copies the sign bit, so -8 rsh 1 = -4 and -1 rsh 63
			// stays -1.
			return CreateInt(intLeft >> nRightBit);
		}
		//X rol Y
		static INumericData CheckRoL(long intLeft, long intRight)
		{
			//If (Y < 0) or (Y >= 64): Math error
			if (!SSMath.IsInRange(intRight, BIT_SHIFT_MIN, BIT_SHIFT_MAX)) {
				return (INumericData)NumDecimal.MathError;
			}

			int nRightBit = (int)intRight;
			// Reinterpreting as ulong makes >> logical, so the bits wrapped around from the other
			// end arrive without sign fill.
			ulong intLeftUint = (ulong)intLeft;
			// With a count of 0, the second shift is by 64, which C# masks to 0 for 64-bit
			// operands, so the value is ORed with itself and stays unchanged. Examples: 1 rol 63 =
			// long.MinValue, and long.MinValue rol 1 = 1.
			return CreateInt((long)((intLeftUint << nRightBit) | (intLeftUint >> (BIT_COUNT - nRightBit))));
		}
		//X ror Y
		static INumericData CheckRoR(long intLeft, long intRight)
		{
			//If (Y < 0) or (Y >= 64): Math error
			if (!SSMath.IsInRange(intRight, BIT_SHIFT_MIN, BIT_SHIFT_MAX)) {
				return (INumericData)NumDecimal.MathError;
			}

			int nRightBit = (int)intRight;
			ulong intLeftUint = (ulong)intLeft;
			// Mirror of rotate left: 1 ror 1 moves the low bit to bit 63, giving long.MinValue,
			// and a count of 0 again leaves the value unchanged.
			return CreateInt((long)((intLeftUint >> nRightBit) | (intLeftUint << (BIT_COUNT - nRightBit))));
		}


		/// <summary>
		/// Bitwise results always fit in a long, so these need no overflow handling.
		/// </summary>
		static INumericData CheckAnd(long intLeft, long intRight) { return CreateInt(intLeft & intRight); }
		static INumericData CheckOr(long intLeft, long intRight) { return CreateInt(intLeft | intRight); }
		/// <summary>
		/// XNOR is the complement of XOR, so 0 xnor 0 = -1 (all 64 bits set).
		/// </summary>
		static INumericData CheckXnor(long intLeft, long intRight) { return CreateInt(~(intLeft ^ intRight)); }
		static INumericData CheckXor(long intLeft, long intRight) { return CreateInt(intLeft ^ intRight); }
		/// <summary>
		/// Two's-complement NOT, so not 5 = -6.
		/// </summary>
		static INumericData CheckNot(long intLeft) { return CreateInt(~intLeft); }



		/// <summary>
		/// Because of &amp;&amp;, the right operand is converted only if the left one is an
		/// integer. Either failing gives MathError without calling func.
		/// </summary>
		static INumericData BasicFunc(INumericData pLeft, INumericData pRight, Func<long, long, INumericData> func)
		{
			if (GetInt(pLeft, out long lLeft) && GetInt(pRight, out long lRight)) {
				return func.Invoke(lLeft, lRight);
			}

			return (INumericData)NumDecimal.MathError;
		}
		/// <summary>
		/// Single-operand variant used by MINUS and NOT.
		/// </summary>
		static INumericData BasicFunc(INumericData pLeft, Func<long, INumericData> func)
		{
			if (GetInt(pLeft, out long lLeft)) {
				return func.Invoke(lLeft);
			}

			return (INumericData)NumDecimal.MathError;
		}


		public static INumericData ADD(INumericData pLeft, INumericData pRight) { return BasicFunc(pLeft, pRight, CheckAdd); }
		public static INumericData SUBTRACT(INumericData pLeft, INumericData pRight) { return BasicFunc(pLeft, pRight, CheckSub); }
		public static INumericData MULT(INumericData pLeft, INumericData pRight) { return BasicFunc(pLeft, pRight, CheckMul); }
		public static INumericData DIV(INumericData pLeft, INumericData pRight) { return BasicFunc(pLeft, pRight, CheckDiv); }

		public static INumericData MINUS(INumericData pLeft) { return BasicFunc(pLeft, CheckMinus); }

		public static INumericData MOD(INumericData pLeft, INumericData pRight) { return BasicFunc(pLeft, pRight, CheckMod); }

		public static INumericData Z_LSH(INumericData pLeft, INumericData pRight) { return BasicFunc(pLeft, pRight, CheckLsh); }
		public static INumericData Z_RSH(INumericData pLeft, INumericData pRight) { return BasicFunc(pLeft, pRight, CheckRsh); }
		public static INumericData Z_ROL(INumericData pLeft, INumericData pRight) { return BasicFunc(pLeft, pRight, CheckRoL); }
		public static INumericData Z_ROR(INumericData pLeft, INumericData pRight) { return BasicFunc(pLeft, pRight, CheckRoR); }

		public static INumericData Z_AND(INumericData pLeft, INumericData pRight) { return BasicFunc(pLeft, pRight, CheckAnd); }
		public static INumericData Z_OR(INumericData pLeft, INumericData pRight) { return BasicFunc(pLeft, pRight, CheckOr); }
		public static INumericData Z_XNOR(INumericData pLeft, INumericData pRight) { return BasicFunc(pLeft, pRight, CheckXnor); }
		public static INumericData Z_XOR(INumericData pLeft, INumericData pRight) { return BasicFunc(pLeft, pRight, CheckXor); }
		public static INumericData Z_NOT(INumericData pLeft) { return BasicFunc(pLeft, CheckNot); }

		/// <summary>
		/// Tests the sign on the decimal form before any integer check. A negative operand goes
		/// through MINUS, so long.MinValue or a negative non-integer gives MathError. A
		/// non-negative operand is returned as is, even when it is not an integer.
		/// </summary>
		public static INumericData ABS(INumericData pLeft)
		{
			if (pLeft.DecimalData < 0) {
				return MINUS(pLeft);
			}
			return pLeft;
		}

		/// <summary>
		/// Bounded because 20! = 2,432,902,008,176,640,000 fits in a long while 21! exceeds
		/// long.MaxValue. Negative or non-integer input gives MathError.
		/// </summary>
		public static INumericData FACTORIAL(INumericData pLeft)
		{
			if (GetInt(pLeft, out long lLeft)) {//Doimax cua factorial c# la 20
				if (SSMath.IsInRange(lLeft, 0,20)) {
					return CreateInt((long)CalcBase_MathSimple.GetFactorial((int)lLeft));
				}
			}

			return (INumericData)NumDecimal.MathError;
		}


		/// <summary>
		/// Exponent ceiling for EXP and TEN_CIRCUMFLEX_X, which need the exponent below it. 10^18
		/// is the largest power of ten in a long, so exponent 19 passes this check but is then
		/// rejected by the range check in Pow.
		/// </summary>
		static int EXP_CAP_VALUE = 20;
		/// <summary>
		/// Computes intLeft^intRight exactly with BigInteger and keeps it only if it fits in a
		/// long. Negative exponents and exponents above POW_CAP_VALUE give MathError before any
		/// computation. 0^0 yields 1.
		/// </summary>
		static INumericData Pow(long intLeft, long intRight)
		{
			if (intRight < 0 || intRight > POW_CAP_VALUE) {
				return (INumericData)NumDecimal.MathError;
			}

			//  long: 2^63 - 1 = 9,223,372,036,854,775,807. 
			//  pow = power(2, 64) > long.Max
			int nRight = (int)intRight;
			// Example: 2^63 = 9,223,372,036,854,775,808 is one past long.MaxValue and fails the
			// next check, while (-2)^63 equals long.MinValue and is accepted.
			BigInteger bi = BigInteger.Pow(intLeft, nRight);
			if (bi < long.MinValue || bi > long.MaxValue) {
				return (INumericData)NumDecimal.MathError;
			}

			// The range check above makes this explicit BigInteger-to-long conversion exact.
			return CreateInt((long)bi);
		}

		/// <summary>
		/// Keeps BigInteger.Pow small. At exponent 64 only bases -1, 0 and 1 give results that fit;
		/// base 2 fits up to 62 and base -2 up to 63.
		/// </summary>
		static int POW_CAP_VALUE = 64;
		public static INumericData CIRCUMFLEX(INumericData pLeft, INumericData pRight) { return BasicFunc(pLeft, pRight, Pow); }
		/// <summary>
		/// Computes left × 10^right, e.g. 3 E 2 = MULT(3, 100) = 300. The left operand is checked
		/// inside MULT, and a negative right operand passes this test but Pow rejects it.
		/// </summary>
		public static INumericData EXP(INumericData pLeft, INumericData pRight)
		{
			if (GetInt(pRight, out long lRight)) {
				if (lRight < EXP_CAP_VALUE) {
					return MULT(pLeft, Pow(10, lRight));
				}
			}
			return (INumericData)NumDecimal.MathError;
		}
		/// <summary>
		/// 10^x for integer x, e.g. 10^3 gives 1000. Non-integers and x of 20 or more fail here,
		/// while negative x and x = 19 fail inside Pow.
		/// </summary>
		public static INumericData TEN_CIRCUMFLEX_X(INumericData pLeft)
		{
			if (GetInt(pLeft, out long lLeft)) {
				if (lLeft < EXP_CAP_VALUE) {
					return Pow(10, lLeft);
				}
			}
			return (INumericData)NumDecimal.MathError;
		}
	}



	/// <summary>
	/// Adapter for operand arrays: binary operations read arr[0] and arr[1], unary ones only
	/// arr[0]. An array shorter than that throws IndexOutOfRangeException.
	/// </summary>
	static class CalcBaseN_MathSimple
	{
		const int LEFT = 0;
		const int RIGHT = 1;
		public static INumericData ADD(INumericData[] arr) { return SMathBasicBaseN.ADD(arr[LEFT], arr[RIGHT]); }
		public static INumericData SUBTRACT(INumericData[] arr) { return SMathBasicBaseN.SUBTRACT(arr[LEFT], arr[RIGHT]); }
		public static INumericData MULT(INumericData[] arr) { return SMathBasicBaseN.MULT(arr[LEFT], arr[RIGHT]); }
		public static INumericData DIV(INumericData[] arr) { return SMathBasicBaseN.DIV(arr[LEFT], arr[RIGHT]); }

		public static INumericData MINUS(INumericData[] arr) { return SMathBasicBaseN.MINUS(arr[LEFT]); }

		public static INumericData ABS(INumericData[] arr) { return SMathBasicBaseN.ABS(arr[LEFT]); }

		public static INumericData MOD(INumericData[] arr) { return SMathBasicBaseN.MOD(arr[LEFT], arr[RIGHT]); }

		public static INumericData Z_LSH(INumericData[] arr) { return SMathBasicBaseN.Z_LSH(arr[LEFT], arr[RIGHT]); }
		public static INumericData Z_RSH(INumericData[] arr) { return SMathBasicBaseN.Z_RSH(arr[LEFT], arr[RIGHT]); }
		public static INumericData Z_ROL(INumericData[] arr) { return SMathBasicBaseN.Z_ROL(arr[LEFT], arr[RIGHT]); }
		public static INumericData Z_ROR(INumericData[] arr) { return SMathBasicBaseN.Z_ROR(arr[LEFT], arr[RIGHT]); }

		public static INumericData EXP(INumericData[] arr) { return SMathBasicBaseN.EXP(arr[LEFT], arr[RIGHT]); }
		public static INumericData CIRCUMFLEX(INumericData[] arr) { return SMathBasicBaseN.CIRCUMFLEX(arr[LEFT], arr[RIGHT]); }
		public static INumericData TEN_CIRCUMFLEX_X(INumericData[] arr) { return SMathBasicBaseN.TEN_CIRCUMFLEX_X(arr[LEFT]); }
		public static INumericData FACTORIAL(INumericData[] arr) { return SMathBasicBaseN.FACTORIAL(arr[LEFT]); }

		public static INumericData Z_AND(INumericData[] arr) { return SMathBasicBaseN.Z_AND(arr[LEFT], arr[RIGHT]); }
		public static INumericData Z_OR(INumericData[] arr) { return SMathBasicBaseN.Z_OR(arr[LEFT], arr[RIGHT]); }
		public static INumericData Z_XNOR(INumericData[] arr) { return SMathBasicBaseN.Z_XNOR(arr[LEFT], arr[RIGHT]); }
		public static INumericData Z_XOR(INumericData[] arr) { return SMathBasicBaseN.Z_XOR(arr[LEFT], arr[RIGHT]); }

		public static INumericData Z_NOT(INumericData[] arr) { return SMathBasicBaseN.Z_NOT(arr[LEFT]); }
	}


	/// <summary>
	/// Filled by the static constructor, so s_logic is ready the first time Logic is read and is
	/// shared by every caller.
	/// </summary>
	static class CalcBaseN_MenuData
	{
		public static MenuPageData Logic { get { return s_logic; } }
		static MenuPageData s_logic;

		/// <summary>
		/// Page indices in display order, with TOTAL sizing the page array. The hard-coded
		/// next-page numbers in InitMenuLogic must match this order.
		/// </summary>
		enum E_PAGE_LOGIC {
			AND_OR_XNOR, 
			XOR_NOT_NEG, 
			D_H_B_O, 
			LSH_RSH_ROL, 
			ROR,

			TOTAL
		}
		static CalcBaseN_MenuData()
		{
			InitMenuLogic();
		}


		/// <summary>
		/// Chains the pages into a list: each page gets the next index (null on the last) and the
		/// previous one (null on the first), carried in nPrevPage after each page is stored. Each
		/// page shows a row of label blocks with item numbers, and its click handler maps digit
		/// keys to items.
		/// </summary>
		static void InitMenuLogic()
		{
			DispMenuData disp;

			var arrPage = new PageMenuItem[(int)E_PAGE_LOGIC.TOTAL];
			int? nNextPage;
			int? nPrevPage = null;

			nNextPage = 1; disp = new DispMenuData(InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_UPC_A, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.LTR_LWC_D, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_UPC_O, E_BLOCK_ITEM.LTR_LWC_R, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_UPC_X, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_R), InpDataShared.ArrDigit123_32);
			arrPage[(int)E_PAGE_LOGIC.AND_OR_XNOR] = PageMenuItem.Init(nNextPage, nPrevPage, null, Click_AND_OR_XNOR, disp);
			nPrevPage = (int)E_PAGE_LOGIC.AND_OR_XNOR;

			nNextPage = 2; disp = new DispMenuData(InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_UPC_X, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_R, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_UPC_N, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_T, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_UPC_N, E_BLOCK_ITEM.LTR_LWC_E, E_BLOCK_ITEM.LTR_LWC_G), InpDataShared.ArrDigit123_33);
			arrPage[(int)E_PAGE_LOGIC.XOR_NOT_NEG] = PageMenuItem.Init(nNextPage, nPrevPage, null, Click_XOR_NOT_NEG, disp);
			nPrevPage = (int)E_PAGE_LOGIC.XOR_NOT_NEG;


			nNextPage = 3; disp = new DispMenuData(InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_LWC_D, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_LWC_H, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_LWC_B, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_LWC_O), InpDataShared.ArrDigit1234_222);
			arrPage[(int)E_PAGE_LOGIC.D_H_B_O] = PageMenuItem.Init(nNextPage, nPrevPage, null, Click_D_H_B_O, disp);
			nPrevPage = (int)E_PAGE_LOGIC.D_H_B_O;


			nNextPage = 4; disp = new DispMenuData(InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_UPC_L, E_BLOCK_ITEM.LTR_LWC_S, E_BLOCK_ITEM.LTR_LWC_H, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_UPC_R, E_BLOCK_ITEM.LTR_LWC_S, E_BLOCK_ITEM.LTR_LWC_H, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_UPC_R, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_UPC_L), InpDataShared.ArrDigit123_33);
			arrPage[(int)E_PAGE_LOGIC.LSH_RSH_ROL] = PageMenuItem.Init(nNextPage, nPrevPage, null, Click_LSH_RSH_ROL, disp);
			nPrevPage = (int)E_PAGE_LOGIC.LSH_RSH_ROL;

			nNextPage = null; disp = new DispMenuData(InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_UPC_R, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_UPC_R), InpDataShared.ArrDigit1);
			arrPage[(int)E_PAGE_LOGIC.ROR] = PageMenuItem.Init(nNextPage, nPrevPage, null, Click_ROR, disp);

			// The page set is tied to BTN_G1_X_NEG1, the key whose first slot opens this menu in
			// the base-N input receiver.
			s_logic = new MenuPageData(arrPage, E_BTN_HARD.BTN_G1_X_NEG1, null);
		}

		/// <summary>
		/// Keys 1–3 pick AND, OR and XNOR. Each pushes the operator key into the current mode's
		/// input and returns to it with SetToMode; other keys fall through the switch untouched.
		/// </summary>
		static void Click_AND_OR_XNOR(MenuPage menu, E_BTN_HARD btn)
		{
			IMode modeCrt = menu.ModeManager.ModeCrt;
			switch (btn) {
				case E_BTN_HARD.BTN_G0_NUM1:
					modeCrt.DataManager.PushInputKey(IKey.I(E_KEY_SIMPLE.Z_AND));
					modeCrt.SetToMode();
					break;
				case E_BTN_HARD.BTN_G0_NUM2:
					modeCrt.DataManager.PushInputKey(IKey.I(E_KEY_SIMPLE.Z_OR));
					modeCrt.SetToMode();
					break;
				case E_BTN_HARD.BTN_G0_NUM3:
					modeCrt.DataManager.PushInputKey(IKey.I(E_KEY_SIMPLE.Z_XNOR));
					modeCrt.SetToMode();
					break;
			}
		}

		/// <summary>
		/// Same pattern for XOR, NOT and NEG.
		/// </summary>
		static void Click_XOR_NOT_NEG(MenuPage menu, E_BTN_HARD btn)
		{
			IMode modeCrt = menu.ModeManager.ModeCrt;
			switch (btn) {
				case E_BTN_HARD.BTN_G0_NUM1:
					modeCrt.DataManager.PushInputKey(IKey.I(E_KEY_SIMPLE.Z_XOR));
					modeCrt.SetToMode();
					break;
				case E_BTN_HARD.BTN_G0_NUM2:
					modeCrt.DataManager.PushInputKey(IKey.I(E_KEY_SIMPLE.Z_NOT));
					modeCrt.SetToMode();
					break;
				case E_BTN_HARD.BTN_G0_NUM3:
					modeCrt.DataManager.PushInputKey(IKey.I(E_KEY_SIMPLE.Z_NEG));
					modeCrt.SetToMode();
					break;
			}
		}

		/// <summary>
		/// Keys 1–4 insert the decimal, hex, binary or octal base marker, the same keys that the
		/// second slot of x², ^, log and ln inserts.
		/// </summary>
		static void Click_D_H_B_O(MenuPage menu, E_BTN_HARD btn)
		{
			IMode modeCrt = menu.ModeManager.ModeCrt;
			switch (btn) {
				case E_BTN_HARD.BTN_G0_NUM1:
					modeCrt.DataManager.PushInputKey(IKey.DigitBase(E_BASE_N.DEC));
					modeCrt.SetToMode();
					break;
				case E_BTN_HARD.BTN_G0_NUM2:
					modeCrt.DataManager.PushInputKey(IKey.DigitBase(E_BASE_N.HEX));
					modeCrt.SetToMode();
					break;
				case E_BTN_HARD.BTN_G0_NUM3:
					modeCrt.DataManager.PushInputKey(IKey.DigitBase(E_BASE_N.BIN));
					modeCrt.SetToMode();
					break;
				case E_BTN_HARD.BTN_G0_NUM4:
					modeCrt.DataManager.PushInputKey(IKey.DigitBase(E_BASE_N.OCT));
					modeCrt.SetToMode();
					break;
			}
		}

		/// <summary>
		/// Pushes the shift or rotate operator and right after it the decimal base marker, so the
		/// count typed next follows that marker. SetToMode runs only after both pushes.
		/// </summary>
		static void AddShiftBitInputKey(MenuPage menu, E_KEY_SIMPLE key)
		{
			IMode modeCrt = menu.ModeManager.ModeCrt;
			modeCrt.DataManager.PushInputKey(IKey.I(key));
			modeCrt.DataManager.PushInputKey(IKey.DigitBase(E_BASE_N.DEC));
			modeCrt.SetToMode();
		}
		/// <summary>
		/// Keys 1–3 choose LSH, RSH and ROL, while ROR sits alone on the last page.
		/// </summary>
		static void Click_LSH_RSH_ROL(MenuPage menu, E_BTN_HARD btn)
		{
			switch (btn) {
				case E_BTN_HARD.BTN_G0_NUM1:
					AddShiftBitInputKey(menu, E_KEY_SIMPLE.Z_LSH);
					break;
				case E_BTN_HARD.BTN_G0_NUM2:
					AddShiftBitInputKey(menu, E_KEY_SIMPLE.Z_RSH);
					break;
				case E_BTN_HARD.BTN_G0_NUM3:
					AddShiftBitInputKey(menu, E_KEY_SIMPLE.Z_ROL);
					break;
			}
		}

		/// <summary>
		/// Only key 1 has an item on this last page.
		/// </summary>
		static void Click_ROR(MenuPage menu, E_BTN_HARD btn)
		{
			if (btn == E_BTN_HARD.BTN_G0_NUM1) {
				AddShiftBitInputKey(menu, E_KEY_SIMPLE.Z_ROR);
			}
		}
	}
}
