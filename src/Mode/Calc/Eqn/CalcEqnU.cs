/*
 * Solves linear systems with 2 or 3 unknowns. CalcEqnU creates one prompt per cell of an augmented
 * matrix, row by row. AssignMatrix copies the prompt values into UnknownsSolver's matrix in the
 * same order. SolveGaussian returns a flag, and only on FLAG_OK does it divide out the roots.
 * CalcEqnU stores those roots as X, Y, Z, or shows a popup for the infinite and no-solution cases.
 */
using System.Text;

namespace Calculator.Mode.Calc.Eqn
{
internal partial class UnknownsSolver
{
    /// <summary>
    /// Result codes of SolveGaussian. CalcEqnU switches on these three values.
    /// </summary>
    public const byte FLAG_OK = 0;
    public const byte FLAG_INFINITE_SOLUTION = 1;
    public const byte FLAG_NO_SOLUTION = 2;
    
    /// <summary>
    /// Augmented matrix with unkCount rows and unkCount + 1 columns, where the last column holds
    /// the constants. Two unknowns give a 2×3 matrix.
    /// </summary>
    private INumericData[,] m_matrix;
    public INumericData[,] Matrix => m_matrix;

    private INumericData[] m_arrRoot;
    public INumericData[] ArrRoot => m_arrRoot;
    
    #region constructors
    /// <summary>
    /// Leaves the matrix and roots null until Init is called.
    /// </summary>
    public UnknownsSolver()
    {
    }
    
    public UnknownsSolver(int unkCount)
    {
        Init(unkCount);
    }

    #endregion

    public void Init(int unkCount)
    {
        m_matrix = new INumericData[unkCount, unkCount + 1];
        m_arrRoot = new INumericData[unkCount];
    }
    
    private byte CheckConsistency()
    {
        bool _isAllZero;
        int _iLen = m_matrix.GetLength(0);
        
        for(int i = 0; i < _iLen; i++)
        {
            _isAllZero = true;
            
            int j;
            // After this loop j equals the row count, which is the index of the constant column,
            // so the test below reads that row's constant.
            for(j = 0; j < _iLen; j++)
            {
                _isAllZero = _isAllZero && SS.IsEqual(m_matrix[i, j].DecimalData, 0);
            }

            // Only a row whose coefficients are all zero decides: with a non-zero constant the
            // system has no solution; if no such row has one, it has infinitely many.
            if(_isAllZero && !SS.IsEqual(m_matrix[i, j].DecimalData, 0))
            {
                return FLAG_NO_SOLUTION;
            }
        }

        return FLAG_INFINITE_SOLUTION;
    }
    
    private void ApplyArrRoot()
    {
        int _iLen = m_arrRoot.Length;
        
        for(int i = 0; i < _iLen; i++)
        {
            // Each root is the row constant divided by its diagonal entry. This gives the roots
            // only once the coefficient part is diagonal: a row [2, 0 | 6] yields 3.
            m_arrRoot[i] = SMathBasic.DIV(m_matrix[i, _iLen], m_matrix[i, i]);
        }
    }
    
    public const string MSG_INFINITE_SOLUTION = "Infinite Solutions";
    public const string MSG_NO_SOLUTION = "No Solution";
    // return FLAG_OK for successful attempt
    public byte SolveGaussian()
    {
        // ApplyArrRoot runs only on a 0 flag, which is FLAG_OK. On other flags ArrRoot is left as
        // it was.
        byte _flagRes = PerformOperation();
        
        // now calculate the roots
        if(_flagRes == 0)
        {
            ApplyArrRoot();
        }

        return _flagRes;
    }
}

internal class CalcEqnU : CalcEqn
{
    /// <summary>
    /// Row i holds the symbols for equation i. With 2 unknowns only the first three columns of the
    /// first two rows are used, so c1 and c2 act as the constants.
    /// </summary>
    private static E_EQN_SYMBOL[,] s_arrPromptSymbol =
    {
        { E_EQN_SYMBOL.A1, E_EQN_SYMBOL.B1, E_EQN_SYMBOL.C1, E_EQN_SYMBOL.D1 },
        { E_EQN_SYMBOL.A2, E_EQN_SYMBOL.B2, E_EQN_SYMBOL.C2, E_EQN_SYMBOL.D2 },
        { E_EQN_SYMBOL.A3, E_EQN_SYMBOL.B3, E_EQN_SYMBOL.C3, E_EQN_SYMBOL.D3 }
    };
    
    private static E_EQN_SYMBOL[] s_arrRecallSymbol =
    {
        E_EQN_SYMBOL.X, E_EQN_SYMBOL.Y, E_EQN_SYMBOL.Z
    };
    
