/*
 * Shows an intraday time-line chart for one instrument at a time. Instrument buttons come from a
 * config file. fenshitu feeds incoming ticks into a per-instrument DataTable held in tableMap, and
 * changeArgCase passes the current instrument's table, with a reference price and two limits, to
 * timLine.ReadData. currConcod names the instrument on screen. It changes on button clicks, on
 * mouse-wheel steps through conlst, or when the first tick arrives while nothing is selected. A
 * background loop also redraws every minute, and selFocus keeps the matching button highlighted.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Research.DynamicDataDisplay;
using TimeLine;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Research.DynamicDataDisplay.ViewportRestrictions;
using System.Data;
using System.Globalization;

namespace cylavio
{
    public partial class kmipsh : UserControl
    {
        public ObservableDataSource<Point> dataSource = new ObservableDataSource<Point>();

        public CompositeDataSource comDataSource;

        private EnumerableDataSource<DateTime> timeDS;

        private EnumerableDataSource<double> doubleDS;

        private List<DateTime> timeList;

        private List<double> dbList;

        private Dictionary<string, List<DateTime>> timeDic;

        private Dictionary<string, List<double>> dbDic;

        public CompositeDataSource comDataSource2;

        private EnumerableDataSource<DateTime> timeDS2;

        private EnumerableDataSource<double> doubleDS2;

        private List<DateTime> timeList2;

        private List<double> dbList2;

        private Dictionary<string, List<DateTime>> timeDic2;

        private Dictionary<string, List<double>> dbDic2;

        public int currIndex = 0;

        public string currConcod;

        private string jsnstr;

        public static DateTime sysdate;

        /// <summary>
        /// Maps each name read from the config line, untrimmed, to its button. Only the first
        /// button for a duplicated name is stored here, so selFocus never restyles later
        /// duplicates.
        /// </summary>
        private Dictionary<string, Button> btnmap;

        private System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();

        int i = 0;

        List<price> lp = new List<price>();

        /// <summary>
        /// Time of the last wheel event, shared by both wheel handlers to drop bursts of events.
        /// </summary>
        DateTime d = DateTime.Now;

        /// <summary>
        /// Builds the instrument toolbar from the config file, then starts a background thread that
        /// asks the UI thread to redraw the chart every 60 seconds. The thread loops forever but is
        /// a background thread, so it does not keep the process alive after shutdown.
        /// </summary>
        public kmipsh()
        {
            InitializeComponent();
            btnmap = new Dictionary<string, Button>();
            timLine.Visibility = Visibility.Visible;

            // Fills conlst before any wheel handler can index into it.
            iniConlst();
            timLine.MouseEnter += timLine_MouseEnter;
            timLine.MouseLeave += timLine_MouseLeave;
            // Dispatcher.Invoke blocks this thread until changeArgCase finishes on the UI thread.
            // This minute redraw ignores isActive, unlike the tick path in fenshitu.
            new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(60000);
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        changeArgCase();
                    }));
                }
            }) { IsBackground = true }.Start();
        }

        void timLine_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Keyboard focus moves to the chart while the pointer is over it and back to the
            // instrument list when the pointer leaves.
            conlst.Focus();
        }

        void timLine_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            timLine.Focus();
        }

        private void timLine_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            DateTime now = DateTime.Now;
            // The millisecond component (0–999) of the time since the last wheel event is checked;
            // below 10, the event only refreshes d and is otherwise ignored.
            if ((now - d).Milliseconds < 10)
            {
                d = now;
            }
            else
            {
                d = now;
                // Deltas smaller than one standard notch (120) are ignored.
                if (Math.Abs(e.Delta) < 120)
                    return;
                if (e.Delta > 0)
                    conidx++;
                else
                {
                    conidx--;
                    // Stepping back from 0 wraps to the last item.
                    conidx = conidx < 0 ? conlst.Items.Count - 1 : conidx;
                }
                // With 5 items: wheel down at index 0 gives -1, which resets to 4; wheel up at 4
                // gives 5, and 5 % 5 wraps to 0.
                conidx = conidx % conlst.Items.Count;
                Button instrument = conlst.Items.GetItemAt(conidx) as Button;
                // The button text is taken as the instrument code, and changeArgCase highlights
                // the button through selFocus.
                string concod = instrument.Content as string;
                currConcod = concod;
                changeArgCase();
            }
        }

        private void iniConlst()
        {
            string[] names = null;
            try
            {
                // Only the first line of the per-user file is read, as comma-separated instrument
                // codes. A missing file, or an empty file whose null line makes Split throw, falls
                // back to the shared file.
                StreamReader sr = new StreamReader("cfg/" + CommonData.userName + "/" + CommonData.userName + "concoddis.ini");
                string line = sr.ReadLine();
                sr.Close();
                names = line.Split(',');
            }
            catch (Exception)
            {
                // An exception from this fallback read is not caught and leaves the constructor.
                StreamReader sr = new StreamReader("cfg/concoddis.ini");
                string line = sr.ReadLine();
                sr.Close();
                names = line.Split(',');
            }
            foreach (string name in names)
            {
                Button btn = new Button();
                // The button shows the trimmed name, while btnmap uses the raw name as its key.
                // Example: "AU, AG" gives buttons "AU" and "AG", with key " AG".
                btn.Content = name.Trim();
                if (!btnmap.ContainsKey(name))
                    btnmap.Add(name, btn);
                btn.Click += btn_Click;
                // A resource reference is used, so the style follows later changes to
                // styletoolButton. selFocus swaps it for styletoolSelectedButton.
                btn.SetResourceReference(Button.StyleProperty, "styletoolButton");
                conlst.Items.Add(btn);
            }
        }

        private void btn_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn == null)
                return;
            // A click sets the instrument directly but leaves conidx unchanged, so the next wheel
            // step moves from the last wheel position, not from the clicked button.
            currConcod = (string)btn.Content;
            changeArgCase();
            selFocus((string)btn.Content);
        }

        private void selFocus(string name)
        {
            if (btnmap.Count > 0)
            {
                foreach (var btn in btnmap.Values)
                {
                    // Each restyle goes through the button's Dispatcher, so callers need not be on
                    // the UI thread. The button whose text equals name gets the selected style,
                    // and all others get the normal one.
                    btn.Dispatcher.Invoke(new Action(() =>
                    {
                        if ((string)btn.Content == name)
                        {
                            btn.SetResourceReference(Button.StyleProperty, "styletoolSelectedButton");
                        }
                        else
                            btn.SetResourceReference(Button.StyleProperty, "styletoolButton");
                    }));
                }
            }
        }

        /// <summary>
        /// Each value is { DataTable of ticks, code, double, double, double }. changeArgCase passes
        /// slots 2–4 as ReadData's three price arguments and refills them from BG01Data when any is
        /// zero.
        /// </summary>
        public Dictionary<string, object[]> tableMap = new Dictionary<string, object[]>();

        /// <summary>
        /// While false, ticks for the displayed instrument are stored but do not trigger a redraw.
        /// </summary>
        public bool isActive = false;

        public void fenshitu(string concod, string pri, string opnpri, string higpri, string lowpri, string avepri, string trdnum, string date, string time)
        {
            try
            {
                // Ticks without a code, date or time are dropped before anything is stored.
                if (concod == "" || concod == null)
                    return;
                if (date == null || date.Trim() == "" || time == null || time.Trim() == "")
                    return;
                object[] data = null;
                DataTable table = null;
                // The lock covers creating the entry and updating slots 2–4, so two first ticks
                // for one code cannot both add a table.
                lock (tableMap)
                {
                    double opnpridb = 0;//开盘价
                    // An unparsable value leaves 0, which later makes changeArgCase fetch the
                    // BG01Data values instead.
                    double.TryParse(opnpri, out opnpridb);
                    double higpridb = 0;//最高价
                    double.TryParse(higpri, out higpridb);
                    double lowpridb = 0;//最低价
                    double.TryParse(lowpri, out lowpridb);
                    // The first tick for a code creates its table with a DateTime time column and
                    // volume, price and average columns.
                    if (!tableMap.ContainsKey(concod))
                    {
                        table = new DataTable();
                        DataColumn column = new DataColumn("time", Type.GetType("System.DateTime"));
                        table.Columns.Add(column);
                        // Columns added by name alone have string type, so the floats below are
                        // stored in their text form.
                        table.Columns.Add("volume");
                        table.Columns.Add("price");
                        table.Columns.Add("average");
                        data = new object[] { table, concod, opnpridb, higpridb, lowpridb };
                        tableMap.Add(concod, data);
                    }
                    else
                    {
                        data = tableMap[concod];
                        // Every tick overwrites slots 2–4, including with zeros, so values fetched
                        // by changeArgCase last only until the next tick.
                        data[2] = opnpridb;
                        data[3] = higpridb;
                        data[4] = lowpridb;
                        table = (DataTable)data[0];
                    }
                }
                object[] rowarr = new object[4];

                IFormatProvider format = new CultureInfo("zh-CN", true);
                DateTime datetime;
                // Date and time must join as yyyyMMdd HH:mm:ss, for example a yyyyMMdd date plus
                // 09:30:00. Otherwise the tick adds no row, although its table and slots were
                // already updated.
                if (DateTime.TryParseExact(date.Trim() + " " + time.Trim(), "yyyyMMdd HH:mm:ss", format, DateTimeStyles.None, out datetime))
                    rowarr[0] = datetime;
                else
                    return;
                float tottrdnum = 0;
                // A missing or unparsable volume is stored as 0.
                float.TryParse(trdnum, out tottrdnum);
                rowarr[1] = tottrdnum;
                float curpri = 0;
                float.TryParse(pri, out curpri);
                // A zero or unparsable price drops the row, so the chart never shows a zero price
                // point.
                if (curpri == 0)
                    return;
                rowarr[2] = curpri;
                float tradAvpri = 0;
                float.TryParse(avepri, out tradAvpri);
                rowarr[3] = tradAvpri;
                table.Rows.Add(rowarr);
                // A tick for the displayed instrument redraws only when the control is active.
                if (concod == currConcod)
                {
                    if (!isActive)
                    {
                        return;
                    }
                    changeArgCase();
                }
                else if (currConcod == "" || currConcod == null)
                {
                    // With nothing selected, the first ticking instrument is adopted. If it cannot
                    // be drawn, the selection is cleared so a later tick can try again.
                    currConcod = concod;
                    if (!changeArgCase())
                        currConcod = "";
                }
            }
            catch (Exception e)
            {
                // Errors go to the console only, and the tick is lost.
                Console.Write("分时图绘制异常！" + e.Message);
            }
        }

        private void delayChange(object datatime)
        {
            // The argument is ignored; this redraws only while the control is active.
            if (!isActive)
                return;
            changeArgCase();
        }

        public bool changeArgCase()
        {
            // Locking timLine serialises redraws from ticks, clicks, the wheel and the minute
            // loop.
            lock (timLine)
            {
                // Returns false when nothing is selected or no tick table exists for the
                // selection. The only true result comes from drawing a stored tick table.
                if (currConcod == "" || currConcod == null)
                {
                    return false;
                }
                if (tableMap == null)
                {
                    return false;
                }
                // With no ticks yet, the chart is cleared and drawn with reference values from
                // BG01Data and no data rows.
                if (!tableMap.ContainsKey(currConcod))
                {
                    timLine.ResultSet = null;
                    try
                    {
                        //查找昨结
                        DataTable dt1 = CommonData.BG01Data;
                        // Doubling single quotes keeps the DataTable.Select filter valid: code O'X
                        // becomes PROD_ID='O''X'. If no row matches, nothing is drawn.
                        DataRow[] res = dt1.Select("PROD_ID='" + currConcod.Replace("'", "''") + "'");
                        if (res.Length > 0)
                        {
                            string res0 = "";
                            // Codes mapped to "0" use LAST_CLOSE as the reference price, and every
                            // other code, including ones missing from the map, uses LAST_SETTLE.
                            // An empty value returns false with the chart already cleared and no
                            // highlight change.
                            if (CommonData.Contract_Map_Market.ContainsKey(currConcod) && CommonData.Contract_Map_Market[currConcod] == "0")
                            {
                                if (res[0]["LAST_CLOSE"].ToString() != "")
                                {
                                    res0 = (string)res[0]["LAST_CLOSE"];
                                }
                                else
                                    return false;
                            }
                            else
                            {
                                if (res[0]["LAST_SETTLE"].ToString() != "")
                                {
                                    res0 = (string)res[0]["LAST_SETTLE"];
                                }
                                else
                                    return false;
                            }
                            //准备
                            double opnpri = double.Parse(res0);
                            // double.Parse and the string casts throw on malformed text or
                            // non-string cells; the catch below then draws with all zeros.
                            double uplimi = double.Parse((string)res[0]["UP_LIMIT"]);
                            double dolimi = double.Parse((string)res[0]["DOWN_LIMIT"]);
                            float minprice = 0;
                            // ReadData receives the code, the reference price, UP_LIMIT,
                            // DOWN_LIMIT, a zero fourth price and sysdate, on the UI thread while
                            // the lock is held.
                            this.Dispatcher.Invoke(new Action(() =>
                                {
                                    timLine.ReadData(currConcod, opnpri, uplimi, dolimi, minprice, sysdate);
                                }));
                        }
                    }
                    catch
                    {
                        // On any failure the button is still highlighted, and the chart is drawn
                        // with zero prices so it does not keep the previous instrument's scale.
                        selFocus(currConcod);
                        timLine.ResultSet = null;
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            timLine.ReadData(currConcod, 0, 0, 0, 0, sysdate);
                        }));
                        return false;
                    }
                    // Returns false even after a successful reference-only draw, which tells
                    // fenshitu not to keep an adopted selection.
                    selFocus(currConcod);
                    return false;
                }
                // The stored tick table becomes the chart's data before the prices are settled.
                object[] data = tableMap[currConcod];
                timLine.ResultSet = (DataTable)data[0];
                selFocus(currConcod);
                // If any of slots 2–4 is zero, all three are replaced from BG01Data. If no row
                // matches, the zeros stay and are passed to ReadData.
                if (((double)data[2]) == 0 || ((double)data[3]) == 0 || ((double)data[4]) == 0)
                {
                    try
                    {
                        //查找昨结
                        DataTable dt1 = CommonData.BG01Data;
                        DataRow[] res = dt1.Select("PROD_ID='" + currConcod.Replace("'", "''") + "'");
                        if (res.Length > 0)
                        {
                            //准备
                            string res0 = "";
                            if (CommonData.Contract_Map_Market.ContainsKey(currConcod) && CommonData.Contract_Map_Market[currConcod] == "0")
                            {
                                if (res[0]["LAST_CLOSE"].ToString() != "")
                                {
                                    res0 = (string)res[0]["LAST_CLOSE"];
                                }
                                else
                                    return false;
                            }
                            else
                            {
                                if (res[0]["LAST_SETTLE"].ToString() != "")
                                {
                                    res0 = (string)res[0]["LAST_SETTLE"];
                                }
                                else
                                    return false;
                            }
                            // Slot 2 takes the reference price, slot 3 UP_LIMIT and slot 4
                            // DOWN_LIMIT, written back into the tableMap entry.
                            data[2] = double.Parse(res0);
                            data[3] = double.Parse((string)res[0]["UP_LIMIT"]);
                            data[4] = double.Parse((string)res[0]["DOWN_LIMIT"]);
                        }
                    }
                    catch
                    {
                        timLine.ResultSet = null;
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            timLine.ReadData(currConcod, 0, 0, 0, 0, sysdate);
                        }));
                        return false;
                    }
                }
                // Draws with the slot values, whether they came from the last tick or from
                // BG01Data.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    float minprice = 0;
                    timLine.ReadData(currConcod, (double)data[2],
                        (double)data[3], (double)data[4], (double)minprice, sysdate);
                }));
            }

            // Reached only after a stored tick table has been passed to ReadData.
            return true;
        }

        private void Grid_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            DateTime now = new DateTime();
            if ((now - d).Milliseconds < 10)
            {
                d = now;
            }
            else
            {
                d = now;
                // Wheel steps are ignored until at least one tick has been stored.
                if (tableMap.Keys.Count == 0)
                    return;
                if (Math.Abs(e.Delta) < 120)
                    return;
                if (e.Delta > 0)
                    conidx++;
                else
                {
                    conidx--;
                    conidx = conidx < 0 ? conlst.Items.Count - 1 : conidx;
                }
                conidx = conidx % conlst.Items.Count;
                Button instrument = conlst.Items.GetItemAt(conidx) as Button;
                // Null button or text ends the step without changing currConcod.
                if (instrument == null)
                    return;
                string concod = instrument.Content as string;

                if (concod == null)
                    return;
                currConcod = concod;
                changeArgCase();
            }
        }

        /// <summary>
        /// Index in conlst of the instrument last reached by the wheel. Both wheel handlers share
        /// it, and button clicks do not change it.
        /// </summary>
        int conidx = 0;

        private void Grid_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {

        }

        private void miflst_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
