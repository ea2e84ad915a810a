/*
 * Converts a request channel letter into a Chinese name: "C" becomes the client, "W" the
 * management side, "Q" clearing, and "X" other. The lookup uses the trimmed text. Any other value
 * is returned unchanged. A null value, or any other exception, is logged through
 * CommonData.logInstance and shown as an empty string. ConvertBack returns an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace cylavio
{
    /// <summary>
    /// 请求渠道
    /// 	C-客户端；W-管理端；Q-清算；X-其他
    /// </summary>
     [ValueConversion(typeof(string), typeof(string))]
    public class TransChannel_Converter  : IValueConverter
    {
        /// <summary>
        /// Finds the name by exact string comparison, so only uppercase letters are recognised.
        /// </summary>
        public object Convert(object value, System.Type targetType,object parameter, CultureInfo culture)
        {
            try
            {
                string valueStr = value.ToString();
                string valuedefine = string.Empty;
                if (valueStr == null) return "";
                // Because the text is trimmed, " Q " gives "清算", but a lowercase "q" goes to the
                // default.
                switch (valueStr.Trim())
                {
                    case "C":
                        valuedefine = "客户端";
                        break;
                    case "W":
                        valuedefine = "管理端";
                        break;
                    case "Q":
                        valuedefine = "清算";
                        break;
                    case "X":
                        valuedefine = "其他";
                        break;
                    // Unknown letters are returned with their original spacing.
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
        /// Returns an empty string whatever is passed in; a null value is caught and logged.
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
