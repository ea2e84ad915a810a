/*
 * Drives a WPF query panel for the "G414" request. query_Click turns the chosen date range and
 * trade user into comma-separated key=value pairs ending in currPage=1, wraps them with
 * DataParse.getBusinessHead and sends them through CommonData.asyncs. Result rows are not handled
 * here: resultList is bound to the shared CommonData.G414Data table, and picking a row copies its
 * BULLETINCONTENT into textBox. The paging control, given a reference to this control, can call
 * constructReqMsg to resend the saved query for another page. Refresh shows an error for a
 * non-success reply code, and RefreshPage updates the page counters. A query must be sent before
 * paging, because preQueText stays empty until then.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Data;

namespace cylavio
{
    /// <summary>
    /// G414Win.xaml 的交互逻辑
    /// </summary>
    public partial class G414Win : UserControl
    {
        /// <summary>
        /// Parameter text of the last query before the business head is added, e.g.
        /// "startDate=D1,endDate=D2,tradeUserCode=U,currPage=1"; constructReqMsg rewrites its
        /// currPage tail for each page request. While it is still empty, a page request finds no
        /// "currPage", IndexOf gives -1, Substring throws, and the catch only logs it.
        /// </summary>
        private string preQueText = "";

        public G414Win()
        {
            try
            {
                InitializeComponent();
                // Binding to the DefaultView of the shared table means rows written into
                // CommonData.G414Data elsewhere appear in the list without rebinding here.
                resultList.ItemsSource = CommonData.G414Data.DefaultView;
                pageDivisionControl.container = this;
            }
            catch (Exception ex)
            {
                // Failures are only written to the debug log and not rethrown, so the control can
                // exist with its list unbound if an earlier step threw.
                string exceptionInfo = "Message:" + ex.Message + "\nSource:" + ex.Source +
                   "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(exceptionInfo);
            }
        }

        /// <summary>
        /// 查询按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void query_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string sdate = "";
                string edate = "";
                string pageInfo = "";
                // SelectedDate is a nullable DateTime whose ToString gives an empty string when no
                // date is picked, so this is a null check that guards the .Value access below; an
                // unset date simply drops its pair from the query.
                if (start_Date.SelectedDate.ToString() != "")
                {
                    // Every pair carries a trailing comma so the pieces can be joined in any
                    // combination before currPage, which has none.
                    sdate = "startDate=" + start_Date.SelectedDate.Value.ToString("yyyyMMdd") + ",";
                }
                if (end_Date.SelectedDate.ToString() != "")
                {
                    edate = "endDate=" + end_Date.SelectedDate.Value.ToString("yyyyMMdd") + ",";
                }
                string user = "";
                // Branch type "01" sends the user chosen in the combo box, using SelectedValue,
                // which UserControl_Loaded maps to the USERCODE column; an empty box sends no user
                // filter.
                if (CommonData.branchType == "01")
                {
                    if (tradeUserCode.Text != "")
                    {
                        user = "tradeUserCode=" + tradeUserCode.SelectedValue.ToString() + ",";
                    }
                }
                else if (CommonData.branchType == "02")
                {
                    user = "tradeUserCode=" + CommonData.UserCode + ",";
                }
                // currPage must come last, because constructReqMsg replaces everything from the
                // first "currPage" to the end of the saved text.
                pageInfo = "currPage=1";

                // Example: both dates set under branch type "02" give
                // "startDate=D1,endDate=D2,tradeUserCode=U,currPage=1"; with no dates and an empty
                // box under "01", only "currPage=1" remains.
                string Text = sdate + edate + user + pageInfo;
                // Saved before the head is added so later page requests can be rebuilt from the
                // bare parameters.
                preQueText = Text;
                Text = DataParse.getBusinessHead("G414", Text, true, "");
                CommonData.asyncs.Send(Text);
                // After sending, the paging control is put back on its first page and its go-to
                // field is reset, each through a synchronous Dispatcher.Invoke on the UI thread.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    pageDivisionControl.setStatusFirstPage();
                }));
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    pageDivisionControl.resetGotoPage();
                }));
                return;

            }
            catch (Exception ex)
            {
                string exceptionInfo = "Message:" + ex.Message + "\nSource:" + ex.Source +
                   "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(exceptionInfo);
            }
        }

        /// <summary>
        /// 关闭组件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cancle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closing goes through DataParse with the same "G414" code used for the request.
                DataParse.CloseComponent("G414");
            }
            catch (Exception ex)
            {
                string exceptionInfo = "Message:" + ex.Message + "\nSource:" + ex.Source +
                   "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(exceptionInfo);
            }
        }

        /// <summary>
        /// 刷新客户及会员公告查询列表
        /// </summary>
        public void Refresh(String x39, string type)
        {
            try
            {
                // Only "00000000" counts as success, and then nothing happens here. Any other code
                // is looked up in CommonData.errorInfoDic; a code missing from it still shows the
                // failure box, just with an empty reason.
                if (x39 != "00000000")
                {
                    String msg = "";
                    if (CommonData.errorInfoDic.ContainsKey(x39))
                    {
                        msg = CommonData.errorInfoDic[x39];
                    }
                    MessageBox.Show("客户及会员公告查询失败: " + msg, "提示");
                    return;
                }
            }
            catch (Exception ex)
            {
                string exceptionInfo = "Message:" + ex.Message + "\nSource:" + ex.Source +
                   "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(exceptionInfo);
            }
        }

        public void constructReqMsg(String currentPageNo)
        {
            try
            {
                // Cuts the saved text at the first "currPage" and swaps that tail for the new
                // page. Example: preQueText "startDate=D1,currPage=1" with currentPageNo "3" gives
                // preInfo "currPage=1" and newInfo "startDate=D1,currPage=3".
                string preInfo = preQueText.Substring(preQueText.IndexOf("currPage"));
                string newInfo = preQueText.Replace(preInfo, "currPage=" + currentPageNo);
                newInfo = DataParse.getBusinessHead("G414", newInfo, true, "");
                // preQueText itself is not updated, so every page request is built from the text
                // saved by the last query.
                CommonData.asyncs.Send(newInfo);
            }
            catch (Exception ex)
            {
                string exceptionInfo = "Message:" + ex.Message + "\nSource:" + ex.Source +
                "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(exceptionInfo);
            }
        }

        public void RefreshPage(String currentRecordsCount, String totalRecordsCount, String totalPageNo)
        {
            try
            {
                // Marshals the counter update onto the UI thread, so the method can be called from
                // a thread that does not own the control.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    pageDivisionControl.setStatus(currentRecordsCount, totalRecordsCount, totalPageNo);
                }));
            }
            catch (Exception ex)
            {
                string exceptionInfo = "Message:" + ex.Message + "\nSource:" + ex.Source +
                "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(exceptionInfo);
            }
        }

        /// <summary>
        /// No action; the dates are read only when the query button is clicked.
        /// </summary>
        private void end_Date_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void start_Date_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void resultList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The list shows a DataView, so each item is a DataRowView; the BULLETINCONTENT
                // column of the picked row fills the text box, and an empty selection clears it.
                if (resultList.SelectedItem != null)
                {
                    textBox.Text = (resultList.SelectedItem as DataRowView)["BULLETINCONTENT"].ToString();//公告内容
                }
                else
                {
                    textBox.Text = "";
                }
            
            }
            catch (Exception ex)
            {
                string exceptionInfo = "Message:" + ex.Message + "\nSource:" + ex.Source +
                "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(exceptionInfo);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // For branch type "01" the combo box lists rows of CommonData.G418Data, showing
                // CLIENTABBR and exposing USERCODE as the SelectedValue that query_Click sends.
                if (CommonData.branchType == "01")
                {
                    tradeUserCode.ItemsSource = CommonData.G418Data.DefaultView;
                    tradeUserCode.DisplayMemberPath = "CLIENTABBR";
                    tradeUserCode.SelectedValuePath = "USERCODE";
                }
                else if (CommonData.branchType == "02")
                {
                    // For branch type "02" the box holds one item with the customer's name and no
                    // value path, matching query_Click, which ignores the box for this branch.
                    // Items can be cleared and filled directly because no ItemsSource is set on
                    // this path.
                    tradeUserCode.Items.Clear();
                    ComboBoxItem tmpItem = new ComboBoxItem();
                    tmpItem.Content = CommonData.tradeCusName;
                    tmpItem.Style = (Style)FindResource("ComboBoxItemStyle");
                    tradeUserCode.Items.Add(tmpItem);
                    tradeUserCode.SelectedIndex = 0;
                }

                // Both pickers default to the same day, giving a one-day range:
                // CommonData.SHGtradeDate parsed as yyyyMMdd, or today's date when it is empty or
                // fails to parse.
                if (CommonData.SHGtradeDate != "")
                {
                    try
                    {
                        DateTime dt = DateTime.ParseExact(CommonData.SHGtradeDate, "yyyyMMdd",
                                System.Globalization.CultureInfo.CurrentCulture);
                        start_Date.SelectedDate = dt;
                        end_Date.SelectedDate = dt;
                    }
                    catch (Exception e1)
                    {
                        start_Date.SelectedDate = DateTime.Now;
                        end_Date.SelectedDate = DateTime.Now;
                    }
                }
                else
                {
                    start_Date.SelectedDate = DateTime.Now;
                    end_Date.SelectedDate = DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                string exceptionInfo = "Message:" + ex.Message + "\nSource:" + ex.Source +
                "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(exceptionInfo);
            }
        }
    }
}
