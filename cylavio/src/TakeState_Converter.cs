using System;
using System.Globalization;
using System.Windows.Data;

namespace cylavio
{
    /// <summary>
    /// 提货状态
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class TakeState_Converter  : IValueConverter
    {
        /// <summary>
        /// Maps a pickup status code to its label. It uses the same 00 to 08 and 99 numbering as
        /// the pledge states.
        /// </summary>
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
           try
            {
                // A null value throws here. The catch returns an empty string.
                string valueStr = value.ToString();
                string valuedefine = string.Empty;
                if (valueStr == null) return "";
                // Codes must match exactly after trimming, so "0" does not match "00".
                switch (valueStr.Trim())//提货状态
                {
                    case "00":
                        valuedefine = "提货完成";
                        break;
                    case "01":
                        valuedefine = "提货待发送";
                        break;
                    case "02":
                        valuedefine = "提货已发送";
                        break;
                    case "03":
                        valuedefine = "提货失败";
                        break;
                    case "04":
                        valuedefine = "提货申请成功";
                        break;
                    case "05":
                        valuedefine = "提货撤销待发送";
                        break;
                    case "06":
                        valuedefine = "提货撤销已发送";
                        break;
                    case "07":
                        valuedefine = "提货撤销成功";
                        break;
                    case "08":
                        valuedefine = "提货撤销失败";
                        break;
                    case "99":
                        valuedefine = "异常";
                        break;
                    // Unknown codes are shown as raw text.
                    default:
                        valuedefine = valueStr.ToString();
                        break;
                }
                return valuedefine;
            }
            catch (Exception e2)
            {
                // A failure is logged at Debug level, and the cell shows an empty string.
                string errLog = "Message:" + e2.Message + "\nSource:" + e2.Source + "\nStackTrace:" + e2.StackTrace;
                CommonData.logInstance.Debug(errLog);
                return "";
            }
        }

        /// <summary>
        /// There is no reverse mapping. This always yields an empty string.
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
