/*
 * Looks up one fan row, stops with NoResults unless an AISI downgrade or a temperature above 100
 * applies, and samples the pressure and efficiency polynomials at 25 phi points. The corrected
 * maximum rpm from FanCalculator.GetCorrectedMaxRpm, clamped to MinRPM, is the low end of 25
 * speeds that rise to ChartMaxRPM. Each speed is passed to FanGraphCalculator.calcola_unacurva to
 * fill a 25 by 25 curveData grid. The grid's four edges are then run through
 * FanGraphCalculator.CalcolaPunto to form one closed 100-point SafeArray.
 */
using System;
using System.Linq;
using BlackBox4Library;

/// <summary>
/// Builds one closed outline of the operating area still allowed after the maximum rpm is lowered
/// for temperature or AISI downgrade.
/// </summary>
internal class ReductionGraphBuilder
{
#pragma warning disable CA1859
    /// <summary>
    /// Returns NoResults for an unknown fan code, a missing ATEX coefficient, or when no reduction
    /// applies. Any exception yields GetGraphDataReductionError.
    /// </summary>
    public static GetGraphDataReductionResponse GetGraphDataReduction(ref BBDataSet data, GetGraphDataReductionArgs args)
    {
        BBDataSet.FanDataRow[] results;
        BBDataSet.FanDataRow dati;
        // PhiValueCount sets the number of phi samples, the number of speeds and the length of
        // each outline edge, so the outline always has four times this many points.
        int PhiValueCount = 25;
        SafeArrayCollection curves;
        try
        {
            results = (BBDataSet.FanDataRow[])data.FanData.Select(string.Format("FanCode='{0}'", (args.FanCode ?? string.Empty).Replace("'", "''")));
            if (results.Length == 0)
            {
                return new GetGraphDataReductionResponse(ErrorCode.NoResults);
            }
            dati = results[0];

            if (!FanCalculator.HasAtexCoefficient(dati, args.AtexType))
            {
                return new GetGraphDataReductionResponse(ErrorCode.NoResults);
            }

            // ATEX Type3 always implies the AISI downgrade.
            if (args.AtexType == AtexType.Type3)
            {
                // Setting this before the check below means a Type3 request never returns
                // NoResults for lack of a reduction.
                args.AISIDowngrade = true;
            }

            // No outline exists when there is neither a downgrade nor a temperature above 100.
            if (!args.AISIDowngrade && args.Temperature <= 100)
            {
                return new GetGraphDataReductionResponse(ErrorCode.NoResults);
            }
            double phiStep;
            // Dividing by PhiValueCount - 1 = 24 spaces 25 points from PhiMin to the end value.
            // For example, PhiMin 0.1 and PhiMax 0.34 give a step of 0.01.
            if (dati.LaboratoryInstallation.Equals("B") && args.OutletType == OutletType.Free)
            {
                phiStep = (dati.PhiMaxChart - dati.PhiMin) / (PhiValueCount - 1);
            }
            else
            {
                phiStep = (dati.PhiMax - dati.PhiMin) / (PhiValueCount - 1);
            }

            // A positive ATEX-specific end value replaces the range chosen above. Zero or negative
            // keeps it.
            switch (args.AtexType)
            {
                case AtexType.Type1:
                    if (dati.PhiMaxChartBocc1 > 0)
                    {
                        phiStep = (dati.PhiMaxChartBocc1 - dati.PhiMin) / (PhiValueCount - 1);
                    }
                    break;
                case AtexType.Type2:
                    if (dati.PhiMaxChartBocc2 > 0)
                    {
                        phiStep = (dati.PhiMaxChartBocc2 - dati.PhiMin) / (PhiValueCount - 1);
                    }
                    break;
                case AtexType.Type3:
                    if (dati.PhiMaxChartBocc3 > 0)
                    {
                        phiStep = (dati.PhiMaxChartBocc3 - dati.PhiMin) / (PhiValueCount - 1);
                    }
                    break;
            }

            double density = args.Density;
            // Uses 25 phi points indexed 0-based, unlike the 1-based 100-point grids of the other
            // charts.
            FanCoefficients[] coefficients = new FanCoefficients[PhiValueCount];

            int i;

            double phi = dati.PhiMin;
            // Slot i holds PhiMin + i * phiStep, since phi is advanced after each store. No loss
            // terms are computed here.
            for (i = 0; i < PhiValueCount; i++)
            {
                coefficients[i].FlowCoefficient = phi;
                coefficients[i].PressureCoefficient = dati.kpsi00 + dati.kpsi01 * coefficients[i].FlowCoefficient + dati.kpsi02 * Math.Pow(coefficients[i].FlowCoefficient, 2) + dati.kpsi03 * Math.Pow(coefficients[i].FlowCoefficient, 3) + dati.kpsi04 * Math.Pow(coefficients[i].FlowCoefficient, 4) + dati.kpsi05 * Math.Pow(coefficients[i].FlowCoefficient, 5);
                coefficients[i].Efficiency = dati.CoefficientKoe2 * (dati.keta00 + dati.keta01 * coefficients[i].FlowCoefficient + dati.keta02 * Math.Pow(coefficients[i].FlowCoefficient, 2) + dati.keta03 * Math.Pow(coefficients[i].FlowCoefficient, 3) + dati.keta04 * Math.Pow(coefficients[i].FlowCoefficient, 4) + dati.keta05 * Math.Pow(coefficients[i].FlowCoefficient, 5));
                phi = phi + phiStep;
            }

            // The lowered maximum rpm is never allowed below MinRPM.
            var selrpm = Convert.ToInt32(FanCalculator.GetCorrectedMaxRpm(dati.MaxRPM, args.AISIDowngrade, args.Temperature));

            // Convert.ToInt32 has already rounded the corrected rpm to the nearest integer, with
            // halves going to even, before this clamp.
            if (selrpm < dati.MinRPM)
            {
                selrpm = dati.MinRPM;
            }

            // The speeds span from selrpm up to ChartMaxRPM in 24 rounded steps. Slot 0 is forced
            // to selrpm after clamping.
            double speedStep = (dati.ChartMaxRPM - selrpm) / (PhiValueCount - 1);

            speedStep = Math.Floor(speedStep + 0.5);

            double[] speeds = new double[PhiValueCount];

            double speed = dati.ChartMaxRPM;

            // The speeds are filled from slot 24 down. With ChartMaxRPM 3000 and selrpm 1800, the
            // step is 1200 / 24 = 50, so slot 24 is 3000 and slot 0 is 1800. The assignment after
            // the loop covers slot 0 when rounding leaves a gap.
            for (i = PhiValueCount - 1; i >= 0; i--)
            {
                speeds[i] = speed;
                speed = speed - speedStep;
                if (speed < selrpm)
                {
                    speed = selrpm;
                }
            }
            speeds[0] = selrpm;

            double dummy = 0;
            // curveData is 0-based here, so speed i goes to curveData[i], and calcola_unacurva is
            // also given the grid size.
            CurveData[] curveData = new CurveData[PhiValueCount];

            // Only one SafeArray is needed, and it is labelled with the efficiency at PhiMin.
            curves = new SafeArrayCollection(1);
            for (i = 0; i < PhiValueCount; i++)
            {
                // The three per-curve outputs all go to dummy and are discarded, because only curveData
                // is used.
                FanGraphCalculator.calcola_unacurva(speeds[i], i, ref dati, coefficients, density, ref dummy, ref dummy, ref dummy, ref curveData, PhiValueCount);
            }



            // The outline has 4 * 25 = 100 points in order: phi minimum rising in speed, top speed
            // across phi, phi maximum falling in speed, then lowest speed back across phi.
            curves.Collection[0] = new SafeArray(coefficients[0].Efficiency);

            double[] point;
            // Slots 0 to 24 take phi index 0 at each speed, lowest speed first, all with the
            // PhiMin coefficients.
            for (i = 0; i < PhiValueCount; i++)
            {
                // CalcolaPunto returns the corrected X at index 0 and the corrected Y at index 1.
                point = FanGraphCalculator.CalcolaPunto(ref dati, curveData[i].Punto[0].X, curveData[i].Punto[0].Y, density, args.OutletType, args.PressureType, coefficients[0], args.AtexType);
                curves.Collection[0].X[i] = point[0];
                curves.Collection[0].Y[i] = point[1];
            }

            // Slots 25 to 49 take the top speed curve, curveData[24], from phi index 0 to 24.
            for (i = 0; i < PhiValueCount; i++)
            {
                point = FanGraphCalculator.CalcolaPunto(ref dati, curveData[PhiValueCount - 1].Punto[i].X, curveData[PhiValueCount - 1].Punto[i].Y, density, args.OutletType, args.PressureType, coefficients[i], args.AtexType);
                curves.Collection[0].X[PhiValueCount + i] = point[0];
                curves.Collection[0].Y[PhiValueCount + i] = point[1];
            }

            // Slot 74 - i is used, so i = 24 goes to slot 50 and i = 0 to slot 74. This edge runs
            // from the top speed down at phi index 24.
            for (i = PhiValueCount - 1; i >= 0; i--)
            {
                point = FanGraphCalculator.CalcolaPunto(ref dati, curveData[i].Punto[PhiValueCount - 1].X, curveData[i].Punto[PhiValueCount - 1].Y, density, args.OutletType, args.PressureType, coefficients[PhiValueCount - 1], args.AtexType);
                curves.Collection[0].X[PhiValueCount * 3 - 1 - i] = point[0];
                curves.Collection[0].Y[PhiValueCount * 3 - 1 - i] = point[1];
            }

            // Slot 99 - i is used, so phi index 24 lands at slot 75 and phi index 0 at slot 99,
            // next to slot 0 where the outline started.
            for (i = 0; i < PhiValueCount; i++)
            {
                point = FanGraphCalculator.CalcolaPunto(ref dati, curveData[0].Punto[i].X, curveData[0].Punto[i].Y, density, args.OutletType, args.PressureType, coefficients[i], args.AtexType);
                curves.Collection[0].X[PhiValueCount * 4 - 1 - i] = point[0];
                curves.Collection[0].Y[PhiValueCount * 4 - 1 - i] = point[1];
            }
        }
        catch
        {
            // Any exception returns only the error code, with no partial outline.
            return new GetGraphDataReductionResponse(ErrorCode.GetGraphDataReductionError);
        }

        return new GetGraphDataReductionResponse(curves);
    }
}
