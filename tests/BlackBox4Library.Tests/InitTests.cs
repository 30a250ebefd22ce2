using System.IO;
using BlackBox4Library;
using Xunit;

namespace BlackBox4Library.Tests
{
    public class InitTests
    {
        [Fact]
        public void InitLoadsTheWrittenDatabaseAndGivesItsVersion()
        {
            BlackBox box = new BlackBox();
            InitResponse response = box.Init(SampleDatabase.Write(), null);
            Assert.True(!response.HasErrors, response.Exception?.ToString());
            Assert.Equal(SampleDatabase.Version, response.Data);
            GetSeriesResponse series = box.GetSeries();
            Assert.True(!series.HasErrors, series.Exception?.ToString());
            Assert.Equal("AX", series.Data[0].Code);
        }
    }
}
