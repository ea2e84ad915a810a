/*
 * Plots a live sine curve with DynamicDataDisplay. The constructor adds a red line graph over an
 * observable point source plus a cursor coordinate readout, then starts a one-second
 * DispatcherTimer whose tick, fenshitu, appends the next point. The counter i is the shared state
 * that advances the X position with each added point.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using System.Windows.Threading;
using System.Collections.Generic;

namespace cylavio
{
    public partial class UserControl2 : System.Windows.Controls.UserControl
    {
        private List<price> lp = new List<price>();
        private ObservableDataSource<Point> dataSource = new ObservableDataSource<Point>();
        DispatcherTimer timer = new DispatcherTimer();
        /// <summary>
        /// Next X position, shared by both point generators and only ever incremented.
        /// </summary>
        private int i = 0;
        public UserControl2()
        {
            InitializeComponent();
            startTmp();
        }

        private void AnimatedPlot(object sender, EventArgs e)
        {
            Random rnd = new Random();
            
            // i++ yields the old value for X, and the sine then uses the new one: with i at 0 the
            // point is (0, 20·sin 0.1), about (0, 2.0).
            Point point = new Point(i++, Math.Sin(i / 10.0) * 20);
            // AppendAsync adds the point through this control's dispatcher.
            dataSource.AppendAsync(this.Dispatcher, point);

            // The drawn shape starts from the curve point raised by 0 to 2; the box spans up to 4
            // above and below it, and the wicks reach up to 2 further.
            point.Offset(0, (double)rnd.Next(3));
            Point offsetY1 = new Point(point.X, point.Y + rnd.Next(5));
            Point offsetY2 = new Point(point.X, point.Y - rnd.Next(5));
            Point offsetX1 = new Point(point.X, offsetY1.Y + rnd.Next(3));
            Point offsetX2 = new Point(point.X, offsetY2.Y - rnd.Next(3));

            Microsoft.Research.DynamicDataDisplay.Charts.Segment segment1 = new Microsoft.Research.DynamicDataDisplay.Charts.Segment();
            Microsoft.Research.DynamicDataDisplay.Charts.Segment segment2 = new Microsoft.Research.DynamicDataDisplay.Charts.Segment();

            Microsoft.Research.DynamicDataDisplay.Charts.RectangleHighlight rect = new Microsoft.Research.DynamicDataDisplay.Charts.RectangleHighlight();
            // The box is 0.6 wide, centred on X, running from the lower offset to the upper one.
            rect.Bounds = new Rect(point.X - 0.3, offsetY2.Y, 0.6, offsetY1.Y - offsetY2.Y);

            double mm = rnd.NextDouble();
            // About half the time the box is a red outline, otherwise it is filled green; both
            // wicks copy its stroke.
            if (mm > 0.5)
                rect.Stroke = Brushes.Red;
            else
            {
                rect.Fill = Brushes.Green;
                rect.Stroke = Brushes.Green;
            }

            segment1.StartPoint = offsetX1;
            segment1.EndPoint = offsetY1;
            segment1.StrokeThickness = 2;
            segment1.Stroke = rect.Stroke;
            segment2.StartPoint = offsetY2;
            segment2.EndPoint = offsetX2;
            segment2.StrokeThickness = 2;
            segment2.Stroke = rect.Stroke;

            segment1.ToolTip = ("点值：" + point.Y.ToString() + Environment.NewLine);
            segment1.ToolTip += "线值：" + segment1.StartPoint.Y.ToString() + "--" + segment1.EndPoint.Y.ToString() + Environment.NewLine;
           
            plotter.Children.Add(segment1);
            plotter.Children.Add(segment2);
            plotter.Children.Add(rect);
            
        }

        public void startTmp() 
        {
            plotter.AddLineGraph(dataSource, Colors.Red, 2, "Percentage");
            plotter.Children.Add(new Microsoft.Research.DynamicDataDisplay.Charts.Navigation.CursorCoordinateGraph());
            // DispatcherTimer ticks on the UI thread, so each tick appends without further
            // marshalling.
            timer.Interval = TimeSpan.FromSeconds(1);
            timer.Tick += new EventHandler(fenshitu);

            timer.IsEnabled = true;
        }

        private void fenshitu(object sender, EventArgs e)
        {
            Point point = new Point(i++, Math.Sin(i / 10.0) * 20);
            dataSource.AppendAsync(this.Dispatcher, point);
        }

    }
}
