/*
 * Shows which side of a pledge a party is on: "1" becomes "出质方" (pledgor) and "2" becomes "质权方"
 * (pledgee), matched on the trimmed text. Any other value is returned unchanged. A null value, or
 * any other exception, is logged through CommonData.logInstance and shown as an empty string.
 * ConvertBack returns an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace cylavio
{
    /// <summary>
    /// 出质方或质权方
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class OrigApp_ConverterZujie : IValueConverter
    {
        public object Convert(object value, System.Type targetType,object parameter, CultureInfo culture)
        {
            try
            {
                string valueStr = value.ToString();
                string valuedefine = string.Empty;
                if (valueStr == null) return "";
                // Because the text is trimmed, " 1" is shown as the pledgor side.
                switch (valueStr.Trim())//方向(1出质方2质权方)
                {
                    case "1":
                        valuedefine = "出质方";
                        break;
                    case "2":
                        valuedefine = "质权方";
                        break;
                    // Returns the original untrimmed string, so an unexpected "0 " displays as "0
                    // ".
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
        /// Gives an empty string whatever is passed in; a null value is caught and logged first.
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
