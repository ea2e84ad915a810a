/*
 * Converts a lending status code into a Chinese label. The trimmed text is matched against "01" to
 * "08", which cover the send, approval-pending and cancel steps, and against "50" to "80", which
 * cover pairing and approval outcomes. Unknown codes are returned unchanged. Exceptions, including
 * the one raised for a null value, are logged through CommonData.logInstance and shown as an empty
 * string. ConvertBack returns an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace cylavio
{
    /// <summary>
    /// 租借状态
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class RentState_Converter : IValueConverter
    {
        /// <summary>
        /// Selects the label with an exact string switch, so "1" does not match "01" and is shown
        /// as "1".
        /// </summary>
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string valueStr = value.ToString();
                string valuedefine = string.Empty;
                if (valueStr == null) return "";
                // Because the text is trimmed, " 04 " gives "待审批".
                switch (valueStr.Trim())//租借状态
                {
                    case "01":
                        valuedefine = "待发送";
                        break;
                    case "02":
                        valuedefine = "已发送";
                        break;
                    case "03":
                        valuedefine = "申请失败";
                        break;
                    case "04":
                        valuedefine = "待审批";
                        break;
                    case "05":
                        valuedefine = "撤销待发送";
                        break;
                    case "06":
                        valuedefine = "撤销已发送";
                        break;
                    case "07":
                        valuedefine = "撤销成功";
                        break;
                    case "08":
                        valuedefine = "撤销失败";
                        break;
                    // The outcome codes "50" to "80" use the same labels as the pledge status
                    // converter, but this table has no "00" or "99" entry.
                    case "50":
                        valuedefine = "已配对";
                        break;
                    case "60":
                        valuedefine = "审批通过";
                        break;
                    case "70":
                        valuedefine = "审批不通过";
                        break;
                    case "80":
                        valuedefine = "审批失败";
                        break;
                    // The original string is kept, so an unlisted "99" or "00" is shown as the raw
                    // code.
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
