/*
 * Builds and exposes the key table for the complex calculation mode. The static constructor first
 * maps shared key IDs to this mode's own simple and extended keys and wraps that map in
 * ModeKeyData. It then fills in per-key settings in separate passes: an argument-taking solver for
 * Rnd, value replacement for the imaginary unit, and syntax, calculation function, order and
 * display blocks for the rest. Keys this mode leaves unsupported map to NOT_AVAILABLE, while the
 * complex-only Z_ keys have no shared entry and are created directly through I. Data and Map hand
 * the finished tables to callers.
 */
using System.Collections.Generic;

namespace Calculator.Mode.Calc.Complx
{
	//================================================================================
	/// <summary>
	/// キー情報を取得するクラス
	/// </summary>
	internal static class IKey
	{
		//枠のみのキー情報

		private static KeySharedMap s_map;
		/// <summary>
		/// Both fields are assigned only in the static constructor, which the runtime runs before
		/// any static member of IKey is first used, so Data and Map never return them unset.
		/// </summary>
		private static ModeKeyData s_data;

		/// <summary>
		/// 定数配列
		/// </summary>
		public static IModeKeyData Data { get { return s_data; } }
		/// <summary>
		/// キーの種類とキー配列の対応表
		/// </summary>
		public static KeySharedMap Map { get { return s_map; } }


		/// <summary>
		/// キー配列を作成する
		/// </summary>
		static IKey()
		{
			// The map is built first because ModeKeyData receives it as a constructor argument.
			s_map = new KeySharedMap(CreateArrMatchSimple(), CreateArrMatchExtend());
			// Every Init step below reads entries through s_data.Simple or s_data.Extend, so this
			// object must exist before them; each step sets a different attribute of the keys,
			// such as Syntax, Funct, Order or display.
			s_data = new ModeKeyData(65, 9, typeof(E_KEY_SIMPLE), typeof(E_KEY_EXTEND), s_map, false);

			InitFuncWithArg();

			InitFuncReplace();

			InitArrSyntaxSimple();

			InitArrFunctSimple();
			InitArrFunctExtend();

			InitArrOrderSimple();

			InitArrDisplaySimple();
		}


		//================================================================================
		//キー対応表を作成

