/*
 * A WPF control that sends a G404 query and shows its reply in the grid gd. UserControl_Loaded
 * fills the tradeUserCode combo box according to CommonData.branchType. query_Click builds a
 * tradeUserCode condition from the combo box or the user's own code, wraps it with
 * DataParse.getBusinessHead and hands it to CommonData.asyncs. Refresh takes a status code and
 * either shows a message looked up in CommonData.errorInfoDic or binds gd to the first row of
 * CommonData.G404Data. Every handler catches its exceptions and writes them to the debug log
 * instead of rethrowing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.AvalonDock.Layout;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Windows.Threading;
using Xceed.Wpf.AvalonDock;

namespace cylavio
{
    /// <summary>
    /// G404Win.xaml 的交互逻辑
    /// </summary>
    public partial class G404Win : UserControl
    {
        public bool isVisible = false;
        /// <summary>
        /// A failure in InitializeComponent is logged and not rethrown, so construction still
        /// completes.
        /// </summary>
        public G404Win()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // The log text has three labelled parts joined by newlines: Message, Source and
                // StackTrace.
                string errInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errInfo);
            }
        }

        private void query_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                String allQueryCondition = "";
                String tradeUserCodeInfo = "";
                // Only branch types 01 and 02 add a condition; for any other value the condition
                // stays empty.
                if (CommonData.branchType == "01")//财商有该下拉框
                {
                    if (tradeUserCode.Text != "")//填写了某个交易客户
                    {
                        // SelectedValue is the USERCODE column of the chosen G418Data row, as set
                        // by SelectedValuePath in UserControl_Loaded.
                        tradeUserCodeInfo = "tradeUserCode=" + tradeUserCode.SelectedValue.ToString();
                    }
                }
                else if (CommonData.branchType == "02")//二级商作为字段传送过来
                {
                    // Here the combo box is not read at all; the logged-in CommonData.UserCode is
                    // the trade user. With UserCode "A1" the condition is "tradeUserCode=A1".
                    tradeUserCodeInfo = "tradeUserCode=" + CommonData.UserCode;
                }
                allQueryCondition = DataParse.getBusinessHead("G404", tradeUserCodeInfo, true, "");
                // Nothing here updates the grid; gd only changes in Refresh.
                CommonData.asyncs.Send(allQueryCondition);
            }
            catch (Exception ex)
            {
                string errInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errInfo);
            }
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closes the component under the same "G404" key that query_Click uses for the
                // request.
                DataParse.CloseComponent("G404");
            }
            catch (Exception ex)
            {
                string errInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errInfo);
            }
        }

        /// <summary>
        /// The type parameter is not read. Any x39 other than the exact string "00000000" shows a
        /// failure box, with an empty detail when the code is not in errorInfoDic.
        /// </summary>
        public void Refresh(String x39, String type)
        {
            try
            {
                if (x39 != "00000000")
                {
                    string displayInfo = "";
                    if (CommonData.errorInfoDic.ContainsKey(x39))
                    {
                        displayInfo = CommonData.errorInfoDic[x39];
                    }
                    MessageBox.Show("资金查询失败: " + displayInfo, "提示");
                }
                else
                {
                    // Clearing DataContext first makes the bindings re-evaluate even if the new
                    // row view is the same object as before.
                    gd.DataContext = null;
                    // Only row 0 is shown; an empty G404Data throws here and the catch logs it.
                    gd.DataContext = CommonData.G404Data.DefaultView[0];

                }
            }
            catch (Exception ex)
            {
                string errInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errInfo);
            }
        }

        //二级商只有自己
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (CommonData.branchType == "01")//财商有该下拉框
                {
                    // Branch type 01 binds the combo box to G418Data, showing CLIENTABBR and
                    // yielding USERCODE as the selected value.
                    tradeUserCode.ItemsSource = CommonData.G418Data.DefaultView;
                    tradeUserCode.DisplayMemberPath = "CLIENTABBR";
                    tradeUserCode.SelectedValuePath = "USERCODE";
                }
                else if (CommonData.branchType == "02")
                {
                    // Branch type 02 gets one fixed item showing CommonData.tradeCusName,
                    // preselected; Items.Clear works here because ItemsSource is not set in this
                    // branch.
                    tradeUserCode.Items.Clear();
                    ComboBoxItem cboi = new ComboBoxItem();
                    cboi.Content = CommonData.tradeCusName;
                    cboi.Style = (Style)this.FindResource("ComboBoxItemStyle");
                    tradeUserCode.Items.Add(cboi);
                    tradeUserCode.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                string errInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errInfo);
            }
        }
    }
}
