/*
 * Checks the drawing and cometer queries of BlackBox against the sample database. GetDrawing
 * returns one drawing for a fan, unit system and motor size, and GetDrawingCatalogue returns the
 * common unit drawing plus one drawing per motor size. GetFanCometerData returns the cometer
 * coefficients, dimensions and pressure drops for a flow. Each test opens its own box with
 * SampleDatabase.Open and passes the args by ref, as the API requires. It then checks HasErrors
 * first, showing the exception text if that check fails.
 */
using System.Linq;
using BlackBox4Library;
using Xunit;

namespace BlackBox4Library.Tests
{
    // Disegni (GetDrawing, GetDrawingCatalogue) e cometer (GetFanCometerData)
    public class DrawingTests
    {
        /// <summary>
        /// Builds the args shared by both drawing calls. CatalogSize here is a motor size, "*" for
        /// every size, or "-" or null for no size.
        /// </summary>
        private static GetDrawingArgs Args(string fanCode, string unit, string catalogSize)
        {
            return new GetDrawingArgs { FanCode = fanCode, Unit = unit, CatalogSize = catalogSize };
        }

        /// <summary>
        /// Assert.Equal on the projected sequences compares element by element, so measures and
        /// text measures must come back in exactly this order. Text measures are flattened to
        /// "Tag=Value" strings so both parts are compared in one assertion.
        /// </summary>
        private static void AssertDrawing(GetDrawingOutputData d, string code, string[] tags, double[] values, string[] texts)
        {
            Assert.Equal(code, d.DrawingCode);
            Assert.Equal(tags, d.Measures.Select(m => m.Tag));
            Assert.Equal(values, d.Measures.Select(m => m.Value));
            Assert.Equal(texts, d.TextMeasures.Select(t => t.Tag + "=" + t.Value));
        }

        [Fact]
        public void DrawingGivesTheFanMeasuresInTheUnitFollowedByThoseOfTheMotorSize()
        {
            // The expected result is the unit measures A, B and C, which match the EU common
            // drawing in the catalogue test, followed by H and L of size 90L, with the text
            // measures of both.
            GetDrawingArgs args = Args("CR-400", "EU", "90L");
            GetDrawingResponse r = SampleDatabase.Open().GetDrawing(ref args);
            Assert.True(!r.HasErrors, r.Exception?.ToString());
            // il disegno del motore sostituisce quello del ventilatore; la riga MT non ha file
            AssertDrawing(r.Data, "DWG-CR400-M90", new[] { "A", "B", "C", "H", "L" },
                new[] { 520d, 415d, 400d, 245d, 610d }, new[] { "FL=DN400 PN6", "MT=IE3 90L B3" });
        }

        [Fact]
        public void DrawingWithoutMotorSizeKeepsTheUnitDrawingAndRefusesAnUnknownFan()
        {
            BlackBox box = SampleDatabase.Open();
            // "-" and null must give the same result: the US unit drawing alone. Its values equal
            // the EU millimetre values divided by 25.4, for example 520 / 25.4 = 20.47.
            foreach (string size in new[] { "-", null })
            {
                GetDrawingArgs args = Args("CR-400", "US", size);
                GetDrawingResponse r = box.GetDrawing(ref args);
                Assert.True(!r.HasErrors, r.Exception?.ToString());
                AssertDrawing(r.Data, "DWG-CR400-US", new[] { "A", "B", "C" },
                    new[] { 20.47, 16.34, 15.75 }, new[] { "FL=16 in ANSI" });
            }
            // A fan code that is not in the database must give InvalidFanCode.
            GetDrawingArgs unknown = Args("XX'999", "EU", "90L");
            Assert.Equal(ErrorCode.InvalidFanCode, box.GetDrawing(ref unknown).ErrorCode);
        }

