/*
 * Holds the menu labels and the actions behind them as two jagged tables. The outer index is
 * E_MENU_TYPE, and the inner index is the item enum for that menu. The static constructor fills
 * the texts first, sizes each action row from its text row, then assigns the lambdas, which call
 * back into ContextMenuMain. A single shared StringBuilder and a nullable extra error message
 * support the alert text that ContextMenuMain builds.
 */
using Calculator;
using System;
using System.Text;

namespace CalcContextMenu
{
    internal static class CtxHelper
    {
        /// <summary>
        /// Passed as the cancel button of every alert and action sheet, so choosing it returns this
        /// text, which is in no menu table and gives index -1.
        /// </summary>
        public const string TEXT_CANCEL = "Close";

        public const string CTX_MENU_TITLE = "Menu";
        public const string URD_MENU_TITLE = "Undo/Redo";
        public const string CPP_MENU_TITLE = "Copy/Paste";

        /// <summary>
        /// Appended to entries that open another menu, e.g. "Undo/Redo...".
        /// </summary>
        private const string SUB_MENU_POSTFIX = "...";

        public const string TEXT_COPY = "Copied!";
        public const string TEXT_PASTE = "✔️ Pasted!";
        public const string TEXT_PASTE_FAILED = "✗ Can't paste! :(";

        private const string DESCR_INFO = "-------";
        private const string DESCR_VALUE = "Value";
        private const int LIMIT_VALUE_LENGTH = 100;

        /// <summary>
        /// Each row has the same length as its enum's TOTAL, and m_arrAction reuses these lengths, so
        /// every text slot needs a matching action slot.
        /// </summary>
        private static string[][] m_arrText;
        /// <summary>
        /// Indexed the same way as m_arrText. A slot left without a lambda stays null and throws
        /// when Execute reaches it.
        /// </summary>
        private static Action[][] m_arrAction;
        /// <summary>
        /// The context texts with MENU_SPECIAL appended, used only by ContextMenuMain's special
        /// menu.
        /// </summary>
        private static string[] m_arrTextContextSpecial;

        // Related context menu specially for supporting Old Versions

        public const string MENU_SPECIAL = "Special";

        // End context menu specially for supporting Old Versions

        static CtxHelper()
        {
            // Each E_MENU_TYPE below TOTAL must have its row filled before the action loop, which
            // reads m_arrText[j].Length and would fail on a null row.
            m_arrText = new string[(int)E_MENU_TYPE.TOTAL][];
            m_arrAction = new Action[(int)E_MENU_TYPE.TOTAL][];

            int i;
            // CONTEXT
            i = (int)E_MENU_TYPE.CONTEXT;
            // Menus find the chosen item with Array.IndexOf, so duplicate labels in one row would
            // always resolve to the first one.
            m_arrText[i] = new string[(int)E_CONTEXT_MENU.TOTAL];
            
            m_arrText[i][(int)E_CONTEXT_MENU.SHOW_RESULT_RAW] = "Show Full Result";
            m_arrText[i][(int)E_CONTEXT_MENU.UNDO_REDO] = URD_MENU_TITLE + SUB_MENU_POSTFIX;
            m_arrText[i][(int)E_CONTEXT_MENU.COPY_PASTE_MENU] = CPP_MENU_TITLE + SUB_MENU_POSTFIX;
            m_arrText[i][(int)E_CONTEXT_MENU.ABOUT] = "About";

            // special for supporting Old Versions
            m_arrTextContextSpecial = new string[m_arrText[i].Length + 1];
            // Copies the labels in order, so context item n keeps index n and ContextMenuMain can
            // cast indices below the context length straight to E_CONTEXT_MENU.
            for (int j = 0; j < m_arrText[i].Length; j++)
            {
                m_arrTextContextSpecial[j] = m_arrText[i][j];
            }
            // Placed last, so its index equals the context row length, the value ContextMenuMain
            // uses to tell it apart.
            m_arrTextContextSpecial[m_arrTextContextSpecial.Length - 1] = MENU_SPECIAL;

            // UNDO_REDO
            i = (int)E_MENU_TYPE.UNDO_REDO;
            m_arrText[i] = new string[(int)E_UDO_RDO_MENU.TOTAL];

            m_arrText[i][(int)E_UDO_RDO_MENU.UNDO] = "Undo";
            m_arrText[i][(int)E_UDO_RDO_MENU.REDO] = "Redo";

            // COPY_PASTE
            i = (int)E_MENU_TYPE.COPY_PASTE;
            m_arrText[i] = new string[(int)E_CPY_PAS_MENU.TOTAL];

            m_arrText[i][(int)E_CPY_PAS_MENU.COPY_RESULT] = "Copy Result";
            m_arrText[i][(int)E_CPY_PAS_MENU.PASTE_RESULT] = "Paste Result";
            m_arrText[i][(int)E_CPY_PAS_MENU.COPY_FORMULA] = "Copy Formula";
            m_arrText[i][(int)E_CPY_PAS_MENU.PASTE_FORMULA] = "Paste Formula";
            m_arrText[i][(int)E_CPY_PAS_MENU.COPY_FORMULA_CODE] = "Copy Formula Code";
            m_arrText[i][(int)E_CPY_PAS_MENU.PASTE_FORMULA_CODE] = "Paste Formula Code";

            // -----

            for (int j = 0; j < m_arrText.Length; j++)
            {
                // Runs only after every text row exists, so each action row gets exactly as many
                // slots as its labels.
                m_arrAction[j] = new Action[m_arrText[j].Length];
            }

            // CONTEXT
            i = (int)E_MENU_TYPE.CONTEXT;
            m_arrAction[i][(int)E_CONTEXT_MENU.SHOW_RESULT_RAW] = () => ContextMenuMain.ShowResultRaw();
            m_arrAction[i][(int)E_CONTEXT_MENU.UNDO_REDO] = () => ContextMenuMain.UndoRedoMain();
            m_arrAction[i][(int)E_CONTEXT_MENU.COPY_PASTE_MENU] = () => ContextMenuMain.ShowCopyPasteMenu();
            m_arrAction[i][(int)E_CONTEXT_MENU.ABOUT] = () => ContextMenuMain.ShowAbout();

            // UNDO_REDO
            i = (int)E_MENU_TYPE.UNDO_REDO;
            m_arrAction[i][(int)E_UDO_RDO_MENU.UNDO] = () => ContextMenuMain.Undo();
            m_arrAction[i][(int)E_UDO_RDO_MENU.REDO] = () => ContextMenuMain.Redo();

            // COPY_PASTE
            i = (int)E_MENU_TYPE.COPY_PASTE;
            m_arrAction[i][(int)E_CPY_PAS_MENU.COPY_RESULT] = () => ContextMenuMain.CopyResult();
            m_arrAction[i][(int)E_CPY_PAS_MENU.PASTE_RESULT] = () => ContextMenuMain.PasteResult();
            m_arrAction[i][(int)E_CPY_PAS_MENU.COPY_FORMULA] = () => ContextMenuMain.CopyFormula();
            m_arrAction[i][(int)E_CPY_PAS_MENU.PASTE_FORMULA] = () => ContextMenuMain.PasteFormula();
            m_arrAction[i][(int)E_CPY_PAS_MENU.COPY_FORMULA_CODE] = () => ContextMenuMain.CopyFormulaCode();
            m_arrAction[i][(int)E_CPY_PAS_MENU.PASTE_FORMULA_CODE] = () => ContextMenuMain.PasteFormulaCode();
        }

