/*
 * Changes the user's password. confirm_Click checks the three password boxes, turns the old and
 * new passwords into short MD5-derived hex strings and sends them as a C003 request through
 * CommonData.asyncs. Refresh then shows success or failure from the result code it receives, and
 * cancel_Click closes the component through DataParse. Each handler catches every exception and
 * writes its message, source and stack trace to CommonData.logInstance instead of letting it reach
 * WPF.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Security.Cryptography;

namespace cylavio
{
    /// <summary>
    /// C003Win.xaml 的交互逻辑
    /// </summary>
    public partial class C003Win : UserControl
    {
        public C003Win()
        {
            try{
            InitializeComponent();

            }catch (Exception ex)
            {
                String logTxt = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(logTxt);
            }
        }

        private void confirm_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Checks stop at the first failure, in this order: empty old, empty new, empty
                // repeat, new and repeat differing, then the 6-character minimum for each box.
                // Nothing is sent unless all of them pass.
                if (old_PassWord.Password == "")
                {
                    MessageBox.Show("请输入旧密码", "提示");
                    return;
                }
                if (new_PassWord.Password == "")
                {
                    MessageBox.Show("请输入新密码", "提示");
                    return;
                }
                if (repeat_Password.Password == "")
                {
                    MessageBox.Show("请再次输入新密码", "提示");
                    return;
                }
                if (repeat_Password.Password != new_PassWord.Password)
                {
                    MessageBox.Show("两次输入的新密码不不同，请重新输入", "提示");
                    return;
                }

                //密码长度至少6位
                if (old_PassWord.Password.Length < 6)
                {
                    MessageBox.Show("旧密码不能小于6位数！", "提示");
                    return;
                }
                if (new_PassWord.Password.Length < 6)
                {
                    MessageBox.Show("新密码不能小于6位数！", "提示");
                    return;
                }
                if (repeat_Password.Password.Length < 6)
                {
                    MessageBox.Show("再次输入的新密码不能小于6位数！", "提示");
                    return;
                }

                byte[] mstr = System.Text.Encoding.GetEncoding("GBK").GetBytes(old_PassWord.Password);
                MD5 md5OldPwd = new MD5CryptoServiceProvider();
                byte[] oldpwd = md5OldPwd.ComputeHash(mstr);
                // The password is hashed as GBK bytes. BitConverter writes the 16 digest bytes as
                // 47 characters like "0A-1B-…", and removing the dashes leaves 32 hex digits.
                // Substring(8, 16) keeps digits 8 to 23, which are bytes 4 to 11, lowercased.
                string oldPassWord = BitConverter.ToString(oldpwd).Replace("-", "").Substring(8, 16).ToLower();

                byte[] mstr2 = System.Text.Encoding.GetEncoding("GBK").GetBytes(new_PassWord.Password);
                MD5 md5NewPwd = new MD5CryptoServiceProvider();
                byte[] newpwd = md5NewPwd.ComputeHash(mstr2);
                string newPassWord = BitConverter.ToString(newpwd).Replace("-", "").Substring(8, 16).ToLower();
                // The body is comma-separated key=value text, "oldPassWord=<16
                // hex>,newPassWord=<16 hex>". Only these derived values are put in the request,
                // not the typed passwords.
                string reqTemp = "oldPassWord=" + oldPassWord + ",newPassWord=" + newPassWord;
                // getBusinessHead wraps the body with the C003 code before it is sent. Nothing
                // here waits for a reply; the outcome is shown only when Refresh is called.
                reqTemp = DataParse.getBusinessHead("C003", reqTemp, true, "");
                CommonData.asyncs.Send(reqTemp);
            }
            catch (Exception ex)
            {
                String logTxt = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(logTxt);
            }
        }


        /// <summary>
        /// 取消按钮事件通知代码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataParse.CloseComponent("C003");
            }
            catch (Exception ex)
            {
                String logTxt = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(logTxt);
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="x39"></param>
        /// <param name="type"></param>
        public void Refresh(String x39, String type)
        {
            try
            {
                // Any code other than "00000000" is shown as a failure. Its text comes from
                // CommonData.errorInfoDic and is left empty when the code has no entry.
                if (x39 != "00000000")
                {
                    String err_msg = "";
                    if (CommonData.errorInfoDic.ContainsKey(x39))
                    {
                        err_msg = CommonData.errorInfoDic[x39];
                    }
                    MessageBox.Show("修改密码失败: " + err_msg, "提示");
                }
                else
                {
                    MessageBox.Show("修改密码成功", "提示");
                }
            }
            catch (Exception ex)
            {
                String logTxt = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(logTxt);
            }
        }



        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            
        }

        //密码限制8为
        private void old_PassWord_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                PasswordBox passwordBox = sender as PasswordBox;
                // Marking KeyDown handled stops further keys once 8 characters are present. It
                // reads the sender, so the rule applies to whichever PasswordBox this handler is
                // attached to.
                if (passwordBox.Password.Length >= 8)
                {
                    e.Handled = true;
                }
            }
            catch(Exception ex)
            {
                String logTxt = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(logTxt);
            }
            
        }
    }
}
