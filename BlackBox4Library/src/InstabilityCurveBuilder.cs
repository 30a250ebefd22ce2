/*
 * Builds the outline of a fan's instability region as one ring of 100 points. After the fan row
 * passes its checks, the efficiency polynomial is scanned for the limit flow coefficient. Then 25
 * flow coefficients from PhiMin to that limit and 25 speeds up to ChartMaxRPM give 25 curves from
 * FanGraphCalculator.calcola_unacurva. The four edges of that grid, each point passed through
 * CalcolaPunto, are chained into the ring. Any exception becomes a GetGraphDataInstabError
 * response.
 */
using System;
using BlackBox4Library;

class InstabilityCurveBuilder
{
    // Methods
    public static GetGraphDataInstabResponse GetGraphDataInstab(ref BBDataSet data, GetGraphDataInstabArgs args)
    {
        BBDataSet.FanDataRow[] fanDataRowArray;
        BBDataSet.FanDataRow row;
        const int pointCount = 25;
        SafeArrayCollection collection;
        try
        {
            string expression = string.Format("FanCode='{0}'", args.FanCode?.Replace("'", "''"));
            fanDataRowArray = (BBDataSet.FanDataRow[])data.FanData.Select(expression);
            if (fanDataRowArray.Length == 0)
                return new GetGraphDataInstabResponse(ErrorCode.NoResults);

            row = fanDataRowArray[0];

            if (!FanCalculator.HasAtexCoefficient(row, args.AtexType))
                return new GetGraphDataInstabResponse(ErrorCode.NoResults);

            // A region needs a left limit and an instability speed, is not drawn for CurvesType
            // fans, and needs that speed to be within MaxRPM.
            if ((row.LeftLimit == 0.0) || (row.RPMInstability1 == 0) || row.CurvesType)
                return new GetGraphDataInstabResponse(ErrorCode.NoResults);

            if (row.MaxRPM < row.RPMInstability1)
                return new GetGraphDataInstabResponse(ErrorCode.NoResults);

            double minEfficiency = row.EtaMax * row.LeftLimit;

            int limitIndex = 0;

            int index;

            double phi = row.PhiMin;

            double phiStep;

            FanCoefficients[] coefficients = new FanCoefficients[pointCount];

            // The range end and its ATEX override match the area chart; these 99 steps serve only
            // to locate the limit.
            if (row.LaboratoryInstallation.Equals("B") && args.OutletType == OutletType.Free)
                phiStep = ((row.PhiMaxChart - row.PhiMin) / 99.0);
            else
                phiStep = ((row.PhiMax - row.PhiMin) / 99.0);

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

            index = 2;
            double limitPhi = 0;
            while (index <= 100)
            {
                phi += phiStep;

                // limitPhi ends as the highest sampled flow coefficient left of PhiMed whose
                // efficiency is under EtaMax * LeftLimit; if no sample qualifies, there is no
                // region.
                if ((((row.CoefficientKoe2 * (row.keta00 + (row.keta01 * phi) + (row.keta02 * Math.Pow(phi, 2.0)) + (row.keta03 * Math.Pow(phi, 3.0)) + (row.keta04 * Math.Pow(phi, 4.0)) + (row.keta05 * Math.Pow(phi, 5.0)))) < minEfficiency) && (phi < row.PhiMed)) && (minEfficiency > 0.0))
                {
                    limitIndex = index;
                    limitPhi = phi;
                }
                index++;
            }

            if (limitIndex == 0)
                return new GetGraphDataInstabResponse(ErrorCode.NoResults);

            // The 25 samples are spread evenly from PhiMin to limitPhi: with PhiMin 0.1 and
            // limitPhi 0.34 the step is 0.24 / 24 = 0.01.
            phiStep = (limitPhi - row.PhiMin) / (pointCount - 1.0);

            phi = row.PhiMin;

            for (index = 0; index < pointCount; index++)
            {
                coefficients[index].FlowCoefficient = phi;

                coefficients[index].PressureCoefficient = row.kpsi00 + (row.kpsi01 * coefficients[index].FlowCoefficient) + (row.kpsi02 * Math.Pow(coefficients[index].FlowCoefficient, 2.0)) + (row.kpsi03 * Math.Pow(coefficients[index].FlowCoefficient, 3.0)) + (row.kpsi04 * Math.Pow(coefficients[index].FlowCoefficient, 4.0)) + (row.kpsi05 * Math.Pow(coefficients[index].FlowCoefficient, 5.0));

                coefficients[index].Efficiency = row.CoefficientKoe2 * (row.keta00 + (row.keta01 * coefficients[index].FlowCoefficient) + (row.keta02 * Math.Pow(coefficients[index].FlowCoefficient, 2.0)) + (row.keta03 * Math.Pow(coefficients[index].FlowCoefficient, 3.0)) + (row.keta04 * Math.Pow(coefficients[index].FlowCoefficient, 4.0)) + (row.keta05 * Math.Pow(coefficients[index].FlowCoefficient, 5.0)));

                phi += phiStep;
            }

            // Speeds start at RPMInstability1, raised to MinRPM when it is lower.
            int minRpm = row.RPMInstability1;

            if (row.RPMInstability1 < row.MinRPM)
                minRpm = row.MinRPM;

            // The step is made a whole number; with ChartMaxRPM 3400 and minRpm 1000 it is 2400 /
            // 24 = 100, so rpmValues[24] is 3400 down to rpmValues[0] at 1000. Any value below
            // minRpm is clamped, and slot 0 is forced to minRpm.
            double rpmStep = (row.ChartMaxRPM - minRpm) / (pointCount - 1);

            rpmStep = Math.Floor(rpmStep + 0.5);

            double rpm = row.ChartMaxRPM;

            double[] rpmValues = new double[pointCount];

            for (index = pointCount - 1; index >= 0; index--)
            {
                rpmValues[index] = rpm;

                rpm -= rpmStep;

                if (rpm < minRpm)
                    rpm = minRpm;
            }

            rpmValues[0] = minRpm;

            double dummy = 0;

            CurveData[] curves = new CurveData[pointCount];

            collection = new SafeArrayCollection(CurveNum.Instab);
            for (index = 0; index < pointCount; index++)
            {
                // curves[index] is filled for rpmValues[index]; the three per-curve outputs all go
                // into dummy and are not used.
                FanGraphCalculator.calcola_unacurva(rpmValues[index], index, ref row, coefficients, args.Density, ref dummy, ref dummy, ref dummy, ref curves, pointCount);
            }

            // The whole ring gets one label, the efficiency at PhiMin.
            collection.Collection[0] = new SafeArray(coefficients[0].Efficiency);

            // Positions 0 to 24 hold the PhiMin point of each curve, from lowest to highest speed.
            for (index = 0; index < pointCount; index++)
            {
                double[] point = FanGraphCalculator.CalcolaPunto(ref row, curves[index].Punto[0].X, curves[index].Punto[0].Y, args.Density, args.OutletType, args.PressureType, coefficients[0], args.AtexType);

                collection.Collection[0].X[index] = point[0];

                collection.Collection[0].Y[index] = point[1];
            }

            // Positions 25 to 49 hold the top-speed curve from PhiMin to limitPhi, each point with
            // its own sample.
            for (index = 0; index < pointCount; index++)
            {
                double[] point = FanGraphCalculator.CalcolaPunto(ref row, curves[(pointCount - 1)].Punto[index].X, curves[(pointCount - 1)].Punto[index].Y, args.Density, args.OutletType, args.PressureType, coefficients[index], args.AtexType);
                collection.Collection[0].X[pointCount + index] = point[0];
                collection.Collection[0].Y[pointCount + index] = point[1];
            }

            // Positions 50 to 74, via 74 - index, hold the limitPhi point of each curve from
            // highest speed down to lowest.
            for (index = pointCount - 1; index >= 0; index--)
            {
                double[] point = FanGraphCalculator.CalcolaPunto(ref row, curves[index].Punto[(pointCount - 1)].X, curves[index].Punto[(pointCount - 1)].Y, args.Density, args.OutletType, args.PressureType, coefficients[pointCount - 1], args.AtexType);
                collection.Collection[0].X[((pointCount * 3) - 1) - index] = point[0];
                collection.Collection[0].Y[((pointCount * 3) - 1) - index] = point[1];
            }

            // Positions 75 to 99, via 99 - index, walk the lowest curve back from limitPhi to
            // PhiMin. Position 99 is computed from the same inputs as position 0, and each corner
            // appears twice, closing the ring.
            for (index = 0; index < pointCount; index++)
            {
                double[] point = FanGraphCalculator.CalcolaPunto(ref row, curves[0].Punto[index].X, curves[0].Punto[index].Y, args.Density, args.OutletType, args.PressureType, coefficients[index], args.AtexType);
                collection.Collection[0].X[((pointCount * 4) - 1) - index] = point[0];
                collection.Collection[0].Y[((pointCount * 4) - 1) - index] = point[1];
            }


        }
        catch (Exception)
        {
            return new GetGraphDataInstabResponse(ErrorCode.GetGraphDataInstabError);
        }
        return new GetGraphDataInstabResponse(collection);
    }

}
