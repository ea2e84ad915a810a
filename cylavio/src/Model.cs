/*
 * Response classes, one per message code, each a bag of string auto-properties with no
 * constructor, validation or behavior. Numeric, date, amount and status values are all carried as
 * text, so a caller must parse them before arithmetic or comparison. Every property starts as null
 * until something assigns it. Some classes share the same shape but are distinct, unrelated types,
 * so one cannot stand in for another.
 */
namespace cylavio
{
    /**
    * 用户登录响应
    * */
    public class C001
    {
        public string usercode { get; set; }
        public string seatID { get; set; }
    }

    /**
    * 安全登录响应
    * */
    public class C002
    {
        public string USER_CODE { get; set; }
    }

    /**
    * 心跳响应
    * */
    public class C003
    {
        public string USER_CODE { get; set; }
    }

    /**
    * 品种信息响应
    * */
    public class G101
    {
        public string PRODID { get; set; }
        public string PRODDESC { get; set; }
        public string MARKETID { get; set; }
        public string MEASUREUNIT { get; set; }
        public string MINTICK { get; set; }
        public string VARIETYID { get; set; }
        public string UNIT { get; set; }
        public string PLATETYPE { get; set; }
        public string MINAMOUNT { get; set; }
        public string MAXAMOUNT { get; set; }

    }

    /**
    * 出入库地点响应
    * */
    public class G102
    {
        public string WAREHOUSEID { get; set; }
        public string STORCITY { get; set; }
        public string WARENAME { get; set; }

    }

    /**
    * 银行出入金响应
    * */
    public class G201
    {
        public string transLogNo { get; set; }
        public string tradeDate { get; set; }
        public string tradeTime { get; set; }
        public string transAmt { get; set; }
        public string transType { get; set; }
        public string transOrt { get; set; }

    }

    /**
    * 客户资金响应
    * */
    public class G202
    {
        public string clientID { get; set; }

    }


    /**
    * 出入金查询响应
    * */
    public class G203
    {
        public string clientID { get; set; }


    }

    /**
    * 客户持仓响应
    * */
    public class G204
    {
        public string clientID { get; set; }

    }

    /**
    * 买卖申报响应
    * */
    public class G301
    {
        public string entrStatus { get; set; }
        public string entrNo { get; set; }
    }

    /**
    * 委托撤单响应
    * */
    public class G302
    {
        public string entrStatus { get; set; }
        public string entrNo { get; set; }
    }

    /**
    * 仓单转让申报响应
    * */
    public class G303
    {
        public string entrStatus { get; set; }
        public string entrNo { get; set; }
    }

    /**
    * 仓单转让审核响应
    * */
    public class G304
    {
        public string entrStatus { get; set; }
        public string entrNo { get; set; }
    }

    /**
    * 仓单转让申报撤单响应
    * */
    public class G305
    {
        public string entrStatus { get; set; }
        public string entrNo { get; set; }
    }

    /**
    * 仓单转让审核撤单响应
    * */
    public class G306
    {
        public string entrStatus { get; set; }
        public string entrNo { get; set; }
    }

    /**
    * 资金流水
    * */
    public class G401
    {
        /// <summary>
        /// totPages and totVol are repeated on every row object instead of sitting in a wrapper, so
        /// each row of one reply carries the same paging totals.
        /// </summary>
        public string totPages { get; set; }

        public string totVol { get; set; }

        public string TRANSBAL { get; set; }
        public string TRANSNO { get; set; }
        public string TRANSCHANNEL { get; set; }

        public string CUSTTRADENAME { get; set; }

        public string TRANSTYPE { get; set; }

        public string TRANSWAY { get; set; }

        public string TRANSSTATE { get; set; }

        public string TRANSDATE { get; set; }

        public string TRANSTIME { get; set; }
        public string DIGEST { get; set; }

    }

    /**
    * 委托查询
    * */
    public class G402
    {
        /// <summary>
        /// Shares PRODID, PRICE, BS and ENTRTYPE with G403, but the two types are unrelated, so
        /// values must be copied field by field between them.
        /// </summary>
        public string totPages { get; set; }

        public string totVol { get; set; }
        public string PRODID { get; set; }
        public string UNIT { get; set; }
        public string IMPAWNTIME { get; set; }
        public string EXCHTIME { get; set; }
        public string BS { get; set; }
        public string ISMIDDLE { get; set; }
        public string PRICE { get; set; }
        public string ORDERSTAT { get; set; }
        public string ENTRHAND { get; set; }
        public string REMAINHAND { get; set; }
        public string ENTRID { get; set; }
        public string OFFSETFLAG { get; set; }
        public string ORDERTYPE { get; set; }
        public string ENTRTYPE { get; set; }
        public string FAILMSG { get; set; }
    }

    /**
    * 成交查询
    * */
    public class G403
    {
        /// <summary>
        /// The widest paged row; the fare and amount fields are strings and need parsing before any
        /// totals are computed.
        /// </summary>
        public string totPages { get; set; }

