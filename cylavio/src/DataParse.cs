using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.AvalonDock;
using Xceed.Wpf.AvalonDock.Layout;
using Message = System.Windows.Forms.Message;

namespace cylavio
{
    /// <summary>
    /// One price level of an order book, held as three strings; the same three names are the
    /// columns of CommonData.defaultCD and of each per-contract table that IniContractDealInfos
    /// builds.
    /// </summary>
    public class ContractDeal
    {
        public ContractDeal()
        {

        }
        public string name { get; set; }
        public string lot { get; set; }
        public string price { get; set; }
    }

    // 合约查询信息
    public class G301_item_A
    {
        // 合约代码
        public string contractCode { get; set; }
    }

    /// <summary>
    /// A name/value pair of strings with no behavior of its own.
    /// </summary>
    public class ContractInfoItem 
    {
        public ContractInfoItem() { }
        public string name { get; set; }
        public string value { get; set; }
    }

    //登陆后用户信息
    public class UserInfo 
    {
        public UserInfo() { }
        public string userName { get; set; }
        public string userSeatId { get; set; }
        public string userCode { get; set; }
    }

    // 用户登陆通信回复信息
    public class BG0607
    {
        public string id { get; set; }

        public string state { get; set; }
    }

    // 用户登陆通信回复信息
    public class G418
    {
        public string INNERCLIENTID { get; set; }
        public string SEATID { get; set; }
        public string USERCODE { get; set; }
        public string CUSTTRADEID { get; set; }
        public string CLIENTNAME { get; set; }
        public string CLIENTABBR { get; set; }
    }    

    //AA资金查询 G205
    public class G205
    {
        /// <summary>
        /// Every amount is kept as a string, so callers convert before doing arithmetic. When a
        /// type's name is listed in CommonData.dataTypes, generateDataTable turns each public
        /// property into a string column of the same name, so renaming a property renames that
        /// column.
        /// </summary>
        public string todayCashBalance { get; set; }
        public string cashTradeMargin { get; set; }
        public string quotaTradeMargin { get; set; }
        public string todayQuotaBalance { get; set; }
        public string basefund { get; set; }
        public string todayAvailable { get; set; }
    }

    //G507 客户实物库存查询
    public class G507
    {
        public string CLIENTID { get; set; }

        // 品种名称
        public string VARIETYID { get; set; }

        // 总量
        public string TOTALSTORAGE { get; set; }

        // 可用量 
        public string AVAILABLESTORAGE { get; set; }

        // 冻结量 
        public string FROZENSTORAGE { get; set; }

        // 挂单占用量 
        public string PENDSTORAGE { get; set; }

        // 已质押量
        public string IMPAWNSTORAGE { get; set; }

        // 司法冻结量
        public string LAWFROZENSTORAGE { get; set; }

        // 转托管冻结量
        public string TRANSFERFROZENSTORAGE { get; set; }

        // 抵顶量
        public string OFFSETSTORAGE { get; set; }
    }

    /// <summary>
    /// Holds only static helpers. The digit table is the only state of its own, and every result
    /// goes either to a return value or to a CommonData field.
    /// </summary>
    internal class DataParse
    {
        /// <summary>
        /// Digits drawn by GenerateRandomNumber; its random index 0 to 9 maps straight to the same
        /// digit.
        /// </summary>
        private static char[] constant = {
                                            '0','1','2','3','4','5','6','7','8','9'                                                                  
                                        };

        /// <summary>
        /// Returns Length characters, each an independent random decimal digit, so the result can
        /// have leading zeros and is text rather than a number. A Length of 0 or less gives an
        /// empty string. The builder's initial capacity of 10 is only a hint and grows for longer
        /// lengths.
        /// </summary>
        public static string GenerateRandomNumber(int Length)
        {
            StringBuilder newRandom = new StringBuilder(10);
            Random rd = new Random();
            for (int i = 0; i < Length; i++)
            {
                newRandom.Append(constant[rd.Next(10)]);
            }
            return newRandom.ToString();
        }

