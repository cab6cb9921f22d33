/*
 * Holds statistics-mode working state: the current row's values and frequency, a row cursor and a
 * field cursor, and two arrays of solved results. The ICalcStat_Definition passed in answers most
 * data-shape questions and supplies the enum-to-slot maps that size and index the result arrays.
 * Navigation wraps the cursors, has the definition load the row and pastes the selected field.
 * GetNumVar exposes the solved slots to expressions, converting inverted stat variables on read.
 * While the data editor mode is active, the prompt overrides show the current row instead.
 */
using System.Collections.Generic;
using System.Text;

namespace Calculator.Mode.Calc.Stat
{
    internal class CalcStat_DataManager : CalcBase_DataManager
    {
        /// <summary>
        /// Frequency of the current row. It is the extra field selected when m_idxDataSub equals
        /// NUM_COUNT_EACH_DATA, one past the last slot of m_arrNum.
        /// </summary>
        protected INumericData m_numFreq;

        /// <summary>
        /// Values of the current row, one per numeric field; StatSolveHelper reads slot 0 as x and
        /// slot 1 as y.
        /// </summary>
        protected INumericData[] m_arrNum;
        public INumericData[] ArrNum
        {
            get { return m_arrNum; }
        }

        public INumericData NumFreq
        {
            get
            {
                return m_numFreq;
            }
            set
            {
                m_numFreq = value;
            }
        }

        /// <summary>
        /// Solved results indexed by slot: slot i holds the variable InvMapVipVar[i], and MapVipVar
        /// maps a variable back to its slot. m_arrStatVar follows the same scheme with
        /// InvMapStatVar and MapStatVar.
        /// </summary>
        private INumericData[] m_arrVipVar;
        private INumericData[] m_arrStatVar;

        /// <summary>
        /// Writes by raw slot and skips the map. The object is unboxed straight to int, so it must
        /// carry the slot number in the same form the map values do.
        /// </summary>
        public void SetVipVarRaw(object enumStatVar, INumericData value)
        {
            m_arrVipVar[(int)enumStatVar] = value;
        }

        /// <summary>
        /// Looks the variable up in MapVipVar to find its slot; a variable the current definition
        /// does not map makes the dictionary indexer throw KeyNotFoundException.
        /// </summary>
        public INumericData GetVipVar(E_VIP_VAR_ALL item)
        {
            return m_arrVipVar[(int)(MapVipVar[item])];
        }

        public void SetStatVarRaw(object enumStatVar, INumericData value)
        {
            m_arrStatVar[(int)enumStatVar] = value;
        }

        public INumericData GetStatVar(E_STAT_VAR_ALL item)
        {
            return m_arrStatVar[(int)MapStatVar[item]];
        }

        public int DataCount { get { return this.m_def.LstData.Count; } }

        /// <summary>
        /// Index of the last row, or -1 when the list is empty.
        /// </summary>
        private int IdxDataLast
        {
            get { return this.m_def.LstData.Count - 1; }
        }

        //if there is no valid data, should be equal to DataCount
        private int m_idxData;
        /// <summary>
        /// True only for 0 &lt;= m_idxData &lt; LstData.Count. An empty list makes every index
        /// invalid, which stops UpdateCrtDataValue and ReportCrtEditorData from touching rows.
        /// </summary>
        public bool IsIdxDataValid()
        {
            return m_idxData >= 0 && m_idxData < this.m_def.LstData.Count;
        }

        /// <summary>
        /// Last field index. It equals NUM_COUNT_EACH_DATA rather than one less, because the extra
        /// position past the numeric fields selects the frequency; with two fields the cursor runs
        /// 0, 1, 2, where 2 is m_numFreq.
        /// </summary>
        private int IDX_DATA_SUB_LAST
        {
            get { return this.m_def.NUM_COUNT_EACH_DATA; }
        }
        private int m_idxDataSub;

        public int IdxData { get { return this.m_idxData; } }
        public int IdxDataSub { get { return this.m_idxDataSub; } }