        public string totVol { get; set; }
        public string ENTRID { get; set; }
        public string IMPAWNTIME { get; set; }
        public string MATCHDATE { get; set; }
        public string PRODID { get; set; }
        public string UNIT { get; set; }
        public string BS { get; set; }
        public string OFFSETFLAG { get; set; }
        public string ISMIDDLE { get; set; }
        public string ENTRTYPE { get; set; }
        public string PRICE { get; set; }
        public string AMOUNT { get; set; }
        public string SUCCBAL { get; set; }
        public string MATCHFLOWNO { get; set; }
        public string COVMONEY { get; set; }
        public string BOUFARE { get; set; }
        public string MEMFARE { get; set; }
        public string BOURSEPREFARE { get; set; }
        public string MEMPREFARE { get; set; }
        public string SHORTAMOUNT { get; set; }
    }

    /**
    * 资金查询
    **/
    public class G404
    {
        /// <summary>
        /// Holds no paging fields, unlike G401 to G403.
        /// </summary>
        public string custTradeId { get; set; }

        public string custname { get; set; }

        public string balAmt { get; set; }
        public string balAval { get; set; }
        public string balDraw { get; set; }
        public string formFroz { get; set; }
        public string secFroz { get; set; }
        public string floProf { get; set; }
        public string secBas { get; set; }
    }

    /**
    * 申报查询
    * */
    public class G420
    {
        /// <summary>
        /// Both values are strings; entrNum is not checked for being numeric.
        /// </summary>
        public string innerClientId { get; set; }
        public string entrNum { get; set; }
    }


    //合约线 G405
    public class G405
    {
        /// <summary>
        /// Has no totPages or totVol, unlike the paged classes.
        /// </summary>
        public string PRODID { get; set; }
        public string LONGAMT { get; set; }
        public string SHORTAMT { get; set; }
        public string OPNLONGAMT { get; set; }
        public string OPNSHORTAMT { get; set; }
        public string COVLONGAMT { get; set; }
        public string COVSHORTAMT { get; set; }
        public string LONGSTORBAL { get; set; }
        public string SHORTSTORBAL { get; set; }
        public string LONGLIMIT { get; set; }
        public string SHORTLIMIT { get; set; }
        public string COVLONGFROZ { get; set; }
        public string COVSHORTFROZ { get; set; }
        public string NOWMARGIN { get; set; }
    }

    //合约线 G406

    public class G406
    {
        /// <summary>
        /// Ten text columns with no paging fields.
        /// </summary>
        public string PRODID { get; set; }
        public string CURRSTOR { get; set; }
        public string USESTOR { get; set; }
        public string FROZSTOR { get; set; }
        public string NEUTMONEY { get; set; }
        public string DELIMONEY { get; set; }
        public string STAYSTOR { get; set; }
        public string CURRBUYAMT { get; set; }
        public string CURRSELLAMT { get; set; }
        public string TODAYOUT { get; set; }
    }

    //合约线 G407 成交查询

    public class G407
    {
        /// <summary>
        /// Lists totVol before totPages, the reverse of G401 to G403; only the names matter to
        /// callers that set properties by name.
        /// </summary>
        public string totVol { get; set; }
        public string totPages { get; set; }
        public string PRODID { get; set; }
        public string POSITYPE { get; set; }
        public string PRICE { get; set; }
        public string AMOUNT { get; set; }
        public string MATCHNO { get; set; }
        public string ORDERNO { get; set; }
        public string STORLOCALTIME { get; set; }
        public string TRANSDATE { get; set; }
        public string COVFLAG { get; set; }
        public string COVFROZAMT { get; set; }
        public string COVAMT { get; set; }
        public string DELIFROZAMT { get; set; }
        public string DELIAMT { get; set; }
        public string REMAIN { get; set; }
        public string MARGIN { get; set; }
        public string FLOATSURPLUS { get; set; }
        public string COVSURPLUS { get; set; }
        public string LASTSETTLEPRICE { get; set; }
    }

    //G408--合约线递延费查询

    public class G408
    {
        public string totVol { get; set; }

        public string totPages { get; set; }
        /// <summary>
        /// Spelled PROD_ID with an underscore, unlike PRODID in G101 and G402 to G407. Name-based
        /// lookups must use the exact spelling, as kmipsh's BG01Data filter does with PROD_ID.
        /// </summary>
        public string PROD_ID { get; set; }
        public string PAY_DIRECTION { get; set; }
        public string EFFECT_DATE { get; set; }
        public string FEERATE { get; set; }
    }


    //合约线 G409 合约线交割查询

    public class G409
    {
        public string totVol { get; set; }

        public string totPages { get; set; }
        /// <summary>
        /// Uses the same underscored style as G408 for PROD_ID, LAST_SETTLEPRICE and EXCH_DATE.
        /// </summary>
        public string PROD_ID { get; set; }
        public string LAST_SETTLEPRICE { get; set; }
        public string EXCH_DATE { get; set; }
        public string UNIT { get; set; }
    }
}