        /// <summary>
        /// Builds an outgoing request. The header fields are X03 (the code plus "Request"), X13
        /// (the isSynch flag), X17 (the unique id), X18 (the user code) and X19=C, followed by msg,
        /// all comma-separated, with the GBK byte length prefixed as 8 zero-padded digits. Example:
        /// code G101, msg A=1, isSynch true, uniqueId 12345678 and user code U1 give
        /// X03=G101Request,X13=true,X17=12345678,X18=U1,X19=C,A=1. That text is 54 bytes, so the
        /// result is 00000054 followed by it.
        /// </summary>
        public static string getBusinessHead(string code, string msg,bool isSynch=true,string uniqueId="")
        {

            try
            {
                string headString = "X03=" + code + "Request,";
                string isSynchString;
                if (isSynch)
                {
                    isSynchString = "X13=true,";
                }
                else
                {
                     isSynchString = "X13=false,";
                }
                // Falls back to userName when no user code is set and writes it back into
                // CommonData, so every later call sees the name. A null UserCode doesn't match
                // this test and produces X18=, in the header.
                if (CommonData.UserCode == "")
                {
                    CommonData.UserCode = CommonData.userName;
                }                
                string tellerIDString =  "X18=" + CommonData.UserCode + ",";
                string traFromString = "X19=C";
                DateTime nowTime = DateTime.Now;
                string dateString = nowTime.ToString("yyyyMMdd");
                string hourString = nowTime.ToString("HH");
                // An empty uniqueId gets a fresh 8-digit random id; passing one in lets the caller
                // reuse a known value for X17.
                if (uniqueId == "")
                {
                    uniqueId = GenerateRandomNumber(8);
                }
                
                string uniqueIdString = "X17=" + uniqueId + ",";

                // For these eight codes an extra ",isSynch=false," segment follows X19=C whatever
                // isSynch was, and msg is appended right after its trailing comma. With an empty
                // msg the text therefore ends in a comma: code G205 gives ...X19=C,isSynch=false,.
                // The X13 flag still follows the isSynch argument.
                if (code == "G106" || code == "G107" ||code == "G202" || code == "G203" || code == "G204" || code == "G205" || code == "G506" || code == "G507")
                {
                    string isSynchString_new = ",isSynch=false,";
                    msg = headString + isSynchString + uniqueIdString + tellerIDString + traFromString + isSynchString_new + msg;
                }
                else
                {
                    // For all other codes a separating comma is added only when msg has content,
                    // so an empty msg leaves X19=C as the last field.
                    if (msg == "")
                    {
                        msg = headString + isSynchString + uniqueIdString + tellerIDString + traFromString + msg;
                    }
                    else
                    {
                        msg = headString + isSynchString + uniqueIdString + tellerIDString + traFromString + "," + msg;
                    }
                }
                // The prefix counts GBK bytes, not characters: ASCII adds 1 per character, and
                // characters that GBK stores in two bytes, such as Chinese text, add 2. PadLeft
                // only pads, so a length needing more than 8 digits gives a longer prefix.
                System.Text.Encoding gb2312 = System.Text.Encoding.GetEncoding("GBK");
                string lenString = Convert.ToString(gb2312.GetByteCount(msg));
                lenString = lenString.PadLeft(8, '0');
                msg = lenString + msg;
                return msg;
            }
            catch (Exception ex)
            {
                // Any failure, such as a GBK encoding that can't be obtained, is logged and turned
                // into an empty string, so callers must treat an empty result as no message.
                string lstr_Message = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;

                CommonData.logInstance.Debug(lstr_Message);
                return "";
            }
        }

        /// <summary>
        /// Builds a short hex token. It multiplies (byte + 1) over the 16 bytes of a new GUID into
        /// a 64-bit value, subtracts DateTime.Now.Ticks, and formats the difference as unpadded
        /// lowercase hex. In the default unchecked context the product wraps on overflow instead of
        /// throwing. A negative difference prints in its 16-digit two's-complement form, so -1
        /// gives ffffffffffffffff.
        /// </summary>
        public static string getUUID()
        {
            try
            {
                long i = 1;
                foreach (byte b in Guid.NewGuid().ToByteArray())
                    i *= ((int)b + 1);
                return string.Format("{0:x}", i - DateTime.Now.Ticks);
            }
            catch (Exception ex)
            {
                string lstr_Message = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;

                CommonData.logInstance.Debug(lstr_Message);
                return "";
            }
        }

        public static void readgearnum()
        {
            try
            {
                string filename = "cfg/versionConfig.ini";

                //创建实例
                StreamReader sr = new StreamReader(filename, Encoding.GetEncoding("gb2312"));

                string line = sr.ReadLine();
                // Int32.Parse accepts only an optional sign and digits, with surrounding
                // whitespace allowed; anything else throws and stops the method before layout is
                // read.
                CommonData.gearNum = Int32.Parse(line.Substring(6));

                line = sr.ReadLine();
                CommonData.layout = line.Substring(7);

                line = sr.ReadLine();

                CommonData.fontsize = line.Substring(5);

                line = sr.ReadLine();
                CommonData.tjUpdate = line.Substring(9);

                // 关闭实例
                sr.Close();
            }
            catch (Exception ex)
            {
                string lstr_Message = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;

                CommonData.logInstance.Debug(lstr_Message);                
            }
        }

