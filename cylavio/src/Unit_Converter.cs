/*
 * Converts a weight unit code into its Chinese name: "g" becomes "克" and "kg" becomes "千克". The
 * match is done on the trimmed text. Any other unit is returned unchanged. A null value, or any
 * other exception, is logged through CommonData.logInstance and shown as an empty string.
 * ConvertBack returns an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace cylavio
{
    /// <summary>
    /// 单位
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class Unit_Converter : IValueConverter
    {
        /// <summary>
        /// Matches whole strings and is case-sensitive, so "KG" or "Kg" are not translated.
        /// </summary>
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string valueStr = value.ToString();
                string valuedefine = string.Empty;
                if (valueStr == null) return "";
                // Because the text is trimmed, " kg" is shown as "千克".
                switch (valueStr.Trim())//单位
                {
                    case "g":
                        valuedefine = "克";
                        break;
                    case "kg":
                        valuedefine = "千克";
                        break;
                    // Other units, such as "t", are returned with their original spacing.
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
