/*
 * Each check must match the whole text because the patterns are anchored. Because they use *, an
 * empty string passes both.
 */
using System.Text.RegularExpressions;

namespace cylavio
{
    /// <summary>
    /// 报单查询条件的输入校验
    /// </summary>
    public static class ValidationRule
    {
        /// <summary>
        /// 席位代码：字母和数字
        /// </summary>
        public static bool seachk(string text)
        {
            // "AB12" passes, but "AB-1" fails on the hyphen.
            return Regex.IsMatch(text, "^[A-Za-z0-9]*$");
        }

        /// <summary>
        /// 客户代码：数字
        /// </summary>
        public static bool cuschk(string text)
        {
            return Regex.IsMatch(text, "^[0-9]*$");
        }
    }
}
