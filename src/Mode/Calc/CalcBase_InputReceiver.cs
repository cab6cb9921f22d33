/*
 * Maps each hardware button to soft actions and dispatches clicks to them. Each button gets a
 * default, a shift and an alpha action, and variable buttons also get store and recall actions. A
 * derived receiver calls InitCommonBtnHard or InitCommonBtnHard_BaseN. Before that call it may
 * assign its own buttons with GenHB, because the common setup skips any slot that is already
 * filled. After setup, Click looks up the button's slot and passes it the mode's current alt input
 * state. The GenSB_ factories wrap a delegate, input key or alt key in a soft-button object bound
 * to m_mode, except GenSB_Other, which is not bound to the mode.
 */
using System;

namespace Calculator.Mode.Calc
{
    /// <summary>
    /// 計算モード用InputReceiver実装基底クラス
    /// </summary>
    abstract class CalcBase_InputReceiver : IInputReceiver
    {
        /// <summary>
        /// Key map taken from the data manager in the constructor; the factories use it to look up
        /// the InputKey pushed for a button.
        /// </summary>
        protected KeySharedMap m_map;
        protected CalcBase m_mode;
        /// <summary>
        /// Set only by InitCommonBtnHard_BaseN, so it and the DispManager property stay null until
        /// a derived class runs one of the init methods.
        /// </summary>
        IDispManager m_dispManager;
        protected CalcBase_DataManager m_dataManager;
        ITallenixUI m_tallenixUI;

        // ボタンのソフト割り当てに使うもの
        protected IBtnSoft m_btnEmpty;

        // ボタンのハード割り当てはここ
        BtnHard[] m_arrBtnHard = new BtnHard[51];

        /// <summary>
        /// The order matters: the data manager comes from the mode and the key map comes from the
        /// data manager, so m_mode must be assigned first.
        /// </summary>
        public CalcBase_InputReceiver(CalcBase mode)
        {
            m_mode = mode;
            m_dataManager = m_mode.DataManager_;
            m_map = m_dataManager.Map;
            m_tallenixUI = TallenixMaster.TallenixUI;
            m_btnEmpty = new BtnSoft_InputAct(m_mode);
        }

        /// <summary>
        /// Returns true when the button's slot is still empty, so derived-class assignments made
        /// earlier win over the common layout. The out parameter only echoes btn so callers can
        /// feed it straight into GenHB. The enum value indexes a 51-element array, so any value of
        /// 51 or more throws IndexOutOfRangeException.
        /// </summary>
        bool IsCommonBtnHard(E_BTN_HARD btn, out E_BTN_HARD btnAssigned)
        {
            btnAssigned = btn;
            return (m_arrBtnHard[(int)btn] == null);
        }

