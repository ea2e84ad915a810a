/*
 * Queries pledge write-off applications page by page and revokes a selected one. query_Click
 * builds a comma-separated key=value body ending in currPage=1, stores it in preQueText and sends
 * it as G547. constructReqMsg resends that body with another page number, and RefreshPage passes
 * the counts to the pager. Row selection caches the write-off id and state, which revoke_Click
 * checks before sending G544 with no confirmation step. Refresh reports G547 query failures and
 * both outcomes of G544.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace cylavio
{
    /// <summary>
    /// Interaction logic for G547Win.xaml
    /// </summary>
    public partial class G547Win : UserControl
    {
        /// <summary>
        /// Holds the last query body; constructReqMsg needs query_Click to have set it first.
        /// </summary>
        private String preQueText = "";

        /// <summary>
        /// Set from the selected row and cleared by query_Click, so revoke_Click asks for a
        /// selection until a row is picked again.
        /// </summary>
        private String pledgeWrittenOffApplyId = "";

        private String PLEDGESTATE = "";
        
        public G547Win()
        {
            try
            {
                InitializeComponent();
                // The grid and the state list are bound to DataTables shared through CommonData,
                // and the pager receives a reference back to this control.
                resultList.ItemsSource = CommonData.G547Data.DefaultView;
                pledgeState_.ItemsSource = CommonData.PledgeStateData.DefaultView;
                pledgeState_.DisplayMemberPath = "NAME";
                pledgeState_.SelectedValuePath = "VALUE";
                pageDivisionControl.container = this;
            }
            catch (Exception ex)
            {
                String logTxt = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(logTxt);
            }
        }

        private void query_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                String pledgeWrittenOffApplyId = "";
                String pledgeState = "";
                String tradeUserCodeParam = "";
                String currPage = "";

                if (pledgeWrittenOffApplyId_.Text != "")
                {
                    pledgeWrittenOffApplyId = "pledgeWrittenOffApplyId=" + pledgeWrittenOffApplyId_.Text + ",";
                }
                // SelectedValue comes from the VALUE column, and "-1" leaves the state filter out.
                // With nothing selected, ToString throws and the error is only logged.
                string temp = pledgeState_.SelectedValue.ToString();
                if (temp != "-1")
                {
                    pledgeState = "pledgeState=" + temp + ",";
                }
                // For branchType "01", the chosen USERCODE is sent if the box has text. For "02"
                // it is always CommonData.UserCode, and any other branchType sends no trade user.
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
                // For example, id W1 and state 60 with no trade user part give
                // "pledgeWrittenOffApplyId=W1,pledgeState=60,currPage=1".
                string resultTextTemp = pledgeWrittenOffApplyId + pledgeState + tradeUserCodeParam + currPage;
                preQueText = resultTextTemp;
                this.pledgeWrittenOffApplyId = "";
                resultTextTemp = DataParse.getBusinessHead("G547", resultTextTemp, true, "");
                CommonData.asyncs.Send(resultTextTemp);

                //获取第一页
                Application.Current.Dispatcher.Invoke(delegate
                {
                    // The pager goes back to page one right after sending, before any reply.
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
                DataParse.CloseComponent("G547");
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
                 // Only states "01", "03" and "04" allow revocation. The body is just the id, e.g.
                 // "pledgeWrittenOffApplyId=W1", with no origin part.
                 if (PLEDGESTATE == "01" || PLEDGESTATE == "03" || PLEDGESTATE == "04")
                 {
                     String pledgeid = "";
                     if (pledgeWrittenOffApplyId != "")
                     {
                         pledgeid = "pledgeWrittenOffApplyId=" + pledgeWrittenOffApplyId;
                     }
                     else
                     {
                         MessageBox.Show("请选择质押注销申报流水号", "提示");
                         return;
                     }
                     string reqTemp = pledgeid ;
                     // Sent as G544 as soon as the checks pass; Refresh has a G544 branch for its
                     // result.
                     reqTemp = DataParse.getBusinessHead("G544", reqTemp, true, "");
                     CommonData.asyncs.Send(reqTemp);
                 }
                 else
                 {
                     MessageBox.Show("当前质押状态不允许质押注销撤消操作！", "提示");
                     return;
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
                // For G547 only failures are shown, while G544 also shows success. "00000000" is
                // success; other codes take their text from CommonData.errorInfoDic, which is
                // empty if absent. Any other type shows nothing.
                if (type == "G547")
                {
                    if (x39 != "00000000")
                    {
                        String err_msg = "";
                        if (CommonData.errorInfoDic.ContainsKey(x39))
                        {
                            err_msg = CommonData.errorInfoDic[x39];
                        }
                        MessageBox.Show("质押注销查询失败: " + err_msg, "提示");
                    }
                }
                else if (type == "G544")
                {
                    if (x39 != "00000000")
                    {
                        String err_msg = "";
                        if (CommonData.errorInfoDic.ContainsKey(x39))
                        {
                            err_msg = CommonData.errorInfoDic[x39];
                        }
                        MessageBox.Show("质押注销撤消失败: " + err_msg, "提示");
                    }
                    else
                    {
                        MessageBox.Show("质押注销撤消成功！", "提示");
                    }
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
                // A cleared selection leaves the cached id and state as they were.
                if (resultList.SelectedItem != null)
                {
                    pledgeWrittenOffApplyId = (resultList.SelectedItem as DataRowView)["PLEDGEWRITTENOFFAPPLYID"].ToString();
                	PLEDGESTATE = (resultList.SelectedItem as DataRowView)["PLEDGESTATE"].ToString();
                }
            }
            catch (Exception ex)
            {
                String logTxt = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(logTxt);
            }
        }

        public void constructReqMsg(String currentPageNo)
        {
            try
            {
                // Everything from the first "currPage" on is swapped for the new page. For
                // example, "pledgeState=60,currPage=1" with page 2 becomes
                // "pledgeState=60,currPage=2". With no prior query IndexOf is -1, so Substring
                // throws and the error is only logged.
                string subStr = preQueText.Substring(preQueText.IndexOf("currPage"));

                string replaceNewStr = preQueText.Replace(subStr, "currPage=" + currentPageNo);
                replaceNewStr = DataParse.getBusinessHead("G547", replaceNewStr, true, "");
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
                // Runs the pager update on the UI thread and blocks until it finishes, so callers
                // on other threads can use it.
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

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Version "2.5" hides only the revoke button here.
                if (CommonData.version == "2.5")
                {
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
                    // Cleared first so a repeated Loaded event does not add a second item. The
                    // lone item shows tradeCusName, while query_Click sends CommonData.UserCode
                    // for branch type "02".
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
