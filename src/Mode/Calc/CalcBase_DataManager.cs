/*
 * Keeps the key sequence of the calculator formula being edited, along with its cursor, the
 * insert/overwrite flag, the pending modifier keys, the last result, a bounded list of past
 * formulas and results, and the prompt and recall sub-states. Key presses arrive through
 * PushInputKey, PushSpecialInputKey, DeleteInputKey and the cursor moves. SetResult switches to
 * result mode and can record history; after that, Up and Down load stored entries back into the
 * input. Each editing path snapshots the list through the UndoManager before it changes it. Recall
 * and prompt modes install delegates that decide which navigation arrows show, and formulas can be
 * copied to or pasted from text, either as symbols or as a per-key code.
 */
namespace Calculator.Mode.Calc
{
    /// <summary>
    /// Subclasses work through the protected fields and the virtual members. The base class calls
    /// SetNumResult, GetNumVar, StoreVar and the prompt hooks from its own paths, so overriding one
    /// of them changes behaviour here too.
    /// </summary>
    internal class CalcBase_DataManager : IDataManager
    {
        /// <summary>
        /// Capacity passed to the ListAuto that holds the HistoryData entries.
        /// </summary>
        private const int MAX_HISTORY_COUNT = 10;

        private KeySharedMap m_map;
        private IModeKeyData m_modeKeyData;
        protected E_ALT_INPUT m_altInput;
        /// <summary>
        /// HYP toggles on its own and can stay on alongside a pending SHIFT, but choosing ALPHA,
        /// RCL or STO in PushAltInput turns it off.
        /// </summary>
        protected bool m_isHypInput;
        /// <summary>
        /// When true, new keys are inserted before the cursor and delete removes the key to its
        /// left. When false, keys overwrite the key under the cursor and delete removes that key.
        /// </summary>
        protected bool m_isCursorIns;

        /// <summary>
        /// True while the input list holds a finished formula whose result is shown. In that state
        /// the next ordinary key starts a new formula, Up/Down browse history, and DeleteInputKey
        /// does nothing.
        /// </summary>
        private bool m_isResultMode;
        private INumericData m_numResult;

        private bool m_isShowDispIcon;
        /// <summary>
        /// Per-direction overrides indexed by E_DIR. In IsDisplayArrow, a non-null entry takes
        /// precedence over the matching m_funcIsDisplayArrow_Default entry.
        /// </summary>
        private System.Func<bool>[] m_funcIsDisplayArrow;
        protected System.Func<bool>[] m_funcIsDisplayArrow_Default;

        /// <summary>
        /// The single backing list of the current formula. The undo manager and the read-only view
        /// hold this same instance, so every path clears and refills it and never replaces it.
        /// </summary>
        private System.Collections.Generic.List<InputKey> m_lstInputKey;
        private UndoManager m_undoObj;

        private ListAuto<HistoryData> m_lstHistory;
        /// <summary>
        /// Index of the history entry in use, from 0 to Count. Count means past the newest entry;
        /// ClearAllButHistory, ApplyRecall and CopyMultiStatementFromHistory set it there.
        /// </summary>
        private int m_idxIpkHistory;

        /// <summary>
        /// Live AsReadOnly wrapper over m_lstInputKey, so it always shows the current keys without
        /// copying them.
        /// </summary>
        protected System.Collections.Generic.IReadOnlyList<InputKey> m_lstInputKeyReadOnly;
        /// <summary>
        /// Cursor index into m_lstInputKey, from 0 to Count. Count means after the last key, which
        /// is where PushInputKeyEditMode appends.
        /// </summary>
        private int m_idxCursorPos;

        /// <summary>
        /// Refers to the same array object as DataLoader.ArrStorableVar, so writes made by StoreVar
        /// are visible through that array as well.
        /// </summary>
        private INumericData[] m_arrStorableVar;

        private PromptManager m_objPrompt;
        private bool m_isAllowNavigatePrompt;
        private bool m_isPromptMode;

        private PromptManager m_objRecall;
        private bool m_isRecallMode;

        public KeySharedMap Map => m_map;
        public IModeKeyData ModeKeyData => m_modeKeyData;
        public E_ALT_INPUT AltInput => m_altInput;
        public bool IsCursorIns => m_isCursorIns;
        public INumericData NumResult => m_numResult;

        public virtual INumericData NumResultDisplay => m_numResult;

        public bool IsResultMode => m_isResultMode;

        public bool IsAllowNavPrompt
        {
            get => m_isAllowNavigatePrompt;
            set
            {
                m_isAllowNavigatePrompt = value;
            }
        }

        public INumericData[] ArrStorableVar => m_arrStorableVar;

        public PromptManager ObjPrompt => m_objPrompt;
        public PromptManager ObjRecall => m_objRecall;

        public PromptCollection LstPrompt => m_objPrompt.DataLst;

        public System.Collections.Generic.IReadOnlyList<InputKey> LstInputKey => m_lstInputKeyReadOnly;
        /// <summary>
        /// The end position equals the key count, one past the last valid index.
        /// </summary>
        public int IdxCursorEndPos => m_lstInputKey.Count;
        public int IdxCursorPos => m_idxCursorPos;
        public UndoManager UndoObj => m_undoObj;

