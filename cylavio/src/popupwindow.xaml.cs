/*
 * Shows a message in a draggable window that closes on its button or on the Enter key. Errors from
 * dragging or key handling go to the shared debug log and are not rethrown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace cylavio
{
    /// <summary>
    /// popupwindow.xaml 的交互逻辑
    /// </summary>
    public partial class PopupWindow : Window
    {
        public PopupWindow()
        {
            InitializeComponent();
        }

        public PopupWindow(String info)
        {
            // InitializeComponent must run before the next line, because TB only exists after the
            // XAML is loaded.
            InitializeComponent();
            TB.Text = info;
        }


        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws InvalidOperationException unless the left button is down, so it
                // is checked here.
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    this.DragMove();
                }
            }
            catch (Exception err)
            {
                String s = "Message:" + err.Message + "\nSource:" + err.Source + "\nStackTrace:" + err.StackTrace;

                CommonData.logInstance.Debug(s);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        protected override void OnKeyDown(KeyEventArgs e)//Enter 执行button_Click 功能
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    // Enter closes the window the same way Button_Click does, and marking it
                    // handled stops further processing of the key.
                    this.Close();
                    e.Handled = true;
                }

                // Every key, including Enter after the close, still reaches the base handler.
                base.OnKeyDown(e);

            }
            catch (Exception err)
            {
                String s = "Message:" + err.Message + "\nSource:" + err.Source + "\nStackTrace:" + err.StackTrace;

                CommonData.logInstance.Debug(s);
            }
        }
    }
}
