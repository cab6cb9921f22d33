/*
 * Keeps snapshots of a shared input-key list and cursor position so edits can be undone and
 * redone. A fixed pool of snapshot objects is allocated once and moved among a free list, the undo
 * stack and the redo stack, so the total across the three stays constant and no snapshot is
 * allocated later. Redo works inside a StartRedo/EndRedo session: StartRedo pauses storing and
 * saves the current state onto the redo stack, Undo and Redo then pass snapshots between the
 * stacks, and EndRedo returns every redo snapshot to the pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calculator
{
	/// <summary>
	/// Undo & Redo の管理
	/// </summary>
	class UndoManager
	{
		/// <summary>
		/// One more than MAX_UNDO, which leaves a spare snapshot for the current state that
		/// StartRedo captures when the undo stack is full.
		/// </summary>
		private const int MAX_UNDO_BUFFER = 21;
		private const int MAX_UNDO = 20;            // 履歴の最大数

		private List<InputKey> m_lstInputKey;

		private Action<int> m_setCursorPos;
		private Func<int> m_getCursorPos;

		private UndoData[] m_arrUndoData;

		/// <summary>
		/// m_lstInputKey の履歴
		/// </summary>
		private List<UndoData> m_lstUndo;

		private List<UndoData> m_lstRedo;
		private List<UndoData> m_freeUndo;

		private bool m_isPauseStoreUndo;
		private int m_undoTotal;            // Redo 時用

		/// <summary>履歴の数</summary>
		public int UndoCount
		{
			get { return m_lstUndo.Count; }
		}

		/// <summary>Redo 処理開始時の履歴の数</summary>
		public int TotalCount
		{
			get { return m_undoTotal; }
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="lstInputKey">m_lstInputKey</param>
		/// <param name="getCursorPos">入力ポジションの取得メソッド</param>
		/// <param name="setCursorPos">入力ポジションの設定メソッド</param>
		public UndoManager(List<InputKey> lstInputKey,Func<int> getCursorPos,Action<int> setCursorPos)
		{
			// Undo and redo edit the caller's list in place, so the caller must keep using this
			// same instance.
			m_lstInputKey = lstInputKey;
			m_getCursorPos = getCursorPos;
			m_setCursorPos = setCursorPos;

			m_arrUndoData = new UndoData[MAX_UNDO_BUFFER];
			SS.InitArray1D(m_arrUndoData);

			m_freeUndo = new List<UndoData>(m_arrUndoData);
			m_lstUndo = new List<UndoData>(MAX_UNDO);
			m_lstRedo = new List<UndoData>(MAX_UNDO);
			m_isPauseStoreUndo = false;
		}
		
		/// <summary>
		/// 履歴の格納を一時停止するかどうかを設定する
		/// </summary>
		public void PauseUndo(bool isPause)
		{
			m_isPauseStoreUndo = isPause;
		}

		/// <summary>
		/// フリーの履歴情報を取得し現在の値を格納する
		/// </summary>
		/// <param name="item">フリーの履歴情報</param>
		/// <returns>取得の成功有無</returns>
		private bool PopAndStoreFreeUndo(out UndoData item)
		{
			// Takes snapshots from the front of the pool; if the pool is empty nothing is captured
			// and the caller skips storing.
			if(m_freeUndo.Count > 0)
			{
				item = m_freeUndo[0];
				m_freeUndo.RemoveAt(0);

				// すべての値を現在の値で更新する
				item.LstInputKey.Clear();
				item.LstInputKey.AddRange(m_lstInputKey);
				item.IdxCursor = m_getCursorPos();

				return true;
			}

			item = null;
			return false;
		}

		/// <summary>
		/// 指定のリストの指定位置にある履歴情報が確保しているメモリを解放してフリーに登録
		/// </summary>
		/// <param name="lst">開放元のリスト</param>
		/// <param name="idx">開放する位置</param>
		private void FreeItem(List<UndoData> lst,int idx)
		{
			if(SS.IsValidIdx(idx,lst.Count))
			{
				lst[idx].LstInputKey.Clear();
				m_freeUndo.Add(lst[idx]);
				lst.RemoveAt(idx);
			}
		}

		/// <summary>
		/// m_lstInputKey の値を更新する
		/// </summary>
		/// <param name="value">履歴情報</param>
		private void UpdateLstInputKey(UndoData value)
		{
			m_lstInputKey.Clear();
			m_lstInputKey.AddRange(value.LstInputKey);
			m_setCursorPos(value.IdxCursor);
		}


		// ----------

		/// <summary>
		/// 現在のリストの値を履歴情報に格納する
		/// </summary>
		public void StoreUndo()
		{
			if(m_lstInputKey.Count == 0) { return; }
			if(m_isPauseStoreUndo) { return; }

			// When the stack is full, the oldest snapshot at index 0 goes back to the pool before
			// a new one is taken.
			if(m_lstUndo.Count == MAX_UNDO)
			{
				FreeItem(m_lstUndo,0);
			}

			UndoData item;
			if(PopAndStoreFreeUndo(out item))
			{
				m_lstUndo.Add(item);
			}
			
		}

		/// <summary>
		/// 履歴の一番先頭にある値を m_lstInputKey に格納する（Redo処理はせず 履歴から外す）
		/// </summary>
		public bool UndoWithoutRedo()
		{
			if(m_lstUndo.Count > 0)
			{
				int idxLast = m_lstUndo.Count - 1;

				UpdateLstInputKey(m_lstUndo[idxLast]);
				FreeItem(m_lstUndo,idxLast);

				return true;
			}

			return false;
		}

		/// <summary>
		/// 履歴の一番先頭にある値を m_lstInputKey に格納してRedo可能状態にする
		/// </summary>
		public void Undo()
		{
			if(m_lstUndo.Count > 0)
			{
				int idxLast = m_lstUndo.Count - 1;

				UpdateLstInputKey(m_lstUndo[idxLast]);
				m_lstRedo.Add(m_lstUndo[idxLast]);
				m_lstUndo.RemoveAt(idxLast);
			}
		}

		/// <summary>
		/// Undo前の値を m_lstInputKey に格納してUndo可能状態にする
		/// </summary>
		public void Redo()
		{
			// Moves the top redo entry back onto the undo stack and restores the entry beneath it;
			// a single entry is only the StartRedo snapshot, so nothing happens. Example: undo
			// [A,B] with current state C; StartRedo gives redo [C]; Undo restores B, leaving redo
			// [C,B] and undo [A]; Redo then moves B back to undo and restores C.
			if(m_lstRedo.Count > 1)
			{
				int idxLast = m_lstRedo.Count - 1;

				m_lstUndo.Add(m_lstRedo[idxLast]);
				m_lstRedo.RemoveAt(idxLast);

				--idxLast;
				UpdateLstInputKey(m_lstRedo[idxLast]);
			}
		}
		// ----------

		/// <summary>
		/// Redo処理開始
		/// </summary>
		public void StartRedo()
		{
			m_isPauseStoreUndo = true;
			m_undoTotal = m_lstUndo.Count;

			UndoData item;
			if(m_lstInputKey.Count > 0)
			{
				if(PopAndStoreFreeUndo(out item))
				{
					m_lstRedo.Add(item);
				}
			}
		}

		/// <summary>
		/// 全てのRedo処理を終了し、Redo記録に使った領域を解放する
		/// </summary>
		public void EndRedo()
		{
			for(int i = 0;i < m_lstRedo.Count;i++)
			{
				m_lstRedo[i].LstInputKey.Clear();
			}
			m_freeUndo.AddRange(m_lstRedo);
			m_lstRedo.Clear();

			m_isPauseStoreUndo = false;
		}


		// ----------

		/// <summary>
		/// リストの履歴情報
		/// </summary>
		private class UndoData
		{
			private List<InputKey> m_lstInputKey;
			private int m_idxCursor;

			public List<InputKey> LstInputKey
			{
				get { return m_lstInputKey; }
			}

			public int IdxCursor
			{
				get { return m_idxCursor; }
				set { m_idxCursor = value; }
			}

			public UndoData()
			{
				m_lstInputKey = new List<InputKey>();
			}


		}
	}
}