        /// <summary>
        /// Loads cfg/conmarket.ini, one key=value pair per line, into
        /// CommonData.Contract_Map_Market. A line without '=' throws at index 1; the error is
        /// logged, and pairs added before that line stay.
        /// </summary>
        public static void readConcodMarketInfo()
        {
            try
            {
                StreamReader sr = new StreamReader("cfg/conmarket.ini", Encoding.Default);
                String line;
                List<String> contractList = new List<String>();

                while ((line = sr.ReadLine()) != null)
                {
                    // Only the first two parts of the split are used, so a line a=b=c stores key a
                    // with value b.
                    CommonData.Contract_Map_Market.Add(line.Split('=')[0], line.Split('=')[1]);
                }
                sr.Close();
            }
            catch (Exception ex)
            {
                string lstr_Message = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;

                CommonData.logInstance.Debug(lstr_Message);
            }
        }

        /// <summary>
        /// Parses cfg/tradeInfo.ini as blocks, each ended by a line that is exactly #ENDING. In
        /// each block the first line is the block name and the later lines are its values. Named
        /// blocks set CommonData options or fill lookup maps, and then the method re-reads the
        /// first three lines of cfg/versionConfig.ini. Lines after the last #ENDING never form a
        /// block and are ignored.
        /// </summary>
        public static void readTradeInfo()
        {
            try
            {
                StreamReader sr = new StreamReader("cfg/tradeInfo.ini", Encoding.Default);
                String line;
                List<List<string>> fileList = new List<List<string>>();
                List<string> tlist = new List<string>();

                while ((line = sr.ReadLine()) != null)
                {
                    // The comparison needs an exact match, so a line like "#ENDING " with trailing
                    // spaces is not an end marker. It is then dropped as a '#' line, and the two
                    // blocks merge.
                    if (line.CompareTo("#ENDING") == 0)
                    {
                        // Copies the collected lines before clearing them, because tlist is reused
                        // for the next block; without the copy every entry in fileList would be
                        // the same emptied list.
                        List<string> clist = new List<string>(tlist);
                        fileList.Add(clist);
                        tlist.Clear();
                    }
                    else
                    {
                        // Any other line containing '#' anywhere, not only at its start, is
                        // dropped, so a value can't contain '#'.
                        if (line.Contains("#"))
                            continue;
                        tlist.Add(line);
                    }
                }
                sr.Close();

                // A block with no lines, such as two #ENDING lines in a row, makes element[0]
                // throw. The error is logged, and the remaining blocks and the versionConfig
                // re-read are skipped.
                foreach (List<string> element in fileList)
                {
                    int size = element.Count;
                    if (element[0] == "version")
                    {
                    }
                    else if (element[0] == "thickness")
                    {
                        // A single-value block applies only when it holds exactly its name plus
                        // one value; with extra or missing lines the setting stays unchanged.
                        if (element.Count == 2)
                            CommonData.thickness = element[1];
                    }

                    else if (element[0] == "proidMap")
                    {
                        int size2 = element.Count;
                        for (int i = 1; i < size2; i++)
                        {
                            // Each value line is split on '='. A line without '=' throws and ends
                            // processing, and only the text between the first and second '='
                            // becomes the value.
                            string[] kv = element[i].Split('=');
                            CommonData.ProdType02Map.Add(kv[0],kv[1]);
                        }
                    }
                    else if (element[0] == "tradeTitle")
                    {
                        int size2 = element.Count;
                        for (int i = 1; i < size2; i++)
                        {
                            string[] kv = element[i].Split('=');

                            CommonData.transTitleMap.Add(kv[0], kv[1]);
                        }
                    }

                    else if (element[0] == "gearNum")
                    {
                        if (element.Count == 2)
                        {
                        }
                    }
                    else if (element[0] == "skin")
                    {
                        if (element.Count == 2)
                            CommonData.SkinString = element[1];
                    }
                    else if (element[0] == "reconnectInterval")
                    {
                        // Convert.ToInt32 throws on non-numeric text, which aborts every block
                        // after this one and the re-read below.
                        if (element.Count == 2)
                            CommonData.reconnectInterval = Convert.ToInt32(element[1]);
                    }
                    else if (element[0] == "reconnectMaxCount")
                    {
                        if (element.Count == 2)
                            CommonData.reconnectMaxCount = Convert.ToInt32(element[1]);
                    }

                }

                //重新读取主题和字号
                sr = new StreamReader("cfg/versionConfig.ini");
                string content = sr.ReadLine().Substring(6);
                CommonData.thickness = content;

                string layout =sr.ReadLine().Substring(7);
                CommonData.layout = layout;

                string fontsize = sr.ReadLine().Substring(5);
                CommonData.fontsize = fontsize;
                sr.Close();
            }
            catch (Exception ex)
            {
                string lstr_Message = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;

                CommonData.logInstance.Debug(lstr_Message);
            }
        }

