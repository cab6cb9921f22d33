/*
 * Builds the calculator's fixed menu and message data once, in a static constructor. That data
 * covers text labels made of display blocks, the error messages, a one-page angle menu, the
 * multi-page mode and setup menu, and the clear menu. Each label pairs an array of letter blocks
 * from InpDataShared.GenArrBlock with a digit array from InpDataShared, and each menu page pairs a
 * label with a static handler that receives the MenuPage and the pressed hardware button. Handlers
 * switch mode through menu.ModeManager.SetMode, open another page with menu.ApplyPage, push a key,
 * or store a setting through DataLoader.SaveSettings and then call menu.Exit. All fields are
 * private and assigned only during static initialisation, and C# runs that initialisation before
 * any member is first read.
 */
namespace Calculator
{
    internal static class CalcBase_MenuData
    {
        /// <summary>
        /// Header labels built inline in the static constructor; each uses
        /// InpDataShared.EmptyArrDigit as its digit array, unlike the menu page labels.
        /// </summary>
        private static DispMenuData s_tableConst;
        private static DispMenuData s_tableConv;
        private static DispMenuData s_tableConvPrefx;
        /// <summary>
        /// Indexed by (int)E_COMMON_ERROR_DISP and sized to that enum's TOTAL by InitMenuError.
        /// </summary>
        private static DispMenuData[] s_arrError;
        /// <summary>
        /// Filled by InitMenuClear, InitMenuMode and InitMenuDrg respectively, each method writing
        /// only its own field.
        /// </summary>
        private static MenuClearData s_clear;
        private static MenuPageData s_mode;
        private static MenuPageData s_drg;

        /// <summary>
        /// Every mode binds the variables A-F, X, Y and M.
        /// </summary>
        public const bool IsUseVar = true;

        /// <summary>
        /// These getters return the same instances on every call, because nothing assigns the
        /// fields again after static initialisation.
        /// </summary>
        public static DispMenuData TableConst
            => s_tableConst;

        public static DispMenuData TableConv
            => s_tableConv;

        public static DispMenuData TableConvPrefx
            => s_tableConvPrefx;

        /// <summary>
        /// The enum is cast straight to an index with no range check: TOTAL or any out-of-range
        /// value throws IndexOutOfRangeException, and any member that InitMenuError leaves unfilled
        /// returns null.
        /// </summary>
        public static DispMenuData ArrError(E_COMMON_ERROR_DISP item)
            => s_arrError[(int)item];

        public static MenuClearData Clear
            => s_clear;

        public static MenuPageData Mode
            => s_mode;

        public static MenuPageData DRG
            => s_drg;

        /// <summary>
        /// Page indexes for the mode menu. Each member before TOTAL is the arrItem slot of one
        /// PageMenuItem and the value handlers pass to ApplyPage, while TOTAL sizes the array, so a
        /// new page must go before TOTAL and get an item in InitMenuMode. Members COMP_COMPLX to
        /// DISP form the top-level chain, and the rest are sub-pages reached from it.
        /// </summary>
        private enum E_PAGE_MODE : int
        {
            COMP_COMPLX,
            SD_REG_BASE,
            EQN_MAT_VCT,
            DEG_RAD_GRA,
            FIX_SCI_NORM,
            DISP,
            REG_LIN_LOG_EXP,
            REG_PWR_INV_QUAD,
            EQN_UNKNOWNS,
            EQN_DEGREE,
            EQN_UNKNOWNS_X,
            FIX_09,
            SCI_09,
            NORM_12,
            DISP_ENG,
            DISP_COMPLX_FORM,
            DISP_FRACTION,
            DISP_DOT_COMMA,
            TOTAL
        }

        /// <summary>
        /// Runs once, before the first access to any member of the class; if any step throws, the
        /// runtime reports a TypeInitializationException and the class stays unusable.
        /// </summary>
        static CalcBase_MenuData()
        {
            // The three header labels have different lengths (CONST 7 blocks, CONV 6, PREFIX 8),
            // and each ends with two CUR_DEFAULT blocks after its letters.
            s_tableConst = new DispMenuData
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_UPC_C, E_BLOCK_ITEM.LTR_UPC_O, E_BLOCK_ITEM.LTR_UPC_N,
                    E_BLOCK_ITEM.LTR_UPC_S, E_BLOCK_ITEM.LTR_UPC_T, E_BLOCK_ITEM.CUR_DEFAULT,
                    E_BLOCK_ITEM.CUR_DEFAULT
                ),
                InpDataShared.EmptyArrDigit
            );

