/*
 * Takes a pickup sheet number and a reset password, sends them as a G506 request, and reports the
 * reply in a message box. reset_Click checks both fields, joins them into a comma-separated
 * key=value body, wraps it with DataParse.getBusinessHead and passes it to CommonData.asyncs.Send.
 * The reply comes back later through Refresh or Refresh1, and both treat the code "00000000" as
 * success. Each handler catches its own exceptions and writes the message, source and stack trace
 * to CommonData.logInstance, so they do not reach the UI.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace cylavio
{
    /// <summary>
    /// Interaction logic for G506Win.xaml
    /// </summary>
    public partial class G506Win : UserControl
    {
        public G506Win()
        {
            // If building the XAML fails, the error is only logged and the constructor still
            // returns normally.
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                string sInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sInfo);
            }
        }

        private void reset_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each field is checked before any text is built. An empty value shows a prompt
                // and returns without sending anything.
                string sPickupSheetNo = "";
                if (pickup_SheetNo.Text != "")
                {
                    sPickupSheetNo = "pickupSheetNo=" + pickup_SheetNo.Text + ",";
                }
                else
                {
                    MessageBox.Show("未设置或选择提货单编号！","提示");
                    return;
                }
                if (cipher_.Password == "")
                {
                    MessageBox.Show("未输入重置密码！","提示");
                    return;
                }
                string sCipher = "cipher=" + cipher_.Password;

                // Example: sheet "A1" and password "p" give "pickupSheetNo=A1,cipher=p". The
                // separating comma belongs to the sheet piece, so cipher has to stay last.
                string sArg1 = sPickupSheetNo + sCipher;

                // The body is wrapped with the G506 business code and sent. The reply is not
                // awaited here; it arrives through Refresh or Refresh1.
                sArg1 = DataParse.getBusinessHead("G506", sArg1, false, "");
                CommonData.asyncs.Send(sArg1);
            }
            catch (Exception ex)
            {
                string sInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sInfo);
            }           
        }
        private void cancle_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closing is requested from DataParse by the business code "G506".
                DataParse.CloseComponent("G506");
            }
            catch (Exception ex)
            {
                string sInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sInfo);
            }         
        }

        /// <summary>
        /// The server text x40 is preferred as the failure reason when it is non-empty. Otherwise
        /// x39 is looked up in CommonData.errorInfoDic, and a code missing from that dictionary
        /// leaves the reason empty.
        /// </summary>
        public void Refresh1(string x39, string x40, string type)
        {
            try
            {
                if (x39 != "00000000")
                {
                    string sInfo = "";
                    if (x40 == "")
                    {
                        if (CommonData.errorInfoDic.ContainsKey(x39))
                        {
                            sInfo = CommonData.errorInfoDic[x39];
                        }
                    }
                    else
                    {
                        sInfo = x40.ToString();
                    }
                    MessageBox.Show("提货密码重置失败: " + sInfo, "提示");
                }
                else
                {
                    MessageBox.Show("提货密码重置成功", "提示");
                }
            }
            catch (Exception ex)
            {
                string sInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sInfo);
            }
        }

        /// <summary>
        /// Gives the same outcome as Refresh1, but there is no server text here. The reason comes
        /// only from errorInfoDic, so an unknown code produces a failure message with an empty
        /// reason.
        /// </summary>
        public void Refresh(string x39, string type)
        {
            try
            {
                if (x39 != "00000000")
                {
                    string sInfo = "";
                    if (CommonData.errorInfoDic.ContainsKey(x39))
                    {
                        sInfo = CommonData.errorInfoDic[x39];
                    }
                    MessageBox.Show("提货密码重置失败: " + sInfo, "提示");
                }
                else
                {
                    MessageBox.Show("提货密码重置成功", "提示");
                }
            }
            catch (Exception ex)
            {
                string sInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sInfo);
            }
        }

        private void cipher__PasswordChanged(object sender, RoutedEventArgs e) {

        }

        /// <summary>
        /// Once the box already holds eight or more characters, every key press is marked handled.
        /// The sender is cast to PasswordBox, and any exception raised here is only logged.
        /// </summary>
        private void cipher__KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            try {
                PasswordBox _p = sender as PasswordBox;
                if (_p.Password.Length >= 8) {
                    e.Handled = true;
                }
            } catch (Exception ex) {
                string sInfo = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(sInfo);
            }
        }
    }
}
