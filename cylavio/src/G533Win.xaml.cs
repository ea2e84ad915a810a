/*
 * Shows a paged list of rent repayment applications, using the same query and paging flow as
 * G532Win. query_Click builds a key=value filter ending in currPage, stores it in preQueText and
 * sends it under code G533. constructReqMsg resends that string with a new page number, and the
 * grid is bound to CommonData.G533Data. Selecting a row sets revokeRentStdAppId, which
 * revoke_Click sends under code G524. Refresh reports the outcome of both codes, and RefreshPage
 * forwards the counts to the paging control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data;
namespace cylavio
{
    /// <summary>
    /// G533Win.xaml 的交互逻辑
    /// </summary>
    public partial class G533Win : UserControl
    {
        /// <summary>
        /// Holds the RENTSTDAPPID of the last selected row; while it is empty, revoke_Click refuses
        /// to send. It is cleared on every query and after every revoke is sent.
        /// </summary>
        private string revokeRentStdAppId = "";//租借还金撤销流水号

        /// <summary>
        /// Filter string of the last query, ending in currPage=N, reused by constructReqMsg; it
        /// stays empty until the first query.
        /// </summary>
        string preQueText = "";
        /// <summary>
        /// 初始化
        /// </summary>
        public G533Win()
        {
            try
            {
                InitializeComponent();
                // The grid and the state combo are bound to shared DataViews; state items show
                // NAME and give VALUE as stateId.
                this.resultList.ItemsSource = CommonData.G533Data.DefaultView;
                this.stateId_.ItemsSource = CommonData.AppleStateData.DefaultView;
                this.stateId_.DisplayMemberPath = "NAME";
                this.stateId_.SelectedValuePath = "VALUE";
                // Assigned after InitializeComponent, which creates pageDivisionControl.
                pageDivisionControl.container = this;
            }
            catch (Exception ee)
            {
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
                // Unlike G532Win, the origin text is sent exactly as typed, so a box containing 1
                // adds origApp=1; empty text adds no term.
                string textOrigApp = this.origApp_.Text == "" ? "" : "origApp=" + this.origApp_.Text + ",";
                string textState = "";
                // "-1" means no state filter.
                string stateValue = this.stateId_.SelectedValue.ToString();
                if (stateValue != "-1")
                {
                    textState = "stateId=" + stateValue + ",";
                }
                string textExchdate = "";
                string textPageNo = "currPage=1";
                // An unset date makes Nullable.ToString return an empty string, so no exchdate
                // term is added.
                if (this.exchdate_.SelectedDate.ToString() != "")
                {
                    textExchdate = "exchdate=" + exchdate_.SelectedDate.Value.ToString("yyyyMMdd") + ",";
                }
                string textTradeUserCode = "";
                // Branch 01 filters by the combo's USERCODE only when a user is chosen; 02 always
                // uses CommonData.UserCode; other types add no user term.
                if (CommonData.branchType == "01")
                {
                    if (this.tradeUserCode.Text != "")
                    {
                        textTradeUserCode = "tradeUserCode=" + tradeUserCode.SelectedValue.ToString() + ",";
                    }
                }
                else if (CommonData.branchType == "02")
                {
                    textTradeUserCode = "tradeUserCode=" + CommonData.UserCode + ",";
                }
                String tmp = textOrigApp + textState + textExchdate + textTradeUserCode + textPageNo;
                preQueText = tmp;
                // The selection is cleared together with the id; the SelectionChanged handler
                // ignores a null selection, so the id stays empty until a row is picked.
                this.resultList.SelectedItem = null;
                revokeRentStdAppId = "";
                // Sent under code G533, which is the type Refresh checks for query failures.
                tmp = DataParse.getBusinessHead("G533", tmp, true, "");
                CommonData.asyncs.Send(tmp);
                // The paging resets run on the UI dispatcher so the control returns to the first
                // page from any calling thread.
                Application.Current.Dispatcher.Invoke(new Action(() => { pageDivisionControl.setStatusFirstPage(); }));
                Application.Current.Dispatcher.Invoke(new Action(() => { pageDivisionControl.resetGotoPage(); }));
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
                // Closing goes through DataParse.CloseComponent using this window's code.
                DataParse.CloseComponent("G533");
            }
            catch (Exception ee)
            {
                string str = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        /// <summary>
        /// 租借还金撤销
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void revoke_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (revokeRentStdAppId == "")
                {
                    MessageBox.Show("请选择租借还金撤销流水号", "提示");
                    return;
                }
                // Unlike G532Win, there is no confirmation; the G524 cancel is sent as soon as an
                // id is present. The id is cleared after sending and on a requery, so a row must
                // be selected again.
                String tmp = "rentStdAppId=" + revokeRentStdAppId;
                // The body is rentStdAppId=<id> under code G524; Refresh shows the G524 outcome.
                tmp = DataParse.getBusinessHead("G524", tmp, true, "");
                CommonData.asyncs.Send(tmp);
                this.resultList.SelectedItem = null;
                revokeRentStdAppId = "";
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
                    // Reads RENTSTDAPPID from the chosen row; a null selection leaves the stored
                    // id unchanged.
                    revokeRentStdAppId = (resultList.SelectedItem as DataRowView)["RENTSTDAPPID"].ToString();
                }
            }
            catch (Exception ee)
            {
                string str = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        /// <summary>
        /// x39 is the result code, and 00000000 means success. A failed G533 query or G524 revoke
        /// shows the CommonData.errorInfoDic text for the code, or no detail if the code is
        /// unknown. A success shows a message only for G524, and other types are ignored.
        /// </summary>
        public void Refresh(string x39, string type)
        {
            try
            {
                if (type == "G533")
                {
                    if (x39 != "00000000")
                    {
                        string xtext = "";
                        if (CommonData.errorInfoDic.ContainsKey(x39))
                        {
                            xtext = CommonData.errorInfoDic[x39];
                        }
                        MessageBox.Show("租借还金查询失败: " + xtext, "提示");
                    }
                }
                else if (type == "G524")
                {
                    if (x39 != "00000000")
                    {
                        string xtext = "";
                        if (CommonData.errorInfoDic.ContainsKey(x39))
                        {
                            xtext = CommonData.errorInfoDic[x39];
                        }
                        MessageBox.Show("租借还金撤销申请失败: " + xtext, "提示");
                    }
                    else
                    {
                        MessageBox.Show("租借还金撤销申请成功", "提示");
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
        /// Resends the stored query for another page by replacing everything from currPage onward;
        /// for example, stateId=3,currPage=1 with page 2 becomes stateId=3,currPage=2. With no
        /// earlier query, IndexOf returns -1 and Substring throws, which is only logged.
        /// </summary>
        public void constructReqMsg(string currentPageNo)
        {
            try
            {
                string preStr = preQueText.Substring(preQueText.IndexOf("currPage"));
                string repStr = preQueText.Replace(preStr, "currPage=" + currentPageNo);
                repStr = DataParse.getBusinessHead("G533", repStr, true, "");
                CommonData.asyncs.Send(repStr);

            }
            catch (Exception ee)
            {
                string str = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        public void RefreshPage(string currentRecordsCount, string totalRecordsCount, string totalPageNo)
        {
            try
            {
                // Dispatcher.Invoke moves the count update onto the UI thread, so this can be
                // called from any thread.
                Application.Current.Dispatcher.Invoke(new Action(() => { pageDivisionControl.setStatus(currentRecordsCount, totalRecordsCount, totalPageNo); }));
            }
            catch (Exception ee)
            {
                string str = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        /// <summary>
        /// When CommonData.version is 2.5, only the revoke button is hidden here. Branch 01 binds
        /// the user combo to G418Data with USERCODE values, and branch 02 shows only tradeCusName
        /// while queries use CommonData.UserCode.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (CommonData.version == "2.5")
                {
                    this.revoke.Visibility = Visibility.Hidden;
                }
                if (CommonData.branchType == "01")
                {
                    this.tradeUserCode.ItemsSource = CommonData.G418Data.DefaultView;
                    this.tradeUserCode.DisplayMemberPath = "CLIENTABBR";
                    this.tradeUserCode.SelectedValuePath = "USERCODE";
                }
                else if (CommonData.branchType == "02")
                {
                    this.tradeUserCode.Items.Clear();
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = CommonData.tradeCusName;
                    item.Style = (Style)this.FindResource("ComboBoxItemStyle");
                    this.tradeUserCode.Items.Add(item);
                    this.tradeUserCode.SelectedIndex = 0;
                }
                // The default date is CommonData.SHGtradeDate parsed as yyyyMMdd, and an empty or
                // unparsable value falls back to today.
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
