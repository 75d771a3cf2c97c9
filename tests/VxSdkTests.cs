using System.Linq;
using Xunit;

namespace Tests
{
    public class VxSdkTests
    {
        [Fact]
        public void DataSourcesAreListed()
        {
            using (var system = TestSystem.Open())
                Assert.Equal(5, system.DataSources.Count);
        }
    }
}
