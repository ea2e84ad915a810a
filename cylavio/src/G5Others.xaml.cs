/*
 * Provides one removable row for entering a standard item, with variety, warehouse and weight
 * inputs, stacked inside a parent Grid. getArg turns the row into a
 * VARIETYID=...,WAREHOUSEID=...,STDWEIGHT=... fragment. The delete button removes the row and
 * restacks the remaining rows 40 units apart.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace cylavio
{
    /// <summary>
    /// G541ChildComponent.xaml 的交互逻辑
    /// </summary>
    public partial class G541ChildComponent : UserControl
    {
        public UserControl parentInstance;

        public G541ChildComponent()
        {
            try
            {
                InitializeComponent();
                // Warehouses come from the shared G102Data table, showing WARENAME and yielding
                // WAREHOUSEID for getArg.
                warehouseID_.ItemsSource = CommonData.G102Data.DefaultView;
                warehouseID_.SelectedValuePath = "WAREHOUSEID";
                warehouseID_.DisplayMemberPath = "WARENAME";
            }
            catch (Exception se)
            {
                String logMsg = "Message:" + se.Message + "\nSource:" + se.Source + "\nStackTrace:" + se.StackTrace;
                CommonData.logInstance.Debug(logMsg);
            }
        }
        
        /// <summary>
        /// 拼装标准品信息报文
        /// </summary>
        /// <returns>拼装好的字符串</returns>
        public string getArg()
        {
            String str = "";
            try
            {
                string variety = ""; // 品种
                // The variety combo's displayed text is mapped to its id. When the text is not a
                // key, TryGetValue leaves variety null and the concatenation yields VARIETYID=,
                // with no value.
                CommonData.concodVariteyID.TryGetValue(varietyID_.Text.ToString(), out variety);
                String arg1 = "VARIETYID=" + variety + ",";

                // A warehouse must be selected. A null SelectedValue throws here, the catch logs
                // it, and the method returns an empty string.
                String arg2 = "WAREHOUSEID=" + warehouseID_.SelectedValue.ToString() + ",";

                String arg3 = "";
                // An empty weight shows a message and returns an empty string, so the result is
                // empty both on this check and on any exception. Example output:
                // VARIETYID=v,WAREHOUSEID=w,STDWEIGHT=10, with no trailing comma.
                if (stdWeight_.Text != "")
                {
                    arg3 = "STDWEIGHT=" + stdWeight_.Text;
                }
                else
                {
                    MessageBox.Show("本次注销重量不能为空", "提示");
                    return "";
                }
                return arg1 + arg2 + arg3;
            }
            catch (Exception se)
            {
                String logMsg = "Message:" + se.Message + "\nSource:" + se.Source + "\nStackTrace:" + se.StackTrace;
                CommonData.logInstance.Debug(logMsg);
            }
            return str;
        }

        /// <summary>
        /// 移出标准品信息视图组件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void delete_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // The direct parent is cast to Grid, and any other parent type throws and is only
                // logged.
                Grid gd = (Grid)this.Parent;
                // After removal, each remaining child gets a top margin of 40 times its new index,
                // so the child now at index 2 gets 80. A child that is not a G541ChildComponent
                // makes the cast yield null, and the loop stops with a logged error.
                gd.Children.Remove(this);
                // 循环设置剩下的组件位置
                for (int i = 0; i < gd.Children.Count; i++)
                {
                    (gd.Children[i] as G541ChildComponent).Margin = new Thickness(0, (double)(i * 40), 0, 0);
                }
            }
            catch (Exception se)
            {
                String logMsg = "Message:" + se.Message + "\nSource:" + se.Source + "\nStackTrace:" + se.StackTrace;
                CommonData.logInstance.Debug(logMsg);
            }
        }
        
        /// <summary>
        /// 视图组件加载时触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The list is cleared and rebuilt on every load, so reloading does not duplicate
                // entries. The placeholder is added first and stays at index 0.
                varietyID_.Items.Clear();
                // 设置第一个默认项请选择
                ComboBoxItem item = new ComboBoxItem();
                item.Content = "请选择";
                item.Style = (Style)this.FindResource("ComboBoxItemStyle");
                varietyID_.Items.Add(item);
                // Only contracts whose mapped value is 0 are offered. Their keys become the text
                // that getArg later looks up in concodVariteyID.
                foreach (KeyValuePair<string, string> kv in CommonData.Contract_Map_Market)
                {
                    if (kv.Value.ToString() == "0")
                    {
                        item = new ComboBoxItem();
                        item.Content = kv.Key;
                        item.Style = (Style)this.FindResource("ComboBoxItemStyle");
                        varietyID_.Items.Add(item);
                    }
                }
            }
            catch (Exception se)
            {
                String logMsg = "Message:" + se.Message + "\nSource:" + se.Source + "\nStackTrace:" + se.StackTrace;
                CommonData.logInstance.Debug(logMsg);
            }
        }
    }
}
