/*
 * Collects a pledge transaction between two members, checks it and sends it as a G541 request,
 * then reports the returned code. On load it fills the trade-user combo according to
 * CommonData.branchType and sets a default due date. add_Click and delChild keep a stack of
 * G541ChildComponent rows in loopContent, each 40 pixels lower than the last. query_Click checks
 * the counterparty, contract, loan and days fields and joins them with each row's getArg text and
 * the trade user into one comma-separated message. It then wraps the message with
 * DataParse.getBusinessHead and sends it through CommonData.asyncs, and Refresh later shows the
 * outcome.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using System.Windows.Markup;
using cylavio;

namespace cylavio
{
    /// <summary>
    /// 质押会员间交易申请 货款质押融资 申请交易 
    /// </summary>
    public partial class G541Win : System.Windows.Controls.UserControl
    {
        public G541Win()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception error)
            {
                string errorInfo = "Message:" + error.Message + "\nSource:" + error.Source + "\nStackTrace:" + error.StackTrace;
                CommonData.logInstance.Debug(errorInfo);
            }
        }

 
        //查询按钮
        private void query_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // Rows are required before any field is checked, so an empty list is the first
                // thing reported.
                if (loopContent.Children.Count <= 0)
                {
                    MessageBox.Show("提示质押物不能为空!", "提示");
                    return;
                }
                    // Each piece below ends in a comma once set, so the pieces can be joined
                    // directly ahead of listData.
                    string Common = "";   //字段   发起方—1.货款质权方发起组“G541”---（融资方报文）
                string Optioanal = "";
                string optioanal = "";
                string OPclientID = "";
                string opcontractNoID = "";
                string opdloanContractNo = "";
                string opdloanAmount = "";
                string opddaysCount = "";
                string opddueDate = "";

                // The role is matched on its displayed text: "质权方" (pledgee) sends origApp=2 and
                // any other choice sends origApp=1. With nothing selected the cast gives null, and
                // the catch ends the handler.
                string role = (origApp_.SelectedItem as ComboBoxItem).Content.ToString();    //发起角色类型
                if (role == "质权方")
                {
                    Common = "origApp=2,";             
                }
                else
                {
                    Common = "origApp=1,";                  
                }


                // Fields are checked in screen order, and the first empty one stops the send with
                // its own prompt.
                if (opMemberID_.Text != "")                   
                {                  
                    Optioanal = "opMemberID=" + opMemberID_.Text + ",";                     
                }
                else
                {
                    MessageBox.Show("交易对手方会员代码不能为空", "提示");
                    return;
                }
                if (opSeatID_.Text != "")
                {
                    optioanal = "opSeatID=" + opSeatID_.Text + ",";
                }
                else
                {
                    MessageBox.Show("交易对手方席位代码不能为空", "提示");
                    return;
                }
                // Only length is checked: 9 or 11 characters are refused, but any content of
                // exactly 10 characters passes.
                if (opClientID_.Text.Length == 10)
                {
                    OPclientID = "opClientID=" + opClientID_.Text + ",";
                }
                else
                {
                    MessageBox.Show("请输入10位长度交易对手方客户代码", "提示");
                    return;
                }
                if (contractNo_.Text != "")
                {
                    opcontractNoID = "contractNo=" + contractNo_.Text + ",";
                }
                else
                {
                    MessageBox.Show("质押合约编号不能为空", "提示");
                    return;
                }
                if (loanContractNo_.Text != "")
                {
                    opdloanContractNo = "loanContractNo=" + loanContractNo_.Text + ",";
                }
                else
                {
                    MessageBox.Show("贷款合约编号不能为空", "提示");
                    return;
                }

                if (loanAmount_.Text != "")
                {
                    opdloanAmount = "loanAmount=" + loanAmount_.Text + ",";
                }
                else
                {
                    MessageBox.Show("贷款金额不能为空", "提示");
                    return;
                }


                if (daysCount_.Text != "")
                {
                    opddaysCount = "daysCount=" + daysCount_.Text + ",";
                }
                else
                {
                    MessageBox.Show("质押天数不能为空", "提示");
                    return;

                }
                // SelectedDate is a nullable DateTime whose ToString gives an empty string when it
                // is unset, so this tests for a value; with no date the dueDate field is left out
                // of the message.
                if (dueDate_.SelectedDate.ToString() != "")
                {
                    // The date is sent as eight digits in yyyyMMdd form.
                    opddueDate = "dueDate=" + dueDate_.SelectedDate.Value.ToString("yyyyMMdd") + ",";
                }



                // 质押物
                string structure1 = "listData=[";             
                // Each row's getArg text is wrapped in braces with no separator, for example
                // listData=[{...}{...}]; an empty result from any row stops the send.
                for (int i = 0; i < loopContent.Children.Count; i++)
                {
                    if (loopContent.Children[i] is G541ChildComponent)
                    {
                        string msg = (loopContent.Children[i] as G541ChildComponent).getArg();
                        if (msg != "")
                        {
                            structure1 = structure1 + "{" + msg + "}";
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                structure1 = structure1 + "]";

                if (loopContent.Children.Count == 0)
                {
                    MessageBox.Show("请设置交割品种、仓库代码及质押重量", "提示");
                    return;
                }
                string tradeUserCodeMsg = "";
                // Headquarters (01) sends the USERCODE chosen in the combo, but only when the
                // combo text is not empty. A branch (02) sends CommonData.UserCode whatever the
                // combo shows, and any other branch type sends no tradeUserCode.
                if (CommonData.branchType == "01")    //会员总部
                {
                    if (tradeUserCode.Text != "")
                    {
                        tradeUserCodeMsg = "tradeUserCode=" + tradeUserCode.SelectedValue.ToString() + ",";
                    }
                }
                else if (CommonData.branchType == "02")  //分会
                {
                    tradeUserCodeMsg = "tradeUserCode=" + CommonData.UserCode + ",";
                }

                // The fields go into the message in this order: origApp, opMemberID, opSeatID,
                // opClientID, contractNo, loanContractNo, loanAmount, dueDate, daysCount,
                // tradeUserCode, listData.
                string sendMsg = Common + Optioanal + optioanal + OPclientID + opcontractNoID + opdloanContractNo + opdloanAmount + opddueDate + opddaysCount + tradeUserCodeMsg + structure1;



                sendMsg = DataParse.getBusinessHead("G541", sendMsg, true, "");
                CommonData.asyncs.Send(sendMsg);

            }
            catch (Exception error)
            {
                string errorInfo = "Message:" + error.Message + "\nSource:" + error.Source + "\nStackTrace:" + error.StackTrace;
                CommonData.logInstance.Debug(errorInfo);
            }
        }
        //取消按钮
        private void cancle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A UserControl has no Close method of its own, so the host is asked to close the
                // component registered as G541.
                DataParse.CloseComponent("G541");
            }
            catch (Exception error)
            {
                string errorInfo = "Message:" + error.Message + "\nSource:" + error.Source + "\nStackTrace:" + error.StackTrace;
                CommonData.logInstance.Debug(errorInfo);
            }
        }
        //增加
        private void add_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                G541ChildComponent childInstance = new G541ChildComponent();
                int count = loopContent.Children.Count;
                // The top margin is 40 times the number of existing rows, so the first row sits at
                // 0 and the fourth at 120.
                int newMargin = count * 40;
                childInstance.Margin = new Thickness(0, newMargin, 0, 0);
                // Gives the new row a reference back to this control.
                childInstance.parentInstance = this;
                loopContent.Children.Add(childInstance);

                // Preselecting the first entries gives the row a variety and a warehouse before
                // the user changes anything.
                childInstance.varietyID_.SelectedIndex = 0;
                childInstance.warehouseID_.SelectedIndex = 0;

            }
            catch (Exception error)
            {
                string errorInfo = "Message:" + error.Message + "\nSource:" + error.Source + "\nStackTrace:" + error.StackTrace;
                CommonData.logInstance.Debug(errorInfo);
            }

        }

        /// <summary>
        /// Removes one row and restacks the rest from the top; deleting the first of three moves
        /// the other two to 0 and 40.
        /// </summary>
        public void delChild(UserControl child)
        {
            try
            {
                loopContent.Children.Remove(child);

                for (int i = 0; i < loopContent.Children.Count; i++)
                {
                    (loopContent.Children[i] as G541ChildComponent).Margin = new Thickness(0, i * 40, 0, 0);
                }
            }
            catch (Exception error)
            {
                string errorInfo = "Message:" + error.Message + "\nSource:" + error.Source + "\nStackTrace:" + error.StackTrace;
                CommonData.logInstance.Debug(errorInfo);
            }
        }

        //刷新界面(注册到全局变量中)
        public void Refresh(string x39, string type)   // x39返回码
        {
            try
            {
                // "00000000" means success; any other code shows its text from
                // CommonData.errorInfoDic, or no detail when the code is not listed.
                if (x39 != "00000000")
                {
                    string error = "";

                    if (CommonData.errorInfoDic.ContainsKey(x39))
                    {
                        error = CommonData.errorInfoDic[x39];
                    }

                    MessageBox.Show("质押申请失败: " + error, "提示");
                    return;
                }
                else
                {
                    MessageBox.Show("质押申请成功！", "提示");
                    return;
                }
            }
            catch (Exception error)
            {
                string errorInfo = "Message:" + error.Message + "\nSource:" + error.Source + "\nStackTrace:" + error.StackTrace;
                CommonData.logInstance.Debug(errorInfo);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The setup matches query_Click. Headquarters picks from G418Data by CLIENTABBR
                // and sends USERCODE, while a branch shows only its own customer name as a single
                // item, because query_Click sends CommonData.UserCode for it.
                if (CommonData.branchType == "01")      //会员总部
                {
                    tradeUserCode.ItemsSource = CommonData.G418Data.DefaultView;
                    tradeUserCode.DisplayMemberPath = "CLIENTABBR";
                    tradeUserCode.SelectedValuePath = "USERCODE";
                }
                else if (CommonData.branchType == "02")  //分会
                {
                    tradeUserCode.Items.Clear();
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = CommonData.tradeCusName;
                    // FindResource throws if ComboBoxItemStyle is not found, and the outer catch
                    // then skips the due-date default below.
                    item.Style = (Style)FindResource("ComboBoxItemStyle");
                    tradeUserCode.Items.Add(item);
                    tradeUserCode.SelectedIndex = 0;
                }
                if (CommonData.SHGtradeDate != "")
                {
                    try
                    {
                        // CommonData.SHGtradeDate must be eight digits in yyyyMMdd form; a value
                        // that does not parse falls back to today, as an empty one does.
                        DateTime dt = DateTime.ParseExact(CommonData.SHGtradeDate, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                        dueDate_.SelectedDate = dt;
                    }
                    catch (Exception)
                    {
                        dueDate_.SelectedDate = DateTime.Now;
                    }
                }
                else
                {
                    dueDate_.SelectedDate = DateTime.Now;
                }
            }
            catch (Exception error)
            {
                string errorInfo = "Message:" + error.Message + "\nSource:" + error.Source + "\nStackTrace:" + error.StackTrace;
                CommonData.logInstance.Debug(errorInfo);
            }

        }
    }
}
