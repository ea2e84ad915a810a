/*
 * Shows which side of a lending record a party is on: "1" becomes "借出方" (lender) and "2" becomes
 * "借入方" (borrower), matched on the trimmed text. Other values are returned unchanged. A null
 * value, or any other exception, is logged through CommonData.logInstance and shown as an empty
 * string. ConvertBack returns an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace cylavio
{
    /// <summary>
    /// 借出方或借入方
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class OrigApp_Converter : IValueConverter
    {
        public object Convert(object value, System.Type targetType,object parameter, CultureInfo culture)
        {
            try
            {
                string valueStr = value.ToString();
                string valuedefine = string.Empty;
                if (valueStr == null) return "";
                // Because the text is trimmed, " 2 " is recognised as the borrower side.
                switch (valueStr.Trim())//方向(1借出方2借入方)
                {
                    case "1":
                        valuedefine = "借出方";
                        break;
                    case "2":
                        valuedefine = "借入方";
                        break;
                    // Returns the original untrimmed string, so "3 " displays as "3 ".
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
