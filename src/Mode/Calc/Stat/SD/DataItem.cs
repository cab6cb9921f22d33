/*
 * Holds one point as an x value and a frequency. Create fills the private fields, GetData writes x
 * into slot 0 of the given array, and both the report and GetString print "x=… | freq=…" with
 * display formatting.
 */
using System.Text;

namespace Calculator.Mode.Calc.Stat.SD
{
    /// <summary>
    /// 統計モードで使用されるデータ情報の格納場所
    /// </summary>
    struct DataItem
    {
        private INumericData m_x;
        private INumericData m_freq;

        private const string PRINT_FORMAT = "x={0} | freq={1}";

        /// <summary>
        /// Only slot 0 is written, so one x value per point is assumed.
        /// </summary>
        public void GetData(INumericData[] arrNum, out INumericData freq)
        {
            arrNum[0] = m_x;
            freq = m_freq;
        }
        public void AppendReport(StringBuilder builder)
        { builder.AppendFormat(PRINT_FORMAT, RawNumStrConverter.ToString_DisplayFloat(m_x.DecimalData), RawNumStrConverter.ToString_DisplayFloat(m_freq.DecimalData)); }

        public static string GetString(INumericData[] arrNum, INumericData freq) => string.Format(PRINT_FORMAT, RawNumStrConverter.ToString_DisplayFloat(arrNum[0].DecimalData), RawNumStrConverter.ToString_DisplayFloat(freq.DecimalData));
        
        public static DataItem Create(INumericData data, INumericData freq)
        {
            DataItem ret = new DataItem();
            ret.m_x = data;
            ret.m_freq = freq;
            return ret;
        }
    }
}
