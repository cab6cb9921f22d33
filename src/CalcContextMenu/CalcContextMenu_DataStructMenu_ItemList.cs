namespace CalcContextMenu
{
	enum E_CONTEXT_MENU
	{
		/// <summary>
		/// Context menu slots; the explicit values act as indices, and TOTAL gives the count.
		/// </summary>
		SHOW_RESULT_RAW = 0, //Active nhirn con mat
		UNDO_REDO = 1, //Enable/Disable
		COPY_PASTE_MENU = 2, //Chi ap dung cho menu -> enable/disable neu nhu hien thi menu goc
		ABOUT = 3,

		TOTAL
	}

	enum E_MENU_TYPE
	{ 
		CONTEXT = 0, 
		UNDO_REDO = 1, 
		COPY_PASTE = 2, 
		TOTAL
	}


	/// <summary>
	/// TOTAL gives the item count of each submenu.
	/// </summary>
	enum E_UDO_RDO_MENU { UNDO = 0, REDO = 1, TOTAL }
	enum E_CPY_PAS_MENU { COPY_RESULT=0, PASTE_RESULT=1, COPY_FORMULA=2, PASTE_FORMULA=3, COPY_FORMULA_CODE=4, PASTE_FORMULA_CODE=5, TOTAL }
}
