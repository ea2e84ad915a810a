/*
 * Two WPF binding converters. One picks a red or green brush by comparing a price with a reference
 * value chosen by the contract's market; the other maps the string flag "X" to a checked state and
 * back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Manager.Dictionary;
using Manager.Common;

namespace cylavio
{
    /// <summary>
    /// Expects four bound values: values[0] is the price being compared, values[1] and values[2]
    /// are the two possible references, and values[3] is the contract code looked up in
    /// CommonData.Contract_Map_Market.
    /// </summary>
    internal class BG01_Color_ConverterA : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // If any of the four values is not a string, checked by type name against
                // NameDefine.String, the cell gets a white brush.
                if (values[0].GetType().Name != NameDefine.String || values[1].GetType().Name != NameDefine.String || values[2].GetType().Name != NameDefine.String || values[3].GetType().Name != NameDefine.String)
                {
                    return new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));

                }
                if (values[0] == null || values[1] == null || values[2] == null || values[3] == null)
                {
                    return new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
                }
                double dPrice = System.Convert.ToDouble(values[0].ToString());
                double dOpenPrice = System.Convert.ToDouble(values[1].ToString());
                double dFirst = System.Convert.ToDouble(values[2].ToString());
                string strHydm = values[3].ToString();
                // Market "0" compares values[0] with values[1]; markets "1" and "2" compare it
                // with values[2]. A higher or equal price gives red (255,50,50), and a lower one
                // gives green. Example: market "1" with "10.5", "10", "11" compares 10.5 with 11,
                // which gives green. An unmapped code or any other market also gives red.
                if (CommonData.Contract_Map_Market.ContainsKey(strHydm))
                {
                    if (CommonData.Contract_Map_Market[strHydm] == "0")
                    {
                        double up = System.Convert.ToDouble(values[0].ToString());
                        double down = System.Convert.ToDouble(values[1].ToString());
                        if (up > down)
                        {
                            return new SolidColorBrush(Color.FromArgb(255, 255, 50, 50));

                        }
                        else if (up < down)
                        {

                            return new SolidColorBrush(Color.FromArgb(255, 0, 255, 0));

                        }
                        else if (up == down)
                        {
                            return new SolidColorBrush(Color.FromArgb(255, 255, 50, 50));

                        }

                    }
                    else if ((CommonData.Contract_Map_Market[strHydm] == "1") || (CommonData.Contract_Map_Market[strHydm] == "2"))
                    {

                        double up = System.Convert.ToDouble(values[0].ToString());
                        double down = System.Convert.ToDouble(values[2].ToString());
                        if (up > down)
                        {

                            return new SolidColorBrush(Color.FromArgb(255, 255, 50, 50));

                        }
                        else if (up < down)
                        {

                            return new SolidColorBrush(Color.FromArgb(255, 0, 255, 0));

                        }
                        else if (up == down)
                        {

                            return new SolidColorBrush(Color.FromArgb(255, 255, 50, 50));

                        }

                    }
                    else
                    {
                        return new SolidColorBrush(Color.FromArgb(255, 255, 50, 50));
                    }
                }
                return new SolidColorBrush(Color.FromArgb(255, 255, 50, 50));


            }
            catch (SystemException ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
                return new SolidColorBrush(Color.FromArgb(255, 255, 50, 50));

            }

        }
        /// <summary>
        /// Returns null, so the binding can only run from source to target.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

    }
    [ValueConversion(typeof(string), typeof(string))]
    public class Check : IValueConverter
    {

        /// <summary>
        /// Only "X", after trimming, converts to true; every other string gives false. A null or
        /// non-string value ends in the catch, which returns an empty string rather than a bool.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string v = (string)value;
                switch (v.Trim())
                {
                    case "X":
                        return true;
                    case " ":
                        return false;
                    default:
                        return false;

                }
            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
                return "";
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            try
            {
                // true becomes "X" and false a single space; a value that is not a bool is logged
                // and turned into an empty string.
                bool v = (bool)value;
                string result = string.Empty;
                switch (v)
                {
                    case false:
                        result = " ";
                        break;
                    case true:
                        result = "X";
                        break;
                    default:
                        result = " ";
                        break;
                }
                return result;
            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
                return "";
            }
        }
    }
}
