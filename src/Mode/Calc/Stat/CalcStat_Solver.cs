/*
 * Turns keyed-in data entries into numbers for the statistics data manager and updates the stored
 * sums and statistics when points are added or removed. It also copies and pastes the whole data
 * set as text. GetData splits the key list at one optional semicolon, after which comes the
 * frequency, and at commas, which separate the elements of a point. It solves each part with the
 * formula engine into ArrNum and NumFreq. Both the math-error check and the update first call a
 * StatSolveHelper setup method, then loop over the data manager's VIP variable keys, and statistic
 * variables are solved after the sums. Pasted text holds "NAME:value;" lines, one '|', then data
 * lines such as "1/2:3;".
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Calculator.Mode.Calc.Stat
{
    /// <summary>
    /// 統計モードの計算を具体的に支援する
    /// </summary>
    internal class CalcStat_Solver : CalcBase_Solver
    {
        #region メンバ変数
        /// <summary>要素間のセミコロンの位置</summary>
        private int? m_semicolonPos = null;

        /// <summary>カンマの位置</summary>
        private List<int> m_lstComma = new List<int>();

        /// <summary>1データあたりの要素の個数</summary>
        private readonly int NUM_COUNT_EACH_DATA;

        /// <summary>統計のデータマネージャ</summary>
        private CalcStat_DataManager m_dataManagerRaw;

        /// <summary>式ヘルパ</summary>
        private FormulaHelper m_fmlHelper;

        /// <summary>Stat計算補助クラス</summary>
        private StatSolveHelper m_statSolveHelper;
        #endregion

        /// <summary>
        /// The data manager and its element count per point are taken from the mode. The helper
        /// that performs the per-key sums and checks shares that manager.
        /// </summary>
        public CalcStat_Solver(CalcStat mode) : base(mode)
        {
            m_dataManagerRaw = mode.DataManagerStat;
            NUM_COUNT_EACH_DATA = m_dataManagerRaw.NUM_COUNT_EACH_DATA;
            // The formula helper works on the base class's m_dataManager, whose input-key list
            // GetData splits into parts.
            m_fmlHelper = new FormulaHelper(m_dataManager);
            m_statSolveHelper = new StatSolveHelper(m_dataManagerRaw);
        }

        /// <summary>
        /// 入力データ中にセミコロンとカンマがどの位置にあるかを調査する
        /// </summary>
        private bool DetectSemicolonAndComma()
        {
            // Both fields are reused across calls, so results from the previous entry must be
            // cleared before scanning.
            m_lstComma.Clear();
            m_semicolonPos = null;

            IReadOnlyList<InputKey> lstInputKey = m_dataManager.LstInputKey;
            for (int i = 0; i < lstInputKey.Count; i++)
            {
                if (m_map.IsInputKeyMatch(lstInputKey[i], E_KEY_SHARED_SIMPLE.SEMICOLON))
                {
                    // A second semicolon is a syntax error at its own position and ends the scan
                    // with false.
                    if (m_semicolonPos.HasValue)
                    {
                        m_formula.Data.SolveResult.SetSyntaxError(i);
                        return false;
                    }
                    else
                    {
                        m_semicolonPos = i;
                    }
                }
            }

            // セミコロンまでの情報を取得
            m_fmlHelper.FormFormulaOutsideFuncWithArg(0, m_semicolonPos ?? lstInputKey.Count);

            // カンマの位置を取得
            IList<InputKeyTraceable> lstFormula = m_fmlHelper.Formula;
            // Commas are taken from the formula the helper formed for the part before the
            // semicolon, or for the whole list if there is none. Each comma's Pos is what GetData
            // later uses as an element boundary.
            for (int i = 0; i < lstFormula.Count; i++)
            {
                InputKeyTraceable inputKey = lstFormula[i];
                if (m_map.IsInputKeyMatch(inputKey.InputKey, E_KEY_SHARED_SIMPLE.COMMA))
                {
                    m_lstComma.Add(inputKey.Pos);
                }
            }

            return true;
        }

        /// <summary>
        /// カンマ区切り（要素間の区切り）の数値から、基本数値を抽出する
        /// </summary>
        public bool GetData()
        {
            // For keys "3 , 4 ; 2" with two elements per point, the semicolon is at 3, so the
            // frequency formula covers 4..5 and gives 2. The comma is at 1, so element 0 is solved
            // from 0..1 as 3 and element 1 from 2..3 as 4.
            if (!DetectSemicolonAndComma())
            {
                return false;
            }

            int startPos;
            IReadOnlyList<InputKey> lstInputKey = m_dataManager.LstInputKey;

            // 度数
            if (m_semicolonPos.HasValue)
            {
                // The frequency formula spans from just after the semicolon to the end of the key
                // list.
                startPos = m_semicolonPos.Value + 1;
                if (m_fmlHelper.FormFormula(startPos, lstInputKey.Count))
                {
                    m_dataManagerRaw.NumFreq = m_formula.SolveFormula(m_fmlHelper.Formula, E_SOLVE_TYPE.NONE);
                }
                else
                {
                    m_formula.Data.SolveResult.SetSyntaxError(startPos);
                }
                // Either branch above can leave a failed result, so this check ends parsing before
                // any element is read.
                if (m_formula.Data.IsLastSolveFailed())
                {
                    return false;
                }
            }
            else
            {
                // デフォルトは1
                m_dataManagerRaw.NumFreq = NumDecimal.One;
            }


            // カンマ区切り個数分
            INumericData[] arrNum = m_dataManagerRaw.ArrNum;
            // At most NUM_COUNT_EACH_DATA−1 commas are accepted. With fewer, only index+1 slots of
            // ArrNum are written and the rest keep their earlier values. For example, input "5"
            // with two elements per point sets only arrNum[0].
            if (NUM_COUNT_EACH_DATA > m_lstComma.Count)
            {
                startPos = 0;
                // Starts at −1 so that the pre-increment writes slot 0 first.
                int index = -1;
                for (int i = 0; i < m_lstComma.Count; i++)
                {
                    if (m_fmlHelper.FormFormula(startPos, m_lstComma[i]))
                    {
                        // 数値を解析
                        arrNum[++index] = m_formula.SolveFormula(m_fmlHelper.Formula, E_SOLVE_TYPE.NONE);
                    }
                    else
                    {
                        m_formula.Data.SolveResult.SetSyntaxError(startPos);
                    }
                    if (m_formula.Data.IsLastSolveFailed())
                    {
                        return false;
                    }

                    // The next element starts just after this comma.
                    startPos = m_lstComma[i] + 1;
                }

                // カンマがあるだけ処理できても、最後の1要素分がまだ処理できていない。
                if (m_fmlHelper.FormFormula(startPos, m_semicolonPos ?? lstInputKey.Count))
                {
                    // 数値を解析
                    arrNum[++index] = m_formula.SolveFormula(m_fmlHelper.Formula, E_SOLVE_TYPE.NONE);
                }
                else
                {
                    m_formula.Data.SolveResult.SetSyntaxError(startPos);
                }
                if (m_formula.Data.IsLastSolveFailed())
                {
                    return false;
                }
            }
            else
            {
                // With too many commas, the error is placed at the first surplus comma,
                // m_lstComma[NUM_COUNT_EACH_DATA−1]. With one element per point, that is the first
                // comma.
                m_formula.Data.SolveResult.SetSyntaxError(m_lstComma[NUM_COUNT_EACH_DATA - 1]);
                return false;
            }

            return !m_formula.Data.IsLastSolveFailed();
        }

        #region 数値算出
        /// <summary>
        /// 現在データに対して、数学的エラーとなる値を含んでいるかを調査
        /// </summary>
        private bool IsSolveCauseMathError_Sub()
        {
            // Each key's check value is stored back in the helper, so the next check, or the next
            // pasted point, starts from it. The loop stops at the first key whose value is a math
            // error, and later keys are not updated.
            E_VIP_VAR_ALL[] arrKey = m_dataManagerRaw.InvMapVipVar;
            for (int i = 0; i < arrKey.Length; i++)
            {
                double val = StatCommon.CheckVipVar(m_statSolveHelper, arrKey[i]);
                m_statSolveHelper.SetMathErrorVipVar(arrKey[i], val);
                if (SSMath.IsMathError(val))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 現在データを追加・削除したと仮定した場合に、数学的エラーが発生するかを調査
        /// </summary>
        public bool IsSolveCauseMathError(bool isAdd)
        {
            // The helper must be set up for an add or a removal before the per-key checks read its
            // stored values.
            m_statSolveHelper.SetupMathError(isAdd);
            return IsSolveCauseMathError_Sub();
        }
        #endregion

        #region 計算の総和を算出

        private void SolveVipVar()
        {
            // The value for the key at position i is written to slot i, so the order of
            // InvMapVipVar sets the slot layout.
            E_VIP_VAR_ALL[] arrKey = m_dataManagerRaw.InvMapVipVar;
            for (int i = 0; i < arrKey.Length; i++)
            {
                m_dataManagerRaw.SetVipVarRaw(i, StatCommon.SolveVipVar(m_statSolveHelper, arrKey[i]));
            }
        }

        private void SolveStatVar()
        {
            // Same pattern as SolveVipVar, for the statistic variables.
            E_STAT_VAR_ALL[] arrKey = m_dataManagerRaw.InvMapStatVar;
            for (int i = 0; i < arrKey.Length; i++)
            {
                m_dataManagerRaw.SetStatVarRaw(i, StatCommon.SolveStatVar(m_statSolveHelper, arrKey[i]));
            }
        }
        #endregion

        #region データベース上の算出
        /// <summary>
        /// データの追加・削除に対して、統計変数を算出
        /// </summary>
        public void SolveUpdatedData(bool isAdd)
        {
            // Sums are updated before statistics are solved, in that order.
            m_statSolveHelper.SetupSolve(isAdd);
            SolveVipVar();
            SolveStatVar();
        }
        #endregion

        #region ペースト・コピー関係
        /// <summary>
        /// ペーストデータからデータを取得
        /// </summary>
        private bool CopyPaste_TextConvLstData_Sub2(string text, out double[] arrNum)
        {
            // Splits "a/b" into at most NUM_COUNT_EACH_DATA numbers. Missing trailing values stay
            // 0, so "5" with two elements per point gives {5, 0}.
            string[] arrData = text.Split(PASTABLE_CHAR_HELP.ArrSeparatorSlash);
            arrNum = new double[NUM_COUNT_EACH_DATA];
            // More parts than elements per point, such as "1/2/3" for two elements, fails.
            if (0 < arrData.Length && arrData.Length <= NUM_COUNT_EACH_DATA)
            {
                for (int i = 0; i < arrData.Length; i++)
                {
                    if (!double.TryParse(arrData[i], out arrNum[i]))
                    {
                        return false;
                    }
                }
                return true;
            }
            // データが1つもない、またはデータ数の上限を超えているのなら失敗。
            return false;
        }
        /// <summary>
        /// ペーストデータからデータを取得
        /// </summary>
        private bool CopyPaste_TextConvLstData_Sub1(string text, out Tuple<double[], double> result)
        {
            // Reads "data:freq", or just "data" with frequency 1. For example, "3/4:2" gives
            // ({3,4}, 2). Text with two or more colons matches neither case and fails.
            string[] arrStrConcate = text.Split(PASTABLE_CHAR_HELP.ArrSeparatorColon);
            double[] arrData;
            double freq;
            string strData;
            switch (arrStrConcate.Length)
            {
                case 1:
                    strData = arrStrConcate[0];
                    freq = 1d; // 度数指定なし＝1
                    if (CopyPaste_TextConvLstData_Sub2(strData, out arrData))
                    {
                        result = Tuple.Create(arrData, freq);
                        return true;
                    }
                    break;

                case 2:
                    strData = arrStrConcate[0];
                    // Frequency and values must both parse, or the item fails.
                    if (double.TryParse(arrStrConcate[1], out freq) && CopyPaste_TextConvLstData_Sub2(strData, out arrData))
                    {
                        result = Tuple.Create(arrData, freq);
                        return true;
                    }
                    break;
            }

            result = null;
            return false;
        }
        /// <summary>
        /// ペーストデータ解析から、配列・リストを取得する
        /// </summary>
        public bool CopyPaste_TextConvLstData(string text, out List<Tuple<double[], double>> lstData, out string strError)
        {
            lstData = new List<Tuple<double[], double>>();
            Tuple<double[], double> dataItem;

            // Blank pieces between separators are skipped, so a trailing ';' or empty lines cause
            // no error.
            string[] lstStrData = text.Split(PASTABLE_CHAR_HELP.ArrSeparatorSemicol);
            for (int i = 0; i < lstStrData.Length; i++)
            {
                string item = lstStrData[i].Trim();
                if (!string.IsNullOrEmpty(item))
                {
                    // The untrimmed piece is parsed, and double.TryParse accepts surrounding white
                    // space by default.
                    if (CopyPaste_TextConvLstData_Sub1(lstStrData[i], out dataItem))
                    {
                        lstData.Add(dataItem);
                    }
                    else
                    {
                        // The first bad item ends parsing, and the message names it in trimmed
                        // form.
                        strError = COMMON_CONST.FormatFailedData(item);
                        return false;
                    }
                }
            }

            strError = null;
            return true;
        }

        /// <summary>
        /// 内部データ配列のペースト用データを生成
        /// </summary>
        private void CopyPaste_CopyLstData(StringBuilder builder)
        {
            // GetEditorData(i) loads point i into ArrNum and NumFreq, which the loop reads right
            // after. Each point becomes one line such as "1/2:3;", and ":freq" is left out when
            // the frequency is 1.
            INumericData[] arrData = m_dataManagerRaw.ArrNum;
            INumericData freq;
            // The last element gets no '/' after it.
            int xDataCountMax = arrData.Length - 1;
            for (int i = 0; i < m_dataManagerRaw.DataCount; i++)
            {
                m_dataManagerRaw.GetEditorData(i);
                for (int j = 0; j < arrData.Length; j++)
                {
                    builder.Append(RawNumStrConverter.ToStringRoundTrip(arrData[j].DecimalData));
                    if (j != xDataCountMax)
                    { builder.Append('/'); }
                }

                freq = m_dataManagerRaw.NumFreq;
                if (freq.DecimalData != 1d)
                {
                    builder.Append(':');
                    builder.Append(freq.DecimalData);
                }

                builder.Append(';');
                builder.AppendLine();
            }
        }

        /// <summary>
        /// VIP 変数解析
        /// </summary>
        private bool CopyPaste_TxtConvTryParseVipVarItem(string text, out E_VIP_VAR_ALL item, out double value)
        {
            // Parses "NAME:value". The name is trimmed and must be an E_VIP_VAR_ALL member, and
            // any further colon parts are ignored. On failure the outputs fall back to N_COUNT and
            // 0.
            if (!string.IsNullOrWhiteSpace(text))
            {
                string[] arrConcate = text.Split(PASTABLE_CHAR_HELP.ArrSeparatorColon);
                if (2 <= arrConcate.Length)
                {
                    string strName = arrConcate[0].Trim();
                    string strVal = arrConcate[1];
                    if (SS.TryParseEnum(typeof(E_VIP_VAR_ALL), strName, out object tempItem) && double.TryParse(strVal, out value))
                    {
                        item = (E_VIP_VAR_ALL)tempItem;
                        return true;
                    }
                }
            }

            item = E_VIP_VAR_ALL.N_COUNT; value = 0d;
            return false;
        }

        /// <summary>
        /// ペーストデータ解析から、VIP変数を取得する
        /// </summary>
        private bool CopyPaste_TxtConvVipVar(string text, out double[] arrVipVar, out string strError)
        {
            // Each value goes to the slot equal to its enum value. Keys not in MapVipVar are
            // rejected, and keys missing from the text stay 0.
            arrVipVar = new double[m_dataManagerRaw.InvMapVipVar.Length];
            Dictionary<E_VIP_VAR_ALL, object> dicVipVar = m_dataManagerRaw.MapVipVar;

            E_VIP_VAR_ALL item;
            double value;
            string[] arrStrDataVipVar = text.Split(PASTABLE_CHAR_HELP.ArrSeparatorSemicol);
            for (int i = 0; i < arrStrDataVipVar.Length; i++)
            {
                string strDataItem = arrStrDataVipVar[i].Trim();
                if (!string.IsNullOrEmpty(strDataItem))
                {
                    if (CopyPaste_TxtConvTryParseVipVarItem(strDataItem, out item, out value) && dicVipVar.ContainsKey(item))
                    {
                        arrVipVar[(int)item] = value;
                    }
                    else
                    {
                        strError = COMMON_CONST.FormatFailedData(strDataItem);
                        return false;
                    }
                }
            }

            strError = null;
            return true;
        }

        /// <summary>
        /// VIP 変数のペースト用データを生成
        /// </summary>
        private void CopyPaste_CopyVipVar(StringBuilder builder)
        {
            // Writes one "NAME:value;" line per VIP key, then a line with '|', which is the layout
            // CopyPaste_TextConvDatabase expects before the bar.
            E_VIP_VAR_ALL[] arrKey = m_dataManagerRaw.InvMapVipVar;
            for (int i = 0; i < arrKey.Length; i++)
            {
                builder.Append(arrKey[i].ToString());
                builder.Append(':');
                builder.Append(RawNumStrConverter.ToStringRoundTrip(m_dataManagerRaw.GetVipVar(arrKey[i]).DecimalData));
                builder.Append(';');
                builder.AppendLine();
            }
            builder.Append('|');
            builder.AppendLine();
        }

        /// <summary>
        /// データベースのペーストデータの解析を試みる
        /// </summary>
        private bool CopyPaste_TextConvDatabase(string text, out double[] arrVipVar, out List<Tuple<double[], double>> lstData, out string strError)
        {
            arrVipVar = null;
            lstData = null;

            // The text must split into exactly two parts: VIP variables before the bar, data after
            // it.
            string[] arrAll = text.Split(PASTABLE_CHAR_HELP.ArrSeparatorVertiBar);
            if (arrAll.Length != 2)
            {
                strError = "There must be one '|'";
                return false;
            }

            string strVipVar = arrAll[0];
            string strData = arrAll[1];

            if (!CopyPaste_TextConvLstData(strData, out lstData, out strError))
            {
                return false;
            }
            // Pastes with more than 80 data lines are refused.
            if (lstData.Count > 80)
            {
                strError = $"Data Count = {lstData.Count} > 80";
                return false;
            }
            if (!CopyPaste_TxtConvVipVar(strVipVar, out arrVipVar, out strError))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// データベースのペースト用のデータを生成
        /// </summary>
        public void CopyPaste_CopyDataBase(StringBuilder builder)
        {
            // VIP block first, then data lines, matching the order the paste parser reads.
            CopyPaste_CopyVipVar(builder);
            CopyPaste_CopyLstData(builder);
        }

        /// <summary>
        /// 現在データをセット
        /// </summary>
        private void CopyPaste_SetCrtData(Tuple<double[], double> data)
        {
            // Copies one parsed point into the current-data slots, where the solve and add steps
            // read it.
            INumericData[] arrNum = m_dataManagerRaw.ArrNum;
            for (int i = 0; i < arrNum.Length; i++)
            {
                arrNum[i] = NumDecimal.Create(data.Item1[i]);
            }
            m_dataManagerRaw.NumFreq = NumDecimal.Create(data.Item2);
        }

        /// <summary>
        /// 末尾に追加すると数学的エラー状態になるかを調査
        /// </summary>
        public bool CopyPaste_IsSolveAppendCauseMathError(List<Tuple<double[], double>> lstData)
        {
            // The helper is set up only once, so each point's check builds on the values stored
            // for the points before it, as if the points were appended one after another. The
            // first point that errs returns true.
            m_statSolveHelper.SetupMathError(true);
            for (int i = 0; i < lstData.Count; i++)
            {
                CopyPaste_SetCrtData(lstData[i]);
                if (IsSolveCauseMathError_Sub())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 末尾に追加しようとしたペーストデータの結果を算出する
        /// </summary>
        public void CopyPaste_SolveAppend(List<Tuple<double[], double>> lstData)
        {
            // For each point: set it as current, add it to the list, reset the helper's cached
            // current values, then update the sums. Statistics are solved once at the end.
            m_statSolveHelper.SetupSolve(true);
            for (int i = 0; i < lstData.Count; i++)
            {
                CopyPaste_SetCrtData(lstData[i]);
                m_dataManagerRaw.AddEditorData();
                m_statSolveHelper.ResetArrSolveStatCrtData();
                SolveVipVar();
            }
            SolveStatVar();
        }

        /// <summary>
        /// データベースペーストの算出
        /// </summary>
        public bool CopyPaste_SolveSet(string text, out string strError)
        {
            // データベースを調べる
            if (!CopyPaste_TextConvDatabase(text, out double[] arrVipVar, out List<Tuple<double[], double>> lstData, out strError))
            {
                return false;
            }



            // 現在計算結果をクリア
            m_dataManagerRaw.ClearStat();

            // VIP 変数の設定
            E_VIP_VAR_ALL[] arrKey = m_dataManagerRaw.InvMapVipVar;
            // The pasted VIP values are taken as the totals directly, not rebuilt from the data
            // lines.
            for (int i = 0; i < arrKey.Length; i++)
            {
                m_dataManagerRaw.SetVipVarRaw(i, NumDecimal.Create(arrVipVar[i]));
            }

            // データをクリアして、データを設定
            // The dummy point has frequency 0, so it adds nothing; its values are 1, not 0, so that
            // ln and 1/x stay defined in the Log, Exp, Pwr and Inv modes.
            SS.AssignArray1DWithValue(m_dataManagerRaw.ArrNum, NumDecimal.One);
            m_dataManagerRaw.NumFreq = NumDecimal.Zero;

            // One solve pass with the zero-frequency point derives the statistics from the pasted
            // sums.
            m_statSolveHelper.SetupSolve(true);
            SolveVipVar();
            SolveStatVar();


            // リストに追加
            for (int i = 0; i < lstData.Count; i++)
            {
                // The pasted points are only added to the list; no solve step runs for them, so
                // the pasted totals stand.
                CopyPaste_SetCrtData(lstData[i]);
                m_dataManagerRaw.AddEditorData();
            }

            return true;
        }
        #endregion

    }
}