        public CalcBase_DataManager(KeySharedMap map, IModeKeyData modeKeyData)
        {
            m_funcIsDisplayArrow = new System.Func<bool>[4];
            SS.AssignArray1DWithValue(m_funcIsDisplayArrow, null);

            m_funcIsDisplayArrow_Default = new System.Func<bool>[4];
            // Default arrows: Up shows while an older history entry exists and Down while a newer
            // one exists. Left and Right never show.
            m_funcIsDisplayArrow_Default[(int)E_DIR.UP] = IsPrevHistoryExist;
            m_funcIsDisplayArrow_Default[(int)E_DIR.DOWN] = IsNextHistoryExist;
            m_funcIsDisplayArrow_Default[(int)E_DIR.LEFT] = FuncFalse;
            m_funcIsDisplayArrow_Default[(int)E_DIR.RIGHT] = FuncFalse;

            m_map = map;
            m_modeKeyData = modeKeyData;
            
            m_lstInputKey = new System.Collections.Generic.List<InputKey>();
            // The undo manager gets the list itself plus a getter and a setter for m_idxCursorPos,
            // so it can read and write the cursor as well as the keys.
            m_undoObj = new UndoManager(m_lstInputKey, () => m_idxCursorPos, (value) => m_idxCursorPos = value);
            
            m_lstHistory = new ListAuto<HistoryData>(MAX_HISTORY_COUNT);

            // Each PromptManager is given its own callback: values from the main prompt go through
            // ApplyPrompt and values from recall go through ApplyRecall.
            m_objPrompt = new PromptManager(ApplyPrompt);
            m_objRecall = new PromptManager(ApplyRecall);

            // Created once; since it wraps the list instead of copying it, later edits show
            // through without rebuilding it.
            m_lstInputKeyReadOnly = m_lstInputKey.AsReadOnly();
            m_arrStorableVar = DataLoader.ArrStorableVar;

            // ClearAll comes last because it uses the undo manager, the recall manager and the
            // history list created above.
            ClearAll();
        }

        /// <summary>
        /// A non-null override for the direction wins; otherwise the default delegate answers.
        /// UpdateFuncIsDisplayUpDownArrow sets the overrides whenever the display-icon, prompt or
        /// recall flag is assigned.
        /// </summary>
        public bool IsDisplayArrow(E_DIR value)
        {
            if (m_funcIsDisplayArrow[(int)value] != null)
            {
                return m_funcIsDisplayArrow[(int)value]();
            }
            else
            {
                return m_funcIsDisplayArrow_Default[(int)value]();
            }
        }

        public bool IsShowDispIcon
        {
            get => m_isShowDispIcon;
            // Each assignment rebuilds the arrow overrides, even when the value does not change.
            set
            {
                m_isShowDispIcon = value;
                UpdateFuncIsDisplayUpDownArrow();
            }
        }

        public bool IsPromptMode
        {
            get => m_isPromptMode;
            set
            {
                m_isPromptMode = value;
                UpdateFuncIsDisplayUpDownArrow();
            }
        }

        private void SetIsRecallMode(bool value)
        {
            m_isRecallMode = value;
            UpdateFuncIsDisplayUpDownArrow();
        }

        protected bool FuncFalse()
        {
            return false;
        }

        /// <summary>
        /// In main prompt mode, an arrow shows only when prompt navigation is allowed, the input is
        /// empty or a result is shown, and the prompt manager reports that arrow. The other three
        /// direction functions follow the same rule.
        /// </summary>
        private bool FuncIsDisplayUpArrow_MainPromptMode()
        {
            return (m_isAllowNavigatePrompt && IsNavUpDownAllow() && m_objPrompt.IsDisplayUpArrow());
        }
        private bool FuncIsDisplayDownArrow_MainPromptMode()
        {
            return (m_isAllowNavigatePrompt && IsNavUpDownAllow() && m_objPrompt.IsDisplayDownArrow());
        }
        private bool FuncIsDisplayLeftArrow_MainPromptMode()
        {
            return (m_isAllowNavigatePrompt && IsNavUpDownAllow() && m_objPrompt.IsDisplayLeftArrow());
        }
        private bool FuncIsDisplayRightArrow_MainPromptMode()
        {
            return (m_isAllowNavigatePrompt && IsNavUpDownAllow() && m_objPrompt.IsDisplayRightArrow());
        }

        /// <summary>
        /// Chooses the overrides by priority. The display icon forces all four directions to false.
        /// Otherwise recall mode takes the recall manager's own arrow checks, and failing that,
        /// prompt mode takes the gated functions above; the display icon therefore hides arrows
        /// even during recall.
        /// </summary>
        private void UpdateFuncIsDisplayUpDownArrow()
        {
            if (m_isShowDispIcon)
            {
                SS.AssignArray1DWithValue(m_funcIsDisplayArrow, FuncFalse);
            }
            else
            {
                if (m_isRecallMode)
                {
                    m_funcIsDisplayArrow[(int)E_DIR.UP] = m_objRecall.IsDisplayUpArrow;
                    m_funcIsDisplayArrow[(int)E_DIR.DOWN] = m_objRecall.IsDisplayDownArrow;
                    m_funcIsDisplayArrow[(int)E_DIR.LEFT] = m_objRecall.IsDisplayLeftArrow;
                    m_funcIsDisplayArrow[(int)E_DIR.RIGHT] = m_objRecall.IsDisplayRightArrow;
                }
                else if (m_isPromptMode)
                {
                    m_funcIsDisplayArrow[(int)E_DIR.UP] = FuncIsDisplayUpArrow_MainPromptMode;
                    m_funcIsDisplayArrow[(int)E_DIR.DOWN] = FuncIsDisplayDownArrow_MainPromptMode;
                    m_funcIsDisplayArrow[(int)E_DIR.LEFT] = FuncIsDisplayLeftArrow_MainPromptMode;
                    m_funcIsDisplayArrow[(int)E_DIR.RIGHT] = FuncIsDisplayRightArrow_MainPromptMode;
                }
                else
                {
                    SS.AssignArray1DWithValue(m_funcIsDisplayArrow, null);
                }
            }
        }

        /// <summary>
        /// Virtual hook; by default it asks the main prompt manager.
        /// </summary>
        public virtual bool IsSafeToDispPrompt()
        {
            return m_objPrompt.IsSafeToDispPrompt();
        }

        public virtual System.Collections.Generic.IList<E_BLOCK_ITEM> GetPromptSymbolForDisp()
        {
            return m_objPrompt.PromptDisplay;
        }

        /// <summary>
        /// Marker item shown with prompt symbols; subclasses can return a different one.
        /// </summary>
        public virtual E_BLOCK_ITEM GetPromptSymbolMarkForDisp()
        {
            return E_BLOCK_ITEM.MRK_QUESTION;
        }

        /// <summary>
        /// Cancels any pending SHIFT, ALPHA, RCL or STO and the HYP toggle together.
        /// </summary>
        public void ResetAltInput()
        {
            m_altInput = E_ALT_INPUT.NONE;
            m_isHypInput = false;
        }

