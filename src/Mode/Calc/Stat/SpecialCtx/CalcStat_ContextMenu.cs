/*
 * Context menu for the statistics mode with three database actions: copy, paste and paste-append.
 * Each action looks up StatCommon.CrtMode when clicked, so it always works on the mode that is
 * current at that moment.
 */
using System;


using CalcContextMenu;

namespace Calculator.Mode.Calc.Stat.SpecialCtx
{
internal static class CalcStat_ContextMenu
{
    // storage
    private static ModeContextMenu s_specialContextMenu;
    public static ModeContextMenu SpecialContextMenu => s_specialContextMenu;
    
    // private
    private const string COPY_DATABASE        = "Copy Database";
    private const string PASTE_DATABASE       = "Paste Database";
    private const string PASTE_APPEND_DATABASE = "Paste-Append Database";
    
    #region constructor
    static CalcStat_ContextMenu()
    {
        // init a dictionary first
        string[] arrItemNameLong = new[] {COPY_DATABASE, PASTE_DATABASE, PASTE_APPEND_DATABASE};
        // This list runs parallel to the name list, so label i goes with action i and the two must
        // keep the same order.
        Action[] arrItemAction = new Action[]{CopyDatabase, PasteDatabase, PasteAppendDatabase};
        s_specialContextMenu = new ModeContextMenu(arrItemNameLong, arrItemAction);
    }
    #endregion
    
    #region Item Actions
    private static void CopyDatabase()
    {
        CalcStat _c = StatCommon.CrtMode;
        var _sb = CtxHelper.CleanBuilder();
        // The mode writes its data into the shared builder, and that text is handed to the copy
        // routine under this item's label.
        _c.CopyDatabase(_sb);
        string _szCopy = _sb.ToString();
        
        ContextMenuMain.ContextCopy(COPY_DATABASE, _szCopy);
    }
    
    private static void PasteDatabase()
    {
        // Passes the mode's PasteDatabase method as the handler and asks for the usual user
        // notification.
        ContextMenuMain.ContextPaste(PASTE_DATABASE, StatCommon.CrtMode.PasteDatabase, isNormallyNotifyUser: true);
    }
    
    private static void PasteAppendDatabase()
    {
        // Same as PasteDatabase, but passes PasteAppendDatabase as the handler.
        ContextMenuMain.ContextPaste(PASTE_APPEND_DATABASE, StatCommon.CrtMode.PasteAppendDatabase, isNormallyNotifyUser: true);
    }
    #endregion
}
}