		//単純キー対応表
		private static Dictionary<E_KEY_SHARED_SIMPLE, object> CreateArrMatchSimple()
		{
			// Keys are shared key IDs and values are boxed E_KEY_SIMPLE members. The percent,
			// integral, derivative, Pol and Rec keys all map to NOT_AVAILABLE, which marks them
			// unsupported here, and NOT_AVAILABLE maps to itself. Z_IMAGINARY, Z_ANGLE, Z_ARG,
			// Z_CONJG and the two form keys appear nowhere among the values, so a shared-key
			// lookup cannot produce them.
			return new Dictionary<E_KEY_SHARED_SIMPLE, object>()
			{
				{ E_KEY_SHARED_SIMPLE.PLUS                      , E_KEY_SIMPLE.PLUS },
				{ E_KEY_SHARED_SIMPLE.IMPLIED_MULT_VAR          , E_KEY_SIMPLE.IMPLIED_MULT_VAR },
				{ E_KEY_SHARED_SIMPLE.IMPLIED_MULT_FUNC         , E_KEY_SIMPLE.IMPLIED_MULT_FUNC },
				{ E_KEY_SHARED_SIMPLE.FRACTION_MIX              , E_KEY_SIMPLE.FRACTION_MIX },
				{ E_KEY_SHARED_SIMPLE.ADD_PERCENT               , E_KEY_SIMPLE.NOT_AVAILABLE },
				{ E_KEY_SHARED_SIMPLE.SUBTRACT_PERCENT          , E_KEY_SIMPLE.NOT_AVAILABLE },
				{ E_KEY_SHARED_SIMPLE.MULT_PERCENT              , E_KEY_SIMPLE.NOT_AVAILABLE },
				{ E_KEY_SHARED_SIMPLE.DIV_PERCENT               , E_KEY_SIMPLE.NOT_AVAILABLE },
				{ E_KEY_SHARED_SIMPLE.MULT_PERCENT_PS           , E_KEY_SIMPLE.NOT_AVAILABLE },
				{ E_KEY_SHARED_SIMPLE.MULT_PERCENT_MS           , E_KEY_SIMPLE.NOT_AVAILABLE },
				{ E_KEY_SHARED_SIMPLE.NUM_DOT                   , E_KEY_SIMPLE.NUM_DOT },
				{ E_KEY_SHARED_SIMPLE.EXP                       , E_KEY_SIMPLE.EXP },
				{ E_KEY_SHARED_SIMPLE.ANS                       , E_KEY_SIMPLE.ANS },
				{ E_KEY_SHARED_SIMPLE.ADD                       , E_KEY_SIMPLE.ADD },
				{ E_KEY_SHARED_SIMPLE.SUBTRACT                  , E_KEY_SIMPLE.SUBTRACT },
				{ E_KEY_SHARED_SIMPLE.MULT                      , E_KEY_SIMPLE.MULT },
				{ E_KEY_SHARED_SIMPLE.DIV                       , E_KEY_SIMPLE.DIV },
				{ E_KEY_SHARED_SIMPLE.PARENTHESIS_A             , E_KEY_SIMPLE.PARENTHESIS_A },
				{ E_KEY_SHARED_SIMPLE.PARENTHESIS_B             , E_KEY_SIMPLE.PARENTHESIS_B },
				{ E_KEY_SHARED_SIMPLE.ABS                       , E_KEY_SIMPLE.ABS },
				{ E_KEY_SHARED_SIMPLE.COMMA                     , E_KEY_SIMPLE.COMMA },
				{ E_KEY_SHARED_SIMPLE.MINUS                     , E_KEY_SIMPLE.MINUS },
				{ E_KEY_SHARED_SIMPLE.DEGREE                    , E_KEY_SIMPLE.DEGREE },
				{ E_KEY_SHARED_SIMPLE.SIN                       , E_KEY_SIMPLE.SIN },
				{ E_KEY_SHARED_SIMPLE.SINH                      , E_KEY_SIMPLE.SINH },
				{ E_KEY_SHARED_SIMPLE.COS                       , E_KEY_SIMPLE.COS },
				{ E_KEY_SHARED_SIMPLE.COSH                      , E_KEY_SIMPLE.COSH },
				{ E_KEY_SHARED_SIMPLE.TAN                       , E_KEY_SIMPLE.TAN },
				{ E_KEY_SHARED_SIMPLE.TANH                      , E_KEY_SIMPLE.TANH },
				{ E_KEY_SHARED_SIMPLE.FRACTION                  , E_KEY_SIMPLE.FRACTION },
				{ E_KEY_SHARED_SIMPLE.ROOT_SQUARE               , E_KEY_SIMPLE.ROOT_SQUARE },
				{ E_KEY_SHARED_SIMPLE.X_SQUARE                  , E_KEY_SIMPLE.X_SQUARE },
				{ E_KEY_SHARED_SIMPLE.CIRCUMFLEX                , E_KEY_SIMPLE.CIRCUMFLEX },
				{ E_KEY_SHARED_SIMPLE.LOG                       , E_KEY_SIMPLE.LOG },
				{ E_KEY_SHARED_SIMPLE.LN                        , E_KEY_SIMPLE.LN },
				{ E_KEY_SHARED_SIMPLE.INTEGRAL_DX               , E_KEY_SIMPLE.NOT_AVAILABLE },
				{ E_KEY_SHARED_SIMPLE.X_INVERSE                 , E_KEY_SIMPLE.X_INVERSE },
				{ E_KEY_SHARED_SIMPLE.RAND_NUM                  , E_KEY_SIMPLE.RAND_NUM },
				{ E_KEY_SHARED_SIMPLE.PI                        , E_KEY_SIMPLE.PI },
				{ E_KEY_SHARED_SIMPLE.POL_FUNC                  , E_KEY_SIMPLE.NOT_AVAILABLE },
				{ E_KEY_SHARED_SIMPLE.REC_FUNC                  , E_KEY_SIMPLE.NOT_AVAILABLE },
				{ E_KEY_SHARED_SIMPLE.PERMUTATION               , E_KEY_SIMPLE.PERMUTATION },
				{ E_KEY_SHARED_SIMPLE.COMBINATION               , E_KEY_SIMPLE.COMBINATION },
				{ E_KEY_SHARED_SIMPLE.SEMICOLON                 , E_KEY_SIMPLE.SEMICOLON },
				{ E_KEY_SHARED_SIMPLE.SIN_INVERSE               , E_KEY_SIMPLE.SIN_INVERSE },
				{ E_KEY_SHARED_SIMPLE.SINH_INVERSE              , E_KEY_SIMPLE.SINH_INVERSE },
				{ E_KEY_SHARED_SIMPLE.COS_INVERSE               , E_KEY_SIMPLE.COS_INVERSE },
				{ E_KEY_SHARED_SIMPLE.COSH_INVERSE              , E_KEY_SIMPLE.COSH_INVERSE },
				{ E_KEY_SHARED_SIMPLE.TAN_INVERSE               , E_KEY_SIMPLE.TAN_INVERSE },
				{ E_KEY_SHARED_SIMPLE.TANH_INVERSE              , E_KEY_SIMPLE.TANH_INVERSE },
				{ E_KEY_SHARED_SIMPLE.ROOT_CUBE                 , E_KEY_SIMPLE.ROOT_CUBE },
				{ E_KEY_SHARED_SIMPLE.X_CUBE                    , E_KEY_SIMPLE.X_CUBE },
				{ E_KEY_SHARED_SIMPLE.ROOT_X                    , E_KEY_SIMPLE.ROOT_X },
				{ E_KEY_SHARED_SIMPLE.TEN_CIRCUMFLEX_X          , E_KEY_SIMPLE.TEN_CIRCUMFLEX_X },
				{ E_KEY_SHARED_SIMPLE.E_CIRCUMFLEX_X            , E_KEY_SIMPLE.E_CIRCUMFLEX_X },
				{ E_KEY_SHARED_SIMPLE.D_SLASH_DX                , E_KEY_SIMPLE.NOT_AVAILABLE },
				{ E_KEY_SHARED_SIMPLE.FACTORIAL                 , E_KEY_SIMPLE.FACTORIAL },
				{ E_KEY_SHARED_SIMPLE.EULER_NUM                 , E_KEY_SIMPLE.EULER_NUM },
				{ E_KEY_SHARED_SIMPLE.EQUAL_SOLVE               , E_KEY_SIMPLE.EQUAL_SOLVE },
				{ E_KEY_SHARED_SIMPLE.COLON                     , E_KEY_SIMPLE.COLON },
				{ E_KEY_SHARED_SIMPLE.INT                       , E_KEY_SIMPLE.INT },
				{ E_KEY_SHARED_SIMPLE.MOD                       , E_KEY_SIMPLE.MOD },
				{ E_KEY_SHARED_SIMPLE.RND_FUNC                  , E_KEY_SIMPLE.RND_FUNC },
				{ E_KEY_SHARED_SIMPLE.RAND_NUM_FUNC             , E_KEY_SIMPLE.RAND_NUM_FUNC },
				{ E_KEY_SHARED_SIMPLE.SIGMA_SUM                 , E_KEY_SIMPLE.SIGMA_SUM },
				{ E_KEY_SHARED_SIMPLE.LOG_FUNC                  , E_KEY_SIMPLE.LOG_FUNC },
				{ E_KEY_SHARED_SIMPLE.PERCENT                   , E_KEY_SIMPLE.NOT_AVAILABLE },
				{ E_KEY_SHARED_SIMPLE.PERCENT_ADDITION          , E_KEY_SIMPLE.NOT_AVAILABLE },
				{ E_KEY_SHARED_SIMPLE.PERCENT_SUBTRACTION       , E_KEY_SIMPLE.NOT_AVAILABLE },
				{ E_KEY_SHARED_SIMPLE.MEMORY_ADDITION           , E_KEY_SIMPLE.MEMORY_ADDITION },
				{ E_KEY_SHARED_SIMPLE.MEMORY_SUBTRACTION        , E_KEY_SIMPLE.MEMORY_SUBTRACTION },
				{ E_KEY_SHARED_SIMPLE.NOT_AVAILABLE             , E_KEY_SIMPLE.NOT_AVAILABLE }
			};
		}

