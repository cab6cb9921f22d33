using System;

namespace Calculator.Mode.Calc.Stat.Reg.Type1
{
    internal static class ModeCreator
    {
        /// <summary>
        /// 以下 残差回归 模式 功能
        /// </summary>
        static private INumericData GetLn(INumericData value, bool isInv)
        {
            // The forward direction takes ln of the value. The inverse direction applies e^x to
            // map a result back.
            if (! isInv) return SMathBasic.LN(value);
            else return SMathBasic.E_CIRCUMFLEX_X(value);
        }

        /// <summary>
        /// Taking the reciprocal is its own inverse, so isInv is ignored.
        /// </summary>
        static private INumericData GetInv(INumericData value, bool isInv)
        {//固定 inverse

            return SMathBasic.X_INVERSE(value);
        }

        /// <summary>
        /// In the exp and power modes only coefficient A is fitted as ln A, so only A is mapped
        /// back through e^x.
        /// </summary>
        static private bool IsStatVarInv_CoefA(E_STAT_VAR_ALL idx)
        {
            return idx == E_STAT_VAR_ALL.REG_TYPE1_COEF_A;
        }

        static private bool IsDataItemInv_Exp(int idx)
        {
            //exp 模式 資料點中 位置 為 y 的 I/O 輸入/輸出 要 inverse
            return idx == 1;
        }

        static private bool IsDataItemInv_Inv(int idx)
        {
            //Inv 模式 資料點中 位置 為 x 的 I/O 輸入/輸出 要 inverse
            return idx == 0;
        }

        static private bool IsDataItemInv_Log(int idx)
        {
            //log 模式 資料點中 位置 為 x 的 I/O 輸入/輸出 要 inverse
            return idx == 0;
        }

        /// <summary>
        /// Both x and y go through ln, so that ln y = ln A + B·ln x becomes a linear fit.
        /// </summary>
        static private bool IsDataItemInv_Pwr(int idx)
        {
            //Pwr 模式 資料點中 位置 為 x 和 y 的 I/O 輸入/輸出 通通 要 inverse
            return true;
        }

        static public IMode Create_Exp(ModeManager modeManager)
        {
            return new CalcRegType1(modeManager, GetLn, IsDataItemInv_Exp, IsStatVarInv_CoefA, "y = A⋅eᴮˣ <=> ln y = ln A + Bx");
        }

        static public IMode Create_Inv(ModeManager modeManager)
        {
            return new CalcRegType1(modeManager, GetInv, IsDataItemInv_Inv, CalcReg_Definition.FALSE, "y = A + B⋅¹⁄ₓ");
        }

        static public IMode Create_Lin(ModeManager modeManager)
        {
            // A linear fit transforms nothing, so the transform function is null.
            return new CalcRegType1(modeManager, null, CalcReg_Definition.FALSE, CalcReg_Definition.FALSE, "y = A + Bx");
        }

        static public IMode Create_Log(ModeManager modeManager)
        {
            return new CalcRegType1(modeManager, GetLn, IsDataItemInv_Log, CalcReg_Definition.FALSE, "y = A + B⋅ln x");
        }

        static public IMode Create_Pwr(ModeManager modeManager)
        {
            // (用 log 模式處理)
            // 注意！是不像 exp 模式 那樣 inverse 只針對 y->ln( y )

            //ln( y ) = ln( A⋅x^B )
            //    y = A⋅x^B

            return new CalcRegType1(modeManager, GetLn, IsDataItemInv_Pwr, IsStatVarInv_CoefA, "y = A⋅xᴮ <=> ln y = ln A + B⋅ln x");
        }



        //補充說明：以下 class 於必要時轉換 inverse
        private class CalcRegType1 : CalcStat
        {
            private CalcReg_Definition m_def;



            public CalcRegType1(ModeManager modeManager, Func<INumericData, bool, INumericData> funcInvForSolve, Func<int, bool> funcIsDataItemInv, Func<E_STAT_VAR_ALL, bool> funcIsStatVarInv, string strFormulaDisp)
                : base(modeManager, IKey.MenuSsum, IKey.MenuSvar)
            {
                // m_def is assigned in InitDataAndDispManager. That method must have run before
                // this line, or this line throws on a null reference.
                m_def.InitFuncGetDataItemForSolve(funcInvForSolve, funcIsDataItemInv, funcIsStatVarInv, strFormulaDisp);
            }



            protected override void InitDataAndDispManager(out CalcBase_DataManager dataManager, out IInputReceiver defaultInpReceiver, out ICalcSolver solver)
            {
                m_def = new CalcReg_Definition(IKey.Data, IKey.InvMapVipVar, IKey.InvMapStatVar, IKey.InvMapStatVarFuncA, IKey.MapVipVar, IKey.MapStatVar, IKey.MapStatVarFuncA);

                m_dataManagerRaw = new CalcStat_DataManager(m_def);
                dataManager = m_dataManagerRaw;


                defaultInpReceiver = new CalcStat_InputReceiver(this);

                m_solverRaw = new CalcStat_Solver(this);
                solver = m_solverRaw;
            }
        }
    }
}
