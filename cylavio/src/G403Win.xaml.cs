/*
 * Queries records page by page, filtered by product, entry number, entry type, date range and
 * user, and shows them in a grid bound to CommonData.G403Data. query_Click builds a
 * comma-separated filter string that ends in currPage=1, keeps it in preQueText and sends it as a
 * G403 business message through CommonData.asyncs. constructReqMsg resends the same filters with
 * another page number. Refresh shows an error for a failed reply code, RefreshPage passes page
 * counts to the pager, and every handler catches all exceptions and logs them at Debug level.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using log4net;

using Xceed.Wpf.AvalonDock;

namespace cylavio
{
    /// <summary>
    /// G403Win.xaml 的交互逻辑
    /// </summary>
    public partial class G403Win : UserControl
    {
        /// <summary>
        /// Binds the grid and the product and entry-type combos to shared CommonData tables. Entry
        /// types come from entrTypeData_A, with NAME shown and VALUE used, and any failure is only
        /// logged.
        /// </summary>
        public G403Win()
        {
            try
            {
                InitializeComponent();

                resultList.ItemsSource = CommonData.G403Data.DefaultView;

                prod_Id.ItemsSource = CommonData.G101Data_A.DefaultView;
                prod_Id.DisplayMemberPath = "PRODID";
                prod_Id.SelectedValuePath = "PRODID";

                entr_Type.ItemsSource = CommonData.entrTypeData_A.DefaultView;
                entr_Type.DisplayMemberPath = "NAME";
                entr_Type.SelectedValuePath = "VALUE";

                pageDivisionControl.container = this;

            }
            catch (System.Exception ex)
            {
                string log = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(log);
            }
        }

        /// <summary>
        /// Bare filter string of the last query, ending in currPage=...; constructReqMsg needs it,
        /// and it stays empty until the first query.
        /// </summary>
        string preQueText = "";

        private void query_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string prodId = "";
                string entrId = "";
                string entrType = "";
                string startDate = "";
                string endDate = "";
                string tradeUser = "";
                string currPage = "";

                // The product filter reads SelectedValue, so with no product selected ToString
                // throws and the catch logs it without sending. The "请选择" comparison only matters
                // when that literal is the selected value.
                string prodId1 = prod_Id.SelectedValue.ToString();
                if (prodId1 != "请选择")
                {
                    prodId = "prodId=" + prodId1 + ",";
                }

                // The entry number is sent exactly as typed, without trimming, so 123 gives
                // "entrId=123,"; an empty box adds no filter.
                entrId = entr_Id.Text;
                if (entrId != "")
                {
                    entrId = "entrId=" + entrId + ",";
                }

                string entrType1 = entr_Type.SelectedValue.ToString();
                if (entrType1 != "-1")
                {
                    entrType = "entrType=" + entrType1 + ",";
                }

                // A nullable DateTime with no value prints as "", so only picked dates are sent,
                // formatted as yyyyMMdd.
                if (start_Date.SelectedDate.ToString() != "")
                {
                    startDate = "startDate=" + start_Date.SelectedDate.Value.ToString("yyyyMMdd") + ",";
                }

                if (end_Date.SelectedDate.ToString() != "")
                {
                    endDate = "endDate=" + end_Date.SelectedDate.Value.ToString("yyyyMMdd") + ",";
                }

                // Branch type "01" uses the user chosen in the combo if its text is not empty,
                // "02" always uses CommonData.UserCode, and any other type sends no user.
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
                // currPage must stay last, because constructReqMsg swaps out everything from
                // "currPage" onward.
                currPage = "currPage=1";

                string reqString = prodId + entrId + entrType + startDate + endDate + tradeUser + currPage;
                this.preQueText = reqString;
                reqString = DataParse.getBusinessHead("G403", reqString, true, "");
               
                CommonData.asyncs.Send(reqString);
                
                // After a new query, setStatusFirstPage and resetGotoPage are called on the pager.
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

        private void cancle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataParse.CloseComponent("G403");
            }
            catch (System.Exception ex)
            {
                string log = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(log);
            }
        }

        /// <summary>
        /// Any x39 except "00000000" shows a failure message with the text listed for that code in
        /// errorInfoDic, or with no detail if the code is not listed; type is not used.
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
                    MessageBox.Show("成交单流水明细查询失败: " + str, "提示");
                }
            }
            catch (System.Exception ex)
            {
                string log = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(log);
            }
        }

        /// <summary>
        /// Rebuilds the last query for a new page, so "entrId=5,currPage=1" with "2" becomes
        /// "entrId=5,currPage=2", and then a new G403 header is added. With no earlier query,
        /// IndexOf gives -1 and Substring throws, so only a log entry results.
        /// </summary>
        public void constructReqMsg(string currentPageNo)
        {
            try
            {
                string preQueTextLast = this.preQueText.Substring(this.preQueText.IndexOf("currPage"));
                string queryTextModified = preQueText.Replace(preQueTextLast, "currPage="+ currentPageNo);
                queryTextModified = DataParse.getBusinessHead("G403", queryTextModified, true, "");
                CommonData.asyncs.Send(queryTextModified);
            }
            catch (System.Exception ex)
            {             
                string log = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(log);
            }
        }

        /// <summary>
        /// Forwards the counts to the pager through the application dispatcher, so callers on other
        /// threads reach the UI thread.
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
        /// Branch type "01" lists G418Data in the user combo, showing CLIENTABBR with USERCODE as
        /// the value, and "02" holds one styled item with tradeCusName. Both dates then default to
        /// SHGtradeDate read as yyyyMMdd, or to today's date when it is empty.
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

                if (CommonData.SHGtradeDate != "")
                {
                    // The inner catch keeps a malformed date string from ending the handler early,
                    // so both dates still get today's value.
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
