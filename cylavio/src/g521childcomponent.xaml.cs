/*
 * One row of the G521 lease form, holding a delivery variety, a warehouse and a weight. The owning
 * G521Win creates the rows, stacks them 40 units apart, and calls getArg on each row when
 * submitting; an empty string from getArg tells it to stop. The warehouse list comes from
 * CommonData.G102Data, and the variety list is filled on load from CommonData.Contract_Map_Market.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace cylavio
{
    /// <summary>
    /// Interaction logic for G521ChildComponent.xaml
    /// </summary>
    public partial class G521ChildComponent : UserControl
    {
        /// <summary>
        /// Set by G521Win when the row is created.
        /// </summary>
        public UserControl parentInstance;
        public G521ChildComponent()
        {
            try
            {
                InitializeComponent();
                warehouseID_.ItemsSource = CommonData.G102Data.DefaultView;
                warehouseID_.SelectedValuePath = "WAREHOUSEID";
                warehouseID_.DisplayMemberPath = "WARENAME";
            }
            catch (Exception ex)
            {
                string sInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sInfo);
            }
        }

        /// <summary>
        /// Builds "VARIETYID=x,WAREHOUSEID=y,STDWEIGHT=z" for this row, or returns "" after a
        /// prompt when the weight is empty. A variety name missing from concodVariteyID leaves x
        /// empty, because TryGetValue then sets the out value to null. With no warehouse selected,
        /// SelectedValue is null and the ToString call throws. The catch logs it and the empty
        /// sResult is returned, which also stops the submit.
        /// </summary>
        public string getArg()
        {
            string sResult = "";
            try
            {
                string sVarietyID = "";
                CommonData.concodVariteyID.TryGetValue(varietyID_.Text.ToString(), out sVarietyID);
                string sVarietyID_ = "VARIETYID=" + sVarietyID + ",";
                string sWarehouseID = "WAREHOUSEID=" + warehouseID_.SelectedValue.ToString() + ",";
                string sStdWeight = "";
                if (stdWeight_.Text != "")//本次租借重量不能为空
                {
                    sStdWeight = "STDWEIGHT=" + stdWeight_.Text;
                }
                else
                {
                    MessageBox.Show("本次注销重量不能为空", "提示");
                    return "";
                }
                return sVarietyID_ + sWarehouseID + sStdWeight;
            }
            catch (Exception ex)
            {
                string sInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sInfo);
            }
            return sResult;
        }

        private void delete_Click_1(object sender, RoutedEventArgs e)//删除按钮点击事件
        {
            try
            {
                // Removes itself from the containing Grid and re-spaces the remaining rows at i*40
                // so no gap is left. For example, after removing the first of three rows, the
                // other two move to offsets 0 and 40. Every remaining child is cast to
                // G521ChildComponent.
                Grid parentInstance = (Grid)this.Parent;
                parentInstance.Children.Remove(this);
                for (int i = 0; i < parentInstance.Children.Count; i++)
                {
                    (parentInstance.Children[i] as G521ChildComponent).Margin = new Thickness(0, i * 40, 0, 0);
                }
            }
            catch (Exception ex)
            {
                string sInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sInfo);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)//loaded时对子元素赋值
        {
            try
            {
                // The list is rebuilt from scratch each time the control loads, starting with a
                // placeholder item at index 0.
                varietyID_.Items.Clear();
                ComboBoxItem item = new ComboBoxItem();
                item.Content = "请选择";
                item.Style = (Style)this.FindResource("ComboBoxItemStyle");//赋值ComboBoxitem中的应用程序自执行样式
                varietyID_.Items.Add(item);
                foreach (KeyValuePair<string, string> keyvaluepair in CommonData.Contract_Map_Market)
                {
                    // Only contracts whose map value is "0" become choices. The key is both the
                    // text shown and the name that getArg looks up in concodVariteyID.
                    if( keyvaluepair.Value.ToString() == "0")
                    {
                        item = new ComboBoxItem();
                        item.Content = keyvaluepair.Key;
                        item.Style = (Style)this.FindResource("ComboBoxItemStyle");//赋值ComboBoxitem中的应用程序自执行样式
                        varietyID_.Items.Add(item);
                    }
                  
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
