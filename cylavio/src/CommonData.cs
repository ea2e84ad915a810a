/*
 * Keeps the client's process-wide state in public static fields. This includes connection
 * settings, the logged-in user, reconnect and heartbeat counters, cached reply tables per message
 * code, shared window instances and lock objects, and a TLS certificate check. Every field is
 * static, so all code reads and writes the same objects; nothing here belongs to one connection or
 * one window. Fields with initializers are built when the type initializes, top to bottom in
 * declaration order, so the aliased window fields further down depend on that order. The
 * certificate callback either compares the server's public key with one from a local certificate
 * file or accepts only when the platform reports no policy errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xceed.Wpf.AvalonDock.Layout;
using log4net;
using Xceed.Wpf.AvalonDock.Themes;
using System.Windows;
using System.Windows.Threading;
using System.Data;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;

namespace cylavio
{
    /// <summary>
    /// Only static members are declared, so instances of this class carry no state of their own.
    /// All data is reached through the type name.
    /// </summary>
    public class CommonData
    {
        /// <summary>
        /// This field and the other reference fields below with no initializer start as null.
        /// Nothing in this class assigns them, so any read before assignment gets null.
        /// </summary>
        public static LayoutAnchorablePane ldp;
        public static LayoutAnchorable anchorable;
        /// <summary>
        /// A named log4net logger, looked up once at type initialization. Its appenders and level
        /// come from log4net configuration, not from this class. The certificate check below writes
        /// to it.
        /// </summary>
        public static ILog logInstance = LogManager.GetLogger("ClientLog");
        public static subWin win;
        public static string[] mainConcodArray;
        public static ConnectInfo connectInfo;
        public static string userName;
        public static string serverip;
        public static int serverPort;
        public static AsyncSocket asyncs;
        public static signin loginWin;
        public static C002Win C002WinObj;
        public static G301Win G301WinObj;
        public static G333Win G333WinObj;
        public static G999Win G999WinObj;
        /// <summary>
        /// Several fields share one window type: G302WinObj and BG30WinObj are both BG30Win, and
        /// G304WinObj and BG36WinObj are both BG36Win. Each field is still its own reference and
        /// may hold a different object.
        /// </summary>
        public static BG30Win G302WinObj;
        public static G303Win G303WinObj;
        public static BG36Win G304WinObj;
        public static G305Win G305WinObj;
        public static BG40Win G306WinObj;
        public static G523Win G523WinObj;
        public static G525Win G525WinObj;
        public static G527Win G527WinObj;
        public static G543Win G543WinObj;
        public static kmipsh kmiWinObj;
        public static BG01Win BG01WinObj;
        public static BG02Win BG02WinObj;
        public static BGStatusWin BGStatusWinWinObj;
        /// <summary>
        /// Typed BG02Win like BG02WinObj, but declared as a separate field with no initializer.
        /// </summary>
        public static BG02Win BG05WinObj;
        public static BGtjWin BGtjWinObj;
        public static BG30Win BG30WinObj;
        public static BG30Win BG33WinObj;
        public static BG36Win BG36WinObj;
        public static BG36Win BG37WinObj;
        public static BG40Win BG40WinObj;
        /// <summary>
        /// Typed BG40Win, the same type as G306WinObj and BG40WinObj.
        /// </summary>
        public static BG40Win BGmdWinObj;

        /// <summary>
        /// The only boolean in this group that starts true. The flags next to it start false.
        /// </summary>
        public static bool CjOnlineFlg = true;
        /// <summary>
        /// Starts empty. It is a different field from the version field declared further down.
        /// </summary>
        public static string clientVersion="";                                                  //客户端版本号
        public static bool isReconnect = false;
        public static List<string> BGtjList = new List<string>();                               //重登录弹框缓存
        public static bool IsLoginCbWinShow = false;
        /// <summary>
        /// Resets to 0 on every process start because it is a plain static field. Nothing in this
        /// class increments it.
        /// </summary>
        public static int CLIENTLOCALORDER = 0;                                                 //客户端本地委托编号，从0开始
        /// <summary>
        /// Values are int, so type codes written as 01 to 04 are held as 1 to 4, and the leading
        /// zero is gone when read back.
        /// </summary>
        public static Dictionary<string,int> contractType = new Dictionary<string,int>();       //check签到中品种对应类型存储，01 02 03 04
        /// <summary>
        /// Each DataTable created with new DataTable() has no columns and no rows. Columns must be
        /// defined before rows can be added, and an empty table reads as zero rows rather than
        /// null.
        /// </summary>
        public static DataTable Type02Contractes = new DataTable();                             //存储所有签到中的02类别品种数据--用于交易委托中点击赋值
        public static DataTable G301ContractInfoList = new DataTable();                         //存储G301中查询的品种代码包含的签到信息数据，行情撤单用
        public static DataTable G333ContractTable = new DataTable();                            //存储所有签到中的品种代码和市场数据，用于G333品种排序菜单
        /// <summary>
        /// Dictionary uses case-sensitive ordinal string keys by default, so codes that differ only
        /// in case are separate entries. Indexing a missing key throws KeyNotFoundException, while
        /// TryGetValue does not.
        /// </summary>
        public static Dictionary<string, string> ProdType02Map = new Dictionary<string, string>();  //存储品种代码对应所在市场
        /// <summary>
        /// Declared with the same key and value types and the same comment as ProdType02Map, but it
        /// is a separate, independent dictionary.
        /// </summary>
        public static Dictionary<string, string> Contract_Map_Market = new Dictionary<string, string>();  //存储品种代码对应所在市场
        public static Dictionary<string, string> ConcodHandNum = new Dictionary<string, string>();   //存储品种每手数量
        //存储错误码对应的错误描述
        public static Dictionary<string, string> errorInfoDic = new Dictionary<string, string>();
        //所有右侧布局的layout的titile和fontsize缓存
        public static Dictionary<string, string> defaultInfoDic = new Dictionary<string, string>();
        //存储交易委托窗口的具体数据
        public static Dictionary<string, DataTable> contractDealInfo = new Dictionary<string, DataTable>();
        //存储画面里各个布局元素的缓存
        //key 为"clrp-base-" 、"lrp-base-"等
        //value 为右侧布局的Pane对象
        public static Dictionary<string, LayoutAnchorable> LayoutAnchorableMap = new Dictionary<string, LayoutAnchorable>();
        /// <summary>
        /// Like the other tables here, starts empty with no schema.
        /// </summary>
        public static DataTable defaultCD = new DataTable();
        /// <summary>
        /// Starts empty; a lookup on it before anything is added finds nothing.
        /// </summary>
        public static Dictionary<string, string> transTitleMap = new Dictionary<string, string>();
        // 品种ID 和 Concod 关系
        public static Dictionary<string, string> concodVariteyID = new Dictionary<string, string>();
        /// <summary>
        /// Null until assigned, like mui2 below.
        /// </summary>
        public static mainUI1 mui1;
        public static mainUI2 mui2;
        
		// 记录当前交易委托窗口的索引
        public static Dictionary<string, int> contractDealIndex = new Dictionary<string, int>();
        //存储委托状态场数据相关等--main->G401,G501
        public static DataTable orderStatusData = new DataTable();
        //存储委托方式数据相关等--main->G401
        public static DataTable orderTypeData = new DataTable();
        //存储委托类型/code
        public static DataTable entrTypeData = new DataTable();
        //存储委托类型/编码
        public static DataTable entrTypeData_A = new DataTable();
        //存储申请业务-状态数据
        public static DataTable AppleStateData = new DataTable();
        //存储质押业务-状态数据
        public static DataTable PledgeStateData = new DataTable();
        //存储提货类型数据
        public static DataTable TakeStateDataId = new DataTable();
        //存储当前会员交易员信息
        public static List<string> commonCstmId = new List<string>();
        /// <summary>
        /// An empty list, not null, so callers can enumerate it or check Count without a null test.
        /// </summary>
        public static List<string> cusList = new List<string>();
        //保存当前登陆用户信息
        public static UserInfo loginUserInfo = new UserInfo();
        //登陆的状态
        public static bool loginStatus = false;

        // 当前登陆用户的code
        public static string UserCode = "";

        // 用户交易类型0-普通交易员1-风控
        public static string branchType = "";

        // 存储非会员和交易员用户代码
        public static string tradeUserCode = "";
        //存储会员用户代码
        public static string entrUserCode = "";
        //存储会员名称
        public static string tradeCusName = "";

        //系统设置表格线框
        public static String thickness = "5";

        // 读取xml中layout的大小 s/l
        public static string layout = "s";

        // 读取xml中fontsize的大小 s/l
        public static string fontsize = "s";

        /// <summary>
        /// Held as a string rather than a bool, so any comparison has to match the exact text, with
        /// case included.
        /// </summary>
        public static string tjUpdate = "on";

        //自动重联时间间隔
        public static int reconnectInterval = 60;

        //自动重联次数
        public static int reconnectMaxCount = 10;

        //当前已重连次数
        public static int reconnectCount = 0;

        // 心跳间隔
        public static int HeartbeatInterval = 60;

        // 当前重连已经经过的间隔
        public static int CurHbInterval = 0;

        // 用于心跳重连线程锁
        public static object HbObj = new object();

        /// <summary>
        /// Starts at 0. Nothing in this class changes it.
        /// </summary>
        public static int gearNum = 0;
        /// <summary>
        /// Starts empty and is separate from clientVersion above.
        /// </summary>
        public static string version = "";

        /// <summary>
        /// Empty until assigned.
        /// </summary>
        public static string SHGtradeDate = "";

        //当前的SKIN用于自定义切换功能。
        public static string SkinString = "";

        /// <summary>
        /// Starts false. Nothing here sets it.
        /// </summary>
        public static bool hasBG01 = false;                                                     //市场管理接口信息
        /// <summary>
        /// Evaluated once, when the type initializes. It keeps that moment unless reassigned, so it
        /// is not a live clock.
        /// </summary>
        public static DateTime DT = DateTime.Now;                                               //当前系统时间
        /// <summary>
        /// Also captured at type initialization, by a separate DateTime.Now call. It starts at
        /// nearly the same instant as DT.
        /// </summary>
        public static DateTime DT_A = DateTime.Now;                                             //计时器冻结提醒时间
        /// <summary>
        /// A string, not a DateTime, so any time comparison needs parsing first.
        /// </summary>
        public static string BG01Datetime = "";                                                 //信息管理接口时间
        /// <summary>
        /// Interval is 1000 ms. A System.Timers.Timer built this way does not run until Start is
        /// called or Enabled is set, and its Elapsed handler runs on a thread-pool thread, not the
        /// UI dispatcher thread.
        /// </summary>
        public static System.Timers.Timer STT = new System.Timers.Timer(1000);                  //1S定时器

        //系统参数设置
        public static DataTable C001Data = new DataTable();
        //客户端自动退出设置
        public static DataTable C002Data = new DataTable();
        /// <summary>
        /// Built during type initialization, so syscfg's constructor runs the first time
        /// CommonData's static fields are initialized. The same holds for every window object below
        /// that uses new.
        /// </summary>
        public static syscfg syscWinObj = new syscfg();
        //C003客户端用户密码修改回复
        public static DataTable C003Data = new DataTable();
        /// <summary>
        /// Created eagerly, so one C003Win instance exists for the life of the process and every
        /// user of this field shares it.
        /// </summary>
        public static C003Win C003WinObj = new C003Win();
        //G101客户端签入应答
        public static DataTable G101Data = new DataTable();
        /// <summary>
        /// Eagerly created shared instance, like the other G-series windows below.
        /// </summary>
        public static G101Win G101WinObj = new G101Win();
        //G418客户端查询会员资金返回
        public static DataTable G418Data = new DataTable();
        /// <summary>
        /// Created eagerly, next to G418Data, which starts empty.
        /// </summary>
        public static G418Win G418WinObj = new G418Win();
        /// <summary>
        /// G101Data_A, G101Data_B and G101Data_0102 are separate empty tables, unrelated to
        /// G101Data as far as this class shows.
        /// </summary>
        public static DataTable G101Data_A = new DataTable();
        public static DataTable G101Data_B = new DataTable();
        public static DataTable G101Data_0102 = new DataTable();
        //G102客户端签出应答
        public static DataTable G102Data = new DataTable();
        /// <summary>
        /// Created eagerly, like G102Data_A below, which starts empty.
        /// </summary>
        public static G102Win G102WinObj = new G102Win();
        public static DataTable G102Data_A = new DataTable();
        //G201客户端会员、交易员信息查询应答
        public static DataTable G201Data = new DataTable();
        public static G201Win G201WinObj = new G201Win();
        //G202客户端报单应答
        public static DataTable G202Data = new DataTable();
        public static G202Win G202WinObj = new G202Win();
        //G203客户端撤单请求应答
        public static DataTable G203Data = new DataTable();
        public static G203Win G203WinObj = new G203Win();
        //G204客户端委托流水记录表查询返回
        public static DataTable G204Data = new DataTable();
        public static G204Win G204WinObj = new G204Win();
        //G301客户端订单查询应答
        public static DataTable G301Data = new DataTable();
        /// <summary>
        /// Declared next to G301Data with no comment. It is distinct from G333ContractTable near
        /// the top of the class.
        /// </summary>
        public static DataTable G333Data = new DataTable();
        //G302客户端成交查询应答
        public static DataTable G302Data = new DataTable();
        //G303客户端持仓查询应答
        public static DataTable G303Data = new DataTable();
        //G304客户端收盘查询应答
        public static DataTable G304Data = new DataTable();
        //G305客户端结算查询应答
        public static DataTable G305Data = new DataTable();
        //G306客户端资金查询应答
        public static DataTable G306Data = new DataTable();
        //G401客户端查询应答
        public static DataTable G401Data = new DataTable();
        /// <summary>
        /// Shared window instance created at type initialization.
        /// </summary>
        public static G401Win G401WinObj = new G401Win();
        //G402客户端挂牌行情应答
        public static DataTable G402Data = new DataTable();
        public static G402Win G402WinObj = new G402Win();
        //G403客户端指定切换应答
        public static DataTable G403Data = new DataTable();
        public static G403Win G403WinObj = new G403Win();
        //G404查询客户端待提交委托应答
        public static DataTable G404Data = new DataTable();
        public static G404Win G404WinObj = new G404Win();
        //G420批量撤单返回的明细
        public static DataTable G420Data = new DataTable();
        //G405客户端待成交委托应答
        public static DataTable G405Data = new DataTable();
        public static G405Win G405WinObj = new G405Win();
        //G406客户端等待撤单委托应答
        public static DataTable G406Data = new DataTable();
        public static G406Win G406WinObj = new G406Win();
        //G407客户端历史委托查询应答
        public static DataTable G407Data = new DataTable();
        public static G407Win G407WinObj = new G407Win();
        //G408客户端当遍成交查询应答
        public static DataTable G408Data = new DataTable();
        public static G408Win G408WinObj = new G408Win();
        //G409客户端当日撤单委托查询应答
        public static DataTable G409Data = new DataTable();
        public static G409Win G409WinObj = new G409Win();
        //G412客户端交割结算单确认应答
        public static DataTable G412Data = new DataTable();
        public static G412Win G412WinObj = new G412Win();
        //G413客户端客户信息维护应答
        public static DataTable G413Data = new DataTable();
        public static G413Win G413WinObj = new G413Win();
        //G205客户端服务器推送签入信息应答
        public static DataTable G205Data = new DataTable();
        public static G205Win G205WinObj = new G205Win();
        //G507客户端环球查询成交应答
        public static DataTable G507Data = new DataTable();
        public static G507Win G507WinObj = new G507Win();
        //G414客户端历史成交查询应答
        public static DataTable G414Data = new DataTable();
        public static G414Win G414WinObj = new G414Win();
        //G415客户端客户自身成交查询应答
        public static DataTable G415Data = new DataTable();
        public static G415Win G415WinObj = new G415Win();
        //G416客户端查询会员资金真实返回
        public static DataTable G416Data = new DataTable();
        public static G416Win G416WinObj = new G416Win();
        //BG416资金账目 锁对象
        public static object BG416LockObj = new object();
        //此界面第一次全部查询返回数量
        public static int G416QryCount = 0;
        //此界面第一次全部查询返回对象数量
        public static int G416ItemsCount = 0;
        //用来回写
        public static object G416LockObj = new object();
        //G501合同状态查询
        public static DataTable G501Data = new DataTable();
        /// <summary>
        /// Eagerly created instance. G501Data starts empty.
        /// </summary>
        public static G501Win G501WinObj = new G501Win();
        //G505客户端批量申报应答
        public static DataTable G505Data = new DataTable();
        public static G505Win G505WinObj = new G505Win();
        //G503客户端申报应答
        public static DataTable G503Data = new DataTable();
        /// <summary>
        /// This is not a new object. It copies the reference held in G505WinObj, so G503 and G505
        /// share one window. Static initializers run in declaration order, so this works only
        /// because G505WinObj is declared above; placed before it, this field would be null.
        /// </summary>
        public static G505Win G503WinObj = G505WinObj;
        //G506申报预审应答
        public static DataTable G506Data = new DataTable();
        public static G506Win G506WinObj = new G506Win();
        //G521合同状态查询
        public static DataTable G521Data = new DataTable();
        public static G521Win G521WinObj = new G521Win();
        //G523客户端申报应答
        public static DataTable G523Data = new DataTable();
        //G525客户端申报应答
        public static DataTable G525Data = new DataTable();
        //erp客户端申报应答
        public static DataTable G527Data = new DataTable();
        //G532客户端交收商品类型查询应答
        public static DataTable G532Data = new DataTable();
        public static G532Win G532WinObj = new G532Win();
        //G522客户端交收商品类申报应答
        public static DataTable G522Data = new DataTable();
        /// <summary>
        /// Same alias pattern: it shares G532WinObj's instance and relies on being declared after
        /// it.
        /// </summary>
        public static G532Win G522WinObj = G532WinObj;
        //G533客户端延期交收申报应答
        public static DataTable G533Data = new DataTable();
        public static G533Win G533WinObj = new G533Win();
        //G524客户端延期交收申报应答
        public static DataTable G524Data = new DataTable();
        /// <summary>
        /// Alias of G533WinObj, so writes through either field reach one object. Declaration order
        /// matters as for G503WinObj.
        /// </summary>
        public static G533Win G524WinObj = G533WinObj;
        //G534客户端提货商品类型查询应答
        public static DataTable G534Data = new DataTable();
        public static G534Win G534WinObj = new G534Win();
        //G526客户端提货申报应答
        public static DataTable G526Data = new DataTable();
        /// <summary>
        /// Alias of G534WinObj; it must stay below that field or it would be null.
        /// </summary>
        public static G534Win G526WinObj = G534WinObj;
        //G535客户端合同状态查询应答
        public static DataTable G535Data = new DataTable();
        public static G535Win G535WinObj = new G535Win();
        //G541客户端交收商品类型查询应答
        public static DataTable G541Data = new DataTable();
        public static G541Win G541WinObj = new G541Win();
        //G543客户端交收商品类申报应答
        public static DataTable G543Data = new DataTable();
        //G546客户端延期交收商品类型查询应答
        public static DataTable G546Data = new DataTable();
        public static G546Win G546WinObj = new G546Win();
        //G542客户端延期交收申报应答
        public static DataTable G542Data = new DataTable();
        /// <summary>
        /// Alias of G546WinObj, declared after it for the same reason.
        /// </summary>
        public static G546Win G542WinObj = G546WinObj;
        //G547客户端提货商品类型查询应答
        public static DataTable G547Data = new DataTable();
        public static G547Win G547WinObj = new G547Win();
        //G544客户端提货申报应答
        public static DataTable G544Data = new DataTable();
        /// <summary>
        /// Alias of G547WinObj; it is the last of the shared-window pairs.
        /// </summary>
        public static G547Win G544WinObj = G547WinObj;
        // BG00客户端交割结算单确认应答 存储 BG00对象列表
        public static Dictionary<string, List<BG00>> BG00Data = new Dictionary<string, List<BG00>>();   // 用1个字典 以后待成交流水号为key  List<BG00> 为value
        /// <summary>
        /// A plain object used only as a monitor token. The dictionary next to it starts empty,
        /// with a List&lt;BG00&gt; per key. This class never takes the lock.
        /// </summary>
        public static object BG00LockObj = new object();    //锁
        //BG01客户端市场管理接口应答 存储 BG01对象列表
        public static DataTable BG01Data = new DataTable();

        //每个市场独自一个锁对象
        public static Dictionary<string, object> BG01Locks = new Dictionary<string, object>();
        /// <summary>
        /// A single lock, separate from the per-market objects that BG01Locks may hold. BG01Locks
        /// itself starts empty.
        /// </summary>
        public static object BG01LockObj = new object();    //锁

        //BG02客户端咨询查询回复应答 存储 BG02对象
        public static DataTable BG02Data = new DataTable();
        /// <summary>
        /// Its own lock instance, so holding it does not block code locked on BG01LockObj.
        /// </summary>
        public static object BG02LockObj = new object();    //锁

        //BG03客户端资讯信息广播应答 存储 BG03对象
        public static DataTable G421Data = new DataTable();     //添加DataTable
        /// <summary>
        /// Placed in the BG03 group but named for G421. It is a separate empty table.
        /// </summary>
        public static DataTable BG03Data = new DataTable();
        /// <summary>
        /// Created eagerly at type initialization.
        /// </summary>
        public static BG03Win BG03WinObj = new BG03Win();
        /// <summary>
        /// Separate lock object for the BG03 group.
        /// </summary>
        public static object BG03LockObj = new object();    //锁
        /// <summary>
        /// Starts empty, with string keys and string values.
        /// </summary>
        public static Dictionary<string, string> OrderStatusDic = new Dictionary<string, string>();

        //BG04客户端品种状态信息广播应答 存储 BG04对象
        public static DataTable BG04Data = new DataTable();

        //BG05实时逐笔行情广播 存储BG05 对象
        public static DataTable BG05Data = new DataTable();
        /// <summary>
        /// Distinct lock instance for the BG05 group.
        /// </summary>
        public static object BG05LockObj = new object();
        //BG0607实时逐笔行情广播 存储BG0607 对象
        public static DataTable BG0607Data = new DataTable();
        /// <summary>
        /// Created eagerly at type initialization.
        /// </summary>
        public static BG0607Win BG0607WinObj = new BG0607Win();
        /// <summary>
        /// Separate lock from BG05LockObj, so the two groups do not block each other.
        /// </summary>
        public static object BG0607LockObj = new object();
        //用于明细列表删除
        public static int X04Index = 0;
        //用于明细列表删除
        public static int X07Index = 0;
        //BGtj推送消息字典
        public static Dictionary<string, string> TJMsgDic = new Dictionary<string, string>();
        //BGtj流速消息标志
        public static List<string> TJMsgFlag = new List<string>();
        //BGtj推送数据字典
        public static Dictionary<string, List<double>> TJDataDic = new Dictionary<string, List<double>>();
        //BGtj主推
        public static DataTable BGtjData = new DataTable();
        /// <summary>
        /// Distinct lock object for the BGtj group.
        /// </summary>
        public static object BGtjLockObj = new object();
        //BG30客户端成交单查询回复应答 存储 BG30对象列表
        public static DataTable BG30Data = new DataTable();
        /// <summary>
        /// Each lock object from here on is a distinct new object(). Locking one never blocks code
        /// that holds another, so two pieces of code are only mutually excluded when they lock the
        /// same field.
        /// </summary>
        public static object BG30LockObj = new object();    //锁
        //BG33客户端成交信息详细查询回复应答 存储 BG33对象
        public static DataTable BG33Data = new DataTable();
        /// <summary>
        /// Separate lock, not shared with BG30LockObj.
        /// </summary>
        public static object BG33LockObj = new object();    //锁
        //BG36客户端持仓查询回复应答 存储 BG36对象
        public static DataTable BG36Data = new DataTable();
        /// <summary>
        /// Separate lock instance.
        /// </summary>
        public static object BG36LockObj = new object();    //锁
        //BG37客户端交割货款入出金查询回复应答 存储 BG37对象
        public static DataTable BG37Data = new DataTable();
        /// <summary>
        /// Separate lock instance.
        /// </summary>
        public static object BG37LockObj = new object();    //锁
        //BG40客户端待实物交收查询回复应答 存储 BG40对象列表
        public static DataTable BG40Data = new DataTable();
        /// <summary>
        /// Separate lock instance.
        /// </summary>
        public static object BG40LockObj = new object();    //锁
        //BGmd客户端明细查询回复应答 存储异常情况
        public static DataTable BGmdData = new DataTable();
        /// <summary>
        /// Separate lock instance for the BGmd group.
        /// </summary>
        public static object BGmdLockObj = new object();

        // 所有接收的数据类型，用来维护 一个码表
        public static string[] dataTypes = new string[]{"C001","C002","C003","G101","G102","G201","G202","G203","G204",
                "G301","G302","G303","G304","G305","G306","G401","G402","G403","G404","G405","G406","G407","G408",
                "G409","G412","G413","G414","G415","G501","G505","G503","G506","G521","G523","G525","G527","G532",
                "G522","G533","G524","G534","G526","G535","G541","G543","G546","G542","G547","G544","BG01","BG02",
                "BG03","BG04","BG05","BG0607","BG30","BG33","BG36","BG37","BG40","G416","BGmd","G418","BGtj","G205","G507","G421"};

        // YG品种,MUST FIELD
        // 由配置文件读取
        public static Dictionary<string, List<string>> tradeFields = new Dictionary<string, List<string>>();

        //BG05实时逐笔行情广播- 用来跟踪涨跌
        public static Dictionary<string, List<string>> highDownLimit = new Dictionary<string, List<string>>();

        // 用于匹配业务成功后，自动去掉命名唯一确认的窗口
        // key : sahString + Date + orderNo
        // value : ProdCode + "|" + time + "|" + userCode + "|" + operation + "|" + operType 
        // Operation 用于标记是撤单或撤单重下  撤单重下{cancel,yes}   撤单{cancel}  申报{declaration}
        // 业务成功则删除【撤单或者撤单重下】，委托成功则只保留【撤单重下】，然后重新开启新窗口
        // 收到BG30和BG36,G302,G306,BG0607，G404,G408则可以判断为业务成功
        //                BG30：市场推送成交单，删除该key对应的Uniquewin
        public static Dictionary<string, string> MsgUniqueMap = new Dictionary<string, string>();



        // 用于接受上一次选中的客户
        public static string curCusStr = "";

        // G333品种排序窗口
        public static G333ContractSort G333ContractSortWinObj = new G333ContractSort();

        // 用来记录G333品种的排序 key --> contractID value --> Symbol_No
        public static Dictionary<string, string> G333ContractOrder = new Dictionary<string, string>();


        //登录证书校验
        public static bool RemoteCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // Matches the RemoteCertificateValidationCallback delegate shape (sender, certificate,
            // chain, policy errors, returning bool), so it can be used as a TLS validation hook.
            // When httpWebFunc.cerCheck is true, the result rests on a public-key comparison with
            // a local file; otherwise it rests on sslPolicyErrors. The chain argument is not read
            // in either branch.
            if (httpWebFunc.cerCheck)
            {
                // Logged at Debug level on every call of the key-comparison branch.
                logInstance.Debug("管理系统证书校验");
                // The path is relative, so it resolves against the process's current directory,
                // not always the executable's folder. The file is read on each call, and the
                // X509Certificate constructor throws if it cannot load it.
                X509Certificate lccert = new X509Certificate("vest_cert\\ryms.cer");

                // Only the raw public key bytes are compared. Subject, issuer and validity dates
                // play no part, so a server certificate reissued with the same key still matches,
                // and one with a new key does not.
                byte[] lccertPublicKeyByte = certificate.GetPublicKey();
                byte[] lccCertPublicKeyByte = lccert.GetPublicKey();

                // the public key fetched from server
                return bytesEquals(lccertPublicKeyByte, lccCertPublicKeyByte);


            }
            else
            {
                // Accepts only when no flag is set. Any of RemoteCertificateNotAvailable,
                // RemoteCertificateNameMismatch or RemoteCertificateChainErrors, alone or
                // combined, makes the result false.
                return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
            }

        }

        // 公钥比较
        private static bool bytesEquals(byte[] byte1, byte[] byte2)
        {
            // A null array on either side returns false, so a missing key never counts as a match.
            if (byte1 == null || byte2 == null)
            {
                return false;
            }
            else if (byte1.Length != byte2.Length)
            {
                // Different lengths fail before the loop. This also keeps index i inside byte2,
                // since the loop bound comes from byte1.
                return false;
            }
            else
            {
                // Returns at the first differing byte; for example, {1,2,3} against {1,2,4} stops
                // at i = 2 with false.
                for (int i = 0; i < byte1.Length; i++)
                {
                    if (byte1[i] != byte2[i])
                    {
                        return false;
                    }
                }
                // Reached only when lengths match and every byte matched. Two empty arrays also
                // reach here and count as equal.
                return true;
            }

        }
    }
}