		//拡張キー対応表
		private static Dictionary<E_KEY_SHARED_EXTEND, object> CreateArrMatchExtend()
		{
			// Each of the nine shared extended keys maps to the E_KEY_EXTEND member of the same
			// name; unlike the simple map, none is marked NOT_AVAILABLE.
			return new Dictionary<E_KEY_SHARED_EXTEND, object>()
			{
				{ E_KEY_SHARED_EXTEND.NUMBER, E_KEY_EXTEND.NUMBER },
				{ E_KEY_SHARED_EXTEND.DEGREE_MIX, E_KEY_EXTEND.DEGREE_MIX },
				{ E_KEY_SHARED_EXTEND.DIGIT, E_KEY_EXTEND.DIGIT },
				{ E_KEY_SHARED_EXTEND.CONST_TABLE, E_KEY_EXTEND.CONST_TABLE },
				{ E_KEY_SHARED_EXTEND.CONV_PREFIX, E_KEY_EXTEND.CONV_PREFIX },
				{ E_KEY_SHARED_EXTEND.DRG, E_KEY_EXTEND.DRG },
				{ E_KEY_SHARED_EXTEND.CONV_TABLE, E_KEY_EXTEND.CONV_TABLE },
				{ E_KEY_SHARED_EXTEND.STORABLE_VAR, E_KEY_EXTEND.STORABLE_VAR },
				{ E_KEY_SHARED_EXTEND.STORE_STORABLE_VAR, E_KEY_EXTEND.STORE_STORABLE_VAR },
			};
		}


