/*
 * Searches pickup records with G505, pages through the results, and revokes a selected or typed
 * pickup request with G503, all as comma-separated key=value strings sent through
 * CommonData.asyncs. query_Click builds the filter ending in currPage=1 and keeps it in
 * preQueText; constructReqMsg later resends that filter with another page number, and RefreshPage
 * pushes the record and page counts to the pager. Selecting a grid row stores its request number
 * and row in selTakeAppId and drv, which revoke_Click and the G503 branch of Refresh use, and a
 * new search clears both. Refresh uses its type argument to tell the two response kinds apart.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using cylavio;
using System.Data;
using System.Globalization;

namespace cylavio
{
    /// <summary>
    /// G505Win.xaml 的交互逻辑
    /// </summary>
    public partial class G505Win : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// preQueText holds the last query body without its header, ending in currPage; it stays
        /// empty until the first search.
        /// </summary>
        private string preQueText = "";
        private string selTakeAppId = "";//选中记录的提货流水号
        /// <summary>
        /// The selected row is kept so that a successful revoke can update its state in the grid
        /// without another query.
        /// </summary>
        private DataRowView drv = null;
        public G505Win()
        {
            try
            {
                InitializeComponent();

                // The grid shows the shared CommonData.G505Data table; the state box shows NAME
                // and yields VALUE, which query_Click sends as takeStateId.
                resultList.ItemsSource = CommonData.G505Data.DefaultView;
                take_StateId.ItemsSource = CommonData.TakeStateDataId.DefaultView;
                take_StateId.DisplayMemberPath = "NAME";
                take_StateId.SelectedValuePath = "VALUE";
                // The pager is handed a reference to this control.
                pageDivisionControl.container = this;
            }
            catch (Exception ex)
            {
                string strErr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(strErr);
            }
        }

        //查询程序
        private void query_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string strTakeAppId = "";
                string strTakeMan = "";
                string strRequTime = "";
                string strTakeStateId = "";
                string strTUserCode = "";
                string strCurrPage = "";

                // Each filter is empty or "key=value,"; for example, a holder of "A" gives
                // "takeMan=A,".
                strTakeAppId = take_AppId.Text == "" ? "" : "takeAppId=" + take_AppId.Text + ",";
                strTakeMan = take_Man.Text == "" ? "" : "takeMan=" + take_Man.Text + ",";
                // With no date chosen, the null SelectedDate prints as "", so the date filter is
                // left out; otherwise the date is sent as yyyyMMdd.
                strRequTime = requ_Time.SelectedDate.ToString() == "" ? "" : "requTime=" + requ_Time.SelectedDate.Value.ToString("yyyyMMdd") + ",";
                // A state value of "-1" sends no state filter. With no state selected,
                // SelectedValue is null, and the exception ends the handler before sending.
                string strstate = take_StateId.SelectedValue.ToString();
                if (strstate != "-1")
                {
                    strTakeStateId = "takeStateId=" + strstate + ",";
                }
                strTUserCode = "";
                if (CommonData.branchType == "01")
                {
                    if (tradeUserCode.Text != "")
                        strTUserCode = "tradeUserCode=" + tradeUserCode.SelectedValue.ToString() + ",";
                }
                else if (CommonData.branchType == "02")//承兑端自动填当前登录客户代码
                {
                    strTUserCode = "tradeUserCode=" + CommonData.UserCode + ",";
                }

                //以上执行成功后继续执行
                strCurrPage = "currPage=1";
                string strConstruct = strTakeAppId + strTakeMan + strRequTime + strTakeStateId + strTUserCode + strCurrPage;
                // The bare body is saved for paging before the header is added, and the stored
                // selection is cleared so that a revoke cannot target a row from the previous
                // result.
                preQueText = strConstruct;
                selTakeAppId = "";
                drv = null;
                strConstruct = DataParse.getBusinessHead("G505", strConstruct, true, "");

                CommonData.asyncs.Send(strConstruct);


                // After a new search the pager is set back to its first-page state and any typed
                // go-to page is cleared.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    pageDivisionControl.setStatusFirstPage();
                }
                  ));
                //如果已经有转到页数则刷新为空
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    pageDivisionControl.resetGotoPage();
                }
                  ));
            }
            catch (Exception ex)
            {
                string strErr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(strErr);
            }
        }
        private void cancle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataParse.CloseComponent("G505");
            }
            catch (Exception ex)
            {
                string strErr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(strErr);
            }
        }

        private void revoke_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The request number comes from the selected row if there is one, otherwise from
                // the typed box, otherwise the revoke stops with a message.
                string strtakeAppId="";

                // A row selected in the grid takes priority over the typed request number. The
                // selection is cleared when a new search is run.
                if (selTakeAppId != "")
                {
                    strtakeAppId = "takeAppId=" + selTakeAppId + ",";
                }
                else if (take_AppId.Text != "")
                {
                    strtakeAppId = "takeAppId=" + take_AppId.Text + ",";
                }
                else
                {
                    MessageBox.Show("未设置或选择提货流水号！", "提示");
                    return;
                }


                string strpassWord = "";
                // The password is required and goes last, so it carries no trailing comma.
                if (pass_Word.Password == "")//密码不能为空
                {
                    MessageBox.Show("未输入提货密码！", "提示");
                    return;
                }
                else
                {
                    strpassWord = "passWord=" + pass_Word.Password;
                }
                //是否进行撤销操作
                if (System.Windows.Forms.MessageBox.Show("    是否撤销？", "是否撤销",
                    System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question)
                    == System.Windows.Forms.DialogResult.OK)
                {
                    string strConstruct = strtakeAppId + strpassWord;
                    strConstruct = DataParse.getBusinessHead("G503", strConstruct, true, "");
                    CommonData.asyncs.Send(strConstruct);
                }
            }
            catch (Exception ex)
            {
                string strErr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(strErr);
            }
        }

        private void resultList_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if(resultList.SelectedItem!=null)
                {
                    // Both the request number and the row are taken from the same selection. A
                    // null selection changes neither, so the last chosen row stays targeted until
                    // the next search.
                    selTakeAppId = (resultList.SelectedItem as DataRowView)["TAKEAPPID"].ToString();
                    drv = (DataRowView)resultList.SelectedItem;
                }
            }
            catch (Exception ex)
            {
                string strErr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(strErr);
            }
           
        }

        /// <summary>
        /// 响应服务的返回方法
        /// </summary>
        public void Refresh(string x39, string type)
        {
            try
            {
                // One Refresh serves both requests; type is the code of the response being
                // reported.
                if (type == "G505")
                {
                    #region G505
                    // A successful G505 search shows no message here; only a failure is reported.
                    if (x39 != "00000000")
                    {
                        //失败
                        string temp = "";
                        if (CommonData.errorInfoDic.ContainsKey(x39))
                        {
                            temp = CommonData.errorInfoDic[x39];
                        }
                        MessageBox.Show("提货查询失败: " + temp, "提示");
                    }
                    #endregion
                }
                else if (type == "G503")
                {
                    #region G503
                    if (x39 != "00000000")
                    {
                        //失败
                        string temp = "";
                        if (CommonData.errorInfoDic.ContainsKey(x39))
                        {
                            temp = CommonData.errorInfoDic[x39];
                        }
                        MessageBox.Show("提货撤销失败: " + temp, "提示");
                    }
                    else
                    {
                        MessageBox.Show("提货撤销成功", "提示");
                        // After a successful revoke the stored row's TAKESTATEID is set to "07"
                        // and the grid is redrawn. If a new search has cleared drv, only the
                        // message appears.
                        if (drv != null)
                        {
                            drv["TAKESTATEID"] = "07";
                            resultList.Items.Refresh();
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                string strErr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(strErr);
            }
        }

        public void constructReqMsg(string currentPageNo)
        {
            try
            {
                // The page part is cut from "currPage" to the end and replaced. For example,
                // "takeMan=A,currPage=1" with page "3" gives "takeMan=A,currPage=3". Before any
                // search preQueText is empty, IndexOf returns -1, Substring throws, and the
                // exception is logged without sending.
                string temp = preQueText.Substring(preQueText.IndexOf("currPage"));
                string strTemp = preQueText.Replace(temp, "currPage=" + currentPageNo);
                strTemp = DataParse.getBusinessHead("G505", strTemp, true, "");

                CommonData.asyncs.Send(strTemp);
            }
            catch (Exception ex)
            {
                string strErr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(strErr);
            }
        }

        /// <summary>
        /// 刷新PageDivisionControl控件，使总记录数等可更新
        /// </summary>
        public void RefreshPage(string currentRecordsCount, string totalRecordsCount, string totalPageNo)
        {
            try
            {
                // The pager update is run through the application dispatcher so that the control
                // changes happen on its thread.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    pageDivisionControl.setStatus(currentRecordsCount, totalRecordsCount, totalPageNo);
                }
               ));
            }
            catch (Exception ex)
            {
                string strErr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(strErr);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {

                // When CommonData.version is "2.5" the revoke button is hidden.
                if (CommonData.version == "2.5")
                {
                    revoke.Visibility = System.Windows.Visibility.Collapsed;
                }
                // As in the application form, "01" lists the G418Data traders, while "02" shows
                // one fixed item and query_Click sends CommonData.UserCode.
                if (CommonData.branchType == "01")
                {
                    tradeUserCode.ItemsSource = CommonData.G418Data.DefaultView;
                    tradeUserCode.DisplayMemberPath = "CLIENTABBR";
                    tradeUserCode.SelectedValuePath = "USERCODE";
                }
                else if (CommonData.branchType == "02")
                {
                    tradeUserCode.Items.Clear();
                    ComboBoxItem cbi = new ComboBoxItem();
                    cbi.Content = CommonData.tradeCusName;
                    cbi.Style = (Style)this.FindResource("ComboBoxItemStyle");
                    tradeUserCode.Items.Add(cbi);
                    tradeUserCode.SelectedIndex = 0;
                }

                //默认开始日期为当天
                if (CommonData.SHGtradeDate != "")
                {
                    try
                    {
                        DateTime d = DateTime.ParseExact(CommonData.SHGtradeDate, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                        requ_Time.SelectedDate = d;
                    }
                    catch (Exception)
                    {
                        requ_Time.SelectedDate = DateTime.Now;
                    }
                }
                else
                {
                    requ_Time.SelectedDate = DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                string strErr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(strErr);
            }
        }

        private void pass_Word_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // Once the password box already holds 8 or more characters, each further key press
                // is marked handled, as in the application form.
                PasswordBox temp = sender as PasswordBox;
                if (!(temp.Password.Length < 8))
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                string strErr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(strErr);
            }
        }

    }
}
