/*
 * A Canvas that draws, on a black background, a white grid every 30 px starting at offset 10 and a
 * red crosshair through the mouse position, directly into its own drawing context, and repaints on
 * each mouse move.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows;

namespace WpfApplication1
{
    public class KCanvas : Canvas
    {
        public KCanvas()
        {

            this.Background = Brushes.Black;
            this.MouseMove += (s, e) => { this.InvalidateVisual(); };
        }

        protected override void OnRender(System.Windows.Media.DrawingContext dc)
        {
            base.OnRender(dc);
            for (double i = 10; i < this.ActualWidth; i = i + 30)
            {
                dc.DrawLine(new Pen(Brushes.White, 1),
                    new Point(i, 0), new Point(i, this.ActualHeight));
            }
            for (double i = 10; i < this.ActualHeight; i = i + 30)
            {
                dc.DrawLine(new Pen(Brushes.White, 1),
                    new Point(0, i), new Point(this.ActualWidth, i));
            }
            // The crosshair follows the pointer because the constructor's MouseMove handler
            // invalidates the visual, which runs this method again.
            Point x = Mouse.GetPosition(this);
            dc.DrawLine(new Pen(Brushes.Red, 2), new Point(0, x.Y), new Point(this.ActualWidth, x.Y));
            dc.DrawLine(new Pen(Brushes.Red, 2), new Point(x.X, 0), new Point(x.X, this.ActualHeight));
        }

    }

}
