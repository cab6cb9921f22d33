/*
 * Tracks which kind of input prompt is active (a single value, a list of values, a 1D array or a
 * 2D array) and routes display, value and arrow queries to the matching holder. PromptManager owns
 * one holder of each kind, and each holder keeps a back-reference to it. A holder becomes the
 * active one by writing the manager's Stat in FocusThisPrompt, and it pushes its current value out
 * through the callback given to the manager's constructor. Navigating moves an index inside the
 * active holder and re-applies the value at the new position. Array holders also rebuild a display
 * list from the caption, the array size and the current position, capped at twelve items.
 */
using System;
using System.Collections.Generic;


namespace Calculator.Mode.Calc {
	internal class PromptManager {
		E_PROMPT_STAT m_stat;
		public E_PROMPT_STAT Stat { get => m_stat; set => m_stat = value; }
		readonly PromptSingle m_dataSingle;
		public PromptSingle DataSingle { get => m_dataSingle;}
		readonly PromptCollection m_dataLst;
		public PromptCollection DataLst { get => m_dataLst; }
		readonly PromptArr1D m_dataArr1D;
		public PromptArr1D DataArr1D { get => m_dataArr1D; }
		readonly PromptArr2D m_dataArr2D;
		public PromptArr2D DataArr2D { get => m_dataArr2D; }
		/// <summary>
		/// Every holder's ApplyPromptValueToResult ends here; the manager only forwards the value
		/// to the callback.
		/// </summary>
		readonly Action<INumericData> m_actApplyPrompt;
		public void ApplyPrompt(INumericData value) { m_actApplyPrompt(value); }
		/// <summary>
		/// Stat starts as NONE, so PromptDisplay yields NOT_AVAILABLE_DISP and PromptValue yields
		/// zero until some holder focuses itself.
		/// </summary>
		public PromptManager(Action<INumericData> actApplyPrompt) {
			m_actApplyPrompt = actApplyPrompt;
			m_stat = E_PROMPT_STAT.NONE;
			m_dataSingle = new PromptSingle(this);
			m_dataLst = new PromptCollection(this);
			m_dataArr1D = new PromptArr1D(this);
			m_dataArr2D = new PromptArr2D(this);
		}
		/// <summary>
		/// The single-value and 1D holders never show vertical arrows, while the list holder uses
		/// up/down for its previous/next item.
		/// </summary>
		public bool IsDisplayUpArrow() { switch (m_stat) { case E_PROMPT_STAT.NONE: case E_PROMPT_STAT.SINGLE: case E_PROMPT_STAT.ARR_1D: return false; case E_PROMPT_STAT.LIST: return m_dataLst.IsPrevPromptExist(); case E_PROMPT_STAT.ARR_2D: return m_dataArr2D.IsDisplayUpArrow(); } return false; }
		public bool IsDisplayDownArrow() { switch (m_stat) { case E_PROMPT_STAT.NONE: case E_PROMPT_STAT.SINGLE: case E_PROMPT_STAT.ARR_1D: return false; case E_PROMPT_STAT.LIST: return m_dataLst.IsNextPromptExist(); case E_PROMPT_STAT.ARR_2D: return m_dataArr2D.IsDisplayDownArrow(); } return false; }
		/// <summary>
		/// Only the array holders have a horizontal position, so only they can report left/right
		/// arrows, and only when not at an edge.
		/// </summary>
		public bool IsDisplayLeftArrow() { switch (m_stat) { case E_PROMPT_STAT.NONE: case E_PROMPT_STAT.SINGLE: case E_PROMPT_STAT.LIST: return false; case E_PROMPT_STAT.ARR_1D: return m_dataArr1D.IsDisplayLeftArrow(); case E_PROMPT_STAT.ARR_2D: return m_dataArr2D.IsDisplayLeftArrow(); } return false; }
		public bool IsDisplayRightArrow() { switch (m_stat) { case E_PROMPT_STAT.NONE: case E_PROMPT_STAT.SINGLE: case E_PROMPT_STAT.LIST: return false; case E_PROMPT_STAT.ARR_1D: return m_dataArr1D.IsDisplayRightArrow(); case E_PROMPT_STAT.ARR_2D: return m_dataArr2D.IsDisplayRightArrow(); } return false; }
		/// <summary>
		/// Acts as a guard for the two getters below: an empty list or a null or empty array would
		/// make their index lookups throw.
		/// </summary>
		public bool IsSafeToDispPrompt() { switch (m_stat) { case E_PROMPT_STAT.NONE: return false; case E_PROMPT_STAT.SINGLE: return true; case E_PROMPT_STAT.LIST: return m_dataLst.IsPromptExist(); case E_PROMPT_STAT.ARR_1D: return m_dataArr1D.IsPromptExist(); case E_PROMPT_STAT.ARR_2D: return m_dataArr2D.IsPromptExist(); } return false; }
		public IList<E_BLOCK_ITEM> PromptDisplay { get {
				IList<E_BLOCK_ITEM> ret = IKeyShared.NOT_AVAILABLE_DISP;
				if (IsSafeToDispPrompt()) switch (m_stat) {
					case E_PROMPT_STAT.SINGLE: ret = m_dataSingle.PromptDisplay; break;
					case E_PROMPT_STAT.LIST: ret = m_dataLst.PromptDisplay; break;
					case E_PROMPT_STAT.ARR_1D: ret = m_dataArr1D.PromptDisplay; break;
					case E_PROMPT_STAT.ARR_2D: ret = m_dataArr2D.PromptDisplay; break;
				}
				return ret;
			} }
		public INumericData PromptValue { get {
				INumericData ret = null;
				if (IsSafeToDispPrompt()) switch (m_stat) {
					case E_PROMPT_STAT.SINGLE: ret = m_dataSingle.PromptValue; break;
					case E_PROMPT_STAT.LIST: ret = m_dataLst.PromptValue; break;
					case E_PROMPT_STAT.ARR_1D: ret = m_dataArr1D.PromptValue; break;
					case E_PROMPT_STAT.ARR_2D: ret = m_dataArr2D.PromptValue; break;
				}
				// A null from a holder is also replaced with zero, so callers never receive null.
				if (ret != null) return ret;
				return NumDecimal.Zero;
			} }
	}

