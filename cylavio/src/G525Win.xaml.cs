/*
 * Builds a renewal request for one rent application from the form's text boxes and due date. It
 * sends the request under code G525 through CommonData.asyncs after wrapping it with
 * DataParse.getBusinessHead, and Refresh reports the reply. Every field is optional here: an empty
 * box is simply left out of the request string, and nothing is validated before sending.
 * Window_Loaded presets the due date from CommonData.SHGtradeDate. Handler exceptions are logged
 * through CommonData.logInstance.Debug.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace cylavio
{
    /// <summary>
    /// G525Win.xaml 的交互逻辑
    /// </summary>
    public partial class G525Win : Window
    {
        /// <summary>
        /// Constructor argument shown read-only in rentAppId_; query_Click reads the box, not this
        /// field.
        /// </summary>
        private string appId;
        public G525Win(String appid)
        {
            try
            {
                InitializeComponent();
                appId = appid;
                this.rentAppId_.Text = appId;
                // Disabled so the user cannot change the id being renewed.
                this.rentAppId_.IsEnabled = false;
            }
            catch (System.Exception e)
            {
                string error = "Message:" + e.Message + "\n" + "Source:" + e.Source + "\n" +
                                "StackTrace:" + e.StackTrace;
                CommonData.logInstance.Debug(error);
            }
        }


        private void query_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string reqAppId = "";
                string contractNo = "";
                string dueDate = "";
                string daysCount = "";
                string notionalPrincipal = "";
                string annualRate = "";
                string stdWeight = "";

                //租借流水号
                if (this.rentAppId_.Text != "")
                {
                    // Each filled field becomes key=value with a trailing comma.
                    reqAppId = "rentAppId=" + this.rentAppId_.Text + ",";
                }

                //合同号
                if (this.contractNo_.Text != "")
                {
                    contractNo = "contractNo=" + this.contractNo_.Text + ",";
                }

                //租借天数
                if (this.daysCount_.Text != "")
                {
                    daysCount = "daysCount=" + this.daysCount_.Text + ",";
                }

                //名义本金
                if (this.notionalPrincipal_.Text != "")
                {
                    notionalPrincipal = "notionalPrincipal=" + this.notionalPrincipal_.Text + ",";
                }

                //年化利率
                if (this.annualRate_.Text != "")
                {
                    annualRate = "annualRate=" + this.annualRate_.Text + ",";
                }

                //租借重量
                if (this.stdWeight_.Text != "")
                {
                    // stdWeight has no trailing comma because it comes last in the assembled
                    // string.
                    stdWeight = "stdWeight=" + this.stdWeight_.Text;
                }

                //到期日
                if (this.dueDate_.SelectedDate.ToString() != "")
                {
                    dueDate = "dueDate=" + this.dueDate_.SelectedDate.Value.ToString("yyyyMMdd") + ",";
                }

                // The wire order is fixed here and differs from the order the fields are filled
                // in. For example, id 7, contract C1, 30 days and weight 5 with a date give
                // rentAppId=7,contractNo=C1,dueDate=…,daysCount=30,stdWeight=5.
                string data = reqAppId + contractNo + dueDate + daysCount + notionalPrincipal + annualRate + stdWeight;
                data = DataParse.getBusinessHead("G525", data, true, "");
                CommonData.asyncs.Send(data);
            }
            catch (System.Exception ex)
            {
                string error = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" +
                                "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(error);
            }
        }

        private void cancle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (System.Exception ex)
            {
                string error = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" +
                                "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(error);
            }
        }

        /// <summary>
        /// Only 00000000 is reported as success. Other codes show their description from
        /// CommonData.errorInfoDic, or a bare failure message if the code is unknown.
        /// </summary>
        public void Refresh(string x39, string type)
        {
            try
            {
                if(x39 != "00000000")
                {
                    string errorInfo = "";
                    if (CommonData.errorInfoDic.ContainsKey(x39))
                    {
                        errorInfo = CommonData.errorInfoDic[x39];
                    }
                    MessageBox.Show("租借续租申请失败: " + errorInfo, "提示");
                }
                else
                {
                    MessageBox.Show("租借续租申请成功", "提示");
                }
            }
            catch (System.Exception ex)
            {
                string error = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" +
                                "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(error);
            }
        }

        /// <summary>
        /// Parses SHGtradeDate as yyyyMMdd. An empty, null or unparsable value falls back to the
        /// current date, so the picker always starts with a selected date.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (CommonData.SHGtradeDate != "")
            {
                try
                {
                    DateTime loadtradedate = DateTime.ParseExact(CommonData.SHGtradeDate, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                    this.dueDate_.SelectedDate = loadtradedate;
                }
                catch (System.Exception)
                {
                    this.dueDate_.SelectedDate = DateTime.Now;
                }
            }
            else
            {
                this.dueDate_.SelectedDate = DateTime.Now;
            }

        }
    }
}
