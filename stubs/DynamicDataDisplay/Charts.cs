// Stand-in for Microsoft.Research.DynamicDataDisplay's chart elements (not served by any
// registry), written from goldtrade's callers: a segment, a highlighted rectangle and the cursor's
// coordinates, all in data coordinates of the plotter that holds them.
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Microsoft.Research.DynamicDataDisplay.Charts
{
    public class Segment : PlotItem
    {
        /// <summary>
        /// Setting StartPoint or EndPoint in this stub does not redraw the segment or refit the
        /// plotter; the change shows only at the plotter's next arrange. In the library these are
        /// dependency properties, and changing them updates the segment.
        /// </summary>
        public Point StartPoint { get; set; }
        public Point EndPoint { get; set; }

        public override Rect DataBounds
        {
            get { return new Rect(StartPoint, EndPoint); }
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (Plotter == null) return;
            dc.DrawLine(new Pen(Stroke, StrokeThickness), Plotter.DataToScreen(StartPoint), Plotter.DataToScreen(EndPoint));
        }
    }

    public class RectangleHighlight : PlotItem
    {
        public Rect Bounds { get; set; }

        public override Rect DataBounds
        {
            get { return Bounds; }
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (Plotter == null || Bounds.IsEmpty) return;
            dc.DrawRectangle(Fill, new Pen(Stroke, StrokeThickness),
                new Rect(Plotter.DataToScreen(Bounds.TopLeft), Plotter.DataToScreen(Bounds.BottomRight)));
        }
    }
}

namespace Microsoft.Research.DynamicDataDisplay.Charts.Navigation
{
    /// <summary>Draws a crosshair at the mouse with the data coordinates under it.</summary>
    public class CursorCoordinateGraph : FrameworkElement
    {
        public CursorCoordinateGraph()
        {
            IsHitTestVisible = false;
            Loaded += (s, e) =>
            {
                UIElement parent = VisualTreeHelper.GetParent(this) as UIElement;
                if (parent != null)
                {
                    parent.MouseMove += (o, a) => InvalidateVisual();
                }
            };
        }

        protected override void OnRender(DrawingContext dc)
        {
            ChartPlotter plotter = VisualTreeHelper.GetParent(this) as ChartPlotter;
            if (plotter == null || !plotter.IsMouseOver) return;
            Point m = Mouse.GetPosition(plotter);
            Pen pen = new Pen(Brushes.Gray, 1);
            dc.DrawLine(pen, new Point(0, m.Y), new Point(plotter.ActualWidth, m.Y));
            dc.DrawLine(pen, new Point(m.X, 0), new Point(m.X, plotter.ActualHeight));
            Point d = plotter.ScreenToData(m);
            FormattedText text = new FormattedText(d.X.ToString("0.##") + ", " + d.Y.ToString("0.##"),
                CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 11, Brushes.Black);
            dc.DrawText(text, new Point(m.X + 4, m.Y - 16));
        }
    }
}