	internal class PromptSingle : IPrompt {
		readonly PromptManager m_master;
		PromptData m_prompt;
		public IList<E_BLOCK_ITEM> PromptDisplay { get => m_prompt.Display; }
		public INumericData PromptValue { get => m_prompt.Value; }
		/// <summary>
		/// Starts with the not-available display and a zero value, so reading it before any
		/// SetPromptAndApplyToResult is harmless.
		/// </summary>
		public PromptSingle(PromptManager master) { m_prompt = PromptData.I(IKeyShared.NOT_AVAILABLE_DISP, NumDecimal.Zero); m_master = master; }
		/// <summary>
		/// Focusing first means the manager already reports SINGLE when the callback runs with the
		/// new value.
		/// </summary>
		public void SetPromptAndApplyToResult(E_BLOCK_ITEM[] display, INumericData value) { FocusThisPrompt(); m_prompt = PromptData.I(display, value); ApplyPromptValueToResult(); }
		public void ApplyPromptValueToResult() { m_master.ApplyPrompt(m_prompt.Value); }
		/// <summary>
		/// Keeps the display and swaps only the value; nothing is applied until
		/// ApplyPromptValueToResult is called.
		/// </summary>
		public void EditPromptValue(INumericData value) { m_prompt = m_prompt.NewItemWithValue(value); }
		public void FocusThisPrompt() { m_master.Stat = E_PROMPT_STAT.SINGLE; }
	}
	internal class PromptCollection : PromptMulti, IPrompt {
		readonly PromptManager m_master;
		readonly List<PromptData> m_lstPrompt;
		public bool IsPromptExist() => m_lstPrompt.Count > 0;
		public bool IsAvailable() => ( m_master.Stat == E_PROMPT_STAT.LIST ) && IsPromptExist();
		/// <summary>
		/// With three items, valid indices are 0 to 2: next exists at 0 and 1, and final is true
		/// only at 2. With no items, Count - 1 is -1, so both are false.
		/// </summary>
		public bool IsNextPromptExist() => m_idxPrompt < ( m_lstPrompt.Count - 1 ); public bool IsFinalPrompt() => m_idxPrompt == ( m_lstPrompt.Count - 1 );
		public bool IsPrevPromptExist() => 0 < m_idxPrompt;
		/// <summary>
		/// Only FocusThisPrompt and TOTAL navigation reset this; AddPrompt leaves it where it is.
		/// </summary>
		int m_idxPrompt;
		public int IdxPrompt { get => m_idxPrompt; }
		public IList<E_BLOCK_ITEM> PromptDisplay { get => m_lstPrompt[m_idxPrompt].Display; }
		public INumericData PromptValue { get => m_lstPrompt[m_idxPrompt].Value; }
		public INumericData GetPromptValue(int i) => m_lstPrompt[i].Value;
		public int Count { get => m_lstPrompt.Count; }
		public PromptCollection(PromptManager master) { m_lstPrompt = new List<PromptData>(); m_master = master; }
		public void AddPrompt(E_BLOCK_ITEM[] display, INumericData initialValue) { m_lstPrompt.Add(PromptData.I(display, initialValue)); }
		public void ApplyPromptValueToResult() { m_master.ApplyPrompt(m_lstPrompt[m_idxPrompt].Value); }
		public void EditPromptValue(INumericData value) { m_lstPrompt[m_idxPrompt] = m_lstPrompt[m_idxPrompt].NewItemWithValue(value); }
		/// <summary>
		/// The list does not wrap: up/left step back and down/right step forward. TOTAL returns to
		/// the first item and applies it even if the index was already 0.
		/// </summary>
		public void NavigatePrompt(E_DIR dir) { switch (dir) { case E_DIR.UP: case E_DIR.LEFT: NavigatePrompt(false); break; case E_DIR.DOWN: case E_DIR.RIGHT: NavigatePrompt(true); break; case E_DIR.TOTAL: ResetPromptIdx(); ApplyPromptValueToResult(); break;} }
		public bool NavigatePromptForward() {
			if (IsNextPromptExist()) { NavigatePrompt(true); return true; } else { return false; }
		}
		/// <summary>
		/// At an edge the index stays put and the callback is not called; for example, UP at index
		/// 0 changes nothing.
		/// </summary>
		public void NavigatePrompt(bool isNext) { bool isSucceed; if (isNext) { isSucceed = IsNextPromptExist(); if (isSucceed) m_idxPrompt++; } else { isSucceed = IsPrevPromptExist(); if (isSucceed) m_idxPrompt--; } if (isSucceed) ApplyPromptValueToResult(); }
		void ResetPromptIdx() { m_idxPrompt = 0; }
		public void FocusThisPrompt() { m_master.Stat = E_PROMPT_STAT.LIST; ResetPromptIdx(); }
		/// <summary>
		/// Focusing resets the index to 0 before clearing, so the list is empty and ready for
		/// AddPrompt calls; nothing is applied here.
		/// </summary>
		public void SetupPrompt() { FocusThisPrompt(); m_lstPrompt.Clear(); }
	}
	/// <summary>
	///    PromptCollection and PromptArr must not share the same instance for m_lstDisp !!
	///       Assuming the following code, dispType might be PromptCollection.
	///    dispType = m_master.PromptDisplay; --> NOT GOOD
	/// </summary>
	internal abstract class PromptArr : PromptMulti, IPrompt {
		protected readonly PromptManager m_master;
		protected E_BLOCK_ITEM[] m_arrDisp;
		protected abstract E_PROMPT_STAT PromptStat { get; }
		/// <summary>
		/// False before the first SetPrompt, when the array is null, and for an array with a zero
		/// dimension, such as 0x3, whose Length is 0.
		/// </summary>
		public bool IsPromptExist() => ArrValue != null && ArrValue.Length > 0;
		public bool IsAvailable() => ( m_master.Stat == PromptStat ) && IsPromptExist();
		public IList<E_BLOCK_ITEM> PromptDisplay { get => m_lstDisp; }
		public abstract INumericData PromptValue { get; }
		protected abstract Array ArrValue { get; }
		/// <summary>
		/// Returned by reference from PromptDisplay and refilled in place by ApplyDisp, so any
		/// caller that kept the list sees it change.
		/// </summary>
		protected List<E_BLOCK_ITEM> m_lstDisp = new List<E_BLOCK_ITEM>();
		/// <summary>
		/// The length part is rebuilt only when the array is set, while the index part is rebuilt
		/// on every apply.
		/// </summary>
		protected List<E_BLOCK_ITEM> m_lstDispLength = new List<E_BLOCK_ITEM>();
		protected List<E_BLOCK_ITEM> m_lstDispIdx = new List<E_BLOCK_ITEM>();
		protected abstract void FormDispIdx();
		protected abstract void ResetPromptIdx();
		public abstract void NavigatePrompt(E_DIR dir);
		public abstract bool NavigatePromptForward();
		public abstract void EditPromptValue(INumericData value);
		public PromptArr(PromptManager master) { m_master = master; }
		/// <summary>
		/// Joins caption, size and position, then keeps only the last twelve items by dropping from
		/// the front. For example, an 8-item caption, a 4-item "[10]" and a 1-item index make 13,
		/// so the first caption item is removed.
		/// </summary>
		void ApplyDisp() {
			FormDispIdx();
			m_lstDisp.Clear();
			m_lstDisp.AddRange(m_arrDisp);
			m_lstDisp.AddRange(m_lstDispLength);
			m_lstDisp.AddRange(m_lstDispIdx);
			if (12 < m_lstDisp.Count) m_lstDisp.RemoveRange(0, m_lstDisp.Count - 12);
		}
		/// <summary>
		/// The display is refreshed before the callback runs, so both reflect the same position.
		/// </summary>
		public void ApplyPromptValueToResult() {
			ApplyDisp();
			m_master.ApplyPrompt(PromptValue);
		}
		public void FocusThisPrompt() { m_master.Stat = PromptStat; ResetPromptIdx(); }
	}
	internal class PromptArr1D : PromptArr {
		INumericData[] m_arrValue;
		int m_idx;
		protected override E_PROMPT_STAT PromptStat { get => E_PROMPT_STAT.ARR_1D; }
		protected override Array ArrValue { get => m_arrValue; }
		public override INumericData PromptValue { get => m_arrValue[m_idx]; }
		// To display array itself, raw array should be accessible.
		public INumericData[] ArrValueRaw { get => m_arrValue; }
		public int Idx { get => m_idx; }
		public PromptArr1D(PromptManager master) : base(master) {}

