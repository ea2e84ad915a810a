/*
 * Lists messages from the shared CommonData.G416Data table and marks each one read on the server
 * the first time its row is selected. query_Click sends a "G416" request filtered by client and
 * status; selecting a row shows its CONTENT, sends a "G103" request with msgStatus=1 for that
 * msgID, flags the row locally, and lowers the unread count that the status window displays. The
 * msgIDs list stops the same message from being reported twice while this control lives.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;


namespace cylavio
{
    /// <summary>
    /// G416Win.xaml 的交互逻辑
    /// </summary>
    public partial class G416Win : UserControl
    {
        /// <summary>
        /// IDs already reported as read by this instance; an ID is added before the request is
        /// sent, so reselecting a row never resends.
        /// </summary>
        List<string> msgIDs = new List<string>();
        public G416Win() 
        {
            InitializeComponent();
            resultList.ItemsSource = CommonData.G416Data.DefaultView;
            // Starts on the first status entry so query_Click always finds a selected item with a
            // Tag.
            msgStatus_.SelectedIndex = 0;
        }

        private void query_Click(object sender, RoutedEventArgs e)
        {
            string msgStatusStr = "";
            // Each status item carries its server value in Tag; "-1" drops the msgStatus filter
            // entirely.
            string msgStatus = (msgStatus_.SelectedItem as ComboBoxItem).Tag.ToString();
            if (msgStatus != "-1")
            {
                msgStatusStr = "msgStatus=" + msgStatus;
            }
            string usercodeStr = "";
            // Branch "01" sends the INNERCLIENTID of the chosen client as innerClientId; branch
            // "02" sends CommonData.UserCode.
            if (CommonData.branchType == "01")
            {
                if (tradeUserCode.Text != "")
                {
                    usercodeStr = "innerClientId=" + tradeUserCode.SelectedValue.ToString() + ",";
                }
            }
            else if (CommonData.branchType == "02")
            {
                usercodeStr = "innerClientId=" + CommonData.UserCode + ",";
            }
            // The client part, ending in a comma, goes first and the status part last. Example:
            // client C1 and status 0 give "innerClientId=C1,msgStatus=0".
            msgStatusStr = usercodeStr + msgStatusStr;
            string msgStr = DataParse.getBusinessHead("G416", msgStatusStr, true, "");
            CommonData.asyncs.Send(msgStr);

        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            DataParse.CloseComponent("G416");
        }


        public void Refresh(string x39, string type)
        {
            
        }

        private void resultList_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (resultList.SelectedItem != null)
                {
                    // The selected row's text is shown even when the message was already marked
                    // read.
                    textBox.Text = (resultList.SelectedItem as DataRowView)["CONTENT"].ToString();
                    string msgId = (resultList.SelectedItem as DataRowView)["msgID"].ToString();
                    if (msgIDs.Contains(msgId))
                    {
                        return;
                    }
                    msgIDs.Add(msgId);
                    string msgStatus = "1";

                    if (msgId == "")
                        return;
                    if (msgStatus == "")
                        return;
                    string msgStr = "msgID=" + msgId + ",msgStatus=" + msgStatus;
                    msgStr = DataParse.getBusinessHead("G103", msgStr, true, "");
                    CommonData.asyncs.Send(msgStr);
                    (resultList.SelectedItem as DataRowView)["msgStatus"] = "1";

                    // G416ItemsCount is shared under CommonData.G416LockObj; it is lowered only
                    // while at least 1, so it stays non-negative, and the status window's text is
                    // rewritten with the new number.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        lock (CommonData.G416LockObj)
                        {
                            if (CommonData.G416ItemsCount >= 1)
                            {
                                CommonData.G416ItemsCount--;
                                CommonData.BGStatusWinWinObj.G416Info.Text = "您有" + CommonData.G416ItemsCount.ToString() + "条未读预警信息！";
                            }                                                       
                        }
                    }));
                }
                else
                {
                    // Clearing the selection also clears the detail text.
                    textBox.Text = "";
                }
            }
            catch (Exception ex)
            {
                CommonData.logInstance.Debug(ex.Message);
            }

        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (CommonData.branchType == "01")
            {
                tradeUserCode.ItemsSource = CommonData.G418Data.DefaultView;
                tradeUserCode.DisplayMemberPath = "CLIENTABBR";
                // The value path is INNERCLIENTID here, unlike the other panels, because this
                // request filters by innerClientId.
                tradeUserCode.SelectedValuePath = "INNERCLIENTID";
            }
            else if (CommonData.branchType == "02")//非做市商，交易员客户编码客户自己
            {
                tradeUserCode.Items.Clear();
                ComboBoxItem item = new ComboBoxItem();
                item.Content = CommonData.tradeCusName;
                item.Style = (Style)this.FindResource("ComboBoxItemStyle");
                tradeUserCode.Items.Add(item);
                tradeUserCode.SelectedIndex = 0;
            }
        }
    }
}
