/*
 * Lookup table from equation symbols to the display blocks that draw them. The table is filled
 * once in the static constructor. Get indexes it by the symbol's numeric value, so each
 * E_EQN_SYMBOL value must match the slot filled for it below.
 */
namespace Calculator.Mode.Calc.Eqn
{
/// <summary>
/// Each entry should be unique. NO duplicated display packages.
/// </summary>
internal static class EqnDisplayData
{
    /// <summary>
    /// Jagged array: each slot is the block sequence for one symbol, either a letter alone or a
    /// letter with a subscript.
    /// </summary>
    private static E_BLOCK_ITEM[][] s_arrSymbol;
    
    static EqnDisplayData()
    {
        // 22 slots: a, b, c, d each plain and with subscripts 1 to 3 make 16, x plain and with
        // subscripts 1 to 3 makes 4 more, and y and z make 2.
        s_arrSymbol = new E_BLOCK_ITEM[22][];
        
        // display: a
        s_arrSymbol[0] = InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_LWC_A);
        
        // display: a1
        s_arrSymbol[1] = InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.SM_SUBS_1);
        
        // display: a2
        s_arrSymbol[2] = InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.SM_SUBS_2);
        
        // display: a3
        s_arrSymbol[3] = InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.SM_SUBS_3);
        
        // display: b
        s_arrSymbol[4] = InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_LWC_B);
        
        // display: b1
        s_arrSymbol[5] = InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_LWC_B, E_BLOCK_ITEM.SM_SUBS_1);
        
        // display: b2
        s_arrSymbol[6] = InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_LWC_B, E_BLOCK_ITEM.SM_SUBS_2);
        
        // display: b3
        s_arrSymbol[7] = InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_LWC_B, E_BLOCK_ITEM.SM_SUBS_3);
        
        // display: c
        s_arrSymbol[8] = InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_LWC_C);
        
        // display: c1
        s_arrSymbol[9] = InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.SM_SUBS_1);
        
        // display: c2
        s_arrSymbol[10] = InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.SM_SUBS_2);
        
        // display: c3
        s_arrSymbol[11] = InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.SM_SUBS_3);
        
        // display: d
        s_arrSymbol[12] = InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_LWC_D);
        
        // display: d1
        s_arrSymbol[13] = InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_LWC_D, E_BLOCK_ITEM.SM_SUBS_1);
        
        // display: d2
        s_arrSymbol[14] = InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_LWC_D, E_BLOCK_ITEM.SM_SUBS_2);
        
        // display: d3
        s_arrSymbol[15] = InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_LWC_D, E_BLOCK_ITEM.SM_SUBS_3);
        
        // display: x
        s_arrSymbol[16] = InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_LWC_X);
        
        // display: x1
        s_arrSymbol[17] = InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_LWC_X, E_BLOCK_ITEM.SM_SUBS_1);
        
        // display: x2
        s_arrSymbol[18] = InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_LWC_X, E_BLOCK_ITEM.SM_SUBS_2);
        
        // display: x3
        s_arrSymbol[19] = InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_LWC_X, E_BLOCK_ITEM.SM_SUBS_3);
        
        // display: y
        s_arrSymbol[20] = InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_LWC_Y);
        
        // display: z
        s_arrSymbol[21] = InpDataShared.GenArrBlock(E_BLOCK_ITEM.LTR_LWC_Z);
    }
    
    public static E_BLOCK_ITEM[] Get(E_EQN_SYMBOL item)
    {
        // A symbol whose value is 16 gets the plain x blocks. A value of 22 or more is outside the
        // table.
        return s_arrSymbol[(int) item];
    }
}
}
