/*
 * Builds the main trading screen and routes its menu commands. The constructor sizes the dock
 * panels from the screen resolution and the saved skin and font settings. It also hooks one routed
 * handler for every menu click and one for every button click inside mainGrid, and loads two
 * GB2312 ini files: one sets the market-info grid's columns, the other fills
 * CommonData.ConcodHandNum. A menu click is dispatched by its item's name prefix. The first seven
 * characters pick a static "<prefix>Obj" field on CommonData by reflection, and that object is
 * either shown as a modal window or wrapped in a floating LayoutAnchorable cached under the first
 * four characters. The font items switch skin, theme and the G999 line margin, then rewrite
 * cfg/versionConfig.ini; most methods log exceptions to CommonData.logInstance instead of
 * rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Xceed.Wpf.AvalonDock.Layout;
using System.Windows.Threading;
using System.Reflection;
using System.IO;

namespace cylavio
{
    /// <summary>
    /// mainUI2.xaml 的交互逻辑
    /// </summary>
    public partial class mainUI2 : UserControl
    {   
        /// <summary>
        /// Every column the BG01 market-info grid had before reordering, kept so columns can still
        /// be found by header after the grid's own collection is cleared.
        /// </summary>
        private List<DataGridColumn> mktinfList;
        /// <summary>
        /// The subset of mktinfList to show, in the order the names appear in cfg/condis.ini.
        /// </summary>
        private List<DataGridColumn> displayList;
        /// <summary>
        /// Refers to CommonData.BG01WinObj.mifp_miflst, the grid whose columns initMktinfColumn
        /// rearranges.
        /// </summary>
        private DataGrid syscfgGrid;
        /// <summary>
        /// Screen position that getfloatingRect writes and MenuItem_Click reads for a new floating
        /// pane, so getfloatingRect must run before the pane's FloatingTop and FloatingLeft are
        /// set.
        /// </summary>
        public Point subWinLocation = new Point();
        public LayoutAnchorable anchorable = new LayoutAnchorable();
       
        public mainUI2()
        {   
            try
            {
                // InitializeComponent must come first because initWindow and the steps below use
                // the named XAML elements it creates.
                this.InitializeComponent();
                this.initWindow();
                //交易区高度
                //字体调整后的行走线到不同的Margin
                if (CommonData.fontsize == "s")
                {
                    // The line's top margin is row height times gearNum + 1; for example, gearNum
                    // 5 with small font gives 29 * 6 = 174. A fontsize other than s, m or l leaves
                    // the margin unchanged.
                    CommonData.G999WinObj.line.Margin = new Thickness(0, (29 * (CommonData.gearNum + 1)), 0, 0);
                } else if (CommonData.fontsize == "m")
                {
                    CommonData.G999WinObj.line.Margin = new Thickness(0, (33 * (CommonData.gearNum + 1)), 0, 0);
                } else if(CommonData.fontsize == "l")
                {
                    CommonData.G999WinObj.line.Margin = new Thickness(0, (38 * (CommonData.gearNum + 1)), 0, 0);
                }
                // Publishes this control's layout pane through CommonData so other code reaches
                // the same pane that MenuItem_Click adds floating windows to.
                CommonData.ldp = this.ldp1;
                // Registering on mainGrid catches Click events bubbling up from any menu item or
                // button inside it, so one handler serves every item without per-item wiring.
                this.mainGrid.AddHandler(MenuItem.ClickEvent, new RoutedEventHandler(this.MenuItem_Click));
                this.mainGrid.AddHandler(Button.ClickEvent,new RoutedEventHandler(this.Button_Click));
                // The C002 window is created hidden here so the instance exists before
                // MenuItem_Click shows it modally through its CommonData field.
                CommonData.C002WinObj = new C002Win();
                CommonData.C002WinObj.Hide();
                CommonData.C002WinObj.loginstatus.Content = "当前登录状态：已登录";
                // One relative-URI bitmap is shared by all three signal images, setting every
                // status dot to the same image after login.
                BitmapImage bitmap = new BitmapImage(new Uri("Resources/images/greendot.png", UriKind.Relative));
                CommonData.BGStatusWinWinObj.sgn1.Source = bitmap;
                CommonData.BGStatusWinWinObj.sgn2.Source = bitmap;
                CommonData.BGStatusWinWinObj.sgn3.Source = bitmap;
                CommonData.BGStatusWinWinObj.sysmod_usr_lgnstalbl.Text = "登录成功";
                CommonData.BGStatusWinWinObj.sysmod_usr_traderid.Text = CommonData.userName;
                this.initMktinfColumn();
                this.initConcodHandNum();
            }
            catch (Exception ex)
            {
                // A single try wraps the whole constructor, so an exception at any step skips all
                // the steps after it, such as the handler registration or the ini loading.
                string loginfo = "Message:" + ex.Message + 
                               "\nSource:" + ex.Source +
                               "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(loginfo);
            }
            
        }
            
        /// <summary>
        /// Reads only the first line of cfg/condis.ini as comma-separated column headers and keeps
        /// the grid columns whose trimmed header matches, in the file's order. For example, "Bid,
        /// Ask" against columns Ask, Bid, Vol leaves Bid then Ask, with Vol dropped. Names that
        /// match no column are ignored. An empty file gives a null line, so Split throws before the
        /// grid is cleared and the original columns stay.
        /// </summary>
        public void initMktinfColumn()
        {
            try
            {
                string iniPath = "cfg/condis.ini";
                mktinfList = new List<DataGridColumn>();
                syscfgGrid = CommonData.BG01WinObj.mifp_miflst;
                // The columns are copied out first because Columns.Clear further down empties the
                // grid's own collection, and the copies are what gets re-added.
                foreach (DataGridColumn dgc in syscfgGrid.Columns)
                {
                    mktinfList.Add(dgc);
                }
                StreamReader sr = new StreamReader(iniPath, System.Text.Encoding.GetEncoding("gb2312"));
                string line = sr.ReadLine();
                string[] spstr = line.Split(new char[] { ',' });
                sr.Close();
                displayList = new List<DataGridColumn>();
                for (int j = 0; j < spstr.Length; j++)
                {
                    for (int i = 0; i < mktinfList.Count; i++)
                    {
                        string dgchstr = spstr[j];
                        // Headers are compared as text after ToString, so only the visible header
                        // string matters, and a null Header throws and is logged.
                        if (mktinfList[i].Header.ToString().Trim() == dgchstr.Trim())
                        {
                            DataGridColumn removeColumn = mktinfList[i];
                            displayList.Add(removeColumn);
                            // Only the first column with a matching header is taken for each name.
                            break;
                        }                        
                    }
                }
                // Clearing and re-adding makes the grid's column order follow displayList exactly.
                syscfgGrid.Columns.Clear();
                foreach (DataGridColumn dg in displayList)
                {
                    syscfgGrid.Columns.Add(dg);
                }
                
            }
            catch (Exception ex)
            {
                string loginfo = "Message:" + ex.Message +
                               "\nSource:" + ex.Source +
                               "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(loginfo);
            }
        }

        /// <summary>
        /// Each line of cfg/concodHandNum.ini is split on '=' into a name and a value. Lines
        /// without '=' are skipped, and anything after a second '=' is dropped, so "AB=10=x" stores
        /// AB -&gt; "10". Keys and values are stored as untrimmed strings. An exception stops
        /// reading at that line, and entries already added stay.
        /// </summary>
        public void initConcodHandNum()
        {
            try
            {
                string resPath = "cfg/concodHandNum.ini";
                StreamReader sr = new StreamReader(resPath, System.Text.Encoding.GetEncoding("gb2312"));
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    string[] spstr = line.Split(new char[] { '=' });
                    if (spstr.Length < 2)
                        continue;
                    string conName = spstr[0];
                    string handNum = spstr[1];
                    CommonData.ConcodHandNum.Add(conName, handNum);
                }
            }
            catch (Exception ex)
            {
                string loginfo = "Message:" + ex.Message +
                               "\nSource:" + ex.Source +
                               "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(loginfo);
            }
        }

        /// <summary>
        /// Sets up menu check marks, skin, dock theme, statistics toggle and dock proportions from
        /// CommonData settings and the primary screen size. It runs from the constructor before
        /// Loaded.
        /// </summary>
        private void initWindow() 
        {
            try
            {   
                //字体相关
                if (CommonData.SkinString.Equals("skin1"))
                {   
                    //刚进来时字体加载
                    this.skin1MenuItem.IsChecked = true;
                    // Only skin1 and skin2 set check marks and a theme here. The skin3 and skin4
                    // values saved by the font items leave both untouched, and the font block
                    // below applies a skin in every case.
                    this.skin2MenuItem.IsChecked = false;
                    this.ApplySkinFromMenuItem(this.skin1MenuItem);
                    this.dockingManager.Theme = new Xceed.Wpf.AvalonDock.Themes.MetroTheme();
                }
                else if (CommonData.SkinString.Equals("skin2"))
                {
                    this.skin1MenuItem.IsChecked = false;
                    this.skin2MenuItem.IsChecked = true;
                    this.ApplySkinFromMenuItem(this.skin2MenuItem);
                    this.dockingManager.Theme = new Xceed.Wpf.AvalonDock.Themes.VS2010Theme();
                }
                //刚进来时图表字体加载
                if (CommonData.fontsize == "s")
                {
                    // The font branch runs after the skin branch, so its skin is the last one
                    // applied in this method. Any fontsize other than s or m, including an empty
                    // one, falls to skin4.
                    ApplySkinFromMenuItem(skin2MenuItem);
                }
                else if (CommonData.fontsize == "m")
                {
                    ApplySkinFromMenuItem(skin3MenuItem);
                }
                else
                {
                    ApplySkinFromMenuItem(skin4MenuItem);
                }

                //是否成交统计
                if (CommonData.tjUpdate == "on")
                {
                    // Only the exact string "on" enables trade statistics; any other value,
                    // including null, turns it off.
                    cjlstjMenuItem.IsChecked = true;
                    CommonData.CjOnlineFlg = true;
                }
                else
                {
                    cjlstjMenuItem.IsChecked = false;
                    CommonData.CjOnlineFlg = false;
                }

                //屏幕分辨率小于1200时TOP菜单部分宽度改变
                double swidth = SystemParameters.PrimaryScreenWidth;
                // Screens 1000 to 1199 pixels wide get 160-wide top menus, narrower ones 120, and
                // 1200 or wider keep the XAML widths.
                if (swidth >= 1000 && swidth < 1200)
                {
                    mainMenuItemLogin.Width = 160;
                    mainMenuItemSel.Width = 160;
                    mainMenuItemAbout.Width = 160;
                    selredMenuRoot.Width = 160;
                }
                else if (swidth < 1000)
                {
                    mainMenuItemLogin.Width = 120;
                    mainMenuItemSel.Width = 120;
                    mainMenuItemAbout.Width = 120;
                    selredMenuRoot.Width = 120;
                }

                //根据分辨率调整布局
                double swidth1 = SystemParameters.PrimaryScreenWidth;
                double sheight1 = SystemParameters.PrimaryScreenHeight;
                GridLength leftcontentlen = new GridLength(0);
                GridLength rightbottomlen = new GridLength(0);
                if (swidth1 < 1600)
                {
                    leftcontentlen = new GridLength(250);
                }
                else if(swidth1 >= 1600)
                {
                    leftcontentlen = new GridLength(400);
                }
                if (sheight1 <= 800)
                {
                    rightbottomlen = new GridLength(350);
                }
                else if (sheight1 > 800)
                {
                    rightbottomlen = new GridLength(370);
                }
                // The dock sizes are star weights, so only their ratios matter. On a 1920x1080
                // screen, Panel1 520* and Panel2 560* split the height 520:560, and Group2 gets
                // 1920 - 665 = 1255* beside Group1 at 245* and Group4 at 420*.
                GridLength panel1 = new GridLength(520, GridUnitType.Star);
                this.Panel1.DockHeight = panel1;
                int panel2len = (int)sheight1 - 520;
                GridLength panel2 = new GridLength(panel2len, GridUnitType.Star);                    
                this.Panel2.DockHeight = panel2;
                int group2len = (int)swidth1 - 665;
                this.Group2.DockWidth = new GridLength(group2len, GridUnitType.Star);
                this.Group1.DockWidth = new GridLength(245, GridUnitType.Star);
                this.Group4.DockWidth = new GridLength(420, GridUnitType.Star);
            }
            catch (Exception ex)
            {
                string loginfo = "Message:" + ex.Message +
                               "\nSource:" + ex.Source +
                               "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(loginfo);
            }

        }

        /// <summary>
        /// 从菜单栏字体
        /// </summary>
        /// <param name="item"></param>
        private void ApplySkinFromMenuItem(MenuItem item)
        {
            // The menu item's Tag holds a relative skin URI that App.ApplySkin loads. A null Tag
            // makes the Uri constructor throw ArgumentNullException, which is logged here.
            try
            {
                string tag = item.Tag as string;
                Uri skinUri = new Uri(tag, UriKind.Relative);
                ((App)Application.Current).ApplySkin(skinUri);
            }
            catch (Exception ex)
            {
                string loginfo = "Message:" + ex.Message +
                               "\nSource:" + ex.Source +
                               "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(loginfo);
            }
        }
        
        //加载菜单栏options
        public void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Because the handler sits on mainGrid, e.Source is the clicked MenuItem. Its name
                // prefix selects the module: "G418WinMenuItem" gives "G418Win", which looks up
                // CommonData.G418WinObj, and "G418", which keys the pane and title maps. Names
                // shorter than seven characters throw in Substring and are logged.
                MenuItem itemclick = e.Source as MenuItem;
                //模块名
                string transNameWin = itemclick.Name.Substring(0, 7);
                string fonttest = itemclick.Name.Substring(0, 4);
                // The about item only shows the version box and opens no module.
                if (transNameWin == "aboutWn")
                {
                    MessageBox.Show("黄金通3.1二级交易系统客户端V" + CommonData.clientVersion + "\nAPI版本1.3.0 GEMS-3"  + "\n版权所有2018 示例软件有限公司");
                    return;
                }
                //字体或详情请求查询不需处理
                if (fonttest.Contains("font")
                    || transNameWin.Contains("cjlstj"))
                {                 
                    // Font items and the trade-statistics item are left to their dedicated
                    // handlers further down. "cjlstj" is six characters, so it fits inside the
                    // seven-character prefix.
                    return;
                }       
                Type type = typeof(CommonData);
                // GetField with no binding flags finds only public fields, static or instance, and
                // returns null when no field has that name.
                FieldInfo tClassObj = type.GetField(transNameWin+"Obj");
                if (transNameWin.Contains("maxmkt"))
                {
                    // The maximize item floats the BG01 document at the full work-area size from
                    // the top-left corner instead of opening a module.
                    this.BG01Doc.FloatingWidth = SystemParameters.WorkArea.Width;
                    this.BG01Doc.FloatingHeight = SystemParameters.WorkArea.Height;
                    this.BG01Doc.FloatingLeft = 0;
                    this.BG01Doc.FloatingTop = 0;
                    this.BG01Doc.Float();
                    return ;
                }
                else if (!transNameWin.Contains("syscfg") &&
                        !transNameWin.Contains("skin1") && !transNameWin.Contains("skin2"))
                {
                    // syscfg and skin items may go on without a CommonData field; every other item
                    // needs one.
                    if (tClassObj == null)
                    {
                        MessageBox.Show("没有找到对应的操作模块！","提示");
                        return;
                    }
                }
                   
                object tClasssubop;
                // Skin items clear both check marks, apply the clicked item's skin through
                // OriginalSource, check it, and pick the matching dock theme.
                if (transNameWin.Contains("skin1") || transNameWin.Contains("skin2"))
                {
                    this.skin1MenuItem.IsChecked = false;
                    this.skin2MenuItem.IsChecked = false;
                    MenuItem origin = e.OriginalSource as MenuItem;
                    this.ApplySkinFromMenuItem(origin);
                    origin.IsChecked = true;
                    if(transNameWin.Contains("skin1"))
                    {
                        this.dockingManager.Theme = new Xceed.Wpf.AvalonDock.Themes.MetroTheme();
                    }
                    else if (transNameWin.Contains("skin2"))
                    {
                        this.dockingManager.Theme = new Xceed.Wpf.AvalonDock.Themes.VS2010Theme();
                    }
                    return;
                }                                       
                // Passing null to GetValue reads a static field, so the module objects are single
                // shared instances held on CommonData.
                tClasssubop = tClassObj.GetValue(null);
                string type_str = tClasssubop.GetType().ToString();
                // The module's runtime type name decides its display. These matches are Windows
                // shown modally, and the handler waits until the dialog closes.
                if (type_str.Contains("signin") || type_str.Contains("syslnd"))
                {
                    ((Window)tClasssubop).ShowDialog();
                    return;   //不在tab菜单上显示的界面
                }
                if (type_str.Contains("sysext") || type_str.Contains("C002"))
                {
                    ((Window)tClasssubop).ShowDialog();
                    return;   //不在tab菜单上显示的界面
                }       
                
                // A module opened before is reused. A pane closed through Hiding is re-added to
                // ldp1 before floating, and a visible one is just floated again, so each prefix
                // maps to at most one pane.
                if (CommonData.LayoutAnchorableMap.ContainsKey(fonttest))
                {
                    LayoutAnchorable la = CommonData.LayoutAnchorableMap[fonttest];
                    if (la.IsHidden)
                    {
                        this.ldp1.Children.Add(la);
                        la.Float();                        
                    }
                    else
                    {
                        la.Float();
                    }

                    return;
                }               
                    //创建悬浮窗
                    Rectangle floatRectanglr = new Rectangle();
                    // getfloatingRect also sets subWinLocation, so it must run before FloatingTop
                    // and FloatingLeft are assigned below.
                    floatRectanglr = getfloatingRect(type_str);
                    LayoutAnchorable anchor = new LayoutAnchorable();
                    Grid ui_grid = new Grid();
                    ui_grid.Name = "";
                    ui_grid.VerticalAlignment = VerticalAlignment.Top;
                    ui_grid.HorizontalAlignment = HorizontalAlignment.Left;
                    // The module is wrapped in a Grid because anchorable_Hiding reads the module
                    // back as the Grid's first child. A module that is not a UserControl is added
                    // as null.
                    ui_grid.Children.Add(tClasssubop as UserControl);
                    anchor.Content = ui_grid;
                    anchor.Title = "";
                    // The title comes from transTitleMap under the four-character key, or stays
                    // empty.
                    if (CommonData.transTitleMap.ContainsKey(fonttest))
                    {
                        anchor.Title = CommonData.transTitleMap[fonttest];

                    }
                    anchor.FloatingWidth = floatRectanglr.Width;
                    anchor.FloatingHeight = floatRectanglr.Height;
                    anchor.FloatingTop = (double)subWinLocation.Y;
                    anchor.FloatingLeft = (double)subWinLocation.X;               
                    this.ldp1.Children.Add(anchor);
                    // Caching the pane under the four-character key is what sends the next click
                    // for this module down the reuse branch above.
                    CommonData.LayoutAnchorableMap.Add(fonttest, anchor);
                    anchor.Float();
                    // The Hiding handler is attached only to panes created here, once per pane,
                    // since later clicks reuse the cached pane.
                    anchor.Hiding += new EventHandler<System.ComponentModel.CancelEventArgs>(anchorable_Hiding);
                
            }
            catch (Exception ex)
            {
                string loginfo = "Message:" + ex.Message +
                               "\nSource:" + ex.Source +
                               "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(loginfo);
            }
           
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The exact type-name check means only plain Button instances pass, and classes
                // derived from Button are ignored.
                if (e.OriginalSource.GetType().ToString() != "System.Windows.Controls.Button")
                    return;
                //客户定单查询按钮
                if (((Button)e.OriginalSource).Name == "seatCusSelBtn")
                {
                    // The seat customer order button is forwarded by raising MenuItem.ClickEvent
                    // on G418WinMenuItem. The event bubbles to mainGrid's handler with
                    // G418WinMenuItem as Source, so MenuItem_Click opens the G418 module as if
                    // that menu item had been clicked.
                    MouseButtonEventArgs args = new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left);
                    args.RoutedEvent = MenuItem.ClickEvent;
                    G418WinMenuItem.RaiseEvent(args);
                }
            }
            catch (Exception ex)
            {
                string loginfo = "Message:" + ex.Message +
                               "\nSource:" + ex.Source +
                               "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(loginfo);
            }
        }

       /// <summary>
       /// 根据交易界面取得悬浮窗大小并计算其位置
       /// </summary>
       /// <param name="transName"></param>
       /// <returns></returns>
        public Rectangle getfloatingRect(string transName)
        {
            // The 498 by 1010 default is set before the try, so a caught exception still returns a
            // usable size.
            Rectangle floating = new Rectangle();
            floating.Height = 498;
            floating.Width = 1010;
            try
            {                
                double swidth = SystemParameters.PrimaryScreenWidth;
                double sheight = SystemParameters.PrimaryScreenHeight;
                // Sizes are matched by substring of the module's type name, and the first matching
                // branch wins; for example, a name containing both "maksta" and "syscfg" gets 155
                // by 530.
                if (transName.Contains("maksta"))
                {    
                    floating.Height = 155;
                    floating.Width = 530;
                }
                else if (transName.Contains("sctsme") || transName.Contains("jyspub"))
                {
                    floating.Height = 520;
                    floating.Width = 785;
                }
                else if (transName.Contains("C003Win"))
                {
                    floating.Height = 265;
                    floating.Width = 450;
                }
                else if(transName.Contains("xhyexe"))
                {
                    floating.Height = 420;
                    floating.Width = 510;
                }
                else if(transName.Contains("syscfg"))
                {
                    floating.Height = 500;
                    floating.Width = 490;
                }
                else if (transName.Contains("G205Win"))
                {
                    floating.Height = 300;
                    floating.Width = 800;
                }
                else if (transName.Contains("G404Win"))
                {
                    floating.Height = 300;
                    floating.Width = 770;
                }
                else if (transName.Contains("G412Win"))
                {
                    floating.Height = 650;
                    floating.Width = 1010;
                }
                else
                {
                    floating.Height = 498;
                    floating.Width = 1010;
                }
                // Centers the pane on the primary screen. On 1920x1080 with the 155 by 530 size, X
                // = (1920 - 530) / 2 = 695 and Y = (1080 - 155) / 2 = 462.5. If the pane is as
                // large as or larger than the screen in either dimension, the fixed position 150,
                // 80 is used instead.
                swidth = (swidth - floating.Width) / 2;
                sheight = (sheight - floating.Height) / 2;
                if (swidth > 0 && sheight > 0)
                {
                    subWinLocation.X = swidth;
                    subWinLocation.Y = sheight;
                }
                else
                {
                    subWinLocation.X = 150;
                    subWinLocation.Y = 80;
                }
            }
            catch (Exception ex)
            {
                string loginfo = "Message:" + ex.Message +
                               "\nSource:" + ex.Source +
                               "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(loginfo);
            }
            return floating;
        }

        private void anchorable_Hiding(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Relies on the Grid wrapper built in MenuItem_Click: the module is the wrapper's
                // first child, and the first four letters of its type name identify it. Type names
                // shorter than four characters throw and are logged.
                LayoutAnchorable la = (LayoutAnchorable)sender;
                Grid grid = la.Content as Grid;
                object cur = grid.Children[0];
                string curName = cur.GetType().Name.Substring(0, 4);

                if (curName == "G402")                
                {
                    // For the G402 module, the selection is cleared and the list redrawn through a
                    // synchronous Dispatcher.Invoke, so a reopened pane starts with nothing
                    // selected. The hide is not cancelled, and the pane stays in
                    // LayoutAnchorableMap for reuse.
                    Application.Current.Dispatcher.Invoke(new Action(delegate
                    {
                        CommonData.G402WinObj.selectedItems.Clear();
                        CommonData.G402WinObj.resultList.Items.Refresh();
                    }));  
                   
                }
                // Gives focus back to the main window once the floating pane goes away.
                Application.Current.MainWindow.Activate();
            }
            catch (Exception ex)
            {
                string loginfo = "Message:" + ex.Message +
                               "\nSource:" + ex.Source +
                               "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(loginfo);
            }
        }


        //根据配置显示菜单栏和字体
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Version 2.5 hides eight menu items, and branch type 01 hides four of the same
                // items. The checks are independent, so with both set the union stays hidden;
                // branch 02 hides a different three.
                if (CommonData.version == "2.5")               //二级现货屏蔽相应菜单栏
                {
                    G201WinMenuItem.Visibility = Visibility.Collapsed;
                    G202WinMenuItem.Visibility = Visibility.Collapsed;
                    G203WinMenuItem.Visibility = Visibility.Collapsed;
                    G204WinMenuItem.Visibility = Visibility.Collapsed;
                    G501WinMenuItem.Visibility = Visibility.Collapsed;
                    G541WinMenuItem.Visibility = Visibility.Collapsed;
                    G521WinMenuItem.Visibility = Visibility.Collapsed;
                    G506WinMenuItem.Visibility = Visibility.Collapsed;
                }
                if (CommonData.branchType == "01")              //公司端屏蔽相应菜单栏
                {
                    G201WinMenuItem.Visibility = Visibility.Collapsed;
                    G202WinMenuItem.Visibility = Visibility.Collapsed;
                    G203WinMenuItem.Visibility = Visibility.Collapsed;
                    G204WinMenuItem.Visibility = Visibility.Collapsed;
                } 
                if (CommonData.branchType == "02")              //营业部屏蔽相应菜单栏
                {
                    G418WinMenuItem.Visibility = Visibility.Collapsed;
                    G205WinMenuItem.Visibility = Visibility.Collapsed;
                    G507WinMenuItem.Visibility = Visibility.Collapsed;
                }
                //字体样式：small,medium,large
                if (CommonData.fontsize == "s")
                {
                    // For s, m and l, Loaded sets VS2010Theme, which replaces the Metro theme
                    // initWindow chose for skin1. Any other fontsize leaves initWindow's theme and
                    // no font item checked.
                    font1MenuItem.IsChecked = true;
                    ApplySkinFromMenuItem(skin2MenuItem);
                    this.dockingManager.Theme = new Xceed.Wpf.AvalonDock.Themes.VS2010Theme();
                }
                else if (CommonData.fontsize == "m")
                {
                    font2MenuItem.IsChecked = true;
                    ApplySkinFromMenuItem(skin3MenuItem);
                    this.dockingManager.Theme = new Xceed.Wpf.AvalonDock.Themes.VS2010Theme();
                }
                else if (CommonData.fontsize == "l")
                {
                    font3MenuItem.IsChecked = true;
                    ApplySkinFromMenuItem(skin4MenuItem);
                    this.dockingManager.Theme = new Xceed.Wpf.AvalonDock.Themes.VS2010Theme();
                }

            }
            catch (Exception ex)
            {
                string loginfo = "Message:" + ex.Message +
                               "\nSource:" + ex.Source +
                               "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(loginfo);
            }
        }

        //字体调整后的行走线到不同的Margin
        private void font1MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The check marks are managed by hand so exactly one font item is checked. The
            // CommonData values change before versioncfgSave because that method writes the
            // current fontsize. SkinString changes only in memory, since versioncfgSave does not
            // write it.
            font1MenuItem.IsChecked = true;
            font2MenuItem.IsChecked = false;
            font3MenuItem.IsChecked = false;
            ApplySkinFromMenuItem(skin2MenuItem);
            this.dockingManager.Theme = new Xceed.Wpf.AvalonDock.Themes.VS2010Theme();      //有些皮肤在小字体下不起好的效果
            // Small font uses 29 pixels per row; with gearNum 5 the line moves to 174.
            CommonData.G999WinObj.line.Margin = new Thickness(0, (29 * (CommonData.gearNum + 1)), 0, 0);             //中心线整体下移...
            CommonData.fontsize = "s";
            CommonData.SkinString = "skin2";
            this.versioncfgSave();
        }

        private void font2MenuItem_Click(object sender, RoutedEventArgs e)
        {
            font2MenuItem.IsChecked = true;
            font1MenuItem.IsChecked = false;
            font3MenuItem.IsChecked = false;
            ApplySkinFromMenuItem(skin3MenuItem);
            this.dockingManager.Theme = new Xceed.Wpf.AvalonDock.Themes.VS2010Theme();      //有些皮肤在小字体下不起好的效果
            // Medium font uses 33 pixels per row, so gearNum 5 puts the line at 198.
            CommonData.G999WinObj.line.Margin = new Thickness(0, (33 * (CommonData.gearNum + 1)), 0, 0);
            CommonData.fontsize = "m";
            CommonData.SkinString = "skin3";
            this.versioncfgSave();
        }

        //字体调整后的行走线到不同的Margin
        private void font3MenuItem_Click(object sender, RoutedEventArgs e)
        {
            font3MenuItem.IsChecked = true;
            font2MenuItem.IsChecked = false;
            font1MenuItem.IsChecked = false;
            ApplySkinFromMenuItem(skin4MenuItem);
            this.dockingManager.Theme = new Xceed.Wpf.AvalonDock.Themes.VS2010Theme();      //有些皮肤在小字体下不起好的效果
            // Large font uses 38 pixels per row, so gearNum 5 puts the line at 228.
            CommonData.G999WinObj.line.Margin = new Thickness(0, (38 * (CommonData.gearNum + 1)), 0, 0);
            CommonData.fontsize = "l";
            CommonData.SkinString = "skin4";
            this.versioncfgSave();
        }

        public void versioncfgSave()
        {
            try
            {
                // Rewrites cfg/versionConfig.ini from the current CommonData values as four
                // key=value lines: price, layout, font and tjUpdate, for example "font=s".
                // FileMode.Create truncates an existing file, so earlier contents are replaced
                // rather than merged. A missing cfg folder throws and is logged.
                string verCfgPath = "cfg/versionConfig.ini";
                if (!File.Exists(verCfgPath))
                {
                    File.Create(verCfgPath).Close();
                }
                FileStream fs = new FileStream(verCfgPath, FileMode.Create, FileAccess.ReadWrite);
                // Encoding.Default is the system's ANSI code page on .NET Framework, unlike the
                // explicit gb2312 used when reading the other ini files.
                StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.Default);
                string priceStr = "price=" + CommonData.gearNum.ToString();
                string layoutStr = "layout=" + CommonData.layout;
                string fonsizeStr = "font=" + CommonData.fontsize;
                string tjupdateStr = "tjUpdate=" + CommonData.tjUpdate;
                sw.WriteLine(priceStr);
                sw.WriteLine(layoutStr);
                sw.WriteLine(fonsizeStr);
                sw.WriteLine(tjupdateStr);
                sw.Flush();
                sw.Close();
            }
            catch (Exception ex)
            {
                string loginfo = "Message:" + ex.Message +
                               "\nSource:" + ex.Source +
                               "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(loginfo);
            }
        }

        /// <summary>
        /// 成交统计菜单项
        /// </summary>
        private void cjlstjMenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The menu check, CjOnlineFlg and tjUpdate flip together so the check mark, the
                // runtime flag and the saved setting agree. Any exception here is swallowed
                // without logging.
                if (cjlstjMenuItem.IsChecked)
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
            catch (Exception)
            {

            }
        }

    }
}
