/*
 * Queries historical settlement prices by product and date range, with server-side paging.
 * query_Click builds the G409 request body and always starts at page 1. It stores the body in
 * preQueText, sends it over CommonData.asyncs and resets the pager. The pager gets a reference to
 * this control. constructReqMsg reuses the stored body with a different page number, so a page
 * request only works after a query has been made. Result rows are bound from CommonData.G409Data.
 * RefreshPage and Refresh update the pager status and report failure codes, and Refresh shows a
 * dialog only on failure.
 */
using System;

using System.Windows;
using System.Windows.Forms;

using System.Windows.Controls;


namespace cylavio
{
    /// <summary>
    /// G409Win.xaml 的交互逻辑
    /// </summary>
    public partial class G409Win : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// The last query body sent, ending in "currPage=N". It stays empty until the first query.
        /// </summary>
        private string preQueText = "";

        public G409Win()
        {
            try
            {
                InitializeComponent();
                // The grid binds to the DefaultView of the shared table CommonData.G409Data, so
                // rows placed there appear without further code in this class.
                this.resultList.ItemsSource = CommonData.G409Data.DefaultView;
                // The product list comes from the DefaultView of CommonData.G101Data_A.
                this.prod_Id.ItemsSource = CommonData.G101Data_A.DefaultView;
                this.prod_Id.DisplayMemberPath = "PRODID";
                // With both paths set to PRODID, SelectedValue is the product id itself, which
                // query_Click puts into the request.
                this.prod_Id.SelectedValuePath = "PRODID";
                // The pager gets a reference to this control.
                this.pageDivisionControl.container = this;

            }
            catch (Exception ex)
            {
                string sError = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sError);
            }
        }

        private void query_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string tempProdId = "";
                string strTempSDate = "";
                string strTempEDate = "";
                string strpage = "";
                // A null SelectedValue throws here. The catch then logs it and no request is sent.
                string strInquireCondition = this.prod_Id.SelectedValue.ToString();//查询条件
                // 请选择 means no product filter, so the prodId pair is left out of the body.
                if (strInquireCondition != "请选择")
                {
                    tempProdId = "prodId=" + strInquireCondition + ",";
                }

                // SelectedDate is a nullable DateTime whose ToString gives "" when no date is
                // picked, so this test detects an empty picker.
                if (this.start_Date.SelectedDate.ToString() != "")
                {
                    // Dates are written as yyyyMMdd, each pair followed by a comma because
                    // currPage always comes last.
                    strTempSDate = "startDate=" + start_Date.SelectedDate.Value.ToString("yyyyMMdd") + ",";
                }
                if (this.end_Date.SelectedDate.ToString() != "")
                {
                    strTempEDate = "endDate=" + end_Date.SelectedDate.Value.ToString("yyyyMMdd") + ",";
                }

                // A new query always asks for page 1; other pages go through constructReqMsg.
                strpage= "currPage=1";

                // Example: product P1 with no dates gives "prodId=P1,currPage=1", and no filters
                // at all gives just "currPage=1".
                string strReqData = tempProdId + strTempSDate + strTempEDate + strpage;

                // The body is saved before the header is added, so constructReqMsg works on the
                // plain key=value text.
                preQueText = strReqData;
                // Unlike the password screens, this call passes true as the third argument.
                strReqData = DataParse.getBusinessHead("G409", strReqData, true,"");

                CommonData.asyncs.Send(strReqData);

                // Invoke runs the delegate on the UI thread. Since a click handler already runs
                // there, the call completes before the next line.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    this.pageDivisionControl.setStatusFirstPage();
                }));

                // The pager's page-jump input is reset after each new query.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    this.pageDivisionControl.resetGotoPage();
                }));
            }
            catch (Exception ex)
            {
                string sError = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sError);
            }

        }

        private void cancle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataParse.CloseComponent("G409");
            }
            catch (Exception ex)
            {
                string sError = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sError);
            }
        }

        //刷新
        public void Refresh(string x39, string type)
        {
            try
            {
                // Only failures are handled here; a success code of "00000000" does nothing in
                // this method.
                if (x39 != "00000000")
                {
                    string strTempResult = "";
                    if (CommonData.errorInfoDic.ContainsKey(x39))
                    {
                        strTempResult = CommonData.errorInfoDic[x39];
                    }
                    System.Windows.MessageBox.Show("历史结算价查询失败: " + strTempResult, "提示");
                    // An unknown code leaves the reason empty, so the dialog text stops right
                    // after the colon.
                    return;
                }
            }
            catch (Exception ex)
            {
                string sError = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sError);
            }
        }

        //发送分页查询请求报文
        public void constructReqMsg(string currentPageNo)
        {
            try
            {
                // Takes the text from "currPage" to the end. Since currPage is always last, this
                // is the whole page pair. Before any query, preQueText is empty, IndexOf returns
                // -1 and Substring throws, so the catch logs it and nothing is sent.
                string replaceStr = preQueText.Substring(preQueText.IndexOf("currPage"));
                // Example: "prodId=P1,currPage=1" with page "3" becomes "prodId=P1,currPage=3".
                // preQueText itself keeps page 1.
                string strReqBeforeData = preQueText.Replace(replaceStr, "currPage=" + currentPageNo);
                strReqBeforeData = DataParse.getBusinessHead("G409", strReqBeforeData, true, "");

                // The header is added the same way as in query_Click, so page requests carry the
                // same filters as the original query.
                CommonData.asyncs.Send(strReqBeforeData);
            }
            catch (Exception ex)
            {
                string sError = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sError);
            }
        }

        public void RefreshPage(string currentRecordsCount, string totalRecordsCount, string totalPageNo)
        {
            try
            {
                // The update is marshalled to the UI thread, so this method can be called from a
                // non-UI thread.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    this.pageDivisionControl.setStatus(currentRecordsCount, totalRecordsCount, totalPageNo);
                }));
            }
            catch (Exception ex)
            {
                string sError = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sError);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Both pickers default to the same day, so the first query covers a single date.
            if (CommonData.SHGtradeDate != "")
            {
                          
                try
                {
                    // SHGtradeDate must be exactly eight digits in yyyyMMdd form. Any other text
                    // makes ParseExact throw, and the catch falls back to today.
                    DateTime dt = DateTime.ParseExact(CommonData.SHGtradeDate, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                    this.start_Date.SelectedDate = dt;
                    this.end_Date.SelectedDate = dt;
                }
                catch (Exception )
                {
                    this.start_Date.SelectedDate = DateTime.Now;
                    this.end_Date.SelectedDate = DateTime.Now;
                }
            }
            else
            {
                // With no trade date set, both pickers fall back to the local current date.
                this.start_Date.SelectedDate = DateTime.Now;
                this.end_Date.SelectedDate = DateTime.Now;
            }
           
        }
    }
}