        [Fact]
        public void DrawingCatalogueGivesTheCommonDrawingAndOneDrawingPerMotorSize()
        {
            // "*" asks for every motor size of the fan.
            GetDrawingArgs args = Args("CR-400", "EU", "*");
            GetDrawingCatalogueResponse r = SampleDatabase.Open().GetDrawingCatalogue(ref args);
            Assert.True(!r.HasErrors, r.Exception?.ToString());
            AssertDrawing(r.Data.CommonDrawingData, "DWG-CR400-EU", new[] { "A", "B", "C" },
                new[] { 520d, 415d, 400d }, new[] { "FL=DN400 PN6" });
            // taglie ordinate come testo: "100L" prima di "90L"
            Assert.Equal(new[] { "100L", "90L" }, r.Data.MotorDrawingData.Select(m => m.CatalogSize));
            // A motor drawing in the catalogue carries only that size's H and L. GetDrawing for
            // the same size also put the unit's A, B and C in front of them.
            AssertDrawing(r.Data.MotorDrawingData[0].DrawingData, "DWG-CR400-M100", new[] { "H", "L" },
                new[] { 270d, 655d }, new[] { "MT=IE3 100L B3" });
            AssertDrawing(r.Data.MotorDrawingData[1].DrawingData, "DWG-CR400-M90", new[] { "H", "L" },
                new[] { 245d, 610d }, new[] { "MT=IE3 90L B3" });
        }

        [Fact]
        public void DrawingCatalogueTakesOneSizeOrNoneAndRefusesAnUnknownFan()
        {
            BlackBox box = SampleDatabase.Open();
            // One size gives exactly one motor entry, and the common drawing follows the unit
            // asked for, here US.
            GetDrawingArgs one = Args("CR-400", "US", "90L");
            GetDrawingCatalogueResponse r = box.GetDrawingCatalogue(ref one);
            Assert.True(!r.HasErrors, r.Exception?.ToString());
            Assert.Equal("DWG-CR400-US", r.Data.CommonDrawingData.DrawingCode);
            Assert.Equal("90L", r.Data.MotorDrawingData.Single().CatalogSize);
            GetDrawingArgs none = Args("CR-400", "EU", "-");
            // With "-" the motor list is null, not empty, so readers of MotorDrawingData must
            // check for null.
            Assert.Null(box.GetDrawingCatalogue(ref none).Data.MotorDrawingData);
            GetDrawingArgs unknown = Args("XX'999", "EU", "*");
            Assert.Equal(ErrorCode.InvalidFanCode, box.GetDrawingCatalogue(ref unknown).ErrorCode);
        }

        [Fact]
        public void FanCometerDataGivesCoefficientsDimensionsAndPressureDrops()
        {
            // Volume is given in m3/h. The result reports it in m3/s, so 7200 becomes 2.
            GetFanCometerDataArgs args = new GetFanCometerDataArgs { FanCode = "CR-400", Volume = 7200 };
            GetFanCometerDataResponse r = SampleDatabase.Open().GetFanCometerData(ref args);
            Assert.True(!r.HasErrors, r.Exception?.ToString());
            // Q = 7200 / 3600 = 2 m3/s; dp = (2 / 0.08)^2 = 625; dp2 = (2 / 0.1)^(1 / 0.5) = 400
            Assert.Equal(2d, r.Data.Volume);
            Assert.Equal(0.08, r.Data.Coefficient);
            Assert.Equal(0.1, r.Data.ParamK);
            Assert.Equal(0.5, r.Data.ParamN);
            Assert.Equal(150d, r.Data.DimensionX);
            Assert.Equal(300d, r.Data.DimensionL);
            // DeltaPressure comes from a squared ratio, so it is compared to 9 decimal places
            // instead of exactly.
            Assert.Equal(625d, r.Data.DeltaPressure, 9);
            Assert.Equal(400d, r.Data.DeltaPressure2, 9);
        }

        [Fact]
        public void FanCometerDataRefusesUnknownFansAndLeavesAFanWithoutCometerAtZero()
        {
            BlackBox box = SampleDatabase.Open();
            // A null code, an empty code and an unknown code all give the same InvalidFanCode.
            foreach (string code in new[] { null, "", "XX-999" })
            {
                GetFanCometerDataArgs bad = new GetFanCometerDataArgs { FanCode = code, Volume = 7200 };
                Assert.Equal(ErrorCode.InvalidFanCode, box.GetFanCometerData(ref bad).ErrorCode);
            }
            // AX-630 exists but has no cometer data. The call still succeeds and still converts
            // the volume, but the coefficient and both pressure drops stay at 0.
            GetFanCometerDataArgs args = new GetFanCometerDataArgs { FanCode = "AX-630", Volume = 7200 };
            GetFanCometerDataResponse r = box.GetFanCometerData(ref args);
            Assert.True(!r.HasErrors, r.Exception?.ToString());
            Assert.Equal(2d, r.Data.Volume);
            Assert.Equal(0d, r.Data.Coefficient);
            Assert.Equal(0d, r.Data.DeltaPressure);
            Assert.Equal(0d, r.Data.DeltaPressure2);
        }
    }
}
