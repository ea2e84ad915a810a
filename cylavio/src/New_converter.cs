/*
 * WPF binding converters that turn short code strings from bound data into display text. One of
 * them picks a background brush from a signed percentage, and another scales positive numbers down
 * by 100. Each class stands alone and holds no state; the only thing they share is
 * CommonData.logInstance, to which every catch block hands the exception message, source and stack
 * trace before returning a fallback. Most Convert methods follow one pattern: call ToString on the
 * value, trim it, compare it case-sensitively against fixed codes, and otherwise return the
 * untrimmed original text. Apart from MarketId_Converter, which maps labels back to codes, and
 * BG01_Color_ConverterB, which throws, each ConvertBack returns an empty string or null whatever
 * it receives.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace cylavio
{
    /// <summary>
    /// Maps a code to the text "true" or "false", not to a bool. Trimmed codes 05, 06, o and p give
    /// "true", the other listed codes give "false", and any other input comes back as it was. Codes
    /// are compared as whole strings, so "05" gives "true" while "5" is unlisted, falls to the
    /// default branch and is returned as "5".
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class CheckStyle : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, System.Type targetType,  object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                 // The direct cast needs a string. Any other runtime type, such as a boxed int 5,
                 // throws InvalidCastException. Null passes the cast but then fails at Trim below.
                 // Both cases end in the catch, which logs and returns "".
                 string flag = (string)value;

                // Matching uses the trimmed text while the default branch returns flag itself, so
                // " 05 " yields "true" but an unknown " x " comes back with its spaces kept.
                switch (flag.Trim())
                {
                    case "01": return "false";
                    case "02": return "false";
                    case "03": return "false";
                    case "04": return "false";
                    // Only 05 and 06 among the two-digit codes give "true"; neighbours such as 04
                    // and 07 give "false".
                    case "05": return "true";
                    case "06": return "true";
                    case "07": return "false";
                    case "08": return "false";
                    case "09": return "false";
                    case "11": return "false";
                    case "12": return "false";
                    case "13": return "false";
                    case "14": return "false";
                    case "15": return "false";
                    case "99": return "false";
                    // Letter codes are case-sensitive: "o" gives "true", but "O" is unlisted and
                    // is returned as "O".
                    case "o": return "true";
                    case "p": return "true";

                    case "c": return "false";
                    case "d": return "false";
                    case "s": return "false";
                    case "u": return "false";
                    case "a": return "false";
                    case "z": return "false";
                    case "r": return "false";

                    // The one-digit codes "1", "2" and "3" are distinct from "01", "02" and "03"
                    // above, though both spellings give "false".
                    case "1": return "false";
                    case "2": return "false";
                    case "3": return "false";
                    // ToString on a string yields the same text, so unknown codes pass through
                    // unchanged, including any surrounding whitespace.
                    default: return flag.ToString();
                }
            }
            catch (Exception ex)
            {
                // The log entry joins message, source and stack trace on separate lines. The
                // binding then receives "" instead of "true" or "false", which is also what a null
                // or non-string value produces.
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        /// <summary>
        /// No reverse mapping exists: whatever the target sends back, null is returned rather than
        /// a code.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }


    }
    /// <summary>
    /// 挂牌申请状态转换器
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class AppleState_Converter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// Turns listing-application status codes "1" to "8" into Chinese labels running from
        /// entered, reviewed and submitted through revoked and paired to approved, rejected and
        /// approval failed. Any other code, such as "9" or "0", is shown as the raw text.
        /// </summary>
        public object Convert(object value, System.Type targetType,  object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // value.ToString() throws NullReferenceException for a null value, so a null
                // binding goes straight to the catch and yields "" after logging. Non-string
                // values such as an int 3 become "3" and then match normally.
                string flag = value.ToString();
                string labelsender = string.Empty;

                if (flag == null)
                {
                    return "";
                }

                // Worked cases: " 5 " trims to "5" and gives 已配对. "05" is not "5", so it is
                // returned as "05".
                switch (flag.Trim())
                {
                    case "1": labelsender = "已录入"; break;
                    case "2": labelsender = "已复核"; break;
                    case "3": labelsender = "已提交"; break;
                    case "4": labelsender = "已撤销"; break;
                    case "5": labelsender = "已配对"; break;
                    case "6": labelsender = "审批通过"; break;
                    case "7": labelsender = "审批不通过"; break;
                    case "8": labelsender = "审批失败"; break;
                    default:
                        labelsender = flag.ToString();
                        break;
                }


                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        /// <summary>
        /// Ignores the label it receives and returns an empty string. Because ToString is called
        /// first, a null value goes through the catch instead, which also returns "". Either way a
        /// two-way update writes "" to the source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        #endregion
    }
    /// <summary>
    /// 合约行情界面上行情上涨涨跌幅、下跌涨跌幅背景色根据数据自动变换的颜色转换器
    /// </summary>
    class BG01_Color_ConverterB : System.Windows.Data.IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// Chooses a brush for a rise/fall percentage. Anything that is not a non-empty string gets
        /// white, zero or positive values get the red brush (255, 50, 50), and negative values get
        /// pure green. The class is internal and, unlike the others here, carries no
        /// ValueConversion attribute.
        /// </summary>
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Compares the runtime type name with "String", so a boxed double such as 1.5 is
                // painted white rather than colored; only string inputs are ever parsed.
                if (value == null || value.GetType().Name != "String")
                {
                    return new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
                }

                // Only strings reach this point, so in effect this turns the empty string white as
                // well.
                if (value == null || value.ToString() == "")
                {
                    return new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
                }

                Double v = System.Convert.ToDouble((value.ToString()).Trim(new char[] { '%' }));
                // Zero counts as a rise, so "0.00%" gets the same red brush as "2.10%".
                if (v >= 0)
                {
                    return new SolidColorBrush(Color.FromArgb(255, 255, 50, 50));
                }
                else
                {
                    // Worked case: "-0.5%" becomes -0.5, which is below zero, so it gets the
                    // full-green brush.
                    return new SolidColorBrush(Color.FromArgb(255, 0, 255, 0));  
                }
            }
            catch (SystemException ex)
            {
                // Text that still fails to parse, such as "n/a" or "3% ", throws FormatException,
                // which derives from SystemException. It is logged here and then painted with the
                // same red as a rise.
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return new SolidColorBrush(Color.FromArgb(255, 255, 50, 50));
            }
        }

        /// <summary>
        /// Throws for every call, so this converter can only serve one-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
    /// <summary>
    /// 买卖方向转换器
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class Bs_Converter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Maps trimmed "b" to 买 (buy) and "s" to 卖 (sell). Matching is case-sensitive, so "B" is
        /// returned unchanged as "B", and " s " shows 卖.
        /// </summary>
        public object Convert(object value, System.Type targetType,  object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // A null value fails here and is reported through the catch as "", the same result
                // as any other exception.
                string flag = value.ToString();
                string labelsender = string.Empty;

                if (flag == null)
                {
                    return "";
                }

                switch (flag.Trim())
                {
                    case "b": labelsender = "买"; break;
                    case "s": labelsender = "卖"; break;
                    default:
                        labelsender = flag.ToString();
                        break;
                }

                
                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        /// <summary>
        /// Returns "" for any non-null input; the buy and sell labels are not mapped back to "b" or
        /// "s".
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }
    }
    /// <summary>
    /// 公告类型转换器
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class BulletinType_Converter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// Maps "1" to the exchange bulletin label and "2" to the member bulletin label. Any other
        /// code, such as "3", is shown as its raw text.
        /// </summary>
        public object Convert(object value, System.Type targetType,  object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                if (flag == null)
                {
                    return "";
                }

                // Trimming only affects matching: " 2 " shows the member label, but an unknown " 7
                // " keeps its spaces in the output.
                switch (flag.Trim())
                {
                    case "1": labelsender = "交易所公告"; break;
                    case "2": labelsender = "会员公告"; break;
                    default:
                        labelsender = flag.ToString();
                        break;
                }

                
                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        /// <summary>
        /// Like the other label converters, writes "" back for any input, so the bulletin type
        /// cannot be edited through this binding.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        #endregion
    }

    /// <summary>
    /// 出入金类型转换器
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    class CaptialTranstype_Converter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// Labels fund-transfer types: "1" 往帐, "2" 来帐 and "3" 调整保证金. The class has no access
        /// modifier, so it is internal and usable only from within its own assembly, including XAML
        /// compiled into it.
        /// </summary>
        public object Convert(object value, System.Type targetType,  object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                if (flag == null)
                {
                    return "";
                }

                // Only the trimmed digits 1 to 3 are recognised; "0" or "4" pass through as raw
                // text.
                switch (flag.Trim())
                {
                    case "1": labelsender = "往帐"; break;
                    case "2": labelsender = "来帐"; break;
                    case "3": labelsender = "调整保证金"; break;
                    default:
                        labelsender = flag.ToString();
                        break;
                }

                
                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        /// <summary>
        /// Returns "" whatever label is shown, and "" for null as well via the catch.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        #endregion
    }

    /// <summary>
    /// 外部关平的标记转换器（0:全平/全交割、1:非全平）
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class CovFlag_Converter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// Maps "0" to 全平/全交割 and "1" to 非全平, the two values listed in the summary. Compare
        /// OffsetFlag_Converter, where "0" and "1" mean open and close instead.
        /// </summary>
        public object Convert(object value, System.Type targetType,  object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                if (flag == null)
                {
                    return "";
                }

                // Whitespace around the digit is ignored for matching, so " 1 " shows 非全平.
                switch (flag.Trim())
                {
                    case "0": labelsender = "全平/全交割"; break;
                    case "1": labelsender = "非全平"; break;
                    default:
                        labelsender = flag.ToString();
                        break;
                }


                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        /// <summary>
        /// Writes "" back to the source for any edited value.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        #endregion
    }

    /// <summary>
    /// 正的double值除以100转换器
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class double100Converter : System.Windows.Data.IValueConverter
    {

        #region IValueConverter 成员

        /// <summary>
        /// Divides positive numbers by 100 and leaves zero and negatives as their original text:
        /// "250" gives "2.5", "-40" stays "-40" and "0" stays "0".
        /// </summary>
        public object Convert(object value, System.Type targetType,  object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Unlike the label converters, no Trim is applied. double.Parse below tolerates
                // surrounding whitespace on its own.
                string flag = value.ToString();
                string stype = string.Empty;

                if (flag == null)
                {
                    return "";
                }
                //进行相应判断
                double flag2 = double.Parse(flag);
                // double.Parse above uses the current culture and allows surrounding whitespace
                // and thousands separators. Under a culture with comma grouping, "1,000" becomes
                // 1000 and then "10". Non-numeric text such as "abc" throws FormatException and
                // ends as "" through the catch.
                if (flag2 > 0)
                {
                    // Worked case: "12345" parses to 12345, which divides to 123.45.
                    flag2 = flag2 / 100;

                    // double.ToString also follows the current culture, so 123.45 prints as
                    // "123.45" under a dot-decimal culture and as "123,45" under a comma-decimal
                    // one.
                    stype = flag2.ToString();
                }
                else
                {
                    // Returns the input string itself, not the parsed number, so "-40.0" stays
                    // "-40.0" rather than becoming "-40".
                    stype = flag;
                }
                return stype;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        /// <summary>
        /// Does not multiply back by 100; any edited value is written to the source as "".
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string stype = string.Empty;
                return stype;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        #endregion
    }
    /// <summary>
    /// 提货方式转换器
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class DrawtypeConverter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// Maps "1", "2" and "3" to the pickup-method labels 自提, 交提 and 部分交提; other codes are shown
        /// as raw text.
        /// </summary>
        public object Convert(object value, System.Type targetType,  object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                if (flag == null)
                {
                    return "";
                }

                // " 3 " matches "3" after trimming, but "03" does not.
                switch (flag.Trim())
                {
                    case "1": labelsender = "自提"; break;
                    case "2": labelsender = "交提"; break;
                    case "3": labelsender = "部分交提"; break;
                    default:
                        labelsender = flag.ToString();
                        break;
                }


                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        /// <summary>
        /// Returns "" for any input; the pickup labels are not turned back into digits.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        #endregion
    }
    /// <summary>
    /// 委托类型转换器
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class EntrType_Converter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// Maps order-type codes 0 to 3 and 7 to 9 to Chinese labels. Codes 4, 5 and 6 have no
        /// case, so for example "5" is shown as "5".
        /// </summary>
        public object Convert(object value, System.Type targetType,  object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                if (flag == null)
                {
                    return "";
                }

                // Case 9 maps to 强平, while OffsetFlag_Converter shows forced close as 强行平仓 for its
                // own code "2".
                switch (flag.Trim())
                {
                    case "0": labelsender = "现货"; break;
                    case "1": labelsender = "即期"; break;
                    case "2": labelsender = "延期"; break;
                    case "3": labelsender = "大宗"; break;
                    case "7": labelsender = "交割"; break;
                    case "8": labelsender = "中立仓"; break;
                    case "9": labelsender = "强平"; break;
                    default:
                        labelsender = flag.ToString();
                        break;
                }


                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        /// <summary>
        /// Writes "" back for any input.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        #endregion
    }

    /// <summary>
    /// 交易日交易状态转换器
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class ExchangeState_Converter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// Maps trading-day states "0" to "7" to labels that run in order from initialising,
        /// through open, close and settlement, to end-of-day posting complete. "8" or higher is
        /// shown as the digit.
        /// </summary>
        public object Convert(object value, System.Type targetType,  object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                if (flag == null)
                {
                    return "";
                }

                // The same digit means different things in other converters: "3" is 收市 here, 交易 in
                // MarketState_Converter and 竞价报单 in InstState_Converter.
                switch (flag.Trim())
                {
                    case "0": labelsender = "初始化"; break;
                    case "1": labelsender = "初始化完成"; break;
                    case "2": labelsender = "开市"; break;
                    case "3": labelsender = "收市"; break;
                    case "4": labelsender = "正在结算"; break;
                    case "5": labelsender = "结算完成"; break;
                    case "6": labelsender = "财务处理完成"; break;
                    case "7": labelsender = "日终登帐完成"; break;

                    default:
                        labelsender = flag.ToString();
                        break;
                }


                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        /// <summary>
        /// Returns "" whatever state label is sent back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        #endregion
    }
    /// <summary>
    /// 证件类型转换器
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    class IDtype_Converter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// Maps identity-document codes "1" to "6" to document-type labels such as 身份证 and 护照. Like
        /// CaptialTranstype_Converter, the class is internal.
        /// </summary>
        public object Convert(object value, System.Type targetType,  object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                if (flag == null)
                {
                    return "";
                }

                // An input such as "01" does not match "1" and is shown unchanged.
                switch (flag.Trim())
                {
                    case "1": labelsender = "身份证"; break;
                    case "2": labelsender = "护照"; break;
                    case "3": labelsender = "军官证"; break;
                    case "4": labelsender = "警官证"; break;
                    case "5": labelsender = "回乡证"; break;
                    case "6": labelsender = "台胞证"; break;


                    default:
                        labelsender = flag.ToString();
                        break;
                }


                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        /// <summary>
        /// Returns "" for every input.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        #endregion
    }
    /// <summary>
    /// 合约交易阶段转换器
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class InstState_Converter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// Maps contract trading phases "0" to "9" plus uppercase "A" and "B" to Chinese labels.
        /// Matching is case-sensitive, so lowercase "a" or "b" are not recognised and are returned
        /// as typed.
        /// </summary>
        public object Convert(object value, System.Type targetType,  object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                if (flag == null)
                {
                    return "";
                }

                switch (flag.Trim())
                {
                    case "0": labelsender = "初始化中"; break;
                    case "1": labelsender = "初始化完成"; break;
                    case "2": labelsender = "开盘"; break;
                    case "3": labelsender = "竞价报单"; break;
                    case "4": labelsender = "竞价撮合"; break;
                    case "5": labelsender = "连续交易"; break;
                    case "6": labelsender = "暂停"; break;
                    case "7": labelsender = "交割申报"; break;
                    case "8": labelsender = "交割申报结束"; break;
                    case "9": labelsender = "中立仓申报"; break;
                    // Codes run past 9 into letters: "A" is the delivery-declaration matching
                    // phase and "B" is the close.
                    case "A": labelsender = "交割申报撮合"; break;
                    case "B": labelsender = "收盘"; break;
                    default:
                        labelsender = flag.ToString();
                        break;
                }


                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        /// <summary>
        /// Writes "" back for any phase label.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        #endregion
    }
    /// <summary>
    /// 会员是否为中立仓会员保证金转换器
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class IsMiddle_Converter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// Maps "0" to 不是 (no) and "1" to 是 (yes). A bound bool becomes "True" or "False" through
        /// ToString, matches neither case, and is shown as that English word.
        /// </summary>
        public object Convert(object value, System.Type targetType,  object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                if (flag == null)
                {
                    return "";
                }

                switch (flag.Trim())
                {
                    case "0": labelsender = "不是"; break;
                    case "1": labelsender = "是"; break;
                    default:
                        labelsender = flag.ToString();
                        break;
                }


                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        /// <summary>
        /// Returns "" for any input, so the yes/no value cannot be edited back through this
        /// converter.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        #endregion
    }
    /// <summary>
    /// 消息是否已发送转换器
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class IsSend_Converter : System.Windows.Data.IValueConverter
    {

        #region IValueConverter 成员

        /// <summary>
        /// Maps "0" to 未发送 (not sent) and "1" to 已发送 (sent). An int 1 becomes "1" through ToString
        /// and shows as sent.
        /// </summary>
        public object Convert(object value, System.Type targetType,  object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                if (flag == null)
                {
                    return "";
                }

                switch (flag.Trim())
                {
                    case "0": labelsender = "未发送"; break;
                    case "1": labelsender = "已发送"; break;
                    default:
                        labelsender = flag.ToString();
                        break;
                }


                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        /// <summary>
        /// Writes "" back to the source for any input.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        #endregion
    }
    /// <summary>
    /// 交收方向转换器
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class JS_Converter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// Uses the same "b" and "s" codes as Bs_Converter but shows settlement direction: "b"
        /// gives 收 (receive) and "s" gives 交 (deliver). Uppercase codes are returned unchanged.
        /// </summary>
        public object Convert(object value, System.Type targetType,  object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                if (flag == null)
                {
                    return "";
                }

                switch (flag.Trim())
                {
                    case "b": labelsender = "收"; break;
                    case "s": labelsender = "交"; break;
                    default:
                        labelsender = flag.ToString();
                        break;
                }


                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        /// <summary>
        /// Returns "" for every input.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        #endregion
    }
    /// <summary>
    /// 市场ID转换器
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class MarketId_Converter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// Maps two-digit codes "00" to "04" to market names. A single "0" or "4" does not match
        /// and is shown as typed.
        /// </summary>
        public object Convert(object value, System.Type targetType,  object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                if (flag == null)
                {
                    return "";
                }

                switch (flag.Trim())
                {
                    case "00": labelsender = "现货市场"; break;
                    case "01": labelsender = "即期市场"; break;
                    case "02": labelsender = "递延市场"; break;
                    case "03": labelsender = "询价市场"; break;
                    case "04": labelsender = "定价市场"; break;
                    default:
                        labelsender = flag.ToString();
                        break;
                }


                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        /// <summary>
        /// Reverses Convert: each of the five market names maps back to its two-digit code, so "02"
        /// survives a round trip as "02". Unrecognised text is written back unchanged, and a null
        /// value ends as "" through the catch.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string stype = string.Empty;

                //进行相应判断
                switch (flag.Trim())
                {
                    case "现货市场": stype = "00"; break;
                    case "即期市场": stype = "01"; break;
                    case "递延市场": stype = "02"; break;
                    case "询价市场": stype = "03"; break;
                    case "定价市场": stype = "04"; break;
                    default:
                        // Unmatched text is returned without its Trim, so an entry of " 07 " is
                        // written back to the source as " 07 ".
                        stype = flag;
                        break;
                }
                return stype;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        #endregion
    }
    /// <summary>
    /// 市场交易状态转换器
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class MarketState_Converter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// Maps market states "0" to "5" to labels covering initialising, initialised, open,
        /// trading, paused and closed. Other digits are shown as raw text.
        /// </summary>
        public object Convert(object value, System.Type targetType,  object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                if (flag == null)
                {
                    return "";
                }

                switch (flag.Trim())
                {
                    case "0": labelsender = "初始化中"; break;
                    case "1": labelsender = "初始化完成"; break;
                    case "2": labelsender = "开市"; break;
                    case "3": labelsender = "交易"; break;
                    case "4": labelsender = "暂停"; break;
                    case "5": labelsender = "收市"; break;
                    default:
                        labelsender = flag.ToString();
                        break;
                }


                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        /// <summary>
        /// Returns "" for any input.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        #endregion
    }
    /// <summary>
    /// 成交类型转换器
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class MatchType_Converter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// Maps "1" to 普通, "2" to 应急 and "6" to 套保. The codes are not contiguous, so "3", "4" and
        /// "5" appear as raw digits.
        /// </summary>
        public object Convert(object value, System.Type targetType,  object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                if (flag == null)
                {
                    return "";
                }

                switch (flag.Trim())
                {
                    case "1": labelsender = "普通"; break;
                    case "2": labelsender = "应急"; break;
                    case "6": labelsender = "套保"; break;
                    default:
                        labelsender = flag.ToString();
                        break;
                }


                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        /// <summary>
        /// Writes "" back to the source for any edited value.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        #endregion
    }
    /// <summary>
    /// 消息状态转换器
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class MsgStatus_Converter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// Maps "0" to 未读 (unread) and "1" to 已读 (read); any other status is shown as its raw text.
        /// </summary>
        public object Convert(object value, System.Type targetType,  object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                if (flag == null)
                {
                    return "";
                }

                switch (flag.Trim())
                {
                    case "0": labelsender = "未读"; break;
                    case "1": labelsender = "已读"; break;
                    default:
                        labelsender = flag.ToString();
                        break;
                }


                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        /// <summary>
        /// Returns "" for any input.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        #endregion
    }
    /// <summary>
    /// 消息类型转换器
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class MsgType_Converter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// Maps message types "1" to "4" to alert labels: margin-call reminder, forced-liquidation
        /// reminder, clearing reminder and forced-liquidation notice.
        /// </summary>
        public object Convert(object value, System.Type targetType,  object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                if (flag == null)
                {
                    return "";
                }

                // Matching is on the trimmed text, so " 4 " shows the forced-liquidation notice,
                // while "04" is returned unchanged.
                switch (flag.Trim())
                {
                    case "1": labelsender = "追保提醒"; break;
                    case "2": labelsender = "强平提醒"; break;
                    case "3": labelsender = "清算提醒"; break;
                    case "4": labelsender = "强平通知"; break;
                    default:
                        labelsender = flag.ToString();
                        break;
                }


                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        /// <summary>
        /// Writes "" back for any input.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        #endregion
    }

    /// <summary>
    /// 开平标记转换器
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class OffsetFlag_Converter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter 成员

        /// <summary>
        /// Maps "0" to 开 (open), "1" to 平 (close) and "2" to 强行平仓 (forced close); other codes
        /// appear as raw text.
        /// </summary>
        public object Convert(object value, System.Type targetType,  object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                if (flag == null)
                {
                    return "";
                }

                // Whitespace around the digit is ignored for matching, but an unknown code such as
                // " 3 " is returned with its spaces.
                switch (flag.Trim())
                {
                    case "0": labelsender = "开"; break;
                    case "1": labelsender = "平"; break;
                    case "2": labelsender = "强行平仓"; break;
                    default:
                        labelsender = flag.ToString();
                        break;
                }


                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        /// <summary>
        /// Returns "" for any input, and "" again through the catch for null, so the open/close
        /// flag cannot be written back through this converter.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string flag = value.ToString();
                string labelsender = string.Empty;

                return labelsender;
            }
            catch (Exception ex)
            {
                string s = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(s);
                return "";
            }
        }

        #endregion
    }

}
