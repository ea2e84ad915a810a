/*
 * Collects a new fund-transfer password, checks it locally and sends it to the server as a G202
 * request over the shared CommonData.asyncs connection. The click handler does not wait for a
 * reply. The outcome reaches Refresh1 as a result code x39 and an optional message x40, which it
 * turns into a success or failure dialog. The key handler stops typing at 8 characters and the
 * click handler requires at least 6. Each method catches its own exceptions and logs message,
 * source and stack trace at Debug level, so errors never reach the WPF dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading;

namespace cylavio
{
    public partial class G202Win : UserControl
    {
        public AutoResetEvent mEvent;

        #region 构造函数
        public G202Win()
        {
            try{
                // If loading the XAML throws, the error is only logged, and named elements such as
                // capitalPassword may then be null.
                InitializeComponent();
            }catch (Exception ex){
                string sError = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;	
                CommonData.logInstance.Debug(sError);
            }
        }
        #endregion

        #region G202 新增资金密码
        private void G202Add_Click(object sender, RoutedEventArgs e)
        {
            try{
                // The empty check runs first, so a blank box gets its own prompt instead of the
                // length message.
                if (this.capitalPassword.Password == "")  {
                    MessageBox.Show("请填写资金划转密码！", "提示");
                    return;
                }            
                // Combined with the 8-character cap in capitalPassword_KeyDown, a typed password
                // is accepted at 6 to 8 characters.
                if (this.capitalPassword.Password.Length<6)
                {
                    MessageBox.Show("资金划转密码不能小于6位数！", "提示");
                    return;
                }
                // The body is a single key=value pair. For the password 123456 it is
                // "capitalPassword=123456" before the header is added.
                string strReq = "capitalPassword=" + this.capitalPassword.Password;
                // getBusinessHead wraps the body with the G202 transaction code, and Send hands
                // the result to the shared connection.
                strReq = DataParse.getBusinessHead("G202", strReq,false, "");
                CommonData.asyncs.Send(strReq);    
            }catch (Exception ex){
                string sError = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;	
                CommonData.logInstance.Debug(sError);
            }  
        }
        #endregion

        #region
        public void JusticeDTType()
        {
            try{
                // Blocks the calling thread for one second before the response is handed over.
                // Called on the UI thread, it freezes the window for that time.
                Thread.Sleep(1000);
                // A fixed response in the same comma-separated key=value form the requests use. It
                // carries transCode=G202 and X39=00000000, the code Refresh1 treats as success.
                string strback = "00000266entryFlag=0,termSource=C,frontDate=20161222,frontTime=11:44:01,frontSeqNo=2016122200000001,usercode=1610130021,uniqueFlag=89948657c1931d6f,isSendOut=true,transCode=G202,isSynch=true,sessionID=4,isBroadcast=false,X03=G202Response,X02=0,X39=00000000,clientID=000000001";
                // choiseMethod receives this text as if it had arrived from the connection.
                CommonData.asyncs.choiseMethod(strback);    
            } catch (Exception ex){
                string sError = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;	
                CommonData.logInstance.Debug(sError);
            }
        }


        #endregion

        #region G202 关闭方法
        private void G202Cancel_Click(object sender, RoutedEventArgs e)
        {
            try{
                // Closing is delegated to DataParse by the G202 code; the control does not remove
                // itself.
                DataParse.CloseComponent("G202");  
            } catch (Exception ex){
                string sError = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;	
                CommonData.logInstance.Debug(sError);
            }
        }
        #endregion

        #region G202 刷新数据

        public void Refresh1(string x39, string x40, string type)
        {
            try{
                // Any x39 other than exactly eight zeros counts as failure, including an empty
                // string.
                if (x39 != "00000000")
                {
                    string strTempResult = "";
                    // Server text in x40 takes priority, and errorInfoDic is consulted only when
                    // x40 is empty. For example, x39 "E1" with an empty x40 and no "E1" key shows
                    // the failure prefix followed by nothing.
                    if (x40 == "")
                    {
                        if (CommonData.errorInfoDic.ContainsKey(x39))
                        {
                            strTempResult = CommonData.errorInfoDic[x39];
                        }
                    }
                    else
                    {
                        // A null x40 fails the empty check and throws here; the catch logs it and
                        // no dialog appears.
                        strTempResult = x40.ToString();
                    }
                    System.Windows.MessageBox.Show("新增资金密码失败: " + strTempResult, "提示");
                }
                else
                {
                    System.Windows.MessageBox.Show("新增资金密码成功", "提示");
                }  
            } catch (Exception ex){
                string sError = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;	
                CommonData.logInstance.Debug(sError);
            }
        }
        #endregion

        private void capitalPassword_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try{
                // The sender is cast with as, so a sender that is not a PasswordBox gives null and
                // the next line throws into the catch.
                PasswordBox capitalPassword = sender as PasswordBox;
                // Once the box holds 8 characters, every key that reaches KeyDown is marked
                // handled, not only character keys.
                if (capitalPassword.Password.Length >= 8)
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
