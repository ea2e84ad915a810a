// Stand-in for Xceed AvalonDock's DockingManager and themes (no registry serves AvalonDock).
// Written from goldtrade's callers: it shows a LayoutRoot and takes a theme.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Xceed.Wpf.AvalonDock.Layout;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock.Layout")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock.Themes")]

namespace Xceed.Wpf.AvalonDock
{
    /// <summary>Shows its layout; the theme colours the space between the panes.</summary>
    [ContentProperty("Layout")]
    public class DockingManager : ContentControl
    {
        private Themes.Theme theme;

        public LayoutRoot Layout
        {
            get { return Content as LayoutRoot; }
            set { Content = value; }
        }

        public Themes.Theme Theme
        {
            get { return theme; }
            set
            {
                theme = value;
                Background = value == null ? null : value.Background;
            }
        }
    }
}

namespace Xceed.Wpf.AvalonDock.Themes
{
    public class Theme
    {
        public virtual Brush Background { get { return SystemColors.ControlBrush; } }
    }

    public class MetroTheme : Theme
    {
        public override Brush Background { get { return Brushes.WhiteSmoke; } }
    }

    public class VS2010Theme : Theme
    {
        public override Brush Background { get { return new SolidColorBrush(Color.FromRgb(0x29, 0x39, 0x55)); } }
    }
}
