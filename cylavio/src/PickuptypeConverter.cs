/*
 * Converts a pickup type code into its Chinese request name: "1" becomes "普通提货申请" and "2" becomes
 * "租借提货申请". The lookup is done on the trimmed text. Other values are returned as given.
 * Exceptions, including the one raised for a null value, are logged through CommonData.logInstance
 * and shown as an empty string. ConvertBack returns an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace cylavio
{
    /// <summary>
    /// 提货类型
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class PickuptypeConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string valueStr = value.ToString();
                string valuedefine = string.Empty;
                if (valueStr == null) return "";
                // Because the text is trimmed, " 1" is shown as an ordinary pickup request.
                switch (valueStr.Trim())//类型(1普通提货,2租借提货)
                {
                    case "1":
                        valuedefine = "普通提货申请";
                        break;
                    case "2":
                        valuedefine = "租借提货申请";
                        break;
                    // An unlisted value such as "3" is returned with its original spacing.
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
        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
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