        /// <summary>
        /// Fills every still-empty slot with the common layout except the three display-dependent
        /// buttons, which InitCommonBtnHard adds. GenHB arguments are ordered default, shift,
        /// alpha. For example, DPAD_BTN_RIGHT moves the cursor right by default and recalls the
        /// variable at the cursor under shift.
        /// </summary>
        protected void InitCommonBtnHard_BaseN(IDispManager dispManager)
        {
            m_dispManager = dispManager;
            E_BTN_HARD btn;
            // The invisible button opens the context menu through GenSB_Other, which is not tied
            // to the mode's input handling.
            if (IsCommonBtnHard(E_BTN_HARD.BTN_INVISIBLE, out btn))
                GenHB(btn, GenSB_Other(m_tallenixUI.ShowContextMenu));
            if (IsCommonBtnHard(E_BTN_HARD.DPAD_BTN_LEFT, out btn))
                GenHB(btn, GenSB_InpKeyNoAltCheck(m_dataManager.MoveCursorLeft));
            if (IsCommonBtnHard(E_BTN_HARD.DPAD_BTN_RIGHT, out btn))
                GenHB(btn, GenSB_InpKeyNoAltCheck(m_dataManager.MoveCursorRight), GenSB_InpKeyNoAltCheck(m_mode.RecallVarAtCursor));
            if (IsCommonBtnHard(E_BTN_HARD.DPAD_BTN_UP, out btn))
                GenHB(btn, GenSB_InpKeyNoAltCheck(m_dataManager.MoveCursorUp), GenSB_InpKeyNoAltCheck(m_mode.CopyMultiStatementFromHistory));
            if (IsCommonBtnHard(E_BTN_HARD.DPAD_BTN_DOWN, out btn))
                GenHB(btn, GenSB_InpKeyNoAltCheck(m_dataManager.MoveCursorDown));
            if (IsCommonBtnHard(E_BTN_HARD.IMG_G1_ON, out btn))
                GenHB(btn, GenSB_Other(m_mode.ClearAll));
            // AC clears by default; under shift it shows the logo.
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G0A_AC, out btn))
                GenHB(btn, GenSB_Other(m_mode.Clear), GenSB_InpKeyNoAltCheck(()=>m_tallenixUI.ShowLogo(true)));
            if (IsCommonBtnHard(E_BTN_HARD.IMG_G1_MODE, out btn))
                GenHB(btn, GenSB_InpKeyNoAltCheck(()=>m_mode.OpenPage(CalcBase_MenuData.Mode)), GenSB_InpKeyNoAltCheck(()=>m_mode.OpenClear(CalcBase_MenuData.Clear)));
            if (IsCommonBtnHard(E_BTN_HARD.IMG_G1_SHIFT, out btn))
                GenHB(btn, GenSB_AltKey(E_ALT_KEY.SHIFT));
            if (IsCommonBtnHard(E_BTN_HARD.IMG_G1_ALPHA, out btn))
                GenHB(btn, GenSB_AltKey(E_ALT_KEY.ALPHA));
            // RCL selects the RCL alt key by default and the STO alt key under shift, so both
            // modifiers share one button.
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G1_RCL, out btn))
                GenHB(btn, GenSB_AltKey(E_ALT_KEY.RCL), GenSB_AltKey(E_ALT_KEY.STO));
            // DEL deletes by default, toggles insert mode under shift and undoes under alpha.
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G0A_DEL, out btn))
                GenHB(btn, GenSB_InpKeyNoAltCheck(m_dataManager.DeleteInputKey), GenSB_InpKeyNoAltCheck(m_dataManager.ToggleIsCursorIns), GenSB_InpKeyNoAltCheck(m_mode.UndoWithoutRedo));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G1_DX, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.INTEGRAL_DX)),
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.D_SLASH_DX)),
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.COLON)));
            // The shift layer is the constructor's m_btnEmpty, created without an action;
            // EQUAL_SOLVE is input under alpha.
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G1_CALC, out btn))
                GenHB(btn,
                      GenSB_InpKeyNoAltCheck(m_mode.Calc),
                      m_btnEmpty,
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.EQUAL_SOLVE)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G1_X_NEG1, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.X_INVERSE)),
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.FACTORIAL)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G1_CONST, out btn))
                GenHB(btn,
                      GenSB_InpKey(()=>m_mode.OpenTable(E_HELP_REF.CONST_TABLE)),
                      GenSB_InpKey(()=>m_mode.OpenTable(E_HELP_REF.CONV_TABLE)),
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.LOG_FUNC)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G1_ROOT, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.ROOT_SQUARE)),
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.ROOT_CUBE)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G1_X2, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.X_SQUARE)),
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.X_CUBE)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G1_CIRCUMFLEX, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.CIRCUMFLEX)),
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.ROOT_X)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G1_LOG, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.LOG)),
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.TEN_CIRCUMFLEX_X)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G1_LN, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.LN)),
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.E_CIRCUMFLEX_X)),
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.EULER_NUM)));
            // Storable-variable buttons get only default and shift actions here; GenHB_StorableVar
            // fills the alpha layer with the variable key itself, here A.
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G1_MINUS, out btn))
                GenHB_StorableVar(btn, E_STORABLE_VAR.A,
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.MINUS)));
            // HYP sets the HYP alt key. PushInputSin, PushInputCos and PushInputTan read it to
            // choose the hyperbolic functions.
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G1_HYP, out btn))
                GenHB_StorableVar(btn, E_STORABLE_VAR.C,
                      GenSB_AltKey(E_ALT_KEY.HYP));
            // Sin, cos and tan pass false for the plain function and true under shift for the
            // inverse.
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G1_SIN, out btn))
                GenHB_StorableVar(btn, E_STORABLE_VAR.D,
                      GenSB_InpKey(() => PushInputSin(false)),
                      GenSB_InpKey(() => PushInputSin(true)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G1_COS, out btn))
                GenHB_StorableVar(btn, E_STORABLE_VAR.E,
                      GenSB_InpKey(() => PushInputCos(false)),
                      GenSB_InpKey(() => PushInputCos(true)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G1_TAN, out btn))
                GenHB_StorableVar(btn, E_STORABLE_VAR.F,
                      GenSB_InpKey(() => PushInputTan(false)),
                      GenSB_InpKey(() => PushInputTan(true)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G1_PARENTHESIS_A, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.PARENTHESIS_A)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G1_PARENTHESIS_B, out btn))
                GenHB_StorableVar(btn, E_STORABLE_VAR.X,
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.PARENTHESIS_B)),
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.ABS)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G1_COMMA, out btn))
                GenHB_StorableVar(btn, E_STORABLE_VAR.Y,
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.COMMA)),
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.SEMICOLON)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G1_M_PLUS, out btn))
                GenHB_StorableVar(btn, E_STORABLE_VAR.M,
                      GenSB_InpKeyNoAltCheck(m_mode.DoMemoryAddition),
                      GenSB_InpKeyNoAltCheck(m_mode.DoMemorySubtraction));
            // Digit keys input the digit by default and a metric prefix under shift. Some, like 7,
            // add an alpha function.
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G0_NUM7, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.Digit(E_BTN_HARD.BTN_G0_NUM7)),
                      GenSB_InpKey(m_map.ConvPrefx(E_CONV_PREFX.MEGA)),
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.SIGMA_SUM)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G0_NUM8, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.Digit(E_BTN_HARD.BTN_G0_NUM8)),
                      GenSB_InpKey(m_map.ConvPrefx(E_CONV_PREFX.GIGA)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G0_NUM9, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.Digit(E_BTN_HARD.BTN_G0_NUM9)),
                      GenSB_InpKey(m_map.ConvPrefx(E_CONV_PREFX.TERA)),
                      GenSB_InpKey(()=>m_mode.OpenTable(E_HELP_REF.CONV_PREFX)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G0_NUM4, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.Digit(E_BTN_HARD.BTN_G0_NUM4)),
                      GenSB_InpKey(m_map.ConvPrefx(E_CONV_PREFX.MICRO)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G0_NUM5, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.Digit(E_BTN_HARD.BTN_G0_NUM5)),
                      GenSB_InpKey(m_map.ConvPrefx(E_CONV_PREFX.MILLI)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G0_NUM6, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.Digit(E_BTN_HARD.BTN_G0_NUM6)),
                      GenSB_InpKey(m_map.ConvPrefx(E_CONV_PREFX.KILO)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G0_OP_MUL, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.MULT)),
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.PERMUTATION)),
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.INT)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G0_OP_DIV, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.DIV)),
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.COMBINATION)),
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.MOD)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G0_NUM1, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.Digit(E_BTN_HARD.BTN_G0_NUM1)),
                      GenSB_InpKey(m_map.ConvPrefx(E_CONV_PREFX.FEMTO)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G0_NUM2, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.Digit(E_BTN_HARD.BTN_G0_NUM2)),
                      GenSB_InpKey(m_map.ConvPrefx(E_CONV_PREFX.PICO)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G0_NUM3, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.Digit(E_BTN_HARD.BTN_G0_NUM3)),
                      GenSB_InpKey(m_map.ConvPrefx(E_CONV_PREFX.NANO)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G0_OP_ADD, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.ADD)),
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.POL_FUNC)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G0_OP_SUB, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.SUBTRACT)),
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.REC_FUNC)));
            // Zero under shift rounds the number currently shown, rather than inserting a key.
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G0_NUM0, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.Digit(E_BTN_HARD.BTN_G0_NUM0)),
                      GenSB_InpKeyNoAltCheck(m_mode.RoundNumFromDisplay),
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.RND_FUNC)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G0_DOT, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.NUM_DOT)),
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.RAND_NUM)),
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.RAND_NUM_FUNC)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G0_EXP, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.EXP)),
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.PI)));
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G0_ANS, out btn))
                GenHB(btn,
                      GenSB_InpKey(m_map.I(E_KEY_SHARED_SIMPLE.ANS)),
                      GenSB_InpKeyNoAltCheck(() => m_mode.OpenPage(CalcBase_MenuData.DRG)));
            // Equals solves by default and calculates a percent under shift.
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G0_OP_EQUAL, out btn))
                GenHB(btn,
                      GenSB_InpKeyNoAltCheck(m_mode.Solve),
                      GenSB_InpKeyNoAltCheck(m_mode.CalculatePercent));
        }

        /// <summary>
        /// Runs the common setup first, which also stores dispManager in m_dispManager. It then
        /// adds the three buttons whose actions need the concrete CalcBase_DispManager, again only
        /// where the slot is still empty.
        /// </summary>
        protected void InitCommonBtnHard(CalcBase_DispManager dispManager)
        {
            InitCommonBtnHard_BaseN(dispManager);
            E_BTN_HARD btn;
            // The default action decides at click time: in result mode it toggles decimal/fraction
            // display, otherwise it inputs the FRACTION key. Shift toggles mixed versus improper
            // fraction.
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G1_FRACTION_ABC, out btn))
                GenHB(btn,
                      GenSB_ToggleDispAndPushInpKey(dispManager.ToggleDisplayDecimalVsFraction,
                      m_map.I(E_KEY_SHARED_SIMPLE.FRACTION)),
                      GenSB_InpKey(dispManager.ToggleDisplayMixVsImproperFraction));
            // Same pattern as the fraction button, plus storable variable B on the alpha layer.
            // Under shift it always toggles the degree display.
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G1_DEGREE, out btn))
                GenHB_StorableVar(btn, E_STORABLE_VAR.B,
                                  GenSB_ToggleDispAndPushInpKey(dispManager.ToggleDisplayDecimalVsDegree,
                                  m_map.I(E_KEY_SHARED_SIMPLE.DEGREE)),
                                  GenSB_InpKey(dispManager.ToggleDisplayDecimalVsDegree));
            // ENG navigates the engineering exponent one way by default and the other way under
            // shift.
            if (IsCommonBtnHard(E_BTN_HARD.BTN_G1_ENG, out btn))
                GenHB(btn,
                      GenSB_InpKey(new Action(() => dispManager.NavigateEngExp(false))),
                      GenSB_InpKey(new Action(() => dispManager.NavigateEngExp(true))));
        }

        /// <summary>
        /// Always replaces whatever the slot held, so calling it after the init methods overrides
        /// the common layout. Calling it before makes the init methods skip that button. Null shift
        /// or alpha values are passed on to the setters as they are.
        /// </summary>
        protected void GenHB(E_BTN_HARD btn, IBtnSoft btnDefault, IBtnSoft btnShift = null, IBtnSoft btnAlpha = null)
        {
            m_arrBtnHard[(int)btn] = new BtnHard(btnDefault);
            m_arrBtnHard[(int)btn].SetBtnShift(btnShift);
            m_arrBtnHard[(int)btn].SetBtnAlpha(btnAlpha);
        }
        /// <summary>
        /// The alpha layer is always the input key for storableVar, so callers cannot choose it.
        /// The store and recall actions capture storableVar, so each button stores to and recalls
        /// its own variable.
        /// </summary>
        protected void GenHB_StorableVar(E_BTN_HARD btn, E_STORABLE_VAR storableVar, IBtnSoft btnDefault, IBtnSoft btnShift = null)
        {
            m_arrBtnHard[(int)btn] = new BtnHard(btnDefault);
            m_arrBtnHard[(int)btn].SetBtnShift(btnShift);
            m_arrBtnHard[(int)btn].SetBtnAlpha(GenSB_InpKey(m_dataManager.Map.StorableVar(storableVar)));
            m_arrBtnHard[(int)btn].SetStorableVar(GenSB_InpKeyNoAltCheck(() => m_mode.StoreToVar(storableVar)), GenSB_InpKeyNoAltCheck(() => m_mode.RecallVar(storableVar)));
        }

        protected BtnSoft_InputAlt GenSB_AltKey(E_ALT_KEY altKey)
        {
            return new BtnSoft_InputAlt(m_mode, altKey);
        }
        protected BtnSoft_InputAct GenSB_InpKey(Action act)
        {
            return new BtnSoft_InputAct(m_mode, act);
        }
        protected BtnSoft_InputActNoAltCheck GenSB_InpKeyNoAltCheck(Action act)
        {
            return new BtnSoft_InputActNoAltCheck(m_mode, act);
        }
        /// <summary>
        /// The key is captured in the lambda and pushed only when the button is clicked.
        /// </summary>
        protected BtnSoft_InputActNoAltCheck GenSB_InpKeyNoAltCheck(InputKey inputKey)
        {
            return new BtnSoft_InputActNoAltCheck(m_mode, () => m_dataManager.PushInputKey(inputKey));
        }
        protected BtnSoft_InputAct GenSB_InpKey(InputKey inputKey)
        {
            return new BtnSoft_InputAct(m_mode, () => m_dataManager.PushInputKey(inputKey));
        }
        /// <summary>
        /// IsResultMode is read inside the lambda, so the choice between act and pushing inputKey
        /// is made on each click, not when the button is built.
        /// </summary>
        protected BtnSoft_InputAct GenSB_ToggleDispAndPushInpKey(Action act, InputKey inputKey)
        {
            return new BtnSoft_InputAct(m_mode, () =>
            {
                if (m_dataManager.IsResultMode)
                    act();
                else
                    m_dataManager.PushInputKey(inputKey);
            });
        }
        /// <summary>
        /// Unlike the other factories, this one does not receive m_mode.
        /// </summary>
        protected BtnSoft_Other GenSB_Other(Action act)
        {
            return new BtnSoft_Other(act);
        }

        /// <summary>
        /// The HYP state is read at click time, and together with isInvert it selects one of four
        /// keys. For example, HYP displayed with isInvert true pushes SINH_INVERSE, and neither set
        /// pushes SIN.
        /// </summary>
        void PushInputSin(bool isInvert)
        {
            bool isAltHypKey = m_dataManager.IsDisplayAltKey(E_ALT_KEY.HYP);
            if (isInvert)
            {
                if (isAltHypKey)
                    m_dataManager.PushInputKey(m_map.I(E_KEY_SHARED_SIMPLE.SINH_INVERSE));
                else
                    m_dataManager.PushInputKey(m_map.I(E_KEY_SHARED_SIMPLE.SIN_INVERSE));
            }
            else
            { 
                if (isAltHypKey)
                    m_dataManager.PushInputKey(m_map.I(E_KEY_SHARED_SIMPLE.SINH));
                else
                    m_dataManager.PushInputKey(m_map.I(E_KEY_SHARED_SIMPLE.SIN));
            }
        }
        /// <summary>
        /// Same four-way selection as PushInputSin, for the cosine keys.
        /// </summary>
        void PushInputCos(bool isInvert)
        { 
            bool isAltHypKey = m_dataManager.IsDisplayAltKey(E_ALT_KEY.HYP);
            if (isInvert)
            {
                if (isAltHypKey)
                    m_dataManager.PushInputKey(m_map.I(E_KEY_SHARED_SIMPLE.COSH_INVERSE));
                else
                    m_dataManager.PushInputKey(m_map.I(E_KEY_SHARED_SIMPLE.COS_INVERSE));
            }
            else
            {
                if (isAltHypKey)
                    m_dataManager.PushInputKey(m_map.I(E_KEY_SHARED_SIMPLE.COSH));
                else
                    m_dataManager.PushInputKey(m_map.I(E_KEY_SHARED_SIMPLE.COS));
            }
        }
        /// <summary>
        /// Same four-way selection as PushInputSin, for the tangent keys.
        /// </summary>
        void PushInputTan(bool isInvert)
        {
            bool isAltHypKey = m_dataManager.IsDisplayAltKey(E_ALT_KEY.HYP);
            if (isInvert)
            {
                if (isAltHypKey)
                    m_dataManager.PushInputKey(m_map.I(E_KEY_SHARED_SIMPLE.TANH_INVERSE));
                else
                    m_dataManager.PushInputKey(m_map.I(E_KEY_SHARED_SIMPLE.TAN_INVERSE));
            }
            else
            {
                if (isAltHypKey)
                    m_dataManager.PushInputKey(m_map.I(E_KEY_SHARED_SIMPLE.TANH));
                else
                    m_dataManager.PushInputKey(m_map.I(E_KEY_SHARED_SIMPLE.TAN));
            }
        }

        /// <summary>
        /// Returns null until an init method has run.
        /// </summary>
        public IDispManager DispManager
        {
            get
            {
                return m_dispManager;
            }
        }

        /// <summary>
        /// The button must have been assigned: an unassigned slot is null. The alt input is read
        /// from m_mode.DataManager at each click.
        /// </summary>
        public void Click(E_BTN_HARD btn)
        {
            m_arrBtnHard[(int)btn].Click(m_mode.DataManager.AltInput);
        }
    }
}
