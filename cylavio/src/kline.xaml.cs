/*
 * Shows a ZedGraph candlestick chart built once, in the KLine constructor, from 50 generated
 * points. Each point opens at the previous close, moves by a random step, and is placed on the
 * next weekday. No outside data feeds the chart. The price class beside it is a plain holder of
 * quote fields, all kept as strings with no parsing or checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using ZedGraph;
using System.Windows.Threading;

namespace cylavio
{
    /// <summary>
    /// kline.xaml 的交互逻辑
    /// </summary>
    public partial class KLine : System.Windows.Controls.UserControl
    {
        private List<price> lp = new List<price>();

        public KLine()
        {   
            InitializeComponent();
            // Drawing needs zedGraphControl, which exists only after InitializeComponent.
            DrawKLine();
        }

        private void DrawKLine()
        {
            GraphPane myPane = zedGraphControl.GraphPane;
            // Set the Titles
            myPane.Title.Text = "K线图";
            myPane.XAxis.Title.Text = "交易日";
            myPane.YAxis.Title.Text = "K线价格走势";
            // Collects the StockPt values for the candlestick item.
            StockPointList spl = new StockPointList();
            // Unseeded, so each new control shows a different series.
            Random rand = new Random();
            XDate xDate = new XDate(2006, 1, 1);
            // Running price: the first candle opens at 50 and each later one opens at the previous
            // close, so the candles join up.
            double val = 50.0;
            for (int i = 0; i < 50; i++)
            {
                double date = xDate.XLDate;
                double open = val;
                // Close moves away from open by a value in [-5, 5), and high and low extend up to
                // 5 beyond the body. Example: open 50 with draws 0.7, 0.4 and 0.2 gives close 52,
                // high 54 and low 49.
                double close = val + rand.NextDouble() * 10.0 - 5.0;
                double high = Math.Max(open, close) + rand.NextDouble() * 5.0;
                double low = Math.Min(open, close) - rand.NextDouble() * 5.0;
                // Volume is a fixed 100000 for every point.
                double vol = 100000;
                // StockPt takes its values in the order date, high, low, open, close, volume.
                StockPt pt = new StockPt(date, high, low, open, close, vol);
                spl.Add(pt);
 
                val = close;
                // Moves the date on by one day for the next point.
                xDate.AddDays(1);
                
                // Per the inline note, 6 means Saturday; adding two more days lands on Monday, so
                // a Friday point is followed by a Monday point.
                if (XDate.XLDateToDayOfWeek(xDate.XLDate) == 6) //如果是周六+2天
                    xDate.AddDays(2);// Skip weekends
            }

            // Adds the series as a candlestick item labelled "trades".
            JapaneseCandleStickItem myBar = myPane.AddJapaneseCandleStick("trades", spl);
            // Set the Bar color
            myBar.Stick.IsAutoSize = true;
            myBar.Stick.Color = System.Drawing.Color.Red;

            // DateAsOrdinal spaces points by their index rather than their date, so skipped
            // weekends leave no gaps on the X axis.
            myPane.XAxis.Type = AxisType.DateAsOrdinal;
            
            myPane.XAxis.Scale.MinAuto = true;

            // The plot area and the pane get gradient fills from white at 45 degrees.
            myPane.Chart.Fill = new Fill(System.Drawing.Color.White, System.Drawing.Color.LightGoldenrodYellow, 45.0F);

            // Fill the pane background with a color gradient
            myPane.Fill = new Fill(System.Drawing.Color.White, System.Drawing.Color.FromArgb(120, 220, 220, 255), 45.0F);
            //计算坐标，原始数据发生改变时，必须显示执行此函数。
            zedGraphControl.AxisChange();
        }
    }

    /// <summary>
    /// Mutable holder for one instrument's quote, with every field a string that defaults to null;
    /// nothing converts or checks the text, so any reader must parse prices and volumes itself.
    /// </summary>
    internal class price
    {
        private string instID;

        public string InstID
        {
            get { return instID; }
            set { instID = value; }
        }
        private string instName;

        public string InstName
        {
            get { return instName; }
            set { instName = value; }
        }
        private string lastSettlePrice;

        public string LastSettlePrice
        {
            get { return lastSettlePrice; }
            set { lastSettlePrice = value; }
        }
        private string lastClosePrice;

        public string LastClosePrice
        {
            get { return lastClosePrice; }
            set { lastClosePrice = value; }
        }
        private string openPrice;

        public string OpenPrice
        {
            get { return openPrice; }
            set { openPrice = value; }
        }
        private string highPrice;

        public string HighPrice
        {
            get { return highPrice; }
            set { highPrice = value; }
        }
        private string lowPrice;

        public string LowPrice
        {
            get { return lowPrice; }
            set { lowPrice = value; }
        }
        private string lastPrice;

        public string LastPrice
        {
            get { return lastPrice; }
            set { lastPrice = value; }
        }

        private string closePrice;

        public string ClosePrice
        {
            get { return closePrice; }
            set { closePrice = value; }
        }
        private string settlePrice;

        public string SettlePrice
        {
            get { return settlePrice; }
            set { settlePrice = value; }
        }
        private string MDEntryData;

        /// <summary>
        /// The property is named MDEntryData1 while its backing field is named MDEntryData, so
        /// bindings and callers must use MDEntryData1.
        /// </summary>
        public string MDEntryData1
        {
            get { return MDEntryData; }
            set { MDEntryData = value; }
        }
        private string reserved;

        public string Reserved
        {
            get { return reserved; }
            set { reserved = value; }
        }
        private string bidPrice;

        public string BidPrice
        {
            get { return bidPrice; }
            set { bidPrice = value; }
        }
        private string bidLot;

        public string BidLot
        {
            get { return bidLot; }
            set { bidLot = value; }
        }
        private string askPrice;

        public string AskPrice
        {
            get { return askPrice; }
            set { askPrice = value; }
        }
        private string askLot;

        public string AskLot
        {
            get { return askLot; }
            set { askLot = value; }
        }
        private string tradeVolume;

        public string TradeVolume
        {
            get { return tradeVolume; }
            set { tradeVolume = value; }
        }
        private string tradeWeight;

        public string TradeWeight
        {
            get { return tradeWeight; }
            set { tradeWeight = value; }
        }
        private string highLimitPrice;

        public string HighLimitPrice
        {
            get { return highLimitPrice; }
            set { highLimitPrice = value; }
        }
        private string lowerLimit;

        /// <summary>
        /// The lower limit is exposed as LowerLimit rather than following the HighLimitPrice
        /// pattern, so bindings must use this exact name.
        /// </summary>
        public string LowerLimit
        {
            get { return lowerLimit; }
            set { lowerLimit = value; }
        }
        private string upDown;

        public string UpDown
        {
            get { return upDown; }
            set { upDown = value; }
        }
        private string upDownRate;

        public string UpDownRate
        {
            get { return upDownRate; }
            set { upDownRate = value; }
        }
        private string posi;

        public string Posi
        {
            get { return posi; }
            set { posi = value; }
        }
        private string turnOver;

        public string TurnOver
        {
            get { return turnOver; }
            set { turnOver = value; }
        }
        private string averagePrice;

        public string AveragePrice
        {
            get { return averagePrice; }
            set { averagePrice = value; }
        }
        private string quoteDate;

        public string QuoteDate
        {
            get { return quoteDate; }
            set { quoteDate = value; }
        }
        private string quoteTime;

        public string QuoteTime
        {
            get { return quoteTime; }
            set { quoteTime = value; }
        }
        
    }
}
