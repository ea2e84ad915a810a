/*
 * Builds and sends a G521 lease application made up of counterparty details, contract terms, a due
 * date, and one or more variety/warehouse/weight rows. add_Click stacks G521ChildComponent rows in
 * loopContent, each 40 units below the previous one; delChild, or a row's own delete handler,
 * removes a row and re-spaces the rest. query_Click validates the main fields in a fixed order,
 * asks every row for its arguments through getArg, appends the trade user code, wraps the body
 * with getBusinessHead and sends it through CommonData.asyncs. Refresh reports the reply and
 * treats "00000000" as success.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace cylavio
{
    /// <summary>
    /// Interaction logic for G521Win.xaml
    /// </summary>
    public partial class G521Win : UserControl
    {
        public G521Win()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                string sInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sInfo);
            }
        }
        
        private void add_Click(object sender, RoutedEventArgs e)//添加按钮点击事件
        {
            try
            {
                // The new row's offset comes from the current row count: with two rows already
                // present, it is placed at 80.
                G521ChildComponent childCom = new G521ChildComponent();
                int count = loopContent.Children.Count;
                int topHeight = count * 40;
                childCom.Margin = new Thickness(0, topHeight, 0, 0);
                // Stores this window in the row's public field.
                childCom.parentInstance = this;
                loopContent.Children.Add(childCom);
                // Selects the first entry of each list; for the warehouse list, that is the first
                // row of G102Data.
                childCom.varietyID_.SelectedIndex = 0;
                childCom.warehouseID_.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                string sInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sInfo);
            }
        }

        /// <summary>
        /// Removes the given row and re-spaces the remaining ones at i*40, so no gap stays where it
        /// was. Each remaining child must be a G521ChildComponent; otherwise the cast yields null,
        /// the Margin assignment throws, and the exception is only logged.
        /// </summary>
        public void delChild(UserControl child)
        {
            try
            {
                loopContent.Children.Remove(child);
                for (int i = 0; i < loopContent.Children.Count; i++)
                {
                    (loopContent.Children[i] as G521ChildComponent).Margin = new Thickness(0, i * 40, 0, 0);
                }
            }
           catch (Exception ex)
            {
                string sInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sInfo);
            }
        }

        //主界面填写信息
        private void query_Click(object sender, RoutedEventArgs e)//确认按钮点击事件
        {
            try
            {
                // All parts start empty, so an omitted optional field adds nothing to the joined
                // body.
                string sOrigApp = "";
                string sOpClientID = "";
                string sDueDate = "";
                string sOpMemberID = "";
                string sOpSeatID = "";
                string sDaysCount = "";
                string sContractNo = "";
                string sAnnualRate = "";
                string sNotionalPrincipal = "";

                // If no origin is selected, SelectedItem is null and the cast chain throws; the
                // exception is logged and nothing is sent. Any text other than "借出方" (code 1) or
                // "借入方" (code 2) leaves origApp out.
                string orig = (origApp_.SelectedItem as ComboBoxItem).Content.ToString();
                if (orig == "借出方")
                {
                    sOrigApp = "origApp=1,";
                }
                else if (orig == "借入方")
                {
                    sOrigApp = "origApp=2,";
                }
                // Required fields are checked one at a time in this order, and the first empty one
                // shows its prompt and stops the submit. Values are passed exactly as typed, with
                // no numeric check.
                if (opMemberID_.Text != "")//交易对手方会员代码不能为空
                {
                    sOpMemberID = "opMemberID=" + opMemberID_.Text + ",";
                }
                else
                {
                    MessageBox.Show("交易对手方会员代码不能为空","提示");
                    return;
                }
                if (opSeatID_.Text != "")//交易对手方席位代码不能为空
                {
                    sOpSeatID = "opSeatID=" + opSeatID_.Text + ",";
                }
                else
                {
                    MessageBox.Show("交易对手方席位代码不能为空","提示");
                    return;
                }
                if (opClientID_.Text != "")//交易对手方客户代码不能为空
                {
                    sOpClientID = "opClientID=" + opClientID_.Text + ",";
                }
                else
                {
                    MessageBox.Show("交易对手方客户代码不能为空","提示");
                    return;
                }
                if (contractNo_.Text != "")//租借合约编号不能为空
                {
                    sContractNo = "contractNo=" + contractNo_.Text + ",";
                }
                else
                {
                    MessageBox.Show("租借合约编号不能为空","提示");
                    return;
                }
                if (notionalPrincipal_.Text != "")//名义本金不能为空
                {
                    sNotionalPrincipal = "notionalPrincipal=" + notionalPrincipal_.Text  + ",";
                }
                else
                {
                    MessageBox.Show("名义本金不能为空","提示");
                    return;
                }
                if (annualRate_.Text != "")//租借年费率不能为空
                {
                    sAnnualRate = "annualRate=" + annualRate_.Text  + ",";
                }
                else
                {
                    MessageBox.Show("租借年费率不能为空","提示");
                    return;
                }
                if (daysCount_.Text != "")//租借天数不能为空
                {
                    sDaysCount = "daysCount=" + daysCount_.Text  + ",";
                }
                else
                {
                    MessageBox.Show("租借天数不能为空","提示");
                    return;
                }
                // With no date chosen, SelectedDate is null and its ToString is "", so dueDate is
                // left out. A chosen date is written as eight digits in year-month-day order.
                if (dueDate_.SelectedDate.ToString() != "")
                {
                    sDueDate = "dueDate=" + dueDate_.SelectedDate.Value.ToString("yyyyMMdd") + ",";
                }
                // Rows are written back to back with no separator. For example, two rows give
                // "listData=[{VARIETYID=a,WAREHOUSEID=b,STDWEIGHT=5}{VARIETYID=c,WAREHOUSEID=d,STDWEIGHT=7}]".
                string strData = "listData=[";

                for (int i = 0; i < loopContent.Children.Count; i++)
                {
                    if (loopContent.Children[i] is G521ChildComponent)
                    {
                        string childArg = ((loopContent.Children[i] as G521ChildComponent)).getArg();
                        // An empty row result means the row has already shown its prompt or logged
                        // an error, so the whole submit stops without sending.
                        if (childArg == "")
                        {
                            return;
                        }
                        strData = strData + "{" + childArg + "}";
                    }
                }
                strData = strData + "]";
                string sTradeUserCode = "";
                // Branch "01" sends the code selected in the combo box, branch "02" sends
                // CommonData.UserCode, and any other branch sends no tradeUserCode.
                if (CommonData.branchType == "01")
                {
                    if (tradeUserCode.Text != "")//清算会员代码
                    {
                        sTradeUserCode = "tradeUserCode=" + tradeUserCode.SelectedValue.ToString() + ",";
                    }
                }
                else if (CommonData.branchType == "02")
                {
                    sTradeUserCode = "tradeUserCode=" + CommonData.UserCode + ",";
                }
                // With no rows, the loop above has built "listData=[]"; this check rejects that
                // case before anything is sent.
                if (loopContent.Children.Count == 0) {
                    MessageBox.Show("请设置交割品种、仓库代码及租借重量", "提示");
                    return;
                }

                // The field order is fixed. Every part before listData carries its own trailing
                // comma, so listData can come last without one.
                string sArg1 = sOrigApp + sOpMemberID + sOpSeatID + sOpClientID + sContractNo + sNotionalPrincipal + sAnnualRate + sDueDate + sDaysCount + sTradeUserCode + strData;
                sArg1 = DataParse.getBusinessHead("G521", sArg1, true, "");
                CommonData.asyncs.Send(sArg1);
            }
            catch (Exception ex)
            {
                string sInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sInfo);
            }

        }
        private void cancle_Click(object sender, RoutedEventArgs e)//取消按钮点击事件
        {
            try
            {
                DataParse.CloseComponent("G521");
            }
            catch (Exception ex)
            {
                string sInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sInfo);
            }

        }

        /// <summary>
        /// Shows success for code "00000000". For any other code, the reason is looked up in
        /// errorInfoDic and stays empty when the code is unknown.
        /// </summary>
        public void Refresh(string x39, string type)
        {
            try
            {
                if (x39 != "00000000")
                {
                    string sInfo = "";
                    if (CommonData.errorInfoDic.ContainsKey(x39))
                    {
                        sInfo = CommonData.errorInfoDic[x39];
                    }
                    MessageBox.Show("租借申请失败: " + sInfo,"提示");
                }
                else
                {
                    MessageBox.Show("租借申请成功","提示");
                }
            }
            catch (Exception ex)
            {
                string sInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sInfo);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Uses the same combo box setup as the stock query window: branch "01" binds the
                // G418 table with CLIENTABBR shown and USERCODE as the value, and branch "02"
                // shows only the current customer's name.
                if (CommonData.branchType == "01")
                {
                    //交易客户下拉框绑定值
                    tradeUserCode.ItemsSource = CommonData.G418Data.DefaultView;
                    tradeUserCode.DisplayMemberPath = "CLIENTABBR";
                    tradeUserCode.SelectedValuePath = "USERCODE";
                }
                else if (CommonData.branchType == "02")
                {
                    tradeUserCode.Items.Clear();
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = CommonData.tradeCusName;
                    item.Style = (Style)this.FindResource("ComboBoxItemStyle");//赋值ComboBoxitem中的应用程序自执行样式
                    tradeUserCode.Items.Add(item);
                    tradeUserCode.SelectedIndex = 0;
                }
                // The due date defaults to the trading date in CommonData.SHGtradeDate, parsed
                // strictly as yyyyMMdd. An empty or malformed value falls back to the current
                // date, so either path leaves a date selected.
                if (CommonData.SHGtradeDate != "")//当CommonData.SHGtradeDate不为空时，将CommonData.SHGtradeDate赋值给dueDate
                {
                    try
                    {
                        DateTime dt = DateTime.ParseExact(CommonData.SHGtradeDate, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                        dueDate_.SelectedDate = dt;
                    }
                    catch (Exception)//当CommonData.SHGtradeDate为空值或者格式不符合yyyyMMdd的字符串时（比如：为“”时会发生异常）执行的操作
                    {
                        dueDate_.SelectedDate = DateTime.Now;
                    }
                }
                else
                {
                    dueDate_.SelectedDate = DateTime.Now;
                }
               
            }
            catch (Exception ex)
            {
                string sInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sInfo);
            }
        }

    }
}
