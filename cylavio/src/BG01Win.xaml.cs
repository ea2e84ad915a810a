/*
 * Shows the BG01Data table in a grid and keeps another panel's product selection in step with it.
 * The constructor registers the instance in CommonData.BG01WinObj, freezes the leading columns and
 * binds the grid to the table's default view. Picking a row looks up its PROD_ID in the panel
 * chosen by CommonData.layout and moves that panel's selection to match. Each handler catches
 * failures and writes them to the debug log.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace cylavio {
  /// <summary>
  /// BG01Win.xaml 的交互逻辑
  /// </summary>
  public partial class BG01Win : UserControl {
    public BG01Win() {
      try {
        InitializeComponent();
        CommonData.BG01WinObj = this;
        initListDisplay();
        mifp_miflst.ItemsSource = CommonData.BG01Data.DefaultView;
      } catch (Exception ee) {
        string errStr = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
        CommonData.logInstance.Debug(errStr);
      }
    }

    public void initListDisplay() {
      try {
        // FrozenColumnCount is set only when at least two columns exist, so a grid with fewer
        // columns stays unfrozen.
        if (mifp_miflst.Columns.Count >= 2) {
          mifp_miflst.FrozenColumnCount = 2;
        }
      } catch (Exception ee) {
        string errStr = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
        CommonData.logInstance.Debug(errStr);
      }
    }

    private void grid1_PreviewMouseWheel(object sender, MouseWheelEventArgs e) {
    }

    private void tran_mktinf_SizeChanged(object sender, SizeChangedEventArgs e) {
      try {
        // Copies this control's explicit size onto grid1; if Width or Height was never set, the
        // value is NaN and grid1 auto-sizes in that dimension.
        grid1.Height = this.Height;
        grid1.Width = this.Width;
      } catch (Exception ee) {
        string errStr = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
        CommonData.logInstance.Debug(errStr);
      }
    }

    private void mifp_miflst_SelectionChanged(object sender, SelectionChangedEventArgs e) {
      try {
        if (mifp_miflst.SelectedItem == null) { return; }
        string prod_id = (mifp_miflst.SelectedItem as System.Data.DataRowView)["PROD_ID"].ToString();
        CommonData.logInstance.Debug("mifp_miflst_SelectionChanged 函数被触发，已找到对应prod_id!!!!!!");
        if (CommonData.layout == "s") {
          foreach (System.Data.DataRowView indexitem in CommonData.G301WinObj.cltmod_conlst.Items) {
            if (indexitem["PRODID"].ToString() == prod_id)
            {
              // Assigns only when the match is not already selected, then stops at the first
              // matching row.
              if (CommonData.G301WinObj.cltmod_conlst.SelectedItem != indexitem)
                CommonData.G301WinObj.cltmod_conlst.SelectedItem = indexitem;
              break;
            }
          }
        } else if (CommonData.layout == "c") {
          // Single quotes are doubled for the filter syntax, so A'B becomes PRODID='A''B'. If no
          // row matches, the [0] index throws and the catch below logs it.
          System.Data.DataRow dr = CommonData.G333WinObj.datatableAll.Select("PRODID='" + prod_id.Replace("'", "''") + "'")[0];
          // The row's position in datatableAll becomes conCode's selected index.
          int intdex = CommonData.G333WinObj.datatableAll.Rows.IndexOf(dr);
          CommonData.G333WinObj.conCode.SelectedIndex = intdex;
        }
      } catch (Exception ee) {
        CommonData.logInstance.Debug("行情列表选择:" + ee.Message);
        string errStr = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
        CommonData.logInstance.Debug(errStr);
      }
    }

    public void Refresh(string x39, string type) {
    }

    private void GridView_ScrollChanged(object sender, System.Windows.Controls.ScrollChangedEventArgs e) {
    }

    private void GridView_ScrollChanged(object sender, System.Windows.RoutedEventArgs e) {
    }
  }
}
