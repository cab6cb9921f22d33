/*
 * Binds the base-N calculator's hard keys to input actions. The constructor builds a display
 * manager for the mode. InitModeBtnHard then maps each key's mode-specific actions through GenHB
 * and GenHB_StorableVar, and InitCommonBtnHard_BaseN receives the display manager. In these
 * bindings, the x², ^, log and ln keys set IKey.BaseN to decimal, hex, binary or octal in their
 * first slot and insert that base's marker in the second. The six keys for A–F bind storable
 * variables and letter digits, x⁻¹ opens the Logic menu page, and = runs m_mode.Solve.
 */
namespace Calculator.Mode.Calc.BaseN {
	class CalcBaseN_InputReceiver : CalcBase_InputReceiver
	{
		/// <summary>
		/// Created once in the constructor from the same mode; in this class it is only handed to
		/// InitCommonBtnHard_BaseN.
		/// </summary>
		private CalcBaseN_DispManager m_dispManagerRaw;

		public CalcBaseN_InputReceiver(CalcBaseN mode) : base(mode)
		{
			// Built before the init calls, because InitCommonBtnHard_BaseN takes it as its
			// argument.
			m_dispManagerRaw = new CalcBaseN_DispManager(mode);

			InitModeBtnHard();
			InitCommonBtnHard_BaseN(m_dispManagerRaw);
		}

		/// <summary>
		/// Each GenHB call gives a hard key up to three actions after the key itself. The
		/// GenSB_InpKey forms wrap a key or a callback, and the NoAltCheck forms are used for base
		/// switching, the A–F letter digits and =. Each key appears only once in this method.
		/// </summary>
		private void InitModeBtnHard()
		{
			//x10^x:
				//Shift->)
				//Shift->=->:
			GenHB(E_BTN_HARD.BTN_G1_DX, m_btnEmpty, null, GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.COLON)));

