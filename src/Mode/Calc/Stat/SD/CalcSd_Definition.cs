/*
 * Defines the one-variable statistics mode: each stored entry is a single x value with a
 * frequency, the key data, arrays and dictionaries come from the IKey class declared beside it,
 * and the transform and inversion members have fixed answers. Editor methods copy between the
 * attached CalcStat_DataManager's ArrNum[0] and NumFreq and the stored entry list, so SetMaster
 * must run before any of them. IKey builds its tables once in a static constructor and shares the
 * same instances with every caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Calculator.Mode.Calc.Stat.SD
{
    //辨識符
    //  x：標準值
    //  σ：母體標準差
    //  s：樣本標準差

    /// <summary>
    /// SD：standard deviation 標準差
    /// 只有一個自變數， 可求得 平均數、標準差
    /// </summary>
    internal class CalcSd_Definition : ICalcStat_Definition
    {
        /// <summary>
        /// Reused across GetCrtDataDisp calls: it is cleared each time and returned as the same
        /// instance.
        /// </summary>
        private List<E_BLOCK_ITEM> m_lstDisp = new List<E_BLOCK_ITEM>();//記錄 DataItem 內有幾個變數的測試值
        /// <summary>
        /// Stored entries, created with StatCommon.MAX_DATA_EDIT_COUNT; LstData exposes the inner
        /// list.
        /// </summary>
        private ListAuto<DataItem> m_lstData = new ListAuto<DataItem>(StatCommon.MAX_DATA_EDIT_COUNT);

        public IList LstData { get { return m_lstData.Lst; } }

        private CalcStat_DataManager m_master;
        public void SetMaster(CalcStat_DataManager master)
        {
            m_master = master;
        }

        /// <summary>
        /// Unlike the regression definition, which stores what its constructor receives, these
        /// getters read IKey directly, so this class takes no constructor arguments.
        /// </summary>
        public IModeKeyData ModeKeyData { get { return IKey.Data; } }

        public E_VIP_VAR_ALL[] InvMapVipVar { get { return IKey.InvMapVipVar; } }
        public E_STAT_VAR_ALL[] InvMapStatVar { get { return IKey.InvMapStatVar; } }
        public E_STAT_VAR_FUNC_A_ALL[] InvMapStatVarFuncA { get { return IKey.InvMapStatVarFuncA; } }

      
        public Dictionary<E_VIP_VAR_ALL, object> MapVipVar { get { return IKey.MapVipVar; } }
        public Dictionary<E_STAT_VAR_ALL, object> MapStatVar { get { return IKey.MapStatVar; } }
        public Dictionary<E_STAT_VAR_FUNC_A_ALL, object> MapStatVarFuncA { get { return IKey.MapStatVarFuncA; } }



        /// <summary>
        /// One value per entry, matching the two sub-index cases in GetCrtDataDisp: x and the
        /// frequency.
        /// </summary>
        public int NUM_COUNT_EACH_DATA { get { return 1; } }//資料檔每一項 DataItem物件 內含 輸入測試數值 個數




        public DataItem CreateCrt()
        {
            // Only ArrNum[0] is read here; any other slots of the manager's array are ignored.
            return DataItem.Create(m_master.ArrNum[0], m_master.NumFreq);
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
            // Hands ArrNum to the stored entry's GetData and sets NumFreq from the frequency it
            // returns, so that entry becomes the current editing value.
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
            // The label stays empty once the index reaches the end of the stored list.
            int idxData = m_master.IdxData;

            m_lstDisp.Clear();
            if (idxData < m_lstData.Count)
            {
                //越前方的 顯示 在LCD上越左邊
                int idxDataSub = m_master.IdxDataSub;
                // Sub-index 0 shows x and 1 shows the four frequency letters; there is no y case,
                // and any other value adds no prefix.
                switch (idxDataSub)
                {
                    case 0: m_lstDisp.Add(E_BLOCK_ITEM.LTR_LWC_X); break;
                    case 1: m_lstDisp.Add(E_BLOCK_ITEM.LTR_UPC_F); m_lstDisp.Add(E_BLOCK_ITEM.LTR_LWC_R); m_lstDisp.Add(E_BLOCK_ITEM.LTR_LWC_E); m_lstDisp.Add(E_BLOCK_ITEM.LTR_LWC_Q); break;
                }

                string strData = (idxData + 1).ToString();
                // Digits of the 1-based entry number follow the prefix until the label reaches 12
                // blocks. Example: x of entry index 41 gives x, 4, 2, three blocks; after the four
                // frequency letters at most eight digits fit.
                for (int i = 0, iMax = m_lstDisp.Count; i < strData.Length && iMax < 12; ++i, ++iMax)
                {
                    m_lstDisp.Add(COMMON_CONST.ArrBlockItemDigit[(int)char.GetNumericValue(strData[i])]);//只記錄數字
                }
            }

            return m_lstDisp;
        }



        /// <summary>
        /// Fixed answers: no value transform (null), no position or variable inverted, and
        /// placeholder formula text, since this mode fits no formula.
        /// </summary>
        public Func<INumericData, bool, INumericData> FuncInvForSolve { get { return null; } }
        public bool IsDataItemInv(int idx) { return false; }
        public bool IsStatVarInv(E_STAT_VAR_ALL idx) { return false; }
        public string StrFormulaDisp { get { return "Nothing!"; } }
    }





    /// <summary>
    /// Key, dictionary and menu tables for the one-variable mode, built once by the static
    /// constructor.
    /// </summary>
    internal static class IKey
    {
        //觀念
        //  VIP：Very Important Practical 最重要又常用的
        //  Statistical summation：統計量的和
        //  Statical variable：統計變量，或是簡稱 “統計變量”

        //  三個母群組：前 Statistical variable 最重要又常用集合、後規劃到 Statistical variable 一般性集合、Statistical variable func 是 由數學公式搭配 VIP和S.V 的數值計算出來的數值


        //*** 引入資料結構 ***
        //(取用 使用此模式 特定按鍵 定義)
        //  模式使用的 按鍵定義
        static private ModeKeyData s_data;

        static private MenuPageData s_menuSsum;//統計變量的和
        static private MenuPageData s_menuSvar;//統計變量

        //三個 母群組 的 dictionary
        static private Dictionary<E_VIP_VAR_ALL, object> s_mapVipVar;//VIP：Very Important Practical 最重要又常用的
        static private Dictionary<E_STAT_VAR_ALL, object> s_mapStatVar;//前兩者集合 外一般性集合
        static private Dictionary<E_STAT_VAR_FUNC_A_ALL, object> s_mapStatVarFuncA;//可以計算出來的 VIP和S.V 數學公式

        //對應的 inverse 母群組 (注意排列！)
        static private E_VIP_VAR_ALL[] s_invMapVipVar;
        static private E_STAT_VAR_ALL[] s_invMapStatVar;
        static private E_STAT_VAR_FUNC_A_ALL[] s_invMapStatVarFuncA;



        public static IModeKeyData Data { get { return s_data; } }

        public static MenuPageData MenuSsum { get { return s_menuSsum; } }
        public static MenuPageData MenuSvar { get { return s_menuSvar; } }

        public static Dictionary<E_VIP_VAR_ALL, object> MapVipVar { get { return s_mapVipVar; } }
        public static Dictionary<E_STAT_VAR_ALL, object> MapStatVar { get { return s_mapStatVar; } }
        public static Dictionary<E_STAT_VAR_FUNC_A_ALL, object> MapStatVarFuncA { get { return s_mapStatVarFuncA; } }

        public static E_VIP_VAR_ALL[] InvMapVipVar { get { return s_invMapVipVar; } }
        public static E_STAT_VAR_ALL[] InvMapStatVar { get { return s_invMapStatVar; } }
        public static E_STAT_VAR_FUNC_A_ALL[] InvMapStatVarFuncA { get { return s_invMapStatVarFuncA; } }





        /// <summary>
        /// 輸入按鍵表
        /// </summary>
        static IKey()
        {
            s_invMapVipVar = InitArr_Z_VIP_VAR();
            s_invMapStatVar = InitArr_Z_STAT_VAR();
            s_invMapStatVarFuncA = InitArr_Z_STAT_VAR_FUNC_A();

            // The arrays must be built first, because this call reads them and fills the three
            // dictionaries and s_data through out parameters.
            StatCommon.CommonInitInputKey(s_invMapVipVar, s_invMapStatVar, s_invMapStatVarFuncA, out s_mapVipVar, out s_mapStatVar, out s_mapStatVarFuncA, out s_data);

            InitMenuData();
        }



        /// <summary>
        /// 初始化 一開始啟動可用的 Stat 母群組
        ///
        /// “第一層”選單 只顯示以下出現 可供求解的項目
        /// </summary>
        static private E_VIP_VAR_ALL[] InitArr_Z_VIP_VAR()
        {
            // Only the count and the sums of x and x² are offered, which is enough for the mean
            // and both standard deviations.
            return new E_VIP_VAR_ALL[]
            {
                E_VIP_VAR_ALL.N_COUNT,
                E_VIP_VAR_ALL.SUM_X2,
                E_VIP_VAR_ALL.SUM_X,
            };
        }

        static private E_STAT_VAR_ALL[] InitArr_Z_STAT_VAR()
        {
            return new E_STAT_VAR_ALL[]
            {
                E_STAT_VAR_ALL.X_ARITHMETIC_MEAN,
                E_STAT_VAR_ALL.X_POPULA_SD,
                E_STAT_VAR_ALL.X_SAMPLE_SD,
            };
        }


        static private E_STAT_VAR_FUNC_A_ALL[] InitArr_Z_STAT_VAR_FUNC_A()
        {
            // Only DISTR_T; the regression estimate entries of the quadratic mode are absent.
            return new E_STAT_VAR_FUNC_A_ALL[]
            {
                E_STAT_VAR_FUNC_A_ALL.DISTR_T
            };
        }


        static private void InitMenuData()
        {
            // Each page holds a single item, so all three neighbour indices are null and there is
            // no movement between items.
            s_menuSsum = new MenuPageData
            (
                new PageMenuItem[]
                {
                    PageMenuItem.Init
                    (
                        null, null, null,//上下左按鍵 對應
                        StatCommon.Click_SUM_X,
                        StatCommon.COMMON_MENU_DISP(E_COMMON_MENU_DISP.SUM_X)
                    )
                },
                E_BTN_HARD.IMG_G1_MODE,
                null
            );


            s_menuSvar = new MenuPageData
            (
                new PageMenuItem[]
                {
                    PageMenuItem.Init
                    (
                        null, null, null,//上下左按鍵 對應
                        StatCommon.Click_SD_X,
                        StatCommon.COMMON_MENU_DISP(E_COMMON_MENU_DISP.SD_X)
                    ),
                },
                E_BTN_HARD.IMG_G1_MODE,
                null
            );
        }
    }






}
