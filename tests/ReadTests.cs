using System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OfficeImageExtractor.Tests
{
    public class ReadTests
    {
        [Fact]
        public void ShippedSettingsMakeADemoCopy()
        {
            Assert.True(Read.isDemo());
        }

        [Fact]
        public void UnmapDropsDashesAndTakesLowerCase()
        {
            Assert.Equal("0123", Read.unmap("jk-AB"));
            Assert.Throws<ArgumentOutOfRangeException>(() => Read.unmap("?"));
        }
    }
}
