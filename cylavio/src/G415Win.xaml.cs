/*
 * Holds a query panel for account transfer messages: query_Click turns the chosen transfer type
 * into a numeric code, adds a start date, an end date and the trader code, and sends the
 * comma-separated text under the code "G415" through CommonData.asyncs. Rows arrive in the shared
 * CommonData.G415Data table bound to the grid; Refresh only reports failures. preQueText keeps the
 * last bare query so constructReqMsg can resend it with another page number, and the paging
 * control is pointed at this window for that. Loading the control fills the trader combo according
 * to CommonData.branchType and defaults both dates to the trade date.
 */
using System;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using Newtonsoft.Json.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;


namespace cylavio
{
    /// <summary>
    /// G415Win.xaml 的交互逻辑
    /// </summary>
    public partial class G415Win : UserControl
    {
        /// <summary>
        /// Binds the grid to the shared G415Data table; errors here, including from
        /// InitializeComponent, are only logged.
        /// </summary>
        public G415Win()
        {
            try
            {
                InitializeComponent();
                resultList.ItemsSource = CommonData.G415Data.DefaultView;

                // Hands the paging control a reference to this window so page changes can reach
                // constructReqMsg and RefreshPage.
                pageDivisionControl.container = this;
            }
            catch (Exception ex)
            {
                string errMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errMsg);
            }
        }

        // 记录上一次的查询条件, 用于翻页
        private string preQueText = "";

        private void query_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string capital_Trans_TypeStr = "";
                string start_DateStr = "";
                string end_DateStr = "";

                // The type is read from the selected ComboBoxItem's visible text, so the item
                // texts in the XAML must match these strings exactly; any other text, such as a
                // catch-all entry, sends no capitalTransType filter. Example: selecting "来帐" adds
                // "capitalTransType=2,".
                string capital_Trans_TypeItem = (capital_Trans_Type.SelectedItem as ComboBoxItem).Content.ToString();
                if (capital_Trans_TypeItem == "往帐")
                {
                    capital_Trans_TypeStr = "capitalTransType=1,";
                }
                else if (capital_Trans_TypeItem == "来帐")
                {
                    capital_Trans_TypeStr = "capitalTransType=2,";
                }
                else if (capital_Trans_TypeItem == "调整保证金")
                {
                    capital_Trans_TypeStr = "capitalTransType=3,";
                }
                // A null SelectedDate prints as an empty string, so each date bound is added only
                // when picked; start and end are independent, so either can be left open.
                if (start_Date.SelectedDate.ToString() != "")
                {
                    start_DateStr = "startDate=" + start_Date.SelectedDate.Value.ToString("yyyyMMdd") + ",";
                }
                if (end_Date.SelectedDate.ToString() != "")
                {
                    end_DateStr = "endDate=" + end_Date.SelectedDate.Value.ToString("yyyyMMdd") + ",";
                }

                string usercodeStr = "";
                // Branch "01" sends the USERCODE of the chosen client when the combo has text;
                // branch "02" always sends CommonData.UserCode; any other branch type sends no
                // trader field.
                if (CommonData.branchType == "01")
                {
                    if (tradeUserCode.Text != "")
                    {
                        usercodeStr = "tradeUserCode=" + tradeUserCode.SelectedValue.ToString() + ",";
                    }
                }
                else if (CommonData.branchType == "02")
                {
                    usercodeStr = "tradeUserCode=" + CommonData.UserCode + ",";
                }
                // Kept as the final segment so constructReqMsg can replace everything from
                // "currPage" onward. Example: "capitalTransType=1,currPage=1" becomes
                // "capitalTransType=1,currPage=4" for page 4.
                string tmpCurrPage = "currPage=1";
                string msgStr = capital_Trans_TypeStr + start_DateStr + end_DateStr + usercodeStr + tmpCurrPage;

                // Saved without the business head, which each page request adds again.
                preQueText = msgStr;
                msgStr = DataParse.getBusinessHead("G415", msgStr, true, "");
                CommonData.asyncs.Send(msgStr);