        /// <summary>
        /// Reads cfg/concoddis.ini, where each line lists contract codes separated by commas. Each
        /// code becomes a BG01Data row with PROD_ID set and a contractType entry whose value is its
        /// position within its own line, restarting at 0 on every line. Lines A,B and C give A 0, B
        /// 1 and C 0. An empty line adds a row and a key holding an empty code.
        /// </summary>
        public static void readContractList()
        {
            try
            {
                StreamReader sr = new StreamReader("cfg/concoddis.ini", Encoding.Default);
                String line;

                while ((line = sr.ReadLine()) != null)
                {
                    // 逗号分割
                    string[] data = line.Split(',');
                    int dataLength = data.Length;
                    for (int i = 0; i < dataLength; i++)
                    {
                        // BG01Data needs a PROD_ID column, otherwise this indexer throws;
                        // generateDataTable calls this method only after its reflection loop has
                        // added the columns.
                        DataRow dr = CommonData.BG01Data.NewRow();
                        dr["PROD_ID"] = data[i];
                        CommonData.BG01Data.Rows.Add(dr);
                        CommonData.contractType.Add(data[i], i);
                    }
                }
                // Assigned only after the whole file loads; an exception anywhere in the loop
                // leaves mainConcodArray as it was.
                CommonData.mainConcodArray = CommonData.contractType.Keys.ToArray();
            }
            catch (Exception ex)
            {
                string lstr_Message = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;

                CommonData.logInstance.Debug(lstr_Message);
            }
        }

        /// <summary>
        /// Finds the first place field occurs anywhere in msg as a plain substring. It returns the
        /// text from the first '=' after that point up to the first ',' after it, or to the end of
        /// msg when no comma follows. Because matching is by substring, a short field can hit a
        /// longer key: with msg X13=true,X17=123, field X1 returns true. A missing field gives an
        /// empty string, and an exception such as a null argument is logged and also gives an empty
        /// string.
        /// </summary>
        public static string getField(string field, string msg)
        {
            try
            {
                int index = msg.IndexOf(field);

                if (index == -1)
                {
                    return "";
                }

                int equalsIndex = msg.IndexOf("=", index);
                // If a comma comes before the next '=', the computed length is negative, Substring
                // throws, and the result is an empty string.
                int partsIndex = msg.IndexOf(",", index);

                String fieldHead;
                if (partsIndex == -1)
                {
                    fieldHead = msg.Substring(equalsIndex + 1);
                    return fieldHead;
                }
                fieldHead = msg.Substring(equalsIndex + 1, partsIndex - equalsIndex - 1);
                return fieldHead;
            }
            catch (Exception ex)
            {
                string lstr_Message = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;

                CommonData.logInstance.Debug(lstr_Message);
                return "";
            }
        }

        /// <summary>
        /// Splits the whole message on ',' and each part on '=', loads the pairs into a dictionary
        /// and returns the exact-key match; A=1,B=2 with field B returns 2. Unlike getField, a
        /// short name can't match a longer key. A part without '=', a repeated key or a missing
        /// field throws, and the method then returns an empty string. A message still carrying
        /// getBusinessHead's length prefix has that prefix joined to its first key.
        /// </summary>
        public static string getFieldNew(string field, string msg)
        {
            string content = "";
            try
            {
                string[] data = msg.Split(',');

                Dictionary<string, string> keyValueStr = new Dictionary<string, string>();

                foreach (string element in data)
                {
                    string[] kv = element.Split('=');
                    keyValueStr.Add(kv[0], kv[1]);
                }

                content = keyValueStr[field];
                return content;
            }
            catch (Exception ex)
            {
                string lstr_Message = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;

                CommonData.logInstance.Debug(lstr_Message);
                return "";
            }

        }


        /// <summary>
        /// 获取本机IPv4的地址
        /// </summary>
        /// <returns></returns>
        public static string GetIPv4()
        {
            try
            {
                string HostName = Dns.GetHostName();
                IPAddress[] IpEntry = Dns.GetHostAddresses(HostName);
                foreach (IPAddress item in IpEntry)
                {
                    // Returns the first IPv4 (InterNetwork) address the host name resolves to, in
                    // the order the lookup returns them. When there is none, or the lookup throws,
                    // it falls back to 127.0.0.1.
                    if (item.AddressFamily.ToString() == "InterNetwork")
                    {
                        return item.ToString();
                    }
                }
                return "127.0.0.1";
            }
            catch (Exception ex)
            {
                string lstr_Message = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;

                CommonData.logInstance.Debug(lstr_Message);
                return "127.0.0.1";
            }
        }

