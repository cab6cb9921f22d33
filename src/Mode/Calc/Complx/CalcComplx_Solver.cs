using System.Collections.Generic;

namespace Calculator.Mode.Calc.Complx
{
    /// <summary>
    /// Solver that handles a trailing polar or rectangular form key before the usual solve.
    /// </summary>
    internal class CalcComplx_Solver : CalcBase_Solver
    {
        CalcComplx_DataManager m_dataManagerRaw;

        public CalcComplx_Solver(CalcComplx mode) : base(mode)
        {
            m_dataManagerRaw = mode.Complx_DataManager;
        }

        protected override void GetSolveType(out E_SOLVE_TYPE solveType, out object solveTypeExtraInfo, out List<InputKeyTraceable> lstInputKey)
        {
            // The forced form is reset on every solve, so a form key only affects the calculation
            // it ends.
            m_dataManagerRaw.ComplxForceForm = E_COMPLX_FORCE_FORM.NONE;
            base.GetSolveType(out solveType, out solveTypeExtraInfo, out lstInputKey);
            if (m_formula.Data.IsLastSolveFailed())
            {
                return;
            }

            InputKey inpKey;
            int maxK = lstInputKey.Count - 1; 

            for (int k = 0; k < lstInputKey.Count; k++)
            {
                inpKey = lstInputKey[k].InputKey;

                if (m_modeKeyData.GetSyntax(inpKey) == E_KEY_SYNTAX.SPECIAL_CALC_INPUT_KEY)
                {
                    // A form key is allowed only as the last key; anywhere else it is a syntax
                    // error at that key's position.
                    if (k == maxK)
                    {
                        switch ((E_KEY_SIMPLE)inpKey.Key)
                        {
                            case E_KEY_SIMPLE.Z_FORM_POLAR:
                                m_dataManagerRaw.ComplxForceForm = E_COMPLX_FORCE_FORM.POLAR;
                                break;
                            case E_KEY_SIMPLE.Z_FORM_RECTANGULAR:
                                m_dataManagerRaw.ComplxForceForm = E_COMPLX_FORCE_FORM.RECTANGULAR;
                                break;
                        }
                        // The key is removed after its form is recorded, so the base solver never
                        // sees it; because it is the last key, the loop ends right after.
                        lstInputKey.RemoveAt(k);
                    }
                    else
                    {
                        m_formula.Data.SolveResult.SetSyntaxError(lstInputKey[k].Pos);
                        return;
                    }
                }
            }
        }
    }
}
