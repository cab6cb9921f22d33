/*
 * Static key and menu registry for a regression statistics mode. It lists the summation variables,
 * result variables and estimate functions this mode accepts. StatCommon.CommonInitInputKey turns
 * those lists into lookup dictionaries and the mode's key data. Two menu pages are then built, one
 * with two summation items and one with four statistics items. The static constructor needs this
 * order: the arrays first, because CommonInitInputKey receives them, and the menus last.
 */
using System.Collections.Generic;


namespace Calculator.Mode.Calc.Stat.Reg.Type1
{
internal static class IKey
{
    // Arrays to store all input keys
    // Vip
    private static E_VIP_VAR_ALL[] s_invMapVipVar;
    
    // StatVar
    private static E_STAT_VAR_ALL[] s_invMapStatVar;
    
    // StatVarFuncA
    private static E_STAT_VAR_FUNC_A_ALL[] s_invMapStatVarFuncA;
    
    // Make a dictionary for searching purpose
    private static Dictionary<E_VIP_VAR_ALL, object> s_mapVipVar;
    /// <summary>
    /// The three dictionaries and s_data are written only through the out parameters of
    /// CommonInitInputKey.
    /// </summary>
    private static Dictionary<E_STAT_VAR_ALL, object> s_mapStatVar;
    private static Dictionary<E_STAT_VAR_FUNC_A_ALL, object> s_mapStatVarFuncA;
    
    // input key data
    private static ModeKeyData s_data;
    
    // expose key data
    public static IModeKeyData Data => s_data;
    
    // Menu data
    // Menu Ssum
    private static MenuPageData s_menuSsum;
    
    // Menu Svar
    private static MenuPageData s_menuSvar;
    
    // expose menu data
    public static MenuPageData MenuSsum => s_menuSsum;    
    public static MenuPageData MenuSvar => s_menuSvar;
    
    // expose dictionary
    public static Dictionary<E_VIP_VAR_ALL, object> MapVipVar => s_mapVipVar;
    public static Dictionary<E_STAT_VAR_ALL, object> MapStatVar => s_mapStatVar;
    public static Dictionary<E_STAT_VAR_FUNC_A_ALL, object> MapStatVarFuncA => s_mapStatVarFuncA;
    
    // expose array
    public static E_VIP_VAR_ALL[] InvMapVipVar => s_invMapVipVar;
    public static E_STAT_VAR_ALL[] InvMapStatVar => s_invMapStatVar;
    public static E_STAT_VAR_FUNC_A_ALL[] InvMapStatVarFuncA => s_invMapStatVarFuncA;
    
    // constructor
    static IKey()
    {
        // init arrays
        s_invMapVipVar = InitArr_Z_VIP_VAR();
        s_invMapStatVar = InitArr_Z_STAT_VAR();
        s_invMapStatVarFuncA = InitArr_Z_STAT_VAR_FUNC_A();
        
        // init shared data
        StatCommon.CommonInitInputKey(
            s_invMapVipVar, s_invMapStatVar, s_invMapStatVarFuncA, 
            out s_mapVipVar, out s_mapStatVar, out s_mapStatVarFuncA, 
            out s_data);
        
        // init menu data
        InitMenuData();
    }
    
    // init arrays
    private static E_VIP_VAR_ALL[] InitArr_Z_VIP_VAR()
    {
        // Six summation variables: the count n and the sums of x², x, y², y and xy.
        return new E_VIP_VAR_ALL[] 
        {
            E_VIP_VAR_ALL.N_COUNT, 
            E_VIP_VAR_ALL.SUM_X2, 
            E_VIP_VAR_ALL.SUM_X, 
            E_VIP_VAR_ALL.SUM_Y2, 
            E_VIP_VAR_ALL.SUM_Y, 
            E_VIP_VAR_ALL.SUM_XY
        };
    }
    
    
    private static E_STAT_VAR_ALL[] InitArr_Z_STAT_VAR()
    {
        // Nine results: mean and population and sample deviations for x and for y, the two
        // regression coefficients and the correlation coefficient.
        return new E_STAT_VAR_ALL[] 
        {
            E_STAT_VAR_ALL.X_ARITHMETIC_MEAN, 
            E_STAT_VAR_ALL.X_POPULA_SD,
            E_STAT_VAR_ALL.X_SAMPLE_SD,
            E_STAT_VAR_ALL.Y_ARITHMETIC_MEAN,
            E_STAT_VAR_ALL.Y_POPULA_SD,
            E_STAT_VAR_ALL.Y_SAMPLE_SD,
            E_STAT_VAR_ALL.REG_TYPE1_COEF_A,
            E_STAT_VAR_ALL.REG_TYPE1_COEF_B,
            E_STAT_VAR_ALL.COR_COEF_R
        };
    }

    
    private static E_STAT_VAR_FUNC_A_ALL[] InitArr_Z_STAT_VAR_FUNC_A()
    {
        // Three functions: a t distribution and the x and y estimates of this regression type.
        return new E_STAT_VAR_FUNC_A_ALL[] 
        {
            E_STAT_VAR_FUNC_A_ALL.DISTR_T,
            E_STAT_VAR_FUNC_A_ALL.REG_TYPE1_X_EST,
            E_STAT_VAR_FUNC_A_ALL.REG_TYPE1_Y_EST
        };
    }

