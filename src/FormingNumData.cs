/*
 * Holds the working state while one number is formed from input keys: the key map, a
 * StringBuilder, the keys taken so far, the number position and a Result. The infix list belongs
 * to the caller and receives each added key; Reset starts a new number and leaves SolveResult as a
 * math error until AddToInfix marks it successful.
 */
using System.Collections.Generic;
using System.Text;

namespace Calculator
{
    internal class FormingNumData
    {
        private KeySharedMap m_map;
        private List<InputKeyTraceable> m_lstInfix;
        private StringBuilder m_builder;
        private List<InputKeyTraceable> m_lstInput;
        private int m_numberPos;

        public KeySharedMap Map => m_map;
        public StringBuilder Builder => m_builder;
        public IReadOnlyList<InputKeyTraceable> LstInput => m_lstInput;
        public Result SolveResult => m_solveResult;

        private Result m_solveResult = new Result();

        public FormingNumData(KeySharedMap map, List<InputKeyTraceable> lstInfix)
        {
            m_map = map;
            m_lstInfix = lstInfix;
            m_builder = new StringBuilder();
            m_lstInput = new List<InputKeyTraceable>();
        }

        public void SetNumberPos(int value)
        {
            m_numberPos = value;
        }

        public void Reset(int numberPos)
        {
            m_numberPos = numberPos;
            // The math error is set at position 0, not at the new number position.
            m_solveResult.SetErrorByNum(NumDecimal.MathError, 0);
            m_builder.Clear();
            m_lstInput.Clear();
        }

        public void AppendInputDigit(InputKeyTraceable item)
        {
            m_lstInput.Add(item);
        }

        public void SetSyntaxError(int errorPos)
        {
            m_solveResult.SetSyntaxError(errorPos);
        }

        public void SetMathError()
        {
            // Uses the position from the latest Reset or SetNumberPos.
            m_solveResult.SetErrorByNum(NumDecimal.MathError, m_numberPos);
        }

        public void AddToInfix(InputKey inputKey)
        {
            // The key is tagged with the current number position before it joins the shared infix
            // list.
            m_lstInfix.Add(InputKeyTraceable.Create(inputKey, m_numberPos));
            m_solveResult.SetSuccess();
        }
    }
}
