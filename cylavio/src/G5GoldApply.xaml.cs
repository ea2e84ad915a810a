/*
 * Lets a user search rent-continuation applications, page through the results and ask for one to
 * be revoked, using text messages sent on CommonData.asyncs. A query collects the filter controls
 * into a comma-separated key=value body, keeps it in preQueText and sends it with a G534 header.
 * The paging control has this window as its container: constructReqMsg resends the stored body
 * with another page number, and RefreshPage shows the counts. Selecting a result row stores its
 * RENTCONTINUEAPPID, which the revoke button sends under code G526. Refresh takes a result code
 * and a message type and only shows message boxes, while the rows are shown from the shared
 * CommonData.G534Data table bound in the constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace cylavio
{
    /// <summary>
    /// G534Win.xaml 的交互逻辑
    /// </summary>
    public partial class G534Win : UserControl
    {
        /// <summary>
        /// Id of the selected result row. While it is empty, revoke_Click refuses to send. The
        /// selection handler below assigns it.
        /// </summary>
        private String revokeRentContinueAppId = ""; // 待撤销流水号
        /// <summary>
        /// Body of the last query without its header, always ending in currPage=1. It stays empty
        /// until the first query, and constructReqMsg rewrites its currPage tail.
        /// </summary>
        private string preQueText = "";// 上一次查询的条件

        public G534Win()
        {
            try
            {
                // InitializeComponent must run first because the bindings below use the controls
                // it creates. If anything here throws, the error is only logged and the remaining
                // bindings are skipped.
                InitializeComponent();
                resultList.ItemsSource = CommonData.G534Data.DefaultView;
                // Each state entry shows NAME and yields VALUE, which query_Click sends as
                // stateId.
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
                // An empty order box leaves the field out. Otherwise the field ends in a comma, so
                // typing A1 gives origApp=A1, and the next field can follow directly.
                String origApp = origApp_.Text == "" ? "" : "origApp=" + origApp_.Text + ",";
                // If no state is selected, SelectedValue is null and the ToString call below
                // throws. The catch only logs it, so no query is sent.
                String stateId = "";
                // "-1" in the state list means no state filter.
                if (stateId_.SelectedValue.ToString() != "-1")
                {
                    stateId = "stateId=" + stateId_.SelectedValue.ToString() + ",";
                }

                String exchdateText = "";
                // A new query always asks for page 1. This field is placed last and without a
                // comma, which constructReqMsg relies on when it cuts the body at currPage.
                string currPage = "currPage=1";
                // SelectedDate is a nullable DateTime whose ToString gives an empty string when no
                // date is set. The date field is therefore added only when a date is picked,
                // written as eight digits: year, month, day.
                if (!(exchdate_.SelectedDate.ToString() == ""))
                {
                    exchdateText = "exchdate=" + exchdate_.SelectedDate.Value.ToString("yyyyMMdd") + ",";
                }

                string requestUserCode = "";
                // With branchType 01, the USERCODE value of the client picked in tradeUserCode is
                // sent. With 02, the logged-in CommonData.UserCode is sent whatever the combo
                // shows. Any other branch type sends no tradeUserCode.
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

                // Example: order A1, state 2, a picked date and branch 02 give
                // origApp=A1,stateId=2,exchdate=<date>,tradeUserCode=<code>,currPage=1.
                string body = origApp + stateId + exchdateText + requestUserCode + currPage;
                // The body is stored before the header is added, so constructReqMsg can reuse the
                // bare body.
                preQueText = body;
                body = DataParse.getBusinessHead("G534", body, true, ""); // 拼接公共报文头

                // The request is sent before the paging control is reset. Both Dispatcher.Invoke
                // calls run their actions synchronously on the UI thread, calling
                // setStatusFirstPage and then resetGotoPage.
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
                DataParse.CloseComponent("G534");
            }
            catch (Exception se)
            {
                String logMsg = "Message:" + se.Message + "\nSource:" + se.Source + "\nStackTrace:" + se.StackTrace;
                CommonData.logInstance.Debug(logMsg);
            }
        }
        
        /// <summary>
        /// 撤销按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void revoke_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Nothing is sent until a result row has been selected. After that, the id stays
                // at the last row picked.
                if (revokeRentContinueAppId == "")
                {
                    MessageBox.Show("请选择租借还金撤销流水号", "提示");
                    return;
                }
                String body = "rentContinueAppId=" + revokeRentContinueAppId;
                // The revoke request uses code G526, which is the second message type that Refresh
                // handles.
                body = DataParse.getBusinessHead("G526", body, true, ""); // 拼接公共报文头

                CommonData.asyncs.Send(body);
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
                // x39 is the result code and 00000000 means success. A code missing from
                // errorInfoDic shows the prefix with no detail. A successful G534 query shows
                // nothing here, and types other than G534 and G526 are ignored.
                if (type == "G534")
                {
                    if (x39 != "00000000")
                    {
                        string msg = "";
                        if (CommonData.errorInfoDic.ContainsKey(x39))
                        {
                            msg = CommonData.errorInfoDic[x39];
                        }
                        MessageBox.Show("租借续租查询失败: " + msg, "提示");
                    }
                }
                else if (type == "G526")
                {
                    if (x39 != "00000000")
                    {
                        string msg = "";
                        if (CommonData.errorInfoDic.ContainsKey(x39))
                        {
                            msg = CommonData.errorInfoDic[x39];
                        }
                        MessageBox.Show("租借续租撤销申请失败: " + msg, "提示");
                    }
                    else
                    {
                        MessageBox.Show("租借续租撤销申请成功", "提示");
                    }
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
                // Takes everything from the first currPage to the end, which is currPage=1 because
                // query_Click puts it last. Example: stateId=2,currPage=1 with page 3 becomes
                // stateId=2,currPage=3. Before any query, preQueText is empty, IndexOf returns -1
                // and Substring throws; the catch only logs it, so nothing is sent.
                string body2 = preQueText.Substring(preQueText.IndexOf("currPage"));
                // Replace swaps every occurrence of that tail, and the header is built afresh for
                // each page request.
                string body3 = preQueText.Replace(body2, "currPage=" + currentPageNo);
                body3 = DataParse.getBusinessHead("G534", body3, true, ""); // 拼接公共报文头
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
                // The counts are passed unchanged as strings. Invoke runs setStatus on the UI
                // thread and waits for it, so the update also works when this is called from
                // another thread.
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
                // When CommonData.version is 2.5, the revoke button is hidden.
                if (CommonData.version == "2.5")
                {
                    revoke.Visibility = Visibility.Collapsed;
                }
                // Branch 01 lists every client from G418Data, showing CLIENTABBR and yielding
                // USERCODE for query_Click. Branch 02 shows one preselected entry with the
                // customer name. That entry is only for display, because query_Click sends
                // CommonData.UserCode for this branch.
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

                // The date picker defaults to SHGtradeDate read as yyyyMMdd. When that value is
                // empty or does not parse, today's date is used instead.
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

        private void resultList_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (resultList.SelectedItem != null)
                {
                    // Reads the RENTCONTINUEAPPID column of the selected DataRowView. Clearing the
                    // selection leaves the previous id in place.
                    revokeRentContinueAppId = (resultList.SelectedItem as System.Data.DataRowView)["RENTCONTINUEAPPID"].ToString();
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
