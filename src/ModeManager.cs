/*
 * Owns one instance of each calculator mode, in an array indexed by E_MODE_TYPE, and the four
 * menus, each built with this manager. The current mode is picked by the mode saved in DataLoader.
 * SetMode saves a new mode and switches to it. Each key press goes through Click, which fades
 * popups, passes the key to the current mode's input receiver and redraws. The constructor ends by
 * switching to the saved mode and drawing everything.
 */
using Calculator.Mode.Calc.Stat.SD;
using Calculator.Mode.Calc.Stat.Reg.Type1;
using Calculator.Mode.Calc.Stat.Reg.Type2;
using Calculator.Mode.Calc.Comp;
using Calculator.Mode.Calc.BaseN;
using Calculator.Mode.Calc.Complx;
using Calculator.Mode.Calc.Eqn;
using Calculator.Mode.Calc.Dim.Matrix;
using Calculator.Mode.Calc.Dim.Vector;

namespace Calculator {
	/// <summary>
	/// A generic class having something to do with mode.
	/// </summary>
	internal class ModeManager {
		/// <summary>
		/// Changed only by RefreshModeCrt, which reads DataLoader.Mode.
		/// </summary>
		private IMode		m_modeCrt;
		private IMode[]		m_arrMode;

		private MenuPage	m_menuPage;
		private MenuTable	m_menuTable;
		private MenuError	m_menuError;
		private MenuClear	m_menuClear;

		private ITallenixUI			m_tallenixUI;

		public IMode ModeCrt { get { return m_modeCrt; } }

		public MenuPage MenuPage { get { return m_menuPage; } }
		public MenuTable MenuTable { get { return m_menuTable; } }
		public MenuError MenuError { get { return m_menuError; } }
		public MenuClear MenuClear { get { return m_menuClear; } }

		public ModeManager() {
			m_tallenixUI			= TallenixMaster.TallenixUI;

			m_menuPage      = new MenuPage(this);
			m_menuTable     = new MenuTable(this);
			m_menuError     = new MenuError(this);
			m_menuClear     = new MenuClear(this);

			// Indexed by E_MODE_TYPE; every value below TOTAL needs an entry or selecting it gives
			// null.
			m_arrMode = new IMode[(int)E_MODE_TYPE.TOTAL];

			m_arrMode[(int)E_MODE_TYPE.COMP] = new CalcComp(this);
			m_arrMode[(int)E_MODE_TYPE.COMPLX] = new CalcComplx(this);

			m_arrMode[(int)E_MODE_TYPE.SD] = new CalcSd(this);

			m_arrMode[(int)E_MODE_TYPE.REG_LIN] = ModeCreator.Create_Lin(this);
			m_arrMode[(int)E_MODE_TYPE.REG_LOG] = ModeCreator.Create_Log(this);
			m_arrMode[(int)E_MODE_TYPE.REG_EXP] = ModeCreator.Create_Exp(this);
			m_arrMode[(int)E_MODE_TYPE.REG_PWR] = ModeCreator.Create_Pwr(this);
			m_arrMode[(int)E_MODE_TYPE.REG_INV] = ModeCreator.Create_Inv(this);
			m_arrMode[(int)E_MODE_TYPE.REG_QUAD] = new CalcRegQuad(this);
			
			m_arrMode[(int)E_MODE_TYPE.BASE] = new CalcBaseN(this);

			m_arrMode[(int)E_MODE_TYPE.EQN_UNKNOWNS_2] = new CalcEqnU(this, 2);
			m_arrMode[(int)E_MODE_TYPE.EQN_UNKNOWNS_3] = new CalcEqnU(this, 3);
			m_arrMode[(int)E_MODE_TYPE.EQN_DEGREE_2] = new CalcEqnD2(this);
			m_arrMode[(int)E_MODE_TYPE.EQN_DEGREE_3] = new CalcEqnD3(this);
			m_arrMode[(int)E_MODE_TYPE.EQN_UNKNOWNS_X] = new CalcEqnUx(this);

			m_arrMode[(int)E_MODE_TYPE.MAT] = new CalcMatrix(this);
			m_arrMode[(int)E_MODE_TYPE.VCT] = new CalcVector(this);

			RefreshAndSetToModeCrt();
			m_modeCrt.InputReceiver.DispManager.UpdateDisplayAll();
		}

		public void Click(E_BTN_HARD btn) {
			// Popups raised by the previous key start to fade here, before this key is handled, so
			// a message this key raises stays visible until the next press.
			m_tallenixUI.CheckFadePopupMsg();

			// InputReceiver is read again on each line rather than kept. While a menu receives
			// keys, its empty display manager makes these calls do nothing.
			m_modeCrt.InputReceiver.DispManager.ClearMarkUpdateDisplay();
			m_modeCrt.InputReceiver.Click(btn);
			m_modeCrt.InputReceiver.DispManager.UpdateDisplayAll();
		}

		public void SetMode(E_MODE_TYPE mode) {
			// Saved first because RefreshModeCrt reads the mode back from DataLoader.
			DataLoader.SaveMode(mode);
			RefreshAndSetToModeCrt();
		}
		/// <summary>
		/// Only repoints the current mode. Unlike RefreshAndSetToModeCrt, it does not call
		/// SetToMode.
		/// </summary>
		public void RefreshModeCrt() {
			m_modeCrt = m_arrMode[(int)DataLoader.Mode];
		}
		public void RefreshAndSetToModeCrt() {
			RefreshModeCrt();
			m_modeCrt.SetToMode();
		}
	}
}
