/*
 * Converts an order source code into a Chinese channel name, such as "a" for the app channel or
 * "W" for the web client. The trimmed text is matched case-sensitively. Unknown values, including
 * empty text, are returned as given. Exceptions are logged through CommonData.logInstance and
 * shown as an empty string. ConvertBack returns an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace cylavio
{
    /// <summary>
    /// 委托来源
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public  class Source_Converter : IValueConverter
    {
        /// <summary>
        /// Gets the channel name from an exact string switch over the trimmed text.
        /// </summary>
        public object Convert(object value, System.Type targetType,object parameter, CultureInfo culture)
        {
            try
            {
                string valueStr = value.ToString();
                // If ToString ever returned null, the text would be replaced with an empty string
                // and matched, instead of ending early; a null value itself still throws on the
                // line above.
                if (valueStr == null) valueStr = "";
                string valuedefine = string.Empty;
                // Blank input trims to "", which has no case here, so the default branch returns
                // the original blank string.
                switch (valueStr.Trim())//委托来源
                {
                    case "2":
                        valuedefine = "二级系统";
                        break;
                    case " ":
                        valuedefine = "二级系统";
                        break;
                    case "a":
                        valuedefine = "APP渠道";
                        break;
                    case "c":
                        valuedefine = "红马甲";
                        break;
                    // Case matters here: "c" gives "红马甲" and "C" gives "C#客户端", while a lowercase
                    // "w" or an uppercase "Q" is not matched and is shown as is.
                    case "C":
                        valuedefine = "C#客户端";
                        break;
                    case "W":
                        valuedefine = "web端";
                        break;
                    case "q":
                        valuedefine = "清算";
                        break;
                    case "x":
                        valuedefine = "其他";
                        break;
                    // The original string is kept, so an unknown source letter stays visible.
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
        /// Gives an empty string for any input; a null value is caught and logged first.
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
