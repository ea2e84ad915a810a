/*
 * Queries exchange customer stock (G507) for a chosen customer and seat type, and shows the
 * results in a list bound to CommonData.G507Data. On load, the customer combo box is filled
 * according to CommonData.branchType: branch "01" binds it to the G418 table, and branch "02"
 * shows only the current customer's name. query_Click validates the selections, builds a key=value
 * body, wraps it with getBusinessHead and sends it through CommonData.asyncs. A failing reply is
 * reported by Refresh1, while result rows reach the list through the shared table view.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace cylavio
{
    /// <summary>
    /// Interaction logic for G507Win.xaml
    /// </summary>
    public partial class G507Win : UserControl
    {
        public G507Win()
        {
            InitializeComponent();
            // The list shows the shared table's default view, so whatever fills
            // CommonData.G507Data appears here without further code.
            resultList.ItemsSource = CommonData.G507Data.DefaultView;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)// 加载事件
        {
            try
            {
                // A branchType other than "01" or "02" leaves the combo box empty, which makes
                // query_Click stop at the customer check.
                if (CommonData.branchType == "01")
                {
                    //交易客户下拉框绑定值
                    tradeUserCode.ItemsSource = CommonData.G418Data.DefaultView;
                    // The combo box shows CLIENTABBR values, and SelectedValue returns the
                    // matching USERCODE, which is what query_Click sends.
                    tradeUserCode.DisplayMemberPath = "CLIENTABBR";
                    tradeUserCode.SelectedValuePath = "USERCODE";
                }
                else if (CommonData.branchType == "02")
                {
                    // Only the display name goes into the box. For this branch, query_Click sends
                    // CommonData.UserCode rather than the item content.
                    tradeUserCode.Items.Clear();
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = CommonData.tradeCusName;
                    item.Style = (Style)this.FindResource("ComboBoxItemStyle");//赋值ComboBoxitem中的应用程序自执行样式
                    tradeUserCode.Items.Add(item);
                    tradeUserCode.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                string sInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sInfo);
            }
        }
        /// <summary>
        /// Only failures are announced; nothing is shown for code "00000000". The reason is x40
        /// when non-empty, otherwise the errorInfoDic entry for x39, otherwise empty.
        /// </summary>
        public void Refresh1(string x39,string x40, string type)//查询返回事件
        {
            try
            {
                if (x39 != "00000000")
                {
                    string sInfo = "";
                    if (x40 == "")
                    {
                        if (CommonData.errorInfoDic.ContainsKey(x39))
                        {
                            sInfo = CommonData.errorInfoDic[x39];
                        }
                    }
                    else
                    {
                        sInfo = x40.ToString();
                    }
                    MessageBox.Show("交易所客户库存查询失败: " + sInfo,"提示");
                }
            }
            catch (Exception ex)
            {
                string sInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sInfo);
            }
        }

        private void query_Click(object sender, RoutedEventArgs e)/// 查询点击事件
        {
            try
            {
                if (tradeUserCode.Text == "")
                {
                    MessageBox.Show("请选择客户名称！", "提示");
                    return;
                }

                // The seat type display text maps to a code: "自营" gives 0 and "代理" gives 1. Any
                // other non-empty text adds no seatType field at all.
                string sSeatType = "";
                if (seatType.Text == "")//席位类型不能为空
                {
                    MessageBox.Show("请选择席位类型！", "提示");
                    return;
                }
                else if (seatType.Text == "自营")
                {
                    sSeatType = "seatType=0,";
                }
                else if (seatType.Text == "代理")
                {
                    sSeatType = "seatType=1,";
                }

                string sTradeUserCode = "";
                // Example: branch "02" with UserCode "U1" and seat "代理" gives the body
                // "seatType=1,tradeUserCode=U1". With an unknown branchType, the body ends in the
                // trailing comma of the seat field.
                if (CommonData.branchType == "01")
                {
                    if (tradeUserCode.Text != "")//清算会员代码
                    {
                        sTradeUserCode = "tradeUserCode=" + tradeUserCode.SelectedValue.ToString();
                    }
                }
                else if (CommonData.branchType == "02")
                {
                   sTradeUserCode = "tradeUserCode=" + CommonData.UserCode;
                }
                string sArg1 = sSeatType + sTradeUserCode;
                sArg1 = DataParse.getBusinessHead("G507", sArg1, true, "");

                CommonData.asyncs.Send(sArg1);
            }
            catch (Exception ex)
            {
                string sInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sInfo);
            }

        }

        private void cancel_Click(object sender, RoutedEventArgs e)//取消按钮点击事件
        {
            try
            {
                DataParse.CloseComponent("G507");
            }
            catch (Exception ex)
            {
                string sInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sInfo);
            }
        }
    }
}
