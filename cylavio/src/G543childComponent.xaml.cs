/*
 * Provides one editable row of a G543 cancellation: a variety and a warehouse picked from shared
 * CommonData tables, plus a weight typed in. The constructor binds both combo boxes, and the host
 * window stacks the rows and reads each one through getArg. The row's own delete button removes it
 * from its Grid and restacks the remaining siblings 40 pixels apart.
 */
using System;
using System.Windows;
using System.Windows.Controls;
namespace cylavio
{
    /// <summary>
    /// 单个交割品种组件
    /// </summary>
    public partial class G543ChildComponent : UserControl
    {
        public UserControl parentInstance = null;
        public G543ChildComponent()
        {
            try
            {
                InitializeComponent();
                // The combo shows PRODID, but its SelectedValue is the row's VARIETYID, which is
                // what getArg sends; the warehouse combo likewise shows WARENAME and sends
                // WAREHOUSEID.
                varietyID_.ItemsSource = CommonData.G101Data_B.DefaultView;
                varietyID_.SelectedValuePath = "VARIETYID";
                varietyID_.DisplayMemberPath = "PRODID";

                warehouseID_.ItemsSource = CommonData.G102Data.DefaultView;
                warehouseID_.SelectedValuePath = "WAREHOUSEID";
                warehouseID_.DisplayMemberPath = "WARENAME";
            }
            catch (Exception error)
            {
                string errorInfo = "Message:" + error.Message + "\nSource:" + error.Source + "\nStackTrace:" + error.StackTrace;
                CommonData.logInstance.Debug(errorInfo);
            }

        }

        //传递界面选择到后台
        public string getArg()
        {
            string arg = "";
            try
            {
              
               
                // With no selection SelectedValue is null and ToString throws; the catch then
                // returns the still-empty arg, which the caller treats as a stop.
                string varietyID = "VARIETYID=" + varietyID_.SelectedValue.ToString() + ",";
                string warehouseID = "WAREHOUSEID=" + warehouseID_.SelectedValue.ToString() + ",";
                string stdWeight = "";
                // Only emptiness is checked and the weight is sent as typed, for example
                // VARIETYID=a,WAREHOUSEID=b,STDWEIGHT=10 with no trailing comma.
                if (stdWeight_.Text != "")
                {
                    stdWeight = "STDWEIGHT=" + stdWeight_.Text;
                }
                else
                {
                    MessageBox.Show("本次注销重量不能为空", "提示");
                    return "";
                }

                arg = varietyID + warehouseID + stdWeight;
                return arg;
            }
            catch (Exception error)
            {
                string errorInfo = "Message:" + error.Message + "\nSource:" + error.Source + "\nStackTrace:" + error.StackTrace;
                CommonData.logInstance.Debug(errorInfo);
                return arg;
            }
        }

        //删除按钮
        private void delete_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // Assumes the row sits directly in a Grid; restacking after removal keeps the
                // remaining rows at 0, 40, 80 and so on.
                Grid parentGrid = (Grid)this.Parent;
                parentGrid.Children.Remove(this);
                for (int i = 0; i < parentGrid.Children.Count; i++)
                {
                    (parentGrid.Children[i] as G543ChildComponent).Margin = new Thickness(0, i * 40, 0, 0);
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
