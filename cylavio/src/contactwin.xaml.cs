/*
 * A UserControl that only loads its XAML layout; it has no code-behind logic.
 */
namespace cylavio{
    using System.Windows;
    using System.Windows.Controls;

    public partial class ContactWin:UserControl 
    {
        public ContactWin()
        {
            InitializeComponent();
        }
        
    }
}
