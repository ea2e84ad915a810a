/*
 * Code-behind for a WPF UserControl that shows quote grids bound to shared tables in CommonData,
 * sizes a scrolling area from the priceDiscfg setting, and forwards mouse-wheel scrolling from the
 * grids to one of two scroll viewers. The constructor binds the grids to the tables' DefaultViews,
 * registers the instance in CommonData as both BG02WinObj and BG05WinObj, and applies an initial
 * height to sv2 and a top margin to sp1 from getGridHeightInit and a matching margin table. Once
 * all three expanders are collapsed, the ex1–ex3 SizeChanged handlers switch to the taller
 * getGridHeight values and a larger margin table. Other code reaches the control through those
 * CommonData fields and calls Refresh to redraw one grid. Every method catches its own exceptions,
 * logs them through CommonData.logInstance.Debug and carries on without rethrowing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace cylavio {
  /// <summary>
  /// BG02Win.xaml 的交互逻辑
  /// </summary>
  public partial class BG02Win : UserControl {
    /// <summary>
    /// Sets up the three quote tables and sizes the reference-price area from priceDiscfg.
    /// </summary>
    public BG02Win() {
      // Any exception here, including one from InitializeComponent, is logged, and the steps after
      // it are skipped, so the control can end up only partly set up.
      try {
        InitializeComponent();
        // cotp_ndslst and cotp_dlslst share one DefaultView, so the sort set below and any filter
        // on it apply to both grids.
        cotp_ndslst.ItemsSource = CommonData.BG02Data.DefaultView;
        cotp_dlslst.ItemsSource = CommonData.BG02Data.DefaultView;
        // cotp_dsllst shows BG05Data instead, so the sort below does not touch it.
        cotp_dsllst.ItemsSource = CommonData.BG05Data.DefaultView;
        // A DataTable has a single DefaultView, so this ascending sort on instID also applies to
        // any other binding in the program that uses BG02Data.DefaultView.
        CommonData.BG02Data.DefaultView.Sort = "instID asc";
        // Other code finds this control through these static fields; constructing another BG02Win
        // overwrites them with the newer instance.
        CommonData.BG02WinObj = this;
        // Both registrations point at this one control, so refresh requests for either BG02 or
        // BG05 reach it.
        CommonData.BG05WinObj = this;

        // On screens wider than 1600 px the four grids get wider columns, 120 at least.
        if (SystemParameters.PrimaryScreenWidth > 1600)
        {
          cotp_cotlst.MinColumnWidth = 120;
          cotp_dlslst.MinColumnWidth = 120;
          cotp_ndslst.MinColumnWidth = 120;
          cotp_dsllst.MinColumnWidth = 120;
        }

        // All three expanders start open, so the SizeChanged handlers do nothing at first and the
        // layout set below stays in place until the user collapses all three.
        ex1.IsExpanded = true ;
        ex2.IsExpanded = true;
        ex3.IsExpanded = true;

        // priceDiscfg is never assigned here, so it is null and both switches take their default:
        // height 310 and top margin 353.
        string gridheight = getGridHeightInit();
        // The height comes back as text and is parsed here; with priceDiscfg unset,
        // getGridHeightInit returns "310", so sv2 is 310 px tall.
        sv2.Height = Convert.ToInt32(gridheight);
        // The default Thickness is all zeros, and every branch of the switch below replaces it.
        Thickness th = new Thickness();
        // With the expanders open, each margin is about 20 px more than the initial grid height,
        // so sp1 sits just below sv2; for example, "1" gives a 90 height and a 110 margin.
        switch (priceDiscfg)
        {
            case "1":
                th = new Thickness(0, 110, 0, 0);
                break;
            case "2":
                th = new Thickness(0, 160, 0, 0);
                break;
            case "3":
                th = new Thickness(0, 220, 0, 0);
                break;
            case "4":
                th = new Thickness(0, 270, 0, 0);
                break;
            case "5":
                // Settings "5" through "10" share the 335 margin, which matches the 310 height cap
                // they share in getGridHeightInit.
                th = new Thickness(0, 335, 0, 0);
                break;
            case "6":
                th = new Thickness(0, 335, 0, 0);
                break;
            case "7":
                th = new Thickness(0, 335, 0, 0);
                break;
            case "8":
                th = new Thickness(0, 335, 0, 0);
                break;
            case "9":
                th = new Thickness(0, 335, 0, 0);
                break;
            case "10":
                th = new Thickness(0, 335, 0, 0);
                break;
            default:
                th = new Thickness(0, 353, 0, 0);
                break;
        }
        // Only the top margin is set; this replaces any margin given in markup, so left, right and
        // bottom become zero.
        sp1.Margin = th;
      } catch (Exception ee) {
        // The message, source and stack trace go on separate lines in a single Debug entry; the
        // exception is not rethrown, so construction still completes.
        string errStr = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
        CommonData.logInstance.Debug(errStr);
      }
    }

    /// <summary>
    /// It is matched as exact text in every switch, so values such as "01" or " 1" fall to the
    /// default branch, and null does the same.
    /// </summary>
    private string priceDiscfg;
    /// <summary>
    /// Initial height of sv2 for each priceDiscfg value. Settings "5" and above, and any unknown
    /// value, are capped at 310 while the expanders above are open.
    /// </summary>
    private string getGridHeightInit()
    {
        try
        {
            // This local shadows the field with the same value, so the switch reads the current
            // setting.
            string priceDiscfg = this.priceDiscfg;
            // The default path repeats this starting value, so an unknown or null setting gives
            // 310.
            string gridheight = "310";
            switch (priceDiscfg)
            {
                case "1":
                    gridheight = "90";
                    break;
                case "2":
                    gridheight = "140";
                    break;
                case "3":
                    gridheight = "200";
                    break;
                case "4":
                    gridheight = "250";
                    break;
                case "5":
                    gridheight = "310";
                    break;
                case "6":
                    gridheight = "310";
                    break;
                case "7":
                    gridheight = "310";
                    break;
                case "8":
                    gridheight = "310";
                    break;
                case "9":
                    gridheight = "310";
                    break;
                case "10":
                    gridheight = "310";
                    break;
                default:
                    gridheight = "310";
                    break;
            }
            // The caller parses the result with Convert.ToInt32, so each value here must stay a
            // plain integer string.
            return gridheight;
        }
        catch (Exception er)
        {
            string errStr = "Message:" + er.Message + "\nSource:" + er.Source + "\nStackTrace:" + er.StackTrace;
            CommonData.logInstance.Debug(errStr);
            // The fallback is the same as the default case, so a failure gives the same height as
            // an unknown setting.
            return "310";
        }
    }
    /// <summary>
    /// Height of sv2 used once all expanders are collapsed, growing up to 630 for "10" to fill the
    /// freed space. The default 311 differs from the initial default 310.
    /// </summary>
    private string getGridHeight()
    {
        try
        {
            string priceDiscfg = this.priceDiscfg;
            // The default is 311 here, one more than the 310 in getGridHeightInit, so an unknown
            // setting still changes sv2's height by 1 px when the collapsed layout is applied.
            string gridheight = "311";
            switch (priceDiscfg)
            {
                case "1":
                    gridheight = "90";
                    break;
                case "2":
                    gridheight = "140";
                    break;
                case "3":
                    gridheight = "200";
                    break;
                case "4":
                    gridheight = "250";
                    break;
                case "5":
                    gridheight = "310";
                    break;
                case "6":
                    gridheight = "360";
                    break;
                case "7":
                    gridheight = "480";
                    break;
                case "8":
                    gridheight = "530";
                    break;
                case "9":
                    gridheight = "570";
                    break;
                case "10":
                    gridheight = "630";
                    break;
                default:
                    gridheight = "311";
                    break;
            }
            return gridheight;
        }
        catch (Exception er)
        {
            string errStr = "Message:" + er.Message + "\nSource:" + er.Source + "\nStackTrace:" + er.StackTrace;
            CommonData.logInstance.Debug(errStr);
            // The fallback matches the default above, so an error gives the same height as an
            // unknown setting.
            return "311";
        }
    }

    private void tran_condet_SizeChanged(object sender, SizeChangedEventArgs e) {
    }

    private void cotp_cotlst_SizeChanged(object sender, SizeChangedEventArgs e) {

    }

    /// <summary>
    /// Moves the wheel into sv2 by raising a new MouseWheel event on it. Without this, the
    /// DataGrid's own scroll viewer would use up the wheel.
    /// </summary>
    private void cotp_cotlst_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        try
        {
            // The copy keeps the device, timestamp and Delta, so sv2 scrolls by the same step as
            // the original wheel turn.
            MouseWheelEventArgs eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            // Setting the args to the bubbling MouseWheel event, rather than the tunneling preview
            // event that came in, lets sv2's own wheel handling scroll it.
            eventArg.RoutedEvent = UIElement.MouseWheelEvent;
            // Handlers further along see sv2 as the origin instead of the grid.
            eventArg.Source = sv2;
            sv2.RaiseEvent(eventArg);
        }
        catch (Exception ex)
        {
            string errStr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
            CommonData.logInstance.Debug(errStr);
        }

    }

    /// <summary>
    /// A list of 10 or fewer rows scrolls the inner viewer sv2; a longer one scrolls the whole
    /// panel through sv1.
    /// </summary>
    private void cotp_cotlst_PreviewMouseWheel_1(object sender, MouseWheelEventArgs e)//行情参考价
    {
        try
        {
            // Items.Count counts the rows in the grid's view, after any filter. At exactly 10 rows
            // the wheel goes to sv2; at 11 it goes to sv1.
            int count = cotp_cotlst.Items.Count;
            if (count <= 10)
            {
                MouseWheelEventArgs eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
                eventArg.RoutedEvent = UIElement.MouseWheelEvent;
                eventArg.Source = sv2;
                sv2.RaiseEvent(eventArg);
            }
            else
            {
                // With more than 10 rows, scrolling moves the whole page through sv1 instead of
                // the inner viewer.
                MouseWheelEventArgs eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
                eventArg.RoutedEvent = UIElement.MouseWheelEvent;
                eventArg.Source = sv1;
                sv1.RaiseEvent(eventArg);
            }
        }
        catch (Exception ex)
        {
            string errStr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
            CommonData.logInstance.Debug(errStr);
        }

    }

    /// <summary>
    /// Forwards the wheel to the outer viewer sv1 so the page scrolls even while the pointer is
    /// over the grid.
    /// </summary>
    private void cotp_dlslst_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        try
        {
            // This is the same forwarding pattern as the sv2 handler, aimed at the outer viewer
            // sv1 so the page scrolls while the pointer is over this grid.
            MouseWheelEventArgs eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            eventArg.RoutedEvent = UIElement.MouseWheelEvent;
            eventArg.Source = sv1;
            sv1.RaiseEvent(eventArg);
        }
        catch (Exception ex)
        {
            string errStr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
            CommonData.logInstance.Debug(errStr);
        }

    }

    /// <summary>
    /// This is the wheel handler for cotp_ndslst. It is identical to the cotp_dlslst one, and both
    /// grids show BG02 rows, so the page scrolls the same way over either grid.
    /// </summary>
    private void cotp_ndslst_PreviewMouseWheel(object sender, MouseWheelEventArgs e)  
    {
        try
        {
            MouseWheelEventArgs eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            eventArg.RoutedEvent = UIElement.MouseWheelEvent;
            eventArg.Source = sv1;
            sv1.RaiseEvent(eventArg);
        }
        catch (Exception ex)
        {
            string errStr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
            CommonData.logInstance.Debug(errStr);
        }

    }

    private void cotp_dsllst_PreviewMouseWheel(object sender, MouseWheelEventArgs e)  //询价
    {

    }

    /// <summary>
    /// This is the same sv1 forwarding as cotp_dlslst_PreviewMouseWheel; keep the two alike if
    /// either one changes.
    /// </summary>
    private void cotp_dlslst_PreviewMouseWheel_1(object sender, MouseWheelEventArgs e) //做市报价
    {
        try
        {
            MouseWheelEventArgs eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            eventArg.RoutedEvent = UIElement.MouseWheelEvent;
            eventArg.Source = sv1;
            sv1.RaiseEvent(eventArg);
        }
        catch (Exception ex)
        {
            string errStr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
            CommonData.logInstance.Debug(errStr);
        }
    }

    /// <summary>
    /// This is the same sv1 forwarding as cotp_ndslst_PreviewMouseWheel; the two are
    /// interchangeable.
    /// </summary>
    private void cotp_ndslst_PreviewMouseWheel_1(object sender, MouseWheelEventArgs e)
    {
        try
        {
            MouseWheelEventArgs eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            eventArg.RoutedEvent = UIElement.MouseWheelEvent;
            eventArg.Source = sv1;
            sv1.RaiseEvent(eventArg);
        }
        catch (Exception ex)
        {
            string errStr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
            CommonData.logInstance.Debug(errStr);
        }
    }

    /// <summary>
    /// The connected handler: the reference-price grid always sends the wheel to sv1, whatever its
    /// row count.
    /// </summary>
    private void cotp_cotlst_PreviewMouseWheel_2(object sender, MouseWheelEventArgs e)
    {
        try
        {
            MouseWheelEventArgs eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            eventArg.RoutedEvent = UIElement.MouseWheelEvent;
            eventArg.Source = sv1;
            sv1.RaiseEvent(eventArg);
        }
        catch (Exception ex)
        {
            string errStr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
            CommonData.logInstance.Debug(errStr);
        }
    }

    /// <summary>
    /// Resizing is done only when all three expanders are collapsed and priceDiscfg is 6 or more.
    /// Convert.ToInt32 throws on a non-numeric value, and that is only logged. Expanding a section
    /// again does not undo the layout.
    /// </summary>
    private void ex1_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        try
        {
            // A size change from any expander while another is still open does nothing, so the
            // collapsed layout is applied only once the last of the three closes.
            if (!ex1.IsExpanded && !ex2.IsExpanded && !ex3.IsExpanded)
            {
                // Because of this check, the "1"–"5" cases below can never be reached.
                if (Convert.ToInt32(priceDiscfg) >= 6)
                {
                    // For example, with "7", sv2 gets a height of 480 here and sp1 gets a top
                    // margin of 500 below.
                    string gridheight = getGridHeight();
                    sv2.Height = Convert.ToInt32(gridheight);
                    Thickness th = new Thickness();
                    // The match is on the text, not the parsed number: "08" passes the check above
                    // as 8 but matches no case here, so it gives a height of 311 and a margin of
                    // 353.
                    switch (priceDiscfg)
                    {
                        case "1":
                            th = new Thickness(0, 335, 0, 0);
                            break;
                        case "2":
                            th = new Thickness(0, 335, 0, 0);
                            break;
                        case "3":
                            th = new Thickness(0, 335, 0, 0);
                            break;
                        case "4":
                            th = new Thickness(0, 335, 0, 0);
                            break;
                        case "5":
                            th = new Thickness(0, 335, 0, 0);
                            break;
                        case "6":
                            th = new Thickness(0, 460, 0, 0);
                            break;
                        case "7":
                            th = new Thickness(0, 500, 0, 0);
                            break;
                        case "8":
                            th = new Thickness(0, 540, 0, 0);
                            break;
                        case "9":
                            th = new Thickness(0, 590, 0, 0);
                            break;
                        case "10":
                            th = new Thickness(0, 650, 0, 0);
                            break;
                        // This branch is reached only by numeric text of 6 or more that is not
                        // written as "6" to "10", such as "11" or "07".
                        default:
                            th = new Thickness(0, 353, 0, 0);
                            break;
                    }
                    // Nothing here restores the margins from the constructor, so reopening an
                    // expander keeps this collapsed layout.
                    sp1.Margin = th;
                }
            }
        }
        catch(Exception ee)
        {
            // The error is logged and swallowed, so a setting that cannot be parsed leaves the
            // current layout unchanged.
            string errStr = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
            CommonData.logInstance.Debug(errStr);
        }
    }

    /// <summary>
    /// Same logic as ex1_SizeChanged, so whichever expander changes size last applies the layout.
    /// </summary>
    private void ex2_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        try
        {
            // This has the same all-collapsed guard as ex1_SizeChanged, so whichever handler fires
            // after the last collapse applies the layout.
            if (!ex1.IsExpanded && !ex2.IsExpanded && !ex3.IsExpanded)
            {
                // Convert.ToInt32 returns 0 for a null string, so with priceDiscfg unset this
                // branch is skipped and the layout is never changed.
                if (Convert.ToInt32(priceDiscfg) >= 6)
                {
                    string gridheight = getGridHeight();
                    sv2.Height = Convert.ToInt32(gridheight);
                    Thickness th = new Thickness();
                    switch (priceDiscfg)
                    {
                        case "1":
                            th = new Thickness(0, 335, 0, 0);
                            break;
                        case "2":
                            th = new Thickness(0, 335, 0, 0);
                            break;
                        case "3":
                            th = new Thickness(0, 335, 0, 0);
                            break;
                        case "4":
                            th = new Thickness(0, 335, 0, 0);
                            break;
                        case "5":
                            th = new Thickness(0, 335, 0, 0);
                            break;
                        case "6":
                            th = new Thickness(0, 460, 0, 0);
                            break;
                        case "7":
                            th = new Thickness(0, 500, 0, 0);
                            break;
                        case "8":
                            th = new Thickness(0, 540, 0, 0);
                            break;
                        case "9":
                            th = new Thickness(0, 590, 0, 0);
                            break;
                        case "10":
                            th = new Thickness(0, 650, 0, 0);
                            break;
                        default:
                            th = new Thickness(0, 353, 0, 0);
                            break;
                    }
                    sp1.Margin = th;
                }
            }
        }
        catch (Exception ee)
        {
            string errStr = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
            CommonData.logInstance.Debug(errStr);
        }
    }

    /// <summary>
    /// Same logic as ex1_SizeChanged, so the three handlers must be kept identical.
    /// </summary>
    private void ex3_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        try
        {
            // This is the same guard again, and the handler runs on every size change, so the
            // layout is reapplied each time while all three expanders stay collapsed.
            if (!ex1.IsExpanded && !ex2.IsExpanded && !ex3.IsExpanded)
            {
                // Text that is not numeric throws here and goes to the catch below; null gives 0
                // and simply skips the branch.
                if (Convert.ToInt32(priceDiscfg) >= 6)
                {
                    string gridheight = getGridHeight();
                    sv2.Height = Convert.ToInt32(gridheight);
                    Thickness th = new Thickness();
                    switch (priceDiscfg)
                    {
                        case "1":
                            th = new Thickness(0, 335, 0, 0);
                            break;
                        case "2":
                            th = new Thickness(0, 335, 0, 0);
                            break;
                        case "3":
                            th = new Thickness(0, 335, 0, 0);
                            break;
                        case "4":
                            th = new Thickness(0, 335, 0, 0);
                            break;
                        case "5":
                            th = new Thickness(0, 335, 0, 0);
                            break;
                        case "6":
                            th = new Thickness(0, 460, 0, 0);
                            break;
                        case "7":
                            th = new Thickness(0, 500, 0, 0);
                            break;
                        case "8":
                            th = new Thickness(0, 540, 0, 0);
                            break;
                        case "9":
                            th = new Thickness(0, 590, 0, 0);
                            break;
                        case "10":
                            th = new Thickness(0, 650, 0, 0);
                            break;
                        default:
                            th = new Thickness(0, 353, 0, 0);
                            break;
                    }
                    sp1.Margin = th;
                }
            }
        }
        catch (Exception ee)
        {
            string errStr = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
            CommonData.logInstance.Debug(errStr);
        }
    }

    /// <summary>
    /// x39 is ignored. "BG02" refreshes cotp_ndslst and "BG05" refreshes cotp_dsllst, the grid on
    /// the BG05 view; any other type is a no-op.
    /// </summary>
    public void Refresh(string x39, string type) {
      try {
        // String equality in C# is ordinal and case-sensitive, so "bg02" or "BG02 " refresh
        // nothing.
        if (type == "BG02") {
          // Items.Refresh regenerates the grid's rows from its current view, which picks up
          // changes made to BG02Data.
          this.cotp_ndslst.Items.Refresh();
        } else if (type == "BG05") {
          // cotp_dsllst is bound to BG05Data.DefaultView, so this redraws the BG05 rows.
          this.cotp_dsllst.Items.Refresh();
        }
      } catch (Exception ee) {
        // A refresh failure is only logged, so the caller is never told the grid may be stale.
        string errStr = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
        CommonData.logInstance.Debug(errStr);
      }
    }
  }
}
