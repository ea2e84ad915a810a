//功能：登录界面

namespace cylavio
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Security.Cryptography;
    using System.IO;
    using Newtonsoft.Json.Linq;
    using System.Net;
    using log4net;
    using log4net.Repository;

    public partial class LoginWin : Window
    {

        /// <summary>
        /// Set only in login_click. sendLoginMsg reads this field rather than the password box, so
        /// the value typed at the last click is what gets hashed and sent.
        /// </summary>
        string password = "";
        /// <summary>
        /// 构造函数，用于初始化登录窗口
        /// </summary>
        public LoginWin()
        {
            try
            {
                InitializeComponent();
                // The address and port boxes are prefilled from defaultInfoDic. A missing address
                // key leaves the box empty, and a missing port key falls back to 6500.
                if (CommonData.defaultInfoDic.ContainsKey("defaultIP"))
                {
                    serverIp.Text = CommonData.defaultInfoDic["defaultIP"];
                }
                else
                {
                    serverIp.Text = "";
                }
                if (CommonData.defaultInfoDic.ContainsKey("defaultPort"))
                {
                    port.Text = CommonData.defaultInfoDic["defaultPort"];
                }
                else
                {
                    port.Text = "6500";
                }
            }
            catch (Exception ee)
            {
                // Any failure here is only logged, so the window can still open with some fields
                // unfilled. At this point logInstance is whatever logger CommonData held before
                // initLogFile replaces it.
                CommonData.logInstance.Debug(ee.Message, ee);
            }
        }


        /// <summary>
        /// 登录按钮点击：连接服务器或发送C001登录报文
        /// </summary>
        public void login_click(object sender, RoutedEventArgs evt)
        {

            try
            {//判断用户名和密码是否合法
                // The checks run in the order user, password, address, port. The first empty field
                // shows a message and returns, so nothing is written to CommonData and no
                // connection is attempted.
                if (userName.Text == "")
                {
                    Util.MessageBoxInfo("请输入交易员编号");
                    return;
                }
                if (passWord.Password == "")
                {
                    Util.MessageBoxInfo("请输交易员密码！");
                    return;
                }
                if (serverIp.Text == "")
                {
                    Util.MessageBoxInfo("请输前置机地址！");
                    return;
                }
                if (port.Text == "")
                {
                    Util.MessageBoxInfo("请输端口号！");
                    return;
                }
                // Convert.ToInt32 accepts only numeric text. For example, "65a0" throws a
                // FormatException, which is reported as a non-numeric port and stops the login.
                try
                {
                    CommonData.serverPort = Convert.ToInt32(port.Text);
                }
                catch (Exception)
                {
                    Util.MessageBoxInfo("端口号必须为数字");
                    return;
                }
                // The shared CommonData fields are written only after every check has passed. The
                // password stays in this window's own field for sendLoginMsg.
                CommonData.userName = userName.Text;
                CommonData.serverip = serverIp.Text;
                password = passWord.Password;

                // The per-user log is set up first, so the later steps log into it.
                // initServiceData fills checkUpdateUrl and timeout, which checkupdate needs, so
                // the version check runs only when it returns true. The executable swap in
                // autoUpgradeCheck runs either way.
                initLogFile();
               //读取配置信息
               if( this.initServiceData())
               {
                   //版本检测
                   this.checkupdate();
               }
                
                //自动升级替换程序
                this.autoUpgradeCheck();
         

                // There are three cases. If not connected, it connects and records the endpoint.
                // If connected to the same endpoint, it sends C001 at once. If connected
                // elsewhere, it closes, reconnects and records the new endpoint. In the two
                // connect paths this method sends no login message itself.
                if (CommonData.connectInfo.isConnected == false)
                {
                    loginLabel.Content="当前状态：正在连接服务器";
                    CommonData.asyncs.Connect(CommonData.serverip, CommonData.serverPort);
                    CommonData.connectInfo.lastIP = CommonData.serverip;
                    CommonData.connectInfo.lastPort = CommonData.serverPort;
                }
                else
                {
                    // lastIP and lastPort are compared with the values just entered. For example,
                    // if the socket is connected to port 6500 and the user now types 6501, the
                    // ports differ and the socket is closed and reopened.
                    if (CommonData.connectInfo.lastIP == CommonData.serverip && CommonData.connectInfo.lastPort == CommonData.serverPort)
                    {
                        CommonData.loginWin.loginLabel.Content = "当前状态：发送登录请求";
                        CommonData.loginWin.sendLoginMsg();
                      
                    }
                    else
                    {
                        CommonData.asyncs.Close();
                        loginLabel.Content = "当前状态：正在连接服务器";
                        // The flag is cleared by hand after Close, so a following click takes the
                        // not-connected branch until it is set true again.
                        CommonData.connectInfo.isConnected = false;
                        CommonData.asyncs.Connect(CommonData.serverip, CommonData.serverPort);
                        CommonData.connectInfo.lastIP = CommonData.serverip;
                        CommonData.connectInfo.lastPort = CommonData.serverPort;
                    }
                }

            }
            catch (Exception ee)
            {
                CommonData.logInstance.Debug(ee.Message, ee);
            }

        }
        /// <summary>
        /// This finds the appender named RollingLogFileAppender and points it at
        /// Logs\&lt;userName&gt;\applicationLog.log, so user T001 logs to
        /// Logs\T001\applicationLog.log. It then swaps CommonData.logInstance for the ClientLog
        /// logger. All errors here are swallowed without logging.
        /// </summary>
        public void initLogFile()
        {//根据交易员编号设置日志文件
            try
            {
                ILoggerRepository logRepository = LogManager.GetRepository();//获取日志库文件  
                log4net.Appender.IAppender[] Appenders = logRepository.GetAppenders();//获取本地日志实例类  
                if (Appenders == null)
                {
                    return;
                }
                foreach (log4net.Appender.IAppender appender in Appenders)
                {
                    if (appender.Name.Equals("RollingLogFileAppender"))//根据名称  
                    {
                        log4net.Appender.RollingFileAppender log = appender as log4net.Appender.RollingFileAppender;
                        log.File = "Logs\\" + CommonData.userName + "\\applicationLog.log";
                        log.MaximumFileSize = "20MB";
                        // File and MaximumFileSize take effect only once ActivateOptions is
                        // called. Without it, the appender keeps writing to its earlier file.
                        log.ActivateOptions();
                    }
                }
                CommonData.logInstance = log4net.LogManager.GetLogger("ClientLog");

            }
            catch (Exception ee)
            {
            }

        }

        /// <summary>
        /// 用新的自动升级程序替换旧的自动升级程序
        /// </summary>
        private void autoUpgradeCheck()
        {
            try
            {
                // If AutoUpdateNew.exe exists in the base directory, it becomes AutoUpdate.exe and
                // the New file is removed. If it does not exist, nothing changes.
                bool isExistflag = false;
                DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                FileSystemInfo[] fsinfos = dir.GetFileSystemInfos();
                foreach (FileSystemInfo fsinfo in fsinfos)
                {
                    if (fsinfo.Name == "AutoUpdateNew.exe")
                    {
                        isExistflag = true;
                        break;
                    }
                }
                if (isExistflag == true)
                {

                    // The old file is deleted before the copy because File.Copy without the
                    // overwrite flag throws when the target already exists.
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/AutoUpdate.exe"))
                    {
                        File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/AutoUpdate.exe");
                    }
                    File.Copy(AppDomain.CurrentDomain.BaseDirectory + "/AutoUpdateNew.exe", AppDomain.CurrentDomain.BaseDirectory + "/AutoUpdate.exe");
                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/AutoUpdateNew.exe");

                }
            }
            catch (Exception ee)
            {
                CommonData.logInstance.Debug("【黄金通客户端】" + ee.Message + ee.Source + ee.StackTrace);
            }




        }


        /// <summary>
        /// 对本地黄金通客户端进行版本检测
        /// </summary>
        public void checkupdate()
        {
            try
            {

                        //确保url的一致性
                        string urlstr = "clientVersion=" + CommonData.defaultInfoDic["clientVersion"] + "&memberId=" + CommonData.defaultInfoDic["memberId"] + "&token=YOUR_TOKEN";
                        // The query carries clientVersion, memberId and token and is appended to
                        // checkUpdateUrl, which ends in "checkUpdate.htm?". A missing
                        // clientVersion or memberId key throws KeyNotFoundException, which the
                        // catch below logs.
                        urlstr = httpWebFunc.checkUpdateUrl + urlstr;

                         Uri myUri = new Uri(urlstr);

                         ServicePointManager.FindServicePoint(myUri);
                       
                         // ServicePointManager is process-wide. This validation callback therefore
                         // applies to every later HTTPS request in the process, not just this one.
                         ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CommonData.RemoteCertificateValidationCallback);
                          // The logged URL is cut just before "&token=", so the token value never
                          // reaches the log.
                          CommonData.logInstance.Debug("【黄金通客户端】黄金通版本检测请求url：" + urlstr.Substring(0, urlstr.IndexOf("&token=")));
                          HttpWebRequest webrequest = System.Net.WebRequest.Create(urlstr) as HttpWebRequest;
                          webrequest.Proxy = null;
                          // The configured timeout string is parsed as milliseconds. Non-numeric
                          // text throws, and a timeout or error status makes GetResponse throw.
                          // Both are only logged, and the login goes on.
                          webrequest.Timeout = int.Parse(httpWebFunc.timeout);
                          HttpWebResponse webreponse = webrequest.GetResponse() as HttpWebResponse;
                          Stream stream = webreponse.GetResponseStream();
                          StreamReader re = new StreamReader(stream);
                          string result = re.ReadToEnd();
                          webreponse.Close();
                          stream.Close();
                          re.Close();
                          webrequest.Abort();
                          CommonData.logInstance.Debug("【黄金通客户端】运维管理平台版本检测应答：" + result);
                          // The JSON reply is flattened into a string map. TryGetValue sets a
                          // missing key to null, so a reply without "code" fails the "0" test and
                          // takes the error branch.
                          JToken json = Newtonsoft.Json.JsonConvert.DeserializeObject(result) as JToken;
                          Dictionary<string, string> jsonMap = new Dictionary<string, string>();
                          jsonMap = httpWebFunc.getJsontoMap(json);
                          string code = "";
                          string flag = "";
                          string msg = "";
                          jsonMap.TryGetValue("code", out code);
                          jsonMap.TryGetValue("updateFlag", out flag);
                          jsonMap.TryGetValue("msg", out msg);
                          // A non-zero code shows the server's msg. It then kills every running
                          // process with the hard-coded process name.
                          if (code != "0")
                          {
                              MessageBox.Show(msg);
                                 System.Diagnostics.Process[] myprocesses = System.Diagnostics.Process.GetProcessesByName("goldtrade");
                                 if (myprocesses.Length > 0)
                                 {
                                     foreach (System.Diagnostics.Process myprocess in myprocesses)
                                     {
                                         myprocess.Kill();
                                     }
                                 }
                          }else{
                              // For updateFlag "Y", the info dialog is shown modally on the UI
                              // thread. The return only leaves the delegate, so once the dialog
                              // closes the method starts AutoUpdate.exe and kills the same
                              // processes. Any other flag value does nothing, and the login
                              // continues.
                              if (flag == "Y")
                              {

                                  this.Dispatcher.Invoke(new Action(delegate
                                  {
                                      infoWindow info = new infoWindow();
                                      info.ShowDialog();
                                      return;

                                  }));


                                  string autoLocalPath = AppDomain.CurrentDomain.BaseDirectory + @"\AutoUpdate.exe";
                                  System.Diagnostics.Process.Start(autoLocalPath);
                                  CommonData.logInstance.Debug("【黄金通客户端】自动升级程序已启动！");
                                  CommonData.logInstance.Debug("【黄金通客户端】当前客户端即将关闭！");
                                  System.Diagnostics.Process[] keyprocesses = System.Diagnostics.Process.GetProcessesByName("goldtrade");
                                  if (keyprocesses.Length > 0)
                                  {
                                      foreach (System.Diagnostics.Process keyprocess in keyprocesses)
                                      {
                                          keyprocess.Kill();
                                      }
                                  }
                              }
                          }
               
            }
            catch (Exception ee)
            {
                CommonData.logInstance.Debug("【黄金通客户端】" + ee.Message + ee.Source + ee.StackTrace);
            }
        }



        /// <summary>
        /// 初始化后台配置信息
        /// </summary>
        public bool initServiceData()
        {
            bool defaultconfigflag = false;
            string configpath = AppDomain.CurrentDomain.BaseDirectory;
            try
            {
                 if ( CommonData.defaultInfoDic.ContainsKey("memberId")  &&
                    CommonData.defaultInfoDic.ContainsKey("serviceIP") && CommonData.defaultInfoDic.ContainsKey("servicePort")
                    && CommonData.defaultInfoDic.ContainsKey("clientVersion") && CommonData.defaultInfoDic.ContainsKey("timeout") && CommonData.defaultInfoDic.ContainsKey("socketType"))
                     {
                         defaultconfigflag = true;
                         httpWebFunc.checkUpdateUrl = CommonData.defaultInfoDic["socketType"] + "://" + CommonData.defaultInfoDic["serviceIP"] + ":" + CommonData.defaultInfoDic["servicePort"] + "/checkUpdate.htm?";
                         httpWebFunc.timeout = CommonData.defaultInfoDic["timeout"];
                         // A cerCheck of "1" sets httpWebFunc.cerCheck to true. Any other value
                         // leaves it unchanged rather than resetting it to false.
                         if (CommonData.defaultInfoDic["cerCheck"] == "1")
                         {
                             httpWebFunc.cerCheck = true;
                         }
                     }
                     else
                     {
                         MessageBox.Show("配置文件："+configpath+"cfg\\defaultConfig.ini中关于后台管理端的配置信息有误！");
                     }

            }
            catch (Exception ee)
            {
                MessageBox.Show("读取配置文件："+configpath+"cfg/defaultConfig.ini失败！");
            }
            return defaultconfigflag;
        }



        /// <summary>
        /// 发送登录消息
        /// </summary>
        public void sendLoginMsg()
        {
            try
            {
                // UserCode is cleared before each login request is built.
                CommonData.UserCode = "";
                byte[] wt = System.Text.Encoding.GetEncoding("GBK").GetBytes(password);
                MD5 md5 = new MD5CryptoServiceProvider();
                var md5Bytes = md5.ComputeHash(wt);
                // The password is GBK-encoded and MD5-hashed. The 32 hex digits are reduced to the
                // middle 16 and lowercased. For example, the hex 0123456789ABCDEF0123456789ABCDEF
                // becomes 89abcdef01234567.
                string pwd = BitConverter.ToString(md5Bytes).Replace("-", "").Substring(8, 16).ToLower(); //转16进制
                string clientIpString = DataParse.GetIPv4();
                AsyncSocket asyncs = CommonData.asyncs;
                // The body is comma-separated key=value pairs in a fixed order. A missing
                // clientVersion key throws, and the exception is only logged, so no message is
                // sent.
                string tmpstr = "userId=" + CommonData.userName + ",";
                tmpstr += "passWd=" + pwd + ",";
                tmpstr += "serverIp=" + CommonData.serverip + ",";
                tmpstr += "serverPort=" + CommonData.serverPort + ",";
                tmpstr += "clientIp=" + clientIpString + ",";
                tmpstr += "clientVersion=" + CommonData.defaultInfoDic["clientVersion"];

                // The body is wrapped in the C001 business header. It is then handed to the shared
                // socket under the same C001 code.
                tmpstr = DataParse.getBusinessHead("C001", tmpstr, true, "");
                asyncs.Send(tmpstr, "C001");
            }
            catch (Exception ee)
            {
                CommonData.logInstance.Debug(ee.Message, ee);
            }
        }
        private void logout_click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Environment.Exit ends the whole process at once, with the current exit code.
                Environment.Exit(Environment.ExitCode);
            }
            catch (Exception ee)
            {
                string errorstr = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
                CommonData.logInstance.Debug(errorstr);
            }
        }
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            //窗口移动
            try
            {
                // DragMove throws InvalidOperationException unless the left button is down, so it
                // is guarded here.
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    this.DragMove();
                }
            }
            catch (Exception ee)
            {
                string errorstr = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
                CommonData.logInstance.Debug(errorstr);
            }
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //窗口加载，初始化默认选中用户名输入文本框 及系统样式
            try
            {
                // Checking radioButtonClassic raises radioButtonClassic_Checked. That means
                // DataParse.SaveInfoA also runs once when the window loads.
                Application.Current.Dispatcher.Invoke(new Action(delegate
                  {
                      userName.Focus();
                      radioButtonClassic.IsChecked = true;
                  }));
            }
            catch (Exception ee)
            {
                string errorstr = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
                CommonData.logInstance.Debug(errorstr);
            }

        }
        private void btExit_Click_1(object sender, RoutedEventArgs e)
        {

        }

        private void radioButtonClassic_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both radio handlers call the same DataParse.SaveInfoA with no argument.
                DataParse.SaveInfoA();
            }
            catch (Exception ee)
            {
                string errorstr = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
                CommonData.logInstance.Debug(errorstr);
            }
        }

        private void radioButtonStandard_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                DataParse.SaveInfoA();
            }
            catch (Exception ee)
            {
                string errorstr = "Message:" + ee.Message + "\nSource:" + ee.Source + "\nStackTrace:" + ee.StackTrace;
                CommonData.logInstance.Debug(errorstr);
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves focus to the first empty field, user name before password, and marks the
            // key handled. When both fields are filled, the key is left unhandled.
            if (e.Key == Key.Enter)//回车时定位到未填写的输入框
            {

                if (userName.Text == "")
                {
                    userName.Focus();
                    e.Handled = true;
                    return;
                }
                if (passWord.Password == "")
                {
                    passWord.Focus();
                    e.Handled = true;
                    return;
                }
             }
        }

        private void userName_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            //用户名 只允许输入字母和数字
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("[0-9A-Za-z_]+");
            // The pattern is not anchored, so IsMatch is true if any character in the input chunk
            // is a letter, digit or underscore. "a" and "_" pass, and "-" is blocked.
            e.Handled = !re.IsMatch(e.Text);
        }

        private void passWord_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

        }



    }
}
