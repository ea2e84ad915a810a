/*
 * Binds a list box to the default view of the BG0607Data table, shows each row's state column as
 * its text, and logs any setup exception rather than throwing it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace cylavio {
  /// <summary>
  /// BG0607Win.xaml 的交互逻辑
  /// </summary>
  public partial class BG0607Win : UserControl {
    public BG0607Win() {
      try {
        InitializeComponent();
        listBox.ItemsSource = CommonData.BG0607Data.DefaultView;
        listBox.DisplayMemberPath = "state";
      } catch (Exception ee) {
        string errStr = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
        CommonData.logInstance.Debug(errStr);
      }

    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e) {

    }
  }
}
