/*
 * Shows a paged list of rent applications. From the selected row, the user can revoke an
 * application or open the repayment, renewal and change dialogs. query_Click builds a
 * comma-separated key=value filter that ends in currPage, saves it in preQueText, wraps it with
 * DataParse.getBusinessHead under code G532 and sends it through CommonData.asyncs;
 * constructReqMsg later resends the same string with only the page number changed. The grid is
 * bound to CommonData.G532Data. Refresh reports request results and RefreshPage updates the paging
 * control. Row selection sets revokeRentappId, which revoke_Click sends under code G522.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data;
namespace cylavio
{
    /// <summary>
    /// G532Win.xaml 的交互逻辑
    /// </summary>
    public partial class G532Win : UserControl
    {
        /// <summary>
        /// Set by row selection and cleared when a new query is sent, so the empty check in
        /// revoke_Click catches the case where no row has been selected since the last query.
        /// </summary>
        private string revokeRentappId = "";//租借申请撤销流水号

        /// <summary>
        /// Filter string of the last query sent by query_Click, always ending in currPage=N.
        /// constructReqMsg depends on that suffix to page through the same query, and the string
        /// stays empty until the first query.
        /// </summary>
        string preQueText = "";
        /// <summary>
        /// 初始化
        /// </summary>
        public G532Win()
        {
            try
            {
                InitializeComponent();
                // The grid is bound to the DataView of the shared table, so rows put into
                // CommonData.G532Data appear without any further call here.
                this.resultList.ItemsSource = CommonData.G532Data.DefaultView;
                // State choices come from CommonData.AppleStateData: NAME is displayed, and VALUE
                // is what query_Click reads and sends as stateId.
                this.stateId_.ItemsSource = CommonData.AppleStateData.DefaultView;
                this.stateId_.DisplayMemberPath = "NAME";
                this.stateId_.SelectedValuePath = "VALUE";
                // This must come after InitializeComponent, which creates the named
                // pageDivisionControl element.
                pageDivisionControl.container = this;
            }
            catch (Exception ee)
            {
                // Setup failures are only logged at debug level, so the control can still appear
                // with some lists unbound.
                string str = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        /// <summary>
        /// 查询按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void query_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string textOrigApp = "";
                // An empty origin box adds no origApp term. The exact text 借出方 maps to origApp=1
                // and any other non-empty text maps to origApp=2.
                if (this.origApp_.Text != "")
                {
                    if (this.origApp_.Text == "借出方")
                    {
                        textOrigApp = "origApp=1,";
                    }
                    else
                    {
                        textOrigApp = "origApp=2,";
                    }
                }
                string textState = "";
                // "-1" means no state filter.
                string stateValue = this.stateId_.SelectedValue.ToString();
                if (stateValue != "-1")
                {
                    textState = "stateId=" + stateValue + ",";
                }
                string textExchdate = "";
                // The page term is always added last and without a trailing comma, which lets
                // constructReqMsg find it by searching for currPage.
                string textPageNo = "currPage=1";
                // For an unset date, Nullable.ToString returns an empty string, so no exchdate
                // term is added; a set date is sent as yyyyMMdd.
                if (this.exchdate_.SelectedDate.ToString() != "")
                {
                    textExchdate = "exchdate=" + exchdate_.SelectedDate.Value.ToString("yyyyMMdd") + ",";
                }
                string textTradeUserCode = "";
                // Branch type 01 filters by the USERCODE of the user picked in the combo, and only
                // if one is chosen. Type 02 always filters by CommonData.UserCode whatever the
                // combo shows. Any other type sends no user filter.
                if (CommonData.branchType=="01")
                {
                    if (this.tradeUserCode.Text!= "")
                    {
                        textTradeUserCode = "tradeUserCode=" + tradeUserCode.SelectedValue.ToString() + ",";
                    }
                }
                else if (CommonData.branchType == "02")
                {
                    textTradeUserCode = "tradeUserCode=" + CommonData.UserCode + ",";
                }
                // Example: origin 借出方, state 3, no date, branch 02 and user code U1 give
                // origApp=1,stateId=3,tradeUserCode=U1,currPage=1.
                String tmp = textOrigApp + textState + textExchdate + textTradeUserCode + textPageNo;
                preQueText = tmp;
                revokeRentappId = "";
                // The body is wrapped under request code G532, and Refresh handles results that
                // carry that same code.
                tmp = DataParse.getBusinessHead("G532", tmp, true, "");
                CommonData.asyncs.Send(tmp);
                // Both paging resets go through the UI dispatcher, so the paging control is put
                // back to the first page whichever thread runs this.
                Application.Current.Dispatcher.Invoke(new Action(() => { pageDivisionControl.setStatusFirstPage(); }));
                Application.Current.Dispatcher.Invoke(new Action(() => { pageDivisionControl.resetGotoPage();}));
            }
            catch (Exception es)
            {
                string str = "Message:" + es.Message + "\nSource:" + es.Source + "\nStackTrace:" + es.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        /// <summary>
        /// 关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cancle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closing is done through DataParse.CloseComponent using this window's code, not
                // by touching the parent container directly.
                DataParse.CloseComponent("G532");
            }
            catch (Exception ee)
            {
                string str = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        /// <summary>
        /// 租借申请撤销
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void revoke_Click(object sender, RoutedEventArgs e)
        {
            try 
            {
                if (revokeRentappId=="")
                {
                    MessageBox.Show("请选择租借撤销流水号","提示");
                    return;
                }
                // On Cancel nothing is sent and revokeRentappId keeps its value, so the user can
                // press revoke again without selecting the row again.
                if (System.Windows.Forms.MessageBox.Show("租借撤销流水号：" + revokeRentappId + "\n    是否撤销？", "是否撤销", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
                {
                    // The revoke body is only rentAppId=<id>, sent under code G522; Refresh shows
                    // the G522 outcome.
                    String tmp = "rentAppId=" + revokeRentappId;
                    tmp = DataParse.getBusinessHead("G522", tmp, true, "");
                    CommonData.asyncs.Send(tmp);
                }
            }
            catch (Exception ee)
            {
                string str = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        /// <summary>
        /// Reports a request result. x39 is the result code, where 00000000 counts as success, and
        /// type is the request code. A failed G532 query or G522 revoke shows a message with the
        /// CommonData.errorInfoDic text for the code, or no detail if the code is unknown. A
        /// successful query shows nothing and a successful revoke shows a confirmation; other types
        /// are ignored.
        /// </summary>
        public  void Refresh(string x39, string type)
        {
            try
            {
                if (type == "G532")
                {
                    if (x39 != "00000000")
                    {
                        string xtext = "";
                        if (CommonData.errorInfoDic.ContainsKey(x39))
                        {
                            xtext = CommonData.errorInfoDic[x39];
                        }
                        MessageBox.Show("租借申请查询失败: " + xtext, "提示");
                    }
                }
                else if (type == "G522")
                {
                    if (x39 != "00000000")
                    {
                        string xtext = "";
                        if (CommonData.errorInfoDic.ContainsKey(x39))
                        {
                            xtext = CommonData.errorInfoDic[x39];
                        }
                        MessageBox.Show("租借撤销申请失败: " + xtext, "提示");
                    }
                    else
                    {
                        MessageBox.Show("租借撤销申请成功", "提示");
                    }
                }
               
            }
            catch (Exception ee)
            {
                string str = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        private void resultList_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (this.resultList.SelectedItem != null)
                {
                    // Stores the RENTAPPID column of the chosen row. When the selection becomes
                    // null, the previous id is kept.
                    revokeRentappId = (resultList.SelectedItem as DataRowView)["RENTAPPID"].ToString();
                }
            }
            catch (Exception ee)
            {
                string str = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        /// <summary>
        /// Resends the last query for another page. Everything from the first currPage onward is
        /// cut off and replaced; for example, preQueText stateId=3,currPage=1 with page 4 becomes
        /// stateId=3,currPage=4. Before any query preQueText is empty, so IndexOf returns -1,
        /// Substring throws and the catch only logs it.
        /// </summary>
        public void constructReqMsg(string currentPageNo)
        {
            try
            {
                string preStr = preQueText.Substring(preQueText.IndexOf("currPage"));
                string repStr = preQueText.Replace(preStr, "currPage=" + currentPageNo);
                repStr = DataParse.getBusinessHead("G532", repStr, true, "");
                CommonData.asyncs.Send(repStr);
                
            }
            catch (Exception ee)
            {
                string str = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        /// <summary>
        /// Passes the current, total record and total page counts to the paging control;
        /// Dispatcher.Invoke lets this be called from any thread.
        /// </summary>
        public void RefreshPage(string currentRecordsCount, string totalRecordsCount, string totalPageNo)
        {
            try
            {
                 Application.Current.Dispatcher.Invoke(new Action(()=>{pageDivisionControl.setStatus(currentRecordsCount, totalRecordsCount, totalPageNo);}));
            }
            catch (Exception ee)
            {
                string str = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        /// <summary>
        /// Opens the repayment dialog G523Win for the selected row, but only when its RENTSTATEID
        /// is exactly 60. ShowDialog blocks until the dialog closes, and the window object is kept
        /// in CommonData.G523WinObj.
        /// </summary>
        private void payback_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (resultList.SelectedItem == null)
                {
                    MessageBox.Show("请选择一条记录！", "提示");
                    return;
                }
                else
                {
                    String rentState = (resultList.SelectedItem as DataRowView)["RENTSTATEID"].ToString();
                    if (rentState != "60")
                    {
                        MessageBox.Show("该记录租借状态不符合要求！", "提示");
                        return;
                    }
                    else
                    {
                        String rentappid = (resultList.SelectedItem as DataRowView)["RENTAPPID"].ToString();
                        CommonData.G523WinObj = new G523Win(rentappid);
                        CommonData.G523WinObj.Title = "租借还金申请";
                        CommonData.G523WinObj.ShowDialog();
                    }
                }
            }
            catch (Exception ee)
            {
                string str = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        /// <summary>
        /// Uses the same selection and RENTSTATEID 60 check as payback_Click, but opens the renewal
        /// dialog G525Win, kept in CommonData.G525WinObj.
        /// </summary>
        private void continue_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (resultList.SelectedItem == null)
                {
                    MessageBox.Show("请选择一条记录！", "提示");
                    return;
                }
                else
                {
                    String rentState = (resultList.SelectedItem as DataRowView)["RENTSTATEID"].ToString();
                    if (rentState != "60")
                    {
                        MessageBox.Show("该记录租借状态不符合要求！", "提示");
                        return;
                    }
                    else
                    {
                        String rentappid = (resultList.SelectedItem as DataRowView)["RENTAPPID"].ToString();
                        CommonData.G525WinObj = new G525Win(rentappid);
                        CommonData.G525WinObj.Title = "租借续租申请";
                        CommonData.G525WinObj.ShowDialog();
                    }
                }
            }
            catch (Exception ee)
            {
                string str = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        /// <summary>
        /// Needs both RENTSTATEID 60 and ORIGAPP 1, the value query_Click sends for the 借出方 origin.
        /// Either mismatch shows the same single message and opens nothing.
        /// </summary>
        private void change_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (resultList.SelectedItem == null)
                {
                    MessageBox.Show("请选择一条记录！", "提示");
                    return;
                }
                else
                {
                    String rentState = (resultList.SelectedItem as DataRowView)["RENTSTATEID"].ToString();
                    String orgApp=(resultList.SelectedItem as DataRowView)["ORIGAPP"].ToString();
                    if (rentState != "60" || orgApp != "1")
                    {
                        MessageBox.Show("该记录不符合变更要求！", "提示");
                        return;
                    }
                    else
                    {
                        String rentappid = (resultList.SelectedItem as DataRowView)["RENTAPPID"].ToString();
                        CommonData.G527WinObj = new G527Win(rentappid);
                        CommonData.G527WinObj.Title = "租借变更申请";
                        CommonData.G527WinObj.ShowDialog();
                    }
                    
                }
            }
            catch (Exception ee)
            {
                string str = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        /// <summary>
        /// When CommonData.version is 2.5, the revoke, repayment, renewal and change buttons are
        /// hidden and can no longer be clicked.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (CommonData.version == "2.5")
                {
                    this.revoke.Visibility = Visibility.Hidden;
                    this.payback.Visibility = Visibility.Hidden;
                    this.continuebutton.Visibility = Visibility.Hidden;
                    this.change.Visibility = Visibility.Hidden;
                }
                if (CommonData.branchType == "01")
                {
                    // For branch 01, the combo lists CommonData.G418Data rows, shows CLIENTABBR
                    // and gives USERCODE as the value that query_Click sends as tradeUserCode.
                    this.tradeUserCode.ItemsSource = CommonData.G418Data.DefaultView;
                    this.tradeUserCode.DisplayMemberPath = "CLIENTABBR";
                    this.tradeUserCode.SelectedValuePath = "USERCODE";
                }
                else if (CommonData.branchType == "02")
                {
                    // For branch 02, the combo holds one styled item showing
                    // CommonData.tradeCusName for display only; query_Click ignores it and sends
                    // CommonData.UserCode.
                    this.tradeUserCode.Items.Clear();
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = CommonData.tradeCusName; 
                    item.Style = (Style)this.FindResource("ComboBoxItemStyle");
                    this.tradeUserCode.Items.Add(item);
                    this.tradeUserCode.SelectedIndex = 0;
                }
                // The date defaults to CommonData.SHGtradeDate parsed as yyyyMMdd. An empty or
                // unparsable value falls back to today, so a date filter is set unless the user
                // clears the picker.
                if (CommonData.SHGtradeDate != "")
                {
                    try
                    {
                        DateTime dt = DateTime.ParseExact(CommonData.SHGtradeDate, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                        this.exchdate_.SelectedDate = dt;
                    }
                    catch (Exception)
                    {

                        this.exchdate_.SelectedDate = DateTime.Now;
                    }
                }
                else
                {
                    this.exchdate_.SelectedDate = DateTime.Now;
                }
            }
            catch (Exception ee)
            {
                string str = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
    }
}
