/*
 * Starts the client: it sets up log4net, loads configuration and data files into the shared
 * CommonData and DataParse state, starts the socket timer and shows the login window. OnStartup
 * runs these steps in a fixed order, so the config and contract order are in memory before the
 * timer or any window starts. readDicInfo and readContractOrder log and swallow their errors, so a
 * missing file leaves the related entries empty.
 */
using log4net.Config;
using System;
using System.IO;
using System.Text;
using System.Windows;

namespace cylavio
{
    /// <summary>
    /// 客户端入口：读取配置、初始化数据表、连接对象和定时器，显示登录窗口
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The main window is created but not shown; only the login window is displayed here.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            XmlConfigurator.Configure(new FileInfo(AppDomain.CurrentDomain.BaseDirectory + "log4net.config"));

            readDicInfo("cfg/defaultConfig.ini", CommonData.defaultInfoDic);
            if (CommonData.defaultInfoDic.ContainsKey("clientVersion"))
            {
                CommonData.clientVersion = CommonData.defaultInfoDic["clientVersion"];
            }
            DataParse.readgearnum();
            DataParse.readTradeInfo();
            DataParse.readConcodMarketInfo();
            DataParse.generateDataTable();
            DataParse.IniContractDealInfos();
            readContractOrder();

            CommonData.asyncs = new AsyncSocket();
            // The handler is attached before Start so no tick fires without it.
            CommonData.STT.Elapsed += CommonData.asyncs.Timer_TimesUp;
            CommonData.STT.Start();

            MainWindow = new MainWindow();
            CommonData.loginWin = new signin();
            CommonData.loginWin.Show();
        }

        /// <summary>
        /// 换肤：用菜单项 Tag 指定的资源字典替换当前皮肤
        /// </summary>
        public void ApplySkin(Uri skinDictionaryUri)
        {
            ResourceDictionary skin = (ResourceDictionary)LoadComponent(skinDictionaryUri);
            Resources.MergedDictionaries.Clear();
            Resources.MergedDictionaries.Add(skin);
        }

        /// <summary>
        /// 读取 key=value 配置文件
        /// </summary>
        private static void readDicInfo(string filePath, System.Collections.Generic.Dictionary<string, string> dic)
        {
            try
            {
                // Paths are relative to the current directory; each line splits at its first "=",
                // and a repeated key takes the later value.
                foreach (string line in File.ReadAllLines(filePath, Encoding.Default))
                {
                    int index = line.IndexOf("=");
                    if (index != -1)
                    {
                        dic[line.Substring(0, index)] = line.Substring(index + 1);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonData.logInstance.Debug("读取配置文件" + filePath + "失败：" + ex.Message);
            }
        }

        /// <summary>
        /// 读取经典版合约排序（cfg/contractOrder.ini，每行“序号-合约代码”）
        /// </summary>
        private static void readContractOrder()
        {
            try
            {
                if (!File.Exists("cfg/contractOrder.ini"))
                {
                    return;
                }
                foreach (string line in File.ReadAllLines("cfg/contractOrder.ini"))
                {
                    // "3-ABC" stores G333ContractOrder["ABC"] = "3"; lines with no "-", or
                    // starting with one, are skipped.
                    int index = line.IndexOf("-");
                    if (index > 0)
                    {
                        CommonData.G333ContractOrder[line.Substring(index + 1)] = line.Substring(0, index);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonData.logInstance.Debug("Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace);
            }
        }
    }
}
