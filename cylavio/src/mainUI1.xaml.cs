/*
 * Builds the main trading workspace inside an AvalonDock docking manager, and routes menu and
 * button clicks that bubble up to mainGrid through one reflection-based dispatcher. The
 * constructor sizes the dock groups to the screen, applies the saved skin and font metrics, and
 * registers the two bubbling click handlers. It also loads two gb2312 ini files: one reorders the
 * market grid's columns and the other fills CommonData.ConcodHandNum. MenuItem_Click maps a menu
 * item's name to a public CommonData field, shows a few window types modally and wraps other
 * instances in floating LayoutAnchorable panes, caching each pane under a four-character key so
 * later clicks reuse it. The font and statistics menu handlers change shared CommonData settings
 * and persist them through versioncfgSave.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Data;
using System.Windows;
using System.Windows.Media.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Input;
using System.Text;
using Xceed.Wpf.AvalonDock.Themes;
using Xceed.Wpf.AvalonDock.Controls;
using Xceed.Wpf.AvalonDock.Layout;
using Xceed.Wpf.AvalonDock;
using System.Windows.Markup;
using System.Windows.Shapes;
using System.Windows.Documents;
using System.Xml.Serialization;


namespace cylavio
{
  public partial class mainUI1 : UserControl
  {
    /// <summary>
    /// Every column the market grid defined before reordering, kept so that columns removed from
    /// the grid by initMktinfColumn can still be found by header.
    /// </summary>
    private List<DataGridColumn> mktinfList;
    /// <summary>
    /// Columns from mktinfList in the order listed in cfg/condis.ini; only these are put back into
    /// the grid.
    /// </summary>
    private List<DataGridColumn> displayList;
    /// <summary>
    /// Points at CommonData.BG01WinObj.mifp_miflst, the grid whose columns initMktinfColumn
    /// rewrites.
    /// </summary>
    private DataGrid syscfgGrid;
    /// <summary>
    /// Written by getfloatingRect as a side effect and read right afterwards by MenuItem_Click as
    /// the new pane's floating top-left corner.
    /// </summary>
    private Point subWinLocation = new Point();
    public LayoutAnchorable anchorable = new LayoutAnchorable();
    public mainUI1()
    {
      try
      {
        InitializeComponent();
        // initWindow must run after InitializeComponent because it reads the named menu items,
        // dock groups and panels that the markup creates.
        initWindow();
        
        // The line in each order window sits below gearNum + 1 rows, and the row height depends on
        // font size: 29, 33 or 37 pixels. With gearNum 5 and font "s" the top margin is 29 * 6 =
        // 174. Any other fontsize value leaves the margins as they are.
        if(CommonData.fontsize=="s")
        {
          CommonData.G301WinObj.line.Margin= new Thickness(0,29 * (CommonData.gearNum + 1), 0, 0);
          CommonData.G303WinObj.line.Margin = new Thickness(0, 29 * (CommonData.gearNum + 1), 0, 0);
          CommonData.G305WinObj.line.Margin = new Thickness(0, 29 * (CommonData.gearNum + 1), 0, 0);
        } else if(CommonData.fontsize=="m")
        {
          CommonData.G301WinObj.line.Margin = new Thickness(0, 33 * (CommonData.gearNum + 1), 0, 0);
          CommonData.G303WinObj.line.Margin = new Thickness(0, 33 * (CommonData.gearNum + 1), 0, 0);
          CommonData.G305WinObj.line.Margin = new Thickness(0, 33 * (CommonData.gearNum + 1), 0, 0);
        }else if(CommonData.fontsize=="l")
        {
          CommonData.G301WinObj.line.Margin = new Thickness(0, 37 * (CommonData.gearNum + 1), 0, 0);
          CommonData.G303WinObj.line.Margin = new Thickness(0, 37 * (CommonData.gearNum + 1), 0, 0);
          CommonData.G305WinObj.line.Margin = new Thickness(0, 37 * (CommonData.gearNum + 1), 0, 0);
        }

        

        // Publishes this control's layout pane through CommonData so other code can reach it;
        // MenuItem_Click also adds new panes to ldp1.
        CommonData.ldp = this.ldp1;
        // Handlers attached to mainGrid receive Click events bubbling up from menu items and
        // buttons inside it, so MenuItem_Click and Button_Click act as central routers.
        this.mainGrid.AddHandler(System.Windows.Controls.MenuItem.ClickEvent,
                    new RoutedEventHandler(this.MenuItem_Click));

        this.mainGrid.AddHandler(System.Windows.Controls.Button.ClickEvent,
                    new RoutedEventHandler(this.Button_Click));

        initMenu();
        // Created once and hidden; if a menu item whose name starts with C002Win is clicked,
        // MenuItem_Click finds this instance through the C002WinObj field and shows it modally.
        CommonData.C002WinObj = new C002Win();
        CommonData.C002WinObj.Hide();
        CommonData.C002WinObj.loginstatus.Content = "当前登录状态：已登录";
        BitmapImage grimg = new BitmapImage(new Uri("Resources/images/greendot.png", UriKind.Relative));

        // The three status indicators in the status window start green, and its login fields show
        // success and the current user name.
        CommonData.BGStatusWinWinObj.sgn1.Source = grimg;
        CommonData.BGStatusWinWinObj.sgn2.Source = grimg;
        CommonData.BGStatusWinWinObj.sgn3.Source = grimg;

        CommonData.BGStatusWinWinObj.sysmod_usr_lgnstalbl.Text = "登录成功";
        CommonData.BGStatusWinWinObj.sysmod_usr_traderid.Text = CommonData.userName;
        // Column setup reads BG01WinObj's grid, so that window must already exist; both loaders
        // log failures and return, so the control still opens without their files.
        this.initMktinfColumn();
        this.initConcodHandNum();
      }
      catch (Exception ex)
      {
        // A failure in any step above is logged at debug level and swallowed, and the
        // constructor's remaining steps are skipped.
        string str = "Message:" + ex.Message
                    + "\nSource:" + ex.Source
                    + "\nStackTrace:" + ex.StackTrace;
        CommonData.logInstance.Debug(str);
      }
    }
    /// <summary>
    /// Loads cfg/concodHandNum.ini as key=value lines into CommonData.ConcodHandNum. Lines without
    /// '=' are skipped. For "a=b=c" the key is "a" and the value is "b", since only the first two
    /// pieces are used.
    /// </summary>
    public void initConcodHandNum() 
    {
      try
      {
        string cfgpath = "cfg/concodHandNum.ini";
        // The file is decoded as gb2312, so it must be saved in that encoding for non-ASCII keys
        // and values to come through intact.
        StreamReader sr = new StreamReader(cfgpath, Encoding.GetEncoding("gb2312"));
        string line = "";
        while ((line = sr.ReadLine()) != null)
        {
          string[] temparr = line.Split('=');
          if (temparr.Length < 2)
          {
            continue;
          }
          else
          {
            string key = temparr[0];
            string value = temparr[1];

            CommonData.ConcodHandNum.Add(key, value);
          }

        }
      }
      catch (Exception ex)
      {
        string str = "Message:" + ex.Message
                    + "\nSource:" + ex.Source
                    + "\nStackTrace:" + ex.StackTrace;
        CommonData.logInstance.Debug(str);
      }

    }
    /// <summary>
    /// Reorders and filters the market grid's columns to match the comma-separated header list on
    /// the first line of cfg/condis.ini.
    /// </summary>
    public void initMktinfColumn()//市场信息列的初始化显示
    {
      try
      {
        string cfgpath = "cfg/condis.ini";//当前市场信息列
        mktinfList = new List<DataGridColumn>();
        // Snapshot the grid's current columns before clearing, so each one can be matched by
        // header and added back.
        syscfgGrid = CommonData.BG01WinObj.mifp_miflst;
        foreach (DataGridColumn col in syscfgGrid.Columns)
        {
          mktinfList.Add(col);
        }

        StreamReader sr = new StreamReader(cfgpath, Encoding.GetEncoding("gb2312"));
        // Only the first line is read. An empty file gives null here, so Split throws and the
        // catch runs before Columns.Clear, which leaves the grid as it was.
        string line = sr.ReadLine();
        string[] strArray = line.Split(',');
        sr.Close();
        displayList = new List<DataGridColumn>();
        // The outer loop follows the file's order, so the file decides the display order; names
        // are compared after trimming both sides. For the line "B, A" and grid headers A, B, C,
        // the grid ends with B then A, and C is dropped. Names that match no header are ignored.
        for (int i = 0; i < strArray.Length; i++)
        {
          for (int j = 0; j < mktinfList.Count; j++)
          {
            string tempstr = strArray[i];
            if (mktinfList[j].Header.ToString().Trim() == tempstr.Trim())
            {
              DataGridColumn temp = mktinfList[j];
              displayList.Add(temp);
              break;
            }
          }
        }
        // Clearing happens only after displayList is fully built, so an earlier parse failure
        // cannot leave the grid empty.
        syscfgGrid.Columns.Clear();
        foreach (DataGridColumn l in displayList)
        {
          this.syscfgGrid.Columns.Add(l);
        }
      }
      catch (Exception ex)
      {
        string str = "Message:" + ex.Message
                    + "\nSource:" + ex.Source
                    + "\nStackTrace:" + ex.StackTrace;
        CommonData.logInstance.Debug(str);
      }
    }
    
    private void initMenu()
    {
    }
    /// <summary>
    /// Applies the saved skin and sizes the menu items and dock groups from the primary screen's
    /// size.
    /// </summary>
    private void initWindow()
    {
      try
      {
        // Only "skin1" and "skin2" are handled here; any other value leaves both items unchecked
        // and the docking theme unchanged, and UserControl_Loaded later applies a skin chosen by
        // font size.
        if (CommonData.SkinString.Equals("skin1"))
        {
          skin1MenuItem.IsChecked = true;
          skin2MenuItem.IsChecked = false;
          ApplySkinFromMenuItem(skin1MenuItem);
          this.dockingManager.Theme = new Xceed.Wpf.AvalonDock.Themes.MetroTheme();
        }
        else if (CommonData.SkinString.Equals("skin2"))
        {
          skin1MenuItem.IsChecked = false;
          skin2MenuItem.IsChecked = true;
          ApplySkinFromMenuItem(skin2MenuItem);
          this.dockingManager.Theme = new Xceed.Wpf.AvalonDock.Themes.VS2010Theme();
        }

        // Top menu widths are 160 for screens at least 1000 but under 1200 pixels wide and 120
        // below 1000; wider screens keep the widths from the markup.
        double width = SystemParameters.PrimaryScreenWidth;
        if (width >= 1000 && width < 1200)
        {
          mainMenuItemLogin.Width = 160;
          mainMenuItemSel.Width = 160;
          mainMenuItemAbout.Width = 160;
          this.selredMenuRoot.Width = 160;
        }
        else if(width<1000)
        {
          mainMenuItemLogin.Width = 120;
          mainMenuItemSel.Width = 120;
          mainMenuItemAbout.Width = 120;
          selredMenuRoot.Width = 120;
        }
        double width1 = SystemParameters.PrimaryScreenWidth;
        double height1 = SystemParameters.PrimaryScreenHeight;

        GridLength leftGap = new GridLength();
        GridLength topGap = new GridLength();
        if (width1 < 1600)
        {
          leftGap = new GridLength(250);
        }
        else if (width1 >= 1600)
        {
          leftGap = new GridLength(400);
        }
        if (height1 <= 800)
        {
          topGap = new GridLength(350);
        }
        else if (height1 > 800)
        {
          topGap = new GridLength(370);
        }

        // Dock widths are star proportions: 730 for Group1 against the remaining screen width for
        // Group2. On a 1920-pixel screen that is 730:1190, so Group1 gets about 38 percent. A
        // screen narrower than 730 pixels makes h negative, which GridLength rejects with an
        // exception that the catch logs.
        int h = (int)width1 - 730;
        GridLength right = new GridLength(h);
        this.Group1.DockWidth = new GridLength(730, GridUnitType.Star);
        this.Group2.DockWidth = new GridLength(h, GridUnitType.Star);
        GridLength up = new GridLength(500, GridUnitType.Star);
        // Panel heights are split the same way, 500 for Panel1 against the screen height minus
        // 500; on a 1080-pixel screen that is 500:580.
        this.Panel1.DockHeight = up;

        int h1 = (int)height1 - 500;
        GridLength bottom2 = new GridLength(h1, GridUnitType.Star);
        Panel2.DockHeight = bottom2;

        int h2 = (int)width1 - 730;

        this.Group1.DockWidth = new GridLength(730, GridUnitType.Star);
        this.Group2.DockWidth = new GridLength(h2, GridUnitType.Star);


      }
      catch (Exception ex)
      {
        string str = "Message:" + ex.Message
                    + "\nSource:" + ex.Source
                    + "\nStackTrace:" + ex.StackTrace;
        CommonData.logInstance.Debug(str);
      }
    }

    /// <summary>
    /// Reads the skin's relative resource path from the menu item's Tag and hands it to
    /// App.ApplySkin. A missing Tag, or a current application that is not App, throws, and the
    /// exception is logged.
    /// </summary>
    private void ApplySkinFromMenuItem(MenuItem item)
    {
      try
      {
        string s = item.Tag as string;
        Uri uri = new Uri(s, UriKind.Relative);

        App app = System.Windows.Application.Current as App;
        app.ApplySkin(uri);
      }
      catch (Exception ex)
      {
        string str = "Message:" + ex.Message
                    + "\nSource:" + ex.Source
                    + "\nStackTrace:" + ex.StackTrace;
        CommonData.logInstance.Debug(str);
      }
    }
    /// <summary>
    /// Central dispatcher for menu clicks that bubble to mainGrid. The item's name supplies a
    /// seven-character prefix naming a CommonData field and a four-character key naming its pane;
    /// "G301WinMenuItem" gives "G301Win", field G301WinObj and key "G301". A name shorter than
    /// seven characters makes Substring throw, and the catch logs it.
    /// </summary>
    private void MenuItem_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        // e.Source is the menu item the event was raised on; Button_Click depends on this when it
        // raises Click on G418WinMenuItem.
        MenuItem item = e.Source as MenuItem;
        string transName = item.Name.Substring(0, 7);
        string transKeyName = transName.Substring(0, 4);

        if (transName == "aboutWn")
        {
          MessageBox.Show("黄金通3.1二级交易系统客户端V" + CommonData.clientVersion + "\nAPI版本1.3.0 GEMS - 3\n版权所有2018 示例软件");
          return;
        }
        // Font items start with "font" and the statistics item with "cjlstj"; they return here,
        // and font1MenuItem_Click and the other named handlers do their work.
        if(transKeyName.Contains("font"))
        {
          return;
        }
        if (transName.Contains("cjlstj"))
        {
          return;
        }
        // GetField finds public fields only; GetValue(null) below reads the field as a static
        // member of CommonData.
        Type type = typeof(CommonData);
        FieldInfo windowRef = type.GetField(transName + "Obj");
        // The "maxmkt" item floats the BG01 document over the whole work area instead of opening a
        // module.
        if (transName.Contains("maxmkt"))
        {
          this.BG01Doc.FloatingWidth = SystemParameters.WorkArea.Width;
          this.BG01Doc.FloatingHeight = SystemParameters.WorkArea.Height;
          this.BG01Doc.FloatingLeft = 0;
          this.BG01Doc.FloatingTop = 0;
          this.BG01Doc.Float();
          return;
        }
        // Skin items and syscfg skip this check; every other item must map to a CommonData field
        // or it stops here with a message.
        if (!(transName.Contains("syscfg")||transName.Contains("skin1")||transName.Contains("skin2")))
        {
          if (windowRef == null)
          {
            MessageBox.Show("没有找到对应的操作模块！", "提示");
            return;
          }
        }
        // Skin switching unchecks both items, applies the clicked item's Tag skin, checks that
        // item and pairs it with an AvalonDock theme: Metro for skin1 and VS2010 for skin2.
        if (transName.Contains("skin1")|| transName.Contains("skin2"))
        {
          skin1MenuItem.IsChecked = false;
          skin2MenuItem.IsChecked = false;
          MenuItem ladderItem = e.OriginalSource as MenuItem;
          ApplySkinFromMenuItem(ladderItem);
          ladderItem.IsChecked = true ;
          if (transName.Contains("skin1"))
          {
            this.dockingManager.Theme = new Xceed.Wpf.AvalonDock.Themes.MetroTheme();
          }
          else if (transName.Contains("skin2"))
          {
            this.dockingManager.Theme = new Xceed.Wpf.AvalonDock.Themes.VS2010Theme();
          }
          return;
        }
        /*  使用缓存中的界面实例  */
        object transApp = windowRef.GetValue(null);
        // The full type name decides how the instance is shown: types whose names contain signin,
        // syslnd, sysext or C002 are shown modally as Windows and never get a pane.
        string transAppTypeStr = transApp.GetType().ToString();
        if (transAppTypeStr.Contains("signin")||transAppTypeStr.Contains("syslnd"))
        {
          ((Window)transApp).ShowDialog();
          return;
        }
        else if (transAppTypeStr.Contains("sysext") || transAppTypeStr.Contains("C002"))
        {
          ((Window)transApp).ShowDialog();
          return;
        }
        // A pane created earlier for this key is reused, so each module gets one pane and a later
        // click just shows it again.
        if (CommonData.LayoutAnchorableMap.ContainsKey(transKeyName)) // 判断是哪个界面
        {
          LayoutAnchorable winItem = CommonData.LayoutAnchorableMap[transKeyName];
 
          winItem.Show();//在容器中显示此界面
          return;
        }

        Rectangle rectangle = new Rectangle();
       
        // 得到此界面的宽和高，根据界面代码设定
        rectangle = getfloatingRect(transAppTypeStr);
        LayoutAnchorable la = new LayoutAnchorable();  //新建一个界面
        Grid g = new Grid(); //new 一个grid用来装入实例界面
        g.Name = "";
        g.VerticalAlignment = VerticalAlignment.Top;
        g.HorizontalAlignment = HorizontalAlignment.Left;
        g.Children.Add(transApp as UserControl);    //将界面实例放到grid里
        la.Content = g;//把内容放到新建界面里
        la.Title = "";//设置界面名
        // The title comes from CommonData.transTitleMap by the four-character key; an unknown key
        // leaves the title empty.
        if(CommonData.transTitleMap.ContainsKey(transKeyName))
        {
          la.Title = CommonData.transTitleMap[transKeyName];
        }
        //设置floating参数
        
        la.FloatingWidth = rectangle.Width;
        la.FloatingHeight = rectangle.Height;
        la.FloatingTop = subWinLocation.Y;
        la.FloatingLeft = subWinLocation.X;
        ldp1.Children.Add(la);//把此界面放到容器中
        // Because the ContainsKey branch above returns first, this Add runs only for a key not yet
        // stored, and the next click takes the reuse branch.
        CommonData.LayoutAnchorableMap.Add(transKeyName, la);//保存此界面的状态，方便操作
        la.Float();

      }
      catch (Exception ex)
      {
        string str = "Message:" + ex.Message
                    + "\nSource:" + ex.Source
                    + "\nStackTrace:" + ex.StackTrace;
        CommonData.logInstance.Debug(str);
      }
    }
    /// <summary>
    /// Chooses a floating size by matching fragments of the full type name, defaulting to 1010 by
    /// 498, and records a centred position in subWinLocation. The Rectangle shape only carries the
    /// width and height.
    /// </summary>
    private Rectangle getfloatingRect(string transName)
    {
      Rectangle rectangle = new Rectangle();

      rectangle.Height = 498.0;
      rectangle.Width = 1010.0;
  
      try
      {
        double listenerWidth = SystemParameters.PrimaryScreenWidth;
        double listenerheight = SystemParameters.PrimaryScreenHeight;

        // The first matching branch wins, so the order matters for names that contain more than
        // one fragment.
        if (transName.Contains("maksta"))
        {
          rectangle.Height = 155;
          rectangle.Width = 530;
        }
        else if (transName.Contains("sctsme") || transName.Contains("jyspub"))
        {
          rectangle.Height = 520;
          rectangle.Width = 785;
        }
        else if (transName.Contains("C003Win"))
        {
          rectangle.Height = 265;
          rectangle.Width = 450;
        }
        else if (transName.Contains("xhyexe"))
        {
          rectangle.Height = 420;
          rectangle.Width = 510;
        }
        else if (transName.Contains("syscfg"))
        {
          rectangle.Height = 500;
          rectangle.Width = 490;
        }               
        else if (transName.Contains("G205Win"))
        {
          rectangle.Height = 300;
          rectangle.Width = 800;
        }
        else if (transName.Contains("G404Win"))
        {
          rectangle.Height = 300;
          rectangle.Width = 770;
        }
        else if (transName.Contains("G412Win"))
        {
          rectangle.Height = 650;
          rectangle.Width = 1010;
        }
        else
        {
          rectangle.Height = 498.0;
          rectangle.Width = 1010.0;
        }
        // Centres the pane on the primary screen: for the default size on a 1920 by 1080 screen, X
        // = (1920 - 1010) / 2 = 455 and Y = (1080 - 498) / 2 = 291. If the pane is as wide or tall
        // as the screen or larger, an offset is not positive and the fixed corner 150, 80 is used.
        listenerWidth = (listenerWidth - rectangle.Width) / 2;
        listenerheight = (listenerheight - rectangle.Height) / 2;
        if (listenerWidth > 0 && listenerheight > 0)
        {
          subWinLocation.X = listenerWidth;
          subWinLocation.Y = listenerheight;
        }
        else
        {
          subWinLocation.X = 150;
          subWinLocation.Y = 80;
        }

      }
      catch (Exception ex)
      {
        string str = "Message:" + ex.Message
                    + "\nSource:" + ex.Source
                    + "\nStackTrace:" + ex.StackTrace;
        CommonData.logInstance.Debug(str);
      }

      return rectangle;

    }
    /// <summary>
    /// Turns a click on seatCusSelBtn into a Click raised on G418WinMenuItem. The event bubbles to
    /// mainGrid and reaches MenuItem_Click, which opens the G418Win module as if its menu item had
    /// been clicked. Other buttons are ignored; an OriginalSource that is not a Button throws and
    /// is logged.
    /// </summary>
    private void Button_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        if (((Button)e.OriginalSource).Name == "seatCusSelBtn")
        {
          System.Windows.Input.MouseButtonEventArgs newEventArgs
                      = new MouseButtonEventArgs(
                              Mouse.PrimaryDevice,
                              0,
                              MouseButton.Left);
          newEventArgs.RoutedEvent = System.Windows.Controls.MenuItem.ClickEvent;
          this.G418WinMenuItem.RaiseEvent(newEventArgs);
          return;

        }
      }
      catch (Exception ex)
      {
        string str = "Message:" + ex.Message
                    + "\nSource:" + ex.Source
                    + "\nStackTrace:" + ex.StackTrace;
        CommonData.logInstance.Debug(str);
      }
    }

    /// <summary>
    /// Keeps the order pane's visible tab in step with the selected order item: G301 maps to index
    /// 0, G303 to 1 and G305 to 2. Nothing happens while orderPane is null.
    /// </summary>
    private void G301_IsSelectedChanged(object sender, EventArgs e)
    {
      try
      {
        if (this.G301WinItem.IsSelected)
        {
          if (this.orderPane != null)
          {
            this.orderPane.SelectedContentIndex = 0;
          }
        }
      }
      catch (Exception ex)
      {
        string str = "Message:" + ex.Message
                    + "\nSource:" + ex.Source
                    + "\nStackTrace:" + ex.StackTrace;
        CommonData.logInstance.Debug(str);
      }
    }

    /// <summary>
    /// Same as G301_IsSelectedChanged, selecting tab index 1.
    /// </summary>
    private void G303_IsSelectedChanged(object sender, EventArgs e)
    {
      try
      {
        if (this.G303WinItem.IsSelected)
        {
          if (this.orderPane != null)
          {
            this.orderPane.SelectedContentIndex = 1;
          }
        }
      }
      catch (Exception ex)
      {
        string str = "Message:" + ex.Message
                    + "\nSource:" + ex.Source
                    + "\nStackTrace:" + ex.StackTrace;
        CommonData.logInstance.Debug(str);
      }
    }

    /// <summary>
    /// Same as G301_IsSelectedChanged, selecting tab index 2.
    /// </summary>
    private void G305_IsSelectedChanged(object sender, EventArgs e)
    {
      try
      {
        if (this.G305WinItem.IsSelected)
        {
          if (this.orderPane != null)
          {
            this.orderPane.SelectedContentIndex = 2;
          }
        }
      }
      catch (Exception ex)
      {
        string str = "Message:" + ex.Message
                    + "\nSource:" + ex.Source
                    + "\nStackTrace:" + ex.StackTrace;
        CommonData.logInstance.Debug(str);
      }
    }

    /// <summary>
    /// Hides menu items not offered for the configured version or branch type, then reapplies the
    /// font's skin and the statistics flag from CommonData. The checks are independent, so version
    /// "2.5" with branch "02" hides both sets.
    /// </summary>
    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      try
      {
       
        if (CommonData.version == "2.5")
        {
          G201WinMenuItem.Visibility = Visibility.Hidden;
          G202WinMenuItem.Visibility = Visibility.Hidden;
          G203WinMenuItem.Visibility = Visibility.Hidden;
          G204WinMenuItem.Visibility = Visibility.Hidden;
          G501WinMenuItem.Visibility = Visibility.Hidden;
          G541WinMenuItem.Visibility = Visibility.Hidden;
          G521WinMenuItem.Visibility = Visibility.Hidden;
          G506WinMenuItem.Visibility = Visibility.Hidden;
        }
        if (CommonData.branchType == "01")
        {
          G201WinMenuItem.Visibility = Visibility.Hidden;
          G202WinMenuItem.Visibility = Visibility.Hidden;
          G203WinMenuItem.Visibility = Visibility.Hidden;
          G204WinMenuItem.Visibility = Visibility.Hidden;
        }
        if (CommonData.branchType == "02")
        {
          G418WinMenuItem.Visibility = Visibility.Hidden;
          G205WinMenuItem.Visibility = Visibility.Hidden;
          G507WinMenuItem.Visibility = Visibility.Hidden;
        }
        // Each font size has its own skin, always with the VS2010 docking theme: small uses
        // skin2's Tag, medium skin3's and large skin4's. These pairs match what the font menu
        // handlers store in SkinString.
        if(CommonData.fontsize== "s")
        {
          font1MenuItem.IsChecked = true;
          ApplySkinFromMenuItem(skin2MenuItem);
          this.dockingManager.Theme = new Xceed.Wpf.AvalonDock.Themes.VS2010Theme();
        }
        else if(CommonData.fontsize == "m")
        {
          font2MenuItem.IsChecked = true;
          ApplySkinFromMenuItem(skin3MenuItem);
          this.dockingManager.Theme = new Xceed.Wpf.AvalonDock.Themes.VS2010Theme();
        }
        else if(CommonData.fontsize == "l")
        {
          font3MenuItem.IsChecked = true;
          ApplySkinFromMenuItem(skin4MenuItem);
          this.dockingManager.Theme = new Xceed.Wpf.AvalonDock.Themes.VS2010Theme();
        }
        // Any value other than "on" counts as off and clears CommonData.CjOnlineFlg.
        if(CommonData.tjUpdate=="on")
        {
          cjlstjMenuItem.IsChecked = true;
          CommonData.CjOnlineFlg = true;
        }
        else
        {
          cjlstjMenuItem.IsChecked = false;
          CommonData.CjOnlineFlg = false;
        }


      }
      catch (Exception ex)
      {
        string str = "Message:" + ex.Message
                    + "\nSource:" + ex.Source
                    + "\nStackTrace:" + ex.StackTrace;
        CommonData.logInstance.Debug(str);
      }
    }

    private void skin2MenuItem_Click(object sender, RoutedEventArgs e)
    {

    }

    /// <summary>
    /// Switches to the small font: unchecks the other two font items, applies skin2, sets the
    /// order-window line margins at 29 pixels per row, then stores fontsize and SkinString and
    /// saves the config.
    /// </summary>
    private void font1MenuItem_Click(object sender, RoutedEventArgs e)
    {
      font1MenuItem.IsChecked = true;
      font2MenuItem.IsChecked = false;
      font3MenuItem.IsChecked = false;
      ApplySkinFromMenuItem(skin2MenuItem);
      this.dockingManager.Theme = new Xceed.Wpf.AvalonDock.Themes.VS2010Theme();
      CommonData.G301WinObj.line.Margin = new Thickness(0, 29 * (CommonData.gearNum+1), 0, 0);
      CommonData.G303WinObj.line.Margin = new Thickness(0, 29 * (CommonData.gearNum+1), 0, 0);
      CommonData.G305WinObj.line.Margin = new Thickness(0, 29 * (CommonData.gearNum+1), 0, 0);
      CommonData.fontsize = "s";
      CommonData.SkinString = "skin2";
      versioncfgSave();
    }
    /// <summary>
    /// Rewrites cfg/versionConfig.ini with four key=value lines: price (from gearNum), layout, font
    /// and tjUpdate. FileMode.Create truncates any old content, so every call writes the whole file
    /// from the current CommonData values.
    /// </summary>
    public void versioncfgSave()
    {
      try
      {
        string cfgpath = "cfg/versionConfig.ini";

        if (!File.Exists(cfgpath))
        {
          FileStream fs5 = File.Create(cfgpath);
          fs5.Close();
        }
        FileStream fs1 = new FileStream(cfgpath, FileMode.Create, FileAccess.ReadWrite);//可进行读写  
        StreamWriter sw = new StreamWriter(fs1, Encoding.Default);
        string str = "price=" + CommonData.gearNum.ToString();
        string str1 = "layout="+CommonData.layout;
        string str2 = "font="+CommonData.fontsize;
        string str3 = "tjUpdate=" + CommonData.tjUpdate;

        sw.WriteLine(str);
        sw.WriteLine(str1);
        sw.WriteLine(str2);
        sw.WriteLine(str3);
        sw.Flush();
        sw.Close();


      }
      catch (Exception ex)
      {
        string str = "Message:" + ex.Message
                    + "\nSource:" + ex.Source
                    + "\nStackTrace:" + ex.StackTrace;
        CommonData.logInstance.Debug(str);
      }
    }

    /// <summary>
    /// Medium font: skin3 and 33 pixels per row; with gearNum 5 the line margin is 33 * 6 = 198.
    /// </summary>
    private void font2MenuItem_Click(object sender, RoutedEventArgs e)
    {
      font2MenuItem.IsChecked = true;
      font1MenuItem.IsChecked = false;
      font3MenuItem.IsChecked =false;
      ApplySkinFromMenuItem(skin3MenuItem);
      this.dockingManager.Theme = new Xceed.Wpf.AvalonDock.Themes.VS2010Theme();
      CommonData.G301WinObj.line.Margin = new Thickness(0, 33 * (CommonData.gearNum + 1), 0, 0);
      CommonData.G303WinObj.line.Margin = new Thickness(0, 33 * (CommonData.gearNum + 1), 0, 0);
      CommonData.G305WinObj.line.Margin = new Thickness(0, 33 * (CommonData.gearNum + 1), 0, 0);
      CommonData.fontsize = "m";
      CommonData.SkinString = "skin3";
      versioncfgSave();
    }

    /// <summary>
    /// Large font: skin4 and 38 pixels per row; with gearNum 5 the line margin is 38 * 6 = 228.
    /// </summary>
    private void font3MenuItem_Click(object sender, RoutedEventArgs e)
    {
      font3MenuItem.IsChecked = true;
      font2MenuItem.IsChecked = false;
      font1MenuItem.IsChecked = false;
      ApplySkinFromMenuItem(skin4MenuItem);
      this.dockingManager.Theme = new Xceed.Wpf.AvalonDock.Themes.VS2010Theme();
      CommonData.G301WinObj.line.Margin = new Thickness(0, 38 * (CommonData.gearNum + 1), 0, 0);
      CommonData.G303WinObj.line.Margin = new Thickness(0, 38 * (CommonData.gearNum + 1), 0, 0);
      CommonData.G305WinObj.line.Margin = new Thickness(0, 38 * (CommonData.gearNum + 1), 0, 0);
      CommonData.fontsize = "l";
      CommonData.SkinString = "skin4";
      versioncfgSave();
    }

    /// <summary>
    /// Toggles the statistics update setting by flipping the item's check state, mirroring it into
    /// CommonData.CjOnlineFlg and into the saved tjUpdate value, "on" or "off". Exceptions are
    /// discarded without logging.
    /// </summary>
    private void cjlstjMenuItem_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        if (cjlstjMenuItem.IsChecked == true)
        {
          cjlstjMenuItem.IsChecked = false;
          CommonData.CjOnlineFlg = false;
          CommonData.tjUpdate = "off";
        }
        else
        {
          cjlstjMenuItem.IsChecked = true;
          CommonData.CjOnlineFlg = true;
          CommonData.tjUpdate = "on";
        }
       
        versioncfgSave();
      }
      catch (Exception ex)
      {

      }

    }

  }
}
