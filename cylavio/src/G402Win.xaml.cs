/*
 * Queries order records page by page and lets the user cancel the ones they tick. query_Click
 * builds a comma-separated filter string that ends in currPage=1, keeps it in preQueText and sends
 * it as a G402 business message through CommonData.asyncs. constructReqMsg later reuses that
 * string with another page number. The grid shows CommonData.G402Data through its DefaultView, so
 * changes to that table, such as UpdateData setting ORDERSTAT, appear in the grid. Ticked rows
 * collect in selectedItems, which revoke_Click_1 turns into one cancel message per row, and every
 * handler catches all exceptions and logs them at Debug level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Data;
using log4net;

using Xceed.Wpf.AvalonDock;

namespace cylavio
{
    /// <summary>
    /// G402Win.xaml 的交互逻辑
    /// </summary>
    public partial class G402Win : UserControl
    {
        /// <summary>
        /// Binds the grid and the filter combo boxes to shared tables in CommonData. Each filter
        /// combo shows NAME and yields VALUE, while the product combo uses PRODID for both. Any
        /// failure, such as a missing table, is only logged, which leaves the control partly set
        /// up.
        /// </summary>
        public G402Win()
        {
            try
            {
                InitializeComponent();

                resultList.ItemsSource = CommonData.G402Data.DefaultView;

                prod_Id.ItemsSource = CommonData.G101Data_A.DefaultView;
                prod_Id.DisplayMemberPath = "PRODID";
                prod_Id.SelectedValuePath = "PRODID";

                order_Status.ItemsSource = CommonData.orderStatusData.DefaultView;
                order_Status.DisplayMemberPath = "NAME";
                order_Status.SelectedValuePath = "VALUE";

                entr_Type.ItemsSource = CommonData.entrTypeData.DefaultView;
                entr_Type.DisplayMemberPath = "NAME";
                entr_Type.SelectedValuePath = "VALUE";

                order_Type.ItemsSource = CommonData.orderTypeData.DefaultView;
                order_Type.DisplayMemberPath = "NAME";
                order_Type.SelectedValuePath = "VALUE";
                pageDivisionControl.container = this;
            }
            catch (System.Exception ex)
            {
                string log = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(log);
            }
        }

        /// <summary>
        /// Bare filter string of the last query, always ending in currPage=...; constructReqMsg
        /// depends on it to ask for other pages with the same filters, and it stays empty until the
        /// first query.
        /// </summary>
        string preQueText = "";
        /// <summary>
        /// Rows whose check box is ticked, each held once; the check box handlers keep it in step
        /// with the grid, and it is cleared on every new query and after a cancel batch is sent.
        /// </summary>
        public List<DataRowView> selectedItems = new List<DataRowView>();

        private void query_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string prodId = "";
                string orderStatus = "";
                string entrType = "";
                string orderType = "";
                string startDate = "";
                string endDate = "";
                string tradeUser = "";
                string currPage = "";

                // Each filter adds a "key=value," piece only when it is set, so unset filters are
                // simply absent; for example product P1 with no other filter, no dates and a
                // branch type other than 01 or 02 gives "prodId=P1,currPage=1".
                string prodId1 = prod_Id.Text.ToString();
                // The product filter reads the combo's text rather than SelectedValue, and it is
                // skipped while the text is the literal "请选择".
                if (prodId1 != "请选择")
                {
                    prodId = "prodId=" + prodId1 + ",";
                }

                // In these combos the value "-1" means no filter. A null SelectedValue makes
                // ToString throw, and the catch then logs it and sends no request.
                string orderStatus1 = order_Status.SelectedValue.ToString();
                if (orderStatus1 != "-1")
                {
                    orderStatus = "orderStatus=" + orderStatus1 + ",";
                }

                string entrType1 = entr_Type.SelectedValue.ToString();
                if (entrType1 != "-1")
                {
                    entrType = "entrType=" + entrType1 + ",";
                }

                string orderType1 = order_Type.SelectedValue.ToString();
                if (orderType1 != "-1")
                {
                    orderType = "orderType=" + orderType1 + ",";
                }

                // A nullable DateTime with no value prints as an empty string, so this only checks
                // that a date was picked; picked dates go out as yyyyMMdd.
                if (start_Date.SelectedDate.ToString() != "")
                {
                    startDate = "startDate=" + start_Date.SelectedDate.Value.ToString("yyyyMMdd") + ",";
                }

                if (end_Date.SelectedDate.ToString() != "")
                {
                    endDate = "endDate=" + end_Date.SelectedDate.Value.ToString("yyyyMMdd") + ",";
                }

                // Branch type "01" uses the user picked in tradeUserCode, and only if its text is
                // not empty. "02" always uses CommonData.UserCode, because its combo holds just a
                // display name, and any other branch type sends no user.
                if (CommonData.branchType == "01")
                {
                    if (tradeUserCode.Text != "")
                    {
                        tradeUser = "tradeUserCode=" + tradeUserCode.SelectedValue.ToString() + ",";
                    }
                }
                else if (CommonData.branchType == "02")
                {
                    tradeUser = "tradeUserCode=" + CommonData.UserCode + ",";
                }

                // currPage must stay the last piece, because constructReqMsg replaces everything
                // from "currPage" to the end of the string.
                currPage = "currPage=1";

                // A new result set makes rows ticked earlier stale, so the selection is dropped
                // here.
                selectedItems.Clear();

                string reqString = prodId + orderStatus + entrType + orderType + startDate + endDate + tradeUser + currPage;

                // The filter string is stored before the header is added, so page requests can
                // wrap it in a fresh header through getBusinessHead.
                this.preQueText = reqString;
                reqString = DataParse.getBusinessHead("G402", reqString, true, "");

                CommonData.asyncs.Send(reqString);
                // After sending, setStatusFirstPage and resetGotoPage are called on the pager.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    this.pageDivisionControl.setStatusFirstPage();
                }));
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    this.pageDivisionControl.resetGotoPage();
                }));

            }
            catch (System.Exception ex)
            {
                string log = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(log);
            }

        }

        /// <summary>
        /// Closes this view by passing its code "G402" to DataParse.CloseComponent.
        /// </summary>
        private void cancle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataParse.CloseComponent("G402");
            }
            catch (System.Exception ex)
            {
                string log = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(log);
            }
        }

        /// <summary>
        /// Reports a failed query reply. Any x39 other than "00000000" shows a message with the
        /// text listed for that code in CommonData.errorInfoDic, or with no detail if the code is
        /// not listed; the type argument is not used.
        /// </summary>
        public void Refresh(string x39, string type)
        {
            try
            {
                if (x39 != "00000000")
                {
                    string str = "";
                    if (CommonData.errorInfoDic.ContainsKey(x39))
                    {
                        str = CommonData.errorInfoDic[x39];
                    }
                    MessageBox.Show("资金划转流水查询失败: " + str, "提示");
                }
            }
            catch (System.Exception ex)
            {
                string log = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(log);
            }
        }

        /// <summary>
        /// Sends one cancel request per ticked row after an OK/Cancel prompt. Nothing is sent when
        /// no row is ticked or when the user does not press OK.
        /// </summary>
        private void revoke_Click_1(object sender, RoutedEventArgs e)
        {
            

            try
            {
                int size = selectedItems.Count();
                if (size == 0)
                {
                    MessageBox.Show("请选择需要撤销的报单项!", "提示");
                    return;
                }
                MessageBoxResult result = MessageBox.Show("确定撤单？", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question);
                if (result != MessageBoxResult.OK)
                {
                    return;
                }

                for (int i = 0; i < size; i++)
                {
                    // The row's ENTRID goes out as entrNo, and its ENTRTYPE picks the message
                    // code: "7" gives G304, "8" gives G306, and anything else gives G302.
                    string entrStr = "entrNo=" + selectedItems[i]["ENTRID"].ToString();

                    string entrType = selectedItems[i]["ENTRTYPE"].ToString();
                    // Each request gets a fresh UUID, which is recorded in CommonData.MsgUniqueMap
                    // against "G402WinObj" before the message is sent.
                    string uuid = DataParse.getUUID();
                    string str = "";
                    if (entrType == "7")//转换
                    {
                        str = DataParse.getBusinessHead("G304", entrStr, true, uuid);
                    }
                    else if (entrType == "8")//赎回
                    {
                        str = DataParse.getBusinessHead("G306", entrStr, true, uuid);
                    }
                    else
                    {
                        str = DataParse.getBusinessHead("G302", entrStr, true, uuid);
                    }

                    CommonData.MsgUniqueMap.Add(uuid, "G402WinObj");
                    CommonData.asyncs.Send(str);
                }
                // If a send throws partway through, this line is skipped, so the remaining rows
                // are not sent and all rows stay selected.
                selectedItems.Clear();
            }
            catch (System.Exception ex)
            {
                string log = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(log);
            }
            
        }

        /// <summary>
        /// Records the check box's own row, once.
        /// </summary>
        private void chk_Checked_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // A sender that is not a FrameworkElement, or whose DataContext is not a
                // DataRowView, gives a null row and is ignored.
                FrameworkElement fe = sender as FrameworkElement;
                DataRowView row = fe == null ? null : fe.DataContext as DataRowView;
                if (row != null && !selectedItems.Contains(row))
                {
                    selectedItems.Add(row);
                }
                
            }
            catch (System.Exception ex)
            {
                string log = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(log);
            }


        }

        private void chk_Unchecked_1(object sender, RoutedEventArgs e)
        {
            try
            {
                FrameworkElement fe = sender as FrameworkElement;
                // Removing null, or a row that is not in the list, leaves the list as it is, so
                // stray Unchecked events change nothing.
                selectedItems.Remove(fe == null ? null : fe.DataContext as DataRowView);
                
            }
            catch (System.Exception ex)
            {
                string log = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(log);
            }
        }

        /// <summary>
        /// Repeats the last query for another page. Everything from "currPage" to the end of
        /// preQueText is swapped for the new page, so "prodId=P1,currPage=1" with "3" becomes
        /// "prodId=P1,currPage=3", and then a fresh G402 header is added before sending. Before any
        /// query preQueText is empty, IndexOf returns -1 and Substring throws, so only a log entry
        /// results.
        /// </summary>
        public void constructReqMsg(string currentPageNo)
        {
            try
            {
                string preQueTextLast = this.preQueText.Substring(this.preQueText.IndexOf("currPage"));
                string queryTextModified = preQueText.Replace(preQueTextLast, "currPage=" + currentPageNo);
                queryTextModified = DataParse.getBusinessHead("G402", queryTextModified, true, "");
                CommonData.asyncs.Send(queryTextModified);
            }
            catch (System.Exception ex)
            {             
                string log = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(log);
            }
        }

        /// <summary>
        /// Passes the page counts to the pager through the application dispatcher, so callers on
        /// other threads reach the UI thread; the strings are forwarded unchanged.
        /// </summary>
        public void RefreshPage(string currentRecordsCount, string totalRecordsCount, string totalPageNo)
        {
            try
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    this.pageDivisionControl.setStatus(currentRecordsCount, totalRecordsCount, totalPageNo);
                }));

            }
            catch (System.Exception ex)
            {
                string log = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(log);
            }
        }

        /// <summary>
        /// Handles replies to cancel requests, taking the first four characters of field X03 as the
        /// message code. G302, G304 and G306 replies with an X39 other than "00000000" show the
        /// failure text from errorInfoDic. BG32, BG36 and BG40 replies carry localOrderNo and
        /// orderStatus, which update the matching grid row.
        /// </summary>
        public void UpdateData(string msg)
        {
            try
            {
                string localOrderNo = "";
                string orderStatus = "";
               
                string s1 = DataParse.getField("X03", msg);
                // An X03 shorter than four characters makes Substring throw, and the catch logs
                // it.
                string s2 = s1.Substring(0, 4);
                if (s2 == "G302" || s2 == "G304" || s2 == "G306")
                {
                    string X39 = DataParse.getField("X39", msg);
                    if (X39 != "00000000")
                    {

                        string str = "";
                        if (CommonData.errorInfoDic.ContainsKey(X39))
                        {
                            str = CommonData.errorInfoDic[X39];
                        }
                        MessageBox.Show("撤单失败: " + str, "提示");
                    }
                }

                if (s2 == "BG32" || s2 == "BG36" || s2 == "BG40")//撤单、转出和赎回成功返回
                {
                    if (s2 == "BG32")
                    {
                        localOrderNo = DataParse.getField("localOrderNo", msg);
                        orderStatus = DataParse.getField("orderStatus", msg);

                    }
                    else if (s2 == "BG36" || s2 == "BG40")
                    {
                        localOrderNo = DataParse.getField("localOrderNo", msg);
                        orderStatus = DataParse.getField("orderStatus", msg);
                    }

                    // Single quotes are doubled to fit the DataTable filter syntax, so A'1 becomes
                    // ENTRID='A''1'. When no row matches nothing changes, and when several match
                    // only the first gets the new ORDERSTAT.
                    DataRow[] dr = CommonData.G402Data.Select("ENTRID='" + localOrderNo.Replace("'", "''") + "'");
                    DataRow drowItem = null;
                    if (dr.Length == 0)
                    {
                        return;
                    }
                    if (dr.Length != 0)
                    {
                        drowItem = dr[0];
                        drowItem["ORDERSTAT"] = orderStatus;
                    }
                }
            }
            catch (System.Exception ex)
            {
                string log = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(log);
            }
        }

        /// <summary>
        /// Fills the user combo and the default dates on load. Branch type "01" lists
        /// CommonData.G418Data, showing CLIENTABBR with USERCODE as the value. "02" holds a single
        /// styled item with CommonData.tradeCusName, which is selected at once.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (CommonData.branchType == "01")
                {
                    tradeUserCode.ItemsSource = CommonData.G418Data.DefaultView;
                    tradeUserCode.DisplayMemberPath = "CLIENTABBR";
                    tradeUserCode.SelectedValuePath = "USERCODE";
                }
                else if (CommonData.branchType == "02")
                {
                    tradeUserCode.Items.Clear();
                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Content = CommonData.tradeCusName;
                    comboBoxItem.Style = (Style)this.FindResource("ComboBoxItemStyle");
                    tradeUserCode.Items.Add(comboBoxItem);
                    tradeUserCode.SelectedIndex = 0;
                }

                // Both dates default to SHGtradeDate parsed as yyyyMMdd, and fall back to today's
                // date when it is empty or does not parse. The inner catch keeps a bad date string
                // from jumping to the outer log and leaving the dates unset.
                if (CommonData.SHGtradeDate != "")
                {
                    try
                    {
                        var SHGtradedate = DateTime.ParseExact(CommonData.SHGtradeDate, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                        start_Date.SelectedDate = SHGtradedate;
                        end_Date.SelectedDate = SHGtradedate;
                    }
                    catch (System.Exception)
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
                string log = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(log);
            }
       

        }
		
		
    }
}