        private ICalcStat_Definition m_def;
        public ICalcStat_Definition Def { get { return this.m_def; } }

        /// <summary>
        /// Wires the definition to this manager, then allocates the row and result arrays.
        /// ResetStatSolvedData must come after the allocation because it fills m_arrVipVar and
        /// m_arrStatVar by slot.
        /// </summary>
        public CalcStat_DataManager(ICalcStat_Definition def) : base(StatCommon.Map, def.ModeKeyData)
        {
            this.m_def = def;

            this.m_def.SetMaster(this);

            this.m_funcIsDisplayArrow_Default[0] = FuncFalse;
            this.m_funcIsDisplayArrow_Default[1] = FuncFalse;

            SS.InitArray1DWithValue<INumericData>(this.m_def.NUM_COUNT_EACH_DATA, NumDecimal.Zero, out this.m_arrNum);

            {
                // Result arrays get one slot per entry of the inverse maps, so slot i lines up
                // with InvMapVipVar[i] and InvMapStatVar[i].
                int count = this.InvMapVipVar.Length;
                this.m_arrVipVar = new INumericData[count];
                count = this.InvMapStatVar.Length;
                this.m_arrStatVar = new INumericData[count];
            }

            ResetStatSolvedData();
        }

        /// <summary>
        /// Data editor mode read by the prompt overrides and EnterRecallModeForVarN; it must be set
        /// through AssignDataEditorMode before those run.
        /// </summary>
        private SmDataEditor m_dataEditorMode;
        public void AssignDataEditorMode(SmDataEditor dataEditorMode)
        {
            this.m_dataEditorMode = dataEditorMode;
        }
        public int NUM_COUNT_EACH_DATA
        {
            get { return this.m_def.NUM_COUNT_EACH_DATA; }
        }
        public void AddEditorData()
        {
            this.m_def.AddEditorData();
        }
        public void GetEditorData(int idxData)
        {
            this.m_def.GetEditorData(idxData);
        }
        public void RemoveEditorDataAt(int idxData)
        {
            this.m_def.RemoveEditorDataAt(idxData);
        }
        public void InsertEditorDataAt(int idxData)
        {
            this.m_def.InsertEditorDataAt(idxData);
        }
        public string PrintCrtEditorData()
        {
            return this.m_def.PrintCrtEditorData();
        }
        /// <summary>
        /// Writes the rows in the window that SSDim.GetDisplayRange picks with a size argument of
        /// 9. Each row gets a one-based label such as "#1: " for index 0, and the current row gets
        /// a leading '&gt;'. Nothing is written when the current index is out of range, which
        /// covers an empty list.
        /// </summary>
        public void ReportCrtEditorData(StringBuilder builder)
        {
            var lstData = this.m_def.LstData;
            if (SS.IsValidIdx(this.m_idxData, lstData.Count) == false)
            {
                return;
            }
            int idxStart, idxEndExclusive;
            SSDim.GetDisplayRange(9, this.m_idxData, lstData.Count, out idxStart, out idxEndExclusive);

            for (int i = idxStart; i < idxEndExclusive; ++i)
            {
                if (i == this.m_idxData)
                {
                    builder.Append('>');
                }
                builder.AppendFormat("#{0}: ", SS.ZeroBaseToOneBase(i));
                this.m_def.AppendReportEditorData(i, builder);
                builder.AppendLine();
            }
        }
        public E_VIP_VAR_ALL[] InvMapVipVar { get { return this.m_def.InvMapVipVar; } }

        public E_STAT_VAR_ALL[] InvMapStatVar { get { return this.m_def.InvMapStatVar; } }

        public E_STAT_VAR_FUNC_A_ALL[] InvMapStatVarFuncA { get { return this.m_def.InvMapStatVarFuncA; } }