		void FormDispLength() {
			m_lstDispLength.Clear();
			m_lstDispLength.Add(E_BLOCK_ITEM.SQUARE_BRACKET_A);
			NumToDigitTranslator.SimpleAppendNum(m_arrValue.Length, m_lstDispLength);
			m_lstDispLength.Add(E_BLOCK_ITEM.SQUARE_BRACKET_B);
		}
		protected override void FormDispIdx() { m_lstDispIdx.Clear(); NumToDigitTranslator.SimpleAppendNum(SS.ZeroBaseToOneBase(m_idx), m_lstDispIdx); }
		protected override void ResetPromptIdx() { m_idx = 0; }
		/// <summary>
		/// SetPrompt resets the index through FocusThisPrompt. SetPromptDataOnly does not, so the
		/// current index must still fit the new array. Neither one applies the value; the display
		/// is built on the next apply.
		/// </summary>
		public void SetPrompt(E_BLOCK_ITEM[] disp, INumericData[] arrValue) { FocusThisPrompt(); SetPromptDataOnly(disp, arrValue); }
		public void SetPromptDataOnly(E_BLOCK_ITEM[] disp, INumericData[] arrValue) { m_arrValue = arrValue; m_arrDisp = disp; FormDispLength(); }
		/// <summary>
		/// Navigation wraps: with four items, RIGHT at index 3 goes to 0 and LEFT at index 0 goes
		/// to 3. Every direction, TOTAL included, ends by applying the value.
		/// </summary>
		public override void NavigatePrompt(E_DIR dir) {
			switch (dir) {
				case E_DIR.UP: case E_DIR.LEFT: if (IsDisplayLeftArrow()) m_idx--; else m_idx = m_arrValue.Length - 1; break;
				case E_DIR.DOWN: case E_DIR.RIGHT: if (IsDisplayRightArrow()) m_idx++; else m_idx = 0; break;
				case E_DIR.TOTAL: ResetPromptIdx(); break;
			}
			ApplyPromptValueToResult();
		}
		/// <summary>
		/// Unlike the list holder, which returns false at its end, this always moves, wrapping to
		/// 0, and returns true.
		/// </summary>
		public override bool NavigatePromptForward() { NavigatePrompt(E_DIR.RIGHT); return true; }
		/// <summary>
		/// Writes into the caller's array object itself, so the change shows through ArrValueRaw;
		/// nothing is applied.
		/// </summary>
		public override void EditPromptValue(INumericData value) { m_arrValue[m_idx] = value; }
		public bool IsDisplayLeftArrow() => 0 < m_idx;
		public bool IsDisplayRightArrow() => m_idx < m_arrValue.Length - 1;
	}

