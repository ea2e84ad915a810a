/*
 * Runs a paged query filtered by product and date range, sent with business code G408; the result
 * list is bound to CommonData.G408Data and the product list to CommonData.Type02Contractes.
 * query_Click sends page 1 and keeps the request body in preQueText; constructReqMsg resends it
 * for another page, and RefreshPage passes the server's counts to pageDivisionControl on the UI
 * thread. constructReqMsg needs a query to have been sent first, and Refresh reports only failure
 * codes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace cylavio
{
    public partial class G408Win
    {
        /// <summary>
        /// Last request body without the business head, ending in "currPage=N"; it is empty until
        /// query_Click first runs.
        /// </summary>
        private string preQueText = "";

        /// <summary>
        /// G408构造
        /// </summary>
        public G408Win()
        {
            try
            {
                InitializeComponent();
                resultList.ItemsSource = CommonData.G408Data.DefaultView;

                // PRODID is both shown and used as the selected value, so the value sent is the
                // text the user sees.
                prod_Id.ItemsSource = CommonData.Type02Contractes.DefaultView;
                prod_Id.DisplayMemberPath = "PRODID";
                prod_Id.SelectedValuePath = "PRODID";

                // Gives the paging control a reference to this window.
                pageDivisionControl.container = this;
            }
            catch (Exception ex)
            {
                string exInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(exInfo);
            }
        }



        /// <summary>
        /// G408查询
        /// </summary>
        private void query_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string prodId = "";
                string startDate = "";
                string endDate = "";
                string CurrPage = "";

                // With nothing selected, SelectedValue is null and ToString throws into the catch,
                // so nothing is sent.
                string strIP = prod_Id.SelectedValue.ToString();
                // A value equal to "请选择" leaves prodId out, so the request carries no product
                // filter.
                if (strIP != "请选择")
                {
                    prodId = "prodId="+strIP +",";
                }
                // An unset picker gives "" from the nullable's ToString and leaves its date key
                // out.
                if (start_Date.SelectedDate.ToString() != "")
                {
                    startDate = "startDate="+start_Date.SelectedDate.Value.ToString("yyyyMMdd")+",";
                }
                if (end_Date.SelectedDate.ToString() != "")
                {
                    endDate = "endDate="+end_Date.SelectedDate.Value.ToString("yyyyMMdd")+",";
                }
                // Integer concatenation gives "currPage=1"; it must stay the last pair for
                // constructReqMsg.
                CurrPage = "currPage=" + 1;//初次查询只查第1页。

                // An example result is "prodId=…,startDate=…,endDate=…,currPage=1".
                string strABC=prodId+startDate+endDate+CurrPage;

                preQueText = strABC;
                strABC = DataParse.getBusinessHead("G408", strABC, true, "");    //获得完整的发送字符串
                CommonData.asyncs.Send(strABC);

                // Runs on the UI thread after sending, returning the paging control to page one
                // and clearing its goto box.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    pageDivisionControl.setStatusFirstPage();//发起查询，状态归于首页。
                }));
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    pageDivisionControl.resetGotoPage();//重置GOTO框
                }));
             
            }
            catch (Exception ex)
            {
                string exInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(exInfo);
            }
        }

        private void cancle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataParse.CloseComponent("G408");
                
            }
            catch (Exception ex)
            {
                string exInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(exInfo);
            }
        }

        /// <summary>
        /// 根据服务器端返回的X39公共应答体的值来刷新界面
        /// </summary>
        /// <param name="x39"></param>
        /// <param name="type"></param>
        public void Refresh(string x39, string type)
        {
            try
            {
                //X39公共应答体：只在出错时才有
                //00000000：成功
                //其余：查表errorInfoDic，获取错误原因
                if (x39 != "00000000")
                {
                    string reason = "";
                    if (CommonData.errorInfoDic.ContainsKey(x39))
                    {
                        reason = CommonData.errorInfoDic[x39];
                    }
                    MessageBox.Show("递延费率查询失败: " + reason, "提示");
                }
            }
            catch (Exception ex)
            {
                string exInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(exInfo);
            }
        }


        /// <summary>
        /// 再次构造当前查询语句
        /// </summary>
        /// <param name="currentPageNo">要查的目标页数</param>
        public void constructReqMsg(string currentPageNo)
        {
            try
            {
                // Everything from "currPage" to the end is swapped for the requested page; before
                // any query, IndexOf gives -1, Substring throws and the error is logged.
                string oldPages = preQueText.Substring(preQueText.IndexOf("currPage"));
                string newQueryRequest = preQueText.Replace(oldPages, "currPage=" + currentPageNo);
                newQueryRequest = DataParse.getBusinessHead("G408", newQueryRequest, true, "");    //获得完整的发送字符串
                CommonData.asyncs.Send(newQueryRequest);
            }
            catch (Exception ex)
            {
                string exInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(exInfo);
            }
        }

        public void RefreshPage(string currentRecordsCount, string totalRecordsCount, string totalPageNo)
        {
            try
            {
                // Invoke moves the status update onto the UI thread, so this can be called from a
                // non-UI thread.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    pageDivisionControl.setStatus(currentRecordsCount, totalRecordsCount, totalPageNo);
                }));
            }
            catch (Exception ex)
            {
                string exInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(exInfo);
            }
        }

        /// <summary>
        /// There is no outer try here; only a failure to parse the date is caught, and the pickers
        /// then show today's date.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (CommonData.SHGtradeDate != "")
            {
                try
                {
                    // The stored trade date must be exactly yyyyMMdd, or the catch sets today's
                    // date instead.
                    DateTime dt = DateTime.ParseExact(CommonData.SHGtradeDate, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                    start_Date.SelectedDate = dt;
                    end_Date.SelectedDate = dt;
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
    }
}
