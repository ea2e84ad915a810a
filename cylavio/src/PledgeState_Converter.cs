/*
 * Converts a pledge status code into a Chinese label for a WPF binding. The trimmed text is
 * matched against two-digit codes: "00" to "08" cover the pledge and pledge-cancel steps, and "50"
 * to "99" cover pairing, approval and error outcomes. Unknown codes are returned as given.
 * Exceptions, including the one raised for a null value, are logged through CommonData.logInstance
 * and shown as an empty string. ConvertBack returns an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace cylavio
{
    /// <summary>
    /// 质押状态
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class PledgeState_Converter   : IValueConverter
    {
        /// <summary>
        /// Finds the label with an exact string switch, so single digits such as "1" do not match
        /// "01" and fall to the default.
        /// </summary>
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string valueStr = value.ToString();
                string valuedefine = string.Empty;
                if (valueStr == null) return "";
                // Because the text is trimmed, " 04" is shown as "质押申请成功".
                switch (valueStr.Trim())// 质押状态
                {
                    // "00" means the pledge is complete, and this code sits before the "01" to
                    // "08" in-progress and cancel steps.
                    case "00":
                        valuedefine = "质押完成";
                        break;
                    case "01":
                        valuedefine = "质押待发送";
                        break;
                    case "02":
                        valuedefine = "质押已发送";
                        break;
                    case "03":
                        valuedefine = "质押失败";
                        break;
                    case "04":
                        valuedefine = "质押申请成功";
                        break;
                    case "05":
                        valuedefine = "质押撤销待发送";
                        break;
                    case "06":
                        valuedefine = "质押撤销已发送";
                        break;
                    case "07":
                        valuedefine = "质押撤销成功";
                        break;
                    case "08":
                        valuedefine = "质押撤销失败";
                        break;
                    // The codes from "50" to "80" are approval-stage outcomes; for example "60"
                    // gives "审批通过" and "70" gives "审批不通过".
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
                    // "99" is the only code here shown as an error.
                    case "99":
                        valuedefine = "异常";
                        break;
                    // Keeps the untrimmed input, so an unexpected " 09" is displayed as " 09".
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
        /// Ignores the label and gives an empty string; a null value is logged first.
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