        /// <summary>
        /// With no entries and the index at 0, both IsPrevHistoryExist and IsNextHistoryExist
        /// return false, so the default Up and Down arrows disappear.
        /// </summary>
        public void ClearHistory()
        {
            m_lstHistory.Clear();
            m_idxIpkHistory = 0;
        }

        /// <summary>
        /// IdNum 0 returns the last result and 1 returns the storable variable at index ExtraInfo.
        /// 2 returns a new random value on each call, so two reads give different numbers. Any
        /// other id returns zero.
        /// </summary>
        public virtual INumericData GetNumVar(NumberTypeDataManagerExtraInfo item)
        {
            switch (item.IdNum)
            {
                case 0:
                    return m_numResult;

                case 1:
                    return SS.GetVar(m_arrStorableVar, (int)item.ExtraInfo);

                case 2:
                    return (INumericData)NumDecimal.Create(CalcRandom.NextDouble());

                default:
                    return (INumericData)NumDecimal.Zero;
            }
        }

        /// <summary>
        /// The only place m_numResult is written. Every result change in this class goes through
        /// here, so an override sees all of them.
        /// </summary>
        protected virtual void SetNumResult(INumericData value)
        {
            m_numResult = value;
        }

        /// <summary>
        /// Stores an undo snapshot first so loading an entry can be undone, then replaces the input
        /// with the entry's keys and result and enters result mode. The cursor is not moved here;
        /// leaving result mode by key or arrow sets it.
        /// </summary>
        private void ApplyHistory()
        {
            m_undoObj.StoreUndo();

            m_lstInputKey.Clear();
            m_lstInputKey.AddRange(m_lstHistory[m_idxIpkHistory].ArrInpKey);

            SetNumResult(m_lstHistory[m_idxIpkHistory].Result);

            m_isResultMode = true;
        }

        private bool IsHistoryExist()
        {
            return (m_lstHistory.Count > 0);
        }

        /// <summary>
        /// Example: with 3 entries, index 1 gives true and index 2 gives false. Index 3 (past the
        /// newest) also gives false, while IsPrevHistoryExist gives true.
        /// </summary>
        public bool IsNextHistoryExist()
        {
            return (m_idxIpkHistory < m_lstHistory.Count - 1);
        }

        public bool IsPrevHistoryExist()
        {
            return (m_idxIpkHistory > 0);
        }

        /// <summary>
        /// Up/Down may browse only when a result is shown or the input is empty, so a formula being
        /// typed is never replaced by a history entry.
        /// </summary>
        public bool IsNavUpDownAllow()
        {
            return (m_isResultMode || (m_lstInputKey.Count == 0));
        }

        /// <summary>
        /// Has a side effect: in recall mode it ends recall and allows a jump. Otherwise it allows
        /// a jump only outside result mode, which under IsNavUpDownAllow means an empty input.
        /// </summary>
        private bool IsNavJumpHistoryAllow()
        {
            if (m_isRecallMode)
            {
                ClearRecall();
                return true;
            }

            return (!m_isResultMode);
        }

        /// <summary>
        /// Passing false keeps the typed keys but still resets modifiers, insert mode, result mode,
        /// recall and the result value. Because ExitResultMode ends recall, recall is always off
        /// afterwards.
        /// </summary>
        private void Clear(bool isClearListInputKey = true)
        {
            ResetAltInput();

            if (isClearListInputKey)
            {
                ClearLstInputKey();
            }

            m_isCursorIns = false;

            ExitResultMode();

            SetNumResult(NumDecimal.Zero);
        }

        /// <summary>
        /// The argument is evaluated before Clear ends recall, so keys shown during recall survive.
        /// The index then points past the newest entry; with no history that is 0. The next Up from
        /// an empty input therefore jumps to the newest entry.
        /// </summary>
        public void ClearAllButHistory()
        {
            Clear(!m_isRecallMode);

            if (IsHistoryExist())
            {
                m_idxIpkHistory = m_lstHistory.Count;
            }
            else
            {
                m_idxIpkHistory = 0;
            }
        }

        public void ClearAll()
        {
            Clear(true);

            ClearHistory();
        }

        /// <summary>
        /// Stores an undo snapshot before emptying the list, so a clear can be undone, and puts the
        /// cursor at 0.
        /// </summary>
        public void ClearLstInputKey()
        {
            m_undoObj.StoreUndo();

            m_lstInputKey.Clear();
            m_idxCursorPos = 0;
        }

        public void ToggleIsCursorIns()
        {
            m_isCursorIns = !m_isCursorIns;
        }

        public void JumpCursorToEnd()
        {
            m_idxCursorPos = m_lstInputKey.Count;
        }

        /// <summary>
        /// HYP is read from its own flag; each of the other modifiers matches m_altInput exactly.
        /// </summary>
        public bool IsDisplayAltKey(E_ALT_KEY altKey)
        {
            switch (altKey)
            {
                case E_ALT_KEY.SHIFT:
                    return (m_altInput == E_ALT_INPUT.SHIFT);
                case E_ALT_KEY.ALPHA:
                    return (m_altInput == E_ALT_INPUT.ALPHA);
                case E_ALT_KEY.HYP:
                    return (m_isHypInput);
                case E_ALT_KEY.RCL:
                    return (m_altInput == E_ALT_INPUT.RCL);
                case E_ALT_KEY.STO:
                    return (m_altInput == E_ALT_INPUT.STO);
                default:
                    return false;
            }
        }

        /// <summary>
        /// SHIFT leaves the HYP toggle as it is, while ALPHA, RCL and STO clear it. HYP only flips
        /// its own flag and does not touch m_altInput.
        /// </summary>
        public void PushAltInput(E_ALT_KEY altKey)
        {
            switch (altKey)
            {
                case E_ALT_KEY.SHIFT:
                    SetAltInput(E_ALT_INPUT.SHIFT);
                    break;
                case E_ALT_KEY.ALPHA:
                    SetAltInput(E_ALT_INPUT.ALPHA);
                    m_isHypInput = false;
                    break;
                case E_ALT_KEY.HYP:
                    m_isHypInput = !m_isHypInput;
                    break;
                case E_ALT_KEY.RCL:
                    SetAltInput(E_ALT_INPUT.RCL);
                    m_isHypInput = false;
                    break;
                case E_ALT_KEY.STO:
                    SetAltInput(E_ALT_INPUT.STO);
                    m_isHypInput = false;
                    break;
            }
        }

