/*
 * Maps an order type code from "0" to "5" to its Chinese instruction name, such as limit FOK or
 * market FAK, for a WPF binding. The value is trimmed before lookup, unknown codes pass through
 * unchanged, and exceptions are logged through CommonData.logInstance and shown as an empty
 * string. ConvertBack always gives an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace cylavio
{
    /// <summary>
    /// 委托类型
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class OrderType_Converter : IValueConverter
    {
        /// <summary>
        /// Gets the name from an exact, case-sensitive string switch over the trimmed text.
        /// </summary>
        public object Convert(object value, System.Type targetType,object parameter, CultureInfo culture)
        {
             try
             {
                 string valueStr = value.ToString();
                 string valuedefine = string.Empty;
                 if (valueStr == null) return "";
                 // Matching uses the trimmed text, so " 3" yields "市价剩余转限价指令". A null value has
                 // already thrown at ToString above and ends in the catch.
                 switch (valueStr.Trim())//委托类型
                 {
                     case "0":
                         valuedefine = "普通限价指令";
                         break;
                     case "1":
                         valuedefine = "限价FOK指令";
                         break;
                     case "2":
                         valuedefine = "限价FAK指令";
                         break;
                     case "3":
                         valuedefine = "市价剩余转限价指令";
                         break;
                     case "4":
                         valuedefine = "市价FOK指令";
                         break;
                     case "5":
                         valuedefine = "市价FAK指令";
                         break;
                     // Codes outside 0 to 5, such as "6", are returned as given, including any
                     // surrounding spaces.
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
        /// Produces an empty string for every input. A null value makes ToString throw, which is
        /// logged and also gives an empty string.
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
