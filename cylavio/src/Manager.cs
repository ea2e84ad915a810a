/*
 * Constant strings for message field names and transaction codes. Every constant's value is the
 * same text as its own name, so callers can use the names instead of literals.
 */
namespace Manager.Dictionary
{
    /// <summary>
    /// 报文字段名
    /// </summary>
    public static class NameDefine
    {
        public const string String = "String";
        public const string clientID = "clientID";
        public const string instID = "instID";
        public const string marketID = "marketID";
        public const string buyOrSell = "buyOrSell";
        public const string offsetFlag = "offsetFlag";
        public const string matchPrice = "matchPrice";
        public const string tradeVolume = "tradeVolume";
        public const string middleFlag = "middleFlag";
    }
}

namespace Manager.Common
{
    /// <summary>
    /// 交易码
    /// </summary>
    public static class CommandCollect
    {
        public const string C002 = "C002";
        public const string BG33 = "BG33";
        public const string BG37 = "BG37";
        public const string BGmd = "BGmd";
        public const string BGtj = "BGtj";
    }
}
