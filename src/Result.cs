/*
 * Records the outcome of a calculation: success, or an error with the position where it occurred
 * and either a misc error code or the number that caused it. Setters overwrite the state in place,
 * so one instance can be reused across solves.
 */
using System;
using System.Numerics;

namespace Calculator 
{
    // Result of calcuation
    // Check E_SOLVE_RESULT_TYPE for each value it can have !
    internal class Result
    {
        /// <summary>
        /// ErrorPos and ErrorMisc are meaningful only for the error types that set them. NumError
        /// is non-null only after SetErrorByNum.
        /// </summary>
        private E_SOLVE_RESULT_TYPE m_type;
        private int m_errorPos;
        private E_ERROR_MISC m_errorMisc;
        private INumericData m_numError;

        // Error position, in case Type is ERROR_MISC or ERROR_BY_NUM
        public E_SOLVE_RESULT_TYPE Type { get { return m_type; } }
        public int ErrorPos { get { return m_errorPos; } }
        public E_ERROR_MISC ErrorMisc { get { return m_errorMisc; } }
        public INumericData NumError { get { return m_numError; } }
        
        public bool IsSuccess { get { return m_type == E_SOLVE_RESULT_TYPE.SUCCESS; } }
        public bool IsSyntaxError { get { return m_type == E_SOLVE_RESULT_TYPE.ERROR_MISC && m_errorMisc == E_ERROR_MISC.SYNTAX_ERROR; } }

        /// <summary>
        /// ErrorMisc starts as SYNTAX_ERROR, but IsSyntaxError stays false because the type is
        /// SUCCESS.
        /// </summary>
        public Result()
        {
            m_type = E_SOLVE_RESULT_TYPE.SUCCESS;
            m_errorPos = 0;
            m_numError = null;
            m_errorMisc = E_ERROR_MISC.SYNTAX_ERROR;
        }
        /// <summary>
        /// Copies the NumError reference, so both Results point at the same numeric object.
        /// </summary>
        public void Copy(Result src)
        {
            m_type = src.m_type;
            m_errorPos = src.m_errorPos;
            m_numError = src.m_numError;
            m_errorMisc = src.m_errorMisc;
        }
        /// <summary>
        /// Leaves ErrorPos and ErrorMisc as they were, so read them only when Type is an error.
        /// </summary>
        public void SetSuccess()
        {
            m_type = E_SOLVE_RESULT_TYPE.SUCCESS;
            m_numError = null;
        }
        /// <summary>
        /// ErrorMisc is not reset here and keeps whatever value was set before.
        /// </summary>
        public void SetErrorByNum(INumericData value, int pos)
        {
            m_type = E_SOLVE_RESULT_TYPE.ERROR_BY_NUM;
            m_numError = value;
            m_errorPos = pos;
        }
        /// <summary>
        /// Clears NumError, so ERROR_MISC results never carry a number.
        /// </summary>
        public void SetErrorMisc(E_ERROR_MISC value, int pos)
        {
            m_type = E_SOLVE_RESULT_TYPE.ERROR_MISC;
            m_numError = null;
            m_errorMisc = value;
            m_errorPos = pos;
        }
        public void SetSyntaxError(int pos)
        {
            m_type = E_SOLVE_RESULT_TYPE.ERROR_MISC;
            m_numError = null;
            m_errorMisc = E_ERROR_MISC.SYNTAX_ERROR;
            m_errorPos = pos;
        }
    }
}
