/*
 * Code-behind for a panel that queries exchange seat funds. The query button maps the chosen seat
 * type to a request parameter, builds a G205 request through DataParse and sends it over
 * CommonData.asyncs. Refresh1 is then called with the reply's status code and message: on failure
 * it shows a prompt, and on success it binds the grid to the first row of CommonData.G205Data.
 * Exceptions in each handler are logged, not rethrown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.AvalonDock.Layout;
using System.Net.Sockets;
using System.Windows.Media.Animation;

namespace cylavio
{
    /// <summary>
    /// G205Win.xaml 的交互逻辑
    /// </summary>
    public partial class G205Win : UserControl
    {
        public G205Win()
        {
            InitializeComponent();
        }

        private void query_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string str = "";
                string strUnpack = "";
                // An empty seat type stops the request. Any text other than the two known types
                // leaves strUnpack empty, and the request is still sent.
                if (seatType.Text == "")
                {
                    MessageBox.Show("请选择席位类型！", "提示");
                    return;
                }

                if (seatType.Text == "自营")
                    strUnpack = "seatType=0";
                else if (seatType.Text == "代理")
                    strUnpack = "seatType=1";
                // The request is built with the "G205" code. The third and fourth arguments are
                // fixed as true and an empty string.
                str = DataParse.getBusinessHead("G205",strUnpack,true,"");
                CommonData.asyncs.Send(str);
            }
            catch (Exception ex)
            {
                string estr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(estr);
            }
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataParse.CloseComponent("G205");
            }
            catch (Exception ex)
            {
                string estr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(estr);
            }
        }
        /// <summary>
        /// 交易所席位资金代码
        /// </summary>
        /// <param name="x39">成功时为8个'0',错误时为错误代码</param>
        /// <param name="x40">为空,得到错误信息，则该值可能不为空</param>
        /// <param name="type">请求代码</param>
        public void Refresh1(string x39, string x40, string type)
        {
            try
            {
                // Success is exactly eight '0' characters. Any other code is treated as a failure.
                if (x39 != "00000000")
                {
                    string arstr = "";
                    // A non-empty x40 message takes priority. Otherwise the code is looked up in
                    // errorInfoDic, and an unknown code leaves the prompt text blank.
                    if (x40 == "")
                    {
                        if (CommonData.errorInfoDic.ContainsKey(x39))
                        {
                            arstr = CommonData.errorInfoDic[x39];
                        }
                    }
                    else
                    {
                        arstr = x40.ToString();
                    }
                    MessageBox.Show("交易所席位资金查询失败: " + arstr, "提示");
                    return;
                }
                else
                {
                    // The DataContext is cleared first so the grid always sees a change and
                    // rebinds. This holds even if the new context would compare equal to the old
                    // one.
                    gd.DataContext = null;
                    // Only the first row of the default view is shown. An empty G205Data throws
                    // here, and the exception is logged by the catch below.
                    gd.DataContext = CommonData.G205Data.DefaultView[0];
                   
                }
            }
            catch (Exception ex)
            {
                string estr = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(estr);
            }
        }

    }
}