                // 设置翻页控件的信息
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // Each new query puts the paging control back on the first page and then
                    // clears the go-to page box.
                    this.pageDivisionControl.setStatusFirstPage();
                }));

                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    this.pageDivisionControl.resetGotoPage();
                }));

            }
            catch (Exception ex)
            {
                string errMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errMsg);
            }
        }

        private void cancle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closes this panel through DataParse by its code "G415".
                DataParse.CloseComponent("G415");
            }
            catch (Exception ex)
            {
                string errMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errMsg);
            }
        }

        /// <summary>
        /// Reply handler: "00000000" is success; other x39 codes are shown with their text from
        /// CommonData.errorInfoDic, or with no detail when the code is unknown.
        /// </summary>
        public void Refresh(string x39, string type)
        {
            try
            {
                if (x39 != "00000000")
                {
                    string errinfo = "";
                    if (CommonData.errorInfoDic.ContainsKey(x39))
                    {
                        errinfo = CommonData.errorInfoDic[x39];
                    }
                    MessageBox.Show("往来账消息查询失败: " + errinfo, "提示");
                }

            }
            catch (Exception ex)
            {
                string errMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errMsg);
            }
        }

        #region 翻页相关操作
        /// <summary>
        /// 查询方法，可在翻页操作中调用
        /// </summary>
        /// <param name="currentPageNo">当前請求的頁碼</param>
        public void constructReqMsg(string currentPageNo)
        {
            try
            {
                // Throws when no query has been made, because IndexOf returns -1 on an empty
                // preQueText; the catch logs it and nothing is sent.
                string lastStr = preQueText.Substring(preQueText.IndexOf("currPage"));
                string msgStr = preQueText.Replace(lastStr, "currPage=" + currentPageNo);
                msgStr = DataParse.getBusinessHead("G415", msgStr, true, "");
                CommonData.asyncs.Send(msgStr);
            }
            catch (Exception ex)
            {
                string errMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errMsg);
            }
        }

        /// <summary>
        /// 刷新翻页控件的状态
        /// </summary>
        public void RefreshPage(string currentRecordsCount,
                        string totalRecordsCount,
                        string totalPageNo)
        {
            try
            {
                // Invoke blocks until the UI thread has applied the new record and page counts, so
                // callers on other threads are handled.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    this.pageDivisionControl.
                        setStatus(currentRecordsCount,
                                   totalRecordsCount,
                                   totalPageNo);
                }));
            }
            catch (Exception ex)
            {
                string errMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errMsg);
            }
        }
        #endregion //翻页相关操作

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Branch "01" lists clients from the shared G418Data table, showing CLIENTABBR and
                // using USERCODE as the value sent by query_Click.
                if (CommonData.branchType == "01")
                {
                    tradeUserCode.ItemsSource = CommonData.G418Data.DefaultView;
                    tradeUserCode.DisplayMemberPath = "CLIENTABBR";
                    tradeUserCode.SelectedValuePath = "USERCODE";
                }
                else if (CommonData.branchType == "02")//非做市商，交易员客户编码客户自己
                {
                    // Branch "02" shows only the customer's own name; the actual code sent comes
                    // from CommonData.UserCode, not from this item.
                    tradeUserCode.Items.Clear();
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = CommonData.tradeCusName;
                    item.Style = (Style)this.FindResource("ComboBoxItemStyle");
                    tradeUserCode.Items.Add(item);
                    tradeUserCode.SelectedIndex = 0;
                }
                // Both dates default to the same day: CommonData.SHGtradeDate parsed as yyyyMMdd,
                // or today's local date when it is empty or does not parse, giving a one-day
                // range.
                if (CommonData.SHGtradeDate != "")
                {
                    try
                    {
                        DateTime selectDataTime = DateTime.ParseExact(CommonData.SHGtradeDate,
                            "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                        start_Date.SelectedDate = selectDataTime;
                        end_Date.SelectedDate = selectDataTime;

                    }
                    catch (Exception)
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
                string errMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errMsg);
            }
        }
    }
}
