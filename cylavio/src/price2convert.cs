/*
 * Formats a price value with two decimals and group separators for display. A null value or empty
 * text is returned as an empty string. Anything else is parsed as a double and formatted with N2.
 * If parsing fails, the exception is logged through CommonData.logInstance and the raw text is
 * shown instead. ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace cylavio
{
    /***
     * 价格格式转换器
     * 为ListView元素价格列转换数据格式
     * ****/
    [ValueConversion(typeof(string), typeof(string))]
    public class price2convert : IValueConverter
    {
        /// <summary>
        /// 绑定数据到view转换数据格式
        /// </summary>
        /// <param name="value">绑定值
        /// DataBinding:price/price2
        /// </param>
        /// <param name="targetType"></param>
        /// <param name="parameter">converter parameters</param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Starting from "" means that a null value skips the parse and returns an empty
                // string.
                string str = "";
                if (value != null)
                {
                    str = value.ToString();
                }
                if (str != "")
                {
                    // Uses the current thread culture for both parse and format; under an
                    // invariant-style culture, "1234.5" becomes "1,234.50".
                    return string.Format("{0:N2}", double.Parse(value.ToString()));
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
                // Shows the unparsed text, so "abc" is displayed as "abc" and not blanked.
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
            // Returns null; formatted prices are not mapped back to the source.
            return null;
        }
    }
}
