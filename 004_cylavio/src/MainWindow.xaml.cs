using System;
using System.ComponentModel;
using System.Windows;

namespace cylavio
{
    /// <summary>
    /// 主窗口：登录成功后显示，按登录时选择的版式放入标准版（mainUI1）或经典版（mainUI2）
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 首次显示时创建界面；交易、报单和状态栏面板须先于 mainUI1/mainUI2 创建
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            try
            {
                statusHost.Content = new BGStatusWin();
                BG30Win bg30 = new BG30Win();
                BG36Win bg36 = new BG36Win();
                BG40Win bg40 = new BG40Win();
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
            catch (Exception ex)
            {
                CommonData.logInstance.Debug("Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// 关闭主窗口即退出登录（C002）
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = true;
            CommonData.C002WinObj.ShowDialog();
        }

        /// <summary>
        /// 退出登录或失去连接后结束程序
        /// </summary>
        public static void mainExit()
        {
            CommonData.STT.Stop();
            Environment.Exit(0);
        }
    }
}