    private static char[] s_arrRootName =
    {
        'x', 'y', 'z'
    };

    private UnknownsSolver m_unkSolver;
    
    
    /// <summary>
    /// The symbol tables have three rows and three recall names, so unkCount can be at most 3.
    /// </summary>
    public CalcEqnU(ModeManager modeManager, int unkCount) : base(modeManager)
    {
        m_unkSolver = new UnknownsSolver(unkCount);
        INumericData[,] _matrix = m_unkSolver.Matrix;
        
        int _i, _iLen;
        int _j, _jLen;
        
        _i = 0;
        _iLen = _matrix.GetLength(0);
        while(_i < _iLen)
        {
            _j = 0;
            _jLen = _matrix.GetLength(1);
            while(_j < _jLen)
            {
                // Prompts are added row-major, so a prompt's index is row·(unkCount + 1) + column.
                // AssignMatrix and ReportPrintNavigate rely on this same order.
                m_lstPrompt.AddPrompt(EqnDisplayData.Get(s_arrPromptSymbol[_i, _j]), NumDecimal.Zero);
                
                ++_j;
            }

            ++_i;
        }
    }
    
    protected override void SolveRoot()
    {
        AssignMatrix();

        // The switch covers only the three flags. Any other value leaves the result lists as they
        // are.
        switch(m_unkSolver.SolveGaussian())
        {
            case UnknownsSolver.FLAG_OK:
            {
                ApplySolutions();
                break;
            }
            
            case UnknownsSolver.FLAG_INFINITE_SOLUTION:
            {
                NotifyNoSolution(UnknownsSolver.MSG_INFINITE_SOLUTION);
                break;
            }
            
            case UnknownsSolver.FLAG_NO_SOLUTION:
            {
                NotifyNoSolution(UnknownsSolver.MSG_NO_SOLUTION);
                break;
            }
        }
    }
    
    public override void ReportPrintNavigate()
    {
        StringBuilder _sb = m_tallenixUI.CleanBuilderForLongReport();
        
        var _matrix = m_unkSolver.Matrix;
        int _idx = -1;
        int _i = 0;
        int _j;
        int _iLen = _matrix.GetLength(0);
        int _jLen = _matrix.GetLength(1);
        int _iLenM1 = _iLen - 1;
        int _jLenM1 = _jLen - 1;
        int _jLenM2 = _jLen - 2;
        // For 2 unknowns with rows [1, 2, 3] and [4, 5, 6] this prints "1 x + 2 y = 3" and "4 x +
        // 5 y = 6" on two lines. The last column gets no name, and the newline is skipped after
        // the last row.
        while(_i < _iLen)
        {
            _j = 0;
            while(_j < _jLen)
            {
                _sb.Append(PrintNavCoef(++_idx));
                
                if(_j < _jLenM1)
                {
                    _sb.Append(' ');
                    _sb.Append(s_arrRootName[_j]);
                    
                    if(_j < _jLenM2)
                    {
                        _sb.Append(" + ");
                    }
                    else
                    {
                        _sb.Append(" = ");
                    }
                }
                
                ++_j;
            }
            
            if(_i < _iLenM1)
            {
                _sb.AppendLine();
            }
            
            ++_i;
        }
        
        m_tallenixUI.TriggerPopupLongReport(_sb.ToString());
    }
    
    
    #region private
    private void AssignMatrix()
    {
        INumericData[,] _matrix = m_unkSolver.Matrix;
        int _idx = -1;
        int _i, _iLen;
        int _j, _jLen;
        _i = 0;
        _iLen = _matrix.GetLength(0);
        while(_i < _iLen)
        {
            _j = 0;
            _jLen = _matrix.GetLength(1);
            while(_j < _jLen)
            {
                _matrix[_i, _j] = m_lstPrompt.GetPromptValue(++_idx);

                ++_j;
            }

            ++_i;
        }
    }
    
    private void NotifyNoSolution(string msg)
    {
        // SetNoRoot clears the data and shows a math error first, and the popup with the specific
        // message follows.
        SetNoRoot();
        m_tallenixUI.TriggerPopupMsg(msg);
    }
    
    private void ApplySolutions()
    {
        INumericData[] _arrRoot = m_unkSolver.ArrRoot;
        int _i, _iLen;
        _i = 0;
        _iLen = _arrRoot.Length;
        while(_i < _iLen)
        {
            // Roots map to X, Y, Z by position. Storing stops at the first invalid root, since
            // ApplyResult has then cleared everything.
            if(!ApplyResult(s_arrRecallSymbol[_i], _arrRoot[_i]))
            {
                return;
            }
            
            ++_i;
        }
    }
    #endregion
}
}
