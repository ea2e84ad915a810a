/*
 * Shows a simple dialog whose button closes it, logging any exception raised while closing.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace cylavio
{
    /// <summary>
    /// subwin.xaml 的交互逻辑
    /// </summary>
    public partial class subWin : Window
    {
        public subWin()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 关闭当前窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Close ends only this window, and the rest of the application keeps running.
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                string info = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(info);
            }
        }
    }
}
