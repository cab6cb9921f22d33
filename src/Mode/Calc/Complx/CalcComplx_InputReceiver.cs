/*
 * Binds the complex mode's hardware buttons to soft-key actions. Each GenHB or GenHB_StorableVar
 * call gives a button up to three actions. Most of them enter shared keys through the map, or
 * complex-only keys such as the angle, arg, conjugate and form keys, while ENG and = also drive
 * the display manager and the solver.
 */
using System;

namespace Calculator.Mode.Calc.Complx
{
	internal class CalcComplx_InputReceiver : CalcBase_InputReceiver
	{
		/// <summary>
		/// Kept as the concrete complex display manager so button handlers can call NavigateEngExp
		/// and ToggleDisplayRealVsImaginary on it.
		/// </summary>
		private CalcComplx_DispManager m_dispManagerRaw;

		public CalcComplx_InputReceiver(CalcComplx mode) : base(mode)
		{
			// Must be created before both registration calls, because the ENG and = handlers and
			// InitCommonBtnHard all use this field.
			m_dispManagerRaw = new CalcComplx_DispManager(mode, mode.Complx_DataManager);

			InitModeBtnHard();
			InitCommonBtnHard(m_dispManagerRaw);
		}

		//================================================================================
		// MODE計算のハード入力を登録

		private void InitModeBtnHard()
		{
			//================================================================================
			// グループ0 - 計算関連

			//ここから、ボタンを押したときの動作

			//コロン
			GenHB(E_BTN_HARD.BTN_G1_DX,
				m_btnEmpty,
				m_btnEmpty,
				GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.COLON))
			);

			//((A))
			GenHB_StorableVar(E_BTN_HARD.BTN_G1_MINUS, E_STORABLE_VAR.A,
				GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.MINUS)),
				GenSB_InpKey(IKey.I(E_KEY_SIMPLE.Z_ANGLE))
			);

			//ENG
			GenHB(E_BTN_HARD.BTN_G1_ENG,
				GenSB_ToggleDispAndPushInpKey(() => { m_dispManagerRaw.NavigateEngExp(false); }, IKey.I(E_KEY_SIMPLE.Z_IMAGINARY)),
				GenSB_InpKey(() => { m_dispManagerRaw.NavigateEngExp(true); }),
				null
			);

			//(
			GenHB(E_BTN_HARD.BTN_G1_PARENTHESIS_A,
				GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.PARENTHESIS_A)),
				GenSB_InpKey(IKey.I(E_KEY_SIMPLE.Z_ARG)), null
			);

			//((Y))
			GenHB_StorableVar(E_BTN_HARD.BTN_G1_COMMA, E_STORABLE_VAR.Y,
				GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.COMMA)),
				GenSB_InpKey(IKey.I(E_KEY_SIMPLE.Z_CONJG))
			);

			//＋
			GenHB(E_BTN_HARD.BTN_G0_OP_ADD,
				GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.ADD)),
				GenSB_InpKey(IKey.I(E_KEY_SIMPLE.Z_FORM_POLAR)),
				null
			);

			//－
			GenHB(E_BTN_HARD.BTN_G0_OP_SUB,
				GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.SUBTRACT)),
				GenSB_InpKey(IKey.I(E_KEY_SIMPLE.Z_FORM_RECTANGULAR)),
				null
			);

			//＝
			GenHB(E_BTN_HARD.BTN_G0_OP_EQUAL,
				GenSB_InpKeyNoAltCheck(new Action(m_mode.Solve)),
				GenSB_InpKey(new Action(m_dispManagerRaw.ToggleDisplayRealVsImaginary)),
				null
			);
		}

	}
}