        /// <summary>
        /// For each name in CommonData.dataTypes, finds the class cylavio.&lt;name&gt; and the
        /// public field &lt;name&gt;Data on CommonData, read as static through GetValue(null). It
        /// adds one string column per public property and records the column names in tradeFields.
        /// It then shapes the G101-based tables, fills the fixed code tables and finally loads the
        /// contract list. A name with no matching class or field throws, which skips everything
        /// after it, including readContractList. Running the method twice adds existing column
        /// names again and throws.
        /// </summary>
        public static void generateDataTable()
        {
            try
            {
                int number = CommonData.dataTypes.Length;
                for (int i = 0; i < number; i++)
                {

                    // 列名list
                    List<string> columnList = new List<string>();

                    // 获取相应的类
                    Type mytype = Type.GetType("cylavio." + CommonData.dataTypes[i]);
                    // Column order follows the order reflection returns, which is not guaranteed
                    // to match declaration order.
                    PropertyInfo[] Pi = mytype.GetProperties();

                    // 获取相应的datatable
                    Type tempType = typeof(CommonData);
                    FieldInfo field = tempType.GetField(CommonData.dataTypes[i] + "Data");
                    DataTable dt = (DataTable)field.GetValue(null);


                    foreach (PropertyInfo element in Pi)
                    {
                        dt.Columns.Add(new DataColumn(element.Name, typeof(string)));
                        columnList.Add(element.Name);

                    }
                    // tradeFields keeps the same names in the same order as the columns just
                    // added, so code can read a type's schema by name without touching the
                    // DataTable.
                    CommonData.tradeFields.Add(CommonData.dataTypes[i], columnList);
                }

                Type mytype22 = Type.GetType("cylavio." + "G101");
                PropertyInfo[] Pi22 = mytype22.GetProperties();
                int length = Pi22.Length;


                foreach (PropertyInfo element in Pi22)
                {
                    // These three tables share G101's property names as columns; two of them then
                    // get an extra SHOW_VALUE column that G101 itself lacks.
                    CommonData.Type02Contractes.Columns.Add(new DataColumn(element.Name, typeof(string)));
                    CommonData.G301ContractInfoList.Columns.Add(new DataColumn(element.Name, typeof(string)));
                    CommonData.G333ContractTable.Columns.Add(new DataColumn(element.Name, typeof(string)));
                }

                CommonData.G301ContractInfoList.Columns.Add(new DataColumn("SHOW_VALUE", typeof(string)));
                CommonData.G333ContractTable.Columns.Add(new DataColumn("SHOW_VALUE", typeof(string)));
                // Copies only column names, not rows, from G101Data and G102Data. These copies
                // must therefore come after the reflection loop that gives those tables their
                // columns.
                for (int i = 0; i < CommonData.G101Data.Columns.Count; i++)
                {
                    CommonData.G101Data_A.Columns.Add(new DataColumn(CommonData.G101Data.Columns[i].ColumnName, typeof(string)));
                }
                for (int i = 0; i < CommonData.G101Data.Columns.Count; i++)
                {
                    CommonData.G101Data_B.Columns.Add(new DataColumn(CommonData.G101Data.Columns[i].ColumnName, typeof(string)));
                }
                for (int i = 0; i < CommonData.G101Data.Columns.Count; i++)
                {
                    CommonData.G101Data_0102.Columns.Add(new DataColumn(CommonData.G101Data.Columns[i].ColumnName, typeof(string)));
                }
                for (int i = 0; i < CommonData.G102Data.Columns.Count; i++)
                {
                    CommonData.G102Data_A.Columns.Add(new DataColumn(CommonData.G102Data.Columns[i].ColumnName, typeof(string)));
                }


                //订单
                //委托状态
                CommonData.orderStatusData.Columns.Add(new DataColumn("NAME", typeof(string)));
                CommonData.orderStatusData.Columns.Add(new DataColumn("VALUE", typeof(string)));
                // Every lookup table below has a NAME column (label) and a VALUE column (code),
                // and its first row holds -1 as the value of the "please select" placeholder.
                // Codes are strings, so leading zeros such as 01 are kept.
                CommonData.orderStatusData.Rows.Add(new object[] { "请选择", "-1" });
                CommonData.orderStatusData.Rows.Add(new object[] { "待发送", "01" });
                CommonData.orderStatusData.Rows.Add(new object[] { "已发送", "02" });
                CommonData.orderStatusData.Rows.Add(new object[] { "已应答", "03" });
                CommonData.orderStatusData.Rows.Add(new object[] { "应答失败", "04" });
                CommonData.orderStatusData.Rows.Add(new object[] { "未成交", "05" });
                CommonData.orderStatusData.Rows.Add(new object[] { "部分成交", "06" });
                CommonData.orderStatusData.Rows.Add(new object[] { "全部成交", "07" });
                CommonData.orderStatusData.Rows.Add(new object[] { "预报单", "08" });
                CommonData.orderStatusData.Rows.Add(new object[] { "异常", "09" });
                CommonData.orderStatusData.Rows.Add(new object[] { "待撤销", "11" });
                CommonData.orderStatusData.Rows.Add(new object[] { "已撤销", "12" });
                CommonData.orderStatusData.Rows.Add(new object[] { "预报单撤销", "13" });
                CommonData.orderStatusData.Rows.Add(new object[] { "异常报单撤销", "14" });
                CommonData.orderStatusData.Rows.Add(new object[] { "预撤单", "15" });



                //委托类型
                CommonData.orderTypeData.Columns.Add(new DataColumn("NAME", typeof(string)));
                CommonData.orderTypeData.Columns.Add(new DataColumn("VALUE", typeof(string)));
                // Order type codes run 0 to 5 with no gaps, while the status table above skips 10.
                CommonData.orderTypeData.Rows.Add(new object[] { "请选择", "-1" });
                CommonData.orderTypeData.Rows.Add(new object[] { "普通指令", "0" });
                CommonData.orderTypeData.Rows.Add(new object[] { "限价FOK指令", "1" });
                CommonData.orderTypeData.Rows.Add(new object[] { "限价FAK指令", "2" });
                CommonData.orderTypeData.Rows.Add(new object[] { "市价剩余转限价", "3" });
                CommonData.orderTypeData.Rows.Add(new object[] { "市价FOK指令", "4" });
                CommonData.orderTypeData.Rows.Add(new object[] { "市价FAK指令", "5" });


                //委托指令类型
                CommonData.entrTypeData.Columns.Add(new DataColumn("NAME", typeof(string)));
                CommonData.entrTypeData.Columns.Add(new DataColumn("VALUE", typeof(string)));
                CommonData.entrTypeData.Rows.Add(new object[] { "请选择", "-1" });
                CommonData.entrTypeData.Rows.Add(new object[] { "现货", "0" });
                CommonData.entrTypeData.Rows.Add(new object[] { "即期", "1" });
                CommonData.entrTypeData.Rows.Add(new object[] { "延期", "2" });
                CommonData.entrTypeData.Rows.Add(new object[] { "交割", "7" });
                CommonData.entrTypeData.Rows.Add(new object[] { "中立仓", "8" });
                CommonData.entrTypeData.Rows.Add(new object[] { "强平", "9" });


                //委托指令类型
                CommonData.entrTypeData_A.Columns.Add(new DataColumn("NAME", typeof(string)));
                CommonData.entrTypeData_A.Columns.Add(new DataColumn("VALUE", typeof(string)));
                // entrTypeData_A repeats entrTypeData and adds code 3 between 2 and 7, so a change
                // to a shared code has to be made in both tables.
                CommonData.entrTypeData_A.Rows.Add(new object[] { "请选择", "-1" });
                CommonData.entrTypeData_A.Rows.Add(new object[] { "现货", "0" });
                CommonData.entrTypeData_A.Rows.Add(new object[] { "即期", "1" });
                CommonData.entrTypeData_A.Rows.Add(new object[] { "延期", "2" });
                CommonData.entrTypeData_A.Rows.Add(new object[] { "大宗", "3" });
                CommonData.entrTypeData_A.Rows.Add(new object[] { "交割", "7" });
                CommonData.entrTypeData_A.Rows.Add(new object[] { "中立仓", "8" });
                CommonData.entrTypeData_A.Rows.Add(new object[] { "强平", "9" });

                //申请
                //申请状态
                CommonData.AppleStateData.Columns.Add(new DataColumn("NAME", typeof(string)));
                CommonData.AppleStateData.Columns.Add(new DataColumn("VALUE", typeof(string)));
                // Application state codes run 01 to 08 and then jump to 50, 60, 70 and 80.
                CommonData.AppleStateData.Rows.Add(new object[] { "请选择", "-1" });
                CommonData.AppleStateData.Rows.Add(new object[] { "待发送", "01" });
                CommonData.AppleStateData.Rows.Add(new object[] { "已发送", "02" });
                CommonData.AppleStateData.Rows.Add(new object[] { "申请失败", "03" });
                CommonData.AppleStateData.Rows.Add(new object[] { "待审批", "04" });
                CommonData.AppleStateData.Rows.Add(new object[] { "撤销待发送", "05" });
                CommonData.AppleStateData.Rows.Add(new object[] { "撤销已发送", "06" });
                CommonData.AppleStateData.Rows.Add(new object[] { "撤销成功", "07" });
                CommonData.AppleStateData.Rows.Add(new object[] { "撤销失败", "08" });
                CommonData.AppleStateData.Rows.Add(new object[] { "已配对", "50" });
                CommonData.AppleStateData.Rows.Add(new object[] { "审批通过", "60" });
                CommonData.AppleStateData.Rows.Add(new object[] { "审批不通过", "70" });
                CommonData.AppleStateData.Rows.Add(new object[] { "审批失败", "80" });

                // 质押申请
                // 质押状态
                CommonData.PledgeStateData.Columns.Add(new DataColumn("NAME", typeof(string)));
                CommonData.PledgeStateData.Columns.Add(new DataColumn("VALUE", typeof(string)));
                // The pledge table adds 00 and 99 to the application state codes. The
                // TakeStateDataId table below keeps 00 to 08 and 99 but has no 50 to 80.
                CommonData.PledgeStateData.Rows.Add(new object[] { "请选择", "-1" });
                CommonData.PledgeStateData.Rows.Add(new object[] { "质押完成", "00" });
                CommonData.PledgeStateData.Rows.Add(new object[] { "质押待发送", "01" });
                CommonData.PledgeStateData.Rows.Add(new object[] { "质押已发送", "02" });
                CommonData.PledgeStateData.Rows.Add(new object[] { "质押失败", "03" });
                CommonData.PledgeStateData.Rows.Add(new object[] { "质押申请成功", "04" });
                CommonData.PledgeStateData.Rows.Add(new object[] { "质押撤销待发送", "05" });
                CommonData.PledgeStateData.Rows.Add(new object[] { "质押撤销已发送", "06" });
                CommonData.PledgeStateData.Rows.Add(new object[] { "质押撤销成功", "07" });
                CommonData.PledgeStateData.Rows.Add(new object[] { "质押撤销失败", "08" });
                CommonData.PledgeStateData.Rows.Add(new object[] { "已配对", "50" });
                CommonData.PledgeStateData.Rows.Add(new object[] { "审批通过", "60" });
                CommonData.PledgeStateData.Rows.Add(new object[] { "审批不通过", "70" });
                CommonData.PledgeStateData.Rows.Add(new object[] { "审批失败", "80" });
                CommonData.PledgeStateData.Rows.Add(new object[] { "异常", "99" });

                // 提货申请
                // 提货状态
                CommonData.TakeStateDataId.Columns.Add(new DataColumn("NAME", typeof(string)));
                CommonData.TakeStateDataId.Columns.Add(new DataColumn("VALUE", typeof(string)));
                CommonData.TakeStateDataId.Rows.Add(new object[] { "请选择", "-1" });
                CommonData.TakeStateDataId.Rows.Add(new object[] { "提货完成", "00" });
                CommonData.TakeStateDataId.Rows.Add(new object[] { "提货待发送", "01" });
                CommonData.TakeStateDataId.Rows.Add(new object[] { "提货已发送", "02" });
                CommonData.TakeStateDataId.Rows.Add(new object[] { "提货失败", "03" });
                CommonData.TakeStateDataId.Rows.Add(new object[] { "提货申请成功", "04" });
                CommonData.TakeStateDataId.Rows.Add(new object[] { "提货撤销待发送", "05" });
                CommonData.TakeStateDataId.Rows.Add(new object[] { "提货撤销已发送", "06" });
                CommonData.TakeStateDataId.Rows.Add(new object[] { "提货撤销成功", "07" });
                CommonData.TakeStateDataId.Rows.Add(new object[] { "提货撤销失败", "08" });
                CommonData.TakeStateDataId.Rows.Add(new object[] { "异常", "99" });

                // Runs after the reflection loop that gives BG01Data its columns; a failure
                // anywhere earlier in this method skips the contract list entirely.
                readContractList();

            }
            catch (Exception ex)
            {
                string lstr_Message = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;

                CommonData.logInstance.Debug(lstr_Message);
            }
        }

