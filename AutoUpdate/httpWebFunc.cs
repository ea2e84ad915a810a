/*
 * Static configuration and helpers shared across the updater: server address, port, base path,
 * endpoint URLs, timeout, certificate-check flag and version strings live in public static fields
 * that other code fills and reads. It also holds one shared log4net logger, a default-parameter
 * dictionary, and a converter from a JSON object into a flat string dictionary.
 */
using log4net;
using System.Collections.Generic;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;

namespace AutoUpdate
{
    public static class httpWebFunc
    {
        public static string serviceIP;
        public static string servicePort;
        public static string path = "/ryms";
        public static string clientVersionCode;
        public static string checkUpdateUrl;
        public static string downloadClientUrl;
        public static string loginReportUrl;
        public static string logoutRedUrl;
        public static string getBulletinsUrl;
        public static string getLoginStateUrl;
        public static string heartBeatUrl;
        public static string timeout = "3000";
        public static bool cerCheck = false;//是否启用证书校验
        public static string version;
        public static string versionChn = "红马甲";
        public static ILog logInstance = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        //默认参数配置
        public static Dictionary<string, string> defaultInfoDic = new Dictionary<string, string>();



        /// <summary>
        /// Each child is cast to JProperty, so a JObject maps each name to its value's text, e.g.
        /// {"a":1,"b":"x"} gives a→"1", b→"x". A null input, a non-property child or a duplicate
        /// name throws inside the try and returns whatever was added so far.
        /// </summary>
        public static Dictionary<string, string> getJsontoMap(Newtonsoft.Json.Linq.JToken objColumns)
        {

            Dictionary<string, string> jsonMap = new Dictionary<string, string>();
            try
            {
                foreach (Newtonsoft.Json.Linq.JToken jt in objColumns)
                {
                    Newtonsoft.Json.Linq.JProperty jp = (Newtonsoft.Json.Linq.JProperty)jt;
                    string dataName = jp.Name.ToString();
                    string dataValue = jp.Value.ToString();
                    jsonMap.Add(dataName, dataValue);
                }
            }
            catch { }
            return jsonMap;
        }
    }
}
