/*
 * Converts a transfer message flag from "1" to "10" into a Chinese label that describes the
 * sending or receipt result, for example "2" becomes "发电已回执" and "8" becomes "余额不足". The lookup is
 * done on the trimmed text. Unknown values are returned unchanged. Exceptions, including the one
 * raised for a null value, are logged through CommonData.logInstance and shown as an empty string.
 * ConvertBack returns an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace cylavio
{
    /// <summary>
    /// 发电标志
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class SentFlag_Converter : IValueConverter
    {
        /// <summary>
        /// Finds the label by exact string comparison, so "01" does not match "1".
        /// </summary>
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string valueStr = value.ToString();
                string valuedefine = string.Empty;
                if (valueStr == null) return "";
                // Because the text is trimmed, " 5" is shown as "发电失败".
                switch (valueStr.Trim())//发电标志
                {
                    case "1":
                        valuedefine = "未发电";
                        break;
                    case "2":
                        valuedefine = "发电已回执";
                        break;
                    case "3":
                        valuedefine = "在途";
                        break;
                    case "4":
                        valuedefine = "来帐不需发电";
                        break;
                    case "5":
                        valuedefine = "发电失败";
                        break;
                    case "6":
                        valuedefine = "手工发电";
                        break;
                    case "7":
                        valuedefine = "往帐流水号重帐";
                        break;
                    case "8":
                        valuedefine = "余额不足";
                        break;
                    case "9":
                        valuedefine = "划款服务已停止";
                        break;
                    // "10" is matched as a whole two-character string, not as "1" followed by "0".
                    case "10":
                        valuedefine = "其它";
                        break;
                    // An unlisted value such as "11" is returned with its original spacing.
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
        /// Returns an empty string for every input; a null value is caught and logged.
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
