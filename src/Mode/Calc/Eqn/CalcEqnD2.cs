/*
 * Quadratic solver. It reads a, b, c from the prompts and lets CalcEqn_Math.SolveD2 find the
 * roots, imaginary ones included. The returned root count decides how the roots are stored.
 */
namespace Calculator.Mode.Calc.Eqn
{
internal class CalcEqnD2 : CalcEqnD
{
    #region constructor
    public CalcEqnD2(ModeManager modeManager) : base(modeManager, 2)
    {
    }
    #endregion
    
    protected override void SolveRoot()
    {
        // Starting at -1 lets each pre-increment read indices 0, 1 and 2 in turn.
        int _iIter = -1;
        INumericData _a = m_lstPrompt.GetPromptValue(++_iIter);
        INumericData _b = m_lstPrompt.GetPromptValue(++_iIter);
        INumericData _c = m_lstPrompt.GetPromptValue(++_iIter);
        
        INumericData _X1, _X2;
        // A count of 1 stores a single root as X and a count of 2 stores X1 and X2. These roots go
        // through AddRoot directly, without the ApplyResult check. A count of 0, or any other
        // value, clears the data and shows a math error.
        switch(CalcEqn_Math.SolveD2(_a, _b, _c, isAllowImRoot: true, out _X1, out _X2))
        {
            case 1:
            {
                AddRoot(E_EQN_SYMBOL.X, _X1);
                
                break;
            }
            
            case 2:
            {
                AddRoot(E_EQN_SYMBOL.X1, _X1);
                AddRoot(E_EQN_SYMBOL.X2, _X2);
                
                break;
            }
            
            case 0:
            default:
            {
                SetNoRoot();
                
                break;
            }
        }
    }
}
}
