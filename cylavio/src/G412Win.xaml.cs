/*
 * A WPF control that sends a G412 query for one trade date, shows the reply and opens a floating
 * print preview of it. UserControl_Loaded fills the tradeUserCode combo box as G404Win does, then
 * sets the date picker from CommonData.SHGtradeDate or today. query_Click_1 joins the userCode,
 * the optional tradeUserCode and the transDate into one comma-separated condition, wraps it with
 * DataParse.getBusinessHead under "G412" and sends it through CommonData.asyncs. Refresh binds gd
 * to the first row of CommonData.G412Data. PrintGrid_Click renders gd to a bitmap, puts it in a
 * G412Print inside a floating AvalonDock pane added to CommonData.ldp, and positions that pane
 * with getfloatingRect. anchorable_Hiding removes the pane again; the anchorable and
 * subWinLocation fields carry state between these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.AvalonDock.Layout;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Media;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Windows.Threading;
using System.ComponentModel;
using Xceed.Wpf.AvalonDock;

namespace cylavio
{
    /// <summary>
    /// G412Win.xaml 的交互逻辑
    /// </summary>
    public partial class G412Win : UserControl
    {
        /// <summary>
        /// Holds the most recently opened preview pane; anchorable_Hiding removes whatever this
        /// field refers to when it runs.
        /// </summary>
        private LayoutAnchorable anchorable;
        /// <summary>
        /// Written by getfloatingRect and read by PrintGrid_Click right afterwards to place the
        /// floating pane.
        /// </summary>
        public Point subWinLocation = new Point();
        public G412Win()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                string errInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errInfo);
            }
        }

        private void query_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each fragment but the last ends with a comma, so concatenation gives a list such
                // as "userCode=A1,tradeUserCode=A1,transDate=" followed by eight digits.
                String userCode = "userCode="+CommonData.UserCode+",";
                // SelectedDate is a nullable DateTime, and ToString on one without a value returns
                // an empty string, which the check below detects.
                String transDate =  trade_Date.SelectedDate.ToString();
                String tradeUserCodeInfo = "";
                if (CommonData.branchType == "01")//财商有该下拉框
                {
                    if (tradeUserCode.Text != "")//填写了某个交易客户
                    {
                        tradeUserCodeInfo = "tradeUserCode=" + tradeUserCode.SelectedValue.ToString()+",";
                    }
                }
                else if (CommonData.branchType == "02")
                {
                    tradeUserCodeInfo = "tradeUserCode=" + CommonData.UserCode + ",";
                }
                // This check must come before the .Value read below, which throws when no date is
                // selected.
                if (transDate == "")
                {
                    MessageBox.Show("交易日期不能为空", "提示");
                    return;
                }
                // The date is sent as eight digits, year then month then day.
                transDate = "transDate=" + trade_Date.SelectedDate.Value.ToString("yyyyMMdd");
                string allStr = userCode + tradeUserCodeInfo + transDate;
                allStr = DataParse.getBusinessHead("G412", allStr, true, "");
                CommonData.asyncs.Send(allStr);
            }
            catch (Exception ex)
            {
                string errInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errInfo);
            }
        }

        private void cancel_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                DataParse.CloseComponent("G412");
            }
            catch (Exception ex)
            {
                string errInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errInfo);
            }
        }

        public void Refresh(String x39, String type)
        {
            try
            {
                // Same status rule as G404Win.Refresh: only the exact string "00000000" binds the
                // data; every other code shows a failure box.
                if (x39 != "00000000")
                {
                    string displayInfo = "";
                    if (CommonData.errorInfoDic.ContainsKey(x39))
                    {
                        displayInfo = CommonData.errorInfoDic[x39];
                    }
                    MessageBox.Show("日结单查询失败: " + displayInfo, "提示");
                }
                else
                {
                    // Setting null first forces the bindings to re-evaluate even if the row view
                    // object is unchanged.
                    gd.DataContext = null;
                    // Only row 0 of G412Data is shown; an empty table throws here and the catch
                    // logs it.
                    gd.DataContext = CommonData.G412Data.DefaultView[0];

                }
            }
            catch (Exception ex)
            {
                string errInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errInfo);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (CommonData.branchType == "01")//财商有该下拉框
                {
                    tradeUserCode.ItemsSource = CommonData.G418Data.DefaultView;
                    tradeUserCode.DisplayMemberPath = "CLIENTABBR";
                    tradeUserCode.SelectedValuePath = "USERCODE";
                }
                else if (CommonData.branchType == "02")
                {
                    // Branch type 02 gets one fixed item showing tradeCusName; Items.Clear is
                    // allowed because ItemsSource is not set in this branch.
                    tradeUserCode.Items.Clear();
                    ComboBoxItem cboi = new ComboBoxItem();
                    cboi.Content = CommonData.tradeCusName;
                    cboi.Style = (Style)this.FindResource("ComboBoxItemStyle");
                    tradeUserCode.Items.Add(cboi);
                    tradeUserCode.SelectedIndex = 0;
                }
                // A null SHGtradeDate passes this check, makes ParseExact throw, and falls back to
                // today through the inner catch.
                if (CommonData.SHGtradeDate != "")
                {
                    try
                    {
                        // The date must be exactly eight digits, year then month then day; any
                        // other form falls back to today.
                        DateTime date = DateTime.ParseExact(CommonData.SHGtradeDate, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                        trade_Date.SelectedDate = date;
                    }
                    catch (Exception)
                    {
                        trade_Date.SelectedDate = DateTime.Now;
                    }
                }
                else
                {
                    trade_Date.SelectedDate = DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                string errInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errInfo);
            }

        }
        /// <summary>
        /// Returns a fixed 900 by 498 size and, as a side effect, stores in subWinLocation the
        /// top-left point that centres that size on the primary screen. On a 1920 by 1080 screen X
        /// = (1920 - 900) / 2 = 510 and Y = (1080 - 498) / 2 = 291.
        /// </summary>
        public Rectangle getfloatingRect()
        {
            Rectangle floatRect = new Rectangle();
            floatRect.Height =498;
            floatRect.Width = 900;
            try
            {
                double width = SystemParameters.PrimaryScreenWidth;
                double height = SystemParameters.PrimaryScreenHeight;
                width = (width - floatRect.Width) / 2;
                height = (height - floatRect.Height) / 2;
                // Both offsets must be positive. On an 800-wide screen X would be -50, so the
                // fixed point 150, 80 is used instead.
                if (width > 0 && height > 0)
                {
                    subWinLocation.X = width;
                    subWinLocation.Y = height;
                }
                else
                {
                    subWinLocation.X = 150;
                    subWinLocation.Y = 80;
                }
            }
            catch (Exception ex)
            {
                string errInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errInfo);
            }
            return floatRect;
        }
        private void PrintGrid_Click(object sender, RoutedEventArgs e)
        {
            PrintDialog prdialog = new PrintDialog();
            // The bitmap takes gd's laid-out size truncated to whole pixels; 96 dpi makes one
            // pixel per device-independent unit.
            RenderTargetBitmap bmp = new RenderTargetBitmap(
                       (int)(gd.ActualWidth), (int)(gd.ActualHeight), 96d, 96d,
         System.Windows.Media.PixelFormats.Default);
            // This is a snapshot, so the preview does not change if gd is refreshed later.
            bmp.Render(gd);
            G412Print printWin = new G412Print();
            // G412Print shows the image in PrintImg, and its own print button prints its grid.
            printWin.PrintImg.Source = bmp;
            Rectangle floatRect = new Rectangle();
            floatRect = getfloatingRect();
            // Replaces any earlier preview in the field, so later Hiding events act on this pane.
            anchorable = new LayoutAnchorable();
            Grid newGrid = new Grid();
            newGrid.Name = "";
            newGrid.VerticalAlignment = VerticalAlignment.Top;
            newGrid.HorizontalAlignment = HorizontalAlignment.Center;
            newGrid.Children.Add(printWin);
            anchorable.Content = newGrid;
            anchorable.Title = "打印预览";
            // Size and position come from the getfloatingRect call just above, which must run
            // before subWinLocation is read here.
            anchorable.FloatingWidth = floatRect.Width;
            anchorable.FloatingHeight = floatRect.Height;
            anchorable.FloatingTop = subWinLocation.Y;
            anchorable.FloatingLeft = subWinLocation.X;
            // The pane is added to CommonData.ldp before Float so that it is part of the layout
            // when it is floated.
            CommonData.ldp.Children.Add(anchorable);
            anchorable.Float();
            anchorable.Hiding += anchorable_Hiding;
        }
        private void anchorable_Hiding(object sender, CancelEventArgs e)
        {
            try
            {
                // Dispatcher.Invoke runs the removal synchronously on the UI thread. The Contains
                // check stops a second Hiding from trying to remove the pane again, and removing
                // it discards the preview instead of just hiding it.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    if (CommonData.ldp.Children.Contains(anchorable))
                    {
                        CommonData.ldp.Children.Remove(anchorable);
                    }
                }));
            }
            catch (Exception ex)
            {
                string errInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errInfo);
            }
        }
    }
}
