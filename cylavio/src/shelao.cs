namespace cylavio
{
    /// <summary>
    /// 客户信息查询应答
    /// </summary>
    public class G412
    {
        /// <summary>
        /// 备份日期  
        /// </summary>
        public string backupDate { get; set; }
        /// <summary>
        /// 客户名称  
        /// </summary>
        public string custName { get; set; }
        /// <summary>
        /// 结算准备金  
        /// </summary>
        public string currBalance { get; set; }
        /// <summary>
        /// 保证金低于风险率时追加保证金余额  
        /// </summary>
        public string superAdditionBal { get; set; }
        /// <summary>
        /// 目前提货手续费  
        /// </summary>
        public string currPickupFee { get; set; }
        /// <summary>
        /// 当日卖出  
        /// </summary>
        public string daySell { get; set; }
        /// <summary>
        /// 当日买入  
        /// </summary>
        public string dayBuy { get; set; }
        /// <summary>
        /// 昨天提货手续费  
        /// </summary>
        public string lastPickupFee { get; set; }
        /// <summary>
        /// 昨天仓储费  
        /// </summary>
        public string lastStorFee { get; set; }
        /// <summary>
        /// 目前仓储手续费
        /// </summary>
        public string currStorFee { get; set; }
        /// <summary>
        /// 上日结算准备金
        /// </summary>
        public string lastBalance { get; set; }
        /// <summary>
        /// 当日出金
        /// </summary>
        public string outfundSum { get; set; }
        /// <summary>
        /// 当日入金
        /// </summary>
        public string infundSum { get; set; }
         /// <summary>
         /// 累计计息金额
         /// </summary>
        public string accrual { get; set; }
        /// <summary>
        /// 跳块审批退水费
        /// </summary>
        public string tiaokuaishentieshui { get; set; }
        /// <summary>
        /// 仓储费
        /// </summary>
        public string cangchufei { get; set; }
        /// <summary>
        /// 超期不仓费
        /// </summary>
        public string chaoqibucangfei { get; set; }
        /// <summary>
        /// 提单抵押费
        /// </summary>
        public string tddiyanfei { get; set; }
        /// <summary>
        /// 运保费
        /// </summary>
        public string yunbaofei { get; set; }
        /// <summary>
        /// 询价手续费
        /// </summary>
        public string xunjiashouxufei { get; set; }
        /// <summary>
        /// 竞价手续费
        /// </summary>
        public string jinjiashouxufei { get; set; }
        /// <summary>
        /// 交割手续费
        /// </summary>
        public string jiaogeshouxufei { get; set; }
        /// <summary>
        /// 减免手续费管委会佣金  
        /// </summary>
        public string jyssqjgwyj { get; set; }
        /// <summary>
        /// 品牌审批退水费  
        /// </summary>
        public string pinpaishentieshui { get; set; }
        /// <summary>
        /// 会员专户管委会佣金  
        /// </summary>
        public string hyszjgwyj { get; set; }
        /// <summary>
        /// 质押登记费  
        /// </summary>
        public string zhiyadengjifei { get; set; }
        /// <summary>
        /// 租借登记费  
        /// </summary>
        public string zujiedengjifei { get; set; }
        /// <summary>
        /// 会员专户其他佣金  
        /// </summary>
        public string hyszpcwyj { get; set; }
        /// <summary>
        /// 交易所收付款  
        /// </summary>
        public string jiaoyisuoshoufakuan { get; set; }
        /// <summary>
        /// 会员收支付款  
        /// </summary>
        public string huiyuanshouzhifakuan { get; set; }
        /// <summary>
        /// 滞纳金  
        /// </summary>
        public string zhinajin { get; set; }
        /// <summary>
        /// etf过户费  
        /// </summary>
        public string etfguohufei { get; set; }
        /// <summary>
        /// etf现金差额  
        /// </summary>
        public string etfxianjinchae { get; set; }
        /// <summary>
        /// 租借差价利息  
        /// </summary>
        public string zujiechaijielixi { get; set; }
        /// <summary>
        /// 仓单手续费  
        /// </summary>
        public string chongdishouxufei { get; set; }
        /// <summary>
        /// 过户费  
        /// </summary>
        public string guohufei { get; set; }
        /// <summary>
        /// 出入库费  
        /// </summary>
        public string churukufei { get; set; }
        /// <summary>
        /// 搬运费  
        /// </summary>
        public string banyunfei { get; set; }
        /// <summary>
        /// 保管费  
        /// </summary>
        public string baoguanfei { get; set; }
        /// <summary>
        /// 手续费减免  
        /// </summary>
        public string shouxufeijianmian { get; set; }
        /// <summary>
        /// TN低衍费  
        /// </summary>
        public string tndiyanfei { get; set; }
        /// <summary>
        /// 出金手续费  
        /// </summary>
        public string chujinshouxufei { get; set; }
        /// <summary>
        /// 仓单挂失费  
        /// </summary>
        public string kucunhuhuanfei { get; set; }
        /// <summary>
        /// 询价货免仓库利息  
        /// </summary>
        public string xunjiahuomiankucunlixi { get; set; }
        /// <summary>
        /// 盈亏  
        /// </summary>
        public string yinkui { get; set; }
        /// <summary>
        /// 会员手续费差  
        /// </summary>
        public string huiyuanshouxufei { get; set; }
        /// <summary>
        /// 现货收支仓差  
        /// </summary>
        public string xianhuoshouzhigacha { get; set; }
        /// <summary>
        /// 延期交收仓差  
        /// </summary>
        public string yanqijiaoshougacha { get; set; }
        /// <summary>
        /// 中立仓交收仓差  
        /// </summary>
        public string zhonglicangjiaoshougacha { get; set; }
        /// <summary>
        /// 定价交割仓差  
        /// </summary>
        public string dingjiajiaogegacha { get; set; }
        /// <summary>
        /// 询价基差远期月交割仓差  
        /// </summary>
        public string xunjiajiyuandiaojiaogegacha { get; set; }
        /// <summary>
        /// 询价期权仓差  
        /// </summary>
        public string xunjiaqiquangacha { get; set; }
        /// <summary>
        /// 一段借贷余额  
        /// </summary>
        public string yiduanjine { get; set; }
        /// <summary>
        /// 品种审批退水费  
        /// </summary>
        public string pinzhongshentieshui { get; set; }
        /// <summary>
        /// 审批退水费  
        /// </summary>
        public string shentieshui { get; set; }
    }

    /// <summary>
    /// 2.1.3.2.3  客户信息查询
    /// </summary>
    public class G413
    {
        /// <summary>
        /// Every member of this class is a string with no validation. Null or empty values are
        /// stored as they arrive.
        /// </summary>
        public string memberID { get; set; }
        /// <summary>
        /// This is a plain string, stored as received.
        /// </summary>
        public string seatID { get; set; }
        /// <summary>
        /// This is a plain string, stored as received.
        /// </summary>
        public string traderID { get; set; }
        /// <summary>
        /// This is a plain string, stored as received.
        /// </summary>
        public string clientName { get; set; }
        /// <summary>
        /// This is a plain string, stored as received.
        /// </summary>
        public string clientAbbr { get; set; }
        /// <summary>
        /// This is a plain string, stored as received.
        /// </summary>
        public string clientEname { get; set; }
        /// <summary>
        /// This is a plain string, stored as received.
        /// </summary>
        public string clientEabbr { get; set; }
        /// <summary>
        /// Kept as text; any code mapping is left to the caller.
        /// </summary>
        public string accountType { get; set; }
        /// <summary>
        /// Kept as text; any code mapping is left to the caller.
        /// </summary>
        public string clientSort { get; set; }
        /// <summary>
        /// This is a plain string, stored as received.
        /// </summary>
        public string cityCode { get; set; }
        /// <summary>
        /// This is a plain string, stored as received.
        /// </summary>
        public string license { get; set; }
        /// <summary>
        /// This is a plain string, stored as received.
        /// </summary>
        public string corpCode { get; set; }
        /// <summary>
        /// This is a plain string, stored as received.
        /// </summary>
        public string taxRegister { get; set; }
        /// <summary>
        /// This is a plain string, stored as received.
        /// </summary>
        public string creditCode { get; set; }
        /// <summary>
        /// Kept as text; any code mapping is left to the caller.
        /// </summary>
        public string coType { get; set; }
        /// <summary>
        /// This is a plain string, stored as received.
        /// </summary>
        public string taxpayerAccountID { get; set; }
        /// <summary>
        /// This is a plain string, stored as received.
        /// </summary>
        public string invoiceReceiver { get; set; }
        /// <summary>
        /// Kept as text; no format is checked.
        /// </summary>
        public string invoiceReceiverPhone { get; set; }
        /// <summary>
        /// This is a plain string, stored as received.
        /// </summary>
        public string coPersonName { get; set; }
        /// <summary>
        /// This is a plain string, stored as received.
        /// </summary>
        public string coAddress { get; set; }
        /// <summary>
        /// Kept as text; no format is checked.
        /// </summary>
        public string coPostCode { get; set; }
        /// <summary>
        /// Kept as text; no format is checked.
        /// </summary>
        public string coPhone { get; set; }
        /// <summary>
        /// Kept as text in whatever format arrives; nothing here parses it.
        /// </summary>
        public string applyTime { get; set; }
        /// <summary>
        /// 2.1.3.2.3	客户信息查询
        /// </summary>
        public string custstate { get; set; }


    }

    /// <summary>
    /// 2.1.4.2.3	通知发送应答
    /// </summary>
    public class G414
    {
        /// <summary>
        /// 总页数
        /// </summary>
        public string totPages { get; set; }
        /// <summary>
        /// 记录总数
        /// </summary>
        public string totVol { get; set; }
        /// <summary>
        /// 公告编号
        /// </summary>
        public string SEQNO { get; set; }
        /// <summary>
        /// 公告日期
        /// </summary>
        public string ANNOUNCEDATE { get; set; }
        /// <summary>
        /// 发布时间
        /// </summary>
        public string ANNOUNCETIME { get; set; }
        /// <summary>
        /// 公告标题
        /// </summary>
        public string BULLETINTITLE { get; set; }
        /// <summary>
        /// 公告内容
        /// </summary>
        public string BULLETINCONTENT { get; set; }
        /// <summary>
        /// 公告类型
        /// </summary>
        public string BULLETINTYPE { get; set; }

    }

    /// <summary>
    /// 2.1.5.2.4	资金查账应答
    /// </summary>
    public class G415
    {
        /// <summary>
        /// 总页数
        /// </summary>
        public string totPages { get; set; }
        /// <summary>
        /// 记录总数
        /// </summary>
        public string totVol { get; set; }
        /// <summary>
        /// 交易商编号
        /// </summary>
        public string SEATID { get; set; }
        /// <summary>
        /// 清算日期
        /// </summary>
        public string ACCOUNTDATE { get; set; }

        /// <summary>
        /// 交易日期
        /// </summary>
        public string SEQNO2 { get; set; }
        /// <summary>
        /// 出入金类别
        /// </summary>
        public string CAPITALTRANSTYPE { get; set; }
        /// <summary>
        /// 客户ID号
        /// </summary>
        public string CLIENTID { get; set; }
        /// <summary>
        /// 结算银行
        /// </summary>
        public string SETTLEBANKID { get; set; }
        /// <summary>
        /// 发生金额
        /// </summary>
        public string AMOUNT { get; set; }
        /// <summary>
        /// 摘要
        /// </summary>
        public string ABSTRACT { get; set; }
        /// <summary>
        /// 发送标志
        /// </summary>
        public string SENTFLAG { get; set; }

    }

    /// <summary>
    /// 2.1.6.2.4	消息批量查询应答
    /// </summary>
    public class G416
    {
        /// <summary>
        /// 客户端系统消息ID（唯一主键）
        /// </summary>
        public string MSGID { get; set; }
        /// <summary>
        /// 会员专户客户账户ID
        /// </summary>
        public string INNERCLIENTID { get; set; }
        /// <summary>
        /// 交易日期
        /// </summary>
        public string TRADEDATE { get; set; }
        /// <summary>
        /// 消息title
        /// </summary>
        public string TITLE { get; set; }
        /// <summary>
        /// 消息内容
        /// </summary>
        public string CONTENT { get; set; }
        /// <summary>
        /// 消息类型
        /// </summary>
        public string MSGTYPE { get; set; }
        /// <summary>
        /// 消息状态（1-已读）
        /// </summary>
        public string MSGSTATUS { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public string UPDATETIME { get; set; }
        /// <summary>
        /// 是否已发送
        /// </summary>
        public string ISSEND { get; set; }


    }
    /// <summary>
    /// 2.1.2.2.3	终端机信息查询应答
    /// </summary>
    public class G421
    {
        /// <summary>
        /// 机器号
        /// </summary>
        public string MACHINEID { get; set; }
        /// <summary>
        /// 交易员代码
        /// </summary>
        public string TRADERNO { get; set; }
        /// <summary>
        /// 使用状态
        /// </summary>
        public string STATUS { get; set; }
        /// <summary>
        /// 交易商编号
        /// </summary>
        public string SEATID { get; set; }
        /// <summary>
        /// 交易商名称
        /// </summary>
        public string MEMBERID { get; set; }
        /// <summary>
        /// 终端类型
        /// </summary>
        public string PLATETYPE { get; set; }
        /// <summary>
        /// 终端机设备类型
        /// </summary>
        public string MACHINE_TYPE { get; set; }
        /// <summary>
        /// 登录状态
        /// </summary>
        public string LOGIN_STAT { get; set; }

    }
    /// <summary>
    /// 2.1.7.2.2	可提货品种列表查询请求
    /// </summary>
    public class G501
    {
        /// <summary>
        /// 提货申请流水
        /// </summary>
        public string TAKE_APP_ID { get; set; }
        /// <summary>
        /// 客户ID号
        /// </summary>
        public string CUST_ID { get; set; }

    }

    /// <summary>
    /// 2.1.7.3.2	提货计划查询请求
    /// </summary>
    public class G503
    {
        /// <summary>
        /// 提货申请流水
        /// </summary>
        public string takeAppId { get; set; }
        /// <summary>
        /// 客户id
        /// </summary>
        public string custId { get; set; }


    }

    /// <summary>
    /// 2.1.7.3.4	提货计划查询应答
    /// </summary>
    public class G505
    {
        /// <summary>
        /// 总页数
        /// </summary>
        public string totPages { get; set; }
        /// <summary>
        /// 记录总数
        /// </summary>
        public string totVol { get; set; }
        /// <summary>
        /// 提货申请流水号
        /// </summary>
        public string TAKEAPPID { get; set; }
        /// <summary>
        /// 品种ID
        /// </summary>
        public string PRODID { get; set; }
        /// <summary>
        /// 交易提单重量
        /// </summary>
        public string TRADEDRAWWEIGHT { get; set; }
        /// <summary>
        /// 提货人姓名
        /// </summary>
        public string TAKEMAN { get; set; }
        /// <summary>
        /// 申请时间
        /// </summary>
        public string REQUTIME { get; set; }
        /// <summary>
        /// 提货通知单号
        /// </summary>
        public string PICKUPSHEETNO { get; set; }
        /// <summary>
        /// 撤销日期
        /// </summary>
        public string CANCELDATE { get; set; }
        /// <summary>
        /// 提货人身份类型
        /// </summary>
        public string IDTYPE { get; set; }
        /// <summary>
        /// 提货人身份证件号码
        /// </summary>
        public string IDNUM { get; set; }
        /// <summary>
        /// 客户ID号
        /// </summary>
        public string CUSTID { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string PHONE { get; set; }
        /// <summary>
        /// 领取栈单类型
        /// </summary>
        public string GETSTOR { get; set; }
        /// <summary>
        /// 提货顺序
        /// </summary>
        public string PICKUPSORT { get; set; }
        /// <summary>
        /// 实际出库重量
        /// </summary>
        public string SELFDRAWWEIGHT { get; set; }
        /// <summary>
        /// 提货方式
        /// </summary>
        public string DRAWTYPE { get; set; }
        /// <summary>
        /// 提货状态ID
        /// </summary>
        public string TAKESTATEID { get; set; }


    }

    /// <summary>
    /// This class holds a single string, pickupSheetNo, with no checks. A null or empty value is
    /// carried as it is.
    /// </summary>
    public class G506
    {
        /// <summary>
        /// 提货通知单号
        /// </summary>
        public string pickupSheetNo { get; set; }

    }
    /// <summary>
    /// 2.1.9.1.2	查询运保费类别请求信息（请求类型）
    /// </summary>
    public class G521
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        public string innerclientid { get; set; }
    }

    /// <summary>
    /// 2.1.9.2.2	查询运保费类别请求信息（申请类型）
    /// </summary>
    public class G522
    {
        /// <summary>
        /// 运保费申请流水
        /// </summary>
        public string RENT_APP_ID { get; set; }
    }

    /// <summary>
    /// 2.1.9.3.2	查询运保费类别请求信息（标准合同类型）
    /// </summary>
    public class G523
    {
        /// <summary>
        /// 运保费申请流水
        /// </summary>
        public string rent_std_app_id { get; set; }
    }

    /// <summary>
    /// 2.1.9.4.2	查询运保费持有请求信息（标准合同类型）
    /// </summary>
    public class G524
    {
        /// <summary>
        /// 运保费申请流水
        /// </summary>
        public string RENT_STD_APP_ID { get; set; }
    }

    /// <summary>
    /// 2.1.9.5.2	查询运保费持有请求信息（续租类型）
    /// </summary>
    public class G525
    {
        /// <summary>
        /// 运保费申请流水
        /// </summary>
        public string rent_continue_app_id { get; set; }
    }

    /// <summary>
    /// 2.1.9.6.2	查询运保费持有请求信息（转让类型）
    /// </summary>
    public class G526
    {
        /// <summary>
        /// 运保费申请流水
        /// </summary>
        public string rent_continue_app_id { get; set; }
    }

    /// <summary>
    /// 2.1.9.7.2	查询运保费持有请求信息（变更类型）
    /// </summary>
    public class G527
    {
        /// <summary>
        /// 运保费申请流水
        /// </summary>
        public string rent_change_app_id { get; set; }
    }

    /// <summary>
    /// 2.1.9.2.4	查询运保费申请信息
    /// </summary>
    public class G532
    {
        /// <summary>
        /// 总记录数
        /// </summary>
        public string totVol { get; set; }
        /// <summary>
        /// 总页数
        /// </summary>
        public string totPages { get; set; }
        /// <summary>
        /// 运保费状态ID
        /// </summary>
        public string RENTSTATEID { get; set; }
        /// <summary>
        /// 原申请单
        /// </summary>
        public string ORIGAPP { get; set; }
        /// <summary>
        /// 运保费交易商
        /// </summary>
        public string OPMEMBERID { get; set; }
        /// <summary>
        /// 交易商编号
        /// </summary>
        public string OPSEATID { get; set; }
        /// <summary>
        /// 客户号
        /// </summary>
        public string OPCLIENTID { get; set; }
        /// <summary>
        /// 到期日期
        /// </summary>
        public string DUEDATE { get; set; }
        /// <summary>
        /// 天数
        /// </summary>
        public string DAYSCOUNT { get; set; }
        /// <summary>
        /// 本金金额
        /// </summary>
        public string NOTIONALPRINCIPAL { get; set; }
        /// <summary>
        /// 年利率
        /// </summary>
        public string ANNUALRATE { get; set; }
        /// <summary>
        /// 申请单号
        /// </summary>
        public string APPLYSHEETNO { get; set; }
        /// <summary>
        /// 运保费编号
        /// </summary>
        public string SHEETNO { get; set; }
        /// <summary>
        /// 退货原因
        /// </summary>
        public string RETURNREASON { get; set; }
        /// <summary>
        /// 运保费申请账号ID
        /// </summary>
        public string RENTAPPID { get; set; }
    }

    /// <summary>
    /// 2.1.9.3.4	查询运保费申请信息（标准合同类型）
    /// </summary>
    public class G533
    {
        /// <summary>
        /// 总记录数
        /// </summary>
        public string totVol { get; set; }
        /// <summary>
        /// 总页数
        /// </summary>
        public string totPages { get; set; }
        /// <summary>
        /// 运保费交易商
        /// </summary>
        public string OPMEMBERID { get; set; }
        /// <summary>
        /// 交易商编号
        /// </summary>
        public string OPSEATID { get; set; }
        /// <summary>
        /// 客户号
        /// </summary>
        public string OPCLIENTID { get; set; }
        /// <summary>
        /// 到期日期
        /// </summary>
        public string DUEDATE { get; set; }
        /// <summary>
        /// 天数
        /// </summary>
        public string DAYSCOUNT { get; set; }
        /// <summary>
        /// 本金金额
        /// </summary>
        public string NOTIONALPRINCIPAL { get; set; }
        /// <summary>
        /// 年利率
        /// </summary>
        public string ANNUALRATE { get; set; }
        /// <summary>
        /// 申请单号
        /// </summary>
        public string APPLYSHEETNO { get; set; }
        /// <summary>
        /// 运保费编号
        /// </summary>
        public string SHEETNO { get; set; }
        /// <summary>
        /// 运保费ID
        /// </summary>
        public string RENTAPPID { get; set; }
        /// <summary>
        /// 标准合同类型申请流水
        /// </summary>
        public string RENTSTDAPPID { get; set; }
        /// <summary>
        /// 标准合同状态ID
        /// </summary>
        public string RENTSTDSTATEID { get; set; }
        /// <summary>
        /// 原申请单
        /// </summary>
        public string ORIGAPPSTD { get; set; }
        /// <summary>
        /// 退货原因
        /// </summary>
        public string RETURNREASON { get; set; }
        /// <summary>
        /// 拆借差价利息
        /// </summary>
        public string INTEREST { get; set; }
    }

    /// <summary>
    /// 2.1.9.4.4	查询运保费申请信息（续租类型）
    /// </summary>
    public class G534
    {
        /// <summary>
        /// 总记录数
        /// </summary>
        public string totVol { get; set; }
        /// <summary>
        /// 总页数
        /// </summary>
        public string totPages { get; set; }
        /// <summary>
        /// 运保费交易商
        /// </summary>
        public string OPMEMBERID { get; set; }
        /// <summary>
        /// 交易商编号
        /// </summary>
        public string OPSEATID { get; set; }
        /// <summary>
        /// 客户号
        /// </summary>
        public string OPCLIENTID { get; set; }
        /// <summary>
        /// 到期日期
        /// </summary>
        public string DUEDATE { get; set; }
        /// <summary>
        /// 合同流水号
        /// </summary>
        public string CONTRACTNO { get; set; }
        /// <summary>
        /// 续租运保费日期
        /// </summary>
        public string DUEDATECONTINUE { get; set; }
        /// <summary>
        /// 天数
        /// </summary>
        public string DAYSCOUNT { get; set; }
        /// <summary>
        /// 本金金额
        /// </summary>
        public string NOTIONALPRINCIPAL { get; set; }
        /// <summary>
        /// 标准合同递增基数
        /// </summary>
        public string STDWEIGHT { get; set; }
        /// <summary>
        /// 年利率
        /// </summary>
        public string ANNUALRATE { get; set; }
        /// <summary>
        /// 申请单号
        /// </summary>
        public string APPLYSHEETNO { get; set; }
        /// <summary>
        /// 运保费编号
        /// </summary>
        public string SHEETNO { get; set; }
        /// <summary>
        /// 运保费申请账号ID
        /// </summary>
        public string RENTAPPID { get; set; }
        /// <summary>
        /// 运保费续租申请账号ID
        /// </summary>
        public string RENTCONTINUEAPPID { get; set; }
        /// <summary>
        /// 运保费状态ID
        /// </summary>
        public string RENTSTATEID { get; set; }
        /// <summary>
        /// 退货原因
        /// </summary>
        public string RETURNREASON { get; set; }
        /// <summary>
        /// 原申请单
        /// </summary>
        public string ORIGAPP { get; set; }
    }

    /// <summary>
    /// 2.1.9.5.4	查询运保费申请信息（变更类型）
    /// </summary>
    public class G535
    {
        /// <summary>
        /// 总记录数
        /// </summary>
        public string totVol { get; set; }
        /// <summary>
        /// 总页数
        /// </summary>
        public string totPages { get; set; }

        /// <summary>
        /// 原申请单
        /// </summary>
        public string ORIGAPP { get; set; }
        /// <summary>
        /// 运保费交易商
        /// </summary>
        public string OPMEMBERID { get; set; }
        /// <summary>
        /// 交易商编号
        /// </summary>
        public string OPSEATID { get; set; }
        /// <summary>
        /// 客户号
        /// </summary>
        public string OPCLIENTID { get; set; }
        /// <summary>
        /// 到期日期
        /// </summary>
        public string DUEDATE { get; set; }
        /// <summary>
        /// 天数
        /// </summary>
        public string DAYSCOUNT { get; set; }
        /// <summary>
        /// 本金金额
        /// </summary>
        public string NOTIONALPRINCIPAL { get; set; }
        /// <summary>
        /// 年利率
        /// </summary>
        public string ANNUALRATE { get; set; }
        /// <summary>
        /// 申请单号
        /// </summary>
        public string APPLYSHEETNO { get; set; }
        /// <summary>
        /// 运保费编号
        /// </summary>
        public string SHEETNO { get; set; }
        /// <summary>
        /// 运保费申请账号ID
        /// </summary>
        public string RENTAPPID { get; set; }
        /// <summary>
        /// 运保费变更申请账号ID
        /// </summary>
        public string RENTCHANGEAPPID { get; set; }
        /// <summary>
        /// 标准合同递增基数
        /// </summary>
        public string STDWEIGHT { get; set; }
        /// <summary>
        /// 状态变更原因
        /// </summary>
        public string STATUSCHAGEREASON { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string REMARK { get; set; }
        /// <summary>
        /// 退货原因
        /// </summary>
        public string RETURNREASON { get; set; }
        /// <summary>
        /// 运保费状态ID
        /// </summary>
        public string RENTSTATEID { get; set; }
    }

    /// <summary>
    /// 2.1.10.1.2	质物编码查询
    /// </summary>
    public class G541
    {
        /// <summary>
        /// 质押申请流水
        /// </summary>
        public string pledgeApplyId { get; set; }
    }

    /// <summary>
    /// 2.1.10.3.2	质物编码查询auto
    /// </summary>
    public class G542
    {
        /// <summary>
        /// 质押申请流水
        /// </summary>
        public string pledgeApplyId { get; set; }
    }

    /// <summary>
    /// 2.1.10.2.2	质物编码查询
    /// </summary>
    public class G543
    {
        /// <summary>
        /// 平仓申请单唯一标识ID
        /// </summary>
        public string PLEDGEWRITTENOFFAPPLYID { get; set; }
    }

    /// <summary>
    /// 2.1.10.4.2	质物编码查询auto
    /// </summary>
    public class G544
    {
        /// <summary>
        /// 平仓申请单唯一标识ID
        /// </summary>
        public string PLEDGEWRITTENOFFAPPLYID { get; set; }
    }

    /// <summary>
    /// 2.1.10.1.4	质押申请信息查询
    /// </summary>
    public class G546
    {
        /// <summary>
        /// 总页数
        /// </summary>
        public string totPages { get; set; }
        /// <summary>
        /// 记录总数
        /// </summary>
        public string totVol { get; set; }
        /// <summary>
        /// 质押单编号
        /// </summary>
        public string SHEETNO { get; set; }
        /// <summary>
        /// 申请日期
        /// </summary>
        public string APPLYDATE { get; set; }
        /// <summary>
        /// 申请交易日期
        /// </summary>
        public string APPLYTRADEDATE { get; set; }
        /// <summary>
        /// 合同申请流水
        /// </summary>
        public string APPLYSHEETNO { get; set; }
        /// <summary>
        /// 合同申请时间
        /// </summary>
        public string ORIGAPP { get; set; }
        /// <summary>
        /// 交易商编号
        /// </summary>
        public string OPMEMBERID { get; set; }
        /// <summary>
        /// 质押人客户号
        /// </summary>
        public string OPSEATID { get; set; }
        /// <summary>
        /// 质权人客户号
        /// </summary>
        public string OPCLIENTID { get; set; }
        /// <summary>
        /// 贷款协议编号
        /// </summary>
        public string CONTRACTNO { get; set; }
        /// <summary>
        /// Kept next to CONTRACTNO as a separate string; nothing here ties the two values together.
        /// </summary>
        public string LOANCONTRACTNO { get; set; }
        /// <summary>
        /// 贷款金额
        /// </summary>
        public string LOANAMOUNT { get; set; }
        /// <summary>
        /// 到期日期
        /// </summary>
        public string DUEDATE { get; set; }
        /// <summary>
        /// 天数
        /// </summary>
        public string DAYSCOUNT { get; set; }
        /// <summary>
        /// 申请状态
        /// </summary>
        public string APPLYSTATE { get; set; }
        /// <summary>
        /// 质押状态
        /// </summary>
        public string PLEDGESTATE { get; set; }
        /// <summary>
        /// 撤销交易日期
        /// </summary>
        public string CANCELTRADEDATE { get; set; }
        /// <summary>
        /// 撤销日期
        /// </summary>
        public string CANCELDATE { get; set; }
        /// <summary>
        /// 质押申请单唯一标识ID
        /// </summary>
        public string PLEDGEAPPLYID { get; set; }
        /// <summary>
        /// 质押失败原因
        /// </summary>
        public string PLEDGEFAILREASON { get; set; }
        /// <summary>
        /// 品种ID
        /// </summary>
        public string VARIETYID { get; set; }
        /// <summary>
        /// 品牌标识
        /// </summary>
        public string PRODID { get; set; }
        /// <summary>
        /// 标准仓单仓库ID
        /// </summary>
        public string WAREHOUSEID { get; set; }
        /// <summary>
        /// 标准仓单重量
        /// </summary>
        public string STDWEIGHT { get; set; }
    }

    /// <summary>
    /// 2.1.10.2.4	质押平仓请求信息查询
    /// </summary>
    public class G547
    {
        /// <summary>
        /// 总页数
        /// </summary>
        public string totPages { get; set; }
        /// <summary>
        /// 记录总数
        /// </summary>
        public string totVol { get; set; }
        /// <summary>
        /// 质押单编号
        /// </summary>
        public string SHEETNO { get; set; }
        /// <summary>
        /// 申请日期
        /// </summary>
        public string APPLYDATE { get; set; }
        /// <summary>
        /// 申请交易日期
        /// </summary>
        public string APPLYTRADEDATE { get; set; }
        /// <summary>
        /// 合同申请流水
        /// </summary>
        public string APPLYSHEETNO { get; set; }
        /// <summary>
        /// 合同申请时间
        /// </summary>
        public string ORIGAPP { get; set; }
        /// <summary>
        /// 申请状态
        /// </summary>
        public string APPLYSTATE { get; set; }
        /// <summary>
        /// 撤销交易日期
        /// </summary>
        public string CANCELTRADEDATE { get; set; }
        /// <summary>
        /// 撤销日期
        /// </summary>
        public string CANCELDATE { get; set; }
        /// <summary>
        /// 质押申请单唯一标识ID
        /// </summary>
        public string PLEDGEAPPLYID { get; set; }
        /// <summary>
        /// 质押状态
        /// </summary>
        public string PLEDGESTATE { get; set; }
        /// <summary>
        /// 平仓申请单唯一标识ID
        /// </summary>
        public string PLEDGEWRITTENOFFAPPLYID { get; set; }
        /// <summary>
        /// 质押失败原因
        /// </summary>
        public string PLEDGEFAILREASON { get; set; }
        /// <summary>
        /// 品种ID
        /// </summary>
        public string VARIETYID { get; set; }
        /// <summary>
        /// 品牌标识
        /// </summary>
        public string PRODID { get; set; }
        /// <summary>
        /// 标准仓单仓库ID
        /// </summary>
        public string WAREHOUSEID { get; set; }
        /// <summary>
        /// 标准仓单重量
        /// </summary>
        public string STDWEIGHT { get; set; }
    }
    /// <summary>
    /// 2.1.13.1.2	定价意向信息查询
    /// </summary>
    public class G601
    {
        /// <summary>
        /// 点价交易申请流水
        /// </summary>
        public string custTradeId { get; set; }
    }
    /// <summary>
    /// 2.1.13.2.2	定价意向信息明细查询
    /// </summary>
    public class G602
    {
        /// <summary>
        /// 点价交易申请流水
        /// </summary>
        public string custTradeId { get; set; }
    }
    /// <summary>
    /// 2.1.13.3.2	确认定价信息查询
    /// </summary>
    public class G603
    {
        /// <summary>
        /// 点价交易申请流水
        /// </summary>
        public string custTradeId { get; set; }

    }

    /// <summary>
    /// 2.2.1单个品种最优5档行情数据
    /// </summary>
    public class BG00
    {
        ///<summary>
        ///合约ID
        ///</summary>
        public string PROD_ID { get; set; }

        ///<summary>
        ///品牌描述（品种描述）
        ///</summary>
        public string PROD_DESC { get; set; }

        ///<summary>
        ///上日结算价
        ///</summary>
        public string LAST_SETTLE { get; set; }

        ///<summary>
        ///昨日收盘价
        ///</summary>
        public string LAST_CLOSE { get; set; }

        ///<summary>
        ///今开盘
        ///</summary>
        public string OPEN_PRICE { get; set; }

        ///<summary>
        ///最高价
        ///</summary>
        public string HIGH_PRICE { get; set; }

        ///<summary>
        ///最低价
        ///</summary>
        public string LOW_PRICE { get; set; }

        ///<summary>
        ///最新价
        ///</summary>
        public string NEW_PRICE { get; set; }

        ///<summary>
        ///今收盘
        ///</summary>
        public string CLOSE_PRICE { get; set; }

        ///<summary>
        ///今结算价
        ///</summary>
        public string SETTLE_PRICE { get; set; }

        ///<summary>
        ///买入价1
        ///</summary>
        public string BID1 { get; set; }

        ///<summary>
        ///买入比6T1
        ///</summary>
        public string BID_LOT1 { get; set; }

        ///<summary>
        ///买入价2
        ///</summary>
        public string BID2 { get; set; }

        ///<summary>
        ///买入比6T2
        ///</summary>
        public string BID_LOT2 { get; set; }

        ///<summary>
        ///买入价3
        ///</summary>
        public string BID3 { get; set; }

        ///<summary>
        ///买入比6T3
        ///</summary>
        public string BID_LOT3 { get; set; }

        ///<summary>
        ///买入价4
        ///</summary>
        public string BID4 { get; set; }

        ///<summary>
        ///买入比6T4
        ///</summary>
        public string BID_LOT4 { get; set; }

        ///<summary>
        ///买入价5
        ///</summary>
        public string BID5 { get; set; }

        ///<summary>
        ///买入比6T5
        ///</summary>
        public string BID_LOT5 { get; set; }

        ///<summary>
        ///买入价6
        ///</summary>
        public string BID6 { get; set; }

        ///<summary>
        ///买入比6T6
        ///</summary>
        public string BID_LOT6 { get; set; }

        ///<summary>
        ///买入价7
        ///</summary>
        public string BID7 { get; set; }

        ///<summary>
        ///买入比6T7
        ///</summary>
        public string BID_LOT7 { get; set; }

        ///<summary>
        ///买入价8
        ///</summary>
        public string BID8 { get; set; }

        ///<summary>
        ///买入比6T8
        ///</summary>
        public string BID_LOT8 { get; set; }

        ///<summary>
        ///买入价9
        ///</summary>
        public string BID9 { get; set; }

        ///<summary>
        ///买入比6T9
        ///</summary>
        public string BID_LOT9 { get; set; }

        ///<summary>
        ///买入价10
        ///</summary>
        public string BID10 { get; set; }

        ///<summary>
        ///买入比6T10
        ///</summary>
        public string BID_LOT10 { get; set; }

        ///<summary>
        ///卖出价1
        ///</summary>
        public string ASK1 { get; set; }

        ///<summary>
        ///卖出比6T1
        ///</summary>
        public string ASK_LOT1 { get; set; }

        ///<summary>
        ///卖出价2
        ///</summary>
        public string ASK2 { get; set; }

        ///<summary>
        ///卖出比6T2
        ///</summary>
        public string ASK_LOT2 { get; set; }

        ///<summary>
        ///卖出价3
        ///</summary>
        public string ASK3 { get; set; }

        ///<summary>
        ///卖出比6T3
        ///</summary>
        public string ASK_LOT3 { get; set; }

        ///<summary>
        ///卖出价4
        ///</summary>
        public string ASK4 { get; set; }

        ///<summary>
        ///卖出比6T4
        ///</summary>
        public string ASK_LOT4 { get; set; }

        ///<summary>
        ///卖出价5
        ///</summary>
        public string ASK5 { get; set; }

        ///<summary>
        ///卖出比6T5
        ///</summary>
        public string ASK_LOT5 { get; set; }

        ///<summary>
        ///卖出价6
        ///</summary>
        public string ASK6 { get; set; }

        ///<summary>
        ///卖出比6T6
        ///</summary>
        public string ASK_LOT6 { get; set; }

        ///<summary>
        ///卖出价7
        ///</summary>
        public string ASK7 { get; set; }

        ///<summary>
        ///卖出比6T7
        ///</summary>
        public string ASK_LOT7 { get; set; }

        ///<summary>
        ///卖出价8
        ///</summary>
        public string ASK8 { get; set; }

        ///<summary>
        ///卖出比6T8
        ///</summary>
        public string ASK_LOT8 { get; set; }

        ///<summary>
        ///卖出价9
        ///</summary>
        public string ASK9 { get; set; }

        ///<summary>
        ///卖出比6T9
        ///</summary>
        public string ASK_LOT9 { get; set; }

        ///<summary>
        ///卖出价10
        ///</summary>
        public string ASK10 { get; set; }

        ///<summary>
        ///卖出比6T10
        ///</summary>
        public string ASK_LOT10 { get; set; }

        ///<summary>
        ///成交笔数
        ///</summary>
        public string MATCH_HAND { get; set; }

        ///<summary>
        ///成交数量
        ///</summary>
        public string MATCH_WEIGHT { get; set; }

        ///<summary>
        ///涨停板价（涨板价）
        ///</summary>
        public string UP_LIMIT { get; set; }

        ///<summary>
        ///跌停板价（跌板价）
        ///</summary>
        public string DOWN_LIMIT { get; set; }

        ///<summary>
        ///持仓量
        ///</summary>
        public string HOLD_POSI { get; set; }

        ///<summary>
        ///增减仓标志
        ///</summary>
        public string UP_DOWN { get; set; }

        ///<summary>
        ///涨&&跌幅2
        ///</summary>
        public string UP_DOWN_RATE { get; set; }

        ///<summary>
        ///成交额
        ///</summary>
        public string MATCH_BAL { get; set; }

        ///<summary>
        ///均价
        ///</summary>
        public string AVER_PRICE { get; set; }

        ///<summary>
        ///产生日期(YYYYMMDD)
        ///</summary>
        public string QUOTE_DATE { get; set; }

        ///<summary>
        ///产生时间(HHMMSS)
        ///</summary>
        public string QUOTE_TIME { get; set; }

        ///<summary>
        ///交易序号
        ///</summary>
        public string SEQ_NO { get; set; }

        ///<summary>
        ///业务流水
        ///</summary>
        public string FLOW_NO { get; set; }

        ///<summary>
        ///更新时间
        ///</summary>
        public string UPDATE_TIME { get; set; }

    }

    /// <summary>
    /// 2.2.2.单个品种最优10档行情数
    /// </summary>
    public class BG01
    {
        ///<summary>
        ///合约ID
        ///</summary>
        public string PROD_ID { get; set; }

        ///<summary>
        ///品牌描述（品种描述）
        ///</summary>
        public string PROD_DESC { get; set; }

        ///<summary>
        ///上日结算价
        ///</summary>
        public string LAST_SETTLE { get; set; }

        ///<summary>
        ///昨日收盘价
        ///</summary>
        public string LAST_CLOSE { get; set; }

        ///<summary>
        ///今开盘
        ///</summary>
        public string OPEN_PRICE { get; set; }

        ///<summary>
        ///最高价
        ///</summary>
        public string HIGH_PRICE { get; set; }

        ///<summary>
        ///最低价
        ///</summary>
        public string LOW_PRICE { get; set; }

        ///<summary>
        ///最新价
        ///</summary>
        public string NEW_PRICE { get; set; }

        ///<summary>
        ///今收盘
        ///</summary>
        public string CLOSE_PRICE { get; set; }

        ///<summary>
        ///今结算价
        ///</summary>
        public string SETTLE_PRICE { get; set; }

        ///<summary>
        ///买入价1
        ///</summary>
        public string BID1 { get; set; }

        ///<summary>
        ///买入比6T1
        ///</summary>
        public string BID_LOT1 { get; set; }

        ///<summary>
        ///买入价2
        ///</summary>
        public string BID2 { get; set; }

        ///<summary>
        ///买入比6T2
        ///</summary>
        public string BID_LOT2 { get; set; }

        ///<summary>
        ///买入价3
        ///</summary>
        public string BID3 { get; set; }

        ///<summary>
        ///买入比6T3
        ///</summary>
        public string BID_LOT3 { get; set; }

        ///<summary>
        ///买入价4
        ///</summary>
        public string BID4 { get; set; }

        ///<summary>
        ///买入比6T4
        ///</summary>
        public string BID_LOT4 { get; set; }

        ///<summary>
        ///买入价5
        ///</summary>
        public string BID5 { get; set; }

        ///<summary>
        ///买入比6T5
        ///</summary>
        public string BID_LOT5 { get; set; }

        ///<summary>
        ///买入价6
        ///</summary>
        public string BID6 { get; set; }

        ///<summary>
        ///买入比6T6
        ///</summary>
        public string BID_LOT6 { get; set; }

        ///<summary>
        ///买入价7
        ///</summary>
        public string BID7 { get; set; }

        ///<summary>
        ///买入比6T7
        ///</summary>
        public string BID_LOT7 { get; set; }

        ///<summary>
        ///买入价8
        ///</summary>
        public string BID8 { get; set; }

        ///<summary>
        ///买入比6T8
        ///</summary>
        public string BID_LOT8 { get; set; }

        ///<summary>
        ///买入价9
        ///</summary>
        public string BID9 { get; set; }

        ///<summary>
        ///买入比6T9
        ///</summary>
        public string BID_LOT9 { get; set; }

        ///<summary>
        ///买入价10
        ///</summary>
        public string BID10 { get; set; }

        ///<summary>
        ///买入比6T10
        ///</summary>
        public string BID_LOT10 { get; set; }

        ///<summary>
        ///卖出价1
        ///</summary>
        public string ASK1 { get; set; }

        ///<summary>
        ///卖出比6T1
        ///</summary>
        public string ASK_LOT1 { get; set; }

        ///<summary>
        ///卖出价2
        ///</summary>
        public string ASK2 { get; set; }

        ///<summary>
        ///卖出比6T2
        ///</summary>
        public string ASK_LOT2 { get; set; }

        ///<summary>
        ///卖出价3
        ///</summary>
        public string ASK3 { get; set; }

        ///<summary>
        ///卖出比6T3
        ///</summary>
        public string ASK_LOT3 { get; set; }

        ///<summary>
        ///卖出价4
        ///</summary>
        public string ASK4 { get; set; }

        ///<summary>
        ///卖出比6T4
        ///</summary>
        public string ASK_LOT4 { get; set; }

        ///<summary>
        ///卖出价5
        ///</summary>
        public string ASK5 { get; set; }

        ///<summary>
        ///卖出比6T5
        ///</summary>
        public string ASK_LOT5 { get; set; }

        ///<summary>
        ///卖出价6
        ///</summary>
        public string ASK6 { get; set; }

        ///<summary>
        ///卖出比6T6
        ///</summary>
        public string ASK_LOT6 { get; set; }

        ///<summary>
        ///卖出价7
        ///</summary>
        public string ASK7 { get; set; }

        ///<summary>
        ///卖出比6T7
        ///</summary>
        public string ASK_LOT7 { get; set; }

        ///<summary>
        ///卖出价8
        ///</summary>
        public string ASK8 { get; set; }

        ///<summary>
        ///卖出比6T8
        ///</summary>
        public string ASK_LOT8 { get; set; }

        ///<summary>
        ///卖出价9
        ///</summary>
        public string ASK9 { get; set; }

        ///<summary>
        ///卖出比6T9
        ///</summary>
        public string ASK_LOT9 { get; set; }

        ///<summary>
        ///卖出价10
        ///</summary>
        public string ASK10 { get; set; }

        ///<summary>
        ///卖出比6T10
        ///</summary>
        public string ASK_LOT10 { get; set; }

        ///<summary>
        ///成交笔数
        ///</summary>
        public string MATCH_HAND { get; set; }

        ///<summary>
        ///成交数量
        ///</summary>
        public string MATCH_WEIGHT { get; set; }

        ///<summary>
        ///涨停板价（涨板价）
        ///</summary>
        public string UP_LIMIT { get; set; }

        ///<summary>
        ///跌停板价（跌板价）
        ///</summary>
        public string DOWN_LIMIT { get; set; }

        ///<summary>
        ///持仓量
        ///</summary>
        public string HOLD_POSI { get; set; }

        ///<summary>
        ///增减仓标志
        ///</summary>
        public string UP_DOWN { get; set; }

        ///<summary>
        ///涨&&跌幅2
        ///</summary>
        public string UP_DOWN_RATE { get; set; }

        ///<summary>
        ///成交额
        ///</summary>
        public string MATCH_BAL { get; set; }

        ///<summary>
        ///均价
        ///</summary>
        public string AVER_PRICE { get; set; }

        ///<summary>
        ///产生日期(YYYYMMDD)
        ///</summary>
        public string QUOTE_DATE { get; set; }

        ///<summary>
        ///产生时间(HHMMSS)
        ///</summary>
        public string QUOTE_TIME { get; set; }

        ///<summary>
        ///交易序号
        ///</summary>
        public string SEQ_NO { get; set; }

        ///<summary>
        ///业务流水
        ///</summary>
        public string FLOW_NO { get; set; }

        ///<summary>
        ///更新时间
        ///</summary>
        public string UPDATE_TIME { get; set; }

    }

    /// <summary>
    /// 市场行情
    /// </summary>
    public class BG02
    {
        /// <summary>
        /// 合约ID
        /// </summary>
        public string instID { get; set; }
        /// <summary>
        /// 交易序列号
        /// </summary>
        public string seqNo2 { get; set; }
        /// <summary>
        /// 买入量
        /// </summary>
        public string bidLot { get; set; }
        /// <summary>
        /// 卖出量
        /// </summary>
        public string askLot { get; set; }
        /// <summary>
        /// 买入中立仓2T量(单笔order量不足1手)
        /// </summary>
        public string midBidLot { get; set; }
        /// <summary>
        /// 卖出中立仓2T量(单笔order量不足1手)
        /// </summary>
        public string midAskLot { get; set; }

    }


    /// <summary>
    /// 公告服务
    /// </summary>
    public class BG03
    {
        /// <summary>
        /// 公告编号
        /// </summary>
        public string seqNo { get; set; }
        /// <summary>
        /// 公告日期
        /// </summary>
        public string announceDate { get; set; }
        /// <summary>
        /// 发布时间
        /// </summary>
        public string announceTime { get; set; }
        /// <summary>
        /// 公告标题
        /// </summary>
        public string bulletinTitle { get; set; }
        /// <summary>
        /// 公告内容
        /// </summary>
        public string bulletinContent { get; set; }
        /// <summary>
        /// 公告类型
        /// </summary>
        public string bulletinType { get; set; }

    }

    /// <summary>
    /// 交易所状态
    /// </summary>
    public class BG04
    {
        /// <summary>
        /// 交易所ID
        /// </summary>
        public string exchageID { get; set; }
        /// <summary>
        /// 交易所实时状态
        /// </summary>
        public string exchangeState { get; set; }
        /// <summary>
        /// 公告时间
        /// </summary>
        public string announceTime { get; set; }

    }

    /// <summary>
    /// 延期补偿金精度数据
    /// </summary>
    public class BG05
    {
        /// <summary>
        /// 交易日期
        /// </summary>
        public string tradeDate { get; set; }
        /// <summary>
        /// 合约ID
        /// </summary>
        public string instID { get; set; }
        /// <summary>
        /// 延期补偿金方向
        /// </summary>
        public string payDirection { get; set; }
        /// <summary>
        /// 延期补偿金费率
        /// </summary>
        public string deferFeeRate { get; set; }

    }

    /// <summary>
    ///  合约状态
    /// </summary>
    public class BG06
    {
        /// <summary>
        /// 合约ID
        /// </summary>
        public string instID { get; set; }
        /// <summary>
        /// 合约状态
        /// </summary>
        public string instState { get; set; }

    }

    /// <summary>
    /// 市场状态
    /// </summary>
    public class BG07
    {
        /// <summary>
        /// 市场ID
        /// </summary>
        public string marketID { get; set; }
        /// <summary>
        /// 市场状态
        /// </summary>
        public string marketState { get; set; }

    }

    /// <summary>
    /// Every member is a string with no parsing. Averages, counts, prices and amounts must be
    /// converted by the caller, and null or empty text has to be handled there.
    /// </summary>
    public class BGtj
    {
        /// <summary>
        /// Together with instID, this identifies the client and contract the figures below belong
        /// to.
        /// </summary>
        public string clientID { get; set; }
        /// <summary>
        /// This is a plain string, stored as received.
        /// </summary>
        public string instID { get; set; }

        /// <summary>
        /// This is text; convert it before doing arithmetic. Convert its pair buynum the same way
        /// so the two stay consistent.
        /// </summary>
        public string buyavg { get; set; }
        /// <summary>
        /// This is text; an empty or null value is not treated as zero here.
        /// </summary>
        public string buynum { get; set; }
        /// <summary>
        /// This is text, stored as received.
        /// </summary>
        public string selavg { get; set; }
        /// <summary>
        /// This is text, stored as received.
        /// </summary>
        public string selnum { get; set; }

        /// <summary>
        /// The open and ping groups each pair a price with an amount, one pair per side. All eight
        /// are strings, so the caller converts them.
        /// </summary>
        public string openBuyPrice { get; set; }
        /// <summary>
        /// This is text, stored as received.
        /// </summary>
        public string openBuyAmount { get; set; }
        /// <summary>
        /// This is text, stored as received.
        /// </summary>
        public string openSelPrice { get; set; }
        /// <summary>
        /// This is text, stored as received.
        /// </summary>
        public string openSelAmount { get; set; }
        /// <summary>
        /// This is text, stored as received.
        /// </summary>
        public string pingBuyPrice { get; set; }
        /// <summary>
        /// This is text, stored as received.
        /// </summary>
        public string pingBuyAmount { get; set; }
        /// <summary>
        /// This is text, stored as received.
        /// </summary>
        public string pingSelPrice { get; set; }
        /// <summary>
        /// This is text, stored as received.
        /// </summary>
        public string pingSelAmount { get; set; }

        /// <summary>
        /// The out and in amounts, and their Mid counterparts, are separate strings. Nothing here
        /// keeps them consistent with each other.
        /// </summary>
        public string outAmount { get; set; }
        /// <summary>
        /// This is text, stored as received.
        /// </summary>
        public string inAmount { get; set; }
        /// <summary>
        /// This is text, stored as received.
        /// </summary>
        public string outAmountMid { get; set; }
        /// <summary>
        /// This is text, stored as received.
        /// </summary>
        public string inAmountMid { get; set; }
    }

    /// <summary>
    /// 委托状态
    /// </summary>
    public class BG30 : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Declaring this event satisfies INotifyPropertyChanged, so WPF data binding subscribes to
        /// it and listens for the orderStatus name raised by the setter.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// This is the only property on this class that raises PropertyChanged. A WPF binding to it
        /// refreshes when a new order status is assigned, even if the rest of the row is unchanged.
        /// </summary>
        public string orderStatus
        {
            get { return _orderStatus; }
            // The setter does no validation: null, empty or any other text is stored and announced
            // as it is.
            set
            {
                // The field is stored before the event fires, so handlers that read orderStatus
                // during the notification see the new value.
                _orderStatus = value;
                // The literal "orderStatus" must match the property name exactly, including case.
                // If the property is renamed without changing this string, bound views stop
                // refreshing and no compile-time error appears.
                if (PropertyChanged != null) { PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("orderStatus")); }
            }
        }
        /// <summary>
        /// 交易商编号
        /// </summary>
        public string seatID { get; set; }
        /// <summary>
        /// 客户id
        /// </summary>
        public string clientID { get; set; }
        /// <summary>
        /// 市场id
        /// </summary>
        public string marketID { get; set; }
        /// <summary>
        /// 品种
        /// </summary>
        public string instID { get; set; }
        /// <summary>
        /// 交易商订单号
        /// </summary>
        public string orderNo { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public string buyOrSell { get; set; }
        /// <summary>
        /// 开平仓标识
        /// </summary>
        public string offSetFlag { get; set; }
        /// <summary>
        /// 委托日期
        /// </summary>
        public string applyDate { get; set; }
        /// <summary>
        /// 委托时间
        /// </summary>
        public string applyTime { get; set; }
        /// <summary>
        /// 交易员
        /// </summary>
        public string traderID { get; set; }
        /// <summary>
        /// 委托价格
        /// </summary>
        public string Price { get; set; }
        /// <summary>
        /// 委托量
        /// </summary>
        public string quantity { get; set; }
        /// <summary>
        /// 未成交量
        /// </summary>
        public string remainQuantity { get; set; }

        /// <summary>
        /// This backing field is read and written only through orderStatus. Assigning it directly
        /// would bypass the change notification and leave bound views stale.
        /// </summary>
        private string _orderStatus;
        /// <summary>
        /// This and the members below are plain auto-properties with no notification. If they
        /// change after the object is bound, the display keeps the old value until something
        /// rebinds it.
        /// </summary>
        public string matchType { get; set; }
        /// <summary>
        /// This is a plain string, stored as received.
        /// </summary>
        public string localOrderNo { get; set; }
        public string orderType { get; set; }
        /// <summary>
        /// This is a plain string with no notification.
        /// </summary>
        public string source { get; set; }
        /// <summary>
        /// Kept as text in whatever format arrives; nothing here parses or checks it.
        /// </summary>
        public string cancelTime { get; set; }
        public string cancelID { get; set; }
        public string operationInfo { get; set; }
        /// <summary>
        /// This is a plain string with no notification.
        /// </summary>
        public string entrUserName { get; set; }
        /// <summary>
        /// The upper-case name differs from the camel-case members around it. JSON binding matches
        /// names without regard to case by default in Newtonsoft.Json, but other serializers may
        /// need the exact spelling.
        /// </summary>
        public string CLIENTLOCALORDER { get; set; }
    }

    /// <summary>
    /// 成交
    /// </summary>
    public class BG33
    {
        /// <summary>
        /// 商场成交单号
        /// </summary>
        public string matchNo { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public string buyOrSell { get; set; }
        /// <summary>
        /// 开平仓标识
        /// </summary>
        public string offsetFlag { get; set; }
        /// <summary>
        /// 客户id
        /// </summary>
        public string clientID { get; set; }
        /// <summary>
        /// 交易商编号
        /// </summary>
        public string seatID { get; set; }
        /// <summary>
        /// 交易市场id
        /// </summary>
        public string marketID { get; set; }
        /// <summary>
        /// 品种
        /// </summary>
        public string instID { get; set; }
        /// <summary>
        /// 成交日期
        /// </summary>
        public string matchDate { get; set; }
        /// <summary>
        /// 成交时间
        /// </summary>
        public string matchTime { get; set; }
        /// <summary>
        /// 成交价格
        /// </summary>
        public string matchPrice { get; set; }
        /// <summary>
        /// 成交量
        /// </summary>
        public string tradeVolume { get; set; }
        /// <summary>
        /// 交易商订单号
        /// </summary>
        public string orderNo { get; set; }
        /// <summary>
        /// 本地订单号
        /// </summary>
        public string localOrderNo { get; set; }
        /// <summary>
        /// 撮合类型
        /// </summary>
        public string matchType { get; set; }

        /// <summary>
        /// This is a plain string, stored as received.
        /// </summary>
        public string entrUserName { get; set; }

        /// <summary>
        /// The upper-case name differs from the camel-case members around it. Serialized names
        /// follow this spelling exactly.
        /// </summary>
        public string CLIENTLOCALORDER { get; set; }
    }

    /// <summary>
    /// 撤单
    /// </summary>
    public class BG36
    {
        /// <summary>
        /// 交易商订单号
        /// </summary>
        public string orderNo { get; set; }
        /// <summary>
        /// 交易商编号
        /// </summary>
        public string seatID { get; set; }
        /// <summary>
        /// 客户id
        /// </summary>
        public string clientID { get; set; }
        /// <summary>
        /// 品种
        /// </summary>
        public string instID { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public string buyOrSell { get; set; }
        /// <summary>
        /// 委托日期
        /// </summary>
        public string applyDate { get; set; }
        /// <summary>
        /// 委托时间
        /// </summary>
        public string applyTime { get; set; }
        /// <summary>
        /// 委托量
        /// </summary>
        public string quantity { get; set; }
        /// <summary>
        /// 委托状态
        /// </summary>
        public string orderStatus { get; set; }
        /// <summary>
        /// 本地订单号
        /// </summary>
        public string localOrderNo { get; set; }
        /// <summary>
        /// 交易员
        /// </summary>
        public string traderID { get; set; }
        /// <summary>
        /// 未成交量
        /// </summary>
        public string remainQuantity { get; set; }
        /// <summary>
        /// 委托来源
        /// </summary>
        public string source { get; set; }
        /// <summary>
        /// 撤单时间
        /// </summary>
        public string cancelTime { get; set; }
        /// <summary>
        /// 撤单交易员
        /// </summary>
        public string cancelID { get; set; }
        /// <summary>
        /// 操作信息
        /// </summary>
        public string operationInfo { get; set; }

        /// <summary>
        /// This is a plain string, stored as received.
        /// </summary>
        public string entrUserName { get; set; }

        /// <summary>
        /// The upper-case name differs from the camel-case members around it. Serialized names
        /// follow this spelling exactly.
        /// </summary>
        public string CLIENTLOCALORDER { get; set; }
    }


    /// <summary>
    /// 大宗商品批量订单成交
    /// </summary>
    public class BG37
    {
        /// <summary>
        /// 成交编号
        /// </summary>
        public string matchNo { get; set; }
        /// <summary>
        /// 交易商编号
        /// </summary>
        public string seatID { get; set; }
        /// <summary>
        /// 客户id
        /// </summary>
        public string clientID { get; set; }
        /// <summary>
        /// 合约id
        /// </summary>
        public string instID { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public string buyOrSell { get; set; }
        /// <summary>
        /// 本次成交量
        /// </summary>
        public string tradeVolume { get; set; }
        /// <summary>
        /// 成交日期
        /// </summary>
        public string matchDate { get; set; }
        /// <summary>
        /// 成交时间
        /// </summary>
        public string matchTime { get; set; }
        /// <summary>
        /// 智能交易所交易商订单号
        /// </summary>
        public string orderNo { get; set; }
        /// <summary>
        /// 本地订单号
        /// </summary>
        public string localOrderNo { get; set; }
        /// <summary>
        /// 中立仓标志
        /// </summary>
        public string middleFlag { get; set; }

        /// <summary>
        /// This is a plain string, stored as received.
        /// </summary>
        public string entrUserName { get; set; }

        /// <summary>
        /// The upper-case name differs from the camel-case members around it. Serialized names
        /// follow this spelling exactly.
        /// </summary>
        public string CLIENTLOCALORDER { get; set; }
    }


    /// <summary>
    /// 批量订单撤销
    /// </summary>
    public class BG40
    {
        /// <summary>
        /// 交易商订单号
        /// </summary>
        public string orderNo { get; set; }
        /// <summary>
        /// 客户号
        /// </summary>
        public string clientID { get; set; }
        /// <summary>
        /// 品种
        /// </summary>
        public string instID { get; set; }
        /// <summary>
        /// 错单交易商
        /// </summary>
        public string seatID { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public string buyOrSell { get; set; }
        /// <summary>
        /// 委托日期
        /// </summary>
        public string applyDate { get; set; }
        /// <summary>
        /// 委托时间
        /// </summary>
        public string applyTime { get; set; }
        /// <summary>
        /// 委托量
        /// </summary>
        public string quantity { get; set; }
        /// <summary>
        /// 委托状态
        /// </summary>
        public string orderStatus { get; set; }
        /// <summary>
        /// 本地订单号
        /// </summary>
        public string localOrderNo { get; set; }
        /// <summary>
        /// 交易员
        /// </summary>
        public string traderID { get; set; }
        /// <summary>
        /// 未成交量
        /// </summary>
        public string remainQuantity { get; set; }
        /// <summary>
        /// 委托来源
        /// </summary>
        public string source { get; set; }
        /// <summary>
        /// 撤单时间
        /// </summary>
        public string cancelTime { get; set; }
        /// <summary>
        /// 撤单交易员
        /// </summary>
        public string cancelID { get; set; }
        /// <summary>
        /// 操作信息
        /// </summary>
        public string operationInfo { get; set; }
        /// <summary>
        /// This is a plain string, stored as received.
        /// </summary>
        public string entrUserName { get; set; }
        /// <summary>
        /// The upper-case name differs from the camel-case members around it. Serialized names
        /// follow this spelling exactly.
        /// </summary>
        public string CLIENTLOCALORDER { get; set; }
    }

    /// <summary>
    /// 自身仓位显示
    /// </summary>
    public class BGmd
        {
            /// <summary>
            /// 成交编号
            /// </summary>
            public string matchNo { get; set; }
            /// <summary>
            /// 交易商编号
            /// </summary>
            public string seatID { get; set; }
            /// <summary>
            /// 客户id
            /// </summary>
            public string clientID { get; set; }
            /// <summary>
            /// 合约id
            /// </summary>
            public string instID { get; set; }
            /// <summary>
            /// 买卖方向
            /// </summary>
            public string buyOrSell { get; set; }
            /// <summary>
            /// 本次成交量
            /// </summary>
            public string tradeVolume { get; set; }
            /// <summary>
            /// 成交日期
            /// </summary>
            public string matchDate { get; set; }
            /// <summary>
            /// 成交时间
            /// </summary>
            public string matchTime { get; set; }
            /// <summary>
            /// 智能交易所交易商订单号
            /// </summary>
            public string orderNo { get; set; }
            /// <summary>
            /// 本地订单号
            /// </summary>
            public string localOrderNo { get; set; }
            /// <summary>
            /// 中立仓标志
            /// </summary>
            public string middleFlag { get; set; }

            /// <summary>
            /// This is a plain string, stored as received.
            /// </summary>
            public string entrUserName { get; set; }

            /// <summary>
            /// The upper-case name differs from the camel-case members around it. Serialized names
            /// follow this spelling exactly.
            /// </summary>
            public string CLIENTLOCALORDER { get; set; }
        }

    }
