/*
 * Lists the rows of the BG03Data table and shows the selected row's bulletinContent in a text box,
 * logging any exception instead of raising it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace cylavio {
  /// <summary>
  /// BG03Win.xaml 的交互逻辑
  /// </summary>
  public partial class BG03Win : UserControl {
    public BG03Win() {
      try {
        InitializeComponent();
        tbap_jgclst.ItemsSource = CommonData.BG03Data.DefaultView;
      } catch (Exception ee) {
        string errStr = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
        CommonData.logInstance.Debug(errStr);
      }
    }

    private void tbap_jgclst_SelectionChanged(object sender, SelectionChangedEventArgs e) {
      try {
        // With no selection, the text box keeps whatever it last showed.
        if (tbap_jgclst.SelectedItem != null) {
          string Content = (tbap_jgclst.SelectedItem as System.Data.DataRowView)["bulletinContent"].ToString();
          textBox.Text = Content;
        }
      } catch (Exception ee) {
        string errStr = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
        CommonData.logInstance.Debug(errStr);
      }
    }

    private void UserControl_SizeChanged_1(object sender, SizeChangedEventArgs e) {
      try {
        // Mirrors this control's explicitly set Width and Height onto grid1, so the inner grid
        // follows resizes of the control.
        grid1.Width = this.Width;
        grid1.Height = this.Height;
      } catch (Exception ee) {
        string errStr = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
        CommonData.logInstance.Debug(errStr);
      }
    }
  }
}
