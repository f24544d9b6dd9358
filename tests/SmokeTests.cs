using Xunit;

namespace Optimist.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Runs()
        {
            Assert.Equal("<a />", "<a />");
        }
    }
}
