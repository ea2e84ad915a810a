/*
 * Checks that the updater's and the client's getJsontoMap turn a parsed JSON reply into a string
 * map. Each top-level property of an object becomes one entry, any other input gives an empty map,
 * and a nested object keeps its JSON text. Both methods are fed the same token from Parse, so the
 * two copies are held to one behaviour.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Linked.Tests
{
    // Both the updater and the client read the update server's version-check reply through
    // getJsontoMap and then look up code, updateFlag and msg in the map.
    public class UpdateReplyTests
    {
        const string Reply = "{\"code\":\"0\",\"updateFlag\":\"Y\",\"msg\":\"new version\"}";

        /// <summary>
        /// An object parses to a JObject, an array to a JArray and a quoted string to a JValue.
        /// Empty text deserializes to null, so getJsontoMap must also accept null.
        /// </summary>
        static JToken Parse(string text)
        {
            return JsonConvert.DeserializeObject(text) as JToken;
        }

        [Fact]
        public void UpdaterReadsTheVersionCheckReply()
        {
            Dictionary<string, string> map = AutoUpdate.httpWebFunc.getJsontoMap(Parse(Reply));
            Assert.Equal("0", map["code"]);
            Assert.Equal("Y", map["updateFlag"]);
            Assert.Equal("new version", map["msg"]);
        }

        [Fact]
        public void ClientReadsTheVersionCheckReply()
        {
            Dictionary<string, string> map = cylavio.httpWebFunc.getJsontoMap(Parse(Reply));
            // Three entries means the map holds the reply's three keys and nothing added.
            Assert.Equal(3, map.Count);
            Assert.Equal("Y", map["updateFlag"]);
        }

        [Theory]
        [InlineData("[1,2]")]
        [InlineData("\"text\"")]
        [InlineData("")]
        public void AReplyThatIsNotAnObjectGivesAnEmptyMap(string text)
        {
            Assert.Empty(AutoUpdate.httpWebFunc.getJsontoMap(Parse(text)));
            Assert.Empty(cylavio.httpWebFunc.getJsontoMap(Parse(text)));
        }

        [Fact]
        public void ANestedValueIsKeptAsItsJsonText()
        {
            Dictionary<string, string> map = cylavio.httpWebFunc.getJsontoMap(Parse("{\"code\":\"0\",\"data\":{\"a\":1}}"));
            Assert.Equal("0", map["code"]);
            // JToken.ToString() writes indented text, so the expected value is the token's default
            // formatting rather than the compact source text.
            Assert.Equal(JToken.Parse("{\"a\":1}").ToString(), map["data"]);
        }
    }
}