		//================================================================================
		//FuncWithArgを初期化

		private static void InitFuncWithArg()
		{
			// Rnd is solved through FUNC_RND_FUNC, which receives its parsed arguments, and it
			// gets no Funct entry in InitArrFunctSimple.
			s_data.Simple(E_KEY_SIMPLE.RND_FUNC).SetSolveFuncWithArg(FUNC_RND_FUNC);
		}


		//================================================================================
		//入力キー置きかえ処理を初期化

		private static void InitFuncReplace()
		{
			// Z_IMAGINARY is replaced by a value: KEY_Z_IMAGINARY turns the key into a number key
			// holding 0 + 1i, and the key is given no Funct below.
			s_data.Simple(E_KEY_SIMPLE.Z_IMAGINARY).SetReplaceType(E_KEY_REPLACE_TYPE.VALUE, KEY_Z_IMAGINARY);
		}


		//================================================================================
		//キー配列の構文要素を初期化

		//構文要素配列を初期化：単純キー
		private static void InitArrSyntaxSimple()
		{
			// Each Z_ key gets a syntax role; Z_ARG and Z_CONJG share RIGHT, just as they share
			// FUNC_B_RIGHT in InitArrOrderSimple.
			s_data.Simple(E_KEY_SIMPLE.Z_IMAGINARY).Syntax = E_KEY_SYNTAX.TALLENIX;
			s_data.Simple(E_KEY_SIMPLE.Z_ANGLE).Syntax = E_KEY_SYNTAX.OUT;
			s_data.Simple(E_KEY_SIMPLE.Z_ARG).Syntax = E_KEY_SYNTAX.RIGHT;
			s_data.Simple(E_KEY_SIMPLE.Z_CONJG).Syntax = E_KEY_SYNTAX.RIGHT;
			// The two form keys are tagged as special input keys and, unlike Z_ANGLE, Z_ARG and
			// Z_CONJG, receive no Funct in InitArrFunctSimple.
			s_data.Simple(E_KEY_SIMPLE.Z_FORM_POLAR).Syntax = E_KEY_SYNTAX.SPECIAL_CALC_INPUT_KEY;
			s_data.Simple(E_KEY_SIMPLE.Z_FORM_RECTANGULAR).Syntax = E_KEY_SYNTAX.SPECIAL_CALC_INPUT_KEY;
		}


		//================================================================================
		//キー配列の計算処理を初期化

