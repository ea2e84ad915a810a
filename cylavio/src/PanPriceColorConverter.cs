/*
 * Chooses a foreground brush from a direction text. Text containing "卖" (sell) gets green, text
 * containing "买" (buy) gets a light red, and anything else gets opaque white. Non-string values,
 * empty text and any SystemException fall back to white. A new SolidColorBrush is created on every
 * call. ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
namespace cylavio
{
    /// <summary>
    /// 买入开仓-红色,卖出开仓-绿色
    /// </summary>
    class PanPriceColorConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // This type check runs before the null test, so a null value throws
                // NullReferenceException here, and the catch returns white.
                if (value.GetType().Name != "String")
                {
                    return new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
                }
                if (value == null || value.ToString() == "")
                {
                    return new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
                }
                // "卖" is tested first, so text that contains both characters is coloured green.
                if (value.ToString().Contains("卖"))   //卖出开仓
                {
                    return new SolidColorBrush(Color.FromArgb(255, 0, 255, 0)); ;
                }
                else if (value.ToString().Contains("买"))   //买入开仓
                {
                    // The red is not pure red: the green and blue channels are set to 50 each.
                    return new SolidColorBrush(Color.FromArgb(255, 255, 50, 50));
                }
                else
                {
                    return new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
                }
            }
            catch (SystemException)
            {
                return new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
            }
        }

        /**
         * 数据反向映射回数据绑定源
         * @param value "ConverterParameter" datasource
         * @return 反向映射值
         * **/
        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {//must implements
            // Returns null; colours are not mapped back to source data.
            return null;
        }

    }

}
