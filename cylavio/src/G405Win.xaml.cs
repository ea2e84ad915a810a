/*
 * Implements the query panel for G405 data. On load it fills a customer picker, which depends on
 * CommonData.branchType, and a contract picker restricted to market values "1" and "2". The query
 * button turns both choices into a G405 request sent through CommonData.asyncs. Results reach the
 * screen through the grid's binding to CommonData.G405Data rather than through Refresh.
 */
namespace cylavio
{
    using System.Windows;
    using System.Windows.Controls;


    /// <summary>
    /// G405Win.xaml 的交互逻辑
    /// </summary>
    public partial class G405Win : UserControl
    {
        public bool isVisible = false;

        /// <summary>
        /// Binds the result grid to the shared G405Data view once; later changes to that table show
        /// up in the grid.
        /// </summary>
        public G405Win()
        {
            try
            {
                this.InitializeComponent();

                this.resultList.ItemsSource = CommonData.G405Data.DefaultView;
            }
            catch (System.Exception exception)
            {
                string Str = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" + exception.StackTrace;
                CommonData.logInstance.Debug(Str);
            }
        }

        /// <summary>
        /// A customer must be chosen before any request is built; otherwise a prompt is shown and
        /// nothing is sent.
        /// </summary>
        private void query_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (tradeUserCode.Text == "")
                {
                    MessageBox.Show("请选择客户名称！", "提示");
                    return;
                }


                string localPart = "";
                string str2 = prod_Id.Text.ToString();
                if (str2 != "请选择")
                {
                    // The trailing comma separates the contract filter from the customer part
                    // appended below. The placeholder adds no contract filter.
                    localPart = "prodId=" + str2 + ",";
                }
                string str3 = "";

                // Branch type "01" sends the USERCODE chosen in the picker. Type "02" always sends
                // the user's own code, whatever the combo shows. Any other type sends no customer
                // part, leaving a trailing comma when a contract was chosen.
                if (CommonData.branchType == "01")
                {
                    if (tradeUserCode.Text != "")
                    {
                        str3 = "tradeUserCode=" + tradeUserCode.SelectedValue.ToString();
                    }
                }
                else if (CommonData.branchType == "02")
                {
                    str3 = "tradeUserCode=" + CommonData.UserCode;
                }
                localPart = localPart + str3;
                string str4 = DataParse.getBusinessHead("G405", localPart, true, "");
                CommonData.asyncs.Send(str4);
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
                DataParse.CloseComponent("G405");
            }
            catch (System.Exception exception)
            {
                string Str = "Message:" + exception.Message + "\nSource:" + exception.Source + "\nStackTrace:" + exception.StackTrace;
                CommonData.logInstance.Debug(Str);
            }
        }

        /// <summary>
        /// Left empty because the grid is already bound to G405Data.
        /// </summary>
        public void Refresh(string x39, string type) {}

        /// <summary>
        /// Branch "01" lists customers from G418Data, showing CLIENTABBR and yielding USERCODE.
        /// Branch "02" shows one preselected item holding the user's own customer name, which
        /// satisfies the non-empty check in query_Click.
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
                this.prod_Id.Items.Clear();
                ComboBoxItem item2 = new ComboBoxItem
                {
                    Content = "请选择",
                    Style = (Style)this.FindResource("ComboBoxItemStyle")
                };
                this.prod_Id.Items.Add(item2);
                // Only contracts whose mapped market value is "1" or "2" are offered, after the
                // placeholder item.
                foreach (var item in CommonData.Contract_Map_Market)
                {
                    if (item.Value.ToString() == "1" || item.Value.ToString() == "2")
                    {
                        ComboBoxItem item1 = new ComboBoxItem
                        {
                            Content = item.Key,
                            Style = (Style)this.FindResource("ComboBoxItemStyle")
                        };
                        this.prod_Id.Items.Add(item1);
                    }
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
