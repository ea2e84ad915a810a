/*
 * The main window holds a status panel and one of two layouts, picked by CommonData.layout. The
 * value "c" builds mainUI2 with the G999 and G333 panels. Any other value builds mainUI1 with the
 * G301, G303 and G305 panels. Both layouts also get the BG30, BG36 and BG40 panels. The layout is
 * built in the constructor and built again before the window is shown if CommonData.layout has
 * changed since. Closing is always turned into the C002 dialog, and mainExit ends the process.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace cylavio
{
    /// <summary>
    /// 主窗口：登录成功后显示，按版式放入标准版（mainUI1）或经典版（mainUI2）
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Holds the layout value the current UI was built for, so OnSourceInitialized rebuilds
        /// only when it differs.
        /// </summary>
        private string builtLayout;

        /// <summary>
        /// 登录回报要用到状态栏和退出窗口，所以主窗口在登录前建好
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            try
            {
                statusHost.Content = new BGStatusWin();
                buildLayout();
            }
            catch (Exception ex)
            {
                CommonData.logInstance.Debug("Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// 登录窗口上改了版式时，显示前按新版式重建
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            try
            {
                // A rebuild makes new panel instances and replaces uiHost's content and the
                // matching CommonData.mui1 or mui2 reference.
                if (builtLayout != CommonData.layout)
                {
                    buildLayout();
                }
            }
            catch (Exception ex)
            {
                CommonData.logInstance.Debug("Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// 交易和报单面板须先于 mainUI1/mainUI2 创建，它们的构造函数要用到
        /// </summary>
        private void buildLayout()
        {
            builtLayout = CommonData.layout;
            BG30Win bg30 = new BG30Win();
            BG36Win bg36 = new BG36Win();
            BG40Win bg40 = new BG40Win();
            // Only the exact value "c" picks the classic layout; empty, null or any other value
            // falls through to mainUI1.
            if (CommonData.layout == "c")
            {
                G999Win g999 = new G999Win();
                G333Win g333 = new G333Win();
                mainUI2 ui = new mainUI2();
                ui.G999WinItem.Content = g999;
                ui.G333WinItem.Content = g333;
                ui.BG30Item.Content = bg30;
                ui.BG36Item.Content = bg36;
                ui.BG40Item.Content = bg40;
                CommonData.mui2 = ui;
                uiHost.Content = ui;
            }
            else
            {
                G301Win g301 = new G301Win();
                G303Win g303 = new G303Win();
                G305Win g305 = new G305Win();
                mainUI1 ui = new mainUI1();
                ui.G301WinItem.Content = g301;
                ui.G303WinItem.Content = g303;
                ui.G305WinItem.Content = g305;
                ui.BG30Item.Content = bg30;
                ui.BG36Item.Content = bg36;
                ui.BG40Item.Content = bg40;
                CommonData.mui1 = ui;
                uiHost.Content = ui;
            }
        }

        /// <summary>
        /// 关闭主窗口即退出登录（C002）
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The close is cancelled before the dialog opens, so the window stays open even if
            // showing the dialog throws.
            e.Cancel = true;
            try
            {
                CommonData.C002WinObj.ShowDialog();
            }
            catch (Exception ex)
            {
                CommonData.logInstance.Debug("Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// 退出登录或失去连接后结束程序
        /// </summary>
        public static void mainExit()
        {
            // STT is stopped before Environment.Exit(0) ends the whole process with exit code 0.
            CommonData.STT.Stop();
            Environment.Exit(0);
        }
    }
}
