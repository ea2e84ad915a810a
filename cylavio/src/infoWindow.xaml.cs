/*
 * A plain window that has no logic beyond closing itself when OK is clicked.
 */
using System.Windows;

namespace cylavio
{
    /// <summary>
    /// 升级提示窗口
    /// </summary>
    public partial class infoWindow : Window
    {
        public infoWindow()
        {
            InitializeComponent();
        }

        private void ok_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
