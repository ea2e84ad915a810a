/*
 * Searches rent-change applications and pages through the results. A query collects the filter
 * controls into a comma-separated key=value body ending in currPage=1, keeps that body in
 * preQueText and sends it with a G535 header through CommonData.asyncs. The paging control's
 * container is this window: constructReqMsg resends the stored body with a different page number,
 * and RefreshPage shows the counts on the UI thread. Result rows are shown from the shared
 * CommonData.G535Data table, and Refresh only reports a failed result code in a message box.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace cylavio
{
    /// <summary>
    /// G535Win.xaml 的交互逻辑
    /// </summary>
    public partial class G535Win : UserControl
    {
        /// <summary>
        /// Bare body of the last query, without its header. It is empty until query_Click runs, and
        /// constructReqMsg rewrites its currPage=1 tail.
        /// </summary>
        private string preQueText = "";// 上一次查询的条件

        public G535Win()
        {
            try
            {
                InitializeComponent();
                resultList.ItemsSource = CommonData.G535Data.DefaultView;
                // The state list shows NAME and yields VALUE. The VALUE -1 stands for no state
                // filter.
                stateId_.ItemsSource = CommonData.AppleStateData.DefaultView;
                stateId_.DisplayMemberPath = "NAME";
                stateId_.SelectedValuePath = "VALUE";
                pageDivisionControl.container = this;
            }
            catch (Exception se)
            {
                String logMsg = "Message:" + se.Message + "\nSource:" + se.Source + "\nStackTrace:" + se.StackTrace;
                CommonData.logInstance.Debug(logMsg);
            }
        }
        
        /// <summary>
        /// 查询按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void query_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each present field ends with a comma, so order B7 gives origApp=B7, while an
                // empty box omits the field.
                String origApp = origApp_.Text == "" ? "" : "origApp=" + origApp_.Text + ",";
                // A null SelectedValue makes the ToString call below throw. The catch logs it and
                // nothing is sent.
                String stateId = "";
                // "-1" means no state filter.
                if (stateId_.SelectedValue.ToString() != "-1")
                {
                    stateId = "stateId=" + stateId_.SelectedValue.ToString() + ",";
                }

                String exchdateText = "";
                string currPage = "currPage=1";
                // An unset nullable date prints as an empty string, so exchdate is only sent when
                // a date is chosen, in yyyyMMdd form.
                if (!(exchdate_.SelectedDate.ToString() == ""))
                {
                    exchdateText = "exchdate=" + exchdate_.SelectedDate.Value.ToString("yyyyMMdd") + ",";
                }

                string requestUserCode = "";
                // Branch 01 sends the USERCODE of the chosen client if the combo has text. Branch
                // 02 always sends the logged-in CommonData.UserCode, and other branches omit the
                // field.
                if (CommonData.branchType == "01")
                {
                    if (tradeUserCode.Text != "")
                    {
                        requestUserCode = "tradeUserCode=" + tradeUserCode.SelectedValue.ToString() + ",";
                    }
                }
                else if (CommonData.branchType == "02")
                {
                    requestUserCode = "tradeUserCode=" + CommonData.UserCode + ",";
                }

                // currPage is added last and without a trailing comma, because constructReqMsg
                // cuts the body at its first currPage.
                string body = origApp + stateId + exchdateText + requestUserCode + currPage;
                preQueText = body;
                body = DataParse.getBusinessHead("G535", body, true, ""); // 拼接公共报文头

                // After sending, the paging control is reset through two synchronous
                // Dispatcher.Invoke calls on the UI thread.
                CommonData.asyncs.Send(body);
                Application.Current.Dispatcher.Invoke(() =>
                {
                    pageDivisionControl.setStatusFirstPage();
                });
                Application.Current.Dispatcher.Invoke(() =>
                {
                    pageDivisionControl.resetGotoPage();
                });
            }
            catch (Exception se)
            {
                String logMsg = "Message:" + se.Message + "\nSource:" + se.Source + "\nStackTrace:" + se.StackTrace;
                CommonData.logInstance.Debug(logMsg);
            }
        }
        
        /// <summary>
        /// 退出按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cancle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closes this window by its code G535 via DataParse.
                DataParse.CloseComponent("G535");
            }
            catch (Exception se)
            {
                String logMsg = "Message:" + se.Message + "\nSource:" + se.Source + "\nStackTrace:" + se.StackTrace;
                CommonData.logInstance.Debug(logMsg);
            }
        }
        
        /// <summary>
        /// 刷新界面中数据
        /// </summary>
        /// <param name="x39">交易结果10进制数字符串</param>
        public void Refresh(String x39, string type)
        {
            try
            {
                // The type argument is not checked here. Any code other than 00000000 is a
                // failure, and a code missing from errorInfoDic shows the prefix with no detail.
                // Success shows nothing.
                if (x39 != "00000000")
                {
                    string msg = "";
                    if (CommonData.errorInfoDic.ContainsKey(x39))
                    {
                        msg = CommonData.errorInfoDic[x39];
                    }
                    MessageBox.Show("租借变更查询失败: " + msg, "提示");
                }
            }
            catch (Exception se)
            {
                String logMsg = "Message:" + se.Message + "\nSource:" + se.Source + "\nStackTrace:" + se.StackTrace;
                CommonData.logInstance.Debug(logMsg);
            }
        }
        /// <summary>
        ///  重新拼装报文发送
        /// </summary>
        public void constructReqMsg(string currentPageNo)
        {
            try
            {
                // Example: preQueText stateId=1,currPage=1 with page 4 gives stateId=1,currPage=4.
                // With no prior query, IndexOf returns -1 and Substring throws; the error is
                // logged and no request is sent.
                string body2 = preQueText.Substring(preQueText.IndexOf("currPage"));
                string body3 = preQueText.Replace(body2, "currPage=" + currentPageNo);
                body3 = DataParse.getBusinessHead("G535", body3, true, ""); // 拼接公共报文头
                CommonData.asyncs.Send(body3);
            }
            catch (Exception se)
            {
                String logMsg = "Message:" + se.Message + "\nSource:" + se.Source + "\nStackTrace:" + se.StackTrace;
                CommonData.logInstance.Debug(logMsg);
            }
        }
        /// <summary>
        /// 刷新页数
        /// </summary>
        public void RefreshPage(string currentRecordsCount, string totalRecordsCount, string totalPageNo)
        {
            try
            {
                // Invoke runs setStatus on the UI thread and waits for it, passing the counts
                // unchanged as strings.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    pageDivisionControl.setStatus(currentRecordsCount, totalRecordsCount, totalPageNo);
                });
            }
            catch (Exception se)
            {
                String logMsg = "Message:" + se.Message + "\nSource:" + se.Source + "\nStackTrace:" + se.StackTrace;
                CommonData.logInstance.Debug(logMsg);
            }
        }
        
        /// <summary>
        ///  窗口加载时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Branch 01 binds the full client list from G418Data, showing CLIENTABBR and using
                // USERCODE. Branch 02 shows one preselected item with the customer name for
                // display only, since query_Click sends CommonData.UserCode for that branch.
                if (CommonData.branchType == "01")
                {
                    tradeUserCode.ItemsSource = CommonData.G418Data.DefaultView;
                    tradeUserCode.DisplayMemberPath = "CLIENTABBR";
                    tradeUserCode.SelectedValuePath = "USERCODE";
                }
                else if (CommonData.branchType == "02")
                {
                    tradeUserCode.Items.Clear();
                    ComboBoxItem com = new ComboBoxItem();
                    com.Content = CommonData.tradeCusName;
                    com.Style = (Style)this.FindResource("ComboBoxItemStyle");
                    tradeUserCode.Items.Add(com);
                    tradeUserCode.SelectedIndex = 0;
                }

                // Defaults the date to SHGtradeDate read as yyyyMMdd, falling back to today when
                // it is empty or fails to parse.
                if (CommonData.SHGtradeDate != "")
                {
                    try
                    {
                        DateTime dt;
                        dt = DateTime.ParseExact(CommonData.SHGtradeDate, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                        exchdate_.SelectedDate = dt;
                    }
                    catch (Exception)
                    {
                        exchdate_.SelectedDate = DateTime.Now;
                    }
                }
                else
                {
                    exchdate_.SelectedDate = DateTime.Now;
                }
            }
            catch (Exception se)
            {
                String logMsg = "Message:" + se.Message + "\nSource:" + se.Source + "\nStackTrace:" + se.StackTrace;
                CommonData.logInstance.Debug(logMsg);
            }
        }
    }
}
