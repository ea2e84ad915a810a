/*
 * Lets the user change the fund password. Both the old and the new value must be filled in and be
 * at least 6 characters long. Both are then sent in one G203 request over CommonData.asyncs
 * without waiting for an answer. Refresh1 later turns the result code x39 and optional text x40
 * into a dialog. The two KeyDown handlers cap each box at 8 typed characters. Every handler logs
 * and swallows its exceptions, so a failure shows no dialog.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace cylavio
{
    public partial class G203Win : UserControl
    {

        #region 构造函数
        public G203Win()
        {
            try{
                // A failed XAML load is only logged; later handlers may then meet null password
                // boxes and fall into their own catch blocks.
                InitializeComponent();
            }catch (Exception ex){
                string sError = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;	
                CommonData.logInstance.Debug(sError);
            }
        }
        #endregion

        #region G203 修改资金密码
        private void G203Update_Click(object sender, RoutedEventArgs e)
        {
            try{
                // Checks run in a fixed order: old empty, new empty, old too short, new too short.
                // The user sees only the first problem found.
                if (this.oldPassword.Password == "")  {
                    MessageBox.Show("请填写旧密码！", "提示");
                    return;
                }            
                if (this.newPassword.Password == "")  {
                    MessageBox.Show("请填写新密码！", "提示");
                    return;
                }    
                // Length is counted in characters, so "12345" fails and "123456" passes.
                if (this.oldPassword.Password.Length < 6)
                {
                    MessageBox.Show("旧密码密码不能小于6位数！", "提示");
                    return;
                }
                if (this.newPassword.Password.Length < 6)
                {
                    MessageBox.Show("新密码不能小于6位数！", "提示");
                    return;
                }

                // The body holds two pairs joined by a comma. Old 123456 and new 654321 give
                // "oldPassword=123456,newPassword=654321". Nothing compares the two, so an
                // identical old and new value is still sent.
                string strReq = "oldPassword=" + this.oldPassword.Password + ",newPassword="+this.newPassword.Password;
                // The body gets the G203 header, and the send returns at once; the result comes
                // back through Refresh1.
                strReq = DataParse.getBusinessHead("G203", strReq,false, "");
                CommonData.asyncs.Send(strReq);    

            }catch (Exception ex){
                string sError = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;	
                CommonData.logInstance.Debug(sError);
            }  
        }
        #endregion

        #region G203 关闭方法
        private void G203Cancel_Click(object sender, RoutedEventArgs e)
        {
            try{
                // Closing goes through DataParse with the G203 code.
                DataParse.CloseComponent("G203");  
            } catch (Exception ex){
                string sError = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;	
                CommonData.logInstance.Debug(sError);
            }
        }
        #endregion

        #region G203 刷新数据

        public void Refresh1(string x39,string x40, string type)
        {
            try{
                // Only the exact string "00000000" means success. Any other value, including an
                // empty one, shows the failure dialog.
                if (x39 != "00000000")
                {
                    string strTempResult = "";
                    // The order of precedence is a non-empty x40 first, then the errorInfoDic text
                    // for x39, then an empty reason. An x39 missing from the table with an empty
                    // x40 produces "修改资金密码失败: " with nothing after it.
                    if (x40 == "")
                    {
                        if (CommonData.errorInfoDic.ContainsKey(x39))
                        {
                            strTempResult = CommonData.errorInfoDic[x39];
                        }
                    }
                    else
                    {
                        // If x40 is null, this throws, and the catch logs it without showing any
                        // dialog.
                        strTempResult = x40.ToString();
                    }
                    System.Windows.MessageBox.Show("修改资金密码失败: " + strTempResult, "提示");
                }
                else
                {
                    System.Windows.MessageBox.Show("修改资金密码成功", "提示");
                }   
            } catch (Exception ex){
                string sError = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;	
                CommonData.logInstance.Debug(sError);
            }
        }
        #endregion

        private void oldPassword_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try{
                // The cast uses as, so an unexpected sender becomes null and throws on the next
                // line into the catch.
                PasswordBox oldPassword = sender as PasswordBox;
                // At 8 characters, every further key on the old-password box is marked handled,
                // not just characters.
                if (oldPassword.Password.Length >= 8)
                {
                    e.Handled = true;
                }
            } catch (Exception ex){
                string sError = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;	
                CommonData.logInstance.Debug(sError);
            }
        }

        private void newPassword_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try{
                // Same cap as the old-password box, applied separately to the new-password box.
                PasswordBox newPassword = sender as PasswordBox;
                // Keys are only suppressed once the length is already 8, so the box can reach
                // exactly 8 but not 9 by typing.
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
