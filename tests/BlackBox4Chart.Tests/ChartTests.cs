using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using BlackBox4Library;
using BlackBox4Library.Tests;
using Xunit;
using DrawingFormat = System.Drawing.Imaging.ImageFormat;

namespace BlackBox4Chart.Tests
{
    public class ChartTests
    {
        // Colori di BlackBoxChart per tipo di curva: giri, rendimento, potenza, aree e contorni, punto di lavoro
        static readonly int Rpm = Color.Blue.ToArgb(), Eta = Color.Green.ToArgb(), Power = Color.Red.ToArgb(),
            Area = Color.Gray.ToArgb(), Point = Color.Black.ToArgb();

        static BlackBoxChart Chart()
        {
            BlackBox box = SampleDatabase.Open();
            BlackBoxChart chart = new BlackBoxChart();
            InitResponse set = chart.SetBlackBoxLibrary(ref box);
            Assert.False(set.HasErrors);
            return chart;
        }

        // CR-500 in PNG 640x480 senza antialias, cosi' ogni curva ha il suo colore esatto; aree e instabilita' spente
        static GetChartArgs Args()
        {
            GetChartArgs args = new GetChartArgs("CR-500");
            args.FileName = Path.Combine(Path.GetTempPath(), "bb4chart-" + Guid.NewGuid().ToString("N") + ".img");
            args.ImageFormat = ImageFormat.Png;
            args.Width = 640;
            args.Height = 480;
            args.ShowAreaCurves = false;
            args.ShowInstabilityZone = false;
            return args;
        }

        // Legge l'immagine scritta: formato, misura e, per ogni colore, le posizioni dei suoi pixel
        static Dictionary<int, HashSet<int>> Read(string file, DrawingFormat format, int width, int height)
        {
            Assert.True(File.Exists(file), file);
            Dictionary<int, HashSet<int>> pixels = new Dictionary<int, HashSet<int>>();
            using (Bitmap bitmap = new Bitmap(file))
            {
                Assert.Equal(format.Guid, bitmap.RawFormat.Guid);
                Assert.Equal(new Size(width, height), bitmap.Size);
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        int argb = bitmap.GetPixel(x, y).ToArgb();
                        if (!pixels.ContainsKey(argb))
                        {
                            pixels[argb] = new HashSet<int>();
                        }
                        pixels[argb].Add(y * width + x);
                    }
                }
            }
            File.Delete(file);
            return pixels;
        }

        static HashSet<int> Of(Dictionary<int, HashSet<int>> pixels, int color)
        {
            return pixels.ContainsKey(color) ? pixels[color] : new HashSet<int>();
        }

        static Dictionary<int, HashSet<int>> Draw(BlackBoxChart chart, GetChartArgs args)
        {
            ChartResponse response = chart.GetChart(ref args);
            Assert.True(!response.HasErrors, response.Exception?.ToString());
            Assert.Equal(args.FileName, response.Data);
            return Read(args.FileName, DrawingFormat.Png, args.Width, args.Height);
        }

        [Fact]
        public void GetChartDrawsTheFanCurvesAndTheWorkingPointIntoAnImageOfTheAskedSizeAndFormat()
        {
            GetChartArgs args = Args();
            // Riduzione per AISI: il contorno ridotto si aggiunge alle famiglie di curve
            args.AISIDowngrade = true;
            args.WorkingPointVolume = 7200;
            args.WorkingPointPressure = 800;
            Dictionary<int, HashSet<int>> pixels = Draw(Chart(), args);

            Assert.True(pixels[Color.White.ToArgb()].Count > 640 * 480 / 2);
            foreach (int curve in new[] { Rpm, Eta, Power, Area })
            {
                Assert.True(Of(pixels, curve).Count > 100, Color.FromArgb(curve).ToString());
            }
            // Il punto di lavoro e' un pallino pieno: un blocco nero 3x3 che le linee sottili del riquadro non fanno
            HashSet<int> black = Of(pixels, Point);
            Assert.Contains(black, p => new[] { 0, 1, 2, 640, 641, 642, 1280, 1281, 1282 }.All(d => black.Contains(p + d)));
        }

        [Fact]
        public void AFlagTurnedOffLeavesItsCurvesOutAndTheOthersInPlace()
        {
            BlackBoxChart chart = Chart();
            GetChartArgs args = Args();
            Dictionary<int, HashSet<int>> on = Draw(chart, args);
            args.ShowPowerCurves = false;
            Dictionary<int, HashSet<int>> off = Draw(chart, args);
            Assert.NotEmpty(Of(on, Power));
            Assert.Empty(Of(off, Power));
            // Le curve di potenza stanno nel campo dei giri e i loro punti -9999 restano fuori: gli assi non si
            // muovono, e i pixel dei giri tolta la potenza sono quelli di prima piu' quelli che la potenza copriva
            Assert.Subset(Of(off, Rpm), Of(on, Rpm));
            Assert.NotEmpty(Of(off, Eta));
            // Senza riduzione (20 °C, niente AISI) il contorno ridotto non c'e'
            Assert.Empty(Of(off, Area));

            args.ShowRPMCurves = false;
            Assert.Empty(Of(Draw(chart, args), Rpm));
        }

        [Fact]
        public void UnitsAreConvertedForTheAxesAndForTheLibrary()
        {
            BlackBoxChart chart = Chart();
            GetChartArgs args = Args();
            // Gli assi si adattano ai dati a passi tondi: in CFM o in inWG le curve cadono altrove
            HashSet<int> metric = Of(Draw(chart, args), Rpm);
            args.VolumeUnit = ChartVolumeUnit.CFM;
            HashSet<int> cfm = Of(Draw(chart, args), Rpm);
            Assert.NotEmpty(cfm);
            Assert.False(metric.SetEquals(cfm));
            args.VolumeUnit = ChartVolumeUnit.m3h;
            args.PressureUnit = ChartPressureUnit.InWG;
            Assert.False(metric.SetEquals(Of(Draw(chart, args), Rpm)));

            // 150 °F sono 65.6 °C: sotto i 100 °C la libreria non riduce; 150 °C si'
            args.Temperature = 150;
            args.TemperatureUnit = ChartTemperatureUnit.F;
            Assert.Empty(Of(Draw(chart, args), Area));
            args.TemperatureUnit = ChartTemperatureUnit.C;
            Assert.NotEmpty(Of(Draw(chart, args), Area));
        }

        [Fact]
        public void GetChartThumbnailDrawsTheSameChartSmaller()
        {
            GetChartArgs args = Args();
            args.ImageFormat = ImageFormat.Bmp;
            ChartResponse response = Chart().GetChartThumbnail(ref args);
            Assert.True(!response.HasErrors, response.Exception?.ToString());
            Assert.NotEmpty(Of(Read(response.Data, DrawingFormat.Bmp, 160, 120), Rpm));
        }

        [Fact]
        public void WithoutALibraryOrForAnUnknownFanNoFileIsWritten()
        {
            GetChartArgs args = Args();
            ChartResponse none = new BlackBoxChart().GetChart(ref args);
            Assert.Equal(ErrorCode.DatabaseNotFound, none.ErrorCode);
            Assert.False(File.Exists(args.FileName));

            args.FanCode = "XX-999";
            ChartResponse unknown = Chart().GetChart(ref args);
            Assert.True(unknown.HasErrors);
            Assert.Equal(ErrorCode.NoResults, unknown.ErrorCode);
            Assert.False(File.Exists(args.FileName));
        }
    }
}
