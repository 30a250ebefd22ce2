/*
 * Draws fan performance curves from an initialised library into an image file, and exposes this to
 * COM through IBlackBoxChart. SetBlackBoxLibrary has to run first to store the library. GetChart
 * and GetChartThumbnail then both go through Draw and differ only in the pixel size they pass.
 * Draw converts the caller's density and temperature to the library's units, requests each wanted
 * curve family and gives every returned curve to AddCurves. AddCurves drops filler points,
 * converts the rest from m3/h and Pa to the caller's units and adds one series per curve. AddPoint
 * adds the working and effective markers, ToDrawingFormat picks the saved format, and failures
 * come back inside a ChartResponse instead of as exceptions.
 */
namespace BlackBox4Chart
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using BlackBox4Library;
    using C1.Win.C1Chart;
    using DrawingFormat = System.Drawing.Imaging.ImageFormat;

    /// <summary>
    /// BlackBoxChart: disegna in un file immagine le curve di un ventilatore lette da una BlackBox inizializzata.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class BlackBoxChart : IBlackBoxChart
    {
        // La libreria riempie con -9999 i punti che non calcola
        private const double Filler = -9999;

        // La miniatura e' un quarto del grafico chiesto, per lato
        private const int ThumbnailDivisor = 4;

        // Un colore per tipo di curva, nell'ordine di CurveType (RPM, ETA, POWER, SOUND, WP, AREA)
        private static readonly Color[] CurveColors = { Color.Blue, Color.Green, Color.Red, Color.DarkOrange, Color.Black, Color.Gray };

        /// <summary>
        /// Null until SetBlackBoxLibrary runs, and Draw answers DatabaseNotFound while it is null.
        /// One instance holds one library, and a later SetBlackBoxLibrary call replaces it for
        /// every chart after that.
        /// </summary>
        private BlackBox _library;

        /// <summary>
        /// Sets the black box library.
        /// </summary>
        /// <param name="lib">The initialised library the curves are read from.</param>
        /// <returns>InitResponse.</returns>
        public InitResponse SetBlackBoxLibrary(ref BlackBox lib)
        {
            // The argument is stored without any check and the call always reports NoErrors.
            // Passing null therefore only shows up at the next Draw, which returns
            // DatabaseNotFound.
            _library = lib;
            return new InitResponse(ErrorCode.NoErrors);
        }

        /// <summary>
        /// Gets the chart.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>ChartResponse with the file name.</returns>
        public ChartResponse GetChart(ref GetChartArgs args)
        {
            // Full size: the caller's Width and Height are passed through unchanged as the image
            // size in pixels.
            return Draw(args, args.Width, args.Height);
        }

        /// <summary>
        /// Gets the chart thumbnail.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>ChartResponse with the file name.</returns>
        public ChartResponse GetChartThumbnail(ref GetChartArgs args)
        {
            // Each side is divided by ThumbnailDivisor with integer division and kept at least 1.
            // For example, 800 x 600 gives 200 x 150, and a width of 3 gives 3 / 4 = 0, which is
            // raised to 1 so the saved image never has a zero side.
            return Draw(args, Math.Max(1, args.Width / ThumbnailDivisor), Math.Max(1, args.Height / ThumbnailDivisor));
        }

        /// <summary>
        /// Builds and saves one chart of width x height pixels and returns the file name or the
        /// error that stopped it. Only a missing library or a failed constant-speed request stops
        /// the chart before drawing. Any other requested family that the library rejects is left
        /// out, and the image is still saved.
        /// </summary>
        private ChartResponse Draw(GetChartArgs args, int width, int height)
        {
            if (_library == null)
            {
                return new ChartResponse(ErrorCode.DatabaseNotFound);
            }
            try
            {
                // La libreria vuole kg/m3 e gradi C
                double density = args.DensityUnit == ChartDensityUnit.lbcuft ? args.Density * 16.018463 : args.Density;
                // Example: 212 F gives (212 - 32) * 5 / 9 = 100 C, and the density factor above
                // turns 0.075 lb/cu ft into about 1.2014 kg/m3. Of the two converted values, only
                // the reduction request below uses the temperature.
                double temperature = args.TemperatureUnit == ChartTemperatureUnit.F ? (args.Temperature - 32) * 5 / 9 : args.Temperature;

                // Le curve a giri costanti sono la base del grafico: se mancano, il ventilatore non c'e'
                GetGraphDataRPMArgs rpmArgs = new GetGraphDataRPMArgs { FanCode = args.FanCode, OutletType = args.OutletType, PressureType = args.PressureType, WorkingRPM = args.WorkingRPM, Density = density, AtexType = args.AtexType };
                // The constant-speed request is made on every chart. Its Data is drawn only when
                // ShowRPMCurves is set.
                GetGraphDataRPMResponse rpm = _library.GetGraphDataRPM(ref rpmArgs);
                if (rpm.HasErrors)
                {
                    // When the response carries an exception, that exception is passed on in
                    // preference to the bare error code, so the caller sees the library's own
                    // failure.
                    return rpm.Exception != null ? new ChartResponse(rpm.Exception) : new ChartResponse(rpm.ErrorCode);
                }

                // The chart control is disposed when this block ends, after SaveImage, whether the
                // save succeeds or throws.
                using (C1Chart chart = new C1Chart())
                {
                    // Anti-aliasing is on only for ImageQuality.High; every other quality setting
                    // draws without it.
                    chart.UseAntiAliasedGraphics = args.ImageQuality == ImageQuality.High;
                    // Una famiglia che la libreria non da' (errore) resta fuori dal grafico
                    if (args.ShowRPMCurves)
                    {
                        // Reuses the response fetched above, so showing constant-speed curves
                        // costs no second library call.
                        AddCurves(chart, rpm.Data, CurveType.RPM, LinePatternEnum.Solid, args);
                    }
                    if (args.ShowPowerCurves)
                    {
                        GetGraphDataPowerArgs powerArgs = new GetGraphDataPowerArgs { FanCode = args.FanCode, OutletType = args.OutletType, PressureType = args.PressureType, Density = density, MotorUnit = args.PowerUnit, AtexType = args.AtexType };
                        // Power is the only family that also sends a unit, PowerUnit as MotorUnit.
                        // Its curves are still plotted through AddCurves on the same volume and
                        // pressure axes as the others.
                        GetGraphDataPowerResponse power = _library.GetGraphDataPower(ref powerArgs);
                        if (!power.HasErrors)
                        {
                            AddCurves(chart, power.Data, CurveType.POWER, LinePatternEnum.Solid, args);
                        }
                    }
                    if (args.ShowEtaCurves)
                    {
                        GetGraphDataEtaArgs etaArgs = new GetGraphDataEtaArgs { FanCode = args.FanCode, OutletType = args.OutletType, PressureType = args.PressureType, Density = density, AtexType = args.AtexType };
                        GetGraphDataEtaResponse eta = _library.GetGraphDataEta(ref etaArgs);
                        if (!eta.HasErrors)
                        {
                            AddCurves(chart, eta.Data, CurveType.ETA, LinePatternEnum.Solid, args);
                        }
                    }
                    if (args.ShowSoundCurves)
                    {
                        GetGraphDataSoundArgs soundArgs = new GetGraphDataSoundArgs { FanCode = args.FanCode, OutletType = args.OutletType, PressureType = args.PressureType, Density = density, SoundType = args.SoundType, AtexType = args.AtexType };
                        GetGraphDataSoundResponse sound = _library.GetGraphDataSound(ref soundArgs);
                        if (!sound.HasErrors)
                        {
                            // The sound response wraps its curves one level deeper, which is why
                            // Data.Data is passed here where the other families pass Data.
                            AddCurves(chart, sound.Data.Data, CurveType.SOUND, LinePatternEnum.Solid, args);
                        }
                    }
                    if (args.ShowAreaCurves)
                    {
                        GetGraphDataAreaArgs areaArgs = new GetGraphDataAreaArgs { FanCode = args.FanCode, OutletType = args.OutletType, PressureType = args.PressureType, Density = density, AtexType = args.AtexType };
                        GetGraphDataAreaResponse area = _library.GetGraphDataArea(ref areaArgs);
                        if (!area.HasErrors)
                        {
                            AddCurves(chart, area.Data, CurveType.AREA, LinePatternEnum.Solid, args);
                        }
                    }
                    if (args.ShowInstabilityZone)
                    {
                        GetGraphDataInstabArgs instabArgs = new GetGraphDataInstabArgs { FanCode = args.FanCode, OutletType = args.OutletType, PressureType = args.PressureType, Density = density, AtexType = args.AtexType };
                        GetGraphDataInstabResponse instab = _library.GetGraphDataInstab(ref instabArgs);
                        if (!instab.HasErrors)
                        {
                            // The instability zone is drawn in the AREA colour, so on the image
                            // only its dashed pattern tells it apart from the area curves.
                            AddCurves(chart, instab.Data, CurveType.AREA, LinePatternEnum.Dash, args);
                        }
                    }
                    // Il contorno ridotto per temperatura o AISI non ha un flag: la libreria lo da' solo quando serve
                    GetGraphDataReductionArgs reductionArgs = new GetGraphDataReductionArgs { FanCode = args.FanCode, OutletType = args.OutletType, PressureType = args.PressureType, Density = density, Temperature = temperature, AISIDowngrade = args.AISIDowngrade, AtexType = args.AtexType };
                    // Requested on every chart, with no flag to turn it off. It is the only
                    // request that sends the converted temperature and AISIDowngrade.
                    GetGraphDataReductionResponse reduction = _library.GetGraphDataReduction(ref reductionArgs);
                    if (!reduction.HasErrors)
                    {
                        // Uses the same AREA colour and dashed pattern as the instability zone, so
                        // the two outlines look alike on the image.
                        AddCurves(chart, reduction.Data, CurveType.AREA, LinePatternEnum.Dash, args);
                    }

                    // Punto di lavoro e punto effettivo, gia' nelle unita' del chiamante
                    if (args.WorkingPointVolume > 0 && args.WorkingPointPressure > 0)
                    {
                        // Both coordinates must be positive: a zero or negative volume or pressure
                        // means the marker is not drawn. These values bypass ToVolumeUnit and
                        // ToPressureUnit, unlike the curve points.
                        AddPoint(chart, args.WorkingPointVolume, args.WorkingPointPressure, SymbolShapeEnum.Dot);
                    }
                    if (args.EffectiveVolume > 0 && args.EffectivePressure > 0)
                    {
                        // The effective point is a box and the working point a dot. Both get the
                        // WP colour and size 9 through AddPoint.
                        AddPoint(chart, args.EffectiveVolume, args.EffectivePressure, SymbolShapeEnum.Box);
                    }

                    // The size given here is the size of the output image, which is why the
                    // thumbnail path only changes width and height. The format goes through
                    // ToDrawingFormat, so any unmapped ImageFormat is saved as Wmf.
                    chart.SaveImage(args.FileName, ToDrawingFormat(args.ImageFormat), new Size(width, height));
                }
                // Success is reported by echoing the caller's FileName. Nothing in the response
                // says which optional families were left out.
                return new ChartResponse(args.FileName);
            }
            catch (Exception ex)
            {
                // Any throw from the library, the chart control or writing the file ends here, and
                // it is returned inside the response instead of reaching the COM caller.
                return new ChartResponse(ex);
            }
        }

        /// <summary>
        /// Turns every curve of a collection into one line series on the first chart group. A point
        /// is kept only when neither coordinate equals Filler: X = {100, -9999, 300} with Y = {50,
        /// 60, -9999} keeps only (100, 50), which is then converted to the caller's units. A curve
        /// whose points are all filler still adds an empty series.
        /// </summary>
        private static void AddCurves(C1Chart chart, SafeArrayCollection curves, CurveType type, LinePatternEnum pattern, GetChartArgs args)
        {
            // A family that came back with no collection at all adds nothing to the chart.
            if (curves.Collection == null)
            {
                return;
            }
            foreach (SafeArray curve in curves.Collection)
            {
                // Le posizioni che la libreria non ha riempito restano senza punti
                if (curve.X == null)
                {
                    continue;
                }
                List<double> x = new List<double>();
                List<double> y = new List<double>();
                // X and Y are read at the same index, so each curve's Y array is expected to be at
                // least as long as its X array.
                for (int i = 0; i < curve.X.Length; i++)
                {
                    if (curve.X[i] != Filler && curve.Y[i] != Filler)
                    {
                        x.Add(ToVolumeUnit(curve.X[i], args.VolumeUnit));
                        y.Add(ToPressureUnit(curve.Y[i], args.PressureUnit));
                    }
                }
                // Every series goes into ChartGroups[0], so all families share one pair of axes,
                // in the caller's volume and pressure units.
                ChartDataSeries series = chart.ChartGroups[0].ChartData.SeriesList.AddNewSeries();
                series.X.CopyDataIn(x.ToArray());
                series.Y.CopyDataIn(y.ToArray());
                // The colour is chosen by family, not by curve, so all curves of one family look
                // the same, and the pattern separates dashed outlines from solid curves.
                series.LineStyle.Color = CurveColors[(int)type];
                series.LineStyle.Pattern = pattern;
                // Lines only, with no symbols, which keeps curves visually apart from the
                // single-point series that AddPoint adds.
                series.SymbolStyle.Shape = SymbolShapeEnum.None;
            }
        }

        /// <summary>
        /// Adds one marker as a series of a single point with no connecting line, size 9, in the WP
        /// colour. Only the shape tells the working point from the effective point.
        /// </summary>
        private static void AddPoint(C1Chart chart, double volume, double pressure, SymbolShapeEnum shape)
        {
            ChartDataSeries series = chart.ChartGroups[0].ChartData.SeriesList.AddNewSeries();
            series.X.CopyDataIn(new double[] { volume });
            series.Y.CopyDataIn(new double[] { pressure });
            series.LineStyle.Pattern = LinePatternEnum.None;
            series.SymbolStyle.Shape = shape;
            series.SymbolStyle.Color = CurveColors[(int)CurveType.WP];
            series.SymbolStyle.Size = 9;
        }

        // Dalla portata in m3/h della libreria all'unita' chiesta
        private static double ToVolumeUnit(double m3h, ChartVolumeUnit unit)
        {
            // Divides the library's m3/h by the size of one target unit in m3/h. For example, 1000
            // m3/h is about 588.6 CFM, 16.67 m3/min or 0.2778 m3/s. Any unit not listed, m3/h
            // included, is returned unchanged.
            switch (unit)
            {
                case ChartVolumeUnit.CFM:
                    return m3h / 1.6990108;
                case ChartVolumeUnit.m3min:
                    return m3h / 60;
                case ChartVolumeUnit.m3s:
                    return m3h / 3600;
                default:
                    return m3h;
            }
        }

        // Dalla pressione in Pa della libreria all'unita' chiesta
        private static double ToPressureUnit(double pa, ChartPressureUnit unit)
        {
            // Divides pascals by the size of one target unit in Pa. For example, 498.18 Pa is 2
            // InWG, 4.98 mBar or about 50.8 mmH2O. Any unit not listed, Pa included, is returned
            // unchanged.
            switch (unit)
            {
                case ChartPressureUnit.InWG:
                    return pa / 249.0889;
                case ChartPressureUnit.mBar:
                    return pa / 100;
                case ChartPressureUnit.mmH2O:
                    return pa / 9.80665;
                default:
                    return pa;
            }
        }

        /// <summary>
        /// Maps the library's own ImageFormat values one by one to the System.Drawing formats that
        /// SaveImage takes. Every value without its own case, Wmf included, falls to Wmf.
        /// </summary>
        private static DrawingFormat ToDrawingFormat(ImageFormat format)
        {
            switch (format)
            {
                case ImageFormat.Bmp:
                    return DrawingFormat.Bmp;
                case ImageFormat.Emf:
                    return DrawingFormat.Emf;
                case ImageFormat.Exif:
                    return DrawingFormat.Exif;
                case ImageFormat.Gif:
                    return DrawingFormat.Gif;
                case ImageFormat.Jpeg:
                    return DrawingFormat.Jpeg;
                case ImageFormat.Png:
                    return DrawingFormat.Png;
                case ImageFormat.Tiff:
                    return DrawingFormat.Tiff;
                default:
                    return DrawingFormat.Wmf;
            }
        }
    }
}
