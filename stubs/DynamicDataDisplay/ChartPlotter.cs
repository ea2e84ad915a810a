// Stand-in for Microsoft.Research.DynamicDataDisplay's ChartPlotter (not served by any registry),
// written from goldtrade's callers. The plotter fits the data bounds of its plot items to its size
// and has each item draw itself through that mapping.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay.DataSources;

[assembly: XmlnsDefinition("http://research.microsoft.com/DynamicDataDisplay/1.0", "Microsoft.Research.DynamicDataDisplay")]
[assembly: XmlnsDefinition("http://research.microsoft.com/DynamicDataDisplay/1.0", "Microsoft.Research.DynamicDataDisplay.Charts")]

namespace Microsoft.Research.DynamicDataDisplay
{
    /// <summary>A chart whose children are drawn in data coordinates.</summary>
    public class ChartPlotter : Canvas
    {
        public ChartPlotter()
        {
            Background = Brushes.White;
            ClipToBounds = true;
        }

        // Fitted once an arrange, so that drawing maps each point without walking every item again.
        private Rect dataBounds = new Rect(0, 0, 1, 1);

        /// <summary>The union of the children's data bounds, or the unit square when there is none.</summary>
        private Rect FitBounds()
        {
            Rect bounds = Rect.Empty;
            foreach (UIElement child in Children)
            {
                PlotItem item = child as PlotItem;
                if (item != null)
                {
                    bounds.Union(item.DataBounds);
                }
            }
            if (bounds.IsEmpty)
            {
                return new Rect(0, 0, 1, 1);
            }
            if (bounds.Width == 0) bounds.Inflate(0.5, 0);
            if (bounds.Height == 0) bounds.Inflate(0, 0.5);
            return bounds;
        }

        /// <summary>Maps a data point to a point on the plotter (y grows upwards).</summary>
        public Point DataToScreen(Point p)
        {
            Rect b = dataBounds;
            return new Point((p.X - b.Left) / b.Width * ActualWidth, (b.Bottom - p.Y) / b.Height * ActualHeight);
        }

        public Point ScreenToData(Point p)
        {
            Rect b = dataBounds;
            return new Point(b.Left + p.X / ActualWidth * b.Width, b.Bottom - p.Y / ActualHeight * b.Height);
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            dataBounds = FitBounds();
            foreach (UIElement child in Children)
            {
                child.Arrange(new Rect(arrangeSize));
                child.InvalidateVisual();
            }
            return arrangeSize;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            base.MeasureOverride(constraint);
            return new Size(0, 0);
        }
    }

    /// <summary>A child of the plotter drawn in data coordinates.</summary>
    public abstract class PlotItem : FrameworkElement
    {
        public Brush Stroke { get; set; }
        public Brush Fill { get; set; }
        public double StrokeThickness { get; set; } = 1;

        public abstract Rect DataBounds { get; }

        protected ChartPlotter Plotter
        {
            get { return VisualTreeHelper.GetParent(this) as ChartPlotter; }
        }

        /// <summary>Asks the plotter to fit and draw again, as the data bounds may have changed.</summary>
        protected void Replot()
        {
            ChartPlotter plotter = Plotter;
            if (plotter != null)
            {
                plotter.InvalidateArrange();
            }
        }
    }

    /// <summary>A polyline through the points of a data source.</summary>
    public class LineGraph : PlotItem
    {
        private readonly IPointDataSource source;

        public LineGraph(IPointDataSource source)
        {
            this.source = source;
            source.DataChanged += (s, e) => Replot();
        }

        public string Description { get; set; }

        public override Rect DataBounds
        {
            get
            {
                Rect bounds = Rect.Empty;
                foreach (Point p in source.GetPoints())
                {
                    bounds.Union(p);
                }
                return bounds;
            }
        }

        protected override void OnRender(DrawingContext dc)
        {
            ChartPlotter plotter = Plotter;
            if (plotter == null) return;
            StreamGeometry geometry = new StreamGeometry();
            using (StreamGeometryContext ctx = geometry.Open())
            {
                bool first = true;
                foreach (Point p in source.GetPoints())
                {
                    Point s = plotter.DataToScreen(p);
                    if (first) ctx.BeginFigure(s, false, false);
                    else ctx.LineTo(s, true, false);
                    first = false;
                }
            }
            dc.DrawGeometry(null, new Pen(Stroke, StrokeThickness), geometry);
        }
    }

    public static class Plotter2DExtensions
    {
        /// <summary>Adds a line graph of the source's points in the given colour and thickness.</summary>
        public static LineGraph AddLineGraph(this ChartPlotter plotter, IPointDataSource pointSource, Color color, double thickness, string description)
        {
            LineGraph graph = new LineGraph(pointSource)
            {
                Stroke = new SolidColorBrush(color),
                StrokeThickness = thickness,
                Description = description,
                ToolTip = description
            };
            plotter.Children.Add(graph);
            return graph;
        }
    }
}