		//関数配列を初期化：単純キー
		private static void InitArrFunctSimple()
		{
			// Both implied-multiplication keys use the same MULT as the explicit multiply key, so
			// the product is computed identically. Mapped keys missing from this list, such as
			// PLUS, ANS, PI, COMMA, the parentheses and RND_FUNC, get no Funct here.
			s_data.Simple(E_KEY_SIMPLE.IMPLIED_MULT_VAR).Funct = CalcComplx_MathSimple.MULT;
			s_data.Simple(E_KEY_SIMPLE.IMPLIED_MULT_FUNC).Funct = CalcComplx_MathSimple.MULT;
			s_data.Simple(E_KEY_SIMPLE.FRACTION_MIX).Funct = CalcComplx_MathSimple.FRACTION_MIX;
			s_data.Simple(E_KEY_SIMPLE.EXP).Funct = CalcComplx_MathSimple.EXP;
			s_data.Simple(E_KEY_SIMPLE.ADD).Funct = CalcComplx_MathSimple.ADD;
			s_data.Simple(E_KEY_SIMPLE.SUBTRACT).Funct = CalcComplx_MathSimple.SUBTRACT;
			s_data.Simple(E_KEY_SIMPLE.MULT).Funct = CalcComplx_MathSimple.MULT;
			s_data.Simple(E_KEY_SIMPLE.DIV).Funct = CalcComplx_MathSimple.DIV;
			s_data.Simple(E_KEY_SIMPLE.ABS).Funct = CalcComplx_MathSimple.ABS;
			// The sign key MINUS and the binary SUBTRACT key are bound to separate functions.
			s_data.Simple(E_KEY_SIMPLE.MINUS).Funct = CalcComplx_MathSimple.MINUS;
			s_data.Simple(E_KEY_SIMPLE.DEGREE).Funct = CalcComplx_MathSimple.DEGREE;
			s_data.Simple(E_KEY_SIMPLE.SIN).Funct = CalcComplx_MathSimple.SIN;
			s_data.Simple(E_KEY_SIMPLE.SINH).Funct = CalcComplx_MathSimple.SINH;
			s_data.Simple(E_KEY_SIMPLE.COS).Funct = CalcComplx_MathSimple.COS;
			s_data.Simple(E_KEY_SIMPLE.COSH).Funct = CalcComplx_MathSimple.COSH;
			s_data.Simple(E_KEY_SIMPLE.TAN).Funct = CalcComplx_MathSimple.TAN;
			s_data.Simple(E_KEY_SIMPLE.TANH).Funct = CalcComplx_MathSimple.TANH;
			s_data.Simple(E_KEY_SIMPLE.FRACTION).Funct = CalcComplx_MathSimple.FRACTION;
			s_data.Simple(E_KEY_SIMPLE.ROOT_SQUARE).Funct = CalcComplx_MathSimple.ROOT_SQUARE;
			s_data.Simple(E_KEY_SIMPLE.X_SQUARE).Funct = CalcComplx_MathSimple.X_SQUARE;
			s_data.Simple(E_KEY_SIMPLE.CIRCUMFLEX).Funct = CalcComplx_MathSimple.CIRCUMFLEX;
			s_data.Simple(E_KEY_SIMPLE.LOG).Funct = CalcComplx_MathSimple.LOG;
			s_data.Simple(E_KEY_SIMPLE.LN).Funct = CalcComplx_MathSimple.LN;
			s_data.Simple(E_KEY_SIMPLE.X_INVERSE).Funct = CalcComplx_MathSimple.X_INVERSE;
			s_data.Simple(E_KEY_SIMPLE.PERMUTATION).Funct = CalcComplx_MathSimple.PERMUTATION;
			s_data.Simple(E_KEY_SIMPLE.COMBINATION).Funct = CalcComplx_MathSimple.COMBINATION;
			s_data.Simple(E_KEY_SIMPLE.SIN_INVERSE).Funct = CalcComplx_MathSimple.SIN_INVERSE;
			s_data.Simple(E_KEY_SIMPLE.SINH_INVERSE).Funct = CalcComplx_MathSimple.SINH_INVERSE;
			s_data.Simple(E_KEY_SIMPLE.COS_INVERSE).Funct = CalcComplx_MathSimple.COS_INVERSE;
			s_data.Simple(E_KEY_SIMPLE.COSH_INVERSE).Funct = CalcComplx_MathSimple.COSH_INVERSE;
			s_data.Simple(E_KEY_SIMPLE.TAN_INVERSE).Funct = CalcComplx_MathSimple.TAN_INVERSE;
			s_data.Simple(E_KEY_SIMPLE.TANH_INVERSE).Funct = CalcComplx_MathSimple.TANH_INVERSE;
			s_data.Simple(E_KEY_SIMPLE.ROOT_CUBE).Funct = CalcComplx_MathSimple.ROOT_CUBE;
			s_data.Simple(E_KEY_SIMPLE.X_CUBE).Funct = CalcComplx_MathSimple.X_CUBE;
			s_data.Simple(E_KEY_SIMPLE.ROOT_X).Funct = CalcComplx_MathSimple.ROOT_X;
			s_data.Simple(E_KEY_SIMPLE.TEN_CIRCUMFLEX_X).Funct = CalcComplx_MathSimple.TEN_CIRCUMFLEX_X;
			s_data.Simple(E_KEY_SIMPLE.E_CIRCUMFLEX_X).Funct = CalcComplx_MathSimple.E_CIRCUMFLEX_X;
			s_data.Simple(E_KEY_SIMPLE.FACTORIAL).Funct = CalcComplx_MathSimple.FACTORIAL;
			s_data.Simple(E_KEY_SIMPLE.INT).Funct = CalcComplx_MathSimple.INT;
			s_data.Simple(E_KEY_SIMPLE.MOD).Funct = CalcComplx_MathSimple.MOD;

			// These three are the only Z_ keys given a calculation function, and they come from
			// CalcComplx_MathSimple like the shared keys above.
			s_data.Simple(E_KEY_SIMPLE.Z_ANGLE).Funct = CalcComplx_MathSimple.Z_ANGLE;
			s_data.Simple(E_KEY_SIMPLE.Z_ARG).Funct = CalcComplx_MathSimple.Z_ARG;
			s_data.Simple(E_KEY_SIMPLE.Z_CONJG).Funct = CalcComplx_MathSimple.Z_CONJG;
		}
		//関数配列を初期化：拡張キー
		private static void InitArrFunctExtend()
		{
			// Only four extended keys get a function; NUMBER, DIGIT, CONST_TABLE, STORABLE_VAR and
			// STORE_STORABLE_VAR are given none in this table.
			s_data.Extend(E_KEY_EXTEND.DEGREE_MIX).Funct = CalcComplx_MathExtend.DEGREE_MIX;

			s_data.Extend(E_KEY_EXTEND.CONV_PREFIX).Funct = CalcComplx_MathExtend.CONV_PREFIX;
			s_data.Extend(E_KEY_EXTEND.DRG).Funct = CalcComplx_MathExtend.DRG;
			s_data.Extend(E_KEY_EXTEND.CONV_TABLE).Funct = CalcComplx_MathExtend.CONV_TABLE;
		}