        /// <summary>
        /// Pressing the same modifier twice cancels it, and a different one replaces it. Example:
        /// SHIFT then SHIFT gives NONE; SHIFT then STO gives STO.
        /// </summary>
        private void SetAltInput(E_ALT_INPUT altInput)
        {
            if (m_altInput == altInput)
            {
                m_altInput = E_ALT_INPUT.NONE;
            }
            else
            {
                m_altInput = altInput;
            }
        }

        /// <summary>
        /// Ignored in result mode. With the cursor at or past the end, it removes the last key and
        /// keeps the cursor at the end; on an empty list nothing happens and no undo snapshot is
        /// stored.
        /// </summary>
        public void DeleteInputKey()
        {
            if (!m_isResultMode)
            {
                if (m_idxCursorPos >= m_lstInputKey.Count)
                {
                    if (m_lstInputKey.Count > 0)
                    {
                        m_undoObj.StoreUndo();
                        m_lstInputKey.RemoveAt(m_lstInputKey.Count - 1);
                        JumpCursorToEnd();
                    }
                }
                else
                {
                    m_undoObj.StoreUndo();

                    // Example with keys [1,+,2] and the cursor at 1: insert mode removes '1' and
                    // moves the cursor to 0. Overwrite mode removes '+' and leaves the cursor at
                    // 1, now on '2'. In insert mode at position 0, the key at 0 is removed.
                    if (m_isCursorIns)
                    {
                        int idxLeftInsert = m_idxCursorPos - 1;
                        if (idxLeftInsert < 0) idxLeftInsert = 0;

                        m_lstInputKey.RemoveAt(idxLeftInsert);
                        m_idxCursorPos = idxLeftInsert;
                    }
                    else
                    {
                        m_lstInputKey.RemoveAt(m_idxCursorPos);
                    }
                }
            }
        }

        public bool IsExistInputKey()
        {
            return (m_lstInputKey.Count > 0);
        }

        public bool IsFormulaShowPromptSymbol()
        {
            return (m_isPromptMode && m_lstInputKey.Count == 0);
        }
        public bool IsFormulaShowRecall()
        {
            return m_isRecallMode;
        }

        /// <summary>
        /// Throws on an empty list, so callers check IsExistInputKey first, as ReplaceLastInputKey
        /// and PushSpecialInputKey do.
        /// </summary>
        public InputKey SimplyGetLastInputKey()
        {
            return m_lstInputKey[m_lstInputKey.Count - 1];
        }

        /// <summary>
        /// Does nothing on an empty list. Otherwise it replaces the final key, ignoring cursor and
        /// insert mode, and moves the cursor to the end.
        /// </summary>
        protected void ReplaceLastInputKey(InputKey inputKey)
        {
            if (IsExistInputKey())
            {
                m_undoObj.StoreUndo();

                m_lstInputKey[m_lstInputKey.Count - 1] = inputKey;
                JumpCursorToEnd();
            }
        }

        /// <summary>
        /// Always appends at the end, whatever the cursor position and insert mode, and leaves the
        /// cursor after the new key.
        /// </summary>
        protected void AppendLastInputKey(InputKey inputKey)
        {
            m_undoObj.StoreUndo();

            m_lstInputKey.Add(inputKey);
            JumpCursorToEnd();
        }

        /// <summary>
        /// At or past the end, the key is appended. Inside the list, it is inserted or overwrites
        /// depending on m_isCursorIns, and the cursor moves one step. Example: keys [1,2], cursor
        /// 0, insert mode gives [k,1,2] with the cursor at 1; overwrite mode gives [k,2] with the
        /// cursor at 1.
        /// </summary>
        private void PushInputKeyEditMode(InputKey value)
        {
            m_undoObj.StoreUndo();

            if (m_idxCursorPos >= m_lstInputKey.Count)
            {
                m_lstInputKey.Add(value);
                JumpCursorToEnd();
            }
            else
            {
                if (m_isCursorIns)
                {
                    m_lstInputKey.Insert(m_idxCursorPos, value);
                }
                else
                {
                    m_lstInputKey[m_idxCursorPos] = value;
                }

                m_idxCursorPos++;
            }
        }

        private InputKey GetInputKeyAns()
        {
            return m_map.I(E_KEY_SHARED_SIMPLE.ANS);
        }

        /// <summary>
        /// In result mode the old formula is dropped and a new one starts with this key, optionally
        /// preceded by the ANS key, and editing resumes with the cursor at the end. Otherwise the
        /// key is placed at the cursor.
        /// </summary>
        public void PushInputKey(InputKey value)
        {
            if (m_isResultMode)
            {
                m_undoObj.StoreUndo();

                m_lstInputKey.Clear();

                // When COMMON_CONST.IsExpectLeft accepts the key's syntax, the ANS key is put
                // first, giving [ANS, key], so the new formula builds on the previous result.
                if (COMMON_CONST.IsExpectLeft(m_modeKeyData.GetSyntax(value)))
                {
                    m_lstInputKey.Add(GetInputKeyAns());
                }

                m_lstInputKey.Add(value);
                EnterEditMode();
            }
            else
            {
                PushInputKeyEditMode(value);
            }
        }

        /// <summary>
        /// Leaving result mode always ends recall as well, through ClearRecall.
        /// </summary>
        private void ExitResultMode()
        {
            m_isResultMode = false;
            ClearRecall();
        }

        /// <summary>
        /// The cursor goes to the end by default or to 0 when isJumpEnd is false. Either way it
        /// lands inside the list, whose contents stay unchanged.
        /// </summary>
        public void EnterEditMode(bool isJumpEnd = true)
        {
            ExitResultMode();

            if (isJumpEnd)
            {
                JumpCursorToEnd();
            }
            else
            {
                m_idxCursorPos = 0;
            }
        }

        /// <summary>
        /// pos is stored unchecked, so callers keep it within 0..IdxCursorEndPos. This also
        /// switches back to overwrite mode.
        /// </summary>
        public void ResetCursorToPos(int pos = 0)
        {
            m_idxCursorPos = pos;
            m_isCursorIns = false;
        }

