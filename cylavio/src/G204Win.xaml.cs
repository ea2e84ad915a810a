/*
 * Lets the user set a new fund password without giving the old one. A single field is checked for
 * emptiness and a 6-character minimum, then sent as a G204 request over CommonData.asyncs. The key
 * handler caps typing at 8 characters. Two result handlers build the same success or failure
 * dialog. Refresh1 takes a server message x40 that overrides the local error table. Refresh uses
 * only the code x39 and the table. Exceptions in every method are logged and swallowed.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace cylavio
{
    public partial class G204Win : UserControl
    {

        #region 构造函数
        public G204Win()
        {
            try{
                // A failed XAML load is logged and the control is still constructed.
                InitializeComponent();
            }catch (Exception ex){
                string sError = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;	
                CommonData.logInstance.Debug(sError);
            }
        }
        #endregion

        #region G204 重置资金密码
        private void G204Reset_Click(object sender, RoutedEventArgs e)
        {
            try{
                // An empty box is reported before length, so a blank field gets "请填写重置密码！" rather
                // than the length message.
                if (this.newPassword.Password == "")  {
                    MessageBox.Show("请填写重置密码！", "提示");
                    return;
                }             
                // Combined with the 8-character typing cap, an accepted password is 6 to 8 typed
                // characters long.
                if (this.newPassword.Password.Length<6)
                {
                    MessageBox.Show("新密码不能小于6位数！", "提示");
                    return;
                }
                // The body carries only the new value, for example "newPassword=123456" for
                // 123456.
                string strReq = "newPassword=" + this.newPassword.Password;
                // The body is wrapped with the G204 code and sent; no reply is awaited here.
                strReq = DataParse.getBusinessHead("G204", strReq,false, "");
                CommonData.asyncs.Send(strReq);    

            }catch (Exception ex){
                string sError = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;	
                CommonData.logInstance.Debug(sError);
            }  
        }
        #endregion

        #region G204 关闭方法
        private void G204Cancel_Click(object sender, RoutedEventArgs e)
        {
            try{
                // Closing is delegated to DataParse with the G204 code.
                DataParse.CloseComponent("G204");  
            } catch (Exception ex){
                string sError = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;	
                CommonData.logInstance.Debug(sError);
            }
        }
        #endregion

        #region G204 刷新数据

        /// <summary>
        /// 刷新方法
        /// </summary>
        public void Refresh1(string x39,string x40, string type)
        {
            try{
                // Success is recognised only by x39 equal to eight zeros. Every other value leads
                // to the failure dialog.
                if (x39 != "00000000")
                {
                    string strTempResult = "";
                    // x40 takes priority over errorInfoDic. Example: x39 "E1", x40 "busy" shows
                    // "重置资金密码失败: busy" even if the table has an entry for "E1".
                    if (x40 == "")
                    {
                        if (CommonData.errorInfoDic.ContainsKey(x39))
                        {
                            strTempResult = CommonData.errorInfoDic[x39];
                        }
                    }
                    else
                    {
                        // A null x40 throws here, and the catch logs it without showing a dialog.
                        strTempResult = x40.ToString();
                    }
                    System.Windows.MessageBox.Show("重置资金密码失败: " + strTempResult, "提示");
                }
                else
                {
                    System.Windows.MessageBox.Show("重置资金密码成功", "提示");
                }   
            } catch (Exception ex){
                string sError = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;	
                CommonData.logInstance.Debug(sError);
            }
        }

        /// <summary>
        /// Same dialogs as Refresh1, but the reason text can come only from errorInfoDic, since no
        /// server message is passed in.
        /// </summary>
        public void Refresh(string x39, string type)
        {
            try{
                // Any code other than "00000000" shows the failure dialog.
                if (x39 != "00000000")
                {
                    string strTempResult = "";
                    // An unknown code leaves the reason empty, so the dialog ends right after the
                    // colon.
                    if (CommonData.errorInfoDic.ContainsKey(x39))
                    {
                        strTempResult = CommonData.errorInfoDic[x39];
                    }
                    System.Windows.MessageBox.Show("重置资金密码失败: " + strTempResult, "提示");
                }
                else
                {
                    System.Windows.MessageBox.Show("重置资金密码成功", "提示");
                }   
            } catch (Exception ex){
                string sError = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;	
                CommonData.logInstance.Debug(sError);
            }
        }
        #endregion

        private void newPassword_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try{
                // With the as cast, a sender that is not a PasswordBox becomes null and throws
                // into the catch on the next line.
                PasswordBox newPassword = sender as PasswordBox;
                // Every key is marked handled once the box already holds 8 characters, so typing
                // stops at exactly 8.
                if (newPassword.Password.Length >= 8)
                {
                    e.Handled = true;
                }
            } catch (Exception ex){
                string sError = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;	
                CommonData.logInstance.Debug(sError);
            }
        }


    }
}
