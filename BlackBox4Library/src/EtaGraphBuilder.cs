/*
 * Looks up one fan row by code, evaluates its pressure and efficiency polynomials at 100 phi
 * points, and builds 100 speeds from MinRPM up to ChartMaxRPM. Each speed is passed to
 * FanGraphCalculator.calcola_unacurva, and its curveData entry is then read back at every 11th phi
 * point across all 100 speed curves. Each such point gets an inlet or outlet velocity pressure, an
 * optional outlet correction, the ATEX pressure correction and an optional static conversion
 * before it lands in one of 10 SafeArrays. The efficiency label of each line is corrected once,
 * from the lowest-speed curve, and converted to static using the highest-speed curve.
 */
using System;
using System.Linq;
using BlackBox4Library;

/// <summary>
/// Builds lines of equal efficiency: for every 11th phi point, the same phi is traced across 100
/// speeds.
/// </summary>
internal class EtaGraphBuilder
{
#pragma warning disable CA1859
    /// <summary>
    /// Returns NoResults if no row matches FanCode or the row lacks the requested ATEX coefficient.
    /// Any exception in the calculation is turned into GetGraphDataEtaError, and no partial curves
    /// are returned.
    /// </summary>
    public static GetGraphDataEtaResponse GetGraphDataEta(ref BBDataSet data, GetGraphDataEtaArgs args)
    {
        // Flow and pressure here are indexed as phi point * 102 + speed curve, the reverse order
        // of the power chart.
        long pointIndex, speedIndex, curveIndex;
        // The largest index used is 100 * 102 + 100 = 10300, inside the 102 * 102 = 10404 slots.
        // For example, point 12 on curve 3 lands at 12 * 102 + 3 = 1227.
        double[] flow = new double[10404];
        double[] efficiencies = new double[102];
        long curveCount;
        double[] speeds = new double[100];
        double phi, phiStep, speedStep, speed, outletArea, outletVelocity, density;
        double dynamicPressure = 0;
        double correction;
        SafeArrayCollection curves = new SafeArrayCollection(CurveNum.Eta);
        int lineIndex;
        double[] curveRpms = new double[102];
        double[] minFlows = new double[102];
        double[] maxFlows = new double[102];
        // Only slots 1 to 100 hold phi points. Slots 0 and 101 are never written.
        FanCoefficients[] coefficients = new FanCoefficients[102];
        CurveData[] curveData = new CurveData[102];
        double[] pressure = new double[10404];
        try
        {
            // A null FanCode searches for an empty code, and each apostrophe is doubled so that it
            // stays inside the quoted filter literal.
            var results = (BBDataSet.FanDataRow[])data.FanData.Select(string.Format("FanCode='{0}'", (args.FanCode ?? string.Empty).Replace("'", "''")));
            if (results.Length == 0)
            {
                return new GetGraphDataEtaResponse(ErrorCode.NoResults);
            }
            // If several rows share the code, only the first is used.
            var FanData1Row = results[0];

            if (!FanCalculator.HasAtexCoefficient(FanData1Row, args.AtexType))
            {
                return new GetGraphDataEtaResponse(ErrorCode.NoResults);
            }
            // 'Calcoli grafico denso X,Y

            pointIndex = 1;
            // Point 1 is set up before phiStep is chosen, since only points 2 to 100 need the
            // step.
            phi = FanData1Row.PhiMin;
            coefficients[pointIndex].FlowCoefficient = phi;
            coefficients[pointIndex].PressureCoefficient = FanData1Row.kpsi00 + FanData1Row.kpsi01 * coefficients[pointIndex].FlowCoefficient + FanData1Row.kpsi02 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 2) + FanData1Row.kpsi03 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 3) + FanData1Row.kpsi04 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 4) + FanData1Row.kpsi05 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 5);
            coefficients[pointIndex].Efficiency = FanData1Row.CoefficientKoe2 * (FanData1Row.keta00 + FanData1Row.keta01 * coefficients[pointIndex].FlowCoefficient + FanData1Row.keta02 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 2) + FanData1Row.keta03 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 3) + FanData1Row.keta04 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 4) + FanData1Row.keta05 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 5));
            // The PhiMaxChart end is used only for installation B with a free outlet. Dividing by
            // 99 gives 100 points: with PhiMin 0.1 and PhiMax 0.4, the step is 0.3 / 99 ≈ 0.00303.
            if (FanData1Row.LaboratoryInstallation.Equals("B") && args.OutletType == OutletType.Free)
            {
                phiStep = (FanData1Row.PhiMaxChart - FanData1Row.PhiMin) / 99;
            }
            else
            {
                phiStep = (FanData1Row.PhiMax - FanData1Row.PhiMin) / 99;
            }

            // A positive ATEX-specific end value replaces the range picked above. Zero or negative
            // keeps it, and any AtexType not listed leaves it unchanged.
            switch (args.AtexType)
            {
                case AtexType.Type1:
                    if (FanData1Row.PhiMaxChartBocc1 > 0)
                    {
                        phiStep = (FanData1Row.PhiMaxChartBocc1 - FanData1Row.PhiMin) / 99;
                    }
                    break;
                case AtexType.Type2:
                    if (FanData1Row.PhiMaxChartBocc2 > 0)
                    {
                        phiStep = (FanData1Row.PhiMaxChartBocc2 - FanData1Row.PhiMin) / 99;
                    }
                    break;
                case AtexType.Type3:
                    if (FanData1Row.PhiMaxChartBocc3 > 0)
                    {
                        phiStep = (FanData1Row.PhiMaxChartBocc3 - FanData1Row.PhiMin) / 99;
                    }
                    break;
            }


            density = args.Density;
            // Phi is advanced by repeated addition, so point 100 lands on the end value only up to
            // floating-point rounding.
            for (pointIndex = 2; pointIndex <= 100; pointIndex++)
            {
                phi = phi + phiStep;
                coefficients[pointIndex].FlowCoefficient = phi;
                coefficients[pointIndex].PressureCoefficient = FanData1Row.kpsi00 + FanData1Row.kpsi01 * coefficients[pointIndex].FlowCoefficient + FanData1Row.kpsi02 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 2) + FanData1Row.kpsi03 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 3) + FanData1Row.kpsi04 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 4) + FanData1Row.kpsi05 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 5);
                // Loss terms here always use the linear polynomials, unlike the power chart, which
                // picks by dBA flags. Point 1 gets no loss values.
                coefficients[pointIndex].LossA = FanData1Row.kdb000 + FanData1Row.kdb001 * coefficients[pointIndex].FlowCoefficient + FanData1Row.kdb002 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 2) + FanData1Row.kdb003 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 3) + FanData1Row.kdb004 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 4) + FanData1Row.kdb005 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 5);
                coefficients[pointIndex].LossC = FanData1Row.kdc000 + FanData1Row.kdc001 * coefficients[pointIndex].FlowCoefficient + FanData1Row.kdc002 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 2) + FanData1Row.kdc003 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 3) + FanData1Row.kdc004 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 4) + FanData1Row.kdc005 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 5);
                coefficients[pointIndex].Efficiency = FanData1Row.CoefficientKoe2 * (FanData1Row.keta00 + FanData1Row.keta01 * coefficients[pointIndex].FlowCoefficient + FanData1Row.keta02 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 2) + FanData1Row.keta03 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 3) + FanData1Row.keta04 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 4) + FanData1Row.keta05 * Math.Pow(coefficients[pointIndex].FlowCoefficient, 5));
            }

            // The rpm step is rounded to a whole rpm. For example, (3000 - 500) / 99 = 25.25
            // becomes 25.
            speedStep = (FanData1Row.ChartMaxRPM - FanData1Row.MinRPM) / 99;
            // Adding 0.5 before Math.Floor rounds halves up, so 25.5 becomes 26.
            speedStep = Math.Floor(speedStep + 0.5);
            // Speeds are filled from top to bottom and clamped at MinRPM. Slot 0 is then forced to
            // MinRPM, because rounding may leave a gap.
            speed = FanData1Row.ChartMaxRPM;
            for (speedIndex = 1; speedIndex <= 100; speedIndex++)
            {
                speeds[100 - speedIndex] = speed;
                speed = speed - speedStep;
                if (speed < FanData1Row.MinRPM)
                {
                    speed = FanData1Row.MinRPM;
                }
            }
            // With ChartMaxRPM 3000, MinRPM 500 and a step of 25, slot 99 holds 3000 and slot 0
            // would hold 3000 - 99 * 25 = 525 before this line sets it to 500.
            speeds[0] = FanData1Row.MinRPM;

            // Curve speedIndex uses speeds[speedIndex - 1], so curve 1 is the MinRPM curve and
            // curve 100 is the ChartMaxRPM curve. curveData[speedIndex] is what the phi-indexed
            // reads below use.
            for (speedIndex = 1; speedIndex <= 100; speedIndex++)
            {
                if (speedIndex <= 100)
                {
                    FanGraphCalculator.calcola_unacurva(speeds[speedIndex - 1], speedIndex, ref FanData1Row, coefficients, args.Density, ref curveRpms[speedIndex], ref minFlows[speedIndex], ref maxFlows[speedIndex], ref curveData);
                    //Righe curve
                }

            }

            // After the loop speedIndex is 101, so curveCount is 100.
            curveCount = speedIndex - 1; //  Nr righe curve
            // lineIndex is the 1-based position of the current efficiency line in
            // curves.Collection.
            lineIndex = 1;
            // A step of 11 gives points 1, 12, ..., 89, 100, which is exactly 10 lines and matches
            // SafeArrayCollection(CurveNum.Eta).
            for (pointIndex = 1; pointIndex <= 100; pointIndex += 11)
            {
                // Efficiency is stored as a percentage, and the SafeArray is labelled with this
                // uncorrected value.
                efficiencies[pointIndex] = coefficients[pointIndex].Efficiency * 100;
                // The line is created with the raw percentage. The corrected value is written to
                // ReferenceData only after every curve of this point is done.
                curves.Collection[lineIndex - 1] = new SafeArray(efficiencies[pointIndex]);
                for (curveIndex = 1; curveIndex <= curveCount; curveIndex++)
                {
                    // The flow and pressure read here are the values calcola_unacurva stored for
                    // this phi point on the speed curve curveIndex.
                    flow[pointIndex * 102 + curveIndex] = curveData[curveIndex].Punto[pointIndex].X;
                    pressure[pointIndex * 102 + curveIndex] = curveData[curveIndex].Punto[pointIndex].Y;

                    //Calcolo differenze pressioni
                    double hv1 = 0;
                    // hv1 is the velocity pressure fed to the ATEX corrections. For CurvesType, it
                    // comes from the inlet annulus and dynamicPressure is 0, so the outlet
                    // correction and the static subtraction leave pressure unchanged.
                    if (FanData1Row.CurvesType)
                    {
                        dynamicPressure = 0; // #FAN_16052017 Calcolo Boccaglio Ingresso Double
                        // With AxialWidth 0, hv1 stays 0 and the ATEX efficiency term adds
                        // nothing.
                        if (FanData1Row.AxialWidth != 0)
                        {
                            double diametro;
                            if (FanData1Row.ExternalDiameter != 0)
                            {
                                diametro = FanData1Row.ExternalDiameter;
                            }
                            else
                            {
                                diametro = FanData1Row.Diameter;
                            }
                            // The area is pi * d * width in m². For example, 3600 m³/h through d =
                            // 500 mm and a width of 100 mm gives 1 / 0.157 ≈ 6.37 m/s. At density
                            // 1.2, hv1 ≈ 0.6 * 40.5 ≈ 24.3 Pa.
                            double vin = flow[pointIndex * 102 + curveIndex] / 3600 / ((diametro / 1000) * Math.PI * (FanData1Row.AxialWidth / 1000d));
                            hv1 = density / 2 * vin * vin;
                        }
                    }
                    else
                    {
                        // The outlet size is in mm, so a 400 x 300 mm outlet gives 0.12 m². At
                        // 3600 m³/h this is 8.33 m/s and, at density 1.2, about 41.7 Pa.
                        outletArea = FanData1Row.OutletHeight / 1000d;
                        outletArea *= FanData1Row.OutletWidth / 1000d;
                        outletVelocity = flow[pointIndex * 102 + curveIndex] / 3600 / outletArea;
                        dynamicPressure = 0.5 * density * Math.Pow(outletVelocity, 2);
                        hv1 = dynamicPressure;
                    }


                    // ATEX and outlet efficiency corrections use only the lowest-speed curve,
                    // curveIndex 1, so each line's label is computed once.
                    if (curveIndex == 1)
                    {
                        // The label grows by eta * k * ((phi - PhiMinAtex) / (PhiMax -
                        // PhiMinAtex))^exponent * hv1 / pressure. This uses the pressure before
                        // any correction below, and any AtexType not listed leaves the label as
                        // is.
                        switch (args.AtexType)
                        {
                            case AtexType.Type1:
                                correction = FanData1Row.CoeffKBocc1 * Math.Pow((coefficients[pointIndex].FlowCoefficient - FanData1Row.PhiMinAtex) / (FanData1Row.PhiMax - FanData1Row.PhiMinAtex), FanData1Row.ExponBocc1);
                                efficiencies[pointIndex] = efficiencies[pointIndex] + efficiencies[pointIndex] * correction * hv1 / pressure[pointIndex * 102 + curveIndex];
                                break;
                            case AtexType.Type2:
                                correction = FanData1Row.CoeffKBocc2 * Math.Pow((coefficients[pointIndex].FlowCoefficient - FanData1Row.PhiMinAtex) / (FanData1Row.PhiMax - FanData1Row.PhiMinAtex), FanData1Row.ExponBocc2);
                                efficiencies[pointIndex] = efficiencies[pointIndex] + efficiencies[pointIndex] * correction * hv1 / pressure[pointIndex * 102 + curveIndex];
                                break;
                            case AtexType.Type3:
                                correction = FanData1Row.CoeffKBocc3 * Math.Pow((coefficients[pointIndex].FlowCoefficient - FanData1Row.PhiMinAtex) / (FanData1Row.PhiMax - FanData1Row.PhiMinAtex), FanData1Row.ExponBocc3);
                                efficiencies[pointIndex] = efficiencies[pointIndex] + efficiencies[pointIndex] * correction * hv1 / pressure[pointIndex * 102 + curveIndex];
                                break;
                        }
                    }
                    // The outlet factor is computed for every curve, but only curve 1 changes the
                    // label. Every curve gets the pressure raise.
                    if ((FanData1Row.LaboratoryInstallation.Equals("A") && args.OutletType == OutletType.Ducted) || (FanData1Row.LaboratoryInstallation.Equals("B") && args.OutletType == OutletType.Free))
                    {

                        correction = FanData1Row.FreeOutletCoefficient * Math.Pow((coefficients[pointIndex].FlowCoefficient - FanData1Row.PhiMin) / (FanData1Row.PhiMax - FanData1Row.PhiMin), FanData1Row.ExponentCoefficient);
                        if (curveIndex == 1)
                        {
                            // The outlet term, taken on the raw efficiency, is added to the ATEX
                            // adjustment made just above for the same point.
                            efficiencies[pointIndex] = efficiencies[pointIndex] + coefficients[pointIndex].Efficiency * 100 * correction * dynamicPressure / pressure[pointIndex * 102 + curveIndex];
                        }
                        // This runs after the efficiency update above, so that update divides by
                        // the uncorrected pressure.
                        pressure[pointIndex * 102 + curveIndex] = pressure[pointIndex * 102 + curveIndex] + dynamicPressure * correction;
                    }

                    // The ATEX pressure correction follows the outlet correction and comes before
                    // the static subtraction.
                    pressure[pointIndex * 102 + curveIndex] = FanCalculator.CalculateAtex(FanData1Row, pressure[pointIndex * 102 + curveIndex], hv1, coefficients[pointIndex].FlowCoefficient, args.AtexType);

                    if (args.PressureType == PressureType.Static)
                    {
                        // Static pressure is taken as total pressure minus the outlet velocity
                        // pressure of this same point.
                        pressure[pointIndex * 102 + curveIndex] = pressure[pointIndex * 102 + curveIndex] - dynamicPressure;
                    }

                    // Curve k is stored in slot k - 1, so each line has one entry per speed, from
                    // lowest to highest.
                    curves.Collection[lineIndex - 1].X[curveIndex - 1] = flow[pointIndex * 102 + curveIndex];
                    curves.Collection[lineIndex - 1].Y[curveIndex - 1] = pressure[pointIndex * 102 + curveIndex];
                }


                if (args.PressureType == PressureType.Static)
                {
                    // curveIndex is 101 after the loop, so index - 1 is the last curve.
                    // dynamicPressure is the value left from that last curve. This converts the
                    // total efficiency to a static one.
                    efficiencies[pointIndex] = efficiencies[pointIndex] * pressure[pointIndex * 102 + curveIndex - 1] / (pressure[pointIndex * 102 + curveIndex - 1] + dynamicPressure);
                }
                // ReferenceData carries the fully corrected efficiency, which can differ from the
                // value the SafeArray was created with.
                curves.Collection[lineIndex - 1].ReferenceData = efficiencies[pointIndex];
                lineIndex = lineIndex + 1;
            }
        }
        catch (Exception)
        {
            // Any exception discards the partial curves and returns only an error code.
            return new GetGraphDataEtaResponse(ErrorCode.GetGraphDataEtaError);
        }
        // The collection holds the 10 lines in phi order, starting at PhiMin.
        return new GetGraphDataEtaResponse(curves);
    }
}
