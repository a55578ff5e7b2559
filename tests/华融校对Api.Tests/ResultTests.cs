/*
 * Tests that Result reads the code, message and findings from the service's answer, whose data
 * field is a JSON string of its own. It also tests how Datum names its alert type and sorts itself
 * by bookmark name.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;
using 华融校对Api;

namespace 华融校对Api.Tests
{
    public class ResultTests
    {
        [Fact]
        public void Result_ParsesCodeMessageAndUnescapedFindings()
        {
            var content = JsonConvert.SerializeObject(new { code = 1, msg = "ok", data = @"[[""\\u6309\\u88c5"",""\\u5b89\\u88c5"",1,3,3]]" });

            var result = new Result(content, null);

            Assert.Equal(1, result.Code);
            Assert.Equal("ok", result.Message);
            var d = Assert.Single(result.Data);
            Assert.Equal("按装", d.sourceText);
            Assert.Equal("安装", d.replaceText);
            Assert.Equal(1, d.start);
            Assert.Equal(3, d.end);
            Assert.Equal(ErrorTypeEnum.严重错误, d.ErrorType);
        }

        [Fact]
        public void Result_WithEmptyDataLeavesDataNull()
        {
            // An empty data array leaves Data null, not an empty list.
            var result = new Result(@"{""code"":-2,""msg"":""未认证"",""data"":""[]""}", null);

            Assert.Equal(-2, result.Code);
            Assert.Equal("未认证", result.Message);
            Assert.Null(result.Data);
        }

        [Theory]
        [InlineData(1, "x", "建议添加")]
        [InlineData(2, "x", "建议添加")]
        [InlineData(3, "x", "建议删除")]
        [InlineData(4, "x", "建议替换")]
        [InlineData(4, " ", "建议检查")]
        [InlineData(5, "x", "建议操作")]
        public void Datum_alertTypeNameFollowsAlertType(int alertType, string replaceText, string expected)
        {
            var d = Datum("a", replaceText);
            d.alertType = alertType;
            Assert.Equal(expected, d.alertTypeName);
        }

        [Fact]
        public void Datum_SortsByParagraphThenNumberFromBookmarkName()
        {
            // WZJC12s3 gives [12, 3]: the number after the prefix and the one after s. Sorting
            // compares these numbers, so 2s4 and 2s5 come before 12s3, unlike ordinal string
            // order.
            var a = Datum("WZJC12s3");
            Assert.Equal(new[] { 12, 3 }, a.Bookmarksave_sortNum);
            Assert.Equal(new[] { 0, 0 }, Datum(null).Bookmarksave_sortNum);

            var list = new[] { a, Datum("WZJC2s5"), Datum("WZJC2s4") }.ToList();
            list.Sort();

            Assert.Equal(new[] { "WZJC2s4", "WZJC2s5", "WZJC12s3" }, list.Select(d => d.Bookmarksave));
        }

        static Datum Datum(string bookmark, string replaceText = "b")
        {
            var d = new Datum(new JArray("a", replaceText, 0, 1, 1));
            d.Bookmarksave = bookmark;
            return d;
        }
    }
}
