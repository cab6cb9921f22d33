/*
 * Holds the definition of a two-variable regression mode: the key data, inverse arrays and
 * variable dictionaries handed in by the mode, the per-mode transform and inversion delegates, and
 * the list of stored x/y/frequency entries. A CalcStat_DataManager is attached through SetMaster,
 * and each editor method then copies values between that manager's ArrNum[0], ArrNum[1] and
 * NumFreq and the stored DataItem list. The constructor and InitFuncGetDataItemForSolve must both
 * run before the delegate-backed members are used, and SetMaster must run before any editor or
 * display method.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Calculator.Mode.Calc.Stat.Reg
{
    /// <summary>
    /// Regression 回歸
    /// 有兩變數 x 和 y 條件式 (Dependent variable 獨立變數)
    /// 針對 異於 CalcStdev 之處 作出補充
    /// </summary>
    internal class CalcReg_Definition : ICalcStat_Definition
    {
        private IModeKeyData m_modeKeyData;
        /// <summary>
        /// Arrays and dictionaries are kept by reference as passed in, and the getters below return
        /// these same instances, so a change made through any holder is seen by all of them.
        /// </summary>
        private E_VIP_VAR_ALL[] m_invMapVipVar;
        private E_STAT_VAR_ALL[] m_invMapStatVar;
        private E_STAT_VAR_FUNC_A_ALL[] m_invMapStatVarFuncA;

        private Dictionary<E_VIP_VAR_ALL, object> m_mapVipVar;
        private Dictionary<E_STAT_VAR_ALL, object> m_mapStatVar;
        private Dictionary<E_STAT_VAR_FUNC_A_ALL, object> m_mapStatVarFuncA;

        /// <summary>
        /// Applies the mode's value transform, with the bool choosing the inverse direction; it is
        /// null when the mode uses no transform, as the quadratic mode passes.
        /// </summary>
        private Func<INumericData, bool, INumericData> m_funcInvForSolve;
        private Func<int, bool> m_funcIsDataItemInv;//int 位置數：0的 x 或是 1的 y
        private Func<E_STAT_VAR_ALL, bool> m_funcIsStatVarInv;
        private string m_strFormulaDisp;


        /// <summary>
        /// Reused by GetCrtDataDisp: it is cleared on each call and returned as the same instance,
        /// so a caller holding it sees it change on the next call.
        /// </summary>
        private List<E_BLOCK_ITEM> m_lstDisp = new List<E_BLOCK_ITEM>();
        private ListAuto<DataItem> m_lstData = new ListAuto<DataItem>(StatCommon.MAX_DATA_EDIT_COUNT);

        public IList LstData { get { return m_lstData.Lst; } }




        /// <summary>
        /// 建構時 添加：呼叫 InitFuncGetDataItemForSolve 方法
        /// </summary>
        /// <param name="modeKeyData">模式移用 自定義按鍵定義集合。調用者來源 IKey 的 s_data 物件</param>
        public CalcReg_Definition(IModeKeyData modeKeyData, E_VIP_VAR_ALL[] invMapVipVar, E_STAT_VAR_ALL[] invMapStatVar, E_STAT_VAR_FUNC_A_ALL[] invMapStatVarFuncA, Dictionary<E_VIP_VAR_ALL, object> mapVipVar, Dictionary<E_STAT_VAR_ALL, object> mapStatVar, Dictionary<E_STAT_VAR_FUNC_A_ALL, object> mapStatVarFuncA)
        {
            m_modeKeyData = modeKeyData;// 模式移用 自定義按鍵定義集合。調用者來源 IKey 的 s_data 物件
            m_invMapVipVar = invMapVipVar;
            m_invMapStatVar = invMapStatVar;
            m_invMapStatVarFuncA = invMapStatVarFuncA;
            m_mapVipVar = mapVipVar;
            m_mapStatVar = mapStatVar;
            m_mapStatVarFuncA = mapStatVarFuncA;
        }

        //*** 需使用 ***
        public void InitFuncGetDataItemForSolve(Func<INumericData, bool, INumericData> funcInvForSolve, Func<int, bool> funcIsDataItemInv, Func<E_STAT_VAR_ALL, bool> funcIsStatVarInv, string strFormulaDisp)
        {
            // Stores the transform, the position and variable inversion tests and the formula
            // text; until this runs, IsDataItemInv and IsStatVarInv invoke a null delegate and
            // throw NullReferenceException.
            m_funcInvForSolve = funcInvForSolve;
            m_funcIsDataItemInv = funcIsDataItemInv;
            m_funcIsStatVarInv = funcIsStatVarInv;
            m_strFormulaDisp = strFormulaDisp;
        }

        //*********

        private CalcStat_DataManager m_master;
        public void SetMaster(CalcStat_DataManager master)
        {
            m_master = master;
        }

        public IModeKeyData ModeKeyData { get { return m_modeKeyData; } }

        public E_VIP_VAR_ALL[] InvMapVipVar { get { return m_invMapVipVar; } }
        public E_STAT_VAR_ALL[] InvMapStatVar { get { return m_invMapStatVar; } }
        public E_STAT_VAR_FUNC_A_ALL[] InvMapStatVarFuncA { get { return m_invMapStatVarFuncA; } }

        public Dictionary<E_VIP_VAR_ALL, object> MapVipVar { get { return m_mapVipVar; } }
        public Dictionary<E_STAT_VAR_ALL, object> MapStatVar { get { return m_mapStatVar; } }
        public Dictionary<E_STAT_VAR_FUNC_A_ALL, object> MapStatVarFuncA { get { return m_mapStatVarFuncA; } }


        public int NUM_COUNT_EACH_DATA { get { return 2; } }//資料檔每一項 DataItem物件 內含 輸入測試數值 個數



        /// <summary>
        /// Constant-false tests that fit Func&lt;int, bool&gt; and Func&lt;E_STAT_VAR_ALL,
        /// bool&gt;, passed by modes in which no data position or statistical variable is inverted.
        /// </summary>
        public static bool FALSE(int value) { return false; }
        public static bool FALSE(E_STAT_VAR_ALL value) { return false; }





        //添加 “資料檔” 按鍵中的 MENU 之下的表格

        public DataItem CreateCrt()
        {
            // Snapshots the manager's current x (ArrNum[0]), y (ArrNum[1]) and frequency into a
            // new entry; GetEditorData performs the reverse copy.
            return DataItem.Create(m_master.ArrNum[0], m_master.ArrNum[1], m_master.NumFreq);
        }

        public void AddEditorData()
        {
            m_lstData.Add(CreateCrt());
        }

        public void RemoveEditorDataAt(int idxData)
        {
            m_lstData.RemoveAt(idxData);
        }

        public void InsertEditorDataAt(int idxData)
        {
            m_lstData.Insert(idxData, CreateCrt());
        }

        public void GetEditorData(int idxData)
        {
            // Writes the stored x and y back into ArrNum[0] and ArrNum[1] and the frequency into
            // NumFreq, so the stored entry becomes the current editing value.
            m_lstData[idxData].GetData(m_master.ArrNum, out INumericData freq);
            m_master.NumFreq = freq;
        }

        public void ClearEditorData()
        {
            m_lstData.Clear();
        }



        //資料檔編輯 使用
        public string PrintCrtEditorData()
        {
            return DataItem.GetString(m_master.ArrNum, m_master.NumFreq);
        }

        public void AppendReportEditorData(int idx, StringBuilder builder)
        {
            m_lstData[idx].AppendReport(builder);
        }

        public IList<E_BLOCK_ITEM> GetCrtDataDisp()
        {
            // Builds the LCD label for the current cell: a letter prefix for the field being
            // edited, then the 1-based entry number as digit blocks; once the index reaches the
            // end of the list the label is empty.
            int idxData = m_master.IdxData;

            m_lstDisp.Clear();
            if (idxData < m_lstData.Count)
            {
                //越前方的 顯示 在LCD上越左邊
                int idxDataSub = m_master.IdxDataSub;
                // Sub-index 0 is x, 1 is y and 2 is the frequency, shown as four letter blocks;
                // any other value adds no prefix.
                switch (idxDataSub)
                {
                    case 0: m_lstDisp.Add(E_BLOCK_ITEM.LTR_LWC_X); break;
                    case 1: m_lstDisp.Add(E_BLOCK_ITEM.LTR_LWC_Y); break;
                    case 2: m_lstDisp.Add(E_BLOCK_ITEM.LTR_UPC_F); m_lstDisp.Add(E_BLOCK_ITEM.LTR_LWC_R); m_lstDisp.Add(E_BLOCK_ITEM.LTR_LWC_E); m_lstDisp.Add(E_BLOCK_ITEM.LTR_LWC_Q); break;
                }

                string strData = (idxData + 1).ToString();
                // iMax counts the blocks already in the list, so the label stops at 12 blocks.
                // Example: editing the frequency of entry index 9 gives four letters plus the
                // digits 1 and 0, six blocks; after the four letters at most eight digits fit.
                for (int i = 0, iMax = m_lstDisp.Count; i < strData.Length && iMax < 12; ++i, ++iMax)
                {
                    // Each digit character selects its block by its numeric value, 0 to 9.
                    m_lstDisp.Add(COMMON_CONST.ArrBlockItemDigit[(int)char.GetNumericValue(strData[i])]);//只記錄數字
                }
            }

            return m_lstDisp;
        }





        //**************************************************
        // (無須添加 put 方法)
        public Func<INumericData, bool, INumericData> FuncInvForSolve { get { return m_funcInvForSolve; } }

        /// <summary>
        /// idx 0 asks about x and idx 1 about y.
        /// </summary>
        public bool IsDataItemInv(int idx) { return m_funcIsDataItemInv(idx); }
        public bool IsStatVarInv(E_STAT_VAR_ALL idx) { return m_funcIsStatVarInv(idx); }

        public string StrFormulaDisp { get { return m_strFormulaDisp; } }
    }
}
