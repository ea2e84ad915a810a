/*
 * A print preview control that prints its grid gd through the standard print dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.AvalonDock.Layout;


namespace cylavio
{
    /// <summary>
    /// G412Print.xaml 的交互逻辑
    /// </summary>
    public partial class G412Print : UserControl
    {
        public G412Print()
        {
            InitializeComponent();
        }

        private void PrintGrid_Click(object sender, RoutedEventArgs e)
        {
            PrintDialog printDialog = new PrintDialog();
            Nullable<Boolean> needPrint = printDialog.ShowDialog();
            
            // ShowDialog returns a nullable bool, so both false and null count as cancelled.
            if (needPrint==true)
            {
                // Prints gd as it is currently laid out.
                printDialog.PrintVisual(this.gd, "Print Receipt");
            }
            
        }
    }
}
