/*
 * Polynomial equations of degree 2 or 3 in x. The constructor adds one zero-valued prompt per
 * coefficient, degree + 1 in all. ReportPrintNavigate writes the whole equation as one line of
 * text from those prompts.
 */
using System.Text;

using Calculator.Mode.Calc.Complx;
using Calculator.Mode.Calc.Complx.SpecialCtx;

namespace Calculator.Mode.Calc.Eqn
{
internal abstract class CalcEqnD : CalcEqn
{
    private static E_EQN_SYMBOL[] s_arrPromptSymbol =
    {
        E_EQN_SYMBOL.A, E_EQN_SYMBOL.B, E_EQN_SYMBOL.C, E_EQN_SYMBOL.D
    };

    private static string[] s_arrSzFormulaPart =
    {
        " = 0", " x + ", " x² + ", " x³ + "
    };
    public CalcEqnD(ModeManager modeManager, int degCount) : base(modeManager)
    {
        // degCount 2 gives prompts a, b, c and degCount 3 gives a, b, c, d. The symbol table has
        // four entries, so degCount can be at most 3.
        for(int i = 0, iLen = degCount + 1; i < iLen; ++i)
        {
            m_lstPrompt.AddPrompt(EqnDisplayData.Get(s_arrPromptSymbol[i]), NumDecimal.Zero);
        }
    }
    
    public override ModeContextMenu ContextMenu => CalcComplx_ContextMenu.SpecialContextMenu;
    
    public override void ReportPrintNavigate()
    {
        StringBuilder _sb = m_tallenixUI.CleanBuilderForLongReport();
        int _iStart = 0;
        int _iCount = m_lstPrompt.Count;
        int _iEnd = _iCount - 1;
        // Coefficient i gets the suffix for power count-1-i. For a = 1, b = 2, c = 3 this prints
        // "1 x² + 2 x + 3 = 0".
        while(_iStart < _iCount)
        {
            _sb.Append(PrintNavCoef(_iStart));
            _sb.Append(s_arrSzFormulaPart[_iEnd]);
            
            ++_iStart;
            --_iEnd;
        }
        
        m_tallenixUI.TriggerPopupLongReport(_sb.ToString());
    }
    
    
    
}
}