    // init MenuData
    private static void InitMenuData()
    {
        // just a good old, troublesome code about initializing objects
        PageMenuItem[] arr_I_1 = new PageMenuItem[2];
        
        // _arr_I_1 is the slot being written and _I is the next index to give out. Each item is
        // linked to its neighbours through _I_Up (the following index) and _I_Down (the preceding
        // index), with null at the ends.
        int _arr_I_1 = -1;
        int _I = -1;
        int? _I_Up, _I_Down;
        
        _I_Down = null;
        int _I_Crt = _I = _I + 1;
        _I_Up = _I = _I + 1;
        
        // Item 0 has _I_Up = 1 and _I_Down = null.
        arr_I_1[_arr_I_1 = _arr_I_1 + 1] = PageMenuItem.Init(_I_Up, _I_Down, null, StatCommon.Click_SUM_X, StatCommon.COMMON_MENU_DISP(E_COMMON_MENU_DISP.SUM_X));
        
        _I_Down = _I_Crt;
        _I_Crt = _I_Up.Value;
        _I_Up = null;
        
        // Item 1 is the last item, so _I_Up = null and _I_Down = 0.
        arr_I_1[_arr_I_1 = _arr_I_1 + 1] = PageMenuItem.Init(_I_Up, _I_Down, null, StatCommon.Click_SUM_Y, StatCommon.COMMON_MENU_DISP(E_COMMON_MENU_DISP.SUM_Y));
        
        
        // init
        s_menuSsum = new MenuPageData(arr_I_1, E_BTN_HARD.IMG_G1_MODE, null);
        
        
        // The counters are reset for the second page. The links then run item0 (1, null), item1
        // (2, 0), item2 (3, 1), item3 (null, 2).
        PageMenuItem[] arr_I_2 = new PageMenuItem[4];
        
        _I = -1;
        _arr_I_1 = -1;
        _I_Down = null;
        _I_Crt = _I = _I + 1;
        _I_Up = _I = _I + 1;
        
        arr_I_2[_arr_I_1 = _arr_I_1 + 1] = PageMenuItem.Init(_I_Up, _I_Down, null, StatCommon.Click_SD_X, StatCommon.COMMON_MENU_DISP(E_COMMON_MENU_DISP.SD_X));
        
        _I_Down = _I_Crt;
        _I_Crt = _I_Up.Value;
        _I_Up = _I = _I + 1;
        
        arr_I_2[_arr_I_1 = _arr_I_1 + 1] = PageMenuItem.Init(_I_Up, _I_Down, null, StatCommon.Click_SD_Y, StatCommon.COMMON_MENU_DISP(E_COMMON_MENU_DISP.SD_Y));
        
        _I_Down = _I_Crt;
        _I_Crt = _I_Up.Value;
        _I_Up = _I = _I + 1;
        
        arr_I_2[_arr_I_1 = _arr_I_1 + 1] = PageMenuItem.Init(_I_Up, _I_Down, null, StatCommon.Click_REG_TYPE1_COEFF, StatCommon.COMMON_MENU_DISP(E_COMMON_MENU_DISP.REG_TYPE1_COEFF));
        
        _I_Down = _I_Crt;
        _I_Crt = _I_Up.Value;
        _I_Up = null;
        
        // Last item of the second page: its following index is null and its preceding index is 2.
        arr_I_2[_arr_I_1 = _arr_I_1 + 1] = PageMenuItem.Init(_I_Up, _I_Down, null, StatCommon.Click_REG_TYPE1_EST, StatCommon.COMMON_MENU_DISP(E_COMMON_MENU_DISP.REG_TYPE1_EST));
        
        // init
        s_menuSvar = new MenuPageData(arr_I_2, E_BTN_HARD.IMG_G1_MODE, null);
    }
}
}
