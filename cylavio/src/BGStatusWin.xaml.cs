/*
 * Builds a status bar control that shows the logged-in user's data, the client's IPv4 address, a
 * scrolling bulletin title and a market state line. The constructor registers the instance in
 * CommonData, then starts two background loops. displayConsta cycles through the titles in
 * CommonData.BG03Data, and refreshStatus cycles through the states in CommonData.BG0607Data. Both
 * loops write to their text blocks only through the dispatcher. CeaterAnimation slides the
 * bulletin text block sideways without end. Clicking the bulletin or double-clicking the state
 * line opens a floating AvalonDock panel. That panel is created once and kept in
 * CommonData.LayoutAnchorableMap under "BG03" or "BG0607", so later clicks reuse it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;

namespace cylavio
{
    /// <summary>
    /// BGStatusWin.xaml 的交互逻辑
    /// </summary>
    public partial class BGStatusWin : UserControl
    {
        //公告内容数据对象
        private Object constaData = new Object();

        /// <summary>
        /// 市场合约状态
        /// </summary>
        Xceed.Wpf.AvalonDock.Layout.LayoutAnchorable nanchorable = new Xceed.Wpf.AvalonDock.Layout.LayoutAnchorable();
        /// <summary>
        /// Host grid for the shared BG0607 window object; it receives that child only once, because
        /// later clicks reuse the mapped panel instead of reaching the creation path.
        /// </summary>
        Grid grid = new Grid();
        bool isShow = false;
        /// <summary>
        /// 公告
        /// </summary>
        Xceed.Wpf.AvalonDock.Layout.LayoutAnchorable nanchorableA = new Xceed.Wpf.AvalonDock.Layout.LayoutAnchorable();
        /// <summary>
        /// Host grid for the shared BG03 window object, filled once in the same way as grid.
        /// </summary>
        Grid gridA = new Grid();
        public BGStatusWin()
        {
            try
            {
                InitializeComponent();
                // Publishing the instance before the threads start lets other code reach this
                // control as soon as construction begins.
                CommonData.BGStatusWinWinObj = this;
                //赋值绑定
                gd.DataContext = CommonData.loginUserInfo;

                //当前终端IP
                clientip.Text = DataParse.GetIPv4();

                // Both loops run on background threads so they do not keep the process alive after
                // the UI closes; they touch controls only through Dispatcher.Invoke.
                System.Threading.Thread jgc1Thread = new System.Threading.Thread(displayConsta);
                jgc1Thread.SetApartmentState(System.Threading.ApartmentState.MTA);
                jgc1Thread.IsBackground = true;
                jgc1Thread.Start();
                System.Threading.Thread statusThread = new System.Threading.Thread(refreshStatus);
                statusThread.SetApartmentState(System.Threading.ApartmentState.MTA);
                statusThread.IsBackground = true;
                statusThread.Start();
                //动画效果
                CeaterAnimation(tbap_lstjgc);

            }
            catch (Exception e)
            {
                // Any failure during construction is only logged, so the control can be left
                // partly set up, for example without its loops or animation if an earlier step
                // threw.
                string strError = "Message:" + e.Message + "\n" + "Source:" + e.Source + "\n" + "StackTrace:" + e.StackTrace;
                CommonData.logInstance.Debug(strError);
            }
        }

        private void sysmod_usr_lgnstalbl_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void sysmod_usr_seatid_TextChanged(object sender, TextChangedEventArgs e)
        {

        }


        /// <summary>
        /// 跑马灯显示公告信息
        /// </summary>
        private void displayConsta()
        {
            // Index of the next bulletin row to show; it persists across iterations so titles
            // rotate in order.
            int i = 0;
            while (true)
            {
                try
                {
                    lock (constaData)
                    {
                        // When there is no row at index i, this pass skips the block and falls
                        // through to the one-second wait before trying again.
                        if (CommonData.BG03Data.Rows.Count > 0 && CommonData.BG03Data.Rows.Count > i)
                        {
                            if (CommonData.BG03Data.Rows[i] != null)
                            {
                                string disstr = Convert.ToString(CommonData.BG03Data.Rows[i]["bulletinTitle"]);
                                // Invoke is synchronous, so this loop waits until the UI thread
                                // has applied the title before advancing.
                                this.Dispatcher.Invoke(new Action(() =>
                                {
                                    tbap_lstjgc.Text = disstr;

                                }
                               ));
                            }

                            i++;
                            // Wraps to the first row after the last one; with 3 rows the order is
                            // 0, 1, 2, 0, and so on.
                            if (i >= CommonData.BG03Data.Rows.Count)
                            {
                                i = 0;
                            }
                            System.Threading.Thread.Sleep(1500);
                            // The continue skips the one-second wait below, so each title stays
                            // visible for 1.5 seconds while rows are available.
                            continue;
                        }
                    }
                }
                catch (Exception)
                {

                }
                System.Threading.Thread.Sleep(1000);
            }

        }
        /// <summary>
        /// 创建动画
        /// </summary>
        public void CeaterAnimation(TextBlock text)
        {
            try
            {
                System.Windows.Media.Animation.Storyboard storyboard = new System.Windows.Media.Animation.Storyboard();
                // The width is measured once, from the text present at this moment, and fixes the
                // end point of the slide; later title changes do not remeasure it.
                double txtwidth = MeasureTextWidth(text.Text, text.FontSize, text.FontFamily.Source);
                System.Windows.Media.Animation.DoubleAnimationUsingKeyFrames msnimation = new System.Windows.Media.Animation.DoubleAnimationUsingKeyFrames();
                System.Windows.Media.Animation.Storyboard.SetTarget(msnimation, text);
                // The path targets the X of the fourth child of the TextBlock's RenderTransform
                // group, so that transform must be a TransformGroup whose index-3 child is a
                // TranslateTransform, or the storyboard cannot resolve its target.
                System.Windows.Media.Animation.Storyboard.SetTargetProperty(msnimation, new PropertyPath("(0).(1)[3].(2)", new DependencyProperty[] { TextBlock.RenderTransformProperty, TransformGroup.ChildrenProperty, TranslateTransform.XProperty }));
                msnimation.KeyFrames.Add(new System.Windows.Media.Animation.EasingDoubleKeyFrame(canva1.Width, System.Windows.Media.Animation.KeyTime.FromTimeSpan(new TimeSpan(0))));
                // X moves linearly from the canvas width to minus the text width over 10 seconds;
                // with a 300 px canvas and 120 px of text it goes from 300 to -120, about 42 px
                // per second, then restarts.
                msnimation.KeyFrames.Add(new System.Windows.Media.Animation.EasingDoubleKeyFrame(-txtwidth, System.Windows.Media.Animation.KeyTime.FromTimeSpan(new TimeSpan(0, 0, 10))));
                storyboard.Children.Add(msnimation);
                storyboard.RepeatBehavior = System.Windows.Media.Animation.RepeatBehavior.Forever;
                storyboard.Begin();
            }
            catch (Exception e)
            {
                string strError = "Message:" + e.Message + "\n" + "Source:" + e.Source + "\n" + "StackTrace:" + e.StackTrace;
                CommonData.logInstance.Debug(strError);
            }

        }
        /// <summary>
        /// 获取文本宽度
        /// </summary>
        private double MeasureTextWidth(string text, double fontSize, string fontFamily)
        {
            try
            {
                // The font is rebuilt from the family name alone with default style and weight,
                // and the invariant culture is used, so the result approximates the rendered
                // width.
                FormattedText ft = new FormattedText(text, System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(fontFamily.ToString()), fontSize, Brushes.Black);
                return ft.WidthIncludingTrailingWhitespace;
            }
            catch (Exception e)
            {
                string strError = "Message:" + e.Message + "\n" + "Source:" + e.Source + "\n" + "StackTrace:" + e.StackTrace;
                CommonData.logInstance.Debug(strError);
                // A zero width makes the slide end with the text's left edge at X = 0 instead of
                // fully off the left side.
                return 0;
            }

        }

        /// <summary>
        /// 刷新市场合约状态
        /// </summary>
        public void refreshStatus()
        {
            try
            {
                while (true)
                {
                    // The row count is read once per pass, so rows added during a pass are shown
                    // only on the next pass.
                    int j = CommonData.BG0607Data.Rows.Count;
                    {
                        for (int i = 0; i < j; i++)
                        {
                            // Invoke blocks until the UI thread runs the delegate, so the captured
                            // i is still the current index when the row is read.
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                try
                                {
                                    //\"state\":\"GOLD|00-11111/01-22222/02-33333/03-44444/04-55555
                                    string r = (string)CommonData.BG0607Data.Rows[i]["state"];
                                    if (r.Contains("GOLD"))
                                    {
                                        r.Replace("GOLD", "交易所状态");
                                    }
                                    if (r.Contains("00"))
                                    {
                                        r.Replace("00", "现货市场");
                                    }
                                    if (r.Contains("01"))
                                    {
                                        r.Replace("01", "即期市场");
                                    }
                                    if (r.Contains("02"))
                                    {
                                        r.Replace("02", "递延市场");
                                    }
                                    if (r.Contains("03"))
                                    {
                                        r.Replace("03", "询价市场");
                                    }
                                    if (r.Contains("04"))
                                    {
                                        r.Replace("04", "定价市场");
                                    }
                                    // The text block receives the state value read straight from
                                    // the current row.
                                    tbap_constalbl.Text = (string)CommonData.BG0607Data.Rows[i]["state"];
                                }
                                catch (Exception e)
                                {
                                    string strError = "Message:" + e.Message + "\n" + "Source:" + e.Source + "\n" + "StackTrace:" + e.StackTrace;
                                    CommonData.logInstance.Debug(strError);
                                }

                            }));
                            // Each state stays for one second, and another second passes after the
                            // last one; with 4 rows a full cycle takes about 5 seconds.
                            System.Threading.Thread.Sleep(1000);
                        }
                    }
                    System.Threading.Thread.Sleep(1000);
                }
             }
          catch (Exception e)
          {
             string strError = "Message:" + e.Message + "\n" + "Source:" + e.Source + "\n" + "StackTrace:" + e.StackTrace;
             CommonData.logInstance.Debug(strError);
          }
        }

        public void Refresh(string x39, string type)
        {
        }
        /// <summary>
        /// 打开市场合约状态窗口
        /// </summary>
        private void tbap_constalbl_MouseDoubleClick_1(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // An existing panel is reused; a hidden one must be added back to CommonData.ldp
                // before it can float again.
                if (CommonData.LayoutAnchorableMap.ContainsKey("BG0607"))
                {
                    Xceed.Wpf.AvalonDock.Layout.LayoutAnchorable lane = CommonData.LayoutAnchorableMap["BG0607"];
                    if (lane.IsHidden)
                    {
                        CommonData.ldp.Children.Add(lane);
                        lane.Float();
                    }
                    else
                    {
                        lane.Float();
                    }
                    return;
                }
                isShow = true;
                // The panel is created and registered under "BG0607" in one step, so the map check
                // above stops a second panel and a second attachment of the shared window object.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    nanchorable = new Xceed.Wpf.AvalonDock.Layout.LayoutAnchorable();
                    grid.Children.Add(CommonData.BG0607WinObj);
                    nanchorable.Content = grid;
                    nanchorable.Title = "市场合约状态";
                    grid.VerticalAlignment = VerticalAlignment.Stretch;
                    grid.HorizontalAlignment = HorizontalAlignment.Stretch;

                    // The panel opens floating at 550 by 500 with its top-left corner at (200,
                    // 100), the same geometry as the bulletin panel.
                    nanchorable.FloatingWidth = 550;
                    nanchorable.FloatingHeight = 500;
                    nanchorable.FloatingTop = 100;
                    nanchorable.FloatingLeft = 200;
                    CommonData.ldp.Children.Add(nanchorable);
                    CommonData.LayoutAnchorableMap.Add("BG0607", nanchorable);
                    nanchorable.Float();
                    nanchorable.Hiding += new EventHandler<System.ComponentModel.CancelEventArgs>(nanchorable_Hiding);
                }));
            }
            catch (Exception ex)
            {
                string strError = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(strError);
            }

        }

        /// <summary>
        /// Shared Hiding handler for both panels; it returns focus to the main window when either
        /// panel is hidden.
        /// </summary>
        private void nanchorable_Hiding(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                isShow = false;
                Application.Current.MainWindow.Focus();
                Application.Current.MainWindow.Activate();
            }
            catch (Exception eee)
            {
                string strError3 = "Message:" + eee.Message + "\n" + "Source:" + eee.Source + "\n" + "StackTrace:" + eee.StackTrace;
                CommonData.logInstance.Debug(strError3);
            }
        }
        /// <summary>
        /// 打开公告信息窗口
        /// </summary>
        private void tbap_lstjgc_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Same reuse rule as the state panel, keyed by "BG03".
                if (CommonData.LayoutAnchorableMap.ContainsKey("BG03"))
                {
                    Xceed.Wpf.AvalonDock.Layout.LayoutAnchorable lane = CommonData.LayoutAnchorableMap["BG03"];
                    if (lane.IsHidden)
                    {
                        CommonData.ldp.Children.Add(lane);
                        lane.Float();
                    }
                    else
                    {
                        lane.Float();
                    }
                    return;
                }
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    nanchorableA = new Xceed.Wpf.AvalonDock.Layout.LayoutAnchorable();
                    gridA.Children.Add(CommonData.BG03WinObj);
                    nanchorableA.Content = gridA;
                    nanchorableA.Title = "公告信息";
                    gridA.VerticalAlignment = VerticalAlignment.Stretch;
                    gridA.HorizontalAlignment = HorizontalAlignment.Stretch;

                    nanchorableA.FloatingWidth = 550;
                    nanchorableA.FloatingHeight = 500;
                    nanchorableA.FloatingTop = 100;
                    nanchorableA.FloatingLeft = 200;
                    // Here the Hiding handler is attached before the panel is added and floated,
                    // while the state panel attaches it after floating; both end up registered
                    // before the user can hide them.
                    nanchorableA.Hiding += new EventHandler<System.ComponentModel.CancelEventArgs>(nanchorable_Hiding);
                    CommonData.ldp.Children.Add(nanchorableA);
                    CommonData.LayoutAnchorableMap.Add("BG03", nanchorableA);
                    nanchorableA.Float();
                }));
            }
            catch (Exception ex)
            {
                string strError = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" + "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(strError);
            }

        }
    }
}