        /// <summary>
        /// From result mode, Left enters editing with the cursor at the end. Otherwise it steps
        /// left and stops at 0.
        /// </summary>
        public void MoveCursorLeft()
        {
            if (m_isResultMode)
            {
                EnterEditMode();
            }
            else
            {
                if (m_idxCursorPos <= 0)
                {
                    m_idxCursorPos = 0;
                }
                else
                {
                    m_idxCursorPos--;
                }
            }
        }

        /// <summary>
        /// From result mode, Right enters editing with the cursor at the start, the opposite of
        /// Left. Otherwise it steps right and stops at the key count.
        /// </summary>
        public void MoveCursorRight()
        {
            if (m_isResultMode)
            {
                EnterEditMode(false);
            }
            else
            {
                if (m_idxCursorPos >= m_lstInputKey.Count)
                {
                    JumpCursorToEnd();
                }
                else
                {
                    m_idxCursorPos++;
                }
            }
        }

        /// <summary>
        /// Example with 3 entries: from an empty input, Up loads entry 2, the newest. A further Up
        /// in result mode steps to 1, then 0, then stops. In recall mode, recall ends and entry 2
        /// loads.
        /// </summary>
        public void MoveCursorUp()
        {
            if (IsNavUpDownAllow() && IsHistoryExist())
            {
                if (IsNavJumpHistoryAllow())
                {
                    m_idxIpkHistory = m_lstHistory.Count - 1;
                    ApplyHistory();
                }
                else
                {
                    if (IsPrevHistoryExist())
                    {
                        m_idxIpkHistory--;
                        ApplyHistory();
                    }
                }
            }
        }

        /// <summary>
        /// Example with 3 entries: from an empty input, Down jumps to entry 0. In result mode it
        /// steps from 0 to 1 to 2 and stops there; from index 3, reached after recall, nothing
        /// follows.
        /// </summary>
        public void MoveCursorDown()
        {
            if (IsNavUpDownAllow() && IsHistoryExist())
            {
                if (IsNavJumpHistoryAllow())
                {
                    m_idxIpkHistory = 0;
                    ApplyHistory();
                }
                else
                {
                    if (IsNextHistoryExist())
                    {
                        m_idxIpkHistory++;
                        ApplyHistory();
                    }
                }
            }
        }


        /// <summary>
        /// Enters result mode and ends recall. With isStoreHistory, the formula and result are
        /// recorded and the index points at that new entry, so IsNextHistoryExist is false
        /// afterwards.
        /// </summary>
        public void SetResult(INumericData value, bool isStoreHistory)
        {
            SetNumResult(value);
            m_isResultMode = true;
            ClearRecall();

            if (isStoreHistory)
            {
                // ToArray takes a snapshot of the keys, so later edits to the input leave the
                // stored entry unchanged.
                m_lstHistory.Add(HistoryData.I(m_lstInputKey.ToArray(), m_numResult));
                m_idxIpkHistory = m_lstHistory.Count - 1;
            }
        }

        /// <summary>
        /// m_objRecall was built with ApplyRecall as its callback, so that is the method through
        /// which a recalled value reaches the result.
        /// </summary>
        public void EnterRecallMode(E_BLOCK_ITEM[] display, INumericData value)
        {
            m_objRecall.DataSingle.SetPromptAndApplyToResult(display, value);
        }

        public void EnterRecallModeForNumInputKey(InputKey key, INumericData value)
        {
            m_objRecall.DataSingle.SetPromptAndApplyToResult(m_modeKeyData.TranslateToDisplay(key), value);
        }

        /// <summary>
        /// Returns false and a default key when the cursor index fails the validity check against
        /// the key count; otherwise it returns the key under the cursor.
        /// </summary>
        public bool GetInputKeyAtCursor(out InputKey key)
        {
            bool isValid = SS.IsValidIdx(m_idxCursorPos, m_lstInputKey.Count);
            if (isValid)
            {
                key = m_lstInputKey[m_idxCursorPos];
            }
            else
            {
                key = default(InputKey);
            }

            return isValid;
        }
        /// <summary>
        /// Works only when there is a key under the cursor and its replace type is VALUE. The
        /// replacement key's extra info selects the value: CONST carries the number itself,
        /// DATA_MANAGER is resolved through GetNumVar (so a random id draws a new number), and
        /// other types give zero. The display uses the original key, not the replacement.
        /// </summary>
        public bool EnterRecallModeForVarAtCursor()
        {
            bool isSuccess = false;
            if (GetInputKeyAtCursor(out InputKey key) && m_modeKeyData.GetReplaceType(key) == E_KEY_REPLACE_TYPE.VALUE)
            {
                InputKey key2 = m_modeKeyData.ReplaceKey(m_map, key);
                NumberKeyExtraInfo ki = (NumberKeyExtraInfo)key2.ExtraInfo;

                INumericData val;
                switch (ki.Type)
                {
                    case E_INPUTKEY_NUMBER_TYPE.CONST:
                        val = (INumericData)ki.ExtraInfo;
                        break;
                    case E_INPUTKEY_NUMBER_TYPE.DATA_MANAGER:
                        val = GetNumVar((NumberTypeDataManagerExtraInfo)ki.ExtraInfo);
                        break;
                    default:
                        val = NumDecimal.Zero;
                        break;
                }
                EnterRecallModeForNumInputKey(key, val);

                isSuccess = true;
            }
            return isSuccess;
        }

        /// <summary>
        /// By default the value goes through ValidateNumber first; passing false stores it
        /// unchanged. Only the result changes; the mode and input keys stay as they are.
        /// </summary>
        public void PasteResult(INumericData value, bool isValidate = true)
        {
            INumericData val;
            if (isValidate)
            {
                val = ValidateNumber(value);
            }
            else
            {
                val = value;
            }
            SetNumResult(val);
        }

        /// <summary>
        /// Shows the variable's key and its current stored value through the recall manager.
        /// </summary>
        public void EnterRecallModeForVar(E_STORABLE_VAR item)
        {
            EnterRecallMode(m_modeKeyData.TranslateToDisplay(m_map.StorableVar(item)), m_arrStorableVar[(int)item]);
        }

