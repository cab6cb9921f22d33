/*
 * Builds, once per process through a static constructor, the tables the quadratic regression mode
 * reads: the ordered arrays of variables offered for solving, the three dictionaries and the key
 * data derived from them, and the two menu pages. Callers reach these only through read-only
 * getters, which return the shared instances themselves rather than copies. The arrays must exist
 * before CommonInitInputKey runs, because it takes them as input and fills the dictionaries and
 * key data through out parameters; the menu pages are built last.
 */
using System.Collections.Generic;
using static Calculator.Mode.Calc.Stat.StatCommon;

namespace Calculator.Mode.Calc.Stat.Reg.Type2
{
    /// <summary>
    /// 模式 “回歸 反矩陣解” 的 IKey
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

        /// <summary>
        /// The two menu pages built by InitMenuData, the summation page and the
        /// statistical-variable page; CalcRegQuad passes both to its CalcStat base.
        /// </summary>
        static private MenuPageData s_menuSsum;//統計變量的和
        static private MenuPageData s_menuSvar;//統計變量

        //三個 母群組 的 dictionary
        static private Dictionary<E_VIP_VAR_ALL, object> s_mapVipVar;//VIP：Very Important Practical 最重要又常用的
        static private Dictionary<E_STAT_VAR_ALL, object> s_mapStatVar;//前兩者集合 外一般性集合
        static private Dictionary<E_STAT_VAR_FUNC_A_ALL, object> s_mapStatVarFuncA;//可以計算出來的 VIP和S.V 數學公式

        //對應的 inverse 母群組 (注意排列！)
        static private E_VIP_VAR_ALL[] s_invMapVipVar;
        /// <summary>
        /// These arrays are both the solvable set listed on the first menu layer and the input
        /// CommonInitInputKey builds the dictionaries from; keep their entries in the listed order.
        /// </summary>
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

            // Fills the three dictionaries and s_data from the arrays above, all through out
            // parameters.
            CommonInitInputKey(s_invMapVipVar, s_invMapStatVar, s_invMapStatVarFuncA, out s_mapVipVar, out s_mapStatVar, out s_mapStatVarFuncA, out s_data);

            InitMenuData();
        }



        /// <summary>
        /// 初始化 一開始啟動可用的 Stat 母群組
        ///
        /// “第一層”選單 只顯示以下出現 可供求解的項目
        /// </summary>
        static private E_VIP_VAR_ALL[] InitArr_Z_VIP_VAR()
        {
            // Beyond the count and the sums of x, x², y, y² and xy, this set adds SUM_X3, SUM_X2_Y
            // and SUM_X4; together with Σx, Σx², Σy and Σxy, the sums Σx³, Σx⁴ and Σx²y appear in
            // the normal equations of a least-squares fit y = A + Bx + Cx².
            return new E_VIP_VAR_ALL[]
            {
                E_VIP_VAR_ALL.N_COUNT,
                E_VIP_VAR_ALL.SUM_X2,
                E_VIP_VAR_ALL.SUM_X,
                E_VIP_VAR_ALL.SUM_Y2,
                E_VIP_VAR_ALL.SUM_Y,
                E_VIP_VAR_ALL.SUM_XY,
                E_VIP_VAR_ALL.SUM_X3,
                E_VIP_VAR_ALL.SUM_X2_Y,
                E_VIP_VAR_ALL.SUM_X4,
            };
        }

        static private E_STAT_VAR_ALL[] InitArr_Z_STAT_VAR()
        {
            // The x and y means with their population and sample deviations, followed by the three
            // coefficients A, B and C of the quadratic formula.
            return new E_STAT_VAR_ALL[]
            {
                E_STAT_VAR_ALL.X_ARITHMETIC_MEAN,
                E_STAT_VAR_ALL.X_POPULA_SD,
                E_STAT_VAR_ALL.X_SAMPLE_SD,
                E_STAT_VAR_ALL.Y_ARITHMETIC_MEAN,
                E_STAT_VAR_ALL.Y_POPULA_SD,
                E_STAT_VAR_ALL.Y_SAMPLE_SD,
                E_STAT_VAR_ALL.REG_TYPE2_COEF_A,
                E_STAT_VAR_ALL.REG_TYPE2_COEF_B,
                E_STAT_VAR_ALL.REG_TYPE2_COEF_C,
            };
        }


        static private E_STAT_VAR_FUNC_A_ALL[] InitArr_Z_STAT_VAR_FUNC_A()
        {
            // REG_TYPE2_X1_EST and REG_TYPE2_X2_EST are separate x entries, matching the two roots
            // a quadratic can give for one y value.
            return new E_STAT_VAR_FUNC_A_ALL[]
            {
                E_STAT_VAR_FUNC_A_ALL.DISTR_T,
                E_STAT_VAR_FUNC_A_ALL.REG_TYPE2_X1_EST,
                E_STAT_VAR_FUNC_A_ALL.REG_TYPE2_X2_EST,
                E_STAT_VAR_FUNC_A_ALL.REG_TYPE2_Y_EST
            };
        }


        static private void InitMenuData()
        {
            // Each PageMenuItem.Init takes three neighbour indices, a click handler and a display
            // entry; in both pages the first index points to the next item and the second to the
            // previous one, with null ending the chain, and the third is never set. Example: item
            // 1 links forward to 2 and back to 0.
            s_menuSsum = new MenuPageData
            (
                new PageMenuItem[]
                {
                    PageMenuItem.Init
                    (
                        1, null, null,//上下左按鍵 對應
                        Click_SUM_X,
                        COMMON_MENU_DISP( E_COMMON_MENU_DISP.SUM_X )
                    ),
                    PageMenuItem.Init
                    (
                        2, 0, null,//上下左按鍵 對應
                        Click_SUM_Y,
                        COMMON_MENU_DISP( E_COMMON_MENU_DISP.SUM_Y )
                    ),
                    PageMenuItem.Init
                    (
                        null, 1, null,//上下左按鍵 對應
                        Click_SUM_REG_TYPE2,
                        COMMON_MENU_DISP( E_COMMON_MENU_DISP.SUM_REG_TYPE2 )
                    )
                },
                E_BTN_HARD.IMG_G1_MODE,
                null
            );


            // Four items chained 0-1-2-3 in the same way, with the coefficient item between the y
            // deviation item and the estimate item.
            s_menuSvar = new MenuPageData
            (
                new PageMenuItem[]
                {
                    PageMenuItem.Init
                    (
                        1, null, null,//上下左按鍵 對應
                        Click_SD_X,
                        COMMON_MENU_DISP( E_COMMON_MENU_DISP.SD_X )
                    ),
                    PageMenuItem.Init
                    (
                        2, 0, null,//上下左按鍵 對應
                        Click_SD_Y,
                        COMMON_MENU_DISP( E_COMMON_MENU_DISP.SD_Y )
                    ),
                    PageMenuItem.Init
                    (
                        3, 1, null,//上下左按鍵 對應
                        Click_REG_TYPE2_COEFF,
                        COMMON_MENU_DISP( E_COMMON_MENU_DISP.REG_TYPE2_COEFF)
                    ),
                    PageMenuItem.Init
                    (
                        null, 2, null,//上下左按鍵 對應
                        Click_REG_TYPE2_EST,
                        COMMON_MENU_DISP( E_COMMON_MENU_DISP.REG_TYPE2_EST)
                    )
                },
                E_BTN_HARD.IMG_G1_MODE,
                null
            );
        }
    }
}