        public Dictionary<E_VIP_VAR_ALL, object> MapVipVar
        {
            get { return this.m_def.MapVipVar; }
        }
        public Dictionary<E_STAT_VAR_ALL, object> MapStatVar
        {
            get { return this.m_def.MapStatVar; }
        }
        public Dictionary<E_STAT_VAR_FUNC_A_ALL, object> MapStatVarFuncA
        {
            get { return this.m_def.MapStatVarFuncA; }
        }

        /// <summary>
        /// Returns field idx of the current row for solving. Fields the definition marks as
        /// inverted first pass through FuncInvForSolve with false; other fields are returned as
        /// stored.
        /// </summary>
        public INumericData GetDataItemForSolve(int idx)
        {
            if (this.m_def.IsDataItemInv(idx))
            {
                return this.m_def.FuncInvForSolve(this.m_arrNum[idx], false);
            }
            return this.m_arrNum[idx];
        }
        /// <summary>
        /// Same conversion for a caller-supplied value, letting the caller pick the direction flag.
        /// </summary>
        public INumericData GetDataItemForSolve(INumericData value, int idx, bool isInv)
        {
            if (this.m_def.IsDataItemInv(idx))
            {
                return this.m_def.FuncInvForSolve(value, isInv);
            }
            return value;
        }
        public string StrFormulaDisp { get { return this.m_def.StrFormulaDisp; } }

        /// <summary>
        /// Resets solved results to their defaults, then clears the rows held by the definition.
        /// </summary>
        public void ClearStat()
        {
            ResetStatSolvedData();
            this.m_def.ClearEditorData();
        }

        /// <summary>
        /// Leaves the data editor first, then opens recall for the n count using its current solved
        /// value.
        /// </summary>
        public void EnterRecallModeForVarN()
        {
            this.m_dataEditorMode.ExitMode(true);
            this.EnterRecallMode(StatCommon.DISP_VIP_VAR(E_VIP_VAR_ALL.N_COUNT), this.GetVipVar(E_VIP_VAR_ALL.N_COUNT));
        }

        /// <summary>
        /// Writes to the field the sub cursor selects: a numeric slot when the index is below
        /// NUM_COUNT_EACH_DATA, otherwise the frequency.
        /// </summary>
        public void SetCrtDataSub(INumericData value)
        {
            if (this.m_idxDataSub < this.m_def.NUM_COUNT_EACH_DATA)
            {
                this.m_arrNum[this.m_idxDataSub] = value;
            }
            else
            {
                this.m_numFreq = value;
            }
        }
        private INumericData GetCrtDataSub()
        {
            if (this.m_idxDataSub < this.m_def.NUM_COUNT_EACH_DATA)
            {
                return this.m_arrNum[this.m_idxDataSub];
            }
            else
            {
                return this.m_numFreq;
            }
        }

        /// <summary>
        /// Has the definition load the row at m_idxData before GetCrtDataSub reads the selected
        /// field, then pastes that field as the result. Nothing happens when no row is valid.
        /// </summary>
        public void UpdateCrtDataValue()
        {
            if (this.IsIdxDataValid())
            {
                this.GetEditorData(this.m_idxData);
                this.PasteResult(this.GetCrtDataSub(), true);
            }
        }