		//================================================================================
		//キー配列の順序を初期化

		//順序配列を初期化：単純キー
		private static void InitArrOrderSimple()
		{
			// Order is set only for the six Z_ keys here.
			s_data.Simple(E_KEY_SIMPLE.Z_IMAGINARY).Order = E_KEY_ORDER.NONE;
			// Z_ANGLE is the one Z_ key placed in the PER_COM_POR order group.
			s_data.Simple(E_KEY_SIMPLE.Z_ANGLE).Order = E_KEY_ORDER.PER_COM_POR;
			s_data.Simple(E_KEY_SIMPLE.Z_ARG).Order = E_KEY_ORDER.FUNC_B_RIGHT;
			s_data.Simple(E_KEY_SIMPLE.Z_CONJG).Order = E_KEY_ORDER.FUNC_B_RIGHT;
			// The two form keys and the imaginary unit all get NONE.
			s_data.Simple(E_KEY_SIMPLE.Z_FORM_POLAR).Order = E_KEY_ORDER.NONE;
			s_data.Simple(E_KEY_SIMPLE.Z_FORM_RECTANGULAR).Order = E_KEY_ORDER.NONE;
		}


		//================================================================================
		//キー配列の対応配列を初期化

		//表示定数配列を初期化：単純キー
		private static void InitArrDisplaySimple()
		{
			// Each call lists the display blocks shown for a key, in order: the imaginary unit
			// shows as a lowercase i.
			s_data.SetDispSimple(E_KEY_SIMPLE.Z_IMAGINARY,
				E_BLOCK_ITEM.LTR_LWC_I);
			s_data.SetDispSimple(E_KEY_SIMPLE.Z_ANGLE,
				E_BLOCK_ITEM.ANGLE);
			// arg and Conjg end with an EMPTY block, while the other four keys do not.
			s_data.SetDispSimple(E_KEY_SIMPLE.Z_ARG,
				E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_R, E_BLOCK_ITEM.LTR_LWC_G, E_BLOCK_ITEM.EMPTY);
			s_data.SetDispSimple(E_KEY_SIMPLE.Z_CONJG,
				E_BLOCK_ITEM.LTR_UPC_C, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.LTR_LWC_J, E_BLOCK_ITEM.LTR_LWC_G, E_BLOCK_ITEM.EMPTY);
			// The form keys show an ANGLE_BRACKET_RIGHT block followed by r∠θ for polar or a+bi
			// for rectangular.
			s_data.SetDispSimple(E_KEY_SIMPLE.Z_FORM_POLAR,
				E_BLOCK_ITEM.ANGLE_BRACKET_RIGHT, E_BLOCK_ITEM.LTR_LWC_R, E_BLOCK_ITEM.ANGLE, E_BLOCK_ITEM.LTR_SP_THETA);
			s_data.SetDispSimple(E_KEY_SIMPLE.Z_FORM_RECTANGULAR,
				E_BLOCK_ITEM.ANGLE_BRACKET_RIGHT, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.ADD, E_BLOCK_ITEM.LTR_LWC_B, E_BLOCK_ITEM.LTR_LWC_I);
		}


