/*
 * Formats a price for display with two decimals and group separators. An empty value, a blank
 * value or "0" is shown as "0.00". Other text is parsed as a double and formatted with the N2
 * pattern. Parse failures and null input are logged through CommonData.logInstance and shown as an
 * empty string. ConvertBack returns an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace cylavio
{
    /// <summary>
    /// 0不显示
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class PanPriceConverter : IValueConverter
    {
        /// <summary>
        /// Only the cases are chosen on the trimmed text; the parse in the default branch reads the
        /// untrimmed string.
        /// </summary>
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string valueStr = value.ToString();
                string valuedefine = string.Empty;
                if (valueStr == null) return "";
                // Whitespace-only text trims to "" and so is also shown as "0.00".
                switch (valueStr.Trim())
                {
                    case "":
                        valuedefine = "0.00";
                        break;
                    case "0":
                        valuedefine = "0.00";
                        break;
                    default:
                        // Parsing and formatting use the current thread culture, not the culture
                        // argument. Under an invariant-style culture, "1234.5" becomes "1,234.50",
                        // and "abc" throws FormatException into the catch.
                        valuedefine = string.Format("{0:N2}", double.Parse(valueStr.ToString()));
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
        /// Gives an empty string for any input; a null value is caught and logged first.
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