        /// <summary>
        /// Leaves result mode and recall but keeps the keys and the result value.
        /// </summary>
        public void EnterErrorMode()
        {
            ExitResultMode();
        }

        /// <summary>
        /// Does nothing on an empty list. If the last key is not SPECIAL_CALC, the new key is
        /// appended. While editing, a SPECIAL_CALC last key is replaced. In result mode, the input
        /// is rebuilt as [ANS, new key] only when the last key runs a special solve and the new one
        /// does not; otherwise the last key is replaced.
        /// </summary>
        public void PushSpecialInputKey(InputKey inputKey)
        {
            if (IsExistInputKey())
            {
                InputKey idxLast = SimplyGetLastInputKey();
                if (m_modeKeyData.GetSyntax(idxLast) ==  E_KEY_SYNTAX.SPECIAL_CALC)
                {
                    if (!IsResultMode)
                    {
                        ReplaceLastInputKey(inputKey);
                    }
                    else
                    {
                        E_SOLVE_TYPE lastSpecialIpk = m_map.TranslateSpecialInput(idxLast);
                        E_SOLVE_TYPE curSpecialIpk = m_map.TranslateSpecialInput(inputKey);
                        if (m_map.IsSpecialInputKeyExecuteSpecialSolve(lastSpecialIpk) && !m_map.IsSpecialInputKeyExecuteSpecialSolve(curSpecialIpk))
                        {
                            m_undoObj.StoreUndo();

                            m_lstInputKey.Clear();
                            m_lstInputKey.Add(GetInputKeyAns());
                            m_lstInputKey.Add(inputKey);
                            JumpCursorToEnd();
                        }
                        else
                        {
                            ReplaceLastInputKey(inputKey);
                        }
                    }
                }
                else
                {
                    AppendLastInputKey(inputKey);
                }
            }
        }

        /// <summary>
        /// When SSMath.IsMathError flags the value, it is replaced by double.MinValue (the most
        /// negative finite double) if the value is negative, or by double.MaxValue otherwise. value
        /// must not be null, because DecimalData is read directly.
        /// </summary>
        private INumericData ValidateNumber(INumericData value)
        {
            INumericData result;

            if (SSMath.IsMathError(value.DecimalData))
            {
                if (value.DecimalData < 0)
                {
                    result = (INumericData)NumDecimal.Create(double.MinValue);
                }
                else
                {
                    result = (INumericData)NumDecimal.Create(double.MaxValue);
                }
            }
            else
            {
                result = value;
            }

            return result;
        }

        /// <summary>
        /// Writes into the shared array; item must be a valid index into it.
        /// </summary>
        public virtual void StoreVar(E_STORABLE_VAR item, INumericData value)
        {
            m_arrStorableVar[(int)item] = value;
        }

        /// <summary>
        /// Returns a copy, so edits made after the backup do not change it.
        /// </summary>
        public InputKey[] BackupFormula()
        {
            return m_lstInputKey.ToArray();
        }

        public bool CheckMultiStatement(System.Collections.Generic.List<InputKey[]> lstStatement, E_KEY_SHARED_SIMPLE separator, out int errorPos)
        {
            return SolverHelper.CheckMultiStatement(m_lstInputKey, lstStatement, m_map.I(separator), out errorPos);
        }

        public bool IsLstInputKeyContains(InputKey item)
        {
            return m_lstInputKey.Contains(item);
        }

        /// <summary>
        /// ClearLstInputKey stores an undo snapshot and moves the cursor to 0 before the keys are
        /// added back. The cursor is not moved to the end, and null restores an empty formula.
        /// </summary>
        public void RestoreFormula(InputKey[] value)
        {
            ClearLstInputKey();

            if (value != null)
            {
                m_lstInputKey.AddRange(value);
            }
        }

        /// <summary>
        /// Resets editing state and shows the prompt manager's current value as the result.
        /// </summary>
        public void RefreshPrompt()
        {
            Clear(true);
            SetNumResult(m_objPrompt.PromptValue);
        }

        /// <summary>
        /// Callback from m_objPrompt: it wipes the formula and editing state and shows the supplied
        /// value.
        /// </summary>
        private void ApplyPrompt(INumericData value)
        {
            Clear(true);
            SetNumResult(value);
        }

        /// <summary>
        /// Callback from m_objRecall: recall and result mode start together, so Up/Down stay
        /// allowed. The history index moves past the newest entry, so the default arrows offer Up
        /// only.
        /// </summary>
        private void ApplyRecall(INumericData value)
        {
            SetIsRecallMode(true);
            m_isResultMode = true;
            SetNumResult(value);
            m_idxIpkHistory = m_lstHistory.Count;
        }

        /// <summary>
        /// Ending recall also rebuilds the arrow overrides and resets the recall manager's status.
        /// </summary>
        public void ClearRecall()
        {
            SetIsRecallMode(false);
            m_objRecall.Stat = E_PROMPT_STAT.NONE;
        }

        /// <summary>
        /// Values pair with variables by position. When the two counts differ, nothing is stored at
        /// all.
        /// </summary>
        public void StoreVarFromPrompt(System.Collections.Generic.IReadOnlyList<E_STORABLE_VAR> lstVar)
        {
            PromptCollection lstPrompt = m_objPrompt.DataLst;

            if (lstVar.Count != lstPrompt.Count)
            {
                return;
            }

            for (int i = 0; i < lstPrompt.Count; i++)
            {
                StoreVar(lstVar[i], lstPrompt.GetPromptValue(i));
            }
        }

