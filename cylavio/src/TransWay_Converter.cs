/*
 * Converts a transfer direction code into a Chinese label: "0" means all, "1" means deposit, and
 * "2" means withdrawal. The lookup uses the trimmed text. Other values are returned unchanged. A
 * null value, or any other exception, is logged through CommonData.logInstance and shown as an
 * empty string. ConvertBack returns an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace cylavio
{
    /// <summary>
    /// 0-全部，1-入金，2-出金
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class TransWay_Converter : IValueConverter
    {
        /// <summary>
        /// Finds the label by exact string comparison, so "01" is not recognised as a deposit.
        /// </summary>
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string valueStr = value.ToString();
                string valuedefine = string.Empty;
                if (valueStr == null) return "";
                // Because the text is trimmed, " 2 " is shown as "出金".
                switch (valueStr.Trim())//划款方向
                {
                    case "0":
                        valuedefine = "全部";
                        break;
                    case "1":
                        valuedefine = "入金";
                        break;
                    case "2":
                        valuedefine = "出金";
                        break;
                    // An unlisted code such as "3" is returned with its original spacing.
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
        /// Gives an empty string for every input; a null value is caught and logged first.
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
