// Stand-in for Xceed AvalonDock's layout model (no registry serves AvalonDock), written from
// goldtrade's callers. Panels split their space along their orientation by DockWidth/DockHeight,
// panes show their anchorables as tabs, and an anchorable can float in a window of its own,
// hide (raising Hiding, which may cancel) and show again.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Xceed.Wpf.AvalonDock.Controls;

namespace Xceed.Wpf.AvalonDock.Layout
{
    [ContentProperty("RootPanel")]
    public class LayoutRoot : Border
    {
        public LayoutPanel RootPanel
        {
            get { return Child as LayoutPanel; }
            set { Child = value; }
        }
    }

    /// <summary>A grid that puts its children side by side (Horizontal) or one above the other.</summary>
    public abstract class LayoutGroup : Grid
    {
        private GridLength dockWidth = new GridLength(1, GridUnitType.Star);
        private GridLength dockHeight = new GridLength(1, GridUnitType.Star);

        public Orientation Orientation { get; set; }

        public GridLength DockWidth
        {
            get { return dockWidth; }
            set { dockWidth = value; InvalidateParent(); }
        }

        public GridLength DockHeight
        {
            get { return dockHeight; }
            set { dockHeight = value; InvalidateParent(); }
        }

        private void InvalidateParent()
        {
            UIElement parent = Parent as UIElement;
            if (parent != null)
            {
                parent.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Gives each child a row (Vertical) or column (Horizontal) sized by its DockHeight or
        /// DockWidth; the definitions are only touched when they differ, so measuring settles.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            bool vertical = Orientation == Orientation.Vertical;
            for (int i = 0; i < Children.Count; i++)
            {
                LayoutGroup group = Children[i] as LayoutGroup;
                GridLength size = group == null ? new GridLength(1, GridUnitType.Star) : (vertical ? group.DockHeight : group.DockWidth);
                if (vertical)
                {
                    if (RowDefinitions.Count <= i) RowDefinitions.Add(new RowDefinition());
                    if (RowDefinitions[i].Height != size) RowDefinitions[i].Height = size;
                    if (GetRow(Children[i]) != i) SetRow(Children[i], i);
                }
                else
                {
                    if (ColumnDefinitions.Count <= i) ColumnDefinitions.Add(new ColumnDefinition());
                    if (ColumnDefinitions[i].Width != size) ColumnDefinitions[i].Width = size;
                    if (GetColumn(Children[i]) != i) SetColumn(Children[i], i);
                }
            }
            return base.MeasureOverride(constraint);
        }
    }

    public class LayoutPanel : LayoutGroup
    {
    }

    public class LayoutAnchorablePaneGroup : LayoutGroup
    {
    }

    /// <summary>Shows its anchorables as tabs.</summary>
    public class LayoutAnchorablePane : TabControl
    {
        public ItemCollection Children
        {
            get { return Items; }
        }

        public int SelectedContentIndex
        {
            get { return SelectedIndex; }
            set { SelectedIndex = value; }
        }
    }

    /// <summary>A tab of a pane, whose content can also float in a window of its own.</summary>
    public class LayoutAnchorable : TabItem
    {
        private string title;
        private LayoutAnchorableFloatingWindowControl floatingWindow;
        private LayoutAnchorablePane previousPane;

        public event EventHandler IsSelectedChanged;
        public event EventHandler<CancelEventArgs> Hiding;

        public LayoutAnchorable()
        {
            CanClose = true;
        }

        public string Title
        {
            get { return title; }
            set { title = value; Header = value; }
        }

        public bool CanClose { get; set; }
        public bool IsHidden { get; private set; }
        public double FloatingWidth { get; set; }
        public double FloatingHeight { get; set; }
        public double FloatingTop { get; set; }
        public double FloatingLeft { get; set; }

        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);
            RaiseIsSelectedChanged();
        }

        protected override void OnUnselected(RoutedEventArgs e)
        {
            base.OnUnselected(e);
            RaiseIsSelectedChanged();
        }

        private void RaiseIsSelectedChanged()
        {
            if (IsSelectedChanged != null)
            {
                IsSelectedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>Moves the content into a window at FloatingLeft/Top of FloatingWidth/Height.</summary>
        public void Float()
        {
            if (floatingWindow == null)
            {
                object content = Content;
                Content = null;
                floatingWindow = new LayoutAnchorableFloatingWindowControl(this, content);
                Visibility = Visibility.Collapsed;
            }
            floatingWindow.Title = Title;
            floatingWindow.Left = FloatingLeft;
            floatingWindow.Top = FloatingTop;
            if (FloatingWidth > 0) floatingWindow.Width = FloatingWidth;
            if (FloatingHeight > 0) floatingWindow.Height = FloatingHeight;
            IsHidden = false;
            floatingWindow.Show();
            floatingWindow.Activate();
        }

        /// <summary>
        /// Takes the anchorable out of its pane and out of sight; with cancelable, a Hiding handler
        /// may keep it. The pane is remembered for Show().
        /// </summary>
        public void Hide(bool cancelable)
        {
            if (cancelable && Hiding != null)
            {
                CancelEventArgs e = new CancelEventArgs();
                Hiding(this, e);
                if (e.Cancel)
                {
                    return;
                }
            }
            IsHidden = true;
            LayoutAnchorablePane pane = Parent as LayoutAnchorablePane;
            if (pane != null)
            {
                previousPane = pane;
                pane.Items.Remove(this);
            }
            if (floatingWindow != null)
            {
                floatingWindow.Hide();
            }
        }

        /// <summary>Shows the anchorable again where it was: floating, or as the selected tab of its pane.</summary>
        public void Show()
        {
            IsHidden = false;
            if (Parent == null && previousPane != null)
            {
                previousPane.Items.Add(this);
            }
            if (floatingWindow != null)
            {
                floatingWindow.Show();
                floatingWindow.Activate();
            }
            else
            {
                IsSelected = true;
            }
        }
    }
}