            s_tableConv = new DispMenuData
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_UPC_C, E_BLOCK_ITEM.LTR_UPC_O, E_BLOCK_ITEM.LTR_UPC_N,
                    E_BLOCK_ITEM.LTR_UPC_V, E_BLOCK_ITEM.CUR_DEFAULT, E_BLOCK_ITEM.CUR_DEFAULT
                ),
                InpDataShared.EmptyArrDigit
            );

            s_tableConvPrefx = new DispMenuData
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_UPC_P, E_BLOCK_ITEM.LTR_UPC_R, E_BLOCK_ITEM.LTR_UPC_E,
                    E_BLOCK_ITEM.LTR_UPC_F, E_BLOCK_ITEM.LTR_UPC_I, E_BLOCK_ITEM.LTR_UPC_X,
                    E_BLOCK_ITEM.CUR_DEFAULT, E_BLOCK_ITEM.CUR_DEFAULT
                ),
                InpDataShared.EmptyArrDigit
            );

            InitMenuDrg();

            InitMenuError();

            InitMenuMode();

            InitMenuClear();
        }

        /// <summary>
        /// Every error label is twelve blocks long, and leading EMPTY blocks pad shorter first
        /// words so that ERROR starts at the same block in the first three. MATH ERROR is 2 blanks
        /// + 4 letters + 1 blank + 5 letters = 12, ARG ERROR is 3 + 3 + 1 + 5 = 12, and SYNTAX
        /// ERROR needs no padding at 6 + 1 + 5.
        /// </summary>
        private static void InitMenuError()
        {
            // Only MATH_ERROR, SYNTAX_ERROR, ARG_ERROR and CANT_SOLVE receive a label below, so
            // any other member before TOTAL keeps a null slot.
            s_arrError = new DispMenuData[(int)E_COMMON_ERROR_DISP.TOTAL];

            s_arrError[(int)E_COMMON_ERROR_DISP.MATH_ERROR]
            = new DispMenuData
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_UPC_M, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_T, E_BLOCK_ITEM.LTR_LWC_H,
                    E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_UPC_E, E_BLOCK_ITEM.LTR_UPC_R, E_BLOCK_ITEM.LTR_UPC_R,
                    E_BLOCK_ITEM.LTR_UPC_O, E_BLOCK_ITEM.LTR_UPC_R
                ),
                InpDataShared.EmptyArrDigit
            );

            s_arrError[(int)E_COMMON_ERROR_DISP.SYNTAX_ERROR]
            = new DispMenuData
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_UPC_S, E_BLOCK_ITEM.LTR_LWC_Y, E_BLOCK_ITEM.LTR_LWC_N,
                    E_BLOCK_ITEM.LTR_LWC_T, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_X,
                    E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_UPC_E, E_BLOCK_ITEM.LTR_UPC_R, E_BLOCK_ITEM.LTR_UPC_R,
                    E_BLOCK_ITEM.LTR_UPC_O, E_BLOCK_ITEM.LTR_UPC_R
                ),
                InpDataShared.EmptyArrDigit
            );

            s_arrError[(int)E_COMMON_ERROR_DISP.ARG_ERROR]
            = new DispMenuData
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_UPC_A, E_BLOCK_ITEM.LTR_LWC_R, E_BLOCK_ITEM.LTR_LWC_G,
                    E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_UPC_E, E_BLOCK_ITEM.LTR_UPC_R, E_BLOCK_ITEM.LTR_UPC_R,
                    E_BLOCK_ITEM.LTR_UPC_O, E_BLOCK_ITEM.LTR_UPC_R
                ),
                InpDataShared.EmptyArrDigit
            );

            // This label has its own layout but the same total: one leading blank, five blocks for
            // the word with its apostrophe, a blank, then five letters, making 1 + 5 + 1 + 5 = 12.
            s_arrError[(int)E_COMMON_ERROR_DISP.CANT_SOLVE]
            = new DispMenuData
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_UPC_C, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_N,
                    E_BLOCK_ITEM.MRK_APOSTROPHE, E_BLOCK_ITEM.LTR_LWC_T, E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_LWC_S, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.LTR_LWC_V,
                    E_BLOCK_ITEM.LTR_LWC_E
                ),
                InpDataShared.EmptyArrDigit
            );
        }

        /// <summary>
        /// Builds a one-page menu whose label places D, R and G at blocks 0, 3 and 7 of eight,
        /// paired with ArrDigit123_22.
        /// </summary>
        private static void InitMenuDrg()
        {
            DispMenuData disp = new
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_UPC_D, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_UPC_R, E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_UPC_G
                ),
                InpDataShared.ArrDigit123_22
            );

            // The only item passes default for all three page links because this menu has no other
            // page to link to. The button argument is BTN_G0_ANS where the mode menu passes
            // IMG_G1_MODE, and null fills the slot where the mode menu passes its extra action.
            s_drg = new MenuPageData
            (
                new PageMenuItem[]
                {
                    PageMenuItem.Init
                    (
                        default, default, default,
                        Click_DRG,
                        disp
                    )
                },
                E_BTN_HARD.BTN_G0_ANS,
                null
            );

            // Unlike Click_DEG_RAD_GRA in the mode menu, which saves ANGLE_UNIT and exits, this
            // handler stores nothing itself and does not call Exit. For buttons 1 to 3 it pushes
            // the current mode's DRG key with an argument derived from the pressed digit, and it
            // ignores every other button.
            static void Click_DRG(MenuPage menu, E_BTN_HARD btn)
            {
                switch (btn)
                {
                    case E_BTN_HARD.BTN_G0_NUM1:
                    case E_BTN_HARD.BTN_G0_NUM2:
                    case E_BTN_HARD.BTN_G0_NUM3:
                        // The mode is read at click time through menu.ModeManager.ModeCrt, so the
                        // pushed key comes from the key map of whichever mode is active when the
                        // button is pressed.
                        MenuPage.PushInputKeySimple
                        (
                            menu,
                            menu.ModeManager.ModeCrt.DataManager.Map.DictExtend[E_KEY_SHARED_EXTEND.DRG],
                            SS.OneBaseToZeroBaseAlt(COMMON_CONST.GetDigitBtn(btn))
                        );
                        break;
                }
            }
        }

        /// <summary>
        /// Fills one PageMenuItem per E_PAGE_MODE slot and reuses the disp variable for each label.
        /// Every label is a new DispMenuData, so reassigning disp never changes an item built
        /// earlier. In every call below, the first two Init arguments name the next and previous
        /// page of the same group, and the third names the top-level page that leads into the
        /// group; default fills any absent link.
        /// </summary>
        private static void InitMenuMode()
        {
            // Sized by TOTAL, and all 18 slots are assigned below; a slot left unassigned would
            // hold the element type's default value.
            PageMenuItem[] arrItem = new PageMenuItem[(int)E_PAGE_MODE.TOTAL];
            DispMenuData disp;

            disp = new
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_UPC_C, E_BLOCK_ITEM.LTR_UPC_O, E_BLOCK_ITEM.LTR_UPC_M, E_BLOCK_ITEM.LTR_UPC_P,
                    E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_UPC_C, E_BLOCK_ITEM.LTR_UPC_O, E_BLOCK_ITEM.LTR_UPC_M, E_BLOCK_ITEM.LTR_UPC_P,
                    E_BLOCK_ITEM.LTR_UPC_L, E_BLOCK_ITEM.LTR_UPC_X
                ),
                InpDataShared.ArrDigit12_4
            );

            // As the first top-level page, COMP_COMPLX has no previous link. The six top-level
            // pages chain COMP_COMPLX, SD_REG_BASE, EQN_MAT_VCT, DEG_RAD_GRA, FIX_SCI_NORM and
            // DISP through their first two arguments.
            arrItem[(int)E_PAGE_MODE.COMP_COMPLX] = PageMenuItem.Init
            (
                (int)E_PAGE_MODE.SD_REG_BASE,
                default,
                default,
                Click_COMP_COMPLX,
                disp
            );

            disp = new
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_UPC_S, E_BLOCK_ITEM.LTR_UPC_D, E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_UPC_R, E_BLOCK_ITEM.LTR_UPC_E, E_BLOCK_ITEM.LTR_UPC_G, E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_UPC_B, E_BLOCK_ITEM.LTR_UPC_A, E_BLOCK_ITEM.LTR_UPC_S, E_BLOCK_ITEM.LTR_UPC_E
                ),
                InpDataShared.ArrDigit123_23
            );

            arrItem[(int)E_PAGE_MODE.SD_REG_BASE] = PageMenuItem.Init
            (
                (int)E_PAGE_MODE.EQN_MAT_VCT,
                (int)E_PAGE_MODE.COMP_COMPLX,
                default,
                Click_SD_REG_BASE,
                disp
            );

            disp = new
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_UPC_E, E_BLOCK_ITEM.LTR_UPC_Q, E_BLOCK_ITEM.LTR_UPC_N, E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_UPC_M, E_BLOCK_ITEM.LTR_UPC_A, E_BLOCK_ITEM.LTR_UPC_T, E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_UPC_V, E_BLOCK_ITEM.LTR_UPC_C, E_BLOCK_ITEM.LTR_UPC_T
                ),
                InpDataShared.ArrDigit123_33
            );

            arrItem[(int)E_PAGE_MODE.EQN_MAT_VCT] = PageMenuItem.Init
            (
                (int)E_PAGE_MODE.DEG_RAD_GRA,
                (int)E_PAGE_MODE.SD_REG_BASE,
                default,
                Click_EQN_MAT_VCT,
                disp
            );

            disp = new
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_UPC_D, E_BLOCK_ITEM.LTR_LWC_E, E_BLOCK_ITEM.LTR_LWC_G, E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_UPC_R, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_D, E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_UPC_G, E_BLOCK_ITEM.LTR_LWC_R, E_BLOCK_ITEM.LTR_LWC_A
                ),
                InpDataShared.ArrDigit123_33
            );

            arrItem[(int)E_PAGE_MODE.DEG_RAD_GRA] = PageMenuItem.Init
            (
                (int)E_PAGE_MODE.FIX_SCI_NORM,
                (int)E_PAGE_MODE.EQN_MAT_VCT,
                default,
                Click_DEG_RAD_GRA,
                disp
            );

            disp = new
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_UPC_F, E_BLOCK_ITEM.LTR_LWC_I, E_BLOCK_ITEM.LTR_LWC_X, E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_UPC_S, E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.LTR_LWC_I, E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_UPC_N, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_R, E_BLOCK_ITEM.LTR_LWC_M
                ),
                InpDataShared.ArrDigit123_33
            );

            arrItem[(int)E_PAGE_MODE.FIX_SCI_NORM] = PageMenuItem.Init
            (
                (int)E_PAGE_MODE.DISP,
                (int)E_PAGE_MODE.DEG_RAD_GRA,
                default,
                Click_FIX_SCI_NORM,
                disp
            );

            disp = new
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_UPC_D, E_BLOCK_ITEM.LTR_LWC_I, E_BLOCK_ITEM.LTR_LWC_S, E_BLOCK_ITEM.LTR_LWC_P
                ),
                InpDataShared.ArrDigit1
            );

            // DISP ends the top-level chain, so its next link is default, and its handler only
            // opens the display sub-pages.
            arrItem[(int)E_PAGE_MODE.DISP] = PageMenuItem.Init
            (
                default,
                (int)E_PAGE_MODE.FIX_SCI_NORM,
                default,
                Click_DISP,
                disp
            );

            disp = new
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_UPC_L, E_BLOCK_ITEM.LTR_LWC_I, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_UPC_L, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_G, E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_UPC_E, E_BLOCK_ITEM.LTR_LWC_X, E_BLOCK_ITEM.LTR_LWC_P
                ),
                InpDataShared.ArrDigit123_33
            );

            // REG_LIN_LOG_EXP and REG_PWR_INV_QUAD form a two-page group under SD_REG_BASE;
            // Click_SD_REG_BASE opens the first with button 2, and the second is reached only
            // through the next link.
            arrItem[(int)E_PAGE_MODE.REG_LIN_LOG_EXP] = PageMenuItem.Init
            (
                (int)E_PAGE_MODE.REG_PWR_INV_QUAD,
                default,
                (int)E_PAGE_MODE.SD_REG_BASE,
                Click_REG_LIN_LOG_EXP,
                disp
            );

            disp = new
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_UPC_P, E_BLOCK_ITEM.LTR_LWC_W, E_BLOCK_ITEM.LTR_LWC_R, E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_UPC_I, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.LTR_LWC_V, E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_UPC_Q, E_BLOCK_ITEM.LTR_LWC_U, E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_D
                ),
                InpDataShared.ArrDigit123_33
            );

            arrItem[(int)E_PAGE_MODE.REG_PWR_INV_QUAD] = PageMenuItem.Init
            (
                default,
                (int)E_PAGE_MODE.REG_LIN_LOG_EXP,
                (int)E_PAGE_MODE.SD_REG_BASE,
                Click_REG_PWR_INV_QUAD,
                disp
            );

            // Both question pages of the equation group use ArrDigit23_12, and both their handlers
            // accept only buttons 2 and 3.
            disp = new
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_UPC_U, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.LTR_LWC_K, E_BLOCK_ITEM.LTR_LWC_N,
                    E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_W, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.LTR_LWC_S,
                    E_BLOCK_ITEM.MRK_QUESTION
                ),
                InpDataShared.ArrDigit23_12
            );

            // Equation group under EQN_MAT_VCT, ordered EQN_UNKNOWNS, EQN_DEGREE, EQN_UNKNOWNS_X;
            // Click_EQN_MAT_VCT opens the first with button 1, and the other two are reached
            // through the next links.
            arrItem[(int)E_PAGE_MODE.EQN_UNKNOWNS] = PageMenuItem.Init
            (
                (int)E_PAGE_MODE.EQN_DEGREE,
                default,
                (int)E_PAGE_MODE.EQN_MAT_VCT,
                Click_EQN_UNKNOWNS,
                disp
            );

            disp = new
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_UPC_D, E_BLOCK_ITEM.LTR_LWC_E, E_BLOCK_ITEM.LTR_LWC_G, E_BLOCK_ITEM.LTR_LWC_R,
                    E_BLOCK_ITEM.LTR_LWC_E, E_BLOCK_ITEM.LTR_LWC_E, E_BLOCK_ITEM.MRK_QUESTION
                ),
                InpDataShared.ArrDigit23_12
            );

            arrItem[(int)E_PAGE_MODE.EQN_DEGREE] = PageMenuItem.Init
            (
                (int)E_PAGE_MODE.EQN_UNKNOWNS_X,
                (int)E_PAGE_MODE.EQN_UNKNOWNS,
                (int)E_PAGE_MODE.EQN_MAT_VCT,
                Click_EQN_DEGREE,
                disp
            );

            // DISP_UNKNOWNS_X exposes these blocks, so changing this label also changes what that
            // property returns.
            disp = new
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_UPC_U, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.LTR_LWC_K, E_BLOCK_ITEM.LTR_LWC_N,
                    E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_W, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.LTR_LWC_S,
                    E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_UPC_X
                ),
                InpDataShared.ArrDigit1
            );

            arrItem[(int)E_PAGE_MODE.EQN_UNKNOWNS_X] = PageMenuItem.Init
            (
                default,
                (int)E_PAGE_MODE.EQN_DEGREE,
                (int)E_PAGE_MODE.EQN_MAT_VCT,
                Click_EQN_UNKNOWNS_X,
                disp
            );

            disp = new
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_UPC_F, E_BLOCK_ITEM.LTR_LWC_I, E_BLOCK_ITEM.LTR_LWC_X, E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.NUM_0, E_BLOCK_ITEM.MRK_TILDE, E_BLOCK_ITEM.NUM_9, E_BLOCK_ITEM.MRK_QUESTION
                ),
                InpDataShared.EmptyArrDigit
            );

            // FIX_09, SCI_09 and NORM_12 are single pages with no neighbours, and each is opened
            // directly from FIX_SCI_NORM by button 1, 2 or 3; their labels carry EmptyArrDigit.
            arrItem[(int)E_PAGE_MODE.FIX_09] = PageMenuItem.Init
            (
                default,
                default,
                (int)E_PAGE_MODE.FIX_SCI_NORM,
                Click_FIX_09,
                disp
            );

            disp = new
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_UPC_S, E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.LTR_LWC_I, E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.NUM_0, E_BLOCK_ITEM.MRK_TILDE, E_BLOCK_ITEM.NUM_9, E_BLOCK_ITEM.MRK_QUESTION
                ),
                InpDataShared.EmptyArrDigit
            );

            arrItem[(int)E_PAGE_MODE.SCI_09] = PageMenuItem.Init
            (
                default,
                default,
                (int)E_PAGE_MODE.FIX_SCI_NORM,
                Click_SCI_09,
                disp
            );

            disp = new
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_UPC_N, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_R, E_BLOCK_ITEM.LTR_LWC_M,
                    E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.NUM_1, E_BLOCK_ITEM.MRK_TILDE, E_BLOCK_ITEM.NUM_2,
                    E_BLOCK_ITEM.MRK_QUESTION
                ),
                InpDataShared.EmptyArrDigit
            );

            arrItem[(int)E_PAGE_MODE.NORM_12] = PageMenuItem.Init
            (
                default,
                default,
                (int)E_PAGE_MODE.FIX_SCI_NORM,
                Click_NORM_12,
                disp
            );

            disp = new
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_UPC_E, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.LTR_LWC_G, E_BLOCK_ITEM.LTR_UPC_O,
                    E_BLOCK_ITEM.LTR_UPC_N, E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_UPC_E, E_BLOCK_ITEM.LTR_LWC_N, E_BLOCK_ITEM.LTR_LWC_G, E_BLOCK_ITEM.LTR_UPC_O,
                    E_BLOCK_ITEM.LTR_UPC_F, E_BLOCK_ITEM.LTR_UPC_F
                ),
                InpDataShared.ArrDigit12_5
            );

            // Display group under DISP, ordered DISP_ENG, DISP_COMPLX_FORM, DISP_FRACTION,
            // DISP_DOT_COMMA; Click_DISP opens DISP_ENG with button 1, and the rest are reached
            // through the next links.
            arrItem[(int)E_PAGE_MODE.DISP_ENG] = PageMenuItem.Init
            (
                (int)E_PAGE_MODE.DISP_COMPLX_FORM,
                default,
                (int)E_PAGE_MODE.DISP,
                Click_DISP_ENG,
                disp
            );

            disp = new
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.ADD, E_BLOCK_ITEM.LTR_LWC_B, E_BLOCK_ITEM.LTR_LWC_I,
                    E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_LWC_R, E_BLOCK_ITEM.ANGLE, E_BLOCK_ITEM.LTR_SP_THETA
                ),
                InpDataShared.ArrDigit12_4
            );

            arrItem[(int)E_PAGE_MODE.DISP_COMPLX_FORM] = PageMenuItem.Init
            (
                (int)E_PAGE_MODE.DISP_FRACTION,
                (int)E_PAGE_MODE.DISP_ENG,
                (int)E_PAGE_MODE.DISP,
                Click_DISP_COMPLX_FORM,
                disp
            );

            disp = new
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_LWC_A, E_BLOCK_ITEM.LTR_LWC_B, E_BLOCK_ITEM.SLASH, E_BLOCK_ITEM.LTR_LWC_C,
                    E_BLOCK_ITEM.EMPTY, E_BLOCK_ITEM.LTR_LWC_D, E_BLOCK_ITEM.SLASH, E_BLOCK_ITEM.LTR_LWC_C
                ),
                InpDataShared.ArrDigit12_4
            );

            arrItem[(int)E_PAGE_MODE.DISP_FRACTION] = PageMenuItem.Init
            (
                (int)E_PAGE_MODE.DISP_DOT_COMMA,
                (int)E_PAGE_MODE.DISP_COMPLX_FORM,
                (int)E_PAGE_MODE.DISP,
                Click_DISP_FRACTION,
                disp
            );

            disp = new
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_UPC_D, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_T, E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_UPC_C, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_M, E_BLOCK_ITEM.LTR_LWC_M,
                    E_BLOCK_ITEM.LTR_LWC_A
                ),
                InpDataShared.ArrDigit12_3
            );

            arrItem[(int)E_PAGE_MODE.DISP_DOT_COMMA] = PageMenuItem.Init
            (
                default,
                (int)E_PAGE_MODE.DISP_FRACTION,
                (int)E_PAGE_MODE.DISP,
                Click_DISP_DOT_COMMA,
                disp
            );

            // IMG_G1_MODE and ModeExtraActApplyPage fill the slots where the DRG menu passes
            // BTN_G0_ANS and null.
            s_mode = new MenuPageData
            (
                arrItem,
                E_BTN_HARD.IMG_G1_MODE,
                ModeExtraActApplyPage
            );

            // Each handler below is a static local function, so it captures no state and works
            // only through the MenuPage and button it receives; any button not listed in its
            // switch is ignored and nothing happens.
            static void Click_COMP_COMPLX(MenuPage menu, E_BTN_HARD btn)
            {
                switch (btn)
                {
                    case E_BTN_HARD.BTN_G0_NUM1:
                        menu.ModeManager.SetMode(E_MODE_TYPE.COMP);
                        break;

                    case E_BTN_HARD.BTN_G0_NUM2:
                        menu.ModeManager.SetMode(E_MODE_TYPE.COMPLX);
                        break;
                }
            }

            // Button 2 does not choose a mode; it opens the regression sub-pages, while buttons 1
            // and 3 set SD and BASE directly.
            static void Click_SD_REG_BASE(MenuPage menu, E_BTN_HARD btn)
            {
                switch (btn)
                {
                    case E_BTN_HARD.BTN_G0_NUM1:
                        menu.ModeManager.SetMode(E_MODE_TYPE.SD);
                        break;

                    case E_BTN_HARD.BTN_G0_NUM2:
                        menu.ApplyPage(E_PAGE_MODE.REG_LIN_LOG_EXP);
                        break;

                    case E_BTN_HARD.BTN_G0_NUM3:
                        menu.ModeManager.SetMode(E_MODE_TYPE.BASE);
                        break;
                }
            }

            static void Click_EQN_MAT_VCT(MenuPage menu, E_BTN_HARD btn)
            {
                switch (btn)
                {
                    case E_BTN_HARD.BTN_G0_NUM1:
                        menu.ApplyPage(E_PAGE_MODE.EQN_UNKNOWNS);
                        break;

                    case E_BTN_HARD.BTN_G0_NUM2:
                        menu.ModeManager.SetMode(E_MODE_TYPE.MAT);
                        break;

                    case E_BTN_HARD.BTN_G0_NUM3:
                        menu.ModeManager.SetMode(E_MODE_TYPE.VCT);
                        break;
                }
            }

            // Buttons 1 to 3 store their GetDigitBtn value as ANGLE_UNIT, and the save is done
            // before menu.Exit is called.
            static void Click_DEG_RAD_GRA(MenuPage menu, E_BTN_HARD btn)
            {
                switch (btn)
                {
                    case E_BTN_HARD.BTN_G0_NUM1:
                    case E_BTN_HARD.BTN_G0_NUM2:
                    case E_BTN_HARD.BTN_G0_NUM3:
                        DataLoader.SaveSettings
                        (
                            E_SETTINGS.ANGLE_UNIT,
                            COMMON_CONST.GetDigitBtn(btn)
                        );
                        menu.Exit();
                        break;
                }
            }

            // Each digit opens a sub-page instead of setting anything, and all three sub-pages
            // write the same setting, E_SETTINGS.FIX_SCI_NORM, kept apart by offsets.
            static void Click_FIX_SCI_NORM(MenuPage menu, E_BTN_HARD btn)
            {
                switch (btn)
                {
                    case E_BTN_HARD.BTN_G0_NUM1:
                        menu.ApplyPage(E_PAGE_MODE.FIX_09);
                        break;

                    case E_BTN_HARD.BTN_G0_NUM2:
                        menu.ApplyPage(E_PAGE_MODE.SCI_09);
                        break;

                    case E_BTN_HARD.BTN_G0_NUM3:
                        menu.ApplyPage(E_PAGE_MODE.NORM_12);
                        break;
                }
            }

            static void Click_DISP(MenuPage menu, E_BTN_HARD btn)
            {
                switch (btn)
                {
                    case E_BTN_HARD.BTN_G0_NUM1:
                        menu.ApplyPage(E_PAGE_MODE.DISP_ENG);
                        break;
                }
            }

            static void Click_REG_LIN_LOG_EXP(MenuPage menu, E_BTN_HARD btn)
            {
                switch (btn)
                {
                    case E_BTN_HARD.BTN_G0_NUM1:
                        menu.ModeManager.SetMode(E_MODE_TYPE.REG_LIN);
                        break;

                    case E_BTN_HARD.BTN_G0_NUM2:
                        menu.ModeManager.SetMode(E_MODE_TYPE.REG_LOG);
                        break;

                    case E_BTN_HARD.BTN_G0_NUM3:
                        menu.ModeManager.SetMode(E_MODE_TYPE.REG_EXP);
                        break;
                }
            }

            static void Click_REG_PWR_INV_QUAD(MenuPage menu, E_BTN_HARD btn)
            {
                switch (btn)
                {
                    case E_BTN_HARD.BTN_G0_NUM1:
                        menu.ModeManager.SetMode(E_MODE_TYPE.REG_PWR);
                        break;

                    case E_BTN_HARD.BTN_G0_NUM2:
                        menu.ModeManager.SetMode(E_MODE_TYPE.REG_INV);
                        break;

                    case E_BTN_HARD.BTN_G0_NUM3:
                        menu.ModeManager.SetMode(E_MODE_TYPE.REG_QUAD);
                        break;
                }
            }

            // Button 1 is ignored here, so only buttons 2 and 3 lead to EQN_UNKNOWNS_2 and
            // EQN_UNKNOWNS_3.
            static void Click_EQN_UNKNOWNS(MenuPage menu, E_BTN_HARD btn)
            {
                switch (btn)
                {
                    case E_BTN_HARD.BTN_G0_NUM2:
                        menu.ModeManager.SetMode(E_MODE_TYPE.EQN_UNKNOWNS_2);
                        break;

                    case E_BTN_HARD.BTN_G0_NUM3:
                        menu.ModeManager.SetMode(E_MODE_TYPE.EQN_UNKNOWNS_3);
                        break;
                }
            }

            // Only button 1 is accepted on this page; its label offers just one choice.
            static void Click_EQN_UNKNOWNS_X(MenuPage menu, E_BTN_HARD btn)
            {
                switch (btn)
                {
                    case E_BTN_HARD.BTN_G0_NUM1:
                        menu.ModeManager.SetMode(E_MODE_TYPE.EQN_UNKNOWNS_X);
                        break;
                }
            }

            static void Click_EQN_DEGREE(MenuPage menu, E_BTN_HARD btn)
            {
                switch (btn)
                {
                    case E_BTN_HARD.BTN_G0_NUM2:
                        menu.ModeManager.SetMode(E_MODE_TYPE.EQN_DEGREE_2);
                        break;

                    case E_BTN_HARD.BTN_G0_NUM3:
                        menu.ModeManager.SetMode(E_MODE_TYPE.EQN_DEGREE_3);
                        break;
                }
            }

            // Fix stores the digit value with no offset, so if GetDigitBtn gives 0 to 9, Fix uses
            // 0 to 9 of the shared FIX_SCI_NORM setting.
            static void Click_FIX_09(MenuPage menu, E_BTN_HARD btn)
            {
                switch (btn)
                {
                    case E_BTN_HARD.BTN_G0_NUM0:
                    case E_BTN_HARD.BTN_G0_NUM1:
                    case E_BTN_HARD.BTN_G0_NUM2:
                    case E_BTN_HARD.BTN_G0_NUM3:
                    case E_BTN_HARD.BTN_G0_NUM4:
                    case E_BTN_HARD.BTN_G0_NUM5:
                    case E_BTN_HARD.BTN_G0_NUM6:
                    case E_BTN_HARD.BTN_G0_NUM7:
                    case E_BTN_HARD.BTN_G0_NUM8:
                    case E_BTN_HARD.BTN_G0_NUM9:
                        DataLoader.SaveSettings
                        (
                            E_SETTINGS.FIX_SCI_NORM,
                            COMMON_CONST.GetDigitBtn(btn)
                        );
                        menu.Exit();
                        break;
                }
            }

            // Sci adds 10 so that it stays apart from a Fix choice of the same digit. For example,
            // if GetDigitBtn gives 3 for button 3, Fix stores 3 and Sci stores 13.
            static void Click_SCI_09(MenuPage menu, E_BTN_HARD btn)
            {
                switch (btn)
                {
                    case E_BTN_HARD.BTN_G0_NUM0:
                    case E_BTN_HARD.BTN_G0_NUM1:
                    case E_BTN_HARD.BTN_G0_NUM2:
                    case E_BTN_HARD.BTN_G0_NUM3:
                    case E_BTN_HARD.BTN_G0_NUM4:
                    case E_BTN_HARD.BTN_G0_NUM5:
                    case E_BTN_HARD.BTN_G0_NUM6:
                    case E_BTN_HARD.BTN_G0_NUM7:
                    case E_BTN_HARD.BTN_G0_NUM8:
                    case E_BTN_HARD.BTN_G0_NUM9:
                        DataLoader.SaveSettings
                        (
                            E_SETTINGS.FIX_SCI_NORM,
                            COMMON_CONST.GetDigitBtn(btn) + 10
                        );
                        menu.Exit();
                        break;
                }
            }

            // Norm passes the digit through SS.OneBaseToZeroBaseAlt, the same helper the DRG
            // handler uses, and then adds 20, the offset that separates it from Fix (plus 0) and
            // Sci (plus 10).
            static void Click_NORM_12(MenuPage menu, E_BTN_HARD btn)
            {
                switch (btn)
                {
                    case E_BTN_HARD.BTN_G0_NUM1:
                    case E_BTN_HARD.BTN_G0_NUM2:
                        DataLoader.SaveSettings
                        (
                            E_SETTINGS.FIX_SCI_NORM,
                            SS.OneBaseToZeroBaseAlt(COMMON_CONST.GetDigitBtn(btn)) + 20
                        );
                        menu.Exit();
                        break;
                }
            }

            // Buttons 1 and 2 each store their GetDigitBtn value in DISP_ENG and then leave the
            // menu; the next three handlers follow the same pattern, each with its own setting.
            static void Click_DISP_ENG(MenuPage menu, E_BTN_HARD btn)
            {
                switch (btn)
                {
                    case E_BTN_HARD.BTN_G0_NUM1:
                    case E_BTN_HARD.BTN_G0_NUM2:
                        DataLoader.SaveSettings
                        (
                            E_SETTINGS.DISP_ENG,
                            COMMON_CONST.GetDigitBtn(btn)
                        );
                        menu.Exit();
                        break;
                }
            }

            static void Click_DISP_COMPLX_FORM(MenuPage menu, E_BTN_HARD btn)
            {
                switch (btn)
                {
                    case E_BTN_HARD.BTN_G0_NUM1:
                    case E_BTN_HARD.BTN_G0_NUM2:
                        DataLoader.SaveSettings
                        (
                            E_SETTINGS.DISP_COMPLX_FORM,
                            COMMON_CONST.GetDigitBtn(btn)
                        );
                        menu.Exit();
                        break;
                }
            }

            static void Click_DISP_FRACTION(MenuPage menu, E_BTN_HARD btn)
            {
                switch (btn)
                {
                    case E_BTN_HARD.BTN_G0_NUM1:
                    case E_BTN_HARD.BTN_G0_NUM2:
                        DataLoader.SaveSettings
                        (
                            E_SETTINGS.DISP_FRACTION,
                            COMMON_CONST.GetDigitBtn(btn)
                        );
                        menu.Exit();
                        break;
                }
            }
            static void Click_DISP_DOT_COMMA(MenuPage menu, E_BTN_HARD btn)
            {
                switch (btn)
                {
                    case E_BTN_HARD.BTN_G0_NUM1:
                    case E_BTN_HARD.BTN_G0_NUM2:
                        DataLoader.SaveSettings
                        (
                            E_SETTINGS.DISP_DOTCOMMA,
                            COMMON_CONST.GetDigitBtn(btn)
                        );
                        menu.Exit();
                        break;
                }
            }

            // MenuPageData receives this as the mode menu's extra action in the slot that is null
            // for the DRG menu, so of these two menus only the mode menu makes these two
            // CommonDisp calls, mode display first and complex display second.
            static void ModeExtraActApplyPage(MenuPage menu)
            {
                menu.CommonDisp.ShowDisplayForMode();

                menu.CommonDisp.ShowDisplayForModeComplx();
            }
        }

        /// <summary>
        /// Reads the label blocks of the EQN_UNKNOWNS_X page back from the built mode menu instead
        /// of keeping a separate field. It relies on InitMenuMode storing that page at its enum
        /// index, and static initialisation sets s_mode before this getter can run.
        /// </summary>
        public static E_BLOCK_ITEM[] DISP_UNKNOWNS_X
            => s_mode.ArrPage[(int)E_PAGE_MODE.EQN_UNKNOWNS_X].Disp.ArrBlock;

        /// <summary>
        /// The heading lists three choices, memory clear, mode clear and reset all, paired with
        /// ArrDigit123_33, and each MenuClearItem pairs its own block label with the DataLoader
        /// method group for that choice.
        /// </summary>
        private static void InitMenuClear()
        {
            DispMenuData disp = new
            (
                InpDataShared.GenArrBlock
                (
                    E_BLOCK_ITEM.LTR_UPC_M, E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_UPC_M, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_D, E_BLOCK_ITEM.LTR_LWC_E,
                    E_BLOCK_ITEM.EMPTY,
                    E_BLOCK_ITEM.LTR_UPC_A, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.LTR_LWC_L
                ),
                InpDataShared.ArrDigit123_33
            );
            // Item order matches the order of the words in the heading label, so reordering or
            // adding items means keeping that heading and its digit array in step.
            MenuClearItem[] arrItem = new MenuClearItem[]
            {
                MenuClearItem.Init
                (
                    InpDataShared.GenArrBlock
                    (
                        E_BLOCK_ITEM.LTR_UPC_M, E_BLOCK_ITEM.LTR_LWC_E, E_BLOCK_ITEM.LTR_LWC_M,
                        E_BLOCK_ITEM.EMPTY,
                        E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.LTR_LWC_E, E_BLOCK_ITEM.LTR_LWC_A,
                        E_BLOCK_ITEM.LTR_LWC_R
                    ),
                    DataLoader.ClearMem
                ),
                MenuClearItem.Init
                (
                    InpDataShared.GenArrBlock
                    (
                        E_BLOCK_ITEM.LTR_UPC_M, E_BLOCK_ITEM.LTR_LWC_O, E_BLOCK_ITEM.LTR_LWC_D, E_BLOCK_ITEM.LTR_LWC_E,
                        E_BLOCK_ITEM.EMPTY,
                        E_BLOCK_ITEM.LTR_LWC_C, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.LTR_LWC_E, E_BLOCK_ITEM.LTR_LWC_A,
                        E_BLOCK_ITEM.LTR_LWC_R
                    ),
                    DataLoader.ClearMode
                ),
                MenuClearItem.Init
                (
                    InpDataShared.GenArrBlock
                    (
                        E_BLOCK_ITEM.LTR_UPC_R, E_BLOCK_ITEM.LTR_LWC_E, E_BLOCK_ITEM.LTR_LWC_S, E_BLOCK_ITEM.LTR_LWC_E,
                        E_BLOCK_ITEM.LTR_LWC_T, E_BLOCK_ITEM.EMPTY,
                        E_BLOCK_ITEM.LTR_UPC_A, E_BLOCK_ITEM.LTR_LWC_L, E_BLOCK_ITEM.LTR_LWC_L
                    ),
                    DataLoader.ClearAll
                )
            };

            s_clear = new MenuClearData
            (
                disp,
                arrItem
            );
        }
    }
}