		//================================================================================
		//キー置きかえ処理

		#region KEY_*

		private static InputKey KEY_Z_IMAGINARY(KeySharedMap map, object extraInfo)
		{
			// extraInfo is not used; each press yields a number key built from NumComplex.OneI.
			return map.NumberConst(NumComplex.OneI);
		}

		#endregion KEY_*


		//================================================================================
		//独自キー関数

		#region FUNC_*

		//Rnd関数の値を指定桁で丸めて結果に設定する処理
		private static bool FUNC_RND_FUNC(FuncWithArgHelper helper, FuncWithArgFormula data)
		{
			// Reads the value and digit count; if that fails, it returns false without setting a
			// result.
			if (!SFuncWithArgHelper.GetFuncRndArgs(helper, data, out INumericData valueF1, out int digitF2))
			{
				return false;
			}
			INumericData resultData;
			// A genuinely complex value is rounded part by part to the same digit count: 2.5 -
			// 1.5i with 0 digits becomes 3 - 2i, since both halves round away from zero.
			if (SMathBasicComplex.IsReallyComplex(valueF1))
			{
				// Math.Round is told to round halves away from zero, so 0.125 rounded to 2
				// digits gives 0.13.
				resultData = NumComplex.CreateComplex(
					NumDecimal.Create(System.Math.Round(valueF1.Real.DecimalData, digitF2, System.MidpointRounding.AwayFromZero)),
					NumDecimal.Create(System.Math.Round(valueF1.Imaginary.DecimalData, digitF2, System.MidpointRounding.AwayFromZero))
				);
			}
			else
			{
				// A real value is rounded as a whole and stored as a plain NumDecimal, not wrapped
				// in NumComplex. Math.Round on a double accepts only 0 to 15 digits, so digitF2
				// must stay in that range.
				resultData = NumDecimal.Create(System.Math.Round(valueF1.DecimalData, digitF2, System.MidpointRounding.AwayFromZero));
			}
			// The result is set only on this path, and the true return tells the caller that it
			// succeeded.
			helper.SetResult(resultData);
			return true;
		}

		#endregion FUNC_*

		//================================================================================
		// 独自キー生成

		#region Custom Key Creater

		public static InputKey I(E_KEY_SIMPLE key)
		{
			// Wraps a simple key with no extra info; the input receiver uses this for the Z_ keys,
			// which have no shared-map entry to go through.
			return InputKey.IGeneral(key, null);
		}

		#endregion Custom Key Creater
	}
}
