/*
 * Builds a fan's area chart data: up to two lines, each taken at one sampled flow coefficient
 * across 100 speed curves and labelled with its efficiency. After the fan row passes its checks,
 * 100 flow-coefficient samples get a pressure coefficient and an efficiency from the row's
 * polynomials, and the left and right threshold samples are found.
 * FanGraphCalculator.calcola_unacurva then fills one curve per speed. The chosen sample's point on
 * every curve is then corrected for outlet, ATEX and pressure type before it is stored. Any
 * exception becomes a GetGraphDataAreaError response.
 */
using System;
using BlackBox4Library;

class AreaGraphBuilder
{
    public static GetGraphDataAreaResponse GetGraphDataArea(ref BBDataSet data, GetGraphDataAreaArgs args)
    {
        int index;
        long curveIndex;
        long pointIndex;

        // Sample i of curve k sits at i * 102 + k; the largest slot used, 100 * 102 + 100 = 10300,
        // fits.
        double[] volumes = new double[10404];
        double[] efficiencies = new double[102];
        double[] rpmValues = new double[100];

        long curveCount;
        double phi, phiStep, outletVelocity, outletArea, dynamicPressure, density, leftEfficiency, rightEfficiency, rpmStep, rpm, freeOutletCorrection;

        int leftIndex;
        int rightIndex;
        int side;

        SafeArrayCollection collection = new SafeArrayCollection(CurveNum.Area);

        // Sample arrays are used from 1 to 100; coefficients[0] stays all zero.
        double[] minFlows = new double[102];
        double[] maxFlows = new double[102];
        double[] curveRpms = new double[102];
        FanCoefficients[] coefficients = new FanCoefficients[102];
        CurveData[] curves = new CurveData[102];
        double[] pressures = new double[10404];

        try
        {
            // Doubled apostrophes keep the code quoted inside the DataTable.Select filter; only
            // the first matching row is used.
            BBDataSet.FanDataRow[] rowArray = (BBDataSet.FanDataRow[])data.FanData.Select(string.Format("FanCode='{0}'", args.FanCode?.Replace("'", "''")));
            if (rowArray.Length == 0)
                return new GetGraphDataAreaResponse(ErrorCode.NoResults);

            BBDataSet.FanDataRow row = rowArray[0];

            if (!FanCalculator.HasAtexCoefficient(row, args.AtexType))
                return new GetGraphDataAreaResponse(ErrorCode.NoResults);

            if ((row.LeftLimit == 0.0) && (row.RightLimit == 0.0))
                return new GetGraphDataAreaResponse(ErrorCode.NoResults);

            // With EtaMax 0.8 and LeftLimit 0.9 the left threshold is 0.72; a threshold of 0
            // disables its search below.
            leftEfficiency = row.EtaMax * row.LeftLimit;

            rightEfficiency = row.EtaMax * row.RightLimit;

            leftIndex = 0;
            rightIndex = 0;
            index = 1;
            phi = row.PhiMin;

            coefficients[index].FlowCoefficient = phi;

            coefficients[index].PressureCoefficient = row.kpsi00 + (row.kpsi01 * coefficients[index].FlowCoefficient) + (row.kpsi02 * Math.Pow(coefficients[index].FlowCoefficient, 2.0)) + (row.kpsi03 * Math.Pow(coefficients[index].FlowCoefficient, 3.0)) + (row.kpsi04 * Math.Pow(coefficients[index].FlowCoefficient, 4.0)) + (row.kpsi05 * Math.Pow(coefficients[index].FlowCoefficient, 5.0));

            coefficients[index].Efficiency = row.CoefficientKoe2 * (row.keta00 + (row.keta01 * coefficients[index].FlowCoefficient) + (row.keta02 * Math.Pow(coefficients[index].FlowCoefficient, 2.0)) + (row.keta03 * Math.Pow(coefficients[index].FlowCoefficient, 3.0)) + (row.keta04 * Math.Pow(coefficients[index].FlowCoefficient, 4.0)) + (row.keta05 * Math.Pow(coefficients[index].FlowCoefficient, 5.0)));

            // Sample 1 is PhiMin, and 99 steps bring sample 100 to the range end: PhiMaxChart for
            // installation "B" with a free outlet, PhiMax otherwise.
            if (row.LaboratoryInstallation.Equals("B") && args.OutletType == OutletType.Free)
                phiStep = ((row.PhiMaxChart - row.PhiMin) / 99.0);
            else 
                phiStep = ((row.PhiMax - row.PhiMin) / 99.0);

            // A positive PhiMaxChartBocc value for the requested ATEX type replaces either range
            // end.
            switch (args.AtexType)
            {
                case AtexType.Type1:

                    if (row.PhiMaxChartBocc1 > 0)
                        phiStep = (row.PhiMaxChartBocc1 - row.PhiMin) / 99.0;

                    break;
                case AtexType.Type2:

                    if (row.PhiMaxChartBocc2 > 0)
                        phiStep = (row.PhiMaxChartBocc2 - row.PhiMin) / 99.0;


                    break;
                case AtexType.Type3:

                    if (row.PhiMaxChartBocc3 > 0)
                        phiStep = (row.PhiMaxChartBocc3 - row.PhiMin) / 99.0;

                    break;
                default:
                    break;
            }

            density = args.Density;

            for (index = 2; index <= 100; index++)
            {
                phi += phiStep;

                coefficients[index].FlowCoefficient = phi;

                coefficients[index].PressureCoefficient = row.kpsi00 + (row.kpsi01 * coefficients[index].FlowCoefficient) + (row.kpsi02 * Math.Pow(coefficients[index].FlowCoefficient, 2.0)) + (row.kpsi03 * Math.Pow(coefficients[index].FlowCoefficient, 3.0)) + (row.kpsi04 * Math.Pow(coefficients[index].FlowCoefficient, 4.0)) + (row.kpsi05 * Math.Pow(coefficients[index].FlowCoefficient, 5.0));

                coefficients[index].Efficiency = row.CoefficientKoe2 * (row.keta00 + (row.keta01 * coefficients[index].FlowCoefficient) + (row.keta02 * Math.Pow(coefficients[index].FlowCoefficient, 2.0)) + (row.keta03 * Math.Pow(coefficients[index].FlowCoefficient, 3.0)) + (row.keta04 * Math.Pow(coefficients[index].FlowCoefficient, 4.0)) + (row.keta05 * Math.Pow(coefficients[index].FlowCoefficient, 5.0)));

                // Later matches overwrite earlier ones, so each index ends as the highest sample
                // on its side of PhiMed that passes its threshold; 0 means none, and sample 1 is
                // never tested.
                if (((coefficients[index].Efficiency < leftEfficiency) && (phi < row.PhiMed)) && (leftEfficiency > 0.0))
                    leftIndex = index;

                if (((coefficients[index].Efficiency > rightEfficiency) && (phi > row.PhiMed)) && (rightEfficiency > 0.0))
                    rightIndex = index;
            }

            // With ChartMaxRPM 3000 and MinRPM 1000 the step is 2100 / 99 = 21.2, rounded to 21;
            // rpmValues[99] is 3100, rpmValues[98] is 3079, and values below MinRPM are clamped.
            rpmStep = ((row.ChartMaxRPM - row.MinRPM) + 100.0) / 99.0;
            rpmStep = Math.Floor(rpmStep + 0.5);
            rpm = row.ChartMaxRPM + 100;
            for (curveIndex = 1; curveIndex <= 100L; curveIndex++)
            {
                rpmValues[100L - curveIndex] = rpm;
                rpm -= rpmStep;
                if (rpm < row.MinRPM)
                    rpm = row.MinRPM;
            }
            // The countdown reaches 1021 at slot 0 in that example, so the lowest speed is forced
            // to MinRPM.
            rpmValues[0] = row.MinRPM;
            // Curve k uses rpmValues[k - 1], so speed rises with k; the loop exits with curveIndex
            // at 101, making curveCount 100.
            for (curveIndex = 1; curveIndex <= 100L; curveIndex++)
            {
                if (curveIndex <= 100L)
                {
                    FanGraphCalculator.calcola_unacurva(rpmValues[curveIndex - 1L], curveIndex, ref row, coefficients, args.Density, ref curveRpms[curveIndex], ref minFlows[curveIndex], ref maxFlows[curveIndex], ref curves);
                }
            }
            curveCount = curveIndex - 1;
            index = leftIndex;

            for (side = 1; side <= 2; side++)
            {
                // The label takes the efficiency in percent, with the outlet correction worked out
                // below, once the points are drawn.
                efficiencies[index] = coefficients[index].Efficiency * 100.0;
                collection.Collection[side - 1] = new SafeArray(efficiencies[index]);
                for (pointIndex = 1; pointIndex <= curveCount; pointIndex++)
                {
                    // Every point of one line is sample index of some curve, so the line keeps
                    // that sample's flow coefficient and efficiency.
                    volumes[(index * 102) + pointIndex] = curves[pointIndex].Punto[index].X;
                    pressures[(index * 102) + pointIndex] = curves[pointIndex].Punto[index].Y;
                    double velocityPressure = 0;
                    // For CurvesType fans dynamicPressure stays 0, so the outlet correction and
                    // the static subtraction change nothing; only the ATEX step gets a velocity
                    // pressure, from the speed through a ring of circumference π times the
                    // diameter and width AxialWidth.
                    if (row.CurvesType)
                    {
                        dynamicPressure = 0.0;
                        if (row.AxialWidth != 0)
                        {
                            double diameter;
                            if (row.ExternalDiameter != 0)
                                diameter = row.ExternalDiameter;
                            else
                                diameter = row.Diameter;
                            double axialVelocity = volumes[(index * 102) + pointIndex] / 3600.0 / ((diameter / 1000.0) * Math.PI * row.AxialWidth / 1000.0);
                            velocityPressure = (density / 2.0) * axialVelocity * axialVelocity;
                        }
                    }
                    else
                    {
                        // A 500 by 400 outlet gives an area of 0.2, a volume of 7200 gives 2 / 0.2
                        // = 10, and density 1.2 gives 0.5 * 1.2 * 100 = 60.
                        outletArea = row.OutletHeight / 1000.0;
                        outletArea *= row.OutletWidth / 1000.0;
                        outletVelocity = volumes[(index * 102) + pointIndex] / 3600.0 / outletArea;
                        dynamicPressure = 0.5 * density * Math.Pow(outletVelocity, 2.0);
                        velocityPressure = dynamicPressure;
                    }

                    // Applies only to installation "A" with a ducted outlet or "B" with a free
                    // one; the correction grows with the sample's fraction of the PhiMin to PhiMax
                    // range, raised to ExponentCoefficient.
                    if (((row.LaboratoryInstallation.Equals("A") && (args.OutletType == OutletType.Ducted)) || (row.LaboratoryInstallation.Equals("B") && args.OutletType == OutletType.Free)))
                    {
                        freeOutletCorrection = row.FreeOutletCoefficient * Math.Pow((coefficients[index].FlowCoefficient - row.PhiMin) / (row.PhiMax - row.PhiMin), row.ExponentCoefficient);
                        // The label is set from the first curve only, using its pressure before
                        // the correction is added below; swapping these two steps changes the
                        // label.
                        if (pointIndex == 1L)
                        {
                            efficiencies[index] = coefficients[index].Efficiency + ((coefficients[index].Efficiency * freeOutletCorrection) * dynamicPressure) / pressures[((index * 102) + pointIndex)];
                            efficiencies[index] = efficiencies[index] * 100.0;
                        }
                        pressures[(index * 102) + pointIndex] = pressures[(index * 102) + pointIndex] + (dynamicPressure * freeOutletCorrection);
                    }

                    pressures[index * 102 + pointIndex] = FanCalculator.CalculateAtex(row, pressures[index * 102 + pointIndex], velocityPressure, coefficients[index].FlowCoefficient, args.AtexType);

                    // Static pressure is taken after the ATEX step, which therefore sees the
                    // pressure with the dynamic part still included.
                    if (args.PressureType == PressureType.Static)
                    {
                        pressures[(index * 102) + pointIndex] -= dynamicPressure;
                    }

                    // Index 0 means no left sample was found, so its points are written as -9999
                    // markers.
                    if (index > 0)
                    {
                        collection.Collection[side - 1].X[(int)(pointIndex - 1L)] = volumes[(index * 102) + pointIndex];
                        collection.Collection[side - 1].Y[(int)(pointIndex - 1L)] = pressures[(index * 102) + pointIndex];
                        continue;
                    }
                    collection.Collection[side - 1].X[(int)(pointIndex - 1L)] = -9999;
                    collection.Collection[side - 1].Y[(int)(pointIndex - 1L)] = -9999;
                }
                // The label becomes the final efficiency, with the outlet correction included when
                // it applied.
                collection.Collection[side - 1].ReferenceData = efficiencies[index];
                if (rightIndex > 0)
                {
                    index = rightIndex;
                    continue;
                }
                // Without a right line, side is pushed past 2 so only the left line is returned.
                side = 100;
            }
        }
        catch (Exception)
        {
            return new GetGraphDataAreaResponse(ErrorCode.GetGraphDataAreaError);
        }
        return new GetGraphDataAreaResponse(collection);
    }
}
