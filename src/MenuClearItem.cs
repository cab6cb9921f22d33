/*
 * Holds the data the menus display. DispMenuData pairs a block row with a digit row for one
 * screen. MenuClearItem holds an item's confirm and done screens, which share the same block array
 * and differ only in the digit row, plus the action to run. MenuClearData holds the selection
 * screen and the items that MenuClear indexes by the chosen digit.
 */
using System;

namespace Calculator {
	internal class DispMenuData {
		private E_BLOCK_ITEM[]	m_arrBlock;
		private E_DIGIT_ITEM[]	m_arrDigit;

		public DispMenuData(E_BLOCK_ITEM[] arrBlock, E_DIGIT_ITEM[] arrDigit) {
			m_arrBlock	= arrBlock;
			m_arrDigit	= arrDigit;
		}

		public E_BLOCK_ITEM[] ArrBlock{ get{ return m_arrBlock; }}
		public E_DIGIT_ITEM[] ArrDigit{ get{ return m_arrDigit; }}
	}

	internal struct MenuClearItem {
		private DispMenuData	m_dispConfirm;
		private DispMenuData	m_dispDone;

		private Action		m_action;

		/// <summary>
		/// Both screens keep the same arrBlock reference, so a change to that array shows on both.
		/// The confirm screen uses the empty digit row and the done screen uses the minus digit
		/// row.
		/// </summary>
		public static MenuClearItem Init(E_BLOCK_ITEM[] arrBlock, Action action) {
			MenuClearItem ret	= new MenuClearItem();

			ret.m_dispConfirm	= new DispMenuData(
				arrBlock,
				InpDataShared.EmptyArrDigit
				);
			ret.m_dispDone	= new DispMenuData(
				arrBlock,
				InpDataShared.MinusArrDigit
				);
			ret.m_action	= action;

			return ret;
		}

		public DispMenuData DispConfirm{ get{ return m_dispConfirm; }}
		public DispMenuData DispDone{ get{ return m_dispDone; }}

		public Action Action{ get{ return m_action; }}
	}

	internal class MenuClearData {
		private DispMenuData	m_dispSelect;
		private MenuClearItem[]	m_arrItem;

		public MenuClearData(DispMenuData dispSelect, MenuClearItem[] arrItem) {
			m_dispSelect	= dispSelect;
			m_arrItem		= arrItem;
		}

		public DispMenuData DispSelect{ get{ return m_dispSelect; }}
		public MenuClearItem[] ArrItem{ get{ return m_arrItem; }}
	}
}
