/*
 * Formats an amount held in hundredths as a value with two decimals for a list column: it divides
 * the parsed number by 100 and applies N2. A null value or empty text gives an empty string. If
 * parsing fails, the exception is logged through CommonData.logInstance and the raw text is
 * returned. ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace cylavio
{
    /***
     * 资金格式转换器
     * 为ListView元素资金列转换数据格式(除以100)
     * ****/
    [ValueConversion(typeof(string), typeof(string))]
    public class seatZijinConvert : IValueConverter
    {
        /// <summary>
        /// 绑定数据到view转换数据格式
        /// </summary>
        /// <param name="value">绑定值
        /// DataBinding:seat/zijin
        /// </param>
        /// <param name="targetType"></param>
        /// <param name="parameter">converter parameters</param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string str = "";
                if (value != null)
                {
                    str = value.ToString();
                }
                if (str != "")
                {
                    // The amount is divided by 100 after parsing: "123456" becomes 1234.56, which
                    // is shown as "1,234.56" under an invariant-style culture.
                    return string.Format("{0:N2}", (double.Parse(value.ToString()) / 100));
                }
                else
                {
                    return str;
                }                
            }
            catch (SystemException e2)
            {
                string errLog = "Message:" + e2.Message + "\nSource:" + e2.Source + "\nStackTrace:" + e2.StackTrace;
                CommonData.logInstance.Debug(errLog);
                // Unparseable input such as "n/a" is shown unchanged, not as an empty string.
                return value.ToString();
            }
        }

        /**
         * 数据反向映射回数据绑定源
         * @param value "ConverterParameter" datasource
         * @return 反向映射值
         * **/
        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {//must implements
            // Returns null; formatted amounts are not converted back.
            return null;
        }
    }
}