        /// <summary>
        /// Builds the order-book ladder for CommonData.gearNum levels. Row names list sell levels
        /// from level gearNum down to level 1, then buy levels from 1 up to gearNum, and
        /// contractDealIndex maps each price and lot field name to its row. With gearNum 3 the rows
        /// are sell 3, sell 2, sell 1, buy 1, buy 2, buy 3, so ASK3 and ASK_LOT3 map to 0, ASK1 to
        /// 2, BID1 to 3 and BID3 to 5. The name arrays hold 10 levels, so a gearNum above 10 throws
        /// after adding partial entries, and a gearNum of 0 or less gives empty tables.
        /// </summary>
        public static void IniContractDealInfos()
        {
            try
            {
                List<string> elementNames = new List<string>();
                string[] sellEName = { "卖一价", "卖二价", "卖三价", "卖四价", "卖五价", "卖六价", "卖七价", "卖八价", "卖九价", "卖十价" };
                string[] buyName = { "买一价", "买二价", "买三价", "买四价", "买五价", "买六价", "买七价", "买八价", "买九价", "买十价" };

                string[] sellAskEName = { "ASK1", "ASK2", "ASK3", "ASK4", "ASK5", "ASK6", "ASK7", "ASK8", "ASK9", "ASK10" };
                string[] sellLotEName = { "ASK_LOT1", "ASK_LOT2", "ASK_LOT3", "ASK_LOT4", "ASK_LOT5", "ASK_LOT6", "ASK_LOT7", "ASK_LOT8", "ASK_LOT9", "ASK_LOT10" };

                string[] buyAskEName = { "BID1", "BID2", "BID3", "BID4", "BID5", "BID6", "BID7", "BID8", "BID9", "BID10" };
                string[] buyLotEName = { "BID_LOT1", "BID_LOT2", "BID_LOT3", "BID_LOT4", "BID_LOT5", "BID_LOT6", "BID_LOT7", "BID_LOT8", "BID_LOT9", "BID_LOT10" };

                for (int i = CommonData.gearNum - 1; i >= 0; i--)
                {
                    elementNames.Add(sellEName[i]);
                    CommonData.contractDealIndex.Add(sellAskEName[i], CommonData.gearNum - 1 - i);
                    CommonData.contractDealIndex.Add(sellLotEName[i], CommonData.gearNum - 1 - i);
                }
                for (int i = 0; i < CommonData.gearNum; i++)
                {
                    elementNames.Add(buyName[i]);
                    CommonData.contractDealIndex.Add(buyAskEName[i], CommonData.gearNum + i);
                    CommonData.contractDealIndex.Add(buyLotEName[i], CommonData.gearNum + i);
                }

                // defaultCD has the columns name, lot, price, but each per-contract table below
                // has name, price, lot. Access by column name works on both; access by index does
                // not line up.
                CommonData.defaultCD.Columns.Add(new DataColumn("name", typeof(string)));
                CommonData.defaultCD.Columns.Add(new DataColumn("lot", typeof(string)));
                CommonData.defaultCD.Columns.Add(new DataColumn("price", typeof(string)));
                int elementNumber = elementNames.Count;
                for (int i = 0; i < elementNumber; i++)
                {
                    DataRow dr = CommonData.defaultCD.NewRow();
                    dr["name"] = elementNames[i];
                    CommonData.defaultCD.Rows.Add(dr);
                }

                // Builds one table per key of contractType, so readContractList must already have
                // run through generateDataTable. Price and lot start as DBNull in every row, and
                // only name is filled.
                foreach (string k in CommonData.contractType.Keys)
                {
                    DataTable dt = new DataTable();
                    dt.Columns.Add(new DataColumn("name", typeof(string)));
                    dt.Columns.Add(new DataColumn("price", typeof(string)));
                    dt.Columns.Add(new DataColumn("lot", typeof(string)));

                    for (int i = 0; i < elementNumber; i++)
                    {
                        DataRow dr = dt.NewRow();
                        dr["name"] = elementNames[i];
                        dt.Rows.Add(dr);
                    }
                    CommonData.contractDealInfo.Add(k, dt);
                }
            }
            catch (Exception ex)
            {
                string lstr_Message = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;

                CommonData.logInstance.Debug(lstr_Message);
            }
        }

