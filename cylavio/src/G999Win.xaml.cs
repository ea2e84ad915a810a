/*
 * A WPF grid of bid/ask rows, bound at first to CommonData.defaultCD and registered as
 * CommonData.G999WinObj. Selecting a row copies its price, formatted to two decimals, into the
 * G333 window's price box. Scrolling moves a line by a font-size-dependent step. Refresh reports
 * an order result by its code.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace cylavio
{
    /// <summary>
    ///     G999Win.xaml 的交互逻辑
    /// </summary>
    public partial class G999Win : UserControl
    {
        /// <summary>
        ///     初始化函数
        /// </summary>
        public G999Win()
        {
            try
            {
                InitializeComponent();
                CommonData.G999WinObj = this;
                G999BidAskList.ItemsSource = CommonData.defaultCD.DefaultView;
            }
            catch (Exception exception)
            {
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
            }
        }

        /// <summary>
        ///     当控件大小变化时，表格自动调整大小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Unlike the other handlers here, this one has no try/catch.
            sv2.Width = Width;
            sv2.Height = Height;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        ///     当表格滚动时，红线自动滚动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridView_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            try
            {
                // Skips the event when the source's string form equals this type name, so only
                // scrolls from other sources move the line. The step is the same per-font-size
                // rule as in G305Win, and other sizes put the line at the top.
                if (e.Source.ToString() == "System.Windows.Controls.ScrollViewer") return;
                var num = 0.0;
                if (CommonData.fontsize == "s")
                    num = line.Margin.Top - e.VerticalChange * 29.0;
                else if (CommonData.fontsize == "m")
                    num = line.Margin.Top - e.VerticalChange * 33.0;
                else if (CommonData.fontsize == "l") num = line.Margin.Top - e.VerticalChange * 37.0;
                CommonData.G999WinObj.line.Margin = new Thickness(0.0, num, 0.0, 0.0);
            }
            catch (Exception exception)
            {
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
            }
        }

        /// <summary>
        ///     当行情列表中的列表改变时，动态修改快速下单页签中的委托价格
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void G999BidAskList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A selected row's price goes to G333WinObj.trade_Price, and an empty price writes
                // "0.00".
                if (G999BidAskList.SelectedItem != null)
                    if ((G999BidAskList.SelectedItem as DataRowView)["price"] != null)
                    {
                        var text = (G999BidAskList.SelectedItem as DataRowView)["price"].ToString();
                        if (text != "")
                        {
                            // "{0:N2}" rounds to two decimals with group separators, which are
                            // then removed: 1234.5 becomes "1,234.50" and then "1234.50". Text
                            // that double.Parse rejects throws and is logged without touching the
                            // price box.
                            text = string.Format("{0:N2}", double.Parse(text));
                            text = text.Replace(",", string.Empty);
                            CommonData.G333WinObj.trade_Price.Text = text;
                        }
                        else
                        {
                            CommonData.G333WinObj.trade_Price.Text = "0.00";
                        }
                    }
            }
            catch (Exception exception)
            {
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
            }
        }

        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        /// <summary>
        ///     表格下单事件结束后的回调处理
        /// </summary>
        /// <param name="x39"></param>
        /// <param name="type"></param>
        public void Refresh(string x39, string type)
        {
            try
            {
                // Only "00000000" is reported as success; other codes show a failure with the
                // errorInfoDic text when listed. Unlike G305Win.Refresh, no follow-up queries are
                // sent.
                if (x39 != "00000000")
                {
                    var text = "";
                    if (CommonData.errorInfoDic.ContainsKey(x39)) text = CommonData.errorInfoDic[x39];
                    MessageBox.Show("下单数据发送失败: " + text, "提示");
                }
                else
                {
                    MessageBox.Show("下单数据发送成功", "提示");
                }
            }
            catch (Exception exception)
            {
                var text = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" +
                           exception.StackTrace;
                CommonData.logInstance.Debug(text);
            }
        }

        private void G999BidAskList_Sorting(object sender, DataGridSortingEventArgs e)
        {
            // Marking the event handled cancels column sorting.
            e.Handled = true;
        }
    }
}