			// These four keys get only the shared m_btnEmpty object in the first slot and null in
			// the other two, so none carries a GenSB action here.
			GenHB(E_BTN_HARD.BTN_G1_FRACTION_ABC, m_btnEmpty, null, null);
			GenHB(E_BTN_HARD.BTN_G1_ROOT, m_btnEmpty, null, null);
			GenHB(E_BTN_HARD.BTN_G1_CONST, m_btnEmpty, null, null);
			GenHB(E_BTN_HARD.BTN_G1_ENG, m_btnEmpty, null, null);
			//Shift->.: ^; Rnd: KeyHardID.RAND_NUM; Ran#: KeyHardID.RAND_NUM_FUNC
			GenHB(E_BTN_HARD.BTN_G0_DOT, GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.CIRCUMFLEX)), GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.RAND_NUM)), GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.RAND_NUM_FUNC)));
			//Shift->ENG: K_T_Exp/E
			GenHB(E_BTN_HARD.BTN_G0_EXP, GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.EXP)), null, null);

			//x2
				//Shift->Base N->Dec
			GenHB(E_BTN_HARD.BTN_G1_X2, GenSB_InpKeyNoAltCheck(() => IKey.BaseN = E_BASE_N.DEC), GenSB_InpKey(IKey.DigitBase(E_BASE_N.DEC)), null);
			//^
				//Shift->Base N->Hex: K_T_Pow_Hex
			GenHB(E_BTN_HARD.BTN_G1_CIRCUMFLEX, GenSB_InpKeyNoAltCheck(() => IKey.BaseN = E_BASE_N.HEX), GenSB_InpKey(IKey.DigitBase(E_BASE_N.HEX)), null);
			//log
				//Shift->Base N->Bin: K_T_Log_Bin
			GenHB(E_BTN_HARD.BTN_G1_LOG, GenSB_InpKeyNoAltCheck(() => IKey.BaseN = E_BASE_N.BIN), GenSB_InpKey(IKey.DigitBase(E_BASE_N.BIN)), null);
			//ln
				//Shift->Base N->Oct: K_T_Ln_Oct
			GenHB(E_BTN_HARD.BTN_G1_LN, GenSB_InpKeyNoAltCheck(() => IKey.BaseN = E_BASE_N.OCT), GenSB_InpKey(IKey.DigitBase(E_BASE_N.OCT)), null);
			//x(^-1)
				//Shift->Logic: K_T_Inv_Logic
			GenHB(E_BTN_HARD.BTN_G1_X_NEG1, GenSB_InpKey(() => m_mode.OpenPage(CalcBaseN_MenuData.Logic)), GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.FACTORIAL)), null);


			//-
				//Alpha->A: A
				//RCL->A
				//STO->A
			GenHB_StorableVar(E_BTN_HARD.BTN_G1_MINUS, E_STORABLE_VAR.A, GenSB_InpKeyNoAltCheck(IKey.DigitLtr(E_DIGIT_LTR.A)), null);
			//°
				//Alpha->B: b
				//RCL->B
				//STO->B
			GenHB_StorableVar(E_BTN_HARD.BTN_G1_DEGREE, E_STORABLE_VAR.B, GenSB_InpKeyNoAltCheck(IKey.DigitLtr(E_DIGIT_LTR.B)), null);
			//Hyp
				//Alpha->C: c
				//RCL->C
				//STO->C
			GenHB_StorableVar(E_BTN_HARD.BTN_G1_HYP, E_STORABLE_VAR.C, GenSB_InpKeyNoAltCheck(IKey.DigitLtr(E_DIGIT_LTR.C)), null);
			//sin
				//Alpha->D: d
				//RCL->D
				//STO->D
			GenHB_StorableVar(E_BTN_HARD.BTN_G1_SIN, E_STORABLE_VAR.D, GenSB_InpKeyNoAltCheck(IKey.DigitLtr(E_DIGIT_LTR.D)), null);
			//cos
				//Alpha->E: E
				//RCL->E
				//STO->E
			GenHB_StorableVar(E_BTN_HARD.BTN_G1_COS, E_STORABLE_VAR.E, GenSB_InpKeyNoAltCheck(IKey.DigitLtr(E_DIGIT_LTR.E)), null);
			//tan
				//Alph->F: F
				//RCL->F
				//STO->F
			GenHB_StorableVar(E_BTN_HARD.BTN_G1_TAN, E_STORABLE_VAR.F, GenSB_InpKeyNoAltCheck(IKey.DigitLtr(E_DIGIT_LTR.F)), null);

			// Digits 7–9 input the digit that m_map assigns to their own key; 7 alone also carries
			// SIGMA_SUM in the third slot.
			GenHB(E_BTN_HARD.BTN_G0_NUM7, GenSB_InpKey(m_map.Digit(E_BTN_HARD.BTN_G0_NUM7)), null, GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.SIGMA_SUM)));
			GenHB(E_BTN_HARD.BTN_G0_NUM8, GenSB_InpKey(m_map.Digit(E_BTN_HARD.BTN_G0_NUM8)), null, null);
			GenHB(E_BTN_HARD.BTN_G0_NUM9, GenSB_InpKey(m_map.Digit(E_BTN_HARD.BTN_G0_NUM9)), null, null);

			// Digits 4–6 follow the same pattern, with no other actions.
			GenHB(E_BTN_HARD.BTN_G0_NUM4, GenSB_InpKey(m_map.Digit(E_BTN_HARD.BTN_G0_NUM4)), null, null);
			GenHB(E_BTN_HARD.BTN_G0_NUM5, GenSB_InpKey(m_map.Digit(E_BTN_HARD.BTN_G0_NUM5)), null, null);
			GenHB(E_BTN_HARD.BTN_G0_NUM6, GenSB_InpKey(m_map.Digit(E_BTN_HARD.BTN_G0_NUM6)), null, null);
			//*
				//Shift->MIn: K_T_Mul
			GenHB(E_BTN_HARD.BTN_G0_OP_MUL, GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.MULT)), null, null);
			
			//Shift->/: Mod
			GenHB(E_BTN_HARD.BTN_G0_OP_DIV, GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.DIV)), null, GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.MOD)));
			

			// Digits 1–3, like 4–6, carry only the plain digit action.
			GenHB(E_BTN_HARD.BTN_G0_NUM1, GenSB_InpKey(m_map.Digit(E_BTN_HARD.BTN_G0_NUM1)), null, null);
			GenHB(E_BTN_HARD.BTN_G0_NUM2, GenSB_InpKey(m_map.Digit(E_BTN_HARD.BTN_G0_NUM2)), null, null);
			GenHB(E_BTN_HARD.BTN_G0_NUM3, GenSB_InpKey(m_map.Digit(E_BTN_HARD.BTN_G0_NUM3)), null, null);

			// Add and subtract input their operators in the first slot only.
			GenHB(E_BTN_HARD.BTN_G0_OP_ADD, GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.ADD)), null, null);
			GenHB(E_BTN_HARD.BTN_G0_OP_SUB, GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.SUBTRACT)), null, null);
			// Zero likewise gets only its mapped digit.
			GenHB(E_BTN_HARD.BTN_G0_NUM0, GenSB_InpKey(m_map.Digit(E_BTN_HARD.BTN_G0_NUM0)), null, null);


			//ANS: KeyHardID.K_T_ANS
			GenHB(E_BTN_HARD.BTN_G0_ANS, GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.ANS)), null, null);
			//=
			GenHB(E_BTN_HARD.BTN_G0_OP_EQUAL, GenSB_InpKeyNoAltCheck(m_mode.Solve), null, null);
		}
	}
}