        /// <summary>
        /// Hides the docked panel registered under type in LayoutAnchorableMap and moves focus to
        /// CommonData.mui2. If the lookup or the hide throws, the error is logged and focus is not
        /// moved.
        /// </summary>
        public static void CloseComponent(string type)
        {
            try
            {
                LayoutAnchorable sd = CommonData.LayoutAnchorableMap[type];
                sd.Hide(true);
                CommonData.mui2.Focus();
            }
            catch (Exception ex)
            {
                string lstr_Message = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;

                CommonData.logInstance.Debug(lstr_Message);
            }

        }

        /// <summary>
        /// Maps a 0-based index to a one-character label. Indexes 0 to 8 give '1' to '9' (codes 49
        /// to 57), and from 9 the labels continue at 'a' (9 + 88 = 97), so 10 gives 'b' and 34
        /// gives 'z'. An index past 34 gives characters after 'z', such as '{' for 35. An index
        /// whose code falls below 0 or above 65535 makes Convert.ToChar throw, and the method
        /// returns an empty string.
        /// </summary>
        public static string generatorOrder(int index)
        {
            try
            {
                string order = "";
                if (index < 9)
                {
                    order = (Convert.ToChar(index + 49)).ToString();
                }
                else
                {
                    order = (Convert.ToChar(index + 88)).ToString();
                }
                return order;
            }
            catch (Exception ex)
            {
                string lstr_Message = "Message:" + ex.Message + "\nSource:" + ex.Source + "\nStackTrace:" + ex.StackTrace;

                CommonData.logInstance.Debug(lstr_Message);
                return "";
            }
        }
    }
}
