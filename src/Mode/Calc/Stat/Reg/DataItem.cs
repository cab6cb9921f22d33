/*
 * Stores one regression entry as an x value, a y value and a frequency, and formats entries with
 * one shared pattern, so a stored entry (AppendReport) and the current unsaved values (GetString)
 * print the same way.
 */
using System.Text;

namespace Calculator.Mode.Calc.Stat.Reg
{
    //回歸分析 Regression analysis

    //併用 Type1 和 Type2


    //辨識符
    //  x：標準值
    //  y：期望值 因變量 Dependent Variable



    //******************************************************

    /// <summary>
    /// 記錄 自變量 和 因變量
    /// </summary>
    internal struct DataItem
    {
        private INumericData m_x;//自變量
        private INumericData m_y;//因變量
        private INumericData m_freq;



        private const string PRINT_FORMAT = "x={0} | y={1} | freq={2}";


        public void GetData(INumericData[] arrNum, out INumericData freq)
        {
            // The caller's array must have at least two slots; positions 0 and 1 receive x and y.
            arrNum[0] = m_x;
            arrNum[1] = m_y;
            freq = m_freq;
        }

        public void AppendReport(StringBuilder builder)
        {
            // Each value is passed through RawNumStrConverter.ToString_DisplayFloat on its
            // DecimalData before it fills the pattern.
            builder.AppendFormat(PRINT_FORMAT, RawNumStrConverter.ToString_DisplayFloat(m_x.DecimalData), RawNumStrConverter.ToString_DisplayFloat(m_y.DecimalData), RawNumStrConverter.ToString_DisplayFloat(m_freq.DecimalData));
        }

        public static string GetString(INumericData[] arrNum, INumericData freq)
        {
            return string.Format(PRINT_FORMAT, RawNumStrConverter.ToString_DisplayFloat(arrNum[0].DecimalData), RawNumStrConverter.ToString_DisplayFloat(arrNum[1].DecimalData), RawNumStrConverter.ToString_DisplayFloat(freq.DecimalData));
        }




        public static DataItem Create(INumericData x, INumericData y, INumericData freq)
        {
            DataItem outVal;

            outVal.m_x = x;
            outVal.m_y = y;
            outVal.m_freq = freq;

            return outVal;
        }
    }
}
