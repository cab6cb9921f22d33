using System.Collections;
using System.Collections.Generic;

namespace Calculator
{
	/// <summary>
	///  一定の要素数で自動的に古い要素を排除する List
	/// </summary>
	class ListAuto<T>
	{
		/// <summary>
		/// Items past the limit are dropped from the front, oldest first.
		/// </summary>
		private List<T> m_lst;
		private int m_count;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="count">Listの要素数</param>
		public ListAuto(int count)
		{
			m_count = count;
			m_lst = new List<T>(m_count);
		}

		/// <summary>自身情報</summary>
		public IList Lst
		{
			get { return m_lst; }
		}
		/// <summary>要素数（格納し終わっていない最後のポジション）</summary>
		public int Count
		{
			get { return m_lst.Count; }
		}

		private void CheckRemoveBeforeAdd()
		{
			// This runs before every add or insert, so the list never holds more than m_count
			// items. A limit of 0 throws on an empty list.
			if(m_lst.Count >= m_count)
			{
				m_lst.RemoveAt(0);
			}
		}

		/// <summary>ポジションの末尾に追加する</summary>
		public void Add(T item)
		{
			CheckRemoveBeforeAdd();
			m_lst.Add(item);
		}
		/// <summary>指定のポジションに挿入する</summary>
		public void Insert(int idx,T item)
		{
			bool full = m_lst.Count >= m_count;
			CheckRemoveBeforeAdd();
			// The oldest item is removed first, but idx refers to the list before that removal,
			// so it is shifted down by one when an item was removed.
			if(full && idx > 0)
			{
				idx--;
			}
			m_lst.Insert(idx,item);
		}

		/// <summary>すべてクリアする</summary>
		public void Clear()
		{
			m_lst.Clear();
		}
		/// <summary>指定のポジションを削除する</summary>
		public void RemoveAt(int idx)
		{
			m_lst.RemoveAt(idx);
		}

		/// <summary>指定の要素を取得（0 〜 Count-1）</summary>
		public T this[int idx]
		{
			get { return m_lst[idx]; }
			set { m_lst[idx] = value; }
		}
	}
}
