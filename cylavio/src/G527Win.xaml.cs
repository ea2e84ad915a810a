/*
 * Submits a status change for one rent application. The request carries a weight, a reason picked
 * from a fixed list of five codes and an optional remark, and is sent under code G527 via
 * DataParse.getBusinessHead and CommonData.asyncs. The typeA class pairs each reason's display
 * text with the code actually sent: the combo box shows name and yields value. Refresh reports the
 * server's result code. Handler exceptions are logged through CommonData.logInstance.Debug.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace cylavio
{
    /// <summary>
    /// G527Win.xaml 的交互逻辑
    /// </summary>
    public partial class G527Win : Window
    {
        /// <summary>
        /// Items for the reason combo box; their value strings, 1 to 5, are what the request
        /// carries.
        /// </summary>
        private List<typeA> listA = new List<typeA>();
        private string appID;

        public G527Win(String appid)
        {
            try
            {
                InitializeComponent();
                appID = appid;
                this.rentAppId_.Text = appID;
                this.rentAppId_.IsEnabled = false;

                // The second argument is sent as given, so changing a value changes what the
                // server receives.
                typeA typea1 = new typeA("坏账", "1");
                typeA typea2 = new typeA("现金归还", "2");
                typeA typea3 = new typeA("质物处置", "3");
                typeA typea4 = new typeA("第三方代偿", "4");
                typeA typea5 = new typeA("其他", "5");
                this.listA.Add(typea1);
                this.listA.Add(typea2);
                this.listA.Add(typea3);
                this.listA.Add(typea4);
                this.listA.Add(typea5);

                // The two member paths name typeA's properties. If those properties are renamed,
                // WPF binding stops showing names and values without throwing.
                this.statusChageReason_.ItemsSource = listA;
                this.statusChageReason_.DisplayMemberPath = "name";
                this.statusChageReason_.SelectedValuePath = "value";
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
                // Checked first because the later SelectedValue.ToString() would throw on null.
                if (statusChageReason_.SelectedValue == null)
                {
                    MessageBox.Show("请选择变更原因！", "提示");
                    return;
                }
                string reqAppId = "";
                string stdWeight = "";
                string statusChageReason = "";
                string remark = "";

                if (this.rentAppId_.Text != "")
                {
                    reqAppId = "rentAppId=" + this.rentAppId_.Text + ",";
                }
                if (this.stdWeight_.Text != "")
                {
                    stdWeight = "stdWeight=" + this.stdWeight_.Text + ",";
                }
                // This field is always present, unlike the optional fields around it; choosing
                // 现金归还 gives statusChageReason=2,.
                statusChageReason = "statusChageReason=" + this.statusChageReason_.SelectedValue.ToString() + ",";
                if (this.remark_.Text != "")
                {
                    // The remark comes last and so has no trailing comma; without a remark, the
                    // string ends with the reason's comma.
                    remark = "remark=" + this.remark_.Text;
                }

                string data = reqAppId + stdWeight + statusChageReason + remark;
                data = DataParse.getBusinessHead("G527", data, true, "");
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
        /// Success only for 00000000. Any other code is shown with its text from
        /// CommonData.errorInfoDic, or with no text if the code is not listed.
        /// </summary>
        public void Refresh(string x39, string type)
        {
            try
            {
                if (x39 != "00000000")
                {
                    string errorInfo = "";
                    if (CommonData.errorInfoDic.ContainsKey(x39))
                    {
                        errorInfo = CommonData.errorInfoDic[x39];
                    }
                    MessageBox.Show("租借变更申请失败: " + errorInfo, "提示");
                }
                else
                {
                    MessageBox.Show("租借变更申请成功", "提示");
                }
            }
            catch (System.Exception ex)
            {
                string error = "Message:" + ex.Message + "\n" + "Source:" + ex.Source + "\n" +
                                "StackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(error);
            }
        }
    }

    /// <summary>
    /// Name/value pair used as a combo box item. The members are properties because WPF binding
    /// paths resolve properties, not fields.
    /// </summary>
    class typeA
    {
        public typeA(string name, string value)
        {
            this.name = name;
            this.value = value;
        }
        public string name { get; set; }
        public string value { get; set; }
    }
}
