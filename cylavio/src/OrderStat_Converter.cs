/*
 * Converts an order status code from bound data into a Chinese label for display through a WPF
 * binding. Convert trims the text and looks it up in a fixed table that holds two-digit codes,
 * single lowercase letters and single digits. Text not in the table is returned as it arrived. Any
 * exception is written to the shared debug log through CommonData.logInstance and shown as an
 * empty string. ConvertBack does not rebuild a code and yields an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace cylavio
{
    /// <summary>
    /// 委托状态
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class OrderStat_Converter:IValueConverter
    {
        /// <summary>
        /// Finds the label with a string switch, which compares exactly and is case-sensitive, so
        /// "O" does not match the "o" case.
        /// </summary>
        public object Convert(object value, System.Type targetType,object parameter, CultureInfo culture)
        {
             try
             {
                 // A null value throws here, before the null test below, so null input goes to the
                 // catch block and displays as an empty string.
                 string valueStr = value.ToString();
                 string valuedefine = string.Empty;
                 if (valueStr == null) return "";
                 // Only the trimmed text is matched: " 07 " finds "全部成交", while an unknown " 10 "
                 // goes to the default and is returned with its spaces.
                 switch (valueStr.Trim())//状态
                 {
                     case "01":
                         valuedefine = "待发送";
                         break;
                     case "02":
                         valuedefine = "已发送";
                         break;
                     case "03":
                         valuedefine = "已应答";
                         break;
                     case "04":
                         valuedefine = "应答失败";
                         break;
                     case "05":
                         valuedefine = "未成交";
                         break;
                     case "06":
                         valuedefine = "部分成交";
                         break;
                     case "07":
                         valuedefine = "全部成交";
                         break;
                     case "08":
                         valuedefine = "预报单";
                         break;
                     case "09":
                         valuedefine = "异常";
                         break;
                     case "11":
                         valuedefine = "待撤销";
                         break;
                     case "12":
                         valuedefine = "已撤销";
                         break;
                     case "13":
                         valuedefine = "预报单撤销";
                         break;
                     // "13" and "14" both produce the same label, so the display cannot tell them
                     // apart.
                     case "14":
                         valuedefine = "预报单撤销";
                         break;
                     case "15":
                         valuedefine = "预撤单";
                         break;
                     case "99":
                         valuedefine = "可撤销";
                         break;
                     // The single-letter codes form a second set, and several share labels with
                     // the two-digit set; for example "o" and "05" both give "未成交".
                     case "o":
                         valuedefine = "未成交";
                         break;
                     case "p":
                         valuedefine = "部分成交";
                         break;
                     case "c":
                         valuedefine = "完全成交";
                         break;
                     case "d":
                         valuedefine = "用户删除";
                         break;
                     case "s":
                         valuedefine = "系统删除";
                         break;
                     case "u":
                         valuedefine = "应急撤单";
                         break;
                     case "a":
                         valuedefine = "自动撤单";
                         break;
                     case "z":
                         valuedefine = "已应答";
                         break;
                     case "r":
                         valuedefine = "撤销已应答";
                         break;
                     case "e":
                         valuedefine = "应答失败";
                         break;
                     // Single-digit codes are separate from the two-digit ones: "1" gives "正在报入",
                     // while "01" gives "待发送".
                     case "1":
                         valuedefine = "正在报入";
                         break;
                     case "2":
                         valuedefine = "无效";
                         break;
                     case "3":
                         valuedefine = "部成部撤";
                         break;
                     // The default keeps the untrimmed text, so a code missing from the table
                     // stays visible instead of turning blank.
                     default:
                         valuedefine = valueStr.ToString();
                         break;
                 }
                 return valuedefine;
             }
             catch (Exception e2)
             {
                 // Joins the message, source and stack trace on separate lines for the log, and
                 // the binding then shows an empty cell instead of receiving the exception.
                 string errLog = "Message:" + e2.Message + "\nSource:" + e2.Source + "\nStackTrace:" + e2.StackTrace;
                 CommonData.logInstance.Debug(errLog);
                 return "";
             }
        }
        
       
        /// <summary>
        /// Uses value only to call ToString, so the result is an empty string for any label or
        /// code; a null value throws, is logged, and also gives an empty string.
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
