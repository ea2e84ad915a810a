/*
 * A dialog for reordering contracts. Each ListBoxItem's text is one character for buy/sell, a
 * separator, then the product id from index 2. The up and down buttons swap product ids between
 * neighbouring rows. Confirm writes each row's text back to SHOW_VALUE in
 * CommonData.G333ContractTable, then rebuilds G333WinObj.datatableAll sorted by SHOW_VALUE. It
 * then resets that window's selections, saves the order to cfg/contractOrder.ini and hides the
 * docked panel. Cancel only hides the panel.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.AvalonDock.Layout;
using System.IO;
using System.Data;

namespace cylavio
{
    /// <summary>
    /// G333ContractSort.xaml 的交互逻辑
    /// </summary>
    public partial class G333ContractSort : UserControl
    {
        public G333ContractSort()
        {
            try
            {
                InitializeComponent();
               
            }
            catch (Exception ex)
            {
                string estr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(estr);
            }
        }

        private void button_Copy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Moving up needs a selection that is not the first row. -1 means nothing is
                // selected.
                if (listBox.SelectedIndex != 0 && listBox.SelectedIndex != -1)
                {
                    int index = listBox.SelectedIndex;
                    string tempStr1 = ((ListBoxItem)(listBox.Items[index])).Content.ToString();
                    // This swap exchanges only the product ids, and each position keeps its own
                    // buy/sell letter. For example, with items "B-a" and "S-b" and index 1
                    // selected, index 1 becomes "S-a" and index 0 becomes "B-b".
                    string buyOrSell1 = tempStr1.Substring(0, 1);
                    string prodId1 = tempStr1.Substring(2);
                    string tempStr2 = ((ListBoxItem)(listBox.Items[index - 1])).Content.ToString();
                    string buyOrSell2 = tempStr2.Substring(0, 1);
                    string prodId2 = tempStr2.Substring(2);

                    ((ListBoxItem)(listBox.Items[index])).Content = buyOrSell1 + "-" + prodId2;
                    ((ListBoxItem)(listBox.Items[index - 1])).Content = buyOrSell2 + "-" + prodId1;
                    // The selection follows the product id that moved up.
                    listBox.SelectedIndex = index - 1;
                }
                else
                {
                    MessageBox.Show("无法上移");
                }
            }
            catch (Exception ex)
            {
                string estr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(estr);
            }
        }

        private void button_Copy1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Mirrors the move-up handler. It is blocked on the last row or when there is no
                // selection, and it swaps product ids with the row below.
                if (listBox.SelectedIndex != listBox.Items.Count - 1 && listBox.SelectedIndex != -1)
                {
                    int index = listBox.SelectedIndex;
                    string tempStr1 = ((ListBoxItem)(listBox.Items[index])).Content.ToString();
                    string buyOrSell1 = tempStr1.Substring(0, 1);
                    string prodId1 = tempStr1.Substring(2);
                    string tempStr2 = ((ListBoxItem)(listBox.Items[index + 1])).Content.ToString();
                    string buyOrSell2 = tempStr2.Substring(0, 1);
                    string prodId2 = tempStr2.Substring(2);

                    ((ListBoxItem)(listBox.Items[index])).Content = buyOrSell1 + "-" + prodId2;
                    ((ListBoxItem)(listBox.Items[index + 1])).Content = buyOrSell2 + "-" + prodId1;
                    // The selection follows the product id that moved down.
                    listBox.SelectedIndex = index + 1;
                }
                else
                {
                    MessageBox.Show("无法下移");
                }
            }
            catch (Exception ex)
            {
                string estr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(estr);
            }
        }

        private void confirm_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                int count = listBox.Items.Count;
                for (int i = 0; i < count; i++)
                {
                    // Items without at least two characters of text throw in Substring. The
                    // exception is caught by the outer handler, and nothing further runs.
                    string tempStr = ((ListBoxItem)(listBox.Items[i])).Content.ToString();
                    string prodId = tempStr.Substring(2);
                    string buyOrSell = tempStr.Substring(0, 1);

                    // Single quotes are doubled so the product id is a valid DataTable filter
                    // literal. If no row matches, drs[0] throws and the whole confirm is aborted
                    // before the panel is hidden.
                    DataRow[] drs = CommonData.G333ContractTable.Select("PRODID='" + prodId.Replace("'", "''") + "'");
                    // SHOW_VALUE receives the full item text, buy/sell letter included.
                    drs[0]["SHOW_VALUE"] = tempStr;
                }

                CommonData.G333WinObj.datatableAll.Clear();
                // Rows are re-imported in ascending order of the SHOW_VALUE text, a string
                // comparison, before sortTable is applied.
                DataRow[] contractRows = CommonData.G333ContractTable.Select("", "SHOW_VALUE asc");
                for (int i = 0; i < contractRows.Length; i++)
                {
                    CommonData.G333WinObj.datatableAll.ImportRow(contractRows[i]);
                }

                CommonData.G333WinObj.sortTable(CommonData.G333WinObj.datatableAll);
                // The changes to the other window's controls are made through the application
                // dispatcher. Clearing both selections and prodId keeps stale choices from the old
                // order from remaining.
                Application.Current.Dispatcher.Invoke(new System.Threading.ThreadStart(() =>
                {
                    CommonData.G333WinObj.conCode.Items.Refresh();
                    CommonData.G333WinObj.conCode.SelectedIndex = -1;
                    CommonData.G333WinObj.buysel.SelectedIndex = -1;
                    CommonData.G333WinObj.buysel.SelectedItem = null;
                    CommonData.G333WinObj.prodId = "";
                }));

                //save
                try
                {
                    // Passing false overwrites the file. It receives one SHOW_VALUE line per row
                    // in the default view's current order.
                    StreamWriter sw = new StreamWriter("cfg/contractOrder.ini", false);
                    int drcount = CommonData.G333WinObj.datatableAll.DefaultView.Count;
                    for (int i = 0; i < drcount; i++)
                    {
                        sw.WriteLine(CommonData.G333WinObj.datatableAll.DefaultView[i]["SHOW_VALUE"].ToString());
                    }
                    sw.Close();
                }
                catch (Exception ex)
                {
                    // A save failure is logged only. The panel is still hidden below.
                    CommonData.logInstance.Debug("报单保存合约代码新顺序失败:" + ex.Message);
                    string estr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                    CommonData.logInstance.Debug(estr);
                }

                LayoutAnchorable qConWin = CommonData.LayoutAnchorableMap["G333ContractSort"];
                // The panel is found by its "G333ContractSort" key. A missing key throws and is
                // logged by the outer catch.
                qConWin.Hide(true);
            }
            catch (Exception ex)
            {
                string estr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(estr);
            }
        }

        private void cancel_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cancelling discards the reordering done in the list. Nothing is written back, so
                // the table and the file keep their previous order.
                LayoutAnchorable qConWin = CommonData.LayoutAnchorableMap["G333ContractSort"];
                qConWin.Hide(true);
            }
            catch (Exception ex)
            {
                string estr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(estr);
            }
        }
       
        

    }
}