	internal class PromptArr2D : PromptArr {
		INumericData[,] m_arrValue;
		int m_idxRow;
		int m_idxCol;
		protected override E_PROMPT_STAT PromptStat { get => E_PROMPT_STAT.ARR_2D; }
		protected override Array ArrValue { get => m_arrValue; }
		public override INumericData PromptValue { get => m_arrValue[m_idxRow, m_idxCol]; }
		// To display array itself, raw array should be accessible.
		public INumericData[,] ArrValueRaw { get => m_arrValue; }
		public int IdxRow { get => m_idxRow; }
		public int IdxCol { get => m_idxCol; }
		public PromptArr2D(PromptManager master) : base(master) { }

		void FormDispLength() {
			m_lstDispLength.Clear();
			m_lstDispLength.Add(E_BLOCK_ITEM.SQUARE_BRACKET_A);
			// A 2x3 array shows as "[2", a multiply sign, "3]", with rows first.
			NumToDigitTranslator.SimpleAppendNum(m_arrValue.GetLength(0), m_lstDispLength);
			m_lstDispLength.Add(E_BLOCK_ITEM.MULT);
			NumToDigitTranslator.SimpleAppendNum(m_arrValue.GetLength(1), m_lstDispLength);
			m_lstDispLength.Add(E_BLOCK_ITEM.SQUARE_BRACKET_B);
		}
		protected override void FormDispIdx() {
			m_lstDispIdx.Clear();
			NumToDigitTranslator.SimpleAppendNum(SS.ZeroBaseToOneBase(m_idxRow), m_lstDispIdx);
			m_lstDispIdx.Add(E_BLOCK_ITEM.MRK_COMMA);
			NumToDigitTranslator.SimpleAppendNum(SS.ZeroBaseToOneBase(m_idxCol), m_lstDispIdx);
		}
		protected override void ResetPromptIdx() { m_idxCol = 0; m_idxRow = 0; }
		public void SetPrompt(E_BLOCK_ITEM[] disp, INumericData[,] arrValue) { FocusThisPrompt(); SetPromptDataOnly(disp, arrValue); }
		public void SetPromptDataOnly(E_BLOCK_ITEM[] disp, INumericData[,] arrValue) { m_arrValue = arrValue; m_arrDisp = disp; FormDispLength(); }
		/// <summary>
		/// Rows and columns wrap independently: RIGHT from the last column returns to column 0 of
		/// the same row without changing the row.
		/// </summary>
		public override void NavigatePrompt(E_DIR dir) {
			switch (dir) {
				case E_DIR.UP:
					if (IsDisplayUpArrow()) m_idxRow--;
					else m_idxRow = m_arrValue.GetLength(0) - 1;
					break;
				case E_DIR.DOWN:
					if (IsDisplayDownArrow()) m_idxRow++;
					else m_idxRow = 0;
					break;
				case E_DIR.LEFT:
					if (IsDisplayLeftArrow()) m_idxCol--;
					else m_idxCol = m_arrValue.GetLength(1) - 1;
					break;
				case E_DIR.RIGHT:
					if (IsDisplayRightArrow()) m_idxCol++;
					else m_idxCol = 0;
					break;
				case E_DIR.TOTAL:
					ResetPromptIdx();
					break;
			}
			ApplyPromptValueToResult();
		}
		/// <summary>
		/// Steps in row-major order: in a 2x3 array, (0,2) moves to (1,0), and (1,2) wraps to
		/// (0,0).
		/// </summary>
		public override bool NavigatePromptForward() {
			if (IsDisplayRightArrow()) m_idxCol++;
			else {
				m_idxCol = 0;
				if (IsDisplayDownArrow()) m_idxRow++;
				else m_idxRow = 0;
			}
			ApplyPromptValueToResult();
			return true;
		}
		public override void EditPromptValue(INumericData value) { m_arrValue[m_idxRow, m_idxCol] = value; }

		public bool IsDisplayUpArrow() => 0 < m_idxRow;
		/// <summary>
		/// GetLength(0) counts rows and GetLength(1) counts columns, matching m_idxRow and
		/// m_idxCol.
		/// </summary>
		public bool IsDisplayDownArrow() => m_idxRow < (m_arrValue.GetLength(0) - 1);
		public bool IsDisplayLeftArrow() => 0 < m_idxCol;
		public bool IsDisplayRightArrow() => m_idxCol < (m_arrValue.GetLength(1) - 1);
	}
}