        /// <summary>
        /// Works only in result mode with newer entries after the loaded one. It appends a COLON
        /// and then each later entry's keys to the loaded formula. Example: entries [h0,h1,h2] with
        /// h0 loaded give h0 : h1 : h2. The index then moves past the newest entry and editing
        /// resumes at the end.
        /// </summary>
        public bool CopyMultiStatementFromHistory()
        {
            if (m_isResultMode && m_idxIpkHistory < m_lstHistory.Count - 1)
            {
                m_undoObj.StoreUndo();

                for (int i = m_idxIpkHistory + 1; i < m_lstHistory.Count; i++)
                {
                    m_lstInputKey.Add(m_map.I(E_KEY_SHARED_SIMPLE.COLON));
                    m_lstInputKey.AddRange(m_lstHistory[i].ArrInpKey);
                }

                m_idxIpkHistory = m_lstHistory.Count;
                EnterEditMode();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Replaces the keys with the display's original formula without an undo snapshot, and
        /// moves the cursor by the offset the display reports instead of resetting it.
        /// </summary>
        public void RestoreFormula(SmDisplay smDisplay)
        {
            m_lstInputKey.Clear();
            m_lstInputKey.AddRange(smDisplay.OrgFormula);
            m_idxCursorPos += smDisplay.GetOffsetCursorToOrgFormula();
        }

        /// <summary>
        /// One snapshot is stored and undo is then paused, so the whole paste undoes as a single
        /// step. Each known character is placed at the cursor as in PushInputKeyEditMode, honouring
        /// insert mode; result mode is not checked. Example: "2+x" yields digit 2, ADD and variable
        /// X.
        /// </summary>
        public void PasteFormula(string value)
        {
            m_undoObj.StoreUndo();
            m_undoObj.PauseUndo(true);

            for (int i = 0; i < value.Length; i++)
            {
                InputKey idn;
                switch (value[i])
                {
                    case '0': case '1': case '2': case '3': case '4':
                    case '5': case '6': case '7': case '8': case '9':
                        idn = m_map.Digit((int)char.GetNumericValue(value[i]));
                        break;
                    case '.':
                        idn = m_map.I(E_KEY_SHARED_SIMPLE.NUM_DOT);
                        break;
                    case 'π':
                        idn = m_map.I(E_KEY_SHARED_SIMPLE.PI);
                        break;
                    // Both cases of E map to the exponent key, so E is never read as a variable
                    // name.
                    case 'E': case 'e':
                        idn = m_map.I(E_KEY_SHARED_SIMPLE.EXP);
                        break;
                    case '+':
                        idn = m_map.I(E_KEY_SHARED_SIMPLE.ADD);
                        break;
                    case '-':
                        idn = m_map.I(E_KEY_SHARED_SIMPLE.SUBTRACT);
                        break;
                    case '*': case '×':
                        idn = m_map.I(E_KEY_SHARED_SIMPLE.MULT);
                        break;
                    case '/': case '÷':
                        idn = m_map.I(E_KEY_SHARED_SIMPLE.DIV);
                        break;
                    case '%':
                        idn = m_map.I(E_KEY_SHARED_SIMPLE.MOD);
                        break;
                    case '(': 
                        idn = m_map.I(E_KEY_SHARED_SIMPLE.PARENTHESIS_A);
                        break;
                    case ')': 
                        idn = m_map.I(E_KEY_SHARED_SIMPLE.PARENTHESIS_B);
                        break;
                    case '=': 
                        idn = m_map.I(E_KEY_SHARED_SIMPLE.EQUAL_SOLVE);
                        break;
                    case ':':
                        idn = m_map.I(E_KEY_SHARED_SIMPLE.COLON);
                        break;
                    case '^':
                        idn = m_map.I(E_KEY_SHARED_SIMPLE.CIRCUMFLEX);
                        break;
                    case '!':
                        idn = m_map.I(E_KEY_SHARED_SIMPLE.FACTORIAL);
                        break;
                    case 'A': case 'a':
                        idn = m_map.StorableVar(E_STORABLE_VAR.A);
                        break;
                    case 'B': case 'b':
                        idn = m_map.StorableVar(E_STORABLE_VAR.B);
                        break;
                    case 'C': case 'c':
                        idn = m_map.StorableVar(E_STORABLE_VAR.C);
                        break;
                    case 'D': case 'd':
                        idn = m_map.StorableVar(E_STORABLE_VAR.D);
                        break;
                    case 'F': case 'f':
                        idn = m_map.StorableVar(E_STORABLE_VAR.F);
                        break;
                    case 'X': case 'x':
                        idn = m_map.StorableVar(E_STORABLE_VAR.X);
                        break;
                    case 'Y': case 'y':
                        idn = m_map.StorableVar(E_STORABLE_VAR.Y);
                        break;
                    case 'M': case 'm':
                        idn = m_map.StorableVar(E_STORABLE_VAR.M);
                        break;
                    case '⁄':
                        idn = m_map.I(E_KEY_SHARED_SIMPLE.FRACTION);
                        break;
                    case '∛':
                        idn = m_map.I(E_KEY_SHARED_SIMPLE.ROOT_CUBE);
                        break;
                    case '√':
                        idn = m_map.I(E_KEY_SHARED_SIMPLE.ROOT_SQUARE);
                        break;
                    case '³':
                        idn = m_map.I(E_KEY_SHARED_SIMPLE.X_CUBE);
                        break;
                    case '²':
                        idn = m_map.I(E_KEY_SHARED_SIMPLE.X_SQUARE);
                        break;
                    case '°':
                        idn = m_map.I(E_KEY_SHARED_SIMPLE.DEGREE);
                        break;
                    // Any unmapped character, including spaces, is skipped and the loop moves on.
                    default:
                        continue;
                }

                PushInputKeyEditMode(idn);
            }

            m_undoObj.PauseUndo(false);
        }

        /// <summary>
        /// Writes a text form of the formula that PasteFormula can read back: digits as numbers,
        /// variables by enum name, MULT as '*', DIV as '/' and EXP as 'E'. Any key without a text
        /// form becomes '?', which PasteFormula ignores.
        /// </summary>
        public void CopyFormula(System.Text.StringBuilder builder)
        {
            object obj_simple;
            object obj_ext;
            var dt_ext = m_map.DictExtend;
            var dt_simple = m_map.DictSimple;

            for (int i = 0; i < m_lstInputKeyReadOnly.Count; i++)
            {
                obj_simple = m_lstInputKeyReadOnly[i].Key;

                if (m_lstInputKeyReadOnly[i].IsExt)
                {
                    obj_ext = m_lstInputKeyReadOnly[i].ExtraInfo;

                    // Keys are compared by Equals against the map's dictionary entries, so the
                    // boxed key values must match those entries in type and value.
                    if (obj_simple.Equals(dt_ext[E_KEY_SHARED_EXTEND.DIGIT]))
                    {
                        builder.Append((int)obj_ext);
                    }
                    else if (obj_simple.Equals(dt_ext[E_KEY_SHARED_EXTEND.STORABLE_VAR]))
                    {
                        // Appending the enum uses its name, such as A or X, which matches the
                        // single letters PasteFormula accepts.
                        builder.Append((E_STORABLE_VAR)obj_ext);
                    }
                    else
                    {
                        builder.Append('?');
                    }
                }
                else
                {
                    if (obj_simple.Equals(dt_simple[E_KEY_SHARED_SIMPLE.NUM_DOT]))
                    {
                        builder.Append('.');
                    }
                    else if (obj_simple.Equals(dt_simple[E_KEY_SHARED_SIMPLE.EXP]))
                    {
                        builder.Append('E');
                    }
                    else if (obj_simple.Equals(dt_simple[E_KEY_SHARED_SIMPLE.PI]))
                    {
                        builder.Append('π');
                    }
                    else if (obj_simple.Equals(dt_simple[E_KEY_SHARED_SIMPLE.ADD]))
                    {
                        builder.Append('+');
                    }
                    else if (obj_simple.Equals(dt_simple[E_KEY_SHARED_SIMPLE.SUBTRACT]))
                    {
                        builder.Append('-');
                    }
                    else if (obj_simple.Equals(dt_simple[E_KEY_SHARED_SIMPLE.MULT]))
                    {
                        builder.Append('*');
                    }
                    else if (obj_simple.Equals(dt_simple[E_KEY_SHARED_SIMPLE.DIV]))
                    {
                        builder.Append('/');
                    }
                    else if (obj_simple.Equals(dt_simple[E_KEY_SHARED_SIMPLE.MOD]))
                    {
                        builder.Append('%');
                    }
                    else if (obj_simple.Equals(dt_simple[E_KEY_SHARED_SIMPLE.PARENTHESIS_A]))
                    {
                        builder.Append('(');
                    }
                    else if (obj_simple.Equals(dt_simple[E_KEY_SHARED_SIMPLE.PARENTHESIS_B]))
                    {
                        builder.Append(')');
                    }
                    else if (obj_simple.Equals(dt_simple[E_KEY_SHARED_SIMPLE.EQUAL_SOLVE]))
                    {
                        builder.Append('=');
                    }
                    else if (obj_simple.Equals(dt_simple[E_KEY_SHARED_SIMPLE.COLON]))
                    {
                        builder.Append(':');
                    }
                    else if (obj_simple.Equals(dt_simple[E_KEY_SHARED_SIMPLE.CIRCUMFLEX]))
                    {
                        builder.Append('^');
                    }
                    else if (obj_simple.Equals(dt_simple[E_KEY_SHARED_SIMPLE.FACTORIAL]))
                    {
                        builder.Append('!');
                    }
                    else if (obj_simple.Equals(dt_simple[E_KEY_SHARED_SIMPLE.FRACTION]))
                    {
                        builder.Append('⁄');
                    }
                    else if (obj_simple.Equals(dt_simple[E_KEY_SHARED_SIMPLE.ROOT_CUBE]))
                    {
                        builder.Append('∛');
                    }
                    else if (obj_simple.Equals(dt_simple[E_KEY_SHARED_SIMPLE.ROOT_SQUARE]))
                    {
                        builder.Append('√');
                    }
                    else if (obj_simple.Equals(dt_simple[E_KEY_SHARED_SIMPLE.X_CUBE]))
                    {
                        builder.Append('³');
                    }
                    else if (obj_simple.Equals(dt_simple[E_KEY_SHARED_SIMPLE.X_SQUARE]))
                    {
                        builder.Append('²');
                    }
                    else if (obj_simple.Equals(dt_simple[E_KEY_SHARED_SIMPLE.DEGREE]))
                    {
                        builder.Append('°');
                    }
                    else
                    {
                        builder.Append('?');
                    }
                }
            }
        }

        /// <summary>
        /// Like PasteFormula, this stores one undo snapshot for the whole paste. Pieces that
        /// m_modeKeyData.TryParse rejects are skipped, and the rest are placed at the cursor in
        /// order.
        /// </summary>
        public void PasteFormulaCode(string value)
        {
            m_undoObj.StoreUndo();
            m_undoObj.PauseUndo(true);

            string[] keys = value.Split(PASTABLE_CHAR_HELP.ArrSeparatorSemicol);
            for (int i = 0; i < keys.Length; i++)
            {
                if(m_modeKeyData.TryParse(keys[i], out InputKey inputKey))
                {
                    PushInputKeyEditMode(inputKey);
                }
            }

            m_undoObj.PauseUndo(false);
        }

        /// <summary>
        /// Writes each key as s.Key; for plain keys or e.Key.Extra; for extended keys, where Key is
        /// the key's ToString text. This is the form PasteFormulaCode splits and parses.
        /// </summary>
        public void CopyFormulaCode(System.Text.StringBuilder builder)
        {
            char c;
            for (int i = 0; i < m_lstInputKeyReadOnly.Count; i++)
            {
                bool isExt = m_lstInputKeyReadOnly[i].IsExt;
                if (isExt)
                {
                    c = 'e';
                }
                else
                {
                    c = 's';
                }
                builder.Append(c);
                builder.Append('.');

                builder.Append(m_lstInputKeyReadOnly[i].Key.ToString());
                if (isExt)
                {
                    builder.Append('.');
                    // Unboxing to int requires the extra info of every extended key to be a boxed
                    // int; any other type throws here.
                    builder.Append(((int)m_lstInputKeyReadOnly[i].ExtraInfo).ToString());
                }
                builder.Append(';');
            }
        }

        private struct HistoryData
        {
            InputKey[] m_arrInpKey;
            INumericData m_result;

            public InputKey[] ArrInpKey => m_arrInpKey;
            public INumericData Result => m_result;

            public static HistoryData I(InputKey[] arrInpKey, INumericData result)
            {
                HistoryData data;
                data.m_arrInpKey = arrInpKey;
                data.m_result = result;
                return data;
            }
        }
    }
}
