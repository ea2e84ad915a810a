/*
 * Converts a transfer status code into a Chinese label: "00" means not yet credited, "01" means
 * credited, and "02" means the transfer failed. The lookup uses the trimmed text. Any other value
 * is returned unchanged. A null value, or any other exception, is logged through
 * CommonData.logInstance and shown as an empty string. ConvertBack returns an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace cylavio
{
    /// <summary>
    /// 划款状态
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class TransState_Converter : IValueConverter
    {
        /// <summary>
        /// Matches whole strings, so "0" or "1" do not match "00" or "01".
        /// </summary>
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string valueStr = value.ToString();
                string valuedefine = string.Empty;
                if (valueStr == null) return "";
                // Because the text is trimmed, " 01" is shown as "已入账".
                switch (valueStr.Trim())//划款 00-未入账，01-已入账，02-划转失败
                {
                    case "00":
                        valuedefine = "未入账";
                        break;
                    case "01":
                        valuedefine = "已入账";
                        break;
                    case "02":
                        valuedefine = "划转失败";
                        break;
                    // An unlisted code such as "03" is returned with its original spacing.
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
        /// Returns an empty string for every input; a null value is caught and logged first.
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
