/*
 * Runs a paged menu. MenuPageData holds the pages, indexed by int, and each page has optional
 * next, previous and parent indices, a screen and an action. Show opens page 0. Click moves
 * between pages with the arrow keys, and the number keys, plus some function keys on pages that
 * have a parent, go to the page's Action. That action can call PushInputKeySimple to hand a key to
 * the current mode and return to it. ApplyPage draws the page and an arrow for each link it has,
 * then runs the optional extra hook.
 */
using System;

namespace Calculator {
	/// <summary>
	/// A null index means the page has no link in that direction. A non-null ParentPage marks a sub
	/// page, and Click uses different key rules for it.
	/// </summary>
	internal struct PageMenuItem {
		private int?		m_nextPage;
		private int?		m_prevPage;
		private int?		m_parentPage;

		private Action<MenuPage, E_BTN_HARD>	m_action;
		private DispMenuData	m_disp;

		public static PageMenuItem Init(int? next, int? prev, int? parent, Action<MenuPage, E_BTN_HARD> action, DispMenuData disp) {
			PageMenuItem ret = new PageMenuItem();

			ret.m_nextPage		= next;
			ret.m_prevPage		= prev;
			ret.m_parentPage	= parent;
			ret.m_action		= action;
			ret.m_disp			= disp;

			return ret;
		}

		public Action<MenuPage, E_BTN_HARD>	Action		{ get {return m_action;  }}
		public DispMenuData			Disp		{ get {return m_disp;    }}
		public int?					ParentPage	{ get {return m_parentPage;}}
		public int?					NextPage	{ get {return m_nextPage;  }}
		public int?					PrevPage	{ get {return m_prevPage;  }}
	}

	internal class MenuPageData {
		private PageMenuItem[]	m_arrPage;
		private E_BTN_HARD		m_btnOpenNext;

		/// <summary>
		/// Optional. When set, it runs at the end of every ApplyPage, after the arrows are shown,
		/// so it can draw over the page.
		/// </summary>
		private Action<MenuPage>	m_actApplyPageExtra;

		public PageMenuItem[]		ArrPage			{ get{ return m_arrPage;          }}
		public E_BTN_HARD			BtnOpenNext		{ get{ return m_btnOpenNext;      }}
		public Action<MenuPage>		ActApplyPageExtra	{ get{ return m_actApplyPageExtra;}}
		
		public MenuPageData(PageMenuItem[] arrPage, E_BTN_HARD btnOpenNext, Action <MenuPage> actApplyPageExtra = null){
			m_arrPage		= arrPage;
			m_btnOpenNext	= btnOpenNext;

			m_actApplyPageExtra	= actApplyPageExtra;
		}
	}

	internal class MenuPage : IInpRecMenu {
		private ModeManager		m_modeManager;
		private ITallenixUI			m_tallenixUI;
		private Common_Disp		m_commonDisp;

		/// <summary>
		/// Struct copy of the page now shown. It is all defaults until Show has run.
		/// </summary>
		private PageMenuItem	m_crtPage;

		//Setting
		private MenuPageData			m_menu		= null;
		//^^^^SETTING^^^^^^^^^^
	
		#region IInputReceiver functions
		public IDispManager DispManager{ get{ return SingletonObj.EmptyDispManager; }}
		#endregion//IInputReceiver functions

		public ModeManager ModeManager{ get{ return m_modeManager; }}
		public Common_Disp CommonDisp { get{ return m_commonDisp; }}

		public MenuPage(ModeManager item) {
			m_modeManager	= item;
			m_tallenixUI			= TallenixMaster.TallenixUI;
			m_commonDisp	= TallenixMaster.CommonDisp;
		}

		public void SetMenu(MenuPageData menu) {
			m_menu = menu;
		}

