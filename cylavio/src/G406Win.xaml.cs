/*
 * Runs a query screen for G406 records. On load it fills the customer combo box and the product
 * combo box. The query button turns those choices into a comma-separated filter string, wraps it
 * with DataParse.getBusinessHead and sends it through CommonData.asyncs without waiting for a
 * reply. The result list is bound to CommonData.G406Data, so any rows that later land in that
 * table show up with no further code here. The cancel button closes the screen through
 * DataParse.CloseComponent, and every handler logs exceptions instead of letting them escape.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace cylavio
{
    /// <summary>
    /// G406Win.xaml 的交互逻辑
    /// </summary>
    public partial class G406Win : UserControl
    {
        public Boolean isVisible = false;

        public G406Win()
        {
            try
            {
                InitializeComponent();
                // Binding to the table's DefaultView keeps the list live: rows added to or removed
                // from CommonData.G406Data appear without rebinding.
                resultList.ItemsSource = CommonData.G406Data.DefaultView;
            }
            catch (Exception err)
            {
                // Failures are written to the Debug log with message, source and stack trace and
                // are not shown to the user; the other handlers follow the same pattern.
                String mess = "Message:" + err.Message + "\nSource:" + err.Source + "\nStackTrace:" + err.StackTrace;
                CommonData.logInstance.Debug(mess);
            }
        }

        /// <summary>
        /// 定期查询触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void query_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Empty text means no customer is chosen. Under branchType "02",
                // UserControl_Loaded preselects the single customer item, so this check passes
                // there.
                if (tradeUserCode.Text == "")
                {
                    MessageBox.Show("请选择客户名称！", "提示");
                    return;
                }

                string extend = "";
                string prod = prod_Id.Text.ToString();
                // The placeholder item that UserControl_Loaded adds first carries this text;
                // choosing it sends no prodId filter.
                if (prod != "请选择")
                {
                    extend = "prodId=" + prod + ",";
                }
                string tradusr = "";
                // For "01", SelectedValue is the USERCODE column of the chosen G418Data row,
                // because of the SelectedValuePath set on load. For "02", the combo box holds only
                // a display name, so the code comes from CommonData.UserCode.
                if (CommonData.branchType == "01")
                {
                    if (tradeUserCode.Text != "")
                    {
                        tradusr = "tradeUserCode=" + tradeUserCode.SelectedValue.ToString();
                    }
                }
                else if (CommonData.branchType == "02")
                {
                    tradusr = "tradeUserCode=" + CommonData.UserCode;
                }
                // Example: product AU with customer code C1 gives "prodId=AU,tradeUserCode=C1";
                // with the placeholder product it is just "tradeUserCode=C1".
                extend += tradusr;
                // The request code G406 and the filter go into the packet header; the reply is not
                // handled in this method.
                string packStr1 = DataParse.getBusinessHead("G406", extend, true, "");
                CommonData.asyncs.Send(packStr1);
            }
            catch (Exception err)
            {
                String mess = "Message:" + err.Message + "\nSource:" + err.Source + "\nStackTrace:" + err.StackTrace;
                CommonData.logInstance.Debug(mess);
            }
        }

        /// <summary>
        /// 撤销查询界面触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataParse.CloseComponent("G406");
            }
            catch (Exception err)
            {
                String mess = "Message:" + err.Message + "\nSource:" + err.Source + "\nStackTrace:" + err.StackTrace;
                CommonData.logInstance.Debug(mess);
            }
        }

        public void Refresh(string x39, string type)
        {
        }

        /// <summary>
        /// 绑定及刷新前置通讯数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                //绑定交易用户
                if (CommonData.branchType == "01")
                {
                    // Items come from G418Data rows. Each row shows its CLIENTABBR and yields its
                    // USERCODE as the selected value read by query_Click.
                    this.tradeUserCode.ItemsSource = CommonData.G418Data.DefaultView;
                    this.tradeUserCode.DisplayMemberPath = "CLIENTABBR";
                    this.tradeUserCode.SelectedValuePath = "USERCODE";
                }
                else if (CommonData.branchType == "02")
                {
                    // Items is cleared before the one fixed entry is added, so the box holds
                    // exactly the current customer's name, which is then selected.
                    this.tradeUserCode.Items.Clear();
                    ComboBoxItem item3 = new ComboBoxItem();
                    item3.Content = CommonData.tradeCusName;
                    item3.Style = (Style)FindResource("ComboBoxItemStyle");
                    this.tradeUserCode.Items.Add(item3);
                    this.tradeUserCode.SelectedIndex = 0;
                }

                // The placeholder goes first, so it sits at index 0 ahead of every product entry.
                ComboBoxItem item = new ComboBoxItem();
                item.Content = "请选择";
                item.Style = (Style)FindResource("ComboBoxItemStyle");
                this.prod_Id.Items.Add(item);
                foreach (KeyValuePair<string, string> obj in CommonData.Contract_Map_Market)
                {
                    // Only contracts whose Contract_Map_Market value is "0" become product
                    // choices, and each item shows the contract key.
                    if (obj.Value.ToString() == "0")
                    {
                        ComboBoxItem item2 = new ComboBoxItem();
                        item2.Content = obj.Key;
                        item2.Style = (Style)FindResource("ComboBoxItemStyle");
                        this.prod_Id.Items.Add(item2);
                    }
                }
            }
            catch (Exception err)
            {
                String mess = "Message:" + err.Message + "\nSource:" + err.Source + "\nStackTrace:" + err.StackTrace;
                CommonData.logInstance.Debug(mess);
            }
        }
    }
}
