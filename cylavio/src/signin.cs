/*
 * Runs the trader sign-in window. The constructor prefills the server address and port from
 * CommonData.defaultInfoDic. On the login click, the code validates the inputs and stores user,
 * server and port in CommonData. It then redirects the rolling log file to a per-user folder,
 * queries an HTTP update endpoint and swaps in a downloaded updater. Finally it either opens a
 * socket connection or sends the login message over the existing one. The layout radio buttons
 * rewrite cfg/versionConfig.ini, and the dispatcher delegates let background code update the
 * progress label and close the window.
 */
using log4net;
using log4net.Repository;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace cylavio
{
    /// <summary>
    /// signin.xaml 的交互逻辑
    /// </summary>
    public partial class signin : Window
    {
        /// <summary>
        /// Delegate types used with Dispatcher.Invoke in loginCallthrift, so that progress updates
        /// and closing run on the window's UI thread.
        /// </summary>
        private delegate void windowDelegate();
        private delegate void lineDelegate(String process);

        private void windowAction()
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                CommonData.logInstance.Debug(ex.Message, ex);
            }
        }

        /// <summary>
        /// Maps a stage string to a status text and a progress bar width: "1" gives 150, "2" gives
        /// 300 and "3" gives 400. Any other value only makes label1 visible and keeps the previous
        /// text and width.
        /// </summary>
        private void lineAction(String process)
        {				//进度条方法
            try
            {
                label1.Visibility = Visibility.Visible;

                if (process == "1")
                {
                    loginLabel.Content = @"接入单元链接状态：开始登录...";
                    label1.Width = 150;
                }
                else if (process == "2")
                {
                    loginLabel.Content = @"接入单元链接状态：数据读取中...";
                    label1.Width = 300;
                }
                else if (process == "3")
                {
                    loginLabel.Content = @"接入单元链接状态：连接中...";
                    label1.Width = 400;
                }
                throw new Exception("hh");
            }
            catch (Exception ex)
            {
                CommonData.logInstance.Debug(ex.Message, ex);
            }
        }
        /// <summary>
        /// Plaintext password captured by login_click and read later by sendLoginMsg. login_click
        /// must run first, or an empty string is hashed.
        /// </summary>
        string password = "";
        public signin()
        {
            try
            {
                InitializeComponent();
                
                // If the defaultIP or defaultPort key is missing, the form falls back to an empty
                // address and port 6500.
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
            catch (Exception ex)
            {
                CommonData.logInstance.Debug(ex.Message, ex);
            }
        }
        
        public void login_click(Object sender, RoutedEventArgs evt)
        {
            try
            {
                // Checks run in order and stop at the first empty field, so each click shows at
                // most one prompt. A port such as "65a0" fails Convert.ToInt32 and returns before
                // any shared state is changed.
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

                try
                {
                    CommonData.serverPort = Convert.ToInt32(port.Text);
                }
                catch(Exception)
                {
                    Util.MessageBoxInfo("端口号必须为数字");
                    return;
                }
                // Values are published to CommonData before logging and network setup, because
                // initLogFile builds its path from CommonData.userName and the connect calls read
                // serverip and serverPort.
                CommonData.userName = userName.Text;
                CommonData.serverip = serverIp.Text;
                this.password = passWord.Password;
                initLogFile();  //设置对应账号的日志路径
                // The update check runs only when initServiceData found all required keys, because
                // checkupdate builds its request from the URL and timeout set there. checkupdate
                // can end the process on an error code or a pending update.
                if (initServiceData()==true)
                {
                    checkupdate();
                }
                // Runs after checkupdate, so when checkupdate starts AutoUpdate.exe and exits, a
                // downloaded AutoUpdateNew.exe has not yet replaced it on this login.
                autoUpgradeCheck();

                loginLabel.Content = @"当前登录状态：正在登录";
                // Three cases. If not connected, a new connection is opened. If connected to the
                // same address and port, the connection is reused and the login message is sent at
                // once. If connected elsewhere, the code closes, clears the flag and reconnects.
                // Neither connect path sends the login message from this method.
                if (!CommonData.connectInfo.isConnected)
                {
                    CommonData.asyncs.Connect(CommonData.serverip, Convert.ToInt32(CommonData.serverPort));
                    //记录最近一次连接的ip和端口
                    CommonData.connectInfo.lastIP = CommonData.serverip;
                    CommonData.connectInfo.lastPort = CommonData.serverPort;
                }
                else
                {
                    //两次登录的ip和端口是否相同
                    if (CommonData.connectInfo.lastIP == CommonData.serverip &&
                        CommonData.connectInfo.lastPort == CommonData.serverPort)
                    {
                  
                        //相同直接登录
                        CommonData.loginWin.sendLoginMsg();
                    }
                    else
                    {
                        //先断开链接
                        CommonData.asyncs.Close();
                        CommonData.connectInfo.isConnected = false;

                        //实现重连
                        CommonData.asyncs.Connect(CommonData.serverip, CommonData.serverPort);
                        //记录最近一次连接的ip和端口
                        CommonData.connectInfo.lastIP = CommonData.serverip;
                        CommonData.connectInfo.lastPort = CommonData.serverPort;
                    }
                }
            }
            catch (Exception ex)
            {
                CommonData.logInstance.Debug(ex.Message, ex);
            }
        }
		/// <summary>
		/// Points the appender named RollingLogFileAppender at
		/// Logs\&lt;userName&gt;\applicationLog.log, so user "T01" writes to
		/// Logs\T01\applicationLog.log. ActivateOptions makes the new path take effect. Any error
		/// is swallowed without logging.
		/// </summary>
		public void initLogFile()
		{
			try
			{
			    ILoggerRepository repository = LogManager.GetRepository();
			    log4net.Appender.IAppender[] appenders = repository.GetAppenders();
			    if (appenders == null) return;

			    foreach (log4net.Appender.IAppender appender in appenders)
			    {
				if (appender.Name.Equals("RollingLogFileAppender"))
				{
				    log4net.Appender.RollingFileAppender roller
				    = appender as log4net.Appender.RollingFileAppender;
							roller.File = @"Logs\" + CommonData.userName + @"\applicationLog.log";				
							roller.ActivateOptions();
				}
			    }
			    // Fetched again after reconfiguration, so CommonData.logInstance is the ClientLog
			    // logger that the rest of the client uses.
			    CommonData.logInstance = LogManager.GetLogger("ClientLog");
			}
			catch
			{
			}
		}

        /// <summary>
        /// 检查是否需要更新新的程序替代之前的autoUpdate.exe
        /// </summary>
        private void autoUpgradeCheck()
        {
            try
            {
                // Looks for AutoUpdateNew.exe in the application folder by exact name. If found,
                // it deletes the current AutoUpdate.exe, copies the new file into its place and
                // deletes the new file, so each download is applied once.
                bool upgradeFlag = false;

                DirectoryInfo topDir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                FileSystemInfo[] fileInfolist = topDir.GetFileSystemInfos();    //获取文件夹和文件列表

                foreach (FileSystemInfo fileInfo in fileInfolist)
                {
                    if (fileInfo.Name == "AutoUpdateNew.exe")
                    {
                        upgradeFlag = true;
                        break;
                    }
                }
                if (upgradeFlag)    //存在已下载的新的autoUpdateNew.exe的话
                {
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/AutoUpdate.exe"))
                    {
                        File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/AutoUpdate.exe");
                    }
                    File.Copy(AppDomain.CurrentDomain.BaseDirectory + "/AutoUpdateNew.exe", AppDomain.CurrentDomain.BaseDirectory + "/AutoUpdate.exe");
                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + "/AutoUpdateNew.exe");
                }
                
            }
            catch (Exception ex)
            {
                CommonData.logInstance.Debug("【黄金通客户端】" + ex.Message + ex.Source + ex.StackTrace);
            }
        }
        /// <summary>
        /// 检查供交易平台客户端升级的访问地址
        /// </summary>
        public void checkupdate()
        {
            try
            {
                // The query string carries clientVersion, memberId and a token. Both dictionary
                // keys must exist, or the indexer throws and the catch below skips the whole
                // check.
                String url = "clientVersion=" + CommonData.defaultInfoDic["clientVersion"] + "&memberId=" + CommonData.defaultInfoDic["memberId"] + "&token=YOUR_UPDATE_TOKEN";
                url = httpWebFunc.checkUpdateUrl + url;
                Uri uri = new Uri(url); 
                ServicePoint sp = ServicePointManager.FindServicePoint(uri);
                // The validation callback is set on ServicePointManager, which is process-wide, so
                // it also applies to later HttpWebRequest calls in this process.
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CommonData.RemoteCertificateValidationCallback);
                // The token value is replaced with asterisks before the URL is logged.
                CommonData.logInstance.Debug("【黄金通客户端】黄金通版本检测请求url："+url.Replace("YOUR_UPDATE_TOKEN", "***"));
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                request.Proxy = null;
                // The timeout is the config string stored by initServiceData, in milliseconds. A
                // non-numeric value throws and skips the check.
                request.Timeout = int.Parse(httpWebFunc.timeout);
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
        
                Stream s = response.GetResponseStream();
                StreamReader StreamReader = new StreamReader(s);
                string text = StreamReader.ReadToEnd();
                response.Close();
                s.Close();
                StreamReader.Close();
                request.Abort();
                

                CommonData.logInstance.Debug("【黄金通客户端】运维管理平台版本检测应答：" + text);
                // The reply is flattened into a string map. A missing key leaves code, updateFlag
                // or msg null after TryGetValue.
                JToken temp = JsonConvert.DeserializeObject(text) as JToken;
                Dictionary<String, String> resultMap = new Dictionary<string, string>();
                resultMap = httpWebFunc.getJsontoMap(temp);
                String code = "";
                String updateFlag = "";
                String msg = "";
                resultMap.TryGetValue("code", out code);
                resultMap.TryGetValue("updateFlag", out updateFlag);
                resultMap.TryGetValue("msg", out msg);
                // Any code other than "0", including a reply without a code, shows msg and ends
                // the process, so login never proceeds.
                if (code != "0")
                {
                    //http请求返回的code不为0，存在错误
                    MessageBox.Show(msg);
                    Environment.Exit(Environment.ExitCode);
                }
                else
                {
                    // Only "Y" triggers an update: the info dialog is shown modally on the UI
                    // thread, then AutoUpdate.exe is started and this process exits. Any other
                    // value lets login continue.
                    if (updateFlag == "Y")  //是否需要升级，Y需要升级
                    {
                        Dispatcher.Invoke(new Action(() =>
                        {
                            infoWindow infowin = new infoWindow();
                            infowin.ShowDialog();
                        }));
                        //开启自动更新exe
                        String updateFile = AppDomain.CurrentDomain.BaseDirectory + "\\AutoUpdate.exe";
                        Process.Start(updateFile);
                        CommonData.logInstance.Debug("【黄金通客户端】自动升级程序已启动！");
                        CommonData.logInstance.Debug("【黄金通客户端】当前客户端即将关闭！");
                        Environment.Exit(Environment.ExitCode);
                    }
                }
                



            }
            catch (Exception ex)
            {
                CommonData.logInstance.Debug("【黄金通客户端】" + ex.Message + ex.Source + ex.StackTrace);
            }
        }
        /// <summary>
        /// 获取业务服务器的ip、端口
        /// </summary>
        /// <returns></returns>
        public bool initServiceData()
        {
            // Returns true when memberId, serviceIP, servicePort, clientVersion, timeout and
            // socketType are all present. The update URL is socketType, "://", serviceIP, ":",
            // servicePort and "/checkUpdate.htm?", and checkupdate appends the query.
            bool results = false;
            String configFilepath = AppDomain.CurrentDomain.BaseDirectory;
            try
            {
                if (CommonData.defaultInfoDic.ContainsKey("memberId")
                    && CommonData.defaultInfoDic.ContainsKey("serviceIP")
                    && CommonData.defaultInfoDic.ContainsKey("servicePort")
                    && CommonData.defaultInfoDic.ContainsKey("clientVersion")
                    && CommonData.defaultInfoDic.ContainsKey("timeout")
                    && CommonData.defaultInfoDic.ContainsKey("socketType"))
                {
                    results = true;
                    httpWebFunc.checkUpdateUrl = CommonData.defaultInfoDic["socketType"] + "://" + CommonData.defaultInfoDic["serviceIP"] + ":" + CommonData.defaultInfoDic["servicePort"] + "/checkUpdate.htm?";
                    httpWebFunc.timeout = CommonData.defaultInfoDic["timeout"];
                    // Certificate checking is switched on only when cerCheck is "1". Otherwise
                    // httpWebFunc.cerCheck keeps whatever value it already had.
                    if(CommonData.defaultInfoDic["cerCheck"] == "1")
                    {
                        httpWebFunc.cerCheck = true;
                    }
                }
                else
                {
                    MessageBox.Show("配置文件：" + configFilepath + "cfg\\defaultConfig.ini中关于后台管理端的配置信息有误！");
                }
            }
            catch (Exception)
            {
                MessageBox.Show("读取配置文件：" + configFilepath + "cfg/defaultConfig.ini失败！");
            }
            return results;
        }

        /// <summary>
        /// Builds a comma-separated key=value login record and sends it on the shared socket in
        /// CommonData.asyncs, after first clearing CommonData.UserCode.
        /// </summary>
        public void sendLoginMsg()
        {
            try
            {
                CommonData.UserCode = "";
                // The password is turned into GBK bytes before hashing, so the digest of a
                // non-ASCII password depends on that encoding.
                System.Text.Encoding file = System.Text.Encoding.GetEncoding("GBK");
                byte[] owner = file.GetBytes(password);
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] hash = md5.ComputeHash(owner);
                // The 16-byte hash becomes 32 hex characters once BitConverter's hyphens are
                // removed. Substring(8, 16) keeps characters 8 to 23, the middle eight bytes, in
                // lower case. For the hex form 00112233445566778899AABBCCDDEEFF, the result is
                // 445566778899aabb.
                string md5psw = BitConverter.ToString(hash).Replace("-", "").Substring(8, 16).ToLower();
                //获取IPv4地址
                string localIP = DataParse.GetIPv4();
                AsyncSocket as1 = CommonData.asyncs;
                // The fields are joined as userId, passWd, serverIp, serverPort, clientIp and
                // clientVersion, each followed by a comma except the last.
                String sLogin = "userId=" + CommonData.userName + ",";
                sLogin = sLogin + "passWd=" + md5psw + ",";
                sLogin = sLogin + "serverIp=" + CommonData.serverip + ",";
                sLogin = sLogin + "serverPort=" + CommonData.serverPort + ",";
                sLogin = sLogin + "clientIp=" + localIP + "," ;
                sLogin = sLogin + "clientVersion=" + CommonData.clientVersion ;
                // The record is wrapped by DataParse.getBusinessHead under code C001 before
                // sending.
                sLogin = DataParse.getBusinessHead("C001", sLogin, true, "");
                as1.Send(sLogin);

            }
            catch (Exception ex)
            {
                CommonData.logInstance.Debug(ex.Message, ex);
            }
        }
        /// <summary>
        /// Runs the three progress stages and then closes the window, each through
        /// Dispatcher.Invoke. Invoke blocks until the UI thread has run each step, so the steps
        /// stay in order even when called from a worker thread.
        /// </summary>
        private void loginCallthrift()
        {
            try
            {
                this.Dispatcher.Invoke(new lineDelegate(lineAction), new Object[] { "1" });
                this.Dispatcher.Invoke(new lineDelegate(lineAction), new Object[] { "2" });
                this.Dispatcher.Invoke(new lineDelegate(lineAction), new Object[] { "3" });
                this.Dispatcher.Invoke(new windowDelegate(windowAction));
               


            }
            catch (Exception ex)
            {
                string info = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(info);
            }
        }
        private void logout_click(Object sender, RoutedEventArgs e)
        {
            try
            {
                // Ends the whole process, not just this window.
                Environment.Exit(Environment.ExitCode);
            }
            catch (Exception ex)
            {
                string info = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(info);
            }
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The button check matters because DragMove throws when the left mouse button is
                // not pressed.
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    this.DragMove();
                }
            }
            catch (Exception ex)
            {
                string info = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(info);
            }
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                userName.Focus();
                // Layout "c" selects the classic radio button and "s" the standard one. Any other
                // value shows an error, closes the window and ends the process.
                if (CommonData.layout == "c")
                {
                    this.radioButtonClassic.IsChecked = true;
                }
                else if (CommonData.layout == "s")
                {
                    this.radioButtonStandard.IsChecked = true;
                }
                else
                {
                    MessageBox.Show("系统配置文件[cfg/versionConfig.ini]读取错误！", "提示");
                    this.Close();
                    Environment.Exit(0);
                }
            }
            catch (Exception ex)
            {
                string info = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(info);
            }
        }

        private void btExit_Click_1(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// 改变客户端模式为经典版
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonClassic_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // The layout is set before the file is written, so the rewritten file records the
                // new mode.
                CommonData.layout = "c";
                StreamReader cfg = new System.IO.StreamReader(@"cfg/versionConfig.ini");//读取配置文件 
                // Substring(6) drops the six-character "price=" prefix of the first line, so the
                // file must start with the price line. A missing file or a shorter line throws,
                // and nothing is written.
                string price = cfg.ReadLine().Substring(6);
                cfg.Close();
                string configFilepath = @"cfg/versionConfig.ini";

                if (!File.Exists(configFilepath))
                {
                    File.Create(configFilepath);
                }
                // FileMode.Create truncates the file, and the four lines are rewritten in a fixed
                // order in the system's default code page: price, layout, font, tjUpdate. Any
                // other lines in the file are lost.
                FileStream fs = new FileStream(configFilepath, FileMode.Create, FileAccess.ReadWrite);
                StreamWriter sw = new StreamWriter(fs, Encoding.Default);

                string s1 = "price=" + price;
                string s2 = "layout=" + CommonData.layout;
                string s3 = "font=" + CommonData.fontsize;
                string s4 = "tjUpdate=" + CommonData.tjUpdate;
                sw.WriteLine(s1);
                sw.WriteLine(s2);
                sw.WriteLine(s3);
                sw.WriteLine(s4);
                sw.Flush();
                sw.Close();
            }
            catch (Exception ex)
            {
                string info = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(info);
            }

        }
        /// <summary>
        /// 改变客户端模式为标准版
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonStandard_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same rewrite as radioButtonClassic_Checked but with layout "s". Change both
                // handlers together to keep the file format identical.
                CommonData.layout = "s";
                StreamReader cfg = new System.IO.StreamReader(@"cfg/versionConfig.ini");//读取配置文件 
                string price = cfg.ReadLine().Substring(6);
                cfg.Close();
                string configFilepath = @"cfg/versionConfig.ini";
                if (!File.Exists(configFilepath))
                {
                    File.Create(configFilepath);
                }
                FileStream fs = new FileStream(configFilepath, FileMode.Create, FileAccess.ReadWrite);
                StreamWriter sw = new StreamWriter(fs, Encoding.Default);

                string s1 = "price=" + price;
                string s2 = "layout=" + CommonData.layout;
                string s3 = "font=" + CommonData.fontsize;
                string s4 = "tjUpdate=" + CommonData.tjUpdate;
                sw.WriteLine(s1);
                sw.WriteLine(s2);
                sw.WriteLine(s3);
                sw.WriteLine(s4);
                sw.Flush();
                sw.Close();
            }
            catch (Exception ex)
            {
                string info = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;
                CommonData.logInstance.Debug(info);
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves focus to the first empty field (user name, then password) and marks the
            // key handled. When both fields are filled, the key is left unhandled.
            if (e.Key == Key.Return)
            {
                if (userName.Text == "")
                {
                    userName.Focus();
                    e.Handled = true;
                }
                else if (passWord.Password == "")
                {
                    passWord.Focus();
                    e.Handled = true;
                }
            }
        }
        
    }
}