		#region IInpRecMenu functions
		public void Show() {
			ApplyPage((object)0);
		}
		public void Click(E_BTN_HARD btn) {
			if (m_crtPage.ParentPage != null) {
				switch(btn) {
				case E_BTN_HARD.IMG_G1_ON:
					Exit();
					break;
				// On a sub page both AC and up go back to the parent. Only ON leaves the menu.
				case E_BTN_HARD.BTN_G0A_AC:
				case E_BTN_HARD.DPAD_BTN_UP:
					ApplyPage((object)m_crtPage.ParentPage.Value);
					break;
				case E_BTN_HARD.DPAD_BTN_LEFT:
					if (m_crtPage.PrevPage != null) {
						ApplyPage((object)m_crtPage.PrevPage.Value);
					}
					break;

				case E_BTN_HARD.BTN_G1_MINUS:
				case E_BTN_HARD.BTN_G1_DEGREE:
				case E_BTN_HARD.BTN_G1_HYP:
				case E_BTN_HARD.BTN_G1_SIN:
				case E_BTN_HARD.BTN_G1_COS:
				case E_BTN_HARD.BTN_G1_TAN:
				case E_BTN_HARD.BTN_G1_PARENTHESIS_B:
				case E_BTN_HARD.BTN_G1_COMMA:
				case E_BTN_HARD.BTN_G1_M_PLUS:
				case E_BTN_HARD.BTN_G0_NUM7:
				case E_BTN_HARD.BTN_G0_NUM8:
				case E_BTN_HARD.BTN_G0_NUM9:
				case E_BTN_HARD.BTN_G0_NUM4:
				case E_BTN_HARD.BTN_G0_NUM5:
				case E_BTN_HARD.BTN_G0_NUM6:
				case E_BTN_HARD.BTN_G0_NUM1:
				case E_BTN_HARD.BTN_G0_NUM2:
				case E_BTN_HARD.BTN_G0_NUM3:
				case E_BTN_HARD.BTN_G0_NUM0:
					// The action gets this menu and the raw key and decides what to do with them.
					m_crtPage.Action(this, btn);
					break;
				// BtnOpenNext is only checked here, so a key that already has its own case above
				// keeps that meaning. For example, if BtnOpenNext were DPAD_BTN_LEFT, it would
				// still go to the previous page.
				default:
					if (btn == E_BTN_HARD.DPAD_BTN_RIGHT
						|| btn == m_menu.BtnOpenNext) {
						if (m_crtPage.NextPage != null) {
							ApplyPage((object)m_crtPage.NextPage.Value);
						}
					}
					break;
				}
			}
			else {
				// A top-level page takes no function keys, and AC leaves the menu because there is
				// no parent to go back to.
				switch(btn) {
				case E_BTN_HARD.IMG_G1_ON:
				case E_BTN_HARD.BTN_G0A_AC:
					Exit();
					break;
				case E_BTN_HARD.DPAD_BTN_LEFT:
					if (m_crtPage.PrevPage != null) {
						ApplyPage((object)m_crtPage.PrevPage.Value);
					}
					break;
				case E_BTN_HARD.BTN_G0_NUM7:
				case E_BTN_HARD.BTN_G0_NUM8:
				case E_BTN_HARD.BTN_G0_NUM9:
				case E_BTN_HARD.BTN_G0_NUM4:
				case E_BTN_HARD.BTN_G0_NUM5:
				case E_BTN_HARD.BTN_G0_NUM6:
				case E_BTN_HARD.BTN_G0_NUM1:
				case E_BTN_HARD.BTN_G0_NUM2:
				case E_BTN_HARD.BTN_G0_NUM3:
				case E_BTN_HARD.BTN_G0_NUM0:
					m_crtPage.Action(this, btn);
					break;
				default:
					if (btn == E_BTN_HARD.DPAD_BTN_RIGHT
						|| btn == m_menu.BtnOpenNext) {
						if (m_crtPage.NextPage != null) {
							ApplyPage((object)m_crtPage.NextPage.Value);
						} else if (btn == m_menu.BtnOpenNext) {
							Exit();
						}
					}
					break;
				}
			}
		}
		#endregion//IInpRecMenu functions

		public void Exit() {
			m_modeManager.ModeCrt.SetToMode();
		}
		/// <summary>
		/// The argument is unboxed straight to int, so it must be a boxed int. A boxed long such as
		/// (object)0L throws InvalidCastException. Each caller here boxes an int.
		/// </summary>
		public void ApplyPage(object page) {
			int idxPage = (int)page;

			m_crtPage = m_menu.ArrPage[idxPage];
			m_commonDisp.StartMenu(m_crtPage.Disp);

			if (m_crtPage.ParentPage != null) {
				m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G1_ARROW_UP);
			}
			if (m_crtPage.PrevPage != null) {
				m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G1_ARROW_LEFT);
			}
			if (m_crtPage.NextPage != null) {
				m_tallenixUI.Disp_Show(E_UI_IMG.DISP_G1_ARROW_RIGHT);
			}

			m_menu.ActApplyPageExtra?.Invoke(this);
		}

		/// <summary>
		/// Wraps the key and its extra info in a general InputKey, queues it on the current mode's
		/// data manager, then leaves the menu through SetToMode.
		/// </summary>
		public static void PushInputKeySimple(MenuPage menu, object key, object extraInfo) {
			IMode crt	= menu.ModeManager.ModeCrt;
			InputKey input	= InputKey.IGeneral(key, extraInfo);

			crt.DataManager.PushInputKey(input);
			crt.SetToMode();
		}
		/// <summary>
		/// The popup stays up until the next key press, when ModeManager.Click starts to fade it.
		/// </summary>
		public static void PushInputKeySimple(MenuPage menu, object key, object extraInfo, string msg) {
			TallenixMaster.TallenixUI.TriggerPopupMsg(msg);
			PushInputKeySimple(menu, key, extraInfo);
		}
	}
}
