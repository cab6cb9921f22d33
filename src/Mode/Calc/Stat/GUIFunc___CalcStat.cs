/*
 * Defines the contract and enumerations shared by the statistics modes. An ICalcStat_Definition
 * implementation is given its CalcStat_DataManager through SetMaster. It exposes a data list with
 * editor operations, value dictionaries keyed by the mode-wide *_ALL enums, and display and solve
 * hooks. The *_ALL enums cover the variables of the SD, regression type 1 and regression type 2
 * namespaces, which each declare narrower enums of their own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Calculator.Mode.Calc.Stat
{
	interface ICalcStat_Definition
	{
		IList LstData { get; }
		void SetMaster( CalcStat_DataManager dataManager);
		IModeKeyData ModeKeyData{ get;}
		int NUM_COUNT_EACH_DATA{ get;}
		void AddEditorData();
		void GetEditorData( int idxData);
		void RemoveEditorDataAt( int idxData);
		void InsertEditorDataAt( int idxData);
		void ClearEditorData();
		string PrintCrtEditorData();
		void AppendReportEditorData( int idx, StringBuilder builder);

		/// <summary>
		/// Each array is paired with the dictionary of the same enum below it. The dictionaries
		/// store values as object, so readers must cast them back to the type that was stored.
		/// </summary>
		E_VIP_VAR_ALL[] InvMapVipVar{ get;}
		E_STAT_VAR_ALL[] InvMapStatVar{ get;}
		E_STAT_VAR_FUNC_A_ALL[] InvMapStatVarFuncA{ get;}

		Dictionary<E_VIP_VAR_ALL, object> MapVipVar{ get;}
		Dictionary<E_STAT_VAR_ALL, object> MapStatVar{ get;}
		Dictionary<E_STAT_VAR_FUNC_A_ALL, object> MapStatVarFuncA{ get;}

		IList< E_BLOCK_ITEM> GetCrtDataDisp();
		/// <summary>
		/// Takes a numeric value and a flag and returns a numeric value.
		/// </summary>
		Func< INumericData, bool, INumericData> FuncInvForSolve{ get;}
		bool IsDataItemInv( int idx);
		bool IsStatVarInv( E_STAT_VAR_ALL idx);
		string StrFormulaDisp{ get;}
	}
	internal enum E_STAT_VAR_ALL
	{
		X_ARITHMETIC_MEAN, X_POPULA_SD, X_SAMPLE_SD,
		Y_ARITHMETIC_MEAN, Y_POPULA_SD, Y_SAMPLE_SD,
		REG_TYPE1_COEF_A, REG_TYPE1_COEF_B, COR_COEF_R,
		REG_TYPE2_COEF_A, REG_TYPE2_COEF_B, REG_TYPE2_COEF_C,
		TOTAL
	}
	/// <summary>
	/// Matches Reg.Type2.E_VIP_VAR value for value. The Type1 and SD enums are its leading six and
	/// three members, so for example SUM_X is 2 in all of them.
	/// </summary>
	internal enum E_VIP_VAR_ALL
	{
		N_COUNT,
		SUM_X2, SUM_X, SUM_Y2, SUM_Y, SUM_XY,
		SUM_X3, SUM_X2_Y, SUM_X4,
		TOTAL
	}

	/// <summary>
	/// Reg.Type1 and SD values agree with these members. Reg.Type2 differs past DISTR_T: its Y_EST
	/// is 3, where REG_TYPE2_Y_EST is 5.
	/// </summary>
	internal enum E_STAT_VAR_FUNC_A_ALL
	{
		DISTR_T,
		REG_TYPE1_X_EST, REG_TYPE1_Y_EST,
		REG_TYPE2_X1_EST, REG_TYPE2_X2_EST, REG_TYPE2_Y_EST,
		TOTAL
	}
	/// <summary>
	/// Shares its name with the enum in Calculator.Mode.Calc.Dim, so the namespace decides which
	/// one is meant.
	/// </summary>
	internal enum E_COMMON_MENU_DISP
	{
		SUM_X,
		SUM_Y,
		SUM_REG_TYPE2,
		SD_X,
		SD_Y,
		REG_TYPE1_COEFF,
		REG_TYPE1_EST,
		REG_TYPE2_COEFF,
		REG_TYPE2_EST,
		TOTAL
	}

	// SolveStat...の起動時に一度に取得されるデータ群
	internal enum E_SOLVE_STAT_CRT_DATA
	{
		X_CRT, Y_CRT,
		X_TOP_VARIANCE, Y_TOP_VARIANCE,
		X_ARITHMETIC_MEAN, Y_ARITHMETIC_MEAN,
		REG_TYPE1_COEF_B,
		SUM_X2,
		SUM_X,
		N_COUNT,
		SUM_Y2,
		SUM_Y,
		SUM_XY,
		SUM_X3,
		SUM_X2_Y,
		SUM_X4,
		REG_TYPE2_COEF_B,
		REG_TYPE2_COEF_C,
		TOTAL
	}
	/// <summary>
	/// Adds the percent keys, INTEGRAL_DX, POL_FUNC, REC_FUNC and D_SLASH_DX, and drops
	/// NOT_AVAILABLE and the Z_ keys of the complex enum. Same-named keys therefore have different
	/// values: NUM_DOT is 10 here but 4 there.
	/// </summary>
	internal enum E_KEY_SIMPLE
	{
		PLUS,
		IMPLIED_MULT_VAR,
		IMPLIED_MULT_FUNC,
		FRACTION_MIX,
		ADD_PERCENT, SUBTRACT_PERCENT, MULT_PERCENT, DIV_PERCENT, MULT_PERCENT_PS, MULT_PERCENT_MS,
		NUM_DOT,
		EXP,
		ANS,
		ADD,
		SUBTRACT,
		MULT,
		DIV,
		PARENTHESIS_A,
		PARENTHESIS_B,
		ABS,
		COMMA,
		MINUS,
		DEGREE,
		SIN, SINH, COS, COSH, TAN, TANH,
		FRACTION, ROOT_SQUARE, X_SQUARE, CIRCUMFLEX,
		LOG, LN, INTEGRAL_DX, X_INVERSE, RAND_NUM, PI,
		POL_FUNC, REC_FUNC,
		PERMUTATION, COMBINATION, SEMICOLON,
		SIN_INVERSE, SINH_INVERSE, COS_INVERSE, COSH_INVERSE, TAN_INVERSE, TANH_INVERSE,
		ROOT_CUBE, X_CUBE, ROOT_X, TEN_CIRCUMFLEX_X, E_CIRCUMFLEX_X, D_SLASH_DX,
		FACTORIAL, EULER_NUM, EQUAL_SOLVE, COLON, INT, MOD, RND_FUNC, RAND_NUM_FUNC,
		SIGMA_SUM, LOG_FUNC,
		PERCENT, PERCENT_ADDITION, PERCENT_SUBTRACTION,
		MEMORY_ADDITION, MEMORY_SUBTRACTION,

		TOTAL
	}
	internal enum E_DISTR_FUNC
	{
		P_UP_TO_Z,
		Q_ZERO_TO_Z,
		R_Z_ONWARDS,
		TOTAL
	}
	/// <summary>
	/// The first nine members match the Dim mode's E_KEY_EXTEND in name and value. The Z_ keys
	/// after them are named after this mode's variable and distribution enums.
	/// </summary>
	internal enum E_KEY_EXTEND
	{
		NUMBER,
		DEGREE_MIX,
		DIGIT,
		CONST_TABLE,
		CONV_PREFIX,
		DRG,
		CONV_TABLE,
		STORABLE_VAR, STORE_STORABLE_VAR,
		Z_VIP_VAR,
		Z_STAT_VAR,
		Z_DISTR_FUNC,
		Z_STAT_VAR_FUNC_A_LEFT,

		TOTAL
	}
}
