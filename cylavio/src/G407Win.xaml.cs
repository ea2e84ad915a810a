/*
 * Holds a query panel that builds a comma-separated key=value request from the product, trade date
 * and trader fields, wraps it with DataParse.getBusinessHead under the code "G407", and sends it
 * through CommonData.asyncs. The grid is bound to the shared CommonData.G407Data table and this
 * window never writes rows itself; Refresh only reports a failed reply code. The last query text
 * is kept in preQueText so constructReqMsg can resend it for another page, so query_Click must run
 * before any page request. Which trader code is sent depends on CommonData.branchType: "01" takes
 * it from the client list, "02" uses the logged-in user's code.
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
    /// G407Win.xaml 的交互逻辑
    /// </summary>
    public partial class G407Win : UserControl
    {
        //上一次查询条件，字段：value
        private string preQueText = "";

        /// <summary>
        /// Binds the grid and the product combo to shared DataTables, so rows added later to those
        /// tables appear without further code; any failure, including in InitializeComponent, is
        /// only logged and leaves a partly built control.
        /// </summary>
        public G407Win()
        {
            try
            {
                InitializeComponent();
                resultList.ItemsSource = CommonData.G407Data.DefaultView;

                // The product combo both displays and returns the PRODID column, so SelectedValue
                // is the raw product id that goes out as prodId.
                prod_Id.ItemsSource = CommonData.G101Data_0102.DefaultView;
                prod_Id.DisplayMemberPath = "PRODID";
                prod_Id.SelectedValuePath = "PRODID";

                // Gives the paging control a reference back to this window, so it can reach
                // constructReqMsg and RefreshPage.
                pageDivisionControl.container = this;
            }
            catch (Exception ex)
            {
                string errMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errMsg);
            }
        }

        private void query_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string prodStr = "";
                string dateStr = "";
                string buySellStr = "";

                // The placeholder entry "请选择" leaves prodId out of the request; any real product
                // adds "prodId=<id>,".
                string prodID = prod_Id.SelectedValue.ToString();
                if (prodID != "请选择")
                {
                    prodStr = "prodId=" + prodID + ",";
                }
                // An unset DatePicker has a null SelectedDate whose ToString() is empty, so
                // transDate is added only when a day is picked, formatted as yyyyMMdd.
                if (trans_Date.SelectedDate.ToString() != "")
                {
                    dateStr = "transDate=" + trans_Date.SelectedDate.Value.ToString("yyyyMMdd") + ",";
                }
                string usercodeStr = "";
                // For branch type "01" the trader is optional and comes from the combo's USERCODE
                // value once text is present; for "02" the combo only shows the customer name, so
                // CommonData.UserCode is sent instead.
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
                // currPage must stay the last segment because constructReqMsg cuts from the first
                // "currPage" to the end and swaps in a new page. Example: "prodId=P1,currPage=1"
                // becomes "prodId=P1,currPage=3" for page 3.
                buySellStr = "currPage=1";
                string msgStr = prodStr + dateStr + usercodeStr + buySellStr;
                // Saved before the business head is added, so every page request wraps the bare
                // text again itself.
                preQueText = msgStr;
                msgStr = DataParse.getBusinessHead("G407", msgStr, true, "");
                CommonData.asyncs.Send(msgStr);

                // 设置翻页控件的信息
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // A new query resets the paging control to its first page and then clears any
                    // typed go-to page.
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
                // Closes this panel through DataParse by its code "G407".
                DataParse.CloseComponent("G407");
            }
            catch (Exception ex)
            {
                string errMsg = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(errMsg);
            }
        }

        /// <summary>
        /// Reply handler: "00000000" means success and shows nothing; any other x39 code is looked
        /// up in CommonData.errorInfoDic and shown in a message box, with an empty detail when the
        /// code is not in the dictionary.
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
                    MessageBox.Show("持仓明细查询失败: " + errinfo, "提示");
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
                // If no query has run yet, preQueText is empty, IndexOf returns -1 and Substring
                // throws; the exception is logged and no request is sent.
                string lastStr = preQueText.Substring(preQueText.IndexOf("currPage"));
                string msgStr = preQueText.Replace(lastStr, "currPage=" + currentPageNo);
                msgStr = DataParse.getBusinessHead("G407", msgStr, true, "");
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
                // Dispatcher.Invoke runs the status update on the UI thread and waits for it, so
                // this method can be called from any thread.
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
                // Branch "01" picks from the shared G418Data client list, showing CLIENTABBR and
                // returning USERCODE.
                if (CommonData.branchType == "01")
                {
                    tradeUserCode.ItemsSource = CommonData.G418Data.DefaultView;
                    tradeUserCode.DisplayMemberPath = "CLIENTABBR";
                    tradeUserCode.SelectedValuePath = "USERCODE";
                }
                else if (CommonData.branchType == "02")//非做市商，交易员客户编码客户自己
                {
                    // Clearing first keeps a reload from stacking a second entry; the single
                    // customer-name item is selected so the combo is never blank.
                    tradeUserCode.Items.Clear();
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = CommonData.tradeCusName;
                    item.Style = (Style)this.FindResource("ComboBoxItemStyle");
                    tradeUserCode.Items.Add(item);
                    tradeUserCode.SelectedIndex = 0;
                }
                // CommonData.SHGtradeDate, when set, must be yyyyMMdd; a parse failure and an
                // empty value both fall back to today's local date.
                if (CommonData.SHGtradeDate != "")
                {
                    try
                    {
                        DateTime selectDataTime = DateTime.ParseExact(CommonData.SHGtradeDate,
                            "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                        trans_Date.SelectedDate = selectDataTime;

                    }
                    catch (Exception)
                    {
                        trans_Date.SelectedDate = DateTime.Now;
                    }

                }
                else
                {
                    trans_Date.SelectedDate = DateTime.Now;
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
