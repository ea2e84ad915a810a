/*
 * Draws an intraday chart on a Canvas: a price line, an average line and volume bars over a
 * minute-slot axis that starts at 20:00, runs through the night and continues into the day
 * sessions, with a mouse crosshair and a value tooltip. ReadData must run first. It turns the
 * ResultSet rows into per-slot arrays and comma-separated lists, builds the symmetric price scale
 * and sets the current slot limit, then invalidates the control. OnRender clears GraphCanvas and
 * rebuilds every shape from that shared state, computing the geometry from the current canvas size
 * on each pass. Mouse movement only triggers another full render, which makes the crosshair follow
 * the cursor.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TimeLine
{
    /// <summary>
    /// 分时走势图以及成交量拆线图(采用Canvas)
    /// </summary>
    public partial class TimeLineGraph : UserControl
    {

        #region 属性

        private double _paddingTop = 10;
        /// <summary>
        /// 画板上边距
        /// </summary>
        public double PaddingTop
        {
            get { return _paddingTop; }
            set { _paddingTop = value; }
        }
        private double _paddingRight = 50;
        /// <summary>
        /// 画板右边距
        /// </summary>
        public double PaddingRight
        {
            get { return _paddingRight; }
            set { _paddingRight = value; }
        }
        private double _paddingBottom = 35;
        /// <summary>
        /// 画板下边距
        /// </summary>
        public double PaddingBottom
        {
            get { return _paddingBottom; }
            set { _paddingBottom = value; }
        }
        private double _paddingLeft = 50;
        /// <summary>
        /// 画板左边距
        /// </summary>
        public double PaddingLeft
        {
            get { return _paddingLeft; }
            set { _paddingLeft = value; }
        }
        /// <summary>
        /// Number of minute slots across the plot. ReadData builds one table row and one array
        /// entry per slot, and the drawing code places slots _maxLineX / XStepValue apart. With
        /// 720, each of the 12 intervals between the 13 time gridlines covers 60 slots.
        /// </summary>
        private int _xStepValue = 720;
        /// <summary>
        /// X轴均分的步长; 
        /// </summary>
        public int XStepValue
        {
            get { return _xStepValue; }
            set { _xStepValue = value;}
        }
        /// <summary>
        /// Splits the plot height into rows. The drawing code assumes 25 rows: rows 0 to 16 hold
        /// the price scale and the bottom 8 rows hold the volume bars.
        /// </summary>
        private int _yStepValue = 25;
        /// <summary>
        /// Y轴均分的步长
        /// </summary>
        public int YStepValue
        {
            get { return _yStepValue; }
            set { _yStepValue = value; }
        }

        private DataTable _resultSet;
        /// <summary>
        /// Trading date of the last row as yyyy-MM-dd text. ReadData sets it and uses it as the
        /// prefix for every session time it builds.
        /// </summary>
        private string curTimeOfDate;

        /// <summary>
        /// ReadData reads the "price", "average", "volume" and "time" columns of this table, and
        /// filters on "time" with DataTable.Select.
        /// </summary>
        public DataTable ResultSet
        {
            get { return _resultSet; }
            set { _resultSet = value; }
        }

        /// <summary>
        /// Per-slot arrays built by ReadData. Slots after the current one stay 0, which the tooltip
        /// treats as no data. The arrays are null when there is nothing to show.
        /// </summary>
        public double[] priceArr;
        public double[] avgArr;
        public int[] volArr;
        /// <summary>
        /// The same slot values as invariant-culture text joined by commas, with a trailing comma.
        /// DrawLinePrice and DrawLineVolume split these strings rather than reading the arrays.
        /// </summary>
        public string priceList;
        public string averagePriceList;
        public string volumeList;
        /// <summary>
        /// Bounds of the price scale. ReadData keeps them symmetric around the open price, so the
        /// open sits on the middle label row.
        /// </summary>
        public double maxShowPrice;
        private double minShowPrice;
        /// <summary>
        /// Largest slot volume. It sets the height scale of the volume bars and their axis labels.
        /// </summary>
        private int maxVolume;

        /// <summary>
        /// Open price passed to ReadData. It centers the price scale, fills empty leading slots and
        /// decides the up or down arrow in the tooltip.
        /// </summary>
        private double opnPrice;
        private double maxPrice;
        private double minPrice;

        #region 笔刷集
        private Brush _brushOfLineX = Brushes.Red;
        /// <summary>
        /// X轴或相关线条的笔刷
        /// </summary>
        public Brush BrushOfLineX
        {
            get { return _brushOfLineX; }
            set { _brushOfLineX = value; }
        }
        private Brush _brushOfLineY = Brushes.Red;
        /// <summary>
        /// Y轴或相关线条的笔刷
        /// </summary>
        public Brush BrushOfLineY
        {
            get { return _brushOfLineY; }
            set { _brushOfLineY = value; }
        }
        private Brush _brushOfLineCrose = Brushes.White;
        /// <summary>
        /// 鼠标指向触发的十字架线条画刷
        /// </summary>
        public Brush BrushOfLineCrose
        {
            get { return _brushOfLineCrose; }
            set { _brushOfLineCrose = value; }
        }
        private Brush _brushOfLinePrice = Brushes.Yellow;
        /// <summary>
        /// 分时线条的画刷
        /// </summary>
        public Brush BrushOfLinePrice
        {
            get { return _brushOfLinePrice; }
            set { _brushOfLinePrice = value; }
        }
        private Brush _brushOfLineAverage = Brushes.White;
        /// <summary>
        /// 均线的画刷
        /// </summary>
        public Brush BrushOfLineAverage
        {
            get { return _brushOfLineAverage; }
            set { _brushOfLineAverage = value; }
        }
        private Brush _brushOfLineVolume = Brushes.Yellow;
        /// <summary>
        /// 成交量的画刷
        /// </summary>
        public Brush BrushOfLineVolume
        {
            get { return _brushOfLineVolume; }
            set { _brushOfLineVolume = value; }
        }
        private Brush _brushOfTextTime = Brushes.Red;
        /// <summary>
        /// 文本画刷
        /// </summary>
        public Brush BrushOfTextTime
        {
            get { return _brushOfTextTime; }
            set { _brushOfTextTime = value; }
        }
        /// <summary>
        /// Price label brushes: Price1 is used for rows above the open row, Price2 for the open row
        /// itself and Price3 for rows below it (see DrawLineX).
        /// </summary>
        private Brush _brushOfTextPrice1 = Brushes.Red;
        /// <summary>
        /// 文本画刷
        /// </summary>
        public Brush BrushOfTextPrice1
        {
            get { return _brushOfTextPrice1; }
            set { _brushOfTextPrice1 = value; }
        }

        private Brush _brushOfTextPrice2 = Brushes.White;
        /// <summary>
        /// 文本画刷
        /// </summary>
        public Brush BrushOfTextPrice2
        {
            get { return _brushOfTextPrice2; }
            set { _brushOfTextPrice2 = value; }
        }

        private Brush _brushOfTextPrice3 = new SolidColorBrush(Color.FromArgb(255, 0, 230, 0));
        /// <summary>
        /// 文本画刷
        /// </summary>
        public Brush BrushOfTextPrice3
        {
            get { return _brushOfTextPrice3; }
            set { _brushOfTextPrice3 = value; }
        }
        private Brush _brushOfTextVolume = Brushes.Yellow;
        /// <summary>
        /// 文本画刷
        /// </summary>
        public Brush BrushOfTextVolume
        {
            get { return _brushOfTextVolume; }
            set { _brushOfTextVolume = value; }
        }
        private Brush _brushOfBackground = Brushes.Black;
        /// <summary>
        /// 背景画刷
        /// </summary>
        public Brush BrushOfBackGround
        {
            get { return _brushOfBackground; }
            set { _brushOfBackground = value; }
        }

        private Brush _brushOfCroseBG = Brushes.Gray;
        /// <summary>
        /// 鼠标维度的背景画刷
        /// </summary>
        public Brush BrushOfCroseBG
        {
            get { return _brushOfCroseBG; }
            set { _brushOfCroseBG = value; }
        }
        #endregion
        #region 私有字段
        /// <summary>
        /// X轴上的极限值
        /// </summary>
        private double _maxLineX = 0;
        /// <summary>
        /// Y轴上的极限值
        /// </summary>
        private double _maxLineY = 0;
        /// <summary>
        /// X轴上步长的长度
        /// </summary>
        private double _xStepLength = 0;
        /// <summary>
        /// Y轴上步长的长度
        /// </summary>
        private double _yStepLength = 0;
        /// <summary>
        /// 左侧实际刻度
        /// </summary>
        private string[] _leftPriceString = new string[0];

        /// <summary>
        /// 右侧刻度
        /// </summary>
        private string[] _rightPriceString = new string[0];

        /// <summary>
        /// 横向时间
        /// </summary>
        private string[] _lineTime = new string[] { "20:00", "21:00", "22:00", "23:00", "00:00", "01:00", "02:00", "09:00", "10:00", "11:00", "14:00", "15:00", "16:00" };

        #endregion
        #endregion

        /// <summary>
        /// 构造函数初始化数据
        /// </summary>
        public TimeLineGraph()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Last slot index the tooltip will report on. It starts at 720 and is replaced by
        /// caculateTimeStep(sysdate) each time ReadData finds rows.
        /// </summary>
        private int currStep = 720;

        /// <summary>
        /// 属性初始化
        /// </summary>
        private void PropertityInit()
        {
            // Sizes the plot area inside the paddings. It runs on every render, so the layout
            // follows the current canvas size and any padding that ReadData widened. _xStepLength
            // is the gap between the 13 time gridlines (12 intervals), and _yStepLength is the
            // height of one row.
            _maxLineX = GraphCanvas.ActualWidth - PaddingLeft - PaddingRight;
            _maxLineY = GraphCanvas.ActualHeight - PaddingTop - PaddingBottom;
            _xStepLength = _maxLineX / (_lineTime.Length - 1);
            _yStepLength = _maxLineY / _yStepValue;
        }

        /// <summary>
        /// 需要特例处理一下十一点半的问题.
        /// </summary>
        private int caculateTimeStep(DateTime endTime)
        {
            // Maps a clock time to a slot index on the axis that starts at 20:00. The zero-padded
            // HH:mm:ss text is compared so that string order matches time order, and seconds are
            // ignored. Times in a gap between sessions return the slot where the previous session
            // ended.
            string time = endTime.ToString("HH:mm:ss");

            #region 正常模式代码
            if (time.CompareTo("00:00:00") >= 0 && time.CompareTo("03:00:00") <= 0)
            {
                //美盘交易
                string[] time2 = time.Split(new char[] { ':' });
                int hour2 = int.Parse(time2[0]);
                int minute2 = int.Parse(time2[1]);
                // Hours after midnight continue after the 240 slots of 20:00 to 24:00. For
                // example, 01:15 gives 240 + 60 + 15 = 315, and 03:00 gives 420.
                return 240 + (hour2 * 60) + minute2;
            }
            else if (time.CompareTo("03:00:00") > 0 && time.CompareTo("09:00:00") < 0)
            {
                // Between 03:00 and 09:00 there is no session, so the slot just before the morning
                // session is returned.
                return 419;
            }
            else if (time.CompareTo("09:00:00") >= 0 && time.CompareTo("11:30:00") <= 0)
            {
                string[] time2 = time.Split(new char[] { ':' });
                int hour2 = int.Parse(time2[0]);
                int minute2 = int.Parse(time2[1]);
                // The morning session starts at slot 420. For example, 10:15 gives 420 + 60 + 15 =
                // 495, and 11:30 gives 570.
                return 420 + ((hour2 - 9) * 60) + minute2;
            }
            else if (time.CompareTo("11:30:00") > 0 && time.CompareTo("13:30:00") < 0)
            {
                // The lunch break holds at the slot where the morning session ended.
                return 570;
            }
            else if (time.CompareTo("13:30:00") >= 0 && time.CompareTo("16:00:00") <= 0)
            {
                string[] time2 = time.Split(new char[] { ':' });
                int hour2 = int.Parse(time2[0]);
                int minute2 = int.Parse(time2[1]);
                // The afternoon session continues from slot 570, with the 30 minutes from 13:00 to
                // 13:30 subtracted. For example, 13:45 gives 570 + 0 + 45 − 30 = 585, and 16:00
                // gives 720.
                return 570 + ((hour2 - 13) * 60) + minute2 - 30;
            }
            else if (time.CompareTo("16:00:00") > 0 && time.CompareTo("20:00:00") < 0)
            {
                // Between the close and the evening session, the whole axis counts as elapsed.
                return 720;
            }
            if (time.CompareTo("20:00:00") >= 0 && time.CompareTo("24:00:00") < 0)
            {
                string[] time2 = time.Split(new char[] { ':' });
                int hour2 = int.Parse(time2[0]);
                int minute2 = int.Parse(time2[1]);
                // The evening session from 20:00 to 24:00 fills slots 0 to 239. For example, 21:30
                // gives 90.
                return (hour2 - 20) * 60 + minute2;
            }
            #endregion
            // Fallback when no range matches.
            return 0;
        }

        private bool hasMouse = false;
        /// <summary>
        /// 哪怕鼠标不触动，也要同步数据的更新.默认的OnRender是依赖于鼠标的动才会刷新. 数据的刷新必须独立出来，鼠标动作只是加强体验。
        /// </summary>
        public void ReadData(string name,double opn,double max,double min,double minChangePrice, DateTime sysdate)
        {
            // Decides between building the chart from the rows and drawing a flat line at the open
            // price.
            bool hasRows = this.ResultSet != null && this.ResultSet.Rows.Count > 0;
            opnPrice = opn;
            maxPrice = max;
            minPrice = min;
            maxShowPrice = 0;
            minShowPrice = 0;
            // Seventeen scale labels for rows 0 to 16 of the price area, with row 8 holding the
            // open price.
            _leftPriceString = new string[17];
            _rightPriceString = new string[17];
            try
            {
                #region 读取数据
                if (hasRows)
                {

                    // The scale bounds cover both the price and the average. A bound still at 0 is
                    // taken from the current row, so the first row seeds both bounds, and a later
                    // price of 0 (including one from a failed parse) restarts that bound.
                    for (int i = 0; i < ResultSet.Rows.Count; i++)
                    {
                        double tempPrice = 0;
                        double.TryParse(ResultSet.Rows[i]["price"].ToString(), out tempPrice);
                        double tempAverage = 0;
                        double.TryParse(ResultSet.Rows[i]["average"].ToString(), out tempAverage);
                        if (maxShowPrice == 0)
                            maxShowPrice = tempPrice;
                        if (minShowPrice == 0)
                            minShowPrice = tempPrice;
                        if (tempPrice > maxShowPrice)
                            maxShowPrice = tempPrice;
                        if (tempAverage > maxShowPrice)
                            maxShowPrice = tempAverage;
                        if (tempPrice < minShowPrice)
                            minShowPrice = tempPrice;
                        if (tempAverage < minShowPrice)
                            minShowPrice = tempAverage;
                    }

                    //如果最大最小值都为开盘价，则让他有上下1%的起伏.避免出现line移动的效果
                    if (!(maxShowPrice > opn * 1.01 || minShowPrice < opn * 0.99))
                    {
                        // Example: an open of 100 with all values between 99.5 and 100.8 gives
                        // bounds of 101 and 99.
                        maxShowPrice = opn * 1.01;
                        minShowPrice = opn * 0.99;
                    }
                }
                else
                {
                    // With no rows, the scale is ±1% around the open.
                    maxShowPrice = opn * 1.01;
                    minShowPrice = opn * 0.99;
                }

                //开盘差值
                double margin0 = Math.Abs(opnPrice - maxShowPrice); //开盘与前面的高价的差距
                double margin2 = Math.Abs(opnPrice - minShowPrice);//开盘与后面低价的差距
                double margin = 0;
                // The larger distance from the open becomes the half range, so the scale is
                // symmetric and the open lands on row 8. Example: open 100 with bounds 104 and 98
                // gives margin 4 and step 0.5, so the labels run 104.00, 103.50 … 100.00 at row 8
                // … 96.00 at row 16.
                margin = margin0 > margin2 ? margin0 : margin2;
                double step = margin / 8;
                maxShowPrice = opnPrice + margin;
                minShowPrice = opnPrice - margin;

                #region 左右价格的刻度线
                // With an open of 0, the percent column would divide by zero, so the labels are
                // left null and both columns are skipped.
                if (opn != 0)
                {
                    for (int i = 0; i <= 16; i++)
                    {
                        double leftPrice = maxShowPrice - (step * i);
                        string tempStr = leftPrice.ToString("#0.00");
                        this._leftPriceString[i] = tempStr;

                        // The percent label is the absolute distance of the rounded left label
                        // from the open. For example, 103.50 against an open of 100 gives 3.50%.
                        double rightPrice = Math.Abs((double.Parse(tempStr) - opnPrice) / opnPrice) * 100;
                        this._rightPriceString[i] = rightPrice.ToString("#0.00") + "%";
                        //处理下字符对空间的占用问题.自动调整左右边距
                        if (tempStr.Length * 6 > PaddingLeft)
                        {
                            // Both paddings are widened when a label reaches 9 characters (9 × 6 =
                            // 54 > 50 by default). For example, "123456.00" sets both paddings to
                            // 90. The wider padding persists into later renders and later calls.
                            PaddingLeft = tempStr.Length * 10;
                            PaddingRight = PaddingLeft;
                        }
                    }
                }
                #endregion
                #endregion

                #region 读取数据集后，构造长度为720的数据集
                if (hasRows)
                {
                    // The last row's time picks the trading date, so the rows are expected in time
                    // order.
                    string lastTime = ResultSet.Rows[ResultSet.Rows.Count-1]["time"].ToString();
                    
                    curTimeOfDate = this.getTranDate(lastTime);

                    DataTable newDt = new DataTable();
                    newDt.Columns.Add("price");
                    newDt.Columns.Add("volume");
                    newDt.Columns.Add("average");

                    // The axis starts at 20:00 of the previous evening when the last row is
                    // before 20:00, and that date is used for the later morning and afternoon minutes.
                    DateTime yesDate = DateTime.Parse(curTimeOfDate + " 20:00:00");
                    if (DateTime.Parse(lastTime) < yesDate) yesDate = yesDate.AddDays(-1);
                    // Each pass looks up one minute, [dateBegin, dataEnd), and appends one row. A
                    // minute with no data gets zeros, and when several rows match, only the first
                    // is used.
                    for (int i = 0; i < this._xStepValue; i++)//目前构造720个时间点的数据
                    {
                        string dateBegin = yesDate.ToString("yyyy-MM-dd HH:mm:ss");
                        yesDate = yesDate.AddMinutes(1);
                        string dataEnd = yesDate.ToString("yyyy-MM-dd HH:mm:ss");

                        string strwhere = "time>='" + dateBegin + "' and time <'" + dataEnd + "'";
                        DataRow[] drs = ResultSet.Select(strwhere);
                        if (drs.Length == 0)
                        {
                            newDt.Rows.Add(new object[] { 0, 0, 0 });
                        }
                        else
                        {
                            newDt.Rows.Add(new object[] { drs[0]["price"], drs[0]["volume"], drs[0]["average"] });
                        }

                        //补充数据.大约需要补充180条.
                        if (dataEnd.EndsWith("00:00:00") )
                        {
                            // When the minute cursor reaches midnight, it moves to midnight of the
                            // trading date, so slot 240 starts at 00:00.
                            yesDate = DateTime.Parse(curTimeOfDate + " 00:00:00");
                        }
                        if (dataEnd.CompareTo(curTimeOfDate + " 20:00:00") < 0)//收盘到晚上的交易间隙补充数据
                        {
                            if (dataEnd.CompareTo(curTimeOfDate + " 09:00:00") < 0 && dataEnd.CompareTo(curTimeOfDate + " 03:00:00") >= 0)//跨天补数据
                            {
                                // After the minute that ends at 03:00 (slot 419), the cursor jumps
                                // to 09:00, so slot 420 starts the morning session, matching
                                // caculateTimeStep.
                                yesDate = DateTime.Parse(curTimeOfDate + " 09:00:00");
                            }
                            if (dataEnd.CompareTo(curTimeOfDate + " 13:30:00") < 0 && dataEnd.CompareTo(curTimeOfDate + " 11:30:00") > 0)//中场补充
                            {
                                // Slot 570 holds 11:30 to 11:31. After it, the cursor jumps to
                                // 13:30, so slot 571 starts the afternoon session, which is the
                                // offset GetDataFromPosition subtracts.
                                yesDate = DateTime.Parse(curTimeOfDate + " 13:30:00");
                            }

                        } 

                    }

                    maxVolume = 0;

                    priceList = ""; averagePriceList = ""; volumeList = "";
                    priceArr = new double[_xStepValue]; avgArr = new double[_xStepValue]; volArr = new int[_xStepValue];
                    
                    // ls is the slot for sysdate. Slots up to and including it are filled, and
                    // later slots stay 0, so the lines stop at the current minute.
                    int ls = caculateTimeStep(sysdate);
                    currStep = ls;
                    for (int i = 0; i < newDt.Rows.Count; i++)
                    {
                        double priceTemp = 0;
                        double averageTemp = 0;
                        int volTemp = 0;
                        try
                        {
                            //如果超过结束边界，全部设置为0.
                            if (i <= ls)
                            {
                                double.TryParse(newDt.Rows[i]["price"].ToString(), out priceTemp);
                                double.TryParse(newDt.Rows[i]["average"].ToString(), out averageTemp);
                                int.TryParse(newDt.Rows[i]["volume"].ToString(), out volTemp);

                                // An empty slot repeats the previous slot's value, or the open
                                // price at slot 0, so gaps in the data draw as flat segments. For
                                // example, prices 0, 101, 0 with an open of 100 become 100, 101,
                                // 101. Volume is not carried forward.
                                if (i == 0 && priceTemp == 0) priceTemp = opnPrice;
                                if (i > 0 && priceTemp == 0) priceTemp = priceArr[i - 1];

                                if (i == 0 && averageTemp == 0) averageTemp = opnPrice;
                                if (i > 0 && averageTemp == 0) averageTemp = avgArr[i - 1];
                            }
                            
                            priceArr[i] = priceTemp;
                            avgArr[i] = averageTemp;
                            volArr[i] = volTemp;

                        }
                        catch
                        {
                        }
                        priceList += priceTemp.ToString(CultureInfo.InvariantCulture) + ",";
                        averagePriceList += averageTemp.ToString(CultureInfo.InvariantCulture) + ",";
                        volumeList += volTemp + ",";

                        if (volTemp > maxVolume)
                        {
                            maxVolume = volTemp;
                        }

                    }
                }
                else
                {
                    // Without rows, the slots before ls (ls itself excluded) get the open price.
                    // If ls is 0, the arrays stay null and the lists stay empty, so no series is
                    // drawn.
                    priceList = ""; averagePriceList = ""; volumeList = "";
                    priceArr = null;
                    avgArr = null;
                    volArr = null;

                    //如果是开盘时，则只需要画出现在的位置
                    int ls = caculateTimeStep(sysdate);

                    if (ls > 0)
                    {
                        priceArr = new double[_xStepValue]; avgArr = new double[_xStepValue]; volArr = new int[_xStepValue];
                        for (int i = 0; i < ls; i++)
                        {
                            priceArr[i] = opnPrice;
                            avgArr[i] = opnPrice;
                            volArr[i] = 0;
                        }
                        for (int i = 0; i < _xStepValue; i++)
                        {
                            priceList += priceArr[i].ToString(CultureInfo.InvariantCulture) + ",";
                            averagePriceList += avgArr[i].ToString(CultureInfo.InvariantCulture) + ",";
                            volumeList += "0,";
                        }
                    }
                }
                #endregion
            }
            catch
            {
                // Any exception while building clears all series, so the next render draws no
                // price, average or volume data.
                priceList = ""; averagePriceList = ""; volumeList = "";
                priceArr = null;
                avgArr = null;
                volArr = null;
            }

            // OnRender picks up the new state on the next layout pass.
            this.InvalidateVisual();
        }

        private string getTranDate(string lastTime)
        {
            // Returns the date part as yyyy-MM-dd text, parsed with the current culture. It is
            // used as the prefix for the session times in ReadData and GetDataFromPosition.
            return DateTime.Parse(lastTime).Date.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// 绘制横线及坐标刻度
        /// </summary>
        private void DrawLineX()
        {
            Brush lineBrush = this._brushOfLineX;//设置画刷
            // Draws YStepValue + 1 horizontal lines, 26 by default, each _yStepLength apart.
            for (int i = 0; i <= this.YStepValue; i++)
            {
                Point p1 = new Point(PaddingLeft, i * _yStepLength + PaddingTop);
                Point p2 = new Point(PaddingLeft + _maxLineX, i * _yStepLength + PaddingTop);
                Line line = null;
                // Row 8 is the open price level of the 17-row price scale, so it is drawn 3 thick.
                if (i != 8)
                    line = CreateLine(p1, p2, lineBrush);
                else
                {
                    line = CreateLine(p1, p2, lineBrush);
                    line.StrokeThickness = 3;
                }

                // Row 17 (25 − 8) is the top of the volume area, so it is also drawn 3 thick.
                if (i == 17)
                {
                    line.StrokeThickness = 3;
                }
                this.GraphCanvas.Children.Add(line);
            }

            //写上左右坐标
            if (_leftPriceString.Length != 0)
            {
                // Labels are moved up 10 px so their text sits on the line. The left column shows
                // prices and the right column shows percent distance from the open.
                for (int i = 0; i < _leftPriceString.Length; i++)
                {
                    Brush txtBrush = this._brushOfTextPrice1;
                    if (i == 8)
                    {
                        txtBrush = this._brushOfTextPrice2;
                    }
                    else if (i > 8)
                    {
                        txtBrush = this._brushOfTextPrice3;
                    }
                    TextBlock leftText = CreateTextBlock(2, PaddingTop + i * _yStepLength - 10, _leftPriceString[i], txtBrush);
                    TextBlock rightText = CreateTextBlock(PaddingLeft + _maxLineX + 2, PaddingTop + i * _yStepLength - 10, _rightPriceString[i], txtBrush);
                    this.GraphCanvas.Children.Add(leftText);
                    this.GraphCanvas.Children.Add(rightText);
                }
            }
        }

        /// <summary>
        /// 绘制竖线及时间刻度, 13个刻度
        /// </summary>
        private void DrawLineY()
        {
            Brush lineBrush = this._brushOfLineY;
            // One vertical line and one time label for each entry of _lineTime, spaced
            // _xStepLength apart. The line at index 6 (02:00) is drawn 3 thick. Each label is
            // shifted 15 px left and placed 10 px below the plot.
            for (int i = 0; i < _lineTime.Length; i++)
            {
                Point p1 = new Point(PaddingLeft + i * _xStepLength, PaddingTop);
                Point p2 = new Point(PaddingLeft + i * _xStepLength, PaddingTop + _maxLineY);
                Line line = CreateLine(p1, p2, lineBrush);
                if (i == 6)
                {
                    line.StrokeThickness = 3;
                }
                this.GraphCanvas.Children.Add(line);

                TextBlock text = CreateTextBlock(PaddingLeft + i * _xStepLength - 15, PaddingTop + _maxLineY + 10, _lineTime[i], this._brushOfTextTime);
                this.GraphCanvas.Children.Add(text);
            }
        }


        /// <summary>
        /// 用线条画出分时走势
        /// </summary>
        private void DrawData()
        {
            // Price and average share one scale through getPositionFromPrice, so the two lines are
            // comparable. Volume uses its own scale based on maxVolume.
            DrawLinePrice(this.priceList, this._brushOfLinePrice, this.priceArr);
            DrawLinePrice(this.averagePriceList, this._brushOfLineAverage, this.avgArr);
            DrawLineVolume(this.volumeList);
        }

        /// <summary>
        /// 根据价格获取纵坐标位置
        /// </summary>
        private double getPositionFromPrice(double price)
        {
            // A price of 0 means the slot has no data. The -1 sentinel tells DrawLinePrice to skip
            // it.
            if (price == 0)
            {
                return -1;
            }
            
            // The price scale uses 16 of the 25 rows. Example: bounds 104 and 96 with _maxLineY
            // 250 give 160 px for 8 units, or 20 px per unit, so 100 maps 80 px down, exactly on
            // row 8.
            double usePlace = _maxLineY * 16 / 25;

            double yy = maxShowPrice - price;
            double rate = usePlace / (maxShowPrice - minShowPrice);
            return yy * rate;

        }

        /// <summary>
        /// 画分时图.根据价格和最高最低进行.如果为空的，暂时以开盘价去填充。
        /// </summary>
        /// <param name="priceString">分时价格数据，字符传格式，逗号半隔开。。需要把分时的开盘作为参考对象填充空着,而不是0.</param>
        /// <param name="lineBrush">线条画刷</param>
        private void DrawLinePrice(string priceString,Brush lineBrush,double[] priarr)
        {
            if (priceString == null || priceString == "")
            {
                return;
            }

            // RemoveEmptyEntries drops the empty item left by the trailing comma.
            string[] prices = priceString.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            //获取到所有的数据之后再画线

            double[] finPrice = new double[this._xStepValue];

            // Each slot is converted to a y offset from PaddingTop, with -1 for empty slots.
            for (int i = 0; i < prices.Length; i++)
            {
                finPrice[i] = getPositionFromPrice(Convert.ToDouble(prices[i], CultureInfo.InvariantCulture));
            }

            Polyline polLine = new Polyline();
            polLine.Stroke = lineBrush;
            polLine.StrokeLineJoin = PenLineJoin.Round;

            // isBegin stays true until the first real data point has been added.
            bool isBegin = true;
            double lastPrcVal = this.opnPrice;
            for (int i = 0; i < this.XStepValue; i++)
            {

                //i之前的必须使用开盘价去填充
                if (finPrice[i] == -1)
                {
                    // A leading empty slot starts the line at the open price on the left edge.
                    // Later empty slots are skipped, so the polyline joins the points around them
                    // directly.
                    if (i == 0)
                    {
                        //开盘准备
                        double x1 = PaddingLeft;
                        double y1 = PaddingTop + getPositionFromPrice(opnPrice);
                        polLine.Points.Add(new Point(x1, y1));
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    // The first real point after slot 0 is preceded by an open-price point one
                    // slot earlier, so the line starts from the open level.
                    if (isBegin && i > 0)//如果是开始，前面的点应该是开盘价
                    {
                        //前面的点位开盘价
                        double x0 = PaddingLeft + (i-1) * (_maxLineX / _xStepValue);
                        double y0 = PaddingTop + getPositionFromPrice(opnPrice);
                        polLine.Points.Add(new Point(x0, y0));
                    }

                    isBegin = false;
                    // Slots are spaced _maxLineX / XStepValue apart. With a 700 px plot and 720
                    // slots, slot 360 lands 350 px right of PaddingLeft.
                    double x = PaddingLeft + i * (_maxLineX / _xStepValue);
                    double y = PaddingTop + finPrice[i];
                    lastPrcVal = Convert.ToDouble(prices[i], CultureInfo.InvariantCulture);
                    polLine.Points.Add(new Point(x, y));
                }
            }

            // A polyline with one point draws nothing visible, so a 3 px dot centered on that
            // point is drawn instead.
            if (polLine.Points.Count == 1)
            {
                //这种情况用点画出来。
                Ellipse el = new Ellipse();
                el.Width = 3;
                el.Height = 3;
                el.Fill = lineBrush;
                Canvas.SetTop(el, polLine.Points[0].Y -1);
                Canvas.SetLeft(el, polLine.Points[0].X - 1);
                this.GraphCanvas.Children.Add(el);
            }
            else
                this.GraphCanvas.Children.Add(polLine);

        }


        /// <summary>
        /// 画成交量。
        /// </summary>
        private void DrawLineVolume(string volumeString)
        {
            if (volumeString == null || volumeString == "")
            {
                return;
            }

            double usedWidth = _maxLineX;
            double usedHeight = _maxLineY;


            string[] volumes = volumeString.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

            #region 取得纵坐标的显示规则
            //固定刻度为8
            int fenliang=8;
            // With a maximum of 0, only a "0" label is drawn at the baseline, and no bars are
            // drawn.
            if (maxVolume == 0)
            {
                double y1 = PaddingTop + _maxLineY - 10;
                double x1 = PaddingLeft + _maxLineX + 3;
                TextBlock textBlock1 = CreateTextBlock(x1, y1, "0", Brushes.Yellow);
                this.GraphCanvas.Children.Add(textBlock1);
            }
            else
            {

            // Below 8, fewer intervals are used so the labels stay whole numbers. An even maximum
            // gets 2 intervals (6 gives 6, 3, 0), and an odd one gets 1 (5 gives 5, 0).
            if (maxVolume < 8)
            {
                if (maxVolume % 2 == 0)
                {
                    fenliang = 2;
                }
                else
                {
                    fenliang = 1;
        }
            }

                #region 纵坐标

            // The volume area is the bottom 8 of the YStepValue rows. rate scales maxVolume to the
            // full height of that area.
            double realHeight = usedHeight * 8 / _yStepValue;
            double rate = realHeight / maxVolume;//缩放比例
            //用固定的步伐去走来走去
            double step = (double)maxVolume / fenliang;//v1(数量) / v2(间隔) = 步长

            double yJiange = realHeight / fenliang;//从原点快速走到8格的距离
            // Labels run from maxVolume at the top of the volume area down to 0 at the plot
            // bottom, each moved up 10 px. For example, maxVolume 400 gives 8 steps of 50: 400,
            // 350 … 0.
            for (int i = 0; i <= fenliang; i++)
            {
                string txt = Convert.ToInt32(maxVolume - (i * step)).ToString();
                double y1 = PaddingTop + _maxLineY - (fenliang - i) * yJiange - 10;
                double x1 = PaddingLeft + _maxLineX + 3;
                TextBlock textBlock1 = CreateTextBlock(x1, y1, txt, Brushes.Yellow);
                this.GraphCanvas.Children.Add(textBlock1);

            }

                #endregion

                #region 横坐标

            // Draws one vertical bar per non-zero slot, at the same x spacing as the price line.
            // Each bar rises from one pixel above the plot bottom by volume × rate.
            for (int i = 0; i < volumes.Length; i++)
            {
                //绘制立体柱状图
                if (Convert.ToDecimal(volumes[i]) != 0)
                {
                    double x = usedWidth * i / volumes.Length + PaddingLeft;
                    double y = Convert.ToDouble(volumes[i]);
                    double Height = y * rate;
                    Point p1 = new Point(x, PaddingTop + usedHeight - Height);
                    Point p2 = new Point(x, PaddingTop + usedHeight - 1);
                    Line line_one = CreateLine(p1, p2, this._brushOfLineVolume);
                    this.GraphCanvas.Children.Add(line_one);
                }

            }


                #endregion
            }

            #endregion

        }

        #region 绘制十字架
        /// <summary>
        /// 上次鼠标落点
        /// </summary>
        private Point lastcursor = default(Point);

        /// <summary>
        /// 绘制十字准星线
        /// </summary>
        private void DrawCurseData()
        {
            // The tooltip reads the slot at a point 3 px up and left of the cursor, the same
            // offset the crosshair uses. That point is stored in lastcursor.
            Point current = Mouse.GetPosition(this.GraphCanvas);
            double x = current.X;
            double y = current.Y;
           
            Point redre = new Point(x - 3, y - 3);
            lastcursor = redre;
            string curContent = this.GetDataFromPosition(redre);

            // An empty result means the point is outside the drawn data, so no tooltip is shown.
            if (string.IsNullOrEmpty(curContent))
            {
                return;
            }

            //显示当前鼠标落点
            TextBlock txtCur = CreateTextBlock(x + 10, y + 10, curContent, Brushes.White);
            txtCur.Padding = new Thickness(5);
            txtCur.Background = this._brushOfCroseBG;
            txtCur.Opacity = 0.8;

            Console.WriteLine("height:" + txtCur.ActualHeight);
            Console.WriteLine("width:" + txtCur.ActualWidth);
            // By default the tooltip sits 10 px below and right of the cursor. Near the bottom or
            // right edge of the plot it is placed 80 px above or 120 px left of the cursor
            // instead.
            if (y + 80 > PaddingTop + _maxLineY)
            {
                Canvas.SetTop(txtCur, y - 80);
            }
            if (x + 120 > PaddingLeft + _maxLineX)
            {
                Canvas.SetLeft(txtCur, x - 120);
            }
            this.GraphCanvas.Children.Add(txtCur);

        }

        private string GetDataFromPosition(Point p)
        {
            //根据DrawLinePrice的反向算法得到需要的内容
            if (this.priceList == null || this.priceList == "")
            {
                // Without series data, a fixed no-data text is shown, which is non-empty, so
                // DrawCurseData still draws it.
                return "暂无数据";
            }

            //获取X的坐标换算后的时间
            int x = Convert.ToInt32((p.X - PaddingLeft) * _xStepValue / _maxLineX);

            // A point left of the plot, or past the current slot (currStep), shows nothing.
            if (x < 0)
                return "";
            else if (x > currStep)
                return "";

            string today, dt;
            // Only the time of day is used, so the date part comes from the default DateTime.
            today = getTranDate(default(DateTime).ToString());
            dt = today + " 20:00:00";
            DateTime d1 = DateTime.Parse(dt);
            // Converts the slot to a clock time, reversing ReadData's layout. For example, 300
            // gives 20:00 + 300 min = 01:00, 500 gives 09:00 + 80 = 10:20, and 600 gives 13:30 +
            // 29 = 13:59.
            if (x < 420)
            {
                d1 = d1.AddMinutes(x);
            }
            else if (x <= 570)//中场开一分钟休息
            {
                dt = today + " 09:00:00";
                d1 = DateTime.Parse(dt);
                d1 = d1.AddMinutes(x - 420);
            }
            else
            {
                dt = today + " 13:30:00";
                d1 = DateTime.Parse(dt);
                d1 = d1.AddMinutes(x - 571);

            }
            DateTime curtime = d1;

            if (priceArr != null && x < priceArr.Length
                && avgArr != null && x < avgArr.Length
                && volArr != null && x < volArr.Length)
            {
                //开盘0不显示
                if (priceArr[x] == 0 && avgArr[x] == 0 && volArr[x] == 0)
                    return "";

                // The text has four lines: the slot's price with an arrow against the open, then
                // the average, the volume and the clock time.
                double prc = priceArr[x];
                StringBuilder sb = new StringBuilder();
                sb.Append("最高价：");
                sb.Append(prc);

                if (prc > opnPrice)
                {
                    sb.Append(" ↑");
                }
                else if (prc < opnPrice)
                    sb.Append(" ↓");

                sb.AppendLine();

                sb.Append("最低价：");
                sb.Append(avgArr[x]);
                sb.AppendLine();

                sb.Append("成交量：");
                sb.Append(volArr[x]);
                sb.AppendLine();
                sb.Append("时   间：");

                sb.Append(curtime.ToString("HH:mm"));

                return sb.ToString();
            }
            return "";
        }

        /// <summary>
        /// 当前坐标是否在图表中
        /// </summary>
        private bool isInGraph(double x, double y)
        {
            // The bounds are strict, so the plot border itself counts as outside.
            if (x > PaddingLeft
                && x < PaddingLeft + _maxLineX
                && y > PaddingTop
                && y < PaddingTop + _maxLineY)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 绘制十字交叉线
        /// </summary>
        private void DrawLineCrose()
        {
            Point current = Mouse.GetPosition(this.GraphCanvas);
            double x = current.X;
            double y = current.Y;

            //确定在交接线之内再处理,否则会修改原来的坐标.
            if (!this.isInGraph(x, y))
            {
                return;
            }
            
            // Shifts the crosshair 3 px up and left, to the same point that DrawCurseData reads
            // for the tooltip.
            x = x - 3;
            y = y - 3;

            Brush txtBrush = this._brushOfLineCrose;
            Point p1 = new Point(PaddingLeft, y);
            Point p2 = new Point(PaddingLeft + _maxLineX, y);
            Line line = CreateLine(p1, p2, txtBrush);

            Point p3 = new Point(x, PaddingTop);
            Point p4 = new Point(x, PaddingTop + _maxLineY);
            Line line1 = CreateLine(p3, p4, txtBrush);

            this.GraphCanvas.Children.Add(line);
            this.GraphCanvas.Children.Add(line1);
        }
        #endregion


        #region 通用方法
        /// <summary>
        /// 生成线条对象
        /// </summary>
        private Line CreateLine(Point p1, Point p2, Brush b)
        {
            Line l = new Line();
            l.X1 = p1.X;
            l.Y1 = p1.Y;
            l.X2 = p2.X;
            l.Y2 = p2.Y;
            // Every line starts 1 px thick. Callers raise StrokeThickness for emphasis lines.
            l.StrokeThickness = 1;
            l.Stroke = b;
            return l;
        }


        /// <summary>
        /// 创建文本框
        /// </summary>
        private TextBlock CreateTextBlock(double x, double y, string text, Brush textBrush)
        {
            TextBlock tb = new TextBlock();
            tb.Text = text;
            tb.Foreground = textBrush;
            tb.FontSize = 12;
            Canvas.SetTop(tb, y);
            Canvas.SetLeft(tb, x);
            return tb;

        }
        #endregion


        private void TimeLineGraph_MouseMove(object sender, MouseEventArgs e)
        {
            // Every mouse move forces a full redraw, so the crosshair and tooltip follow the
            // pointer.
            hasMouse = false;
            this.InvalidateVisual();

        }


        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            this.GraphCanvas.Children.Clear();//既然下方已经全部绘制。需要清楚一下。否则每次都叠加画
            GraphCanvas.Background = _brushOfBackground;

            //每次调用重新绘制界面 。数据全部重新设置。用于显示业务逻辑
            PropertityInit();
            // The drawing order sets the z-order: grid and labels first, then the series, then the
            // crosshair and tooltip on top. Every step uses the sizes that PropertityInit has just
            // computed.
            DrawLineX();
            DrawLineY();
            DrawData();
            DrawLineCrose();
            DrawCurseData();
        }

        private void GraphCanvas_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
        }

        private void GraphCanvas_MouseRightButtonDown_1(object sender, MouseButtonEventArgs e)
        {
        }



    }
}
