/*
 * Runs a console demonstration of fan selection. Two command-line numbers give the required volume
 * and pressure; the sample XML database is loaded and exported to a binary file in the temp
 * folder, and a BlackBox is initialised from that file. Every series the box reports is then
 * queried with GetFans for the same working point, and each fan found is printed. The first fan
 * printed is drawn by a BlackBoxChart bound to the same box, so the chart must come after Init and
 * before the finally block disposes the box. Exit code 2 means bad usage, 1 a failed Init and 0
 * everything else.
 */
using System;
using System.Globalization;
using System.IO;
using BlackBox4Chart;
using BlackBox4Library;

namespace BlackBox4Example
{
    // Esempio: scrive il database di esempio, inizializza BlackBox come un chiamante COM
    // e seleziona i ventilatori per la portata (m3/h) e la pressione (Pa) della riga di comando.
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Arguments beyond the first two are ignored.
            if (args.Length < 2)
            {
                Console.WriteLine("usage: BlackBox4Example <volume m3/h> <pressure Pa>");
                return 2;
            }
            // InvariantCulture makes a dot the decimal separator on every machine, so 1500.5 reads
            // as fifteen hundred and a half. Text that is not a number throws FormatException,
            // which nothing here catches.
            double volume = double.Parse(args[0], CultureInfo.InvariantCulture);
            double pressure = double.Parse(args[1], CultureInfo.InvariantCulture);

            BBDataSet data = new BBDataSet();
            data.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "SampleDatabase.xml"));
            string database = Path.Combine(Path.GetTempPath(), "BlackBox4Sample.bin");
            BinarySerialization.ExportToBinary(ref data, "sample", database);

            BlackBox box = new BlackBox();
            try
            {
                InitResponse init = box.Init(database, null);
                // The message prefers the exception and falls back to the error code's
                // description; returning here still runs the finally block.
                if (init.HasErrors)
                {
                    Console.WriteLine("Init: " + (init.Exception != null ? init.Exception.Message : init.ErrorCode.Description));
                    return 1;
                }
                Console.WriteLine("Database " + init.Data);

                // Nullable because the fan result is a value type; it stays null when no series
                // returns a fan, and then the chart is skipped.
                GetFanOutputData? first = null;
                foreach (ISerie serie in box.GetSeries().Data)
                {
                    Console.WriteLine("Serie {0}: {1}", serie.Code, serie.Description);
                    // Only volume, pressure and series change from query to query; density 1.2 and
                    // temperature 20 are fixed.
                    GetFansArgs fanArgs = new GetFansArgs
                    {
                        Volume = volume,
                        Pressure = pressure,
                        Density = 1.2,
                        DensityStart = 1.2,
                        PressureType = PressureType.Total,
                        OutletType = OutletType.Free,
                        Serie = serie.Code,
                        Temperature = 20
                    };
                    GetFansResponse fans = box.GetFans(ref fanArgs);
                    if (fans.HasErrors)
                    {
                        // A series whose query fails is skipped without a message.
                        continue;
                    }
                    foreach (GetFanOutputData fan in fans.Data)
                    {
                        // Keeps the first fan found; later fans never replace it.
                        first = first ?? fan;
                        Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
                            "{0,-8} {1,5} rpm  phi {2:0.000}  eta {3:0.0} %  {4:0.00} kW  motor {5} kW{6}",
                            fan.FanCode, fan.WorkingRPM, fan.WorkingPhi, fan.TotalEfficiency, fan.WorkingPower,
                            fan.MinimumTheoreticalMotorPower, fan.MaxEfficiencyFlag == 1 ? "  (best)" : ""));
                    }
                }

                // Grafico del primo ventilatore selezionato, con il suo punto di lavoro
                if (first.HasValue)
                {
                    BlackBoxChart chart = new BlackBoxChart();
                    // The chart reads its data through the box passed here, so this call must
                    // precede GetChart.
                    chart.SetBlackBoxLibrary(ref box);
                    GetChartArgs chartArgs = new GetChartArgs(first.Value.FanCode);
                    chartArgs.ImageFormat = BlackBox4Chart.ImageFormat.Png;
                    chartArgs.FileName = Path.Combine(Path.GetTempPath(), first.Value.FanCode + ".png");
                    // The chart marks the command-line working point at the chosen fan's working
                    // speed.
                    chartArgs.WorkingRPM = first.Value.WorkingRPM;
                    chartArgs.WorkingPointVolume = volume;
                    chartArgs.WorkingPointPressure = pressure;
                    ChartResponse response = chart.GetChart(ref chartArgs);
                    Console.WriteLine(response.HasErrors ? "Chart: " + (response.Exception != null ? response.Exception.Message : response.ErrorCode.Description) : "Chart " + response.Data);
                }
            }
            finally
            {
                box.Dispose();
            }
            // Returns 0 even when no fan was found or the chart failed.
            return 0;
        }
    }
}
