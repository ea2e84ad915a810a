/*
 * Converts a transfer type code, either a digit or an uppercase letter, into a Chinese label. "1"
 * is an ordinary deposit or withdrawal, "2" is a base margin transfer, "3" is termination
 * information, "X" is other, "Y" is a clearing transfer, and "Z" is an interest settlement
 * transfer. Any other value is returned unchanged. Exceptions, including the one raised for a null
 * value, are logged through CommonData.logInstance and shown as an empty string. ConvertBack
 * returns an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace cylavio
{
    /// <summary>
    /// 划款种类
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class TransType_Converter : IValueConverter
    {
        /// <summary>
        /// Gets the label with an exact, case-sensitive switch, so "z" is not treated like "Z".
        /// </summary>
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string valueStr = value.ToString();
                string valuedefine = string.Empty;
                if (valueStr == null) return "";
                // The order of the cases does not change the result; because the text is trimmed,
                // " Y" gives "清算划转".
                switch (valueStr.Trim())//划款类型
                {
                    case "Z":
                        valuedefine = "结息划转";
                        break;
                    case "1":
                        valuedefine = "普通出入金";
                        break;
                    case "X":
                        valuedefine = "其他";
                        break;
                    case "3":
                        valuedefine = "解约信息";
                        break;
                    case "Y":
                        valuedefine = "清算划转";
                        break;
                    case "2":
                        valuedefine = "基础保证金划转";
                        break;
                    // Any other code, for example "4", is shown as it arrived.
                    default:
                        valuedefine = valueStr.ToString();
                        break;
                }
                return valuedefine;
            }
            catch (Exception e2)
            {
                string errLog = "Message:" + e2.Message + "\nSource:" + e2.Source + "\nStackTrace:" + e2.StackTrace;
                CommonData.logInstance.Debug(errLog);
                return "";
            }
        }

        /// <summary>
        /// Returns an empty string for any input; a null value is caught and logged.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType,object parameter, CultureInfo culture)
        {
            try
            {
                string valueStr = value.ToString();
                string valuedefine = string.Empty;
                return valuedefine;
            }
            catch (Exception e2)
            {
                string errLog = "Message:" + e2.Message + "\nSource:" + e2.Source + "\nStackTrace:" + e2.StackTrace;
                CommonData.logInstance.Debug(errLog);
                return "";
            }
        }
       
    }
}
