/*
 * Runs a paged query filtered by transfer direction, date range and trading user, sent with
 * business code G401; the result list is bound to CommonData.G401Data. query_Click builds the
 * request body for page 1, keeps it in preQueText, sends it and resets pageDivisionControl.
 * constructReqMsg later resends that saved body with a different page number, and RefreshPage
 * passes the server's counts to the paging control on the UI thread. A query must have been sent
 * before constructReqMsg can build anything. Refresh handles only failure codes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace cylavio
{
    public partial class G401Win
    {
        /// <summary>
        /// Last request body without the business head; it always ends with "currPage=N" once a
        /// query has run, and stays empty before that.
        /// </summary>
        private string preQueText = "";

        /// <summary>
        /// G401构造
        /// </summary>
        public G401Win()
        {
            try
            {
                InitializeComponent();
                // The list shows the shared table's default view, so rows added to
                // CommonData.G401Data appear without further code here.
                resultList.ItemsSource = CommonData.G401Data.DefaultView;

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
        /// G401查询
        /// </summary>
        private void query_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string  transDirctionStr = "";
                string  startDate = "";
                string  endDate = "";
                string tradeUserCodeStr = "";
                string CurrPage = "";

                // Any item other than "入金" or "出金" leaves transWay out, so the request carries no
                // direction filter.
                string transDir = (transDirction.SelectedItem as ComboBoxItem).Content.ToString();
                if (transDir == "入金")
                {
                    transDirctionStr = "transWay=1,";
                }
                else if (transDir == "出金")
                {
                    transDirctionStr = "transWay=2,";
                }
               
               
                // A nullable DateTime with no value gives "" from ToString, so an unset picker
                // leaves its date key out; a set date is sent as yyyyMMdd digits.
                if (sDate.SelectedDate.ToString() != "")
                {
                     startDate = "startDate="+sDate.SelectedDate.Value.ToString("yyyyMMdd")+",";
                }
                if (eDate.SelectedDate.ToString() != "")
                {
                     endDate = "endDate="+eDate.SelectedDate.Value.ToString("yyyyMMdd")+",";
                }
                // For branch type "01" the user is taken from the list; for "02" it is always the
                // logged-in CommonData.UserCode, whatever the combo shows; for any other type no
                // user key is sent.
                if (CommonData.branchType == "01")
                {
                    if (tradeUserCode.Text!="")
                    {
                        // SelectedValue is the USERCODE column bound in UserControl_Loaded; text
                        // that matches no item leaves it null, which throws and is logged.
                        tradeUserCodeStr = "tradeUserCode=" + tradeUserCode.SelectedValue.ToString() + ",";
                    }
                    
                }
                else if (CommonData.branchType == "02")
                {
                    tradeUserCodeStr = "tradeUserCode=" + CommonData.UserCode + ",";
                }
                // currPage must stay the last pair, because constructReqMsg cuts from "currPage"
                // to the end of the string.
                CurrPage = "currPage=1";//初次查询只查第1页。

                // An example result is
                // "transWay=1,startDate=…,endDate=…,tradeUserCode=…,currPage=1"; omitted filters
                // add nothing, and no stray commas are left.
                string strABC = transDirctionStr + startDate + endDate+ tradeUserCodeStr+ CurrPage;

                // Saved before the head is added, so page requests can rebuild the full message
                // with getBusinessHead.
                preQueText = strABC;

                strABC = DataParse.getBusinessHead("G401", strABC, true, "");    //获得完整的发送字符串
                CommonData.asyncs.Send(strABC);

                // Dispatcher.Invoke runs the call on the UI thread and waits for it; the paging
                // state is reset only after the request has been sent.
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

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataParse.CloseComponent("G401");
                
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
                    MessageBox.Show("委托流水明细查询失败: " + reason, "提示");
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
                // With the saved text "transWay=1,currPage=1" and page "3", oldPages is
                // "currPage=1" and the new body is "transWay=1,currPage=3". With no earlier query,
                // IndexOf returns -1, Substring throws and nothing is sent.
                string oldPages = preQueText.Substring(preQueText.IndexOf("currPage"));
                string newQueryRequest = preQueText.Replace(oldPages, "currPage=" + currentPageNo);
                newQueryRequest = DataParse.getBusinessHead("G401", newQueryRequest, true, "");    //获得完整的发送字符串
                CommonData.asyncs.Send(newQueryRequest);
            }
            catch (Exception ex)
            {
                string exInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(exInfo);
            }
        }

        /// <summary>
        /// The three counts go to the paging control as strings; Invoke lets this be called from a
        /// non-UI thread.
        /// </summary>
        public void RefreshPage(string currentRecordsCount, string totalRecordsCount, string totalPageNo)
        {
            try
            {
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

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                //以前教训--绑定数据源写在页面初始化之前，导致每次运行都报错
                //加载用户列表
                if (CommonData.branchType == "01")
                {
                    // Branch "01" lists users from CommonData.G418Data, showing CLIENTABBR and
                    // giving USERCODE as the value that query_Click sends.
                    tradeUserCode.ItemsSource = CommonData.G418Data.DefaultView;
                    tradeUserCode.DisplayMemberPath = "CLIENTABBR";
                    tradeUserCode.SelectedValuePath = "USERCODE";
                }
                else if (CommonData.branchType == "02")
                {
                    // Branch "02" shows a single item with the customer name; query_Click never
                    // reads it and sends CommonData.UserCode instead.
                    tradeUserCode.Items.Clear();
                    ComboBoxItem abc = new ComboBoxItem();
                    abc.Content = CommonData.tradeCusName;
                    abc.Style = (Style)FindResource("ComboBoxItemStyle");
                    tradeUserCode.Items.Add(abc);
                    tradeUserCode.SelectedIndex = 0;
                }

                //加载交易日期
                if (CommonData.SHGtradeDate != "")
                {
                    try
                    {
                        // Both pickers start on the stored trade date (yyyyMMdd); if it fails to
                        // parse, or is empty, they fall back to today's date.
                        DateTime dt = DateTime.ParseExact(CommonData.SHGtradeDate, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                        sDate.SelectedDate = dt;
                        eDate.SelectedDate = dt;
                    }
                    catch (Exception)
                    {
                        sDate.SelectedDate = DateTime.Now;
                        eDate.SelectedDate = DateTime.Now;
                    }
                   
                }
                else
                {
                    sDate.SelectedDate = DateTime.Now;
                    eDate.SelectedDate = DateTime.Now;
                }


            }
            catch (Exception ex)
            {
                string exInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(exInfo);
            }
        }
    }
}
