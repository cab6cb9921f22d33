namespace Calculator.Mode.Calc.Eqn
{
internal partial class UnknownsSolver
{
    /// <summary>
    /// Gauss-Jordan elimination with partial pivoting on the augmented matrix. Afterwards the
    /// coefficient block is diagonal where every pivot was found, so ApplyArrRoot can divide.
    /// Returns FLAG_OK when every pivot is non-zero, else what CheckConsistency finds.
    /// </summary>
    private byte PerformOperation()
    {
        int _iLen = m_matrix.GetLength(0);
        int _jLen = m_matrix.GetLength(1);
        int _row = 0;

        for(int k = 0; k < _iLen && _row < _iLen; k++)
        {
            // The largest magnitude in this column, from the current row down, becomes the pivot.
            int _pivot = _row;
            for(int i = _row + 1; i < _iLen; i++)
            {
                if(System.Math.Abs(m_matrix[i, k].DecimalData) > System.Math.Abs(m_matrix[_pivot, k].DecimalData))
                {
                    _pivot = i;
                }
            }

            if(SS.IsEqual(m_matrix[_pivot, k].DecimalData, 0))
            {
                continue;
            }

            if(_pivot != _row)
            {
                for(int j = 0; j < _jLen; j++)
                {
                    INumericData _swap = m_matrix[_row, j];
                    m_matrix[_row, j] = m_matrix[_pivot, j];
                    m_matrix[_pivot, j] = _swap;
                }
            }

            for(int i = 0; i < _iLen; i++)
            {
                if(i == _row || SS.IsEqual(m_matrix[i, k].DecimalData, 0))
                {
                    continue;
                }

                INumericData _factor = SMathBasic.DIV(m_matrix[i, k], m_matrix[_row, k]);
                for(int j = k; j < _jLen; j++)
                {
                    m_matrix[i, j] = SMathBasic.SUBTRACT(m_matrix[i, j], SMathBasic.MULT(_factor, m_matrix[_row, j]));
                }
            }

            _row++;
        }

        if(_row == _iLen)
        {
            return FLAG_OK;
        }

        return CheckConsistency();
    }
}
}
