using ProcessMap.Server.Common;
using Xunit;

namespace ProcessMap.Tests
{
    public class HtmlMapHelperTests
    {
        [Fact]
        public void NamesStartAsDefaults()
        {
            var helper = new HtmlMapHelper();
            Assert.False(string.IsNullOrEmpty(helper.OpenLinkName));
        }
    }
}