        /// <summary>
        /// The per-enum overloads return one label. There are overloads only for the context and
        /// copy/paste menus.
        /// </summary>
        public static string ArrText(E_CONTEXT_MENU item)
        {
            return m_arrText[(int)E_MENU_TYPE.CONTEXT][(int)item];
        }
        public static string ArrText(E_CPY_PAS_MENU item)
        {
            return m_arrText[(int)E_MENU_TYPE.COPY_PASTE][(int)item];
        }
        /// <summary>
        /// Returns the stored row itself, not a copy, so changing its elements changes the menu for
        /// every later caller.
        /// </summary>
        public static string[] ArrText(E_MENU_TYPE item)
        {
            return m_arrText[(int)item];
        }
        // special for supporting Old Versions
        public static string[] ArrTextContextSpecial { get { return m_arrTextContextSpecial; } }

        /// <summary>
        /// Runs the stored lambda directly. An index outside the enum's range throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static void Execute(E_CONTEXT_MENU item)
        {
            m_arrAction[(int)E_MENU_TYPE.CONTEXT][(int)item]();
        }
        public static void Execute(E_UDO_RDO_MENU item)
        {
            m_arrAction[(int)E_MENU_TYPE.UNDO_REDO][(int)item]();
        }
        public static void Execute(E_CPY_PAS_MENU item)
        {
            m_arrAction[(int)E_MENU_TYPE.COPY_PASTE][(int)item]();
        }

        // Common

        private static StringBuilder m_builder = new StringBuilder();

        /// <summary>
        /// Every caller gets the same instance, and the Builder helpers below append to it. Text
        /// must be taken out with ToString before the next CleanBuilder call.
        /// </summary>
        public static StringBuilder CleanBuilder()
        {
            m_builder.Clear();
            return m_builder;
        }
        /// <summary>
        /// Returns the shared builder's current text unchanged.
        /// </summary>
        public static string GetCrtStringInBuilder()
        {
            return m_builder.ToString();
        }
        /// <summary>
        /// Appends a newline, the dash line and another newline, so each following section starts
        /// on its own line.
        /// </summary>
        public static void BuilderAppendTextSeparation()
        {
            m_builder.AppendLine();
            m_builder.Append(DESCR_INFO);
            m_builder.AppendLine();
        }
        /// <summary>
        /// Values over 100 characters show only their first 100 followed by "...". A null value
        /// throws at value.Length.
        /// </summary>
        public static void BuilderAppendValue(string value)
        {
            BuilderAppendTextSeparation();
            if(value.Length > LIMIT_VALUE_LENGTH)
            {
                m_builder.AppendFormat("{0}: [{1}...]", DESCR_VALUE, value.Substring(0, LIMIT_VALUE_LENGTH));
            }
            else
            {
                m_builder.AppendFormat("{0}: [{1}]", DESCR_VALUE, value);
            }
        }

        /// <summary>
        /// Null means no extra message. Setting it lets a paste action add a reason to the failure
        /// alert.
        /// </summary>
        private static string s_extraErrorMsg;
        public static void ResetExtraErrorMsg()
        {
            s_extraErrorMsg = null;
        }
        public static void SetExtraErrorMsg(string value)
        {
            s_extraErrorMsg = value;
        }
        /// <summary>
        /// Returns true for any non-null message. The message is not cleared here, only by
        /// ResetExtraErrorMsg.
        /// </summary>
        public static bool GetExtraErrorMsg(out string value)
        {
            value = s_extraErrorMsg;
            return s_extraErrorMsg != null;
        }
    }
}
