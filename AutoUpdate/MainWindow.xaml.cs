/*
 * Checks a server for a newer client build and, when one is offered, downloads, backs up, unpacks
 * and installs it while showing progress in this window. The constructor does the first part on
 * the UI thread: initServiceData loads cfg/defaultConfig.ini into httpWebFunc's shared settings, a
 * running client started from the current directory can be killed, the certificate callback is
 * installed and the check URL is asked whether an update is due. If it is, updatefiles runs on a
 * background thread and calls HttpDownloadFile, CopyDirectory, unZipFile and dealwithfiles in that
 * order, sending stage codes to lineAction through the Dispatcher. A failed stage ends the process
 * through lineAction("5"), so later stages never run after one fails. unZipFile sets the static
 * xiekaFlg that dealwithfiles reads afterwards.
 */
using AutoUpdate.Properties;
using ICSharpCode.SharpZipLib.Zip;
using log4net;
using log4net.Config;
using MessageboxShow;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;


namespace AutoUpdate
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();


            // Any exception in the start-up sequence, including a bad timeout value or a failed
            // check request, lands in the catch below, is logged and ends the process.
            try
            {
                // The settings must be loaded first, because every URL, the timeout and the
                // certificate mode used below come from them.
                if (!initServiceData())
                {
                    Environment.Exit(Environment.ExitCode);
                }
                httpWebFunc.versionChn = "黄金通";
                title.Content = "黄金通自动升级";

                // Pauses the UI thread for one second before the process scan.
                Thread.Sleep(1000);
                Process[] ps = Process.GetProcesses();
                foreach (Process P in ps)
                {
                    // Reading MainModule can throw for processes this account may not inspect, so
                    // each process gets its own try and a failure only skips that process.
                    try
                    {
                        if (P.ProcessName == "goldtrade")                                                  //可以自已写一个API根据进程名获取完整路径工作量大 略过这步直按用自动化
                        {
                            String path2 = P.MainModule.FileName;                                   //返回 进程完志路径(必须有权限)不然会"模块信息 305:拒绝访问" 
                            String path1 = Environment.CurrentDirectory + "\\goldtrade.exe";    //返回 应用程序路径(必须有权限)
                            // Only a client started from the current directory is offered for
                            // closing; a same-named process running from another folder is left
                            // alone.
                            if (path2 == path1)
                            {
                                httpWebFunc.logInstance.Info("【自动升级程序】" + "进程路径：" + path2 + "***当前目录客户端路径：" + path1);
                                // Cancel ends the updater without changing anything; OK kills the
                                // process so its files can be replaced later.
                                if (MessageBox.Show("检测到" + httpWebFunc.versionChn + "正在运行当中，是否强制关闭" + httpWebFunc.versionChn + "并进行升级？", "提示", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                                {
                                    Environment.Exit(Environment.ExitCode);
                                }
                                else
                                {
                                    httpWebFunc.logInstance.Info("【自动升级程序】" + P.MainModule.FileName);
                                    P.Kill();
                                }
                            }

                        }
                    }
                    catch
                    {
                        httpWebFunc.logInstance.Info("【自动升级程序】强制关闭进程中出现异常！进程已关闭！");
                    }

                }

                // The callback is process-wide and applies to every HTTPS request made afterwards,
                // including the package download on the background thread.
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(RemoteCertificateValidationCallback);
                // Constructing the certificate throws if vest_cert\ryms.cer cannot be read, which
                // sends start-up into the catch block and exits.
                X509Certificate file = new X509Certificate("vest_cert\\ryms.cer");


                string abc = httpWebFunc.checkUpdateUrl + "clientVersion=" + httpWebFunc.defaultInfoDic["clientVersion"] + "&memberId=" + httpWebFunc.defaultInfoDic["memberId"] + "&token=YOUR_TOKEN";
                httpWebFunc.logInstance.Debug("【自动升级程序】" + "黄金通版本检测请求url：" + abc);
                //创建请求对象
                HttpWebRequest wReq = WebRequest.Create(abc) as HttpWebRequest;
                wReq.Proxy = null;
                // HttpWebRequest.Timeout is in milliseconds; the configured string must parse as
                // an integer or int.Parse throws.
                wReq.Timeout = int.Parse(httpWebFunc.timeout);
                httpWebFunc.logInstance.Info("【自动升级程序】" + "timeout：" + httpWebFunc.timeout);
                //获取响应内容
                HttpWebResponse wResp = wReq.GetResponse() as HttpWebResponse;
                System.IO.Stream s = wResp.GetResponseStream();

                System.IO.StreamReader sr = new System.IO.StreamReader(s);
                string jsonStr = sr.ReadToEnd(); ;
                httpWebFunc.logInstance.Info("【自动升级程序】" + "自动升级版本校验回报：" + jsonStr);


                // The response is parsed as generic JSON and flattened by
                // httpWebFunc.getJsontoMap, so only the keys it returns are looked up below.
                JToken @params = JsonConvert.DeserializeObject(jsonStr) as JToken;
                Dictionary<string, string> resMap = new Dictionary<string, string>();
                resMap = httpWebFunc.getJsontoMap(@params);
                string code = "";
                string updateFlag = "";
                string msg = "";
                // TryGetValue leaves a key that is absent as null, so a response without "code"
                // fails the check and shows an empty message.
                resMap.TryGetValue("code", out code);
                resMap.TryGetValue("updateFlag", out updateFlag);
                resMap.TryGetValue("msg", out msg);
                wResp.Close();
                s.Close();
                sr.Close();
                wReq.Abort();
                // Only code "0" counts as a successful check; any other value shows the server's
                // msg and ends the process.
                if (code != "0")
                {
                    MessageBox.Show(msg);
                    Environment.Exit(Environment.ExitCode);
                }
                else
                {
                    // Only updateFlag "Y" starts an update; any other value is treated as already
                    // up to date.
                    if (updateFlag == "Y")
                    {

                        // The update runs on a background thread so the window keeps painting;
                        // being a background thread, it does not keep the process alive once it
                        // exits.
                        Thread thread2 = new Thread(new ThreadStart(updatefiles));
                        thread2.SetApartmentState(ApartmentState.MTA);
                        thread2.IsBackground = true;
                        thread2.Start();



                    }
                    else
                    {
                        MessageBox.Show(httpWebFunc.versionChn + "已是最新版本！");
                        Environment.Exit(Environment.ExitCode);
                    }

                }
            }
            catch (Exception ex)
            {

                httpWebFunc.logInstance.Info("【自动升级程序】" + ex.Message + ex.Source + ex.StackTrace);
                Environment.Exit(Environment.ExitCode);
            }
        }
        #region 读取配置文件
        /// <summary>
        /// Set by unZipFile when the package holds ShecAid.exe, and read by dealwithfiles to decide
        /// whether to start it.
        /// </summary>
        public static Boolean xiekaFlg = false;
        public static string seatID = "";


        /// <summary>
        /// 读取配置文件
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public void readDicInfo(string filePath, Dictionary<string, string> dic)
        {
            try
            {
                // The path is resolved against the current directory, not the executable's folder,
                // so starting the updater from elsewhere finds a different file.
                filePath = System.Environment.CurrentDirectory + "/" + filePath;
                StreamReader sr = new StreamReader(filePath, Encoding.Default);
                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    // Each line splits at its first "=": "url=a=b" gives key "url" and value
                    // "a=b"; lines without "=" are ignored and nothing is trimmed.
                    int tempindex = line.IndexOf("=");
                    if (tempindex != -1)
                    {
                        String tempKey = line.Substring(0, tempindex);
                        string tempStr = line.Substring(tempindex + 1);
                        // Add throws on a repeated key; the catch then logs it and stops reading,
                        // keeping only the entries added before the duplicate.
                        dic.Add(tempKey, tempStr);
                    }
                }
                sr.Close();
            }
            catch (Exception e)
            {
                string tmepMsg = "Message:" + e.Message + "\nSource:" + e.Source + "\nStackTrace:" + e.StackTrace;
                httpWebFunc.logInstance.Debug("【自动升级程序】" + tmepMsg);
            }

        }
        #endregion

        #region http验证回调(静态)
        /// <summary>
        /// With cerCheck on, the server is accepted only if its public key matches the one in
        /// vest_cert\ryms.cer, whatever the platform's own chain check found. With cerCheck off, a
        /// certificate without policy errors is accepted, and one with errors is still accepted if
        /// its public key matches the local file; a missing file or any exception rejects it.
        /// </summary>
        public static Boolean RemoteCertificateValidationCallback(Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {

            if (httpWebFunc.cerCheck)
            {
                httpWebFunc.logInstance.Debug("【自动升级程序】" + "管理系统证书校验");
                X509Certificate file = new X509Certificate("vest_cert\\ryms.cer");
                byte[] mycert = certificate.GetPublicKey();
                byte[] file2 = file.GetPublicKey();

                return bytesEquals(mycert, file2);
            }
            else
            {
                if (sslPolicyErrors == SslPolicyErrors.None)
                {
                    return true;
                }
                try
                {
                    X509Certificate file = new X509Certificate("vest_cert\\ryms.cer");
                    return certificate != null && bytesEquals(certificate.GetPublicKey(), file.GetPublicKey());
                }
                catch
                {
                    return false;
                }
            }
        }
        #endregion

        #region 比较两个byte数组是否相同(静态)
        /// <summary>
        /// Compares two arrays byte by byte; null on either side or unequal lengths gives false,
        /// and two empty arrays give true.
        /// </summary>
        private static Boolean bytesEquals(Byte[] byte1, Byte[] byte2)
        {
            if (byte1 == null || byte2 == null)
                return false;
            if (byte1.Length != byte2.Length)
            {
                return false;
            }
            else
            {
                for (int i = 0; i < byte1.Length; i++)
                {
                    if (byte1[i] != byte2[i])
                        return false;
                }
            }
            return true;
        }
        #endregion

        #region 文件升级
        /// <summary>
        /// 文件升级
        /// </summary>
        public bool dealwithfiles()
        {
            try
            {

                // xiekaFlg is only true if unZipFile met a file named ShecAid.exe in the package
                // during this run.
                if (xiekaFlg)
                {
                    try
                    {
                        Process.Start("ShecAid.exe");
                    }
                    catch (Exception e)
                    {
                        httpWebFunc.logInstance.Info("【自动升级程序】" + e.Message + e.Source + e.StackTrace);
                        // A failure to start that program is logged but still reported as success,
                        // so the update is not marked as failed.
                        return true;
                    }


                }

                return true;
            }
            catch (Exception err)
            {
                httpWebFunc.logInstance.Info("【自动升级程序】" + err.Message + err.Source + err.StackTrace);
                return false;
            }
        }
        #endregion

        #region 解压zip文件
        /// <summary>
        /// 解压zip文件
        /// </summary>
        /// <param name="TargetFile">压缩包路径</param>
        /// <param name="fileDir">文件目录</param>
        /// <returns></returns>
        public bool unZipFile(string TargetFile, string fileDir)
        {
            try
            {
                httpWebFunc.logInstance.Info("【自动升级程序】" + "准备解压文件！");
                // SharpZipLib's ZipInputStream reads entries in sequence; each entry's data must
                // be read before GetNextEntry moves on, which it does on its own for skipped
                // entries.
                ZipInputStream zin = new ZipInputStream(File.OpenRead(TargetFile.Trim()));//压缩包名字,路径加上文件名
                ZipEntry theEntry;
                string rootDir = fileDir;
                string dir = " ";
                while ((theEntry = zin.GetNextEntry()) != null)
                {
                    // Entries whose full path resolves outside fileDir, for example "..\\x.dll",
                    // are skipped instead of written.
                    if (!isInsideDir(fileDir, fileDir + "\\" + theEntry.Name))
                    {
                        httpWebFunc.logInstance.Info("【自动升级程序】" + "跳过路径不在安装目录内的文件：" + theEntry.Name);
                        continue;
                    }
                    // dir keeps the entry's directory up to and including its first backslash:
                    // "a\\b\\c.txt" gives "a\\", while "bin\\x.dll" gives "bin" unchanged.
                    dir = Path.GetDirectoryName(theEntry.Name);
                    if (dir.IndexOf("\\") >= 0)
                    {
                        dir = dir.Substring(0, dir.IndexOf("\\") + 1);
                    }
                    string dirPath = Path.GetDirectoryName(theEntry.Name);

                    string fileName = Path.GetFileName(theEntry.Name);
                    // Path.GetDirectoryName returns "" rather than " " for a root entry, so this
                    // branch runs for root entries too: "x.dll" gives rootDir fileDir + "\\", and
                    // "bin\\x.dll" gives fileDir\bin, created if missing.
                    if (dirPath != " ")
                    {
                        rootDir = fileDir + "\\" + dirPath;
                        if (!Directory.Exists(rootDir))
                        {
                            Directory.CreateDirectory(rootDir);

                        }
                    }
                    else if (dirPath == " " && fileName != "")
                    {
                        rootDir = fileDir;
                    }
                    else if (dirPath != " " && fileName != "" && dirPath.IndexOf("\\") > 0)
                    {
                        rootDir = fileDir + "\\" + dirPath;
                    }
                    // For a one-level entry such as "bin\\x.dll", dirPath equals dir and rootDir
                    // is set again to fileDir\bin.
                    if (dirPath == dir)
                    {

                        rootDir = fileDir + "\\" + dir;
                    }

                    // Directory entries have an empty file name and write nothing; their folders
                    // come from the Directory.CreateDirectory call above.
                    if (fileName != String.Empty)
                    {
                        // A new updater executable is written as AutoUpdateNew.exe (or
                        // autoupdateNew.exe for the lowercase name) rather than over the updater's
                        // own file.
                        if (fileName.Contains("AutoUpdate.exe"))
                        {
                            fileName = "AutoUpdateNew.exe";
                        }
                        if (fileName.Contains("autoUpdate.exe"))
                        {
                            fileName = "autoupdateNew.exe";
                        }
                        if (fileName.Contains("ShecAid.exe"))
                        {
                            xiekaFlg = true;
                        }
                        // These libraries and Log4NetUpdate.xml are the files this updater itself
                        // loads, so the package's copies are never written.
                        if (!fileName.Contains("ICSharpCode.SharpZipLib.dll")
                            && !fileName.Contains("log4net.dll")
                            && !fileName.Contains("msvcp140.dll")
                            && !fileName.Contains("vcruntime140.dll")
                            && !fileName.Contains("Log4NetUpdate.xml")
                            && !fileName.Contains("Newtonsoft.Json.dll"))
                        {
                            // These ini files are skipped only if they already exist under
                            // BaseDirectory/cfg, checked there whatever folder the entry has; a
                            // fresh install still receives them from the package.
                            if ((fileName.Contains("concod.ini")) && File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/cfg/concod.ini"))
                            {
                                httpWebFunc.logInstance.Info("【自动升级程序】" + "本地存在concod.ini文件，升级不覆盖");
                            }
                            else if ((fileName.Contains("concoddis.ini")) && File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/cfg/concoddis.ini"))
                            {
                                httpWebFunc.logInstance.Info("【自动升级程序】" + "本地存在 concoddis.ini文件，升级不覆盖");
                            }
                            else if ((fileName.Contains("tradeInfo.ini")) && File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/cfg/tradeInfo.ini"))
                            {
                                httpWebFunc.logInstance.Info("【自动升级程序】" + "本地存在 tradeInfo.ini文件，升级不覆盖");
                            }
                            else if ((fileName.Contains("condis.ini")) && File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/cfg/condis.ini"))
                            {
                                httpWebFunc.logInstance.Info("【自动升级程序】" + "本地存在 condis.ini文件，升级不覆盖");
                            }
                            else if ((fileName.Contains("dockconfig.ini")) && File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/cfg/dockconfig.ini"))
                            {
                                httpWebFunc.logInstance.Info("【自动升级程序】" + "本地存在 dockconfig.ini文件，升级不覆盖");
                            }
                            else if ((fileName.Contains("versionConfig.ini")) && File.Exists(AppDomain.CurrentDomain.BaseDirectory + "/cfg/versionConfig.ini"))
                            {
                                httpWebFunc.logInstance.Info("【自动升级程序】" + "本地存在 versionConfig.ini文件，升级不覆盖");
                            }
                            else if (fileName.Contains("updateLog.log"))
                            {

                            }
                            else
                            {
                                // File.Create overwrites an existing file of the same name; the
                                // loop copies the entry in 2048-byte chunks until Read returns 0
                                // at the entry's end.
                                FileStream fs = File.Create(rootDir + "\\" + fileName);

                                int size = 2048;
                                byte[] data = new byte[2048];
                                while (true)
                                {
                                    size = zin.Read(data, 0, data.Length);
                                    if (size > 0)
                                    {
                                        fs.Write(data, 0, size);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                fs.Close();
                            }
                        }
                    }


                }
                zin.Close();
                return true;
            }
            catch (Exception ex)
            {
                // The message box is shown from the background thread; returning false makes
                // updatefiles end the process.
                MessageBox.Show("自动升级失败：解压缩文件失败！");
                httpWebFunc.logInstance.Info("【自动升级程序】" + ex.Message + ex.Source + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Both paths go through Path.GetFullPath so ".." segments are resolved before comparing.
        /// The separator is added so a sibling such as "C:\\appX" does not count as inside
        /// "C:\\app", and the prefix test ignores case.
        /// </summary>
        private static bool isInsideDir(string baseDir, string target)
        {
            string basePath = Path.GetFullPath(baseDir);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(target);
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region 判断文件是否被占用
        /// <summary>
        /// Tries to open the file exclusively; any failure, a missing file included, is logged and
        /// reported as in use.
        /// </summary>
        public static bool IsFileInUse(string fileName)
        {
            bool inUse = true;
            FileStream fs = null;
            try
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
                inUse = false;
            }
            catch (Exception ex)
            {
                httpWebFunc.logInstance.Info("【自动升级程序】" + ex.Message + ex.Source + ex.StackTrace);
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }
            return inUse;//true表示正在使用,false没有使用
        }
        #endregion

        #region 下载文件
        /// <summary>
        /// Returns path when the body was saved, or "" when the server answered with JSON or any
        /// exception occurred; both failure cases show a message box first.
        /// </summary>
        public static string HttpDownloadFile(string url, string path)
        {
            try
            {

                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(RemoteCertificateValidationCallback);
                X509Certificate file = new X509Certificate("vest_cert\\ryms.cer");
                httpWebFunc.logInstance.Debug("【自动升级程序】" + "开始下载文件，url：" + url);
                // 设置参数
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                request.Proxy = null;
                request.Timeout = int.Parse(httpWebFunc.timeout);
                //发送请求并获取相应回应数据
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                Stream responseStream = response.GetResponseStream();
                // The server signals failure by answering with this exact JSON content type
                // instead of the package; any other content type is saved as the zip.
                if (response.ContentType == "application/json;charset=UTF-8")
                {
                    //读取返回流
                    System.IO.StreamReader sr = new System.IO.StreamReader(responseStream);
                    string jsonStr = sr.ReadToEnd(); ;
                    httpWebFunc.logInstance.Debug("【自动升级程序】" + "下载文件返回jsonstr：" + jsonStr);
                    JToken @params = JsonConvert.DeserializeObject(jsonStr) as JToken;
                    Dictionary<string, string> resMap = new Dictionary<string, string>();
                    resMap = httpWebFunc.getJsontoMap(@params);
                    string code = "";
                    string msg = "";
                    resMap.TryGetValue("code", out code);
                    resMap.TryGetValue("msg", out msg);
                    // Code "997" means an update is due but not allowed right now, and gets a
                    // fixed message telling the user to download by hand; other codes show the
                    // server's msg.
                    if (code == "997")
                    {
                        MessageBox.Show("客户端需要升级，但当前时间不允许升级客户端！请到官网手动下载升级");
                    }
                    else
                    {
                        MessageBox.Show(msg);
                    }
                    return "";
                }
                else
                {
                    // FileMode.Create truncates any earlier download.zip, and the body is copied
                    // in 1024-byte blocks until Read returns 0.
                    Stream stream = new FileStream(path, FileMode.Create);
                    byte[] bArr = new byte[1024];
                    int size = responseStream.Read(bArr, 0, (int)bArr.Length);
                    while (size > 0)
                    {
                        stream.Write(bArr, 0, size);
                        size = responseStream.Read(bArr, 0, (int)bArr.Length);
                    }
                    stream.Close();
                    responseStream.Close();
                    response.Close();
                    request.Abort();
                }


            }
            catch (Exception ex)
            {
                httpWebFunc.logInstance.Info("【自动升级程序】" + ex.Message + ex.Source + ex.StackTrace);
                MessageBox.Show("自动升级失败：下载升级数据包失败！");
                path = "";
            }

            return path;
        }
        #endregion

        #region 更新文件并检测
        /// <summary>
        /// Runs on the background thread, so every UI change goes through Dispatcher.Invoke. Stage
        /// codes 1 to 4 move the progress bar, and "5" ends the process from inside lineAction, so
        /// a failing step never reaches the steps after it.
        /// </summary>
        private void updatefiles()
        {
            try
            {
                string downloadClient = httpWebFunc.downloadClientUrl + "memberId=" + httpWebFunc.defaultInfoDic["memberId"] + "&token=YOUR_TOKEN";
                this.Dispatcher.Invoke(new lineDelegate(lineAction), "1");
                httpWebFunc.logInstance.Info("【自动升级程序】" + "下载升级压缩包请求");
                // download.zip is relative to the current directory, and unZipFile reads it from
                // there later.
                if (HttpDownloadFile(downloadClient, "download.zip") == "")
                {
                    this.Dispatcher.Invoke(new lineDelegate(lineAction), "5");
                }
                httpWebFunc.logInstance.Info("【自动升级程序】" + "文件下载成功！");
                if (!System.IO.Directory.Exists("clientBackup"))
                {
                    System.IO.Directory.CreateDirectory("clientBackup");
                }
                this.Dispatcher.Invoke(new lineDelegate(lineAction), "2");
                // The whole install folder is copied into BaseDirectory\clientBackup before
                // unpacking, so the old files survive if extraction breaks halfway.
                if (!CopyDirectory(AppDomain.CurrentDomain.BaseDirectory, AppDomain.CurrentDomain.BaseDirectory + "clientBackup" + "\\"))
                {
                    httpWebFunc.logInstance.Info("【自动升级程序】" + "备份老版本失败！");
                    this.Dispatcher.Invoke(new lineDelegate(lineAction), "5");
                }
                httpWebFunc.logInstance.Info("【自动升级程序】" + "本地版本备份完成！");
                this.Dispatcher.Invoke(new lineDelegate(lineAction), "3");
                // Extraction goes into BaseDirectory, overwriting the installed files apart from
                // the skipped ones.
                if (!unZipFile("download.zip", AppDomain.CurrentDomain.BaseDirectory))
                {
                    httpWebFunc.logInstance.Info("【自动升级程序】" + "解压失败！");
                    this.Dispatcher.Invoke(new lineDelegate(lineAction), "5");
                }
                httpWebFunc.logInstance.Info("【自动升级程序】" + "解压文件成功！");
                this.Dispatcher.Invoke(new lineDelegate(lineAction), "4");



                if (!dealwithfiles())
                {
                    httpWebFunc.logInstance.Info("【自动升级程序】" + "安装数据包失败！");
                    this.Dispatcher.Invoke(new lineDelegate(lineAction), "5");
                }
                else
                {

                    // The package is only deleted after a successful install; on failure the
                    // process has already ended and download.zip stays.
                    System.IO.File.Delete(AppDomain.CurrentDomain.BaseDirectory + "download.zip");
                    var result = TopMostMessageBox.Show("自动升级完成，即将启动" + httpWebFunc.versionChn + "！", "", System.Windows.Forms.MessageBoxButtons.OKCancel);
                    // The client is started only when the user confirms; either way the updater
                    // then exits.
                    if (result.ToString() == "OK")
                    {
                        Process.Start(AppDomain.CurrentDomain.BaseDirectory + "\\goldtrade.exe");
                    }
                    Environment.Exit(Environment.ExitCode);
                }
            }
            catch (Exception ex)
            {
                httpWebFunc.logInstance.Info("【自动升级程序】" + ex.Message + ex.Source + ex.StackTrace);
                MessageBox.Show("自动升级失败，请重新启动客户端！");
                Environment.Exit(Environment.ExitCode);

            }

        }
        #endregion

        #region 备份文件
        //遍历指定文件夹下的所有文件并拷贝到指定目录下 
        //此方法为递归调用 
        public static bool CopyDirectory(string srcPath, string destPath)
        {
            // Copies one folder level and recurses into subfolders; any exception stops the copy,
            // is logged and returns false, keeping what was already copied.
            try
            {
                DirectoryInfo dir = new DirectoryInfo(srcPath);
                FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();  //获取目录下（不包含子目录）的文件和子目录   
                foreach (FileSystemInfo i in fileinfo)
                {
                    if (i is DirectoryInfo)  //判断是否文件夹   
                    {
                        // A folder named clientBackup is skipped at every level, so the backup
                        // target is never copied into itself.
                        if (i.Name == "clientBackup")
                        {

                        }
                        else
                        {
                            if (!Directory.Exists(destPath + i.Name))
                            {
                                Directory.CreateDirectory(destPath + i.Name);   //目标目录下不存在此文件夹即创建子文件夹   
                            }
                            CopyDirectory(i.FullName, destPath + i.Name + "/");    //递归调用复制子文件夹   
                        }
                    }
                    else
                    {
                        // The two runtime DLLs are only copied when the backup lacks them; all
                        // other files overwrite earlier backups.
                        if (i.Name.Contains("msvcp140.dll") && File.Exists(destPath + i.Name))
                        {

                        }
                        else
                        {
                            if (i.Name.Contains("vcruntime140.dll") && File.Exists(destPath + i.Name))
                            {

                            }
                            else
                            {
                                File.Copy(i.FullName, destPath + "\\" + i.Name, true);      //不是文件夹即复制文件，true表示可以覆盖同名文件   
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                httpWebFunc.logInstance.Info("【自动升级程序】" + ex.Message + ex.Source + ex.StackTrace);
                return false;
            }
        }
        #endregion

        #region 升级进度条
        /// <summary>
        /// Maps a stage code to a status text and a progress bar width: "1" 150, "2" 250, "3" 350,
        /// "4" 430. "0" and "5" show failure and exit, "0" first starting cylavio.exe; any other
        /// string only makes the bar visible. Must run on the UI thread.
        /// </summary>
        private void lineAction(string process)
        {
            try
            {
                label.Visibility = Visibility.Visible;
                if (process == "0")
                {
                    loginLabel.Content = "自动升级失败！";
                    label.Width = 0;
                    Process.Start(AppDomain.CurrentDomain.BaseDirectory + "\\cylavio.exe");
                    Environment.Exit(Environment.ExitCode);
                }
                if (process == "1")
                {
                    loginLabel.Content = "正在下载自动升级数据包...";
                    label.Width = 150;
                }
                else if (process == "2")
                {
                    loginLabel.Content = "正在备份本地版本...";
                    label.Width = 250;
                }
                else if (process == "3")
                {
                    loginLabel.Content = "正在解压缩升级包...";
                    label.Width = 350;
                }
                else if (process == "4")
                {
                    loginLabel.Content = "正在升级客户端...";
                    label.Width = 430;
                }
                else if (process == "5")
                {
                    loginLabel.Content = "自动升级失败！";
                    label.Width = 0;
                    Environment.Exit(Environment.ExitCode);
                }
            }
            catch (Exception e)
            {
                httpWebFunc.logInstance.Info("【自动升级程序】" + e.Message + e.Source + e.StackTrace);
            }
        }
        /// <summary>
        /// Matches lineAction so the background thread can marshal it through Dispatcher.Invoke.
        /// </summary>
        private delegate void lineDelegate(string process);
        #endregion

        #region 初始化服务器配置
        /// <summary>
        /// Returns true only when all six required keys were read; a missing or unreadable file
        /// leaves them absent, because readDicInfo logs its own errors, and ends in the error
        /// message.
        /// </summary>
        public bool initServiceData()
        {
            Boolean flg = false;
            string path = AppDomain.CurrentDomain.BaseDirectory;
            readDicInfo("cfg/defaultConfig.ini", AutoUpdate.httpWebFunc.defaultInfoDic);
            try
            {
                if (httpWebFunc.defaultInfoDic.ContainsKey("memberId") &&
                  httpWebFunc.defaultInfoDic.ContainsKey("serviceIP") &&
                  httpWebFunc.defaultInfoDic.ContainsKey("servicePort") &&
                  httpWebFunc.defaultInfoDic.ContainsKey("clientVersion") &&
                  httpWebFunc.defaultInfoDic.ContainsKey("timeout") &&
                  httpWebFunc.defaultInfoDic.ContainsKey("socketType"))
                {
                    flg = true;
                    httpWebFunc.checkUpdateUrl = httpWebFunc.defaultInfoDic["socketType"] + "://" + httpWebFunc.defaultInfoDic["serviceIP"] + ":" + httpWebFunc.defaultInfoDic["servicePort"] + "/checkUpdate.htm?";
                    httpWebFunc.downloadClientUrl = httpWebFunc.defaultInfoDic["socketType"] + "://" + httpWebFunc.defaultInfoDic["serviceIP"] + ":" + httpWebFunc.defaultInfoDic["servicePort"] + "/downloadClient.htm?";
                    // Kept as a string; it is parsed with int.Parse at each request.
                    httpWebFunc.timeout = httpWebFunc.defaultInfoDic["timeout"];
                    // Strict public-key pinning is turned on only when cerCheck is exactly "1";
                    // any other value or a missing key leaves cerCheck as it was.
                    if (httpWebFunc.defaultInfoDic.ContainsKey("cerCheck") && httpWebFunc.defaultInfoDic["cerCheck"] == "1")
                    {
                        httpWebFunc.cerCheck = true;
                    }
                }
                else
                {
                    MessageBox.Show("配置文件：" + path + "cfg\\defaultConfig.ini" + "中关于后台管理端的配置信息有误！");
                }

            }
            catch (Exception ex)
            {
                httpWebFunc.logInstance.Info("【自动升级程序】" + ex.Message + ex.Source + ex.StackTrace);
                MessageBox.Show("读取配置文件：" + path + "cfg\\defaultConfig.ini" + "失败！" );
            }


            return flg;
        }
        #endregion



        #region 窗口拖动
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {

            // Lets the user drag the window from anywhere in it while the left button is held.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
        #endregion

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            this.PictureOfGif.Image = AutoUpdate.Properties.Resources.jump1;
        }
    }
}
