// Stand-in for Microsoft.Research.DynamicDataDisplay's data sources (not served by any registry),
// written from goldtrade's callers.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;

namespace Microsoft.Research.DynamicDataDisplay.DataSources
{
    public interface IPointDataSource
    {
        IEnumerable<Point> GetPoints();
        event EventHandler DataChanged;
    }

    /// <summary>A growing list of points; AppendAsync adds one on the dispatcher's thread.</summary>
    public class ObservableDataSource<T> : IPointDataSource
    {
        private readonly List<T> items = new List<T>();

        public event EventHandler DataChanged;

        public void AppendAsync(Dispatcher dispatcher, T item)
        {
            dispatcher.BeginInvoke(new Action(() =>
            {
                items.Add(item);
                if (DataChanged != null)
                {
                    DataChanged(this, EventArgs.Empty);
                }
            }));
        }

        public IEnumerable<Point> GetPoints()
        {
            foreach (T item in items)
            {
                if (item is Point)
                {
                    yield return (Point)(object)item;
                }
            }
        }
    }

    /// <summary>Only declared by goldtrade's kline screen.</summary>
    public class CompositeDataSource
    {
    }

    /// <summary>Only declared by goldtrade's kline screen.</summary>
    public class EnumerableDataSource<T>
    {
    }
}

namespace Microsoft.Research.DynamicDataDisplay.ViewportRestrictions
{
    /// <summary>Imported by goldtrade's kline screen; nothing of it is used.</summary>
    internal static class NamespaceDoc
    {
    }
}
