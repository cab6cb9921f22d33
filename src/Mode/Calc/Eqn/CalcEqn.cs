/*
 * Base class for the equation calculator modes. It sets up a complex-number data manager that
 * holds two prompt lists: one for the coefficients the user types and one for the roots that can
 * be recalled after a solve. The derived constructors add their prompts to m_lstPrompt, so
 * InitDataAndDispManager must have assigned that list before those constructors run. FinalSolve
 * prepares the recall list and then calls the derived SolveRoot, which hands each root to AddRoot
 * or ApplyResult. An invalid root, or no root at all, goes through SetNoRoot, which clears all
 * data and shows a math error.
 */
using Calculator.Mode.Calc.Complx;

namespace Calculator.Mode.Calc.Eqn
{
internal abstract class CalcEqn : CalcBase
{
    /// <summary>
    /// Coefficient prompts the user fills in. Derived classes read them by index in the order they
    /// added them.
    /// </summary>
    protected PromptCollection m_lstPrompt;
    /// <summary>
    /// Root list filled by AddRoot and walked by the result navigator.
    /// </summary>
    protected PromptCollection m_lstRecall;
    
    private SmNavResult m_smNavResult;
    
    // special
    private CalcComplx_DataManager m_dataManagerRaw;
    public CalcComplx_DataManager DataManager_Eqn => m_dataManagerRaw;
    
    
    // virtual
    protected abstract void SolveRoot();                        // include parse data & initialize the solver & solve
    public abstract void ReportPrintNavigate();                 // include initialize display & print
    
    
    #region public functions to be used by navigators
    public CalcEqn(ModeManager modeManager) : base(modeManager)
    {
    }

    /// <summary>
    /// Entry point for navigators. The recall list is prepared before SolveRoot adds roots to it.
    /// </summary>
    public void FinalSolve()
    {
        m_lstRecall.SetupPrompt();
        SolveRoot();
    }
    #endregion
    
    
    #region protected
    protected override void InitDataAndDispManager(out CalcBase_DataManager dataManager, out IInputReceiver defaultInpReceiver, out ICalcSolver solver)
    {
        m_dataManagerRaw = new CalcComplx_DataManager(Comp.IKey.Map, Comp.IKey.Data);
        dataManager = m_dataManagerRaw;
        
        CalcEqn_InputReceiver _inpReceiver = new CalcEqn_InputReceiver(this);
        defaultInpReceiver = _inpReceiver;
        
        solver = new CalcBase_Solver(this);
        
        // Both lists belong to the data manager; these fields only keep references to them.
        m_lstPrompt = dataManager.LstPrompt;
        m_lstRecall = dataManager.ObjRecall.DataLst;
        m_lstPrompt.SetupPrompt();
        
        dataManager.IsPromptMode = true;
        dataManager.IsAllowNavPrompt = true;
        
        // The result navigator gets the recall list and the display's real/imaginary toggle, so it
        // can step through roots and show either part of a complex root.
        m_smNavResult = new SmNavResultEqn(this, _inpReceiver.DispManager_.ToggleDisplayRealVsImaginary, m_lstRecall);
    }
    
    /// <summary>
    /// for this EQUATION calculator, switch to navigate result mode.
    /// </summary>
    public void EnterSmNavResult()
    {
        m_smNavResult.EnterThisMode();
    }
    
    /// <summary>
    /// for this EQUATION calculator, initialize eqn engine
    /// </summary>
    public void ClearEqn()
    {
        m_lstRecall.SetupPrompt();
        m_dataManager.ClearAll();
        // Clears the recall list, then all data, then moves the prompt cursor with E_DIR.TOTAL, in
        // that order.
        m_lstPrompt.NavigatePrompt(E_DIR.TOTAL);
    }
    
    protected void SetNoRoot()
    {
        ClearEqn();
        ShowError(E_COMMON_ERROR_DISP.MATH_ERROR);
    }
    
    /// <summary>
    /// Recall Symbol is not equal to Prompt Symbol for normal equations. (ex. Symbol A is used to solve X)
    /// </summary>
    protected void AddRoot(E_EQN_SYMBOL item, INumericData value)
    {
        m_lstRecall.AddPrompt(EqnDisplayData.Get(item), value);
    }

    protected bool ApplyResult(E_EQN_SYMBOL item, INumericData value)
    {
        // Once a root fails the check, SetNoRoot has cleared everything, so callers stop adding
        // roots when this returns false.
        bool _isRootValid = CalcEqn_Math.IsRootValid(value);
        if(_isRootValid)
        {
            AddRoot(item, value);
        }
        else
        {
            SetNoRoot();
        }
        
        return _isRootValid;
    }
    
    protected string PrintNavCoef(int i)
    {
        string _szLoc = RawNumStrConverter.ToString_DisplayFloat(m_lstPrompt.GetPromptValue(i).DecimalData);
        // The prompt under the cursor is marked with angle brackets, so a value 2 at the current
        // index prints as "<2>".
        return m_lstPrompt.IdxPrompt == i ? string.Format("<{0}>", _szLoc) : _szLoc;
    }
    #endregion
}
}
