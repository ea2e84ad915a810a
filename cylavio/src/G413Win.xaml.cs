/*
 * Implements the customer-information panel for G413. On load it fills the customer picker in the
 * same way as the G405 panel. The query button sends a G413 request for the chosen customer, or
 * for the user's own code on branch "02". Refresh then binds the detail grid to the first row of
 * CommonData.G413Data, or shows a mapped error text when the result code is not the success code.
 */
namespace cylavio
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// G413Win.xaml 的交互逻辑
    /// </summary>
    public partial class G413Win : UserControl
    {
        public G413Win()
        {
            try
            {
                this.InitializeComponent();
            }
            catch (System.Exception exception)
            {
                string Str = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" + exception.StackTrace;
                CommonData.logInstance.Debug(Str);
            }
        }

        /// <summary>
        /// Unlike G405, no customer is required: on branch "01" with an empty picker, or on any
        /// other branch type, the request goes out with an empty body.
        /// </summary>
        private void query_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string str = "";

                string userCode = "";

                if (CommonData.branchType == "01")
                {
                    if (tradeUserCode.Text != "")
                    {
                        userCode = "tradeUserCode=" + tradeUserCode.SelectedValue.ToString();
                    }
                }
                else if (CommonData.branchType == "02")
                {
                    userCode = "tradeUserCode=" + CommonData.UserCode;
                }

                str = DataParse.getBusinessHead("G413", userCode, true, "");

                CommonData.asyncs.Send(str);
            }
            catch (System.Exception exception)
            {
                string Str = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" + exception.StackTrace;
                CommonData.logInstance.Debug(Str);
            }
        }

        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataParse.CloseComponent("G413");
            }
            catch (System.Exception exception)
            {
                string Str = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" + exception.StackTrace;
                CommonData.logInstance.Debug(Str);
            }
        }

        /// <summary>
        /// x39 is the result code; "00000000" is treated as success.
        /// </summary>
        public void Refresh(string x39, string type)
        {
            try
            {
                if (x39 != "00000000")
                {
                    string itemsStr = "";
                    // Codes missing from errorInfoDic still raise the prompt, with an empty
                    // reason.
                    if (CommonData.errorInfoDic.ContainsKey(x39))
                    {
                        itemsStr = CommonData.errorInfoDic[x39];
                    }
                    MessageBox.Show("客户信息查询失败: " + itemsStr, "提示");
                }
                else
                {
                    // Clearing DataContext first makes every binding re-read the data, even when
                    // row 0 is the same row object as before. An empty G413Data makes index 0
                    // throw, which is caught and logged.
                    this.gd.DataContext = null;                    
                    this.gd.DataContext = CommonData.G413Data.DefaultView[0];
                }
            }
            catch (System.Exception exception)
            {
                string Str = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" + exception.StackTrace;
                CommonData.logInstance.Debug(Str);
            }
        }

        /// <summary>
        /// Same picker setup as the G405 panel: G418Data for branch "01", or a single preselected
        /// item with the user's own name for branch "02".
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (CommonData.branchType == "01")
                {
                    this.tradeUserCode.ItemsSource = CommonData.G418Data.DefaultView;
                    this.tradeUserCode.DisplayMemberPath = "CLIENTABBR";
                    this.tradeUserCode.SelectedValuePath = "USERCODE";

                }
                else if (CommonData.branchType == "02")
                {
                    this.tradeUserCode.Items.Clear();
                    ComboBoxItem item = new ComboBoxItem
                    {
                        Content = CommonData.tradeCusName,
                        Style = (Style)this.FindResource("ComboBoxItemStyle")

                    };
                    this.tradeUserCode.Items.Add(item);
                    this.tradeUserCode.SelectedIndex = 0;
                }
            }
            catch (System.Exception exception)
            {
                string Str = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" + exception.StackTrace;
                CommonData.logInstance.Debug(Str);
            }
        }
    }
}