        /// <summary>
        /// Jumping to the end of an empty list sets the index to -1, which UpdateCrtDataValue then
        /// ignores as invalid.
        /// </summary>
        public void NavigateDataJump(bool isJumpEnd)
        {
            if (isJumpEnd)
            {
                this.m_idxData = this.IdxDataLast;
            }
            else
            {
                this.m_idxData = 0;
            }
            this.UpdateCrtDataValue();
        }
        /// <summary>
        /// UP and DOWN move the row cursor and wrap at both ends; LEFT and RIGHT move the field
        /// cursor over 0..IDX_DATA_SUB_LAST and wrap the same way. With 3 rows at index 0, UP gives
        /// index 2; with two numeric fields at field 2, RIGHT gives field 0. The shown value is
        /// refreshed after every move.
        /// </summary>
        public void NavigateData(E_DIR dir)
        {
            switch (dir)
            {
                case E_DIR.UP:
                    if (this.m_idxData > 0)
                    {
                        this.m_idxData--;
                    }
                    else
                    {
                        this.m_idxData = this.IdxDataLast;
                    }
                    break;
                case E_DIR.DOWN:
                    if (this.m_idxData < this.IdxDataLast)
                    {
                        this.m_idxData++;
                    }
                    else
                    {
                        this.m_idxData = 0;
                    }
                    break;
                case E_DIR.LEFT:
                    if (this.m_idxDataSub > 0)
                    {
                        this.m_idxDataSub--;
                    }
                    else
                    {
                        this.m_idxDataSub = this.IDX_DATA_SUB_LAST;
                    }
                    break;
                case E_DIR.RIGHT:
                    if (this.m_idxDataSub < this.IDX_DATA_SUB_LAST)
                    {
                        this.m_idxDataSub++;
                    }
                    else
                    {
                        this.m_idxDataSub = 0;
                    }
                    break;
            }

            this.UpdateCrtDataValue();
        }

        /// <summary>
        /// Fills each slot with the default for the variable the inverse map assigns to it, so slot
        /// i gets the default of InvMapVipVar[i].
        /// </summary>
        public void ResetStatSolvedData()
        {
            var invMapVipVar = this.InvMapVipVar;
            for (int i = 0; i < invMapVipVar.Length; ++i)
            {
                this.m_arrVipVar[i] = StatCommon.DefaultValueVipVar(invMapVipVar[i]);
            }
            var invMapStatVar = this.InvMapStatVar;
            for (int i = 0; i < invMapStatVar.Length; ++i)
            {
                this.m_arrStatVar[i] = StatCommon.DefaultValueStatVar(invMapStatVar[i]);
            }
        }

        /// <summary>
        /// Reads stat variable slot idx. When the definition marks that variable as inverted, the
        /// value is converted through FuncInvForSolve with true before it is returned.
        /// </summary>
        private INumericData GetNumVar_StatVar(object idx)
        {
            var value = SS.GetVar(this.m_arrStatVar, (int)idx);
            if (this.m_def.IsStatVarInv(this.InvMapStatVar[(int)idx]))
            {
                return this.m_def.FuncInvForSolve(value, true);
            }
            return value;
        }

        /// <summary>
        /// Routes the two stat-specific id kinds to their slot arrays, with ExtraInfo carrying the
        /// slot index; every other id goes to the base manager.
        /// </summary>
        public override INumericData GetNumVar(NumberTypeDataManagerExtraInfo item)
        {
            switch (item.IdNum)
            {
                case StatCommon.ID_NUM_VIP_VAR:
                    {
                        return SS.GetVar(this.m_arrVipVar, (int)item.ExtraInfo);
                    }
                case StatCommon.ID_NUM_STAT_VAR:
                    {
                        return this.GetNumVar_StatVar(item.ExtraInfo);
                    }
            }
            return base.GetNumVar(item);
        }

        /// <summary>
        /// While the data editor is active, a prompt is shown only if there is at least one row.
        /// </summary>
        public override bool IsSafeToDispPrompt()
        {
            if (this.m_dataEditorMode.IsInThisMode)
            {
                return this.DataCount > 0;
            }
            return base.IsSafeToDispPrompt();
        }

        /// <summary>
        /// In the data editor, the prompt is the current row's display symbols from the definition,
        /// marked with EQUAL.
        /// </summary>
        public override IList<E_BLOCK_ITEM> GetPromptSymbolForDisp()
        {
            if (this.m_dataEditorMode.IsInThisMode)
            {
                return this.m_def.GetCrtDataDisp();
            }
            return base.GetPromptSymbolForDisp();
        }
        
        public override E_BLOCK_ITEM GetPromptSymbolMarkForDisp()
        {
            if (this.m_dataEditorMode.IsInThisMode)
            {
                return E_BLOCK_ITEM.EQUAL;
            }
            return base.GetPromptSymbolMarkForDisp();
        }
    }
}
