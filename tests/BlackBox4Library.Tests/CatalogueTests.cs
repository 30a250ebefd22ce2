/*
 * Checks the catalogue queries of BlackBox against the sample database. Each test opens its own
 * box through SampleDatabase.Open, so no state passes between tests. The listing tests pin both
 * the content and the order of the returned sequences, since Assert.Equal on two sequences
 * compares them item by item. The refusal tests pin the exact ErrorCode of each rejected input.
 */
using System.Linq;
using BlackBox4Library;
using Xunit;

namespace BlackBox4Library.Tests
{
    // Catalogo (GetCatalogueFanList, GetConfigurationData, GetCatalogueExtension)
    public class CatalogueTests
    {
        [Fact]
        public void CatalogueFanListGivesTheSeriesFansByDiameterWithTheirMotorSizes()
        {
            // Series CR must give exactly these three fans in this order; the first one is then
            // checked field by field.
            GetCatalogueFanListResponse r = SampleDatabase.Open().GetCatalogueFanList("CR");
            // Passing the exception text as the message makes a failure show its cause; with no
            // exception the message is null.
            Assert.True(!r.HasErrors, r.Exception?.ToString());
            Assert.Equal(new[] { "CR-400", "CR-500", "CR-560" }, r.Data.Select(f => f.FanCode));
            GetCatalogueFanOutputData f400 = r.Data[0];
            Assert.Equal("CR", f400.SerieCode);
            Assert.Equal("CR400", f400.BaseName);
            Assert.Equal("Centrifugal fan 400", f400.Description);
            Assert.Equal("C", f400.TypeOfFan);
            Assert.Equal("A", f400.LaboratoryInstallation);
            Assert.Equal(400d, f400.Diameter);
            Assert.Equal(320, f400.OutletHeight);
            Assert.Equal(400, f400.OutletWidth);
            Assert.Equal(3000, f400.MaxRPM);
            Assert.Equal(3600, f400.CriticalRPM);
            Assert.Equal(60, f400.MaxTemperature);
            Assert.Equal(0.35, f400.MomentOfInertia);
            Assert.Equal(15d, f400.MaxPower);
            Assert.True(f400.BladesType);
            Assert.False(f400.AspirationType);
            // righe FanMotorWeight 100L, 90L, 100L: una volta per taglia, in ordine numerico
            Assert.Equal(new[] { "90L", "100L" }, f400.MotorSizes);
            // The second item must be the fan with diameter 500, matching the order of the codes
            // above.
            Assert.Equal(500d, r.Data[1].Diameter);
        }

        [Fact]
        public void CatalogueFanListRefusesAMissingCodeAndASeriesWithoutFansAndTakesAFanCode()
        {
            BlackBox box = SampleDatabase.Open();
            // A null code and an empty code both give the same InvalidSerieCode.
            Assert.Equal(ErrorCode.InvalidSerieCode, box.GetCatalogueFanList(null).ErrorCode);
            Assert.Equal(ErrorCode.InvalidSerieCode, box.GetCatalogueFanList("").ErrorCode);
            // CS is not refused as a bad code; it ends in NoResults, an error of its own.
            GetCatalogueFanListResponse none = box.GetCatalogueFanList("CS");
            Assert.True(none.HasErrors);
            Assert.Equal(ErrorCode.NoResults, none.ErrorCode);
            // un codice che non e' una serie vale come codice ventola
            GetCatalogueFanListResponse one = box.GetCatalogueFanList("AX-630");
            Assert.True(!one.HasErrors, one.Exception?.ToString());
            // Single also asserts that exactly one fan comes back.
            Assert.Equal("AX", one.Data.Single().SerieCode);
        }

        [Fact]
        public void ConfigurationDataGivesTheAccessoriesOfTheFanBaseNameByPartType()
        {
            GetConfigurationDataResponse r = SampleDatabase.Open().GetConfigurationData("CR-400");
            Assert.True(!r.HasErrors, r.Exception?.ToString());
            // The three parts must come in this order, which is alphabetical by part type, and the
            // descriptions must follow in step.
            Assert.Equal(new[] { "Damper", "Feet", "Inlet" }, r.Data.Select(a => a.PartType));
            Assert.Equal(new[] { "Outlet damper 320x400", "Support feet kit", "Inlet flange DN400" }, r.Data.Select(a => a.Description));
        }

        [Fact]
        public void ConfigurationDataIsEmptyForAFanWithoutAccessoriesAndRefusesBadCodes()
        {
            BlackBox box = SampleDatabase.Open();
            GetConfigurationDataResponse none = box.GetConfigurationData("AX-630");
            // A fan with no accessories is a success with a non-null empty list, not an error.
            Assert.True(!none.HasErrors, none.Exception?.ToString());
            Assert.NotNull(none.Data);
            Assert.Empty(none.Data);
            // Null, empty and a code containing an apostrophe are all refused with InvalidFanCode.
            foreach (string code in new[] { null, "", "XX'999" })
            {
                GetConfigurationDataResponse bad = box.GetConfigurationData(code);
                Assert.True(bad.HasErrors);
                Assert.Equal(ErrorCode.InvalidFanCode, bad.ErrorCode);
            }
        }

        [Fact]
        public void CatalogueExtensionRefusesAWrongPasswordAsAnInvalidFanCode()
        {
            BlackBox box = SampleDatabase.Open();
            // Every password tried here is refused the same way: an error with no exception,
            // InvalidFanCode rather than a password error, and null Data.
            foreach (string password in new[] { "wrong", "", null })
            {
                GetCatalogueExtensionResponse r = box.GetCatalogueExtension("CR-400", password);
                Assert.True(r.HasErrors);
                Assert.Null(r.Exception);
                Assert.Equal(ErrorCode.InvalidFanCode, r.ErrorCode);
                Assert.Null(r.Data);
            }
        }
    }
}
