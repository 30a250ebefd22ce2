/*
 * Builds constant-sound-level curves of volume against pressure for one fan, for the requested
 * sound type, outlet type, pressure type and Atex type. It samples the flow coefficient at 100
 * evenly spaced points and evaluates fifth-degree polynomials for the pressure coefficient,
 * efficiency and sound loss at each point. Then, for each of CurveNum.Sound levels starting at 60
 * in steps of 2, it solves each point for peripheral speed and converts that speed to volume and
 * pressure. It applies outlet, Atex and static corrections and stores the results in a
 * SafeArrayCollection, with -9999 for points outside the tested speed range. Missing data returns
 * NoResults, and any exception becomes GetGraphDataSoundError.
 */
using System;
using System.Linq;
using System.Data;
using BlackBox4Library;

/// <summary>
/// Implements the handler of the <see cref="GetGraphDataSoundRequest"/>.
/// </summary>
internal class GraphDataSoundQuery
{
    #region Members

    /// <summary>
    /// Process the data of the specified request.
    /// </summary>
    /// <param name="data">Reference to the dataset containing all data.</param>
    /// <param name="args">Arguments of the request.</param>
    /// <returns>Returns the response of the request.</returns>
    public static GetGraphDataSoundResponse GetGraphDataSound(ref BBDataSet data, GetGraphDataSoundArgs args)
    {
        // Holds one SafeArray per sound level: curve k goes into zero-based slot k-1 in the
        // drawing loop, so its size must match the CurveNum.Sound loop bound used there.
        var arrCollect = new SafeArrayCollection(CurveNum.Sound);
        var output = new GetGraphDataSoundOutput();
        // Stays false unless the drawing setup sets it, and it reaches the output only on the
        // success path.
        bool boolisDB = false;
        try
        {
            // Single quotes in the fan code are doubled so the DataTable filter expression keeps
            // it as one string literal.
            BBDataSet.FanDataRow[] rowFanArray = (BBDataSet.FanDataRow[])data.FanData.Select($"FanCode='{args.FanCode?.Replace("'", "''")}'");
            if (rowFanArray.Length == 0)
                return new GetGraphDataSoundResponse(ErrorCode.NoResults);

            // When several rows share the code, only the first one is used.
            BBDataSet.FanDataRow lRowFanCurves = rowFanArray[0];
            // Without the Atex coefficients that FanCalculator checks for the requested type, no
            // curve is produced.
            if (!FanCalculator.HasAtexCoefficient(lRowFanCurves, args.AtexType))
                return new GetGraphDataSoundResponse(ErrorCode.NoResults);

            // 0.05235987755982988 is pi/60, so this turns the minimum rpm into peripheral speed in
            // m/s for the diameter in metres; dblPeripheralSpeed is compared against it further down. For
            // example 500 mm at 1200 rpm gives about 31.4 m/s.
            double dblMinSpeed = 0.05235987755982988d * (lRowFanCurves.Diameter / 1000.0d) * lRowFanCurves.MinRPM;    // Minimo regime di rotazione a cui è stato testato il ventilatore
            // Applies the same conversion to ChartMaxRPM; together with dblMinSpeed it bounds the
            // speed window in the drawing loop, and points outside that window are written as
            // -9999.
            double dblMaxSpeed = 0.05235987755982988d * (lRowFanCurves.Diameter / 1000.0d) * lRowFanCurves.ChartMaxRPM;    // Massimo regime di rotazione a cui è stato testato il ventilatore
            // Slots 1..100 hold the sampled points and slots 0 and 101 are never filled, so loops
            // index from 1 and subtract 1 when writing to the zero-based output arrays.
            FanCoefficients[] vectorP = new FanCoefficients[102];
            // Density is read once and used in every pressure and dynamic-pressure term below.
            double lDensity = args.Density;

            ////////////////////////////////////
            // Coefficenti Psi
            long intCounter = 1L;				// Punto 1
            // Point 1 sits exactly at PhiMin; the second loop advances dblPhi in place from this
            // value, so it must not be reset between the two blocks.
            double dblPhi = lRowFanCurves.PhiMin;
            vectorP[intCounter].FlowCoefficient = dblPhi;

            // The pressure coefficient is a fifth-degree polynomial in the flow coefficient with
            // kpsi00 as its constant term; the same expression is repeated for points 2..100, so a
            // change must be made in both places.
            vectorP[intCounter].PressureCoefficient =
                lRowFanCurves.kpsi00 +
                lRowFanCurves.kpsi01 * vectorP[intCounter].FlowCoefficient +
                lRowFanCurves.kpsi02 * Math.Pow(vectorP[intCounter].FlowCoefficient, 2.0d) +
                lRowFanCurves.kpsi03 * Math.Pow(vectorP[intCounter].FlowCoefficient, 3.0d) +
                lRowFanCurves.kpsi04 * Math.Pow(vectorP[intCounter].FlowCoefficient, 4.0d) +
                lRowFanCurves.kpsi05 * Math.Pow(vectorP[intCounter].FlowCoefficient, 5.0d);
            // Efficiency is the keta polynomial scaled by CoefficientKoe2, evaluated at the same
            // flow coefficient as the pressure coefficient.
            vectorP[intCounter].Efficiency =
                lRowFanCurves.CoefficientKoe2 * (lRowFanCurves.keta00 +
                lRowFanCurves.keta01 * vectorP[intCounter].FlowCoefficient +
                lRowFanCurves.keta02 * Math.Pow(vectorP[intCounter].FlowCoefficient, 2.0d) +
                lRowFanCurves.keta03 * Math.Pow(vectorP[intCounter].FlowCoefficient, 3.0d) +
                lRowFanCurves.keta04 * Math.Pow(vectorP[intCounter].FlowCoefficient, 4.0d) +
                lRowFanCurves.keta05 * Math.Pow(vectorP[intCounter].FlowCoefficient, 5.0d));
            // The flag chosen for each sound type picks the dB or dBA coefficient set; Inlet and
            // InletLw5 write LossA, Outlet writes LossC, and the drawing loop reads the same
            // field.
            if (args.SoundType == SoundType.Inlet)
            {
                // A false Lw7PolydBA selects the kdb set; the same flag later sets boolisDB to
                // true, so the output flag matches the coefficients used here.
                if (!lRowFanCurves.Lw7PolydBA)
                {
                    vectorP[intCounter].LossA =
                        lRowFanCurves.kdb000 +
                        lRowFanCurves.kdb001 * vectorP[intCounter].FlowCoefficient +
                        lRowFanCurves.kdb002 * Math.Pow(vectorP[intCounter].FlowCoefficient, 2.0d) +
                        lRowFanCurves.kdb003 * Math.Pow(vectorP[intCounter].FlowCoefficient, 3.0d) +
                        lRowFanCurves.kdb004 * Math.Pow(vectorP[intCounter].FlowCoefficient, 4.0d) +
                        lRowFanCurves.kdb005 * Math.Pow(vectorP[intCounter].FlowCoefficient, 5.0d);

                    // A zero loss at the first point is treated as missing sound data. Points
                    // 2..100 are not checked here; the drawing loop gives them dblPeripheralSpeed 0 instead.
                    if (vectorP[intCounter].LossA == 0.0d)
                        return new GetGraphDataSoundResponse(ErrorCode.NoResults);
                }
                else
                {
                    // The kdbA set is used when Lw7PolydBA is true, and boolisDB ends false for
                    // this case.
                    vectorP[intCounter].LossA =
                        lRowFanCurves.kdbA00 +
                        lRowFanCurves.kdbA01 * vectorP[intCounter].FlowCoefficient +
                        lRowFanCurves.kdbA02 * Math.Pow(vectorP[intCounter].FlowCoefficient, 2.0d) +
                        lRowFanCurves.kdbA03 * Math.Pow(vectorP[intCounter].FlowCoefficient, 3.0d) +
                        lRowFanCurves.kdbA04 * Math.Pow(vectorP[intCounter].FlowCoefficient, 4.0d) +
                        lRowFanCurves.kdbA05 * Math.Pow(vectorP[intCounter].FlowCoefficient, 5.0d);

                    if (vectorP[intCounter].LossA == 0.0d)
                        return new GetGraphDataSoundResponse(ErrorCode.NoResults);
                }
            }
            else if (args.SoundType == SoundType.InletLw5)
            {
                // InletLw5 uses its own flag, Lw5PolydBA, and the kd5/kd5A sets, but writes into
                // LossA like Inlet does, because the drawing loop reads LossA for both inlet
                // types.
                if (!lRowFanCurves.Lw5PolydBA)
                {
                    vectorP[intCounter].LossA =
                        lRowFanCurves.kd5000 +
                        lRowFanCurves.kd5001 * vectorP[intCounter].FlowCoefficient +
                        lRowFanCurves.kd5002 * Math.Pow(vectorP[intCounter].FlowCoefficient, 2.0d) +
                        lRowFanCurves.kd5003 * Math.Pow(vectorP[intCounter].FlowCoefficient, 3.0d) +
                        lRowFanCurves.kd5004 * Math.Pow(vectorP[intCounter].FlowCoefficient, 4.0d) +
                        lRowFanCurves.kd5005 * Math.Pow(vectorP[intCounter].FlowCoefficient, 5.0d);

                    if (vectorP[intCounter].LossA == 0.0d)
                        return new GetGraphDataSoundResponse(ErrorCode.NoResults);
                }
                else
                {
                    vectorP[intCounter].LossA =
                        lRowFanCurves.kd5A00 +
                        lRowFanCurves.kd5A01 * vectorP[intCounter].FlowCoefficient +
                        lRowFanCurves.kd5A02 * Math.Pow(vectorP[intCounter].FlowCoefficient, 2.0d) +
                        lRowFanCurves.kd5A03 * Math.Pow(vectorP[intCounter].FlowCoefficient, 3.0d) +
                        lRowFanCurves.kd5A04 * Math.Pow(vectorP[intCounter].FlowCoefficient, 4.0d) +
                        lRowFanCurves.kd5A05 * Math.Pow(vectorP[intCounter].FlowCoefficient, 5.0d);

                    if (vectorP[intCounter].LossA == 0.0d)
                        return new GetGraphDataSoundResponse(ErrorCode.NoResults);
                }

            }
            else if (args.SoundType == SoundType.Outlet)
            {
                // Outlet is chosen by Lw4PolydBA and writes LossC, which the drawing loop reads
                // instead of LossA.
                if (!lRowFanCurves.Lw4PolydBA)
                {
                    vectorP[intCounter].LossC =
                        lRowFanCurves.kdc000 +
                        lRowFanCurves.kdc001 * vectorP[intCounter].FlowCoefficient +
                        lRowFanCurves.kdc002 * Math.Pow(vectorP[intCounter].FlowCoefficient, 2.0d) +
                        lRowFanCurves.kdc003 * Math.Pow(vectorP[intCounter].FlowCoefficient, 3.0d) +
                        lRowFanCurves.kdc004 * Math.Pow(vectorP[intCounter].FlowCoefficient, 4.0d) +
                        lRowFanCurves.kdc005 * Math.Pow(vectorP[intCounter].FlowCoefficient, 5.0d);

                    // LossC is the field this branch wrote, so it is the one tested for the
                    // missing-data case.
                    if (vectorP[intCounter].LossC == 0.0d)
                        return new GetGraphDataSoundResponse(ErrorCode.NoResults);
                }
                else
                {
                    vectorP[intCounter].LossC =
                        lRowFanCurves.kdcA00 +
                        lRowFanCurves.kdcA01 * vectorP[intCounter].FlowCoefficient +
                        lRowFanCurves.kdcA02 * Math.Pow(vectorP[intCounter].FlowCoefficient, 2.0d) +
                        lRowFanCurves.kdcA03 * Math.Pow(vectorP[intCounter].FlowCoefficient, 3.0d) +
                        lRowFanCurves.kdcA04 * Math.Pow(vectorP[intCounter].FlowCoefficient, 4.0d) +
                        lRowFanCurves.kdcA05 * Math.Pow(vectorP[intCounter].FlowCoefficient, 5.0d);

                    if (vectorP[intCounter].LossC == 0.0d)
                        return new GetGraphDataSoundResponse(ErrorCode.NoResults);
                }
            }
            else
                throw new NotSupportedException();

            double dblDelta;
            // Lab B with a free outlet samples up to PhiMaxChart and every other combination up to
            // PhiMax; dividing by 99 gives 100 points with both ends included. For example, PhiMin
            // 0.10 and PhiMax 0.50 give a step of about 0.00404, and point 100 lands on 0.50 up to
            // rounding. A null LaboratoryInstallation throws here and is reported through the
            // catch block.
            if (lRowFanCurves.LaboratoryInstallation.Equals("B") && args.OutletType == OutletType.Free)
                dblDelta = (lRowFanCurves.PhiMaxChart - lRowFanCurves.PhiMin) / 99d;
            else
                dblDelta = (lRowFanCurves.PhiMax - lRowFanCurves.PhiMin) / 99d;

            // Runs after the range choice, so a positive PhiMaxChartBocc value for the requested
            // Atex type overrides that choice whatever the lab and outlet are. A zero or negative
            // value, or any other Atex type, keeps the step computed above.
            switch (args.AtexType)
            {
                case AtexType.Type1:
                    if (lRowFanCurves.PhiMaxChartBocc1 > 0)
                        dblDelta = (lRowFanCurves.PhiMaxChartBocc1 - lRowFanCurves.PhiMin) / 99d;
                    break;
                case AtexType.Type2:
                    if (lRowFanCurves.PhiMaxChartBocc2 > 0)
                        dblDelta = (lRowFanCurves.PhiMaxChartBocc2 - lRowFanCurves.PhiMin) / 99d;
                    break;
                case AtexType.Type3:
                    if (lRowFanCurves.PhiMaxChartBocc3 > 0)
                        dblDelta = (lRowFanCurves.PhiMaxChartBocc3 - lRowFanCurves.PhiMin) / 99d;
                    break;
            }

            // dblPhi keeps adding the step from point 1, so the flow coefficients rise in order from
            // PhiMin.
            for (intCounter = 2L; intCounter <= 100L; intCounter++)			// Punto 2 .. 100
            {
                // The step is added repeatedly rather than multiplied by the index, so rounding
                // can build up slightly by point 100.
                dblPhi = dblPhi + dblDelta;
                vectorP[intCounter].FlowCoefficient = dblPhi;
                vectorP[intCounter].PressureCoefficient =
                    lRowFanCurves.kpsi00 +
                    lRowFanCurves.kpsi01 * vectorP[intCounter].FlowCoefficient +
                    lRowFanCurves.kpsi02 * Math.Pow(vectorP[intCounter].FlowCoefficient, 2.0d) +
                    lRowFanCurves.kpsi03 * Math.Pow(vectorP[intCounter].FlowCoefficient, 3.0d) +
                    lRowFanCurves.kpsi04 * Math.Pow(vectorP[intCounter].FlowCoefficient, 4.0d) +
                    lRowFanCurves.kpsi05 * Math.Pow(vectorP[intCounter].FlowCoefficient, 5.0d);
                // Losses for points 2..100 use the same flag and coefficient choice as point 1,
                // but a zero result is not rejected here.
                if (args.SoundType == SoundType.Inlet)
                {
                    if (!lRowFanCurves.Lw7PolydBA)
                    {
                        vectorP[intCounter].LossA =
                            lRowFanCurves.kdb000 +
                            lRowFanCurves.kdb001 * vectorP[intCounter].FlowCoefficient +
                            lRowFanCurves.kdb002 * Math.Pow(vectorP[intCounter].FlowCoefficient, 2.0d) +
                            lRowFanCurves.kdb003 * Math.Pow(vectorP[intCounter].FlowCoefficient, 3.0d) +
                            lRowFanCurves.kdb004 * Math.Pow(vectorP[intCounter].FlowCoefficient, 4.0d) +
                            lRowFanCurves.kdb005 * Math.Pow(vectorP[intCounter].FlowCoefficient, 5.0d);
                    }
                    else
                    {
                        vectorP[intCounter].LossA =
                            lRowFanCurves.kdbA00 +
                            lRowFanCurves.kdbA01 * vectorP[intCounter].FlowCoefficient +
                            lRowFanCurves.kdbA02 * Math.Pow(vectorP[intCounter].FlowCoefficient, 2.0d) +
                            lRowFanCurves.kdbA03 * Math.Pow(vectorP[intCounter].FlowCoefficient, 3.0d) +
                            lRowFanCurves.kdbA04 * Math.Pow(vectorP[intCounter].FlowCoefficient, 4.0d) +
                            lRowFanCurves.kdbA05 * Math.Pow(vectorP[intCounter].FlowCoefficient, 5.0d);
                    }
                }
                else if (args.SoundType == SoundType.InletLw5)
                {
                    if (!lRowFanCurves.Lw5PolydBA)
                    {
                        vectorP[intCounter].LossA =
                            lRowFanCurves.kd5000 +
                            lRowFanCurves.kd5001 * vectorP[intCounter].FlowCoefficient +
                            lRowFanCurves.kd5002 * Math.Pow(vectorP[intCounter].FlowCoefficient, 2.0d) +
                            lRowFanCurves.kd5003 * Math.Pow(vectorP[intCounter].FlowCoefficient, 3.0d) +
                            lRowFanCurves.kd5004 * Math.Pow(vectorP[intCounter].FlowCoefficient, 4.0d) +
                            lRowFanCurves.kd5005 * Math.Pow(vectorP[intCounter].FlowCoefficient, 5.0d);
                    }
                    else
                    {
                        vectorP[intCounter].LossA =
                            lRowFanCurves.kd5A00 +
                            lRowFanCurves.kd5A01 * vectorP[intCounter].FlowCoefficient +
                            lRowFanCurves.kd5A02 * Math.Pow(vectorP[intCounter].FlowCoefficient, 2.0d) +
                            lRowFanCurves.kd5A03 * Math.Pow(vectorP[intCounter].FlowCoefficient, 3.0d) +
                            lRowFanCurves.kd5A04 * Math.Pow(vectorP[intCounter].FlowCoefficient, 4.0d) +
                            lRowFanCurves.kd5A05 * Math.Pow(vectorP[intCounter].FlowCoefficient, 5.0d);
                    }
                }
                else if (args.SoundType == SoundType.Outlet)
                {
                    if (!lRowFanCurves.Lw4PolydBA)
                    {
                        vectorP[intCounter].LossC =
                            lRowFanCurves.kdc000 +
                            lRowFanCurves.kdc001 * vectorP[intCounter].FlowCoefficient +
                            lRowFanCurves.kdc002 * Math.Pow(vectorP[intCounter].FlowCoefficient, 2.0d) +
                            lRowFanCurves.kdc003 * Math.Pow(vectorP[intCounter].FlowCoefficient, 3.0d) +
                            lRowFanCurves.kdc004 * Math.Pow(vectorP[intCounter].FlowCoefficient, 4.0d) +
                            lRowFanCurves.kdc005 * Math.Pow(vectorP[intCounter].FlowCoefficient, 5.0d);
                    }
                    else
                    {
                        vectorP[intCounter].LossC =
                            lRowFanCurves.kdcA00 +
                            lRowFanCurves.kdcA01 * vectorP[intCounter].FlowCoefficient +
                            lRowFanCurves.kdcA02 * Math.Pow(vectorP[intCounter].FlowCoefficient, 2.0d) +
                            lRowFanCurves.kdcA03 * Math.Pow(vectorP[intCounter].FlowCoefficient, 3.0d) +
                            lRowFanCurves.kdcA04 * Math.Pow(vectorP[intCounter].FlowCoefficient, 4.0d) +
                            lRowFanCurves.kdcA05 * Math.Pow(vectorP[intCounter].FlowCoefficient, 5.0d);
                    }
                }
                else
                    throw new NotSupportedException();

                // Uses the same scaled keta polynomial as point 1.
                vectorP[intCounter].Efficiency =
                    lRowFanCurves.CoefficientKoe2 * (
                        lRowFanCurves.keta00 +
                        lRowFanCurves.keta01 * vectorP[intCounter].FlowCoefficient +
                        lRowFanCurves.keta02 * Math.Pow(vectorP[intCounter].FlowCoefficient, 2.0d) +
                        lRowFanCurves.keta03 * Math.Pow(vectorP[intCounter].FlowCoefficient, 3.0d) +
                        lRowFanCurves.keta04 * Math.Pow(vectorP[intCounter].FlowCoefficient, 4.0d) +
                        lRowFanCurves.keta05 * Math.Pow(vectorP[intCounter].FlowCoefficient, 5.0d));
            }

            double dblPeripheralSpeed;
            // These arrays are sized 102 and indexed from 1 like vectorP, and Volume and Pressure
            // are indexed as [curve, point]. CurveNum.Sound must therefore stay at most 101, or
            // the indexing throws and the catch turns the error into GetGraphDataSoundError.
            var dblSoundLevel = new double[102];
            double[,] Volume = new double[102, 102];
            double[,] Pressure = new double[102, 102];

            // Derives the dB flag from the same PolydBA flags as the loss polynomials, so it
            // describes the LossA/LossC values actually used: true means the non-A coefficient set
            // was chosen.
            if (args.SoundType == SoundType.Inlet)
            {
                if (!lRowFanCurves.Lw7PolydBA)
                    boolisDB = true;
                else
                    boolisDB = false;
            }
            else if (args.SoundType == SoundType.InletLw5)
            {
                if (!lRowFanCurves.Lw5PolydBA)
                    boolisDB = true;
                else
                    boolisDB = false;
            }
            else if (args.SoundType == SoundType.Outlet)
            {
                if (!lRowFanCurves.Lw4PolydBA)
                    boolisDB = true;
                else
                    boolisDB = false;
            }
            else
                throw new InvalidOperationException();

            long intCurves = CurveNum.Sound;
            for (intCounter = 1L; intCounter <= intCurves; intCounter++)
            {
                // The level of curve k is 60 + 2·(k−1), so curve 1 is 60 and curve 5 is 68.
                dblSoundLevel[intCounter] = (intCounter - 1L) * 2L + 60L;
                // Each SafeArray is created with its level before its X and Y entries are filled
                // at index z−1.
                arrCollect.Collection[intCounter - 1L] = new SafeArray(dblSoundLevel[intCounter]);
                for (long z = 1L; z <= 100L; z++)
                {
                    // The speed solves the loss model for this level. Because exp(c·ln D) equals
                    // D^c, it is (exp(2.3025851·(level − loss)) · D^(c1 − c2))^(1/c1), with D in
                    // metres. For example, a level equal to the loss and c1 equal to c2 make the
                    // exponent 0, so the speed is 1 m/s. When c1 is positive, a higher level gives
                    // a higher speed.
                    if (args.SoundType == SoundType.Inlet || args.SoundType == SoundType.InletLw5)
                    {
                        // A zero loss gives dblPeripheralSpeed 0, which puts the point at zero volume and
                        // pressure and, unless the minimum speed is 0, outside the tested range.
                        if (vectorP[z].LossA == 0.0d)
                            dblPeripheralSpeed = 0.0d;
                        else
                            dblPeripheralSpeed = Math.Pow(Math.Exp(2.3025851d * (dblSoundLevel[intCounter] - vectorP[z].LossA) + (lRowFanCurves.SoundCoefficient1 - lRowFanCurves.SoundCoefficient2) * Math.Log(lRowFanCurves.Diameter / 1000.0d)), 1.0d / lRowFanCurves.SoundCoefficient1);
                    }
                    else
                    {
                        // Outlet uses the same formula with LossC.
                        if (vectorP[z].LossC == 0.0d)
                            dblPeripheralSpeed = 0.0d;
                        else
                            dblPeripheralSpeed = Math.Pow(Math.Exp(2.3025851d * (dblSoundLevel[intCounter] - vectorP[z].LossC) + (lRowFanCurves.SoundCoefficient1 - lRowFanCurves.SoundCoefficient2) * Math.Log(lRowFanCurves.Diameter / 1000.0d)), 1.0d / lRowFanCurves.SoundCoefficient1);
                    }

                    // Volume is built from the flow coefficient, the impeller area from the
                    // diameter in metres, and dblPeripheralSpeed, and then scaled by
                    // CoefficientKoe1 and divided by CoefficientCurve.
                    Volume[intCounter, z] = 1.0d / lRowFanCurves.CoefficientCurve * 1800d * vectorP[z].FlowCoefficient * Math.PI * Math.Pow(lRowFanCurves.Diameter / 1000.0d, 2.0d) * dblPeripheralSpeed * lRowFanCurves.CoefficientKoe1;
                    // Pressure is ψ·(ρ/2)·u²·Koe1²; for example ψ 1.0, density 1.2, speed 30 m/s
                    // and Koe1 1 give 540.
                    Pressure[intCounter, z] = vectorP[z].PressureCoefficient * (lDensity / 2.0d) * Math.Pow(dblPeripheralSpeed, 2.0d) * Math.Pow(lRowFanCurves.CoefficientKoe1, 2.0d);

                    // Two dynamic pressures are kept. dynamicPressure goes only to CalculateAtex,
                    // while pressureDynamic drives the free-outlet correction and the static
                    // subtraction.
                    double dynamicPressure = 0d;
                    double pressureDynamic;
                    // When CurvesType is true, pressureDynamic stays 0, so neither the outlet
                    // correction nor the static subtraction changes the pressure. dynamicPressure
                    // is computed only when AxialWidth is non-zero and stays 0 otherwise.
                    if (lRowFanCurves.CurvesType)
                    {
                        pressureDynamic = 0;
                        if (lRowFanCurves.AxialWidth != 0)
                        {
                            double diameter;
                            // A non-zero ExternalDiameter takes precedence over Diameter for the
                            // annular area.
                            if (lRowFanCurves.ExternalDiameter != 0)
                            {
                                diameter = lRowFanCurves.ExternalDiameter;
                            }
                            else
                            {
                                diameter = lRowFanCurves.Diameter;
                            }
                            // Dividing the volume by 3600 turns a per-hour volume into a
                            // per-second one, which is then divided by the annular area
                            // π·diameter·axial width, with both lengths converted to metres.
                            double velocity = Volume[intCounter, z] / 3600 / (diameter / 1000 * (Math.PI) * lRowFanCurves.AxialWidth / 1000);
                            dynamicPressure = lDensity / 2 * velocity * velocity;
                        }

                    }
                    else
                    {
                        // The rectangular outlet section is height × width in metres. For example,
                        // 500 × 400 mm is 0.2 m², so a volume of 3600 gives 5 m/s and, at density
                        // 1.2, 15 Pa. The division is floating-point, so a zero dimension yields
                        // Infinity rather than an exception.
                        double section = lRowFanCurves.OutletHeight / 1000.0d;
                        section *= lRowFanCurves.OutletWidth / 1000.0d;
                        double velocity = Volume[intCounter, z] / 3600 / section;
                        pressureDynamic = 0.5d * lDensity * Math.Pow(velocity, 2.0d);
                        dynamicPressure = pressureDynamic;
                    }

                    // Only lab A with a ducted outlet, or lab B with a free outlet, gets the
                    // outlet correction.
                    if ((lRowFanCurves.LaboratoryInstallation.Equals("A") && args.OutletType == OutletType.Ducted) ||
                    (lRowFanCurves.LaboratoryInstallation.Equals("B") && (args.OutletType == OutletType.Free)))
                    {
                        // The weight grows from 0 at PhiMin to FreeOutletCoefficient at PhiMax
                        // when the exponent is positive; halfway with exponent 2 and coefficient
                        // 0.8 it is 0.2. The fraction uses PhiMax even when the sampling ran to a
                        // different upper bound, so it can exceed 1.
                        double peff = lRowFanCurves.FreeOutletCoefficient * Math.Pow((vectorP[z].FlowCoefficient - lRowFanCurves.PhiMin) / (lRowFanCurves.PhiMax - lRowFanCurves.PhiMin), lRowFanCurves.ExponentCoefficient);
                        Pressure[intCounter, z] = Pressure[intCounter, z] + pressureDynamic * peff;
                    }

                    // The order matters: the outlet correction is applied before the Atex
                    // adjustment, and the static subtraction comes after it.
                    Pressure[intCounter, z] = FanCalculator.CalculateAtex(lRowFanCurves, Pressure[intCounter, z], dynamicPressure, vectorP[z].FlowCoefficient, args.AtexType);

                    if (args.PressureType == PressureType.Static)
                    {
                        // Static pressure is the result minus pressureDynamic, which is 0 for
                        // CurvesType curves.
                        Pressure[intCounter, z] = Pressure[intCounter, z] - pressureDynamic;
                    }

                    // A point forced to speed 0 falls outside this window unless dblMinSpeed is
                    // also 0.
                    if (dblPeripheralSpeed >= dblMinSpeed && dblPeripheralSpeed <= dblMaxSpeed)
                    {
                        arrCollect.Collection[intCounter - 1L].X[z - 1L] = Volume[intCounter, z];
                        arrCollect.Collection[intCounter - 1L].Y[z - 1L] = Pressure[intCounter, z];
                    }
                    else
                    {
                        // The sentinel keeps the point at its position, so index z−1 still matches
                        // flow point z.
                        arrCollect.Collection[intCounter - 1L].X[z - 1L] = -9999.0d;
                        arrCollect.Collection[intCounter - 1L].Y[z - 1L] = -9999.0d;
                    }
                }
            }

            // Only the first and last points of curve 1 (60) are checked; if both volumes are
            // zero, the whole result is treated as empty.
            if (Volume[1, 1] == 0.0d && Volume[1, 100] == 0.0d)
                return new GetGraphDataSoundResponse(ErrorCode.NoResults);

            output.isDB = boolisDB;
            output.Data = arrCollect;
        }
        catch (Exception)
        {
            // The exception itself is dropped, and only the error code reaches the caller.
            return new GetGraphDataSoundResponse(ErrorCode.GetGraphDataSoundError);
        }
        // Reached only when the try block finished without an early return, so output has been
        // filled.
        return new GetGraphDataSoundResponse(output);
    }

    #endregion
}
