/*
 * Converts a payment direction code into its Chinese label for a WPF binding: "1" becomes "多付空",
 * "2" becomes "空付多", and "3" becomes "多空相等". Lookup uses the trimmed text, and any other value is
 * returned unchanged. A null value, or any exception, is logged through CommonData.logInstance and
 * shown as an empty string. ConvertBack returns an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace cylavio
{
    /// <summary>
    /// 	1-多付空，2-空付多，3-多空相等
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class PayDirection_Converter : IValueConverter
    {
        /// <summary>
        /// Selects the label with an exact string switch, so "01" does not match the "1" case.
        /// </summary>
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string valueStr = value.ToString();
                if (valueStr == null) return "";
                string valuedefine = string.Empty;
                // Because the text is trimmed, " 3 " gives "多空相等".
                switch (valueStr.Trim())
                {
                    case "1":
                        valuedefine = "多付空";
                        break;
                    case "2":
                        valuedefine = "空付多";
                        break;
                    case "3":
                        valuedefine = "多空相等";
                        break;

                    // Passes the original string through, so an unlisted "4" is shown as "4".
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
        /// Yields an empty string for every input; a null value is logged on the way.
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
