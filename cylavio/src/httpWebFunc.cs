/*
 * Static settings and a helper that flattens a JSON token's properties into a string map.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace cylavio
{
    public static class httpWebFunc
    {
        public static string timeout = "5000";

        public static bool cerCheck = false;

        public static string checkUpdateUrl = null;

        /// <summary>
        /// Each child must be a JProperty, and its value's ToString becomes the entry, so nested
        /// objects are stored as JSON text. Any failure, such as a non-property child or null
        /// input, is swallowed, and the entries gathered so far are returned.
        /// </summary>
        public static Dictionary<string, string> getJsontoMap(JToken objColumns)
        {
            Dictionary<string, string> dicColumns = new Dictionary<string, string>();
            try
            {
                foreach (JToken objColumn in objColumns)
                {
                    JProperty property1 = (JProperty)objColumn;
                    string name = property1.Name.ToString();
                    string value = property1.Value.ToString();
                    dicColumns.Add(name, value);
                }
            }
            catch
            {
            }

            return dicColumns;
        }
    }
}
