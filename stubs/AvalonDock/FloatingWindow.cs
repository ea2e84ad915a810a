// Stand-in for Xceed AvalonDock's floating window (no registry serves AvalonDock): the window that
// shows a floated anchorable. Closing it hides the anchorable, so that Show() can bring it back.
using System.ComponentModel;
using System.Windows;
using Xceed.Wpf.AvalonDock.Layout;

namespace Xceed.Wpf.AvalonDock.Controls
{
    public class LayoutAnchorableFloatingWindowControl : Window
    {
        private readonly LayoutAnchorable model;

        public LayoutAnchorableFloatingWindowControl(LayoutAnchorable model, object content)
        {
            this.model = model;
            Content = content;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.Manual;
            Window owner = Application.Current == null ? null : Application.Current.MainWindow;
            if (owner != null && owner.IsLoaded)
            {
                Owner = owner;
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            e.Cancel = true;
            if (model.CanClose)
            {
                model.Hide(true);
            }
        }
    }
}
