/*
 * Queries pledge applications page by page and acts on the selected one. query_Click turns the
 * filter fields into a comma-separated key=value body ending in currPage=1, keeps it in preQueText
 * and sends it as G546. constructReqMsg reuses that body with another page number, and RefreshPage
 * passes the counts to the pager. Selecting a row caches its id, origin and state, which
 * revoke_Click reads before sending a confirmed G542 revocation. cancelbtn_Click reads the row
 * directly and opens a G543Win dialog.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace cylavio
{
    /// <summary>
    /// Interaction logic for G546Win.xaml
    /// </summary>
    public partial class G546Win : UserControl
    {
        /// <summary>
        /// Holds the body of the last query, always ending in currPage=…; constructReqMsg needs
        /// query_Click to have set it first.
        /// </summary>
        private String preQueText = "";

        /// <summary>
        /// Cached from the selected row. query_Click clears it, so revoke_Click refuses until a row
        /// is selected again.
        /// </summary>
        private String pledgeApplyId = "";
        
        private String ORIGAPP = "";

        /// <summary>
        /// Origin and state of the selected row as strings; revoke_Click compares the state with
        /// "01", "03" and "04".
        /// </summary>
        private String PLEDGESTATE = "";

        public G546Win()
        {
            try
            {
                InitializeComponent();
                // The grid and the state list are bound to DataTables shared through CommonData,
                // and the pager receives a reference back to this control.
                resultList.ItemsSource = CommonData.G546Data.DefaultView;
                pledgeState_.ItemsSource = CommonData.PledgeStateData.DefaultView;
                pledgeState_.DisplayMemberPath = "NAME";
                pledgeState_.SelectedValuePath = "VALUE";
                pageDivisionControl.container = this;
            }catch (Exception ex)
            {
                String logTxt = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(logTxt);
            }
        }

        private void query_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                String pledgeApplyId = "";
                String origApp = "";
                String opMemberID = "";
                String opSeatID = "";
                String opClientID = "";
                String pledgeState = "";
                String tradeUserCodeParam = "";
                String currPage = "";

                if (pledgeApplyId_.Text != "")
                {
                    pledgeApplyId = "pledgeApplyId=" + pledgeApplyId_.Text + ",";
                }
                // origApp is always sent: 2 when the selected item's text is 质权方, and 1 for any
                // other item. A selection that is not a ComboBoxItem makes Content throw, and the
                // error is only logged.
                String temp = (origApp_.SelectedItem as ComboBoxItem).Content.ToString();
                if (temp == "质权方")
                {
                    origApp = "origApp=2,";
                }
                else
                {
                    origApp = "origApp=1,";
                }
                if (opMemberID_.Text != "")
                {
                    opMemberID = "opMemberID=" + opMemberID_.Text + ",";
                }
                if (opSeatID_.Text != "")
                {
                    opSeatID = "opSeatID=" + opSeatID_.Text + ",";
                }
                if (opClientID_.Text != "")
                {
                    opClientID = "opClientID=" + opClientID_.Text + ",";
                }
                String temp2 = pledgeState_.SelectedValue.ToString();
                // A value of "-1" leaves the state filter out of the request.
                if (temp2 != "-1")
                {
                    pledgeState = "pledgeState=" + temp2 + ",";
                }
                // For branchType "01", the trade user is the combo box's USERCODE value when
                // something is chosen. For "02" it is always CommonData.UserCode, and any other
                // branchType sends no trade user.
                if (CommonData.branchType == "01")
                {
                    if (tradeUserCode.Text != "")
                    {
                        tradeUserCodeParam = "tradeUserCode=" + tradeUserCode.SelectedValue.ToString() + ",";
                    }
                }
                else if (CommonData.branchType == "02")
                {
                    tradeUserCodeParam = "tradeUserCode=" + CommonData.UserCode + ",";
                }
                currPage = "currPage=1";
                // Each present part ends in a comma and currPage=1 comes last. For example, only
                // seat id S1 with a non-质权方 origin gives "origApp=1,opSeatID=S1,currPage=1".
                string resultTextTemp = pledgeApplyId + origApp + opMemberID + opSeatID + opClientID + pledgeState + tradeUserCodeParam + currPage;
                preQueText = resultTextTemp;
                this.pledgeApplyId = "";
                resultTextTemp = DataParse.getBusinessHead("G546", resultTextTemp, true, "");
                CommonData.asyncs.Send(resultTextTemp);

                //获取第一页
                Application.Current.Dispatcher.Invoke(delegate
                {
                    // The pager is set back to page one right after sending, without waiting for
                    // the reply.
                    pageDivisionControl.setStatusFirstPage();
                });
                Application.Current.Dispatcher.Invoke(delegate
                {
                    pageDivisionControl.resetGotoPage();
                });
            }
            catch (Exception ex)
            {
                String logTxt = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(logTxt);
            }
        }

        private void cancle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataParse.CloseComponent("G546");
            }
            catch (Exception ex)
            {
                String logTxt = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(logTxt);
            }
        }

        private void revoke_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only rows in state "01", "03" or "04" can be revoked, and the cached id and
                // origin must also be non-empty before the confirmation box appears.
                if (PLEDGESTATE == "01" || PLEDGESTATE == "03" || PLEDGESTATE == "04")
                {
                    String orig = "";
                    String pledgeid = "";
                    if (pledgeApplyId != "")
                    {
                        pledgeid = "pledgeApplyId=" + pledgeApplyId;
                    }
                    else
                    {
                        MessageBox.Show("质押申报流水号为空", "提示");
                        return;
                    }

                    if (ORIGAPP != "")
                    {
                        orig = "origApp=" + ORIGAPP + ",";
                    }
                    else
                    {
                        MessageBox.Show("申报方数据为空", "提示");
                        return;
                    }
                    // The WinForms MessageBox asks an OK/Cancel question, and only OK sends
                    // anything.
                    System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("质押申报流水号：" + pledgeApplyId + "\n    是否撤销？", "是否撤销",
                        System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question);

                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        // Origin comes first, then id. For example, ORIGAPP "2" and id "P1" give
                        // "origApp=2,pledgeApplyId=P1", sent as G542.
                        string reqTemp = orig + pledgeid;
                        reqTemp = DataParse.getBusinessHead("G542", reqTemp, true, "");
                        CommonData.asyncs.Send(reqTemp);
                    }
                }
                else
                {
                    MessageBox.Show("当前质押状态不允许质押撤消操作！", "提示");
                    return;
                }
            }
            catch (Exception ex)
            {
                String logTxt = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(logTxt);
            }
        }

        private void resultList_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (resultList.SelectedItem != null)
                {
                    // SelectionChanged also fires when the selection is cleared; the null check
                    // then keeps the previously cached values.
                    pledgeApplyId = (resultList.SelectedItem as DataRowView)["PLEDGEAPPLYID"].ToString();
                    ORIGAPP = (resultList.SelectedItem as DataRowView)["ORIGAPP"].ToString();
                    PLEDGESTATE= (resultList.SelectedItem as DataRowView)["PLEDGESTATE"].ToString();
                }
            }
            catch (Exception ex)
            {
                String logTxt = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(logTxt);
            }
        }

        public void Refresh(String x39, String type)
        {
            try
            {
                // For G546 only a failure shows a message, while G542 shows both outcomes.
                // "00000000" counts as success; other codes take their text from
                // CommonData.errorInfoDic, which is empty if missing.
                if (type == "G546")
                {
                    if (x39 != "00000000")
                    {
                        String err_msg = "";
                        if (CommonData.errorInfoDic.ContainsKey(x39))
                        {
                            err_msg = CommonData.errorInfoDic[x39];
                        }
                        MessageBox.Show("质押申请查询失败: " + err_msg, "提示");
                    }
                }
                else if (type == "G542")
                {
                    if (x39 != "00000000")
                    {
                        String err_msg = "";
                        if (CommonData.errorInfoDic.ContainsKey(x39))
                        {
                            err_msg = CommonData.errorInfoDic[x39];
                        }
                        MessageBox.Show("质押撤消失败: " + err_msg, "提示");
                    }
                    else
                    {
                        MessageBox.Show("质押撤消成功！", "提示");
                    }
                }
            }
            catch (Exception ex)
            {
                String logTxt = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(logTxt);
            }
        }

        /// <summary>
        /// Reissues the last query for another page by replacing everything from the first
        /// "currPage" to the end. For example, "origApp=1,currPage=1" with page 3 becomes
        /// "origApp=1,currPage=3". Before any query preQueText is empty, so IndexOf returns -1 and
        /// Substring throws, which is only logged.
        /// </summary>
        public void constructReqMsg(String currentPageNo)
        {
            try
            {
                string subStr = preQueText.Substring(preQueText.IndexOf("currPage"));

                string replaceNewStr = preQueText.Replace(subStr, "currPage=" + currentPageNo);
                replaceNewStr = DataParse.getBusinessHead("G546", replaceNewStr, true, "");
                CommonData.asyncs.Send(replaceNewStr);
            }
            catch (Exception ex)
            {
                String logTxt = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(logTxt);
            }
        }

        public void RefreshPage(String currentRecordsCount, String totalRecordsCount, String totalPageNo)
        {
            try
            {
                // Dispatcher.Invoke runs the pager update on the UI thread and blocks the caller
                // until it is done, so this can be called from another thread.
                Application.Current.Dispatcher.Invoke(delegate
                {
                    pageDivisionControl.setStatus(currentRecordsCount, totalRecordsCount, totalPageNo);
                });
            }
            catch (Exception ex)
            {
                String logTxt = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(logTxt);
            }
        }

        private void cancelbtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (resultList.SelectedItem == null)
                {
                    MessageBox.Show("请选择一条记录！", "提示");
                    return;
                }
                // State and origin are read straight from the row rather than the cached fields;
                // only state "60" with origin "2" passes.
                String pledgeState = (resultList.SelectedItem as DataRowView)["PLEDGESTATE"].ToString();
                String origApp = (resultList.SelectedItem as DataRowView)["ORIGAPP"].ToString();
                if (pledgeState != "60" || origApp != "2")
                {
                    MessageBox.Show("该不符合注销要求！", "提示");
                    return;
                }
                String pledgeApplyId = (resultList.SelectedItem as DataRowView)["PLEDGEAPPLYID"].ToString();
                
                // The dialog is kept in CommonData.G543WinObj and shown modally, so this handler
                // returns only after it closes.
                CommonData.G543WinObj = new G543Win(pledgeApplyId);
                CommonData.G543WinObj.Title = "质押注销";
                CommonData.G543WinObj.ShowDialog();
            }
            catch (Exception ex)
            {
                String logTxt = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(logTxt);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // For version "2.5" both the cancel and revoke buttons are hidden.
                if (CommonData.version == "2.5")
                {
                    cancelbtn.Visibility = Visibility.Collapsed;
                    revoke.Visibility = Visibility.Collapsed;
                }

                if (CommonData.branchType == "01")
                {
                    tradeUserCode.ItemsSource = CommonData.G418Data.DefaultView;

                    tradeUserCode.DisplayMemberPath = "CLIENTABBR";
                    tradeUserCode.SelectedValuePath = "USERCODE";
                }
                else if (CommonData.branchType == "02")
                {
                    // Clearing first keeps a repeated Loaded event from adding a second entry. The
                    // single item shows tradeCusName and is preselected, while query_Click sends
                    // CommonData.UserCode for this branch type.
                    tradeUserCode.Items.Clear();
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = CommonData.tradeCusName;
                    item.Style = this.FindResource("ComboBoxItemStyle") as Style;
                    tradeUserCode.Items.Add(item);
                    tradeUserCode.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                String logTxt = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(logTxt);
            }
        }
    }
}
