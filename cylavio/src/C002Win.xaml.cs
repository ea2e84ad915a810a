/*
 * Small draggable window with two buttons. The action button either sends a C002 request carrying
 * userOutType=1 while logged in or, once the connection is lost, offers to close the whole
 * program. The other button only hides the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Manager.Common;
using cylavio;
using System.Net.Sockets;
using Manager.Dictionary;

namespace cylavio
{
    /// <summary>
    /// C002Win.xaml 的交互逻辑
    /// </summary>
    public partial class C002Win : Window
    {
        public C002Win()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
      
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove is only valid while the left button is down, hence the check before
                // calling it.
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    this.DragMove();
                }
            }
            catch (Exception ex)
            {

                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }

        private void btLogin_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (CommonData.loginStatus == true)
                {
                    // DataParse.getBusinessHead wraps the C002 body with its business header
                    // before it is sent over the shared CommonData.asyncs connection.
                    string x39temp = "userOutType=1";
                    x39temp = DataParse.getBusinessHead(CommandCollect.C002, x39temp, true, "");
                    CommonData.asyncs.Send(x39temp);
                }
                else
                {
                    MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show("当前已失去连接，点击确定关闭当前程序！", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question);
                    // Choosing Cancel leaves the program running with this window still open.
                    if (messageBoxResult == MessageBoxResult.OK)
                    {
                        MainWindow.mainExit();
                    }
                }
            }
            catch (Exception ex)
            {

                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        private void btExit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Hide keeps the window object, so the same instance can be shown again later.
                this.Hide();
            }
            catch (Exception ex)
            {
                string str = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(str);
            }
        }
        public void Refresh(string x39, string type)
        {

        }
    }
}
