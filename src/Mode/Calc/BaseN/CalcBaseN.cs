/*
 * Base-N calculator mode, which changes only how it builds its helpers. It gets a base-N data
 * manager over the shared key map and key data, a base-N input receiver bound to this mode, and
 * the common solver.
 */
using Xamarin.Forms;

namespace Calculator.Mode.Calc.BaseN
{
    internal class CalcBaseN : CalcBase
    {
        public CalcBaseN(ModeManager modeManager) : base(modeManager)
        {
        }

        protected override void InitDataAndDispManager(out CalcBase_DataManager dataManager,
                    out IInputReceiver defaultInpReceiver, out ICalcSolver solver)
        {
            dataManager = new CalcBaseN_DataManager(IKey.Map, IKey.Data);
            defaultInpReceiver = new CalcBaseN_InputReceiver(this);
            solver = new CalcBase_Solver(this);
        }
    }
}
