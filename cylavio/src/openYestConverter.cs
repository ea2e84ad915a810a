/*
 * Holds two one-way WPF binding converters for quote display; ConvertBack in both returns null.
 * openPriceCon turns a numeric string into two-decimal text and shows "--" for empty or zero
 * values. openYestConverter chooses a brush from four bound values. It compares the first price
 * with the second or the third, chosen by the market type that CommonData.Contract_Map_Market
 * gives for the code in the fourth. Higher gives red and lower gives green; equal, unknown or
 * failed input gives a neutral brush that depends on CommonData.SkinString, and non-string input
 * gives white.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace cylavio
{
    /// <summary>
    /// Declares a string-to-string conversion, but the code accepts any object and works on its
    /// ToString text.
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class openPriceCon : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            try
            {
                // The zero test is textual: "0", "0.0" and "0.00" show "--", while another
                // spelling such as "0.000" is parsed and shown as 0.00.
                if (value != null && value.ToString() != "" && value.ToString() != "0.00" && value.ToString() != "0" && value.ToString() != "0.0")
                {
                    // N2 rounds to two decimals with group separators in the current thread
                    // culture, not the culture argument; under en-US, "1234.5" becomes "1,234.50".
                    return string.Format("{0:N2}", double.Parse(value.ToString()));
                }
                else
                {
                    return "--";
                }
            }
            catch (SystemException)
            {
                // A parse failure, such as "abc" or an out-of-range number, returns the original
                // text unchanged.
                return value.ToString();
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
    class openYestConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Any entry that is not a string, such as an unset binding value, gives white. A
                // null entry, or fewer than four values, throws here and ends in the catch below
                // instead.
                if (values[0].GetType().Name != "String" || values[1].GetType().Name != "String" || values[2].GetType().Name != "String" || values[3].GetType().Name != "String")
                {
                    return new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
                }


                if (values[0] != null && values[1] != null && values[2] != null && values[3]!=null)
                {
                    string code = values[3].ToString();
                    // A code missing from the map skips the comparison and takes the skin default
                    // below.
                    if(CommonData.Contract_Map_Market.ContainsKey(code))
                    {
                        // Market type "0" compares the first value with the second; types "1" and
                        // "2" compare it with the third.
                        if (CommonData.Contract_Map_Market[code] == "0")
                        {
                            if (values[0] != "" && values[1] != null)
                            {
                                double open = System.Convert.ToDouble(values[0].ToString());
                                double yes = System.Convert.ToDouble(values[1].ToString());
                                // Example: 10.5 against 10.2 gives red (255, 50, 50), 10.0 against
                                // 10.2 gives green (0, 255, 0), and equal prices give the neutral
                                // brush.
                                if (open > yes)
                                {
                                    return new SolidColorBrush(Color.FromArgb(255, 255, 50, 50));
                                    
                                }
                                else if (open < yes)
                                {
                                    return new SolidColorBrush(Color.FromArgb(255, 0, 255, 0));
                                }
                                else if (open == yes)
                                {
                                    // Under skin1 the neutral brush is grey 92; other skins reuse
                                    // the same red as a rise.
                                    if (CommonData.SkinString == "skin1")
                                    {
                                        return new SolidColorBrush(Color.FromArgb(255, 92, 92, 92));
                                    }
                                    else
                                    {
                                        return new SolidColorBrush(Color.FromArgb(255, 255, 50, 50));
                                    }
                                }
                            }
                        }
                        else if (CommonData.Contract_Map_Market[code] == "1" ||
                                 CommonData.Contract_Map_Market[code] == "2")
                        {
                            if (values[0] != "" && values[2] != null)
                            {
                                double open = System.Convert.ToDouble(values[0].ToString());
                                double yes = System.Convert.ToDouble(values[2].ToString());
                                if (open > yes)
                                {
                                    return new SolidColorBrush(Color.FromArgb(255, 255, 50, 50));
                                }
                                else if (open < yes)
                                {
                                    return new SolidColorBrush(Color.FromArgb(255, 0, 255, 0));
                                }
                                else if (open == yes)
                                {
                                    if (CommonData.SkinString == "skin1")
                                    {
                                        return new SolidColorBrush(Color.FromArgb(255, 92, 92, 92));
                                    }
                                    else
                                    {
                                        return new SolidColorBrush(Color.FromArgb(255, 255, 50, 50));
                                    }
                                }
                            }
                        }
                    }
                    // Reached for unknown codes, other market types, or values where no comparison
                    // holds, such as NaN.
                    if (CommonData.SkinString == "skin1")
                    {
                        return new SolidColorBrush(Color.FromArgb(255, 92, 92, 92));
                    }
                    else
                    {
                        return new SolidColorBrush(Color.FromArgb(255, 255, 50, 50));
                    }
                }
                else
                {
                    return new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
                }
            }
            catch (SystemException)
            {
                // Unparseable numbers and other runtime errors fall back to the skin's neutral
                // brush rather than failing the binding.
                if (CommonData.SkinString == "skin1")
                {
                    return new SolidColorBrush(Color.FromArgb(255, 92, 92, 92));
                }
                else
                {
                    return new SolidColorBrush(Color.FromArgb(255, 255, 50, 50));
                }
            }

        }


        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
