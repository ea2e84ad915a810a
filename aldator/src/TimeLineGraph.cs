/*
 * Draws a minute-by-minute price chart with a volume band underneath inside a WinForms user
 * control; its time axis runs from 20:00 through 02:00, then 09:00 to 11:30 and 13:30 to 16:00.
 * ReadData buckets the rows in ResultSetData into YSetpValue one-minute slots. It turns price and
 * average into scaled comma lists, keeps volume as raw counts, builds the price and percent axis
 * labels, stores the series as ListViewItems in SlnList and requests a repaint. pictureBox1_Paint
 * then runs DrawXY, DrawXLine, DrawYLine and DrawAllData under refresh_lock, and adds a crosshair
 * and a quote box for the minute under the cursor from GetDataFromPosition. The drawing methods
 * share pixel layout through LongofLeft, XYLineMaxX, XYLineMaxY and _YSpliteValue, and value scale
 * through YMaxValue, kaipanvalue and VOLMaxLength. DrawXLine must run before DrawAllData in each
 * pass because it sets _YSpliteValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace aldator
{
    /// <summary>
    /// Hosts a docked PictureBox that does all the drawing; most layout and scale values are public
    /// fields so that ReadData and the paint methods can share them.
    /// </summary>
    public class TimeLineGraph : UserControl
    {
        public Rectangle objRect;
        /// <summary>
        /// ReadData expects columns named time, price, volume and average, and replaces this table
        /// with a copy sorted by time; GetDataFromPosition casts the time column to DateTime, so it
        /// must hold DateTime values.
        /// </summary>
        public DataTable ResultSetData = new DataTable();//存储通达信导出的实时数据
        /// <summary>
        /// Trade date as yyyy-MM-dd, reset by ReadData from the last row's time through
        /// getTranDate; slot bucketing starts at 20:00 on this date.
        /// </summary>
        public string CurTimeOfDate = "2011-05-06";
        public string XStringValue = "30%";
        /// <summary>
        /// Reference price taken from ReadData's opnPrice: the centre of the price scale, the zero
        /// of the percent labels and the value GetDataFromPosition compares against for its up or
        /// down flag.
        /// </summary>
        public double kaipanvalue = 0;
        public int xlength = 660;

        /// <summary>
        /// When true, DrawXY also draws a white vertical and horizontal line through MouseX and
        /// MouseY.
        /// </summary>
        public bool IsCrossing = false;
        private Random rnd = new Random();
        /// <summary>
        /// Cleared at the start of each DrawAllData pass.
        /// </summary>
        public ArrayList LMSN = new ArrayList();
        public MouseEventArgs eMouse = null;

        /// <summary>
        /// Filled by ReadData with one entry per slot: arvlinearray the running mean of raw prices,
        /// pricelinearray raw prices, vollinearray volume divided by 100 with integer division.
        /// </summary>
        public string[] arvlinearray = null;
        public string[] pricelinearray = null;
        public string[] vollinearray = null;

        public int MouseX = 0;
        public int MouseY = 0;

        /// <summary>
        /// Largest one-minute volume found by ReadData, or 0 with no data; DrawXLine labels the
        /// volume band from it and DrawVOLData scales bar heights by it.
        /// </summary>
        public double VOLMaxLength = 0;
        public double VOLMinLength = 0;

        private int _SplitWidthX = 0;
        private int _SplitWidthY = 0;

        #region 本控件的公共参数

        //获取或设置最大值X
        private long _XMaxValue = 300;
        [CategoryAttribute("数值计算"),
        DescriptionAttribute("X最大值"),
         ]
        public long XMaxValue
        {
            get { return _XMaxValue; }
            set { _XMaxValue = value; }
        }

        //获取或设置最大值Y
        private long _YMaxValue = 9000;
        [CategoryAttribute("数值计算"),
        DescriptionAttribute("Y最大值"),
         ]
        public long YMaxValue
        {
            get { return _YMaxValue; }
            set { _YMaxValue = value; }
        }

        //获取或设置Ⅺ坐标轴的等分个数
        private long _XSetpValue = 24;
        [CategoryAttribute("数值计算"),
        DescriptionAttribute("X线分割的点个数"),
         ]
        public long XSetpValue
        {
            get { return _XSetpValue; }
            set { _XSetpValue = value; }
        }

        //获取或设置Y坐标轴的等分段数
        private long _YSetpValue = 240;
        [CategoryAttribute("数值计算"),
        DescriptionAttribute("Y线分割的点个数"),
         ]
        public long YSetpValue
        {
            get { return _YSetpValue; }
            set { _YSetpValue = value; }
        }

        //获取或设置Ⅹ坐标分割线的等分段数
        public long _YSpliteValue = 0;

        /// <summary>
        /// Sixteen axis labels each, built by ReadData: left holds prices from the top row down,
        /// right the unsigned percent distance from the opening price. While null, DrawXLine draws
        /// no price labels and starts the volume labels on the top row.
        /// </summary>
        public string[] LeftListStr = null;
        public string[] RightListStr = null;

        /// <summary>
        /// Left margin in pixels before the plot. ReadData only ever widens it, to 10 pixels per
        /// character of a price label once that label's length times 6 exceeds it; a 7-character
        /// label such as 3456.78 makes it 70.
        /// </summary>
        public int LongofLeft = 10;
        public int LongofTop = 10;

        /// <summary>
        /// When true, DrawAllData picks a new random line color for each series on every paint;
        /// when false it parses the RGB triples stored in sub-items 2 and 3.
        /// </summary>
        private bool _IsRandomColor = true;
        [CategoryAttribute("外观"),
        DescriptionAttribute("是否随机自动取颜色"),
         ]
        public bool IsRandomColor
        {
            get
            {
                return _IsRandomColor;
            }
            set
            {
                _IsRandomColor = value;
            }
        }

        private string _XNodeValue = "时间";
        [CategoryAttribute("外观"),
        DescriptionAttribute("X轴步长单位"),
         ]
        public string XValue
        {
            get { return _XNodeValue; }
            set { _XNodeValue = value; }
        }



        private string _YValue = "值";
        [CategoryAttribute("外观"),
        DescriptionAttribute("Y轴步长单位"),
         ]
        public string YValue
        {
            get { return _YValue; }
            set { _YValue = value; }
        }

        //获取或设置线条的宽度
        private int _LineWidth = 1;
        [CategoryAttribute("线条属性"),
        DescriptionAttribute("线条的宽度")]
        public int LineWidth
        {
            get { return _LineWidth; }
            set { _LineWidth = value; }
        }

        //获取或设置线条的尾描述的字体
        private Font _LineFont = new Font("宋体 ", 10);
        [CategoryAttribute("线条属性"),
        DescriptionAttribute("线条尾注释的字体")]
        public Font LineFont
        {
            get { return _LineFont; }
            set { _LineFont = value; }
        }



        /// <summary>
        /// Plot width and height in pixels; ReadData and TimeLineGraph_Paint reset them to the
        /// control width less LongofLeft less 50, and the height less 50.
        /// </summary>
        private int _XYLineMaxX = 300;//X轴坐标最大值
        private int _XYLineMaxY = 300;//Y轴坐标最大值

        private int _XYLineWidthX = 2;//X轴坐标线宽度
        private int _XYLineWidthY = 1;//Y轴坐标线宽度

        private String _XDescription = "时间";//X轴的说明

        [CategoryAttribute("XY轴选项"),
        DescriptionAttribute("X轴的说明")]
        public String XDescription
        {
            get { return _XDescription; }
            set { _XDescription = value; }
        }

        [CategoryAttribute("XY轴选项"),
        DescriptionAttribute("X轴的最大值")]
        public int XYLineMaxX
        {
            get { return _XYLineMaxX; }
            set { _XYLineMaxX = value; }
        }

        [CategoryAttribute("XY轴选项"),
        DescriptionAttribute("X轴线宽度")]
        public int XYLineWidthX
        {
            get { return _XYLineWidthX; }
            set { _XYLineWidthX = value; }
        }


        private String _YDescription = "值";//Y轴的说明

        [CategoryAttribute("XY轴选项"),
        DescriptionAttribute("Y轴的说明")]
        public String YDescription
        {
            get { return _YDescription; }
            set { _YDescription = value; }
        }

        [CategoryAttribute("XY轴选项"),
        DescriptionAttribute("Y轴的最大值")]
        public int XYLineMaxY
        {
            get { return _XYLineMaxY; }
            set { _XYLineMaxY = value; }
        }

        [CategoryAttribute("XY轴选项"),
        DescriptionAttribute("Y轴线宽度")]
        public int XYLineWidthY
        {
            get { return _XYLineWidthY; }
            set { _XYLineWidthY = value; }
        }


        private Color _XYLineColorX = Color.FromArgb(176, 0, 0);//X轴的颜色

        [CategoryAttribute("XY轴选项"),
        DescriptionAttribute("X轴的颜色")]
        public Color XYLineColorX
        {
            get { return _XYLineColorX; }
            set { _XYLineColorX = value; }
        }

        private Color _XYLineColorY = Color.FromArgb(176, 0, 0);//Y轴的颜色

        [CategoryAttribute("XY轴选项"),
        DescriptionAttribute("Y轴的颜色")]
        public Color XYLineColorY
        {
            get { return _XYLineColorY; }
            set { _XYLineColorY = value; }
        }

        //量能的Y颜色设置
        private Color _YVOLLineColorY = Color.FromArgb(192, 192, 0);

        private Font _XYFontX = new Font("宋体 ", 10);//X轴坐标的字体

        [CategoryAttribute("XY轴选项"),
        DescriptionAttribute("X轴的字体")]
        public Font XYFontX
        {
            get { return _XYFontX; }
            set { _XYFontX = value; }
        }

        private Font _XYFontY = new Font("宋体 ", 10);//Y轴坐标的字体

        [CategoryAttribute("XY轴选项"),
        DescriptionAttribute("Y轴的字体")]
        public Font XYFontY
        {
            get { return _XYFontY; }
            set { _XYFontY = value; }
        }

        [CategoryAttribute("分值线选项"),
        DescriptionAttribute("X轴分值线宽度")]
        public int SplitWidthX
        {
            get { return _SplitWidthX; }
            set { _SplitWidthX = value; }
        }


        private Color _SplitColorX = Color.FromArgb(176, 0, 0);

        [CategoryAttribute("分值线选项"),
        DescriptionAttribute("X轴分值线颜色")]
        public Color SplitColorX
        {
            get { return _SplitColorX; }
            set { _SplitColorX = value; }
        }

        private String _NodeLastCharX = "时";

        [CategoryAttribute("分值线选项"),
        DescriptionAttribute("X轴分值点单位")]
        public String NodeLastCharX
        {
            get { return _NodeLastCharX; }
            set { _NodeLastCharX = value; }
        }

        [CategoryAttribute("分值线选项"),
        DescriptionAttribute("Y轴分值线宽度")]
        public int SplitWidthY
        {
            get { return _SplitWidthY; }
            set { _SplitWidthY = value; }
        }

        private Color _SplitColorY = Color.FromArgb(176, 0, 0);

        [CategoryAttribute("分值线选项"),
        DescriptionAttribute("Y轴分值线颜色")]
        public Color SplitColorY
        {
            get { return _SplitColorY; }
            set { _SplitColorY = value; }
        }

        private String _NodeLastCharY = "点";

        [CategoryAttribute("分值线选项"),
        DescriptionAttribute("Y轴分值点单位")]
        public String NodeLastCharY
        {
            get { return _NodeLastCharY; }
            set { _NodeLastCharY = value; }
        }

        //鼠标取点矩形参数
        private int _MouseWidth = 10;
        [CategoryAttribute("鼠标取值点矩形选项"),
        DescriptionAttribute("矩形宽度")]
        public int MouseWidth
        {
            get { return _MouseWidth; }
            set { _MouseWidth = value; }
        }

        private int _MouseHeight = 10;
        [CategoryAttribute("鼠标取值点矩形选项"),
        DescriptionAttribute("矩形高度")]
        public int MouseHeight
        {
            get { return _MouseHeight; }
            set { _MouseHeight = value; }
        }

        public ListView SlnList = new ListView();

        //实时图表的时间列表
        private List<string> MyTimeStr = new List<string>();
        #endregion

        private PictureBox pictureBox1;

        [Category("操作"), Description("当鼠标经过标点时"),]
        private Object refresh_lock = new Object();  // 刷新线程锁

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Sizes the picture box to the control and repaints it.
        /// </summary>
        public TimeLineGraph()
        {
            InitializeComponent();
            pictureBox1.Width = this.Width;
            pictureBox1.Height = this.Height;
            pictureBox1.Refresh();
        }

        public  PictureBox getBox()
        {
            return   pictureBox1;
        }

        /// <summary>
        /// Handlers get a computed label string and return a replacement in OutValue; DrawXLine
        /// raises YNodeOut for each grid row and DrawYLine raises XNodeOut for each interior slot.
        /// </summary>
        public delegate void OnNodeEventHandler(string Value, out string OutValue);
        [Category("布局"), Description("画X坐标标节点时的事件"),]
        public event OnNodeEventHandler XNodeOut;

        [Category("布局"), Description("画Y坐标标节点时的事件"),]
        public event OnNodeEventHandler YNodeOut;

        public delegate void OnMouseTagMoveHandler(MouseSetNode Args, out string OutValue);

        /// <summary>
        /// Runs the same drawing sequence as pictureBox1_Paint onto the supplied Graphics under
        /// refresh_lock, without clearing it first, and disposes g afterwards, so the caller must
        /// not use it again.
        /// </summary>
        public void DrawImage(Rectangle drawRectangle, Graphics g)
        {
            lock (refresh_lock)
            {
                DrawXY(g);//画XY坐标轴
                DrawXLine(g);//画X坐标轴的分割线和节点的值
                DrawYLine(g);//画Y坐标轴的分割线和节点的值
                DrawAllData(g);//画出所有图表及涨停控制线
                g.Dispose();
            }
        }


        /// <summary>
        /// Only forces the picture box to repaint; the drawing itself happens in pictureBox1_Paint.
        /// </summary>
        public void DrawImage(Rectangle drawRectangle)
        {
            pictureBox1.Refresh();
        }

        /// <summary>
        /// Draws the frame, the optional mouse cross and the time axis. The thirteen hour labels
        /// are spaced evenly, so the spacing does not follow the uneven minute count of each
        /// session.
        /// </summary>
        private void DrawXY(Graphics g)
        {
            // The loop adds 20:00 through 02:00, jumps to 09:00 after 02:00 and to 13:30 after
            // 11:30, and stops once 16:00 is added; it ends only because those exact strings come
            // up.
            MyTimeStr.Clear();
            DateTime temp = DateTime.Parse("20:00:00");
            while (true)
            {
                string item = temp.ToString("HH:mm");
                MyTimeStr.Add(item);
                temp = temp.AddMinutes(1);
                if (item == "02:00")
                    temp = DateTime.Parse("09:00:00");
                else if (item == "11:30")
                    temp = DateTime.Parse("13:30:00");
                else if (item == "16:00")
                   break;
               
            }


            //动态取值左下角坐标  X轴最大值，Y轴取间隔的等分最大值
            int left_bottom_x_value = _XYLineMaxX;
            // Halved here and doubled where used, so an odd height loses one pixel: 549 gives a
            // frame 548 pixels tall.
            int left_bottom_y_value = _XYLineMaxY / 2;

            //出图表区大小
            Rectangle objRect = new Rectangle(0, 0, _XYLineMaxX + LongofLeft, _XYLineMaxY + 100);//X最大位置,Y位置;

            //左上角坐标至原点
            Point left_first = new Point(LongofLeft, left_bottom_y_value * 2);//原点坐标0,0
            Point left_second = new Point(LongofLeft, 0);

            g.DrawLine(new Pen(XYLineColorY, 1), left_first, left_second);

            //出图表右侧
            Point right_first = new Point(left_bottom_x_value + LongofLeft, left_bottom_y_value * 2);//X最大位置,Y位置
            Point right_second = new Point(left_bottom_x_value + LongofLeft, 0);//X位置,Y最大位置

            g.DrawLine(new Pen(XYLineColorY, 1), right_first, right_second);

            if (IsCrossing)
            {
                Console.WriteLine("IsCrossing！！！");
                //画出鼠标X位置的竖线
                Point curmouse_first = new Point(this.MouseX, left_bottom_y_value * 2);//X最大位置,20位置
                Point curmouse_second = new Point(this.MouseX, 0);//X最大位置,0位置
                g.DrawLine(new Pen(Color.White, 1), curmouse_first, curmouse_second);

                //画出鼠标Y位置的横线
                Point mouse_first = new Point(LongofLeft, MouseY);
                Point mouse_second = new Point(left_bottom_x_value + LongofLeft, MouseY);
                g.DrawLine(new Pen(Color.White, 1), mouse_first, mouse_second);
            }
            
            //X轴的描述处理
            string[] str = { "20:00", "21:00", "22:00", "23:00", "00:00", "01:00", "02:00", "09:00", "10:00", "11:00", "14:00", "15:00", "16:00" };//定义实数数组并初始化
            // Pixel gap between the 13 labels; a width of 720 gives 720 / 12 = 60.
            int minute_Step = left_bottom_x_value / (str.Length - 1);

            int count = 0;

            {
                // The first and last labels are drawn at the frame edges; the loop below handles
                // the 11 inner ones.
                g.DrawString(str[0], XYFontX, new SolidBrush(XYLineColorX), new Point(LongofLeft,left_bottom_y_value*2));

                g.DrawString(str[str.Length - 1], XYFontX, new SolidBrush(XYLineColorX), new Point(left_bottom_x_value + LongofLeft, left_bottom_y_value * 2));

                count = 1;

                while (count < str.Length - 1)
                {
                    float[] DashValuestwo = { 1,2}; 
                   
                    Point firstpl = new Point(minute_Step * count + LongofLeft, left_bottom_y_value * 2);//X2位置,20位置
                    Point secondpl = new Point(minute_Step * count + LongofLeft, 0);

                    Pen p1 = new Pen(XYLineColorY, 1);

                    // Index 6 is the 02:00 label, where the axis jumps from 02:00 to 09:00. Its
                    // line is drawn solid and 2 pixels wide; the other inner lines are dashed.
                    if (count == str.Length / 2)//进行特殊处理
                    {
                        g.DrawLine(new Pen(XYLineColorY, 2), firstpl, secondpl);
                    }
                    else
                    {
                        p1.DashPattern = DashValuestwo;
                        g.DrawLine(p1, firstpl, secondpl);
                    }
                    g.DrawString(str[count], XYFontX, new SolidBrush(XYLineColorX), new Point(minute_Step * count + LongofLeft, left_bottom_y_value * 2));
                    count++;
                }
            }
        }
        
        /// <summary>
        /// Draws the horizontal grid, one line per row from the bottom up, and the row labels from
        /// the top down. Price and percent labels go on the first 16 rows, then volume labels. Rows
        /// 8 and 16 get thicker lines, and row 16 is recorded in _YSpliteValue for the data pass.
        /// </summary>
        private void DrawXLine(Graphics g)
        {
              //Y轴的实时标头量处理
            int left_bottom_x_value = _XYLineMaxX;
            int left_bottom_y_value = _XYLineMaxY;

            // Used only in the value passed to YNodeOut; a width of 720 and 24 rows give 720 / 24
            // / 2 = 15.
            int text_interval = (int)(XYLineMaxX / XSetpValue);

            text_interval = text_interval / 2;

            int count = 0;
            int withvval = 0;
            int whilecnt = (int)XSetpValue;
           while (whilecnt >= 0)
            {
                // Line Y is height * whilecnt / XSetpValue, so whilecnt equals the row number
                // counted from the top.
                Point left_first = new Point(LongofLeft, left_bottom_y_value * whilecnt / (int)XSetpValue);//原点坐标0,0
                Point left_second = new Point(left_bottom_x_value + LongofLeft, left_bottom_y_value * whilecnt / (int)XSetpValue);

                g.DrawLine(new Pen(new SolidBrush(SplitColorX), 1), left_first, left_second);
                string tmpstr = (XYLineMaxX - (whilecnt * text_interval)).ToString();
                string outValue = "";
                if (YNodeOut != null)
                {
                    YNodeOut(tmpstr, out outValue);
                }
                else outValue = tmpstr;

                // The first 16 label rows take LeftListStr and RightListStr. Row 8 holds the
                // opening price and is white; rows below it are green.
                if (count < 16 && LeftListStr != null)//进行15等分评率处理
                {
                    Color objColor = XYLineColorY;

                    if (count == 8) objColor = Color.White;
                    if (count > 8) objColor = Color.FromArgb(0, 230, 0);

                    // Label Y uses XSetpValue - whilecnt, which is the count-th row from the top,
                    // raised 2 pixels.
                    g.DrawString(LeftListStr[count] + NodeLastCharY, XYFontY, new SolidBrush(objColor), new Point(0, (left_bottom_y_value) * ((int)(XSetpValue) - whilecnt) / (int)(XSetpValue) - 2));

                    g.DrawString(RightListStr[count] + NodeLastCharY, XYFontY, new SolidBrush(objColor), new Point(left_bottom_x_value + LongofLeft, (left_bottom_y_value) * ((int)(XSetpValue) - whilecnt) / (int)(XSetpValue) - 2));
                    count++;
                }
                else
                {
                    // Volume labels fill at most 8 rows, so with 24 rows the bottom line gets
                    // none.
                    if (withvval < 8)//量能等分
                    {
                        Int64 MaxVolume = Convert.ToInt64(this.VOLMaxLength);

                        if (MaxVolume > 10)//大于10处理
                        {
                            // Above 10, the labels step down by an eighth of the maximum, one per
                            // row of the volume area. For example, a maximum of 800 gives 800,
                            // 700, 600 and so on. A label that rounds to "0" after the first row
                            // is skipped.
                            double tempMindex = MaxVolume / 8d;

                            count++;
                            string nodeValued = Math.Round((MaxVolume - (withvval * tempMindex)), 0).ToString("#0");

                            if (nodeValued == "0" && withvval > 0)
                            {
                                withvval++;
                                whilecnt--;
                                continue;
                            }

                            g.DrawString(nodeValued + NodeLastCharY, XYFontY, new SolidBrush(Color.FromArgb(192, 192, 0)), new Point(left_bottom_x_value + LongofLeft, (left_bottom_y_value) * ((int)(XSetpValue) - whilecnt) / (int)(XSetpValue) - 2));
                            withvval++;//处理小订单的情况
                        }
                        else
                        {
                            // For a maximum of 10 or less, only three labels appear: the maximum
                            // on the first volume row, half of it on the fifth row when the
                            // maximum is even, and 0 on the eighth. A maximum of 6 gives 6, 3 and
                            // 0.
                            count++;
                            if (withvval == 0)
                            {
                                string nodeValue = MaxVolume.ToString("#0");
                                if (nodeValue != "0" )
                                    g.DrawString(nodeValue + NodeLastCharY, XYFontY, new SolidBrush(Color.FromArgb(192, 192, 0)), new Point(left_bottom_x_value + LongofLeft, (left_bottom_y_value) * ((int)(XSetpValue) - whilecnt) / (int)(XSetpValue) - 2));
                            }
                            else if (withvval == 4 && (MaxVolume % 2) == 0)
                            {
                                string nodeValue = (MaxVolume / 2).ToString("#0");
                                if (nodeValue != "0" )
                                    g.DrawString(nodeValue + NodeLastCharY, XYFontY, new SolidBrush(Color.FromArgb(192, 192, 0)), new Point(left_bottom_x_value + LongofLeft, (left_bottom_y_value) * ((int)(XSetpValue) - whilecnt) / (int)(XSetpValue) - 2));
                            }
                            else if (withvval == 7)
                            {
                                string nodeValue = (0).ToString("#0");
                                g.DrawString(nodeValue + NodeLastCharY, XYFontY, new SolidBrush(Color.FromArgb(192, 192, 0)), new Point(left_bottom_x_value + LongofLeft, (left_bottom_y_value) * ((int)(XSetpValue) - whilecnt) / (int)(XSetpValue) - 2));
                            }
                            withvval++;
                        }
                    }
                }

                // Rows 8 and 16, counted from the top, get a 2-pixel line: the opening price row
                // and the border above the volume band.
                if (whilecnt == 8 || whilecnt == 16)//进行量能分割线的特殊处理
                {
                    g.DrawLine(new Pen(XYLineColorX, 2), left_first, left_second);

                    if (whilecnt == 16)//进行实际开盘价的记录处理
                    {    
                        _YSpliteValue = (left_bottom_y_value) * whilecnt / (int)(XSetpValue);
                    }
                }
                whilecnt--;
            }
        }

        /// <summary>
        /// Computes a value for each slot from 1 to YSetpValue - 2 as YMaxValue / YSetpValue *
        /// slot, dividing first with integer division, and hands it to XNodeOut. Nothing is drawn
        /// on g; with 6000 and 240 slots each step is 25.
        /// </summary>
        private void DrawYLine(Graphics g)
        {
            //X轴的等分处理
            int left_bottom_x_value = _XYLineMaxX;
            int left_bottom_y_value = _XYLineMaxY;

            int text_interval = (int)(XYLineMaxY / YSetpValue);
            int whilecnt = 1;
            while (whilecnt < YSetpValue - 1)
            {
                long nValue = YMaxValue / YSetpValue * whilecnt;
                string tmpstr = nValue.ToString();
                string outValue = "";
                if (XNodeOut != null)
                {
                    XNodeOut(tmpstr, out outValue);
                }
                else outValue = tmpstr;

                whilecnt++;
            }
        }

        /// <summary>
        /// 根据坐标轴来决定标点的位置，并根据数据列表中的属性设置显示
        /// </summary>
        /// <param name="g"></param>

        private void DrawAllData(Graphics g)
        {
            // Plots every series in SlnList. Items named volume go to DrawVOLData as raw strings;
            // all others are mapped into the price band, whose bottom is _YSpliteValue, so
            // DrawXLine must have run in the same pass.
            LMSN.Clear();//清空节点Y坐标列表

            //X轴的等分处理
            int left_bottom_x_value = _XYLineMaxX;
            int left_bottom_y_value = _XYLineMaxY;
            left_bottom_y_value = (int)_YSpliteValue;//重新指定制坐标轴的底部


            ArrayList arrayLines = new ArrayList();
            for (int i = 0; i < SlnList.Items.Count; i++)
            {
                //解析显示数组
                string ProName = SlnList.Items[i].SubItems[0].Text;
                // Sub-item 1 is a comma list; empty pieces are dropped, and a count other than
                // YSetpValue throws.
                string[] Volume = SlnList.Items[i].SubItems[1].Text.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                PointF[] realPrice = new PointF[YSetpValue];
                if (Volume.Length != YSetpValue)
                    throw new Exception("错误，数据项与图表设置的个数不相符。传的参数为" + Volume.Length + "个，而预先设置的YSetpValue个数为" + YSetpValue + "个!");

                for (int k = 0; k < YSetpValue; k++)
                {
                    //取出与最大值相同的比例取出实际点
                    float curFloatValue = Convert.ToSingle(Volume[k]);

                    // A zero value leaves the point at (0,0), which DrawData reads as a gap.
                    // Otherwise X is width * k / YSetpValue with integer division plus the margin,
                    // and Y puts 0 at the band bottom and YMaxValue at the top. With a bottom of
                    // 365 and YMaxValue 6000, a value of 4500 lands at 365 - 273.75 = 91.25.
                    if (curFloatValue != 0)//不等于零的时候画图
                    {
                        realPrice[k].X = (float)(left_bottom_x_value * k / YSetpValue + LongofLeft);
                        realPrice[k].Y = (float)left_bottom_y_value - curFloatValue * left_bottom_y_value / YMaxValue - 0;
                    }
                }

                //产生随机颜色
                Color rndColor = new Color();
                int crolor_a = 0;
                int crolor_b = 0;
                int crolor_c = 0;
                // Random channels come from rnd.Next(0, 255), which never returns 255.
                if (IsRandomColor)
                {
                    crolor_a = rnd.Next(0, 255);
                    crolor_b = rnd.Next(0, 255);
                    crolor_c = rnd.Next(0, 255);
                    rndColor = Color.FromArgb(crolor_a, crolor_b, crolor_c);
                }
                else
                {
                    // Sub-item 2 supplies the line color and sub-item 3 the node color, each as
                    // three comma-separated integers; fewer than three values throws.
                    string[] linecolor = SlnList.Items[i].SubItems[2].Text.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    crolor_a = int.Parse(linecolor[0]);
                    crolor_b = int.Parse(linecolor[1]);
                    crolor_c = int.Parse(linecolor[2]);

                    string[] nodecolor = SlnList.Items[i].SubItems[3].Text.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    rndColor = Color.FromArgb(int.Parse(nodecolor[0]), int.Parse(nodecolor[1]), int.Parse(nodecolor[2]));
                }

                // The pen always uses the line color; rndColor carries the node color to the draw
                // methods.
                Pen pen = new Pen(Color.FromArgb(crolor_a, crolor_b, crolor_c), _LineWidth);
 
                // Only the volume item has its Name set by ReadData, so it alone takes this
                // branch.
                if ("volume" == SlnList.Items[i].Name)
                {
                    //量能节线的处理
                    this.DrawVOLData(ProName, Volume, pen, rndColor, g);
                }
                else
                {
                    //绘制位置并画图
                    DrawData(ProName, realPrice, pen, rndColor, g);
                }
            }
        }

        /// <summary>
        /// Joins the non-gap points in order with straight lines, so a gap is bridged from the last
        /// drawn point to the next one; the first point draws a zero-length line to itself. The
        /// loop stops before the last element.
        /// </summary>
        private void DrawData(String ProName, PointF[] Price, Pen pen, Color NodeColor, Graphics g)
        {
            PointF realfirst = new PointF();

            bool isFirst = true;

            for (int j = 0; j < Price.Length - 1; j++)
            {
                if (Price[j].X == 0 && Price[j].Y == 0)
                {
                    continue;
                }


                if (isFirst) { realfirst = Price[j]; isFirst = false; };
                    g.DrawLine(pen,realfirst,Price[j]);

                    realfirst = Price[j];
                
            }
        }

        //绘制量能线
        private void DrawVOLData(String proName, string[] volumes, Pen pen, Color nodeColor, Graphics g)
        {
            // Draws one vertical bar per nonzero volume, from the bottom of the plot upward. The
            // band height is XYLineMaxY - _YSpliteValue and the scale is that height over
            // VOLMaxLength. With 183 pixels, a maximum of 800 and a volume of 200, the bar is
            // round(45.75) = 46 pixels. X uses the series length rather than YSetpValue.
            int left_bottom_x_value = _XYLineMaxX;
            int left_bottom_y_value = _XYLineMaxY;
            //画量能的节线处理
            for (int j = 0; j < volumes.Length; j++)
            {
                if (Convert.ToDecimal(volumes[j]) != 0)
                {
                    int XValue = left_bottom_x_value * j / volumes.Length + LongofLeft;
                    int leftspaceheight = (left_bottom_y_value ) - (int)_YSpliteValue;
                    double mbi = leftspaceheight / this.VOLMaxLength;

                    double volvalue = Convert.ToDouble(volumes[j]);
                    int delta = (int)(Math.Round((volvalue * mbi), 0));

                    Point center = new Point(XValue, (left_bottom_y_value) - delta);//Y最大位置
                    // The bar ends one pixel above the bottom edge.
                    Point right = new Point(XValue, left_bottom_y_value - 1);//Y最大位置

                    g.DrawLine(new Pen(new SolidBrush(_YVOLLineColorY), 1), center, right);
                }
            }
        }

        #region 解析时间根据当前时间得到开始时间和结束时间TranDate

        //得到交易时间日期
        private string getTranDate(string lastTime)
        {
            // Times at or after 20:00 belong to their own calendar date and earlier times to the
            // day before, so 21:30 keeps its date and 10:15 maps to the previous day. The result
            // is formatted yyyy-MM-dd.
            DateTime lastdate = DateTime.Parse(lastTime);
            string resDate = "";
            if (lastdate >= DateTime.Parse(lastdate.Date.ToString("yyyy-MM-dd") + " 20:00:00"))
                resDate = lastdate.Date.ToString("yyyy-MM-dd");
            else
                resDate = lastdate.Date.AddDays(-1).ToString("yyyy-MM-dd");
            return resDate;
        }

        #endregion

        //读取关联数据集及前一日收盘价
        public void ReadData(string name, double opnPrice, double maxPrice, double minPrice)
        {
            //收盘指数为0的情况下或商品数据为空的情况下清空所有
            if (ResultSetData.Rows.Count > 0)
            {
                //时间排序
                DataView liveView = ResultSetData.DefaultView;
                // With rows present, the table is replaced by a time-sorted copy so that the last
                // row holds the latest time.
                liveView.Sort = "time";
                ResultSetData = liveView.ToTable();

                //时间处理
                string lastTime = ResultSetData.Rows[ResultSetData.Rows.Count - 1]["time"].ToString();
                CurTimeOfDate = getTranDate(lastTime);

                LeftListStr = new string[16];
                RightListStr = new string[16];
                kaipanvalue = opnPrice;


                //根据是否区最大值还是最小值的绝对值后赋值作为Y轴最大值和最小值
                double DiffMax = System.Math.Abs(opnPrice - maxPrice);
                double DiffMin = System.Math.Abs(opnPrice - minPrice);
                double DiffValue = 0;//定义模板规模，取大的模板作为模板的大小范围

                DiffValue = DiffMax > DiffMin ? DiffMax : DiffMin;

                #region 取上下限后得到以开盘价为基准的上下限
                double v1 = DiffValue;//左侧开盘上部
                double step = v1 / 8;//左侧刚好是开盘价至上部的8等分
                double v2 = DiffValue / 8;//右侧的8等分

                double tempFir = 0d;
                double maxFir = opnPrice + DiffValue;//用最大的差值作为模板的大小范围
                double tempSed = 0d;

                for (int whilecount = 0; whilecount < 16; whilecount++)//插入200%比较特殊，200%-50%的处理
                {
                    // Sixteen labels step down by an eighth of the half-range from open + range,
                    // so index 8 is the opening price and index 15 is open - 7/8 of the range.
                    // With open 100 and range 4, the left side reads 104.00, 103.50 ... 100.00 ...
                    // 96.50. The right side reads 4.00%, 3.50% ... 0.00% ... 3.50%, since the
                    // percentage is unsigned.
                    tempFir = maxFir - step * whilecount;
                    tempSed = System.Math.Abs((tempFir - opnPrice) / opnPrice) * 100;

                    string NodeValue = tempFir.ToString("#0.00");

                    LeftListStr[whilecount] = NodeValue;
                    RightListStr[whilecount] = tempSed.ToString("#0.00") + "%";

                    if (NodeValue.Length * 6 > LongofLeft)//小于一块砖的话成立，左侧显示位置将以值最长的为准
                    {
                        LongofLeft = NodeValue.Length * 10;
                    }
                }
                #endregion

                #region 开始压数据
                bool IsFirstDay = true;
                bool IsVolume = true;

                DiffValue = DiffValue * 2 * 1000;//取首数据的上下限倍数为0.5，即将原数据压缩到开盘价倍差0.5的位置,2表示要显示的开盘价的上下倍数，1000为单位换高

                // YMaxValue becomes the full scaled span; a half-range of 4 gives 8000, and the
                // opening price maps to its middle, 4000.
                YMaxValue = Convert.ToInt32(DiffValue);

                DataTable QueryResult = new DataTable();
                QueryResult.Columns.Add("price");
                QueryResult.Columns.Add("volume");
                QueryResult.Columns.Add("average");
                // Slots start at 20:00 on the trade date and advance one minute each.
                DateTime useTime = DateTime.Parse(this.CurTimeOfDate + " 20:00:00");

                //计算300差值，然后绘制，120分钟之后进行差值跳至第二天收盘就ok
                for (int iForCount = 0; iForCount < YSetpValue; iForCount++)
                {
                    string sWhere = "time>='" + useTime.ToString("yyyy-MM-dd HH:mm:ss") +
                        "' and time <'" + useTime.AddMinutes(1).ToString("yyyy-MM-dd HH:mm:ss") + "'";
                    // Each slot takes the first returned row whose time falls in its minute, or
                    // zeros when none does.
                    DataRow[] rows = ResultSetData.Select(sWhere);

                    if (rows.Length == 0)//没有成交数据
                    {
                        QueryResult.Rows.Add(0, 0, 0);
                    }
                    else
                    {
                        QueryResult.Rows.Add(rows[0]["price"], rows[0]["volume"], rows[0]["average"]);
                    }

                    useTime = useTime.AddMinutes(1);

                    // Once the clock passes midnight into the next day, it jumps to 09:00 the
                    // first time it reaches 03:00, and to 13:30 the first time it passes 11:30.
                    // Slots 0 to 419 thus cover 20:00 to 02:59, slots 420 to 570 cover 09:00 to
                    // 11:30, and slot 571 is 13:30; GetDataFromPosition uses the same numbering.
                    if (useTime.Date > DateTime.Parse(CurTimeOfDate))
                    {
                        if (useTime >= DateTime.Parse(useTime.Date.ToString("yyyy-MM-dd") + " 03:00:00") && IsFirstDay)
                        {
                            useTime = DateTime.Parse(useTime.Date.ToString("yyyy-MM-dd") + " 09:00:00");
                            IsFirstDay = false;
                        }
                        else if (useTime > DateTime.Parse(useTime.Date.ToString("yyyy-MM-dd") + " 11:30:00") && IsVolume)
                        {
                            useTime = DateTime.Parse(useTime.Date.ToString("yyyy-MM-dd") + " 13:30:00");
                            IsVolume = false;
                        }

                    }
                }
                #endregion

                string tmp = "";
                string avertmp = "";
                string vollist = "";
                string vollist2 = "";
                string avrlist = "";
                string avgpricelist = "";
                double chavname = 0;
                double avgpricename = 0;
                double maxvol = 0;

                // Converts each slot into the strings the chart reads. Price and average are
                // scaled as (value - open) * 1000 + half of YMaxValue, so with open 100 and
                // YMaxValue 8000 a price of 102 becomes 6000. A zero price writes 0 for both
                // lines, which the chart treats as a gap.
                for (int i = 0; i < QueryResult.Rows.Count; i++)
                {
                    double curvalue = Convert.ToDouble(QueryResult.Rows[i]["price"]);
                    double avgvalue = Convert.ToDouble(QueryResult.Rows[i]["average"]);
                    int CurVol = Convert.ToInt32(QueryResult.Rows[i]["volume"]);

                    double dlt = curvalue - kaipanvalue;
                    double curh = 0;
                    curh = dlt * 1000 + DiffValue / 2;

                    if (curvalue == 0)
                    {
                        tmp += "0,";
                        avertmp += "0,";
                    }
                    else
                    {
                        tmp += curh.ToString() + ",";
                        avertmp += curvalue.ToString("#0.00") + ",";
                    }

                    avgpricename += curvalue;
                    chavname += curh;

                    double avgprice = 0;
                    double avgvey = 0;
                    avgprice = chavname / (i + 1);
                    avgvey = avgpricename / (i + 1);


                    // The running mean of scaled prices is overwritten here by the row's own
                    // average column, scaled like the price. Only avgvey, the running mean of raw
                    // prices, is kept, and it counts empty minutes as zero.
                    avgprice = (avgvalue - kaipanvalue) * 1000 + DiffValue / 2;
                    if (curvalue == 0)
                    {
                        avgpricelist += "0,";
                        avrlist += "0,";
                    }
                    else
                    {
                        avgpricelist += avgprice.ToString() + ",";
                        avrlist += avgvey.ToString("#0.00") + ",";
                    }

                    if (CurVol > maxvol) maxvol = CurVol;
                    vollist += CurVol.ToString() + ",";
                    // vollist keeps raw volumes for the chart; vollist2 divides by 100 with
                    // integer division.
                    vollist2 += (CurVol / 100).ToString() + ",";
                }

                // The series are rebuilt from scratch: sub-item 1 is the data list, 2 and 3 the
                // line and node colors, and 4 a dash style name.
                SlnList.Items.Clear();

                this.VOLMaxLength = maxvol;

                this.arvlinearray = avrlist.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                this.pricelinearray = avertmp.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                this.vollinearray = vollist2.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                ListViewItem itm = new ListViewItem("price");
                itm.SubItems.Add(tmp);
                itm.SubItems.Add("255, 255, 0");//该线条颜色默认
                itm.SubItems.Add("255, 255, 0");//该线条颜色默认
                itm.SubItems.Add(System.Drawing.Drawing2D.DashStyle.Solid.ToString());
                SlnList.Items.Add(itm);

                ListViewItem itm2 = new ListViewItem("average");
                itm2.SubItems.Add(avgpricelist);
                itm2.SubItems.Add("255, 255, 255");//该线条颜色默认
                itm2.SubItems.Add("255, 255, 255");//该线条颜色默认
                itm2.SubItems.Add(System.Drawing.Drawing2D.DashStyle.Solid.ToString());
                SlnList.Items.Add(itm2);


                // Name is set only here; DrawAllData routes by it.
                ListViewItem itm1 = new ListViewItem("volume");
                itm1.Name = "volume";
                itm1.SubItems.Add(vollist);
                itm1.SubItems.Add("192, 192, 0");//该线条颜色默认
                itm1.SubItems.Add("192, 192, 0");//该线条颜色默认
                itm1.SubItems.Add(System.Drawing.Drawing2D.DashStyle.DashDotDot.ToString());
                SlnList.Items.Add(itm1);

                // Plot size is recomputed after the labels may have widened LongofLeft.
                this.XYLineMaxX = this.Width - this.LongofLeft - 50;
                this.XYLineMaxY = this.Height - 50;

                DrawImage(this.DisplayRectangle);
            }
            else
            {
                // With no rows, the series are cleared and the volume scale reset, but the labels
                // and YMaxValue are still computed from the given prices. The next paint therefore
                // shows an empty grid with price and percent labels.
                lock (refresh_lock)
                {

                    SlnList.Items.Clear(); 
                    this.kaipanvalue = opnPrice;

                    //根据是否区最大值还是最小值的绝对值后赋值作为Y轴最大值和最小值
                    double DiffMax = System.Math.Abs(opnPrice - maxPrice);
                    double DiffMin = System.Math.Abs(opnPrice - minPrice);
                    double DiffValue = 0;

                    DiffValue = DiffMax > DiffMin ? DiffMax : DiffMin;

                    LeftListStr = new string[16];
                    RightListStr = new string[16];

                    #region 取上下限后得到以开盘价为基准的上下限
                    double v1 = DiffValue;
                    double step = v1 / 8;
                    double v2 = DiffValue / 8;

                    double tempFir = 0d;
                    double maxFir = opnPrice + DiffValue;
                    double tempSed = 0d;

                    for (int whilecount = 0; whilecount < 16; whilecount++)
                    {
                        tempFir = maxFir - step * whilecount;
                        tempSed = System.Math.Abs((tempFir - opnPrice) / opnPrice) * 100;

                        string NodeValue = tempFir.ToString("#0.00");

                        LeftListStr[whilecount] = NodeValue;
                        RightListStr[whilecount] = tempSed.ToString("#0.00") + "%";

                        if (NodeValue.Length * 6 > LongofLeft)//小于一块砖的话成立，左侧显示位置将以值最长的为准
                        {
                            LongofLeft = NodeValue.Length * 10;
                        }
                    }
                    #endregion


                    this.VOLMaxLength = 0;
                    DiffValue = DiffValue * 2 * 1000;//取首数据的上下限倍数为0.5，即将原数据压缩到开盘价倍差0.5的位置,2表示要显示的开盘价的上下倍数，1000为单位换高

                    YMaxValue = Convert.ToInt32(DiffValue);

                    pictureBox1.Refresh();
                }
            }
        }



        #region 获取鼠标位置上的横坐标的时间值
        /// <summary>
        /// 根据鼠标位置获取对应分钟的行情数据
        /// </summary>
        private string GetDataFromPosition(Point p,out int flag)
        {
            // Returns a quote text for the minute under the point, with flag set to 1, -1 or 0 as
            // the price is above, below or equal to kaipanvalue; flag stays 0 when nothing is
            // found.
            flag = 0;
            if (ResultSetData.Rows.Count <= 0)
                return "暂无数据";

            //时间显示,现实时间值
            int xPosition = Convert.ToInt32((p.X - LongofLeft) * YSetpValue / XYLineMaxX);

            // The slot is computed above as (X - LongofLeft) * YSetpValue / XYLineMaxX with
            // integer division: with 240 slots and a 720-pixel plot, 360 pixels in gives slot 120,
            // which maps to 22:00. A point left of the plot gives a negative slot and a time
            // before 20:00.
            string lastTime = ResultSetData.Rows[ResultSetData.Rows.Count - 1]["time"].ToString();
            string Date = getTranDate(lastTime);
            string TimeFormat = Date + " 20:00:00";//以开始时间为准

            string curTime = "";
            // The hovered slot is mapped back to a clock time, as ReadData fills the slots. Slots 0
            // to 419 count minutes from 20:00 on the trade date, so 419 is 02:59. Slots 420 to 570
            // count from 09:00 on the next day, and anything higher counts from 13:30 on the next
            // day, slot 571 being 13:30. For example, slot 450 maps to 09:30 on the following day.
            if (xPosition < 420)//20:00~02:00
            {
                DateTime dt = DateTime.Parse(TimeFormat);
                dt = dt.AddMinutes(xPosition);
                curTime = dt.ToString("yyyy-MM-dd HH:mm:ss");
            }
            else if (xPosition <= 570)//09:00~11:30
            {
                TimeFormat = Date + " 09:00:00";
                DateTime dt = DateTime.Parse(TimeFormat);
                DateTime curt = dt.AddDays(1);
                curt = curt.AddMinutes(xPosition - 420);
                curTime = curt.ToString("yyyy-MM-dd HH:mm:ss");
            }
            else//13:30~16:00
            {
                TimeFormat = Date + " 13:30:00";
                DateTime dt = DateTime.Parse(TimeFormat);
                DateTime curt = dt.AddDays(1);
                curt = curt.AddMinutes(xPosition - 571);
                curTime = curt.ToString("yyyy-MM-dd HH:mm:ss");
            }

            // 获取该分钟对应的数据记录
            DateTime CurDateTime = DateTime.Parse(curTime);
            // The lookup window is two minutes wide, from the mapped minute up to but not
            // including two minutes later; an empty result returns an empty string.
            string sWhere = "time>='" + CurDateTime.ToString("yyyy-MM-dd HH:mm:ss") +
             "' and time <'" + CurDateTime.AddMinutes(2).ToString("yyyy-MM-dd HH:mm:ss") + "'";
            DataRow[] rows = ResultSetData.Select(sWhere, "time asc");
            if (rows.Length == 0)
                return "";

            // The price must parse as a double from its string form.
            double p1 = double.Parse(rows[0]["price"].ToString());

            if (p1 > kaipanvalue) flag = 1;
            else if (p1 < kaipanvalue) flag = -1;
            else flag = 0;

            // Builds four lines: the time as HH:mm, the price with an arrow when it is above or
            // below the reference, the average and the volume.
            StringBuilder objStr = new StringBuilder();
            objStr.Append("时    间：");
            objStr.Append(((DateTime)rows[0]["time"]).ToString("HH:mm"));
            objStr.Append("\r\n最新价：");
            objStr.Append(rows[0]["price"].ToString());
            if (flag > 0) objStr.Append("  ↑  ");
            else if (flag < 0) objStr.Append("  ↓  ");
            objStr.Append("\r\n均    价：");
            objStr.Append(rows[0]["average"].ToString());
            objStr.Append("\r\n成交量：");
            objStr.Append(rows[0]["volume"].ToString());
            return objStr.ToString();
        }

        /// <summary>
        /// Draws a white cross through p across the plot and disposes g, so the caller must not
        /// reuse it; a null g does nothing.
        /// </summary>
        private void DrawCroseLine(Graphics g, Point p)
        {

            if (g == null) return;//如果为空直接返回

            Point center = new Point(LongofLeft, p.Y);//原点坐标0,0
            Point right = new Point(_XYLineMaxX + LongofLeft, p.Y);

            Point bottom = new Point(p.X, 0);//坐标终止位置
            Point top = new Point(p.X, _XYLineMaxY);

            Pen objPen = new Pen(Color.White);

            g.DrawLine(objPen, center, right);
            g.DrawLine(objPen, bottom, top);

            g.Dispose();
        }

        #endregion

        #region 基本事件重写

        /// <summary>
        /// On each paint of the control itself, resizes the plot to the control, then repaints the
        /// picture box where the chart is drawn.
        /// </summary>
        private void TimeLineGraph_Paint(object sender, PaintEventArgs e)
        {
            XYLineMaxX = this.Width - LongofLeft - 50;
            XYLineMaxY = this.Height - 50;

            pictureBox1.Width = this.Width;
            pictureBox1.Height = this.Height;

            DrawImage(this.DisplayRectangle);
        }

        /// <summary>
        /// Last mouse position over the picture box, read by pictureBox1_Paint for the crosshair
        /// and the quote box.
        /// </summary>
        Point cursor;
        /// <summary>
        /// Every move stores the point and repaints the whole chart.
        /// </summary>
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            cursor = new Point(e.X, e.Y);
            pictureBox1.Refresh();
        }

        #endregion

        /// <summary>
        /// Redraws everything on each paint. It keeps the box the size of the control, clears to
        /// black and draws the chart under refresh_lock, then adds the crosshair and quote box
        /// outside the lock.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            if (pictureBox1.Height != this.Height || pictureBox1.Width != this.Width)
            {
                pictureBox1.Height = this.Height;
                pictureBox1.Width = this.Width;
            }

            lock (refresh_lock)
            {
                Graphics g = e.Graphics;
                g.Clear(Color.Black);//清黑

                DrawXY(g);//画XY坐标轴
                DrawXLine(g);//画X坐标轴的分割线和节点的值
                DrawYLine(g);//画Y坐标轴的分割线和节点的值
                DrawAllData(g);//画出所有图表及涨停控制线
            }
            
            //十字线的显示，将鼠标按下后移动过程中的坐标位置赋给鼠标按下的位置和鼠标移动的位置，将鼠标按下的位置赋给开始的位置
            if (cursor.X - LongofLeft < XYLineMaxX && cursor.X > LongofLeft)
             e.Graphics.DrawLine(new Pen(Color.White, 0.3f), new Point(cursor.X - 3, 0), new Point(cursor.X - 3, XYLineMaxY));

            // The horizontal line, like the vertical one above, sits 3 pixels off the cursor. The
            // vertical one appears only while the cursor is within the plot width, the horizontal
            // one only while it is above the plot's bottom edge.
            if (cursor.Y < XYLineMaxY)
              e.Graphics.DrawLine(new Pen(Color.White, 0.3f), new Point(LongofLeft, cursor.Y - 3), new Point(LongofLeft + XYLineMaxX, cursor.Y - 3));
            

            //鼠标移动后获取节点时间的值
            Point p = new Point(cursor.X, cursor.Y);
            int flag = 0;
            string str = GetDataFromPosition(p,out flag);
            int x = -1;
            // The quote box goes 10 pixels right of the cursor unless that would come within 120
            // pixels of the plot's right edge; then it goes 120 pixels to the left. The same rule
            // applies vertically with 80 pixels.
            if (XYLineMaxX > cursor.X + 120)
            {
                x = cursor.X + 10;
            }
            else x = cursor.X - 120;
            int y = -1;
            if (XYLineMaxY > cursor.Y + 80)
            {
                y = cursor.Y + 10;
            }
            else y = cursor.Y - 80;
            // The text is drawn in semi-transparent white, alpha 200, on top of the chart.
            e.Graphics.DrawString(str, XYFontX,new SolidBrush(Color.FromArgb(200,255, 255, 255)), new PointF(x,y));
        }

        #region 基本组件生成器生成的代码

        /// <summary>
        /// Releases the component container when disposing, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the picture box fills the control and carries the paint and mouse-move
        /// handlers, while the control's own Paint event drives the resize in TimeLineGraph_Paint.
        /// </summary>
        private void InitializeComponent()
        {

            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(857, 598);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            // 
            // TimeLineGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.pictureBox1);
            this.Name = "TimeLineGraph";
            this.Size = new System.Drawing.Size(857, 598);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TimeLineGraph_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
