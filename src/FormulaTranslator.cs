/*
 * Maps a list of input keys onto a twelve-block display window, where funcTranslate expands each
 * key into one or more blocks. It first counts blocks to locate the cursor; if the cursor key ends
 * within twelve blocks the window shows the formula from its start, otherwise it is right-aligned
 * so the cursor key ends at the last block, or one block earlier when the cursor is past the last
 * key. Each call resets the count and flags before the properties are read.
 */
using C = System.Convert;
using INT = System.Int32;
using System;
using System.Collections.Generic;

namespace Calculator
{
    internal class FormulaTranslator
    {
        private E_BLOCK_ITEM[] m_arrBlock = new E_BLOCK_ITEM[12];

        private INT m_blockCount;
        private bool m_isMoreLeft;
        private bool m_isMoreRight;
        private int m_idxDispCursorPos;

        public E_BLOCK_ITEM[] ArrBlock => m_arrBlock;
        public int BlockCount => m_blockCount;
        public bool IsMoreLeft => m_isMoreLeft;
        public bool IsMoreRight => m_isMoreRight;
        public int IdxDispCursorPos => m_idxDispCursorPos;

        public void Translate(IReadOnlyList<InputKey> lstInputKey, int idxCursorPos, Func<InputKey, E_BLOCK_ITEM[]> funcTranslate)
        {
            m_blockCount = 0;
            m_isMoreLeft = false;
            m_isMoreRight = false;

            E_BLOCK_ITEM[] e;

            int i1, i2, j1;

            // Past the end, the cursor sits after the last key on an empty block of its own.
            bool isBeyondLastIdx = idxCursorPos >= lstInputKey.Count;

            bool isNoMoreLeft; // 'm_isMoreLeft' is reverse condition

            var currentBlockCount = 0;
            var cursorPos = 0;
            var c = 0;

            // For the cursor key, cursorPos gets the blocks before it and c the blocks through its
            // end.
            for (i2 = 0; i2 < lstInputKey.Count; i2++)
            {
                if (i2 == idxCursorPos)
                {
                    cursorPos = currentBlockCount;
                }

                currentBlockCount += funcTranslate(lstInputKey[i2]).Length;

                if (i2 == idxCursorPos)
                {
                    c = currentBlockCount;
                }
            }

            if (isBeyondLastIdx)
            {
                // At this moment, cursor block count / position ('c') is after equation has been inserted.
                // Push cursor position manually.
                cursorPos = currentBlockCount;
                // The +1 gives the empty cursor block room, so exactly twelve blocks with the
                // cursor at the end already right-align.
                c = currentBlockCount + 1;
            }

            isNoMoreLeft = c <= 12;

            m_isMoreLeft = !isNoMoreLeft;
            // Set whenever the formula has at least twelve blocks and the cursor is on a key.
            m_isMoreRight = currentBlockCount >= 12 && !isBeyondLastIdx;

            if (isNoMoreLeft)
            {
                m_idxDispCursorPos = cursorPos;
            }
            else
            {
                // The cursor key's first block lands at 12 minus its block count, e.g. slot 10 for
                // a two-block key; past the end the cursor takes slot 11.
                int nBlock = idxCursorPos < lstInputKey.Count ? funcTranslate(lstInputKey[idxCursorPos]).Length : 1;
                m_idxDispCursorPos = 12 - nBlock;
            }

            if (isNoMoreLeft)
            {
                j1 = 0;
                for (i1 = 0; i1 < lstInputKey.Count; i1++)
                {
                    e = funcTranslate(lstInputKey[i1]);
                    for (i2 = 0; i2 < e.Length; i2++)
                    {
                        m_arrBlock[j1] = e[i2];
                        j1++;
                        m_blockCount = j1;
                        // Stops at twelve blocks; later keys are not shown.
                        if (j1 >= 12)
                        {
                            return;
                        }
                    }
                }
            }
            else
            {
                INT i0;

                if (isBeyondLastIdx)
                {
                    // Slot 11 is left for the cursor, so the last key ends at slot 10.
                    m_blockCount = 11;
                    i0 = lstInputKey.Count - 1;
                }
                else
                {
                    m_blockCount = 12;
                    i0 = idxCursorPos;
                }

                j1 = m_blockCount - 1;
                // Fills from the right, walking keys and their blocks backwards until slot 0 is
                // written; fifteen one-block keys with the cursor on key 14 show keys 3 to 14.
                for (i1 = i0; i1 >= 0; i1--)
                {
                    e = funcTranslate(lstInputKey[i1]);
                    for (i2 = e.Length - 1; i2 >= 0; i2--)
                    {
                        m_arrBlock[j1] = e[i2];
                        j1--;
                        if (j1 < 0)
                        {
                            return;
                        }
                    }
                }
            }
        }
    }
}
