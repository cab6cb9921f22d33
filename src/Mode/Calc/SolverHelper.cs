/*
 * Static helpers for splitting an input-key list into statements and for checking parenthesis
 * balance. Both report the position of the first problem through an out parameter and return
 * false, leaving the rest of the input unchecked.
 */
namespace Calculator.Mode.Calc
{
    using InputKeyList = System.Collections.Generic.List<InputKey>;

    internal static class SolverHelper
    {
        /// <summary>
        /// Copies itemCount keys starting at idxStart into a new statement. A zero count adds
        /// nothing and returns false, which callers treat as an empty statement.
        /// </summary>
        private static bool PushToMultiStatement(InputKeyList lstInputKey, System.Collections.Generic.List<InputKey[]> lstStatement, int idxStart, int itemCount)
        {
            bool result = itemCount > 0;

            if (itemCount > 0)
            {
                var statement = new InputKey[itemCount];
                lstStatement.Add(statement);
                lstInputKey.CopyTo(idxStart, statement, 0, itemCount);
            }

            return result;
        }

        /// <summary>
        /// With no separator, the statement list stays empty and the call succeeds. Otherwise every
        /// statement between separators must be non-empty. Example: keys a , , b fail at index 2,
        /// the second separator, and keys a , fail at index 1, the trailing separator.
        /// </summary>
        public static bool CheckMultiStatement(InputKeyList lstInputKey, System.Collections.Generic.List<InputKey[]> lstStatement, InputKey separator, out int errorPos)
        {
            lstStatement.Clear();
            errorPos = 0;

            if (lstInputKey.Contains(separator))
            {
                int separatorIdx, lastStartIdx = 0;

                while ((separatorIdx = lstInputKey.IndexOf(separator, lastStartIdx)) != -1)
                {
                    if (!PushToMultiStatement(lstInputKey, lstStatement, lastStartIdx, separatorIdx - lastStartIdx))
                    {
                        errorPos = separatorIdx;
                        return false;
                    }

                    lastStartIdx = separatorIdx + 1;
                }

                if (!PushToMultiStatement(lstInputKey, lstStatement, lastStartIdx, lstInputKey.Count - lastStartIdx))
                {
                    errorPos = lastStartIdx - 1;
                    return false;
                }
            }

            return true;
        }

        //if formula is invalid, return false and set the errorPos pointer to the syntax error position
        public static bool GetMissingRightParentheseCount(System.Collections.Generic.IReadOnlyList<InputKeyTraceable> lstInfix, KeySharedMap map, out int errorPos, out int missingRightParentheseCount)
        {
            // Counts '(' up and ')' down in order. A negative count means a ')' came before its
            // '(' and fails at that key. Example: 2 ) + ( 3 fails at the ')' even though the
            // totals match.
            missingRightParentheseCount = 0;

            for (int i = 0; i < lstInfix.Count; i++)
            {
                if (map.IsInputKeyMatch(lstInfix[i].InputKey, E_KEY_SHARED_SIMPLE.PARENTHESIS_A))
                {
                    ++missingRightParentheseCount;
                }
                else if (map.IsInputKeyMatch(lstInfix[i].InputKey, E_KEY_SHARED_SIMPLE.PARENTHESIS_B))
                {
                    --missingRightParentheseCount;
                    if (missingRightParentheseCount < 0)
                    {
                        errorPos = lstInfix[i].Pos;
                        return false;
                    }
                }
            }

            // On success errorPos is 0 and the count is how many ')' are still needed.
            errorPos = 0;
            return true;
        }
    }
}
