/*
 * Builds constant-power curves for one fan, looked up by its code. It first samples 100 points of
 * the fan's dimensionless characteristic from polynomial fits. Then, for each motor rating in a
 * fixed table, it solves at each point for the peripheral speed at which the fan absorbs that
 * power. Each point becomes a flow and pressure pair, adjusted for outlet or inlet dynamic
 * pressure, the ATEX calculation and the requested pressure type. Points whose speed falls outside
 * the fan's RPM range are written as -9999, so every curve keeps 100 slots. Any exception returns
 * an error response and no partial curves.
 */
using System;
using System.Linq;
using BlackBox4Library;

internal class PowerGraphBuilder
{
#pragma warning disable CA1859
    /// <summary>
    /// Returns NoResults when the code matches no fan row or the fan lacks coefficients for the
    /// requested ATEX type. Otherwise it returns a response holding one curve per rating in
    /// motorPowers. The data set is only read here.
    /// </summary>
    public static GetGraphDataPowerResponse GetGraphDataPower(ref BBDataSet data, GetGraphDataPowerArgs args)
    {
        long index, point;
        double peripheralSpeed;
        
        // Flow and pressure for a curve index and point are stored flat at index * 102 + point.
        // With 102 * 102 slots, indices up to 101 and points up to 100 fit; for example, curve 3,
        // point 7 sits at 313.
        double[] flow = new double[10404];
        double[] motorPowers = new double[CurveNum.Power];
        long powerCount;
        double phi, phiStep, density, dynamicPressure, outletArea, outletVelocity;
        // Only slots 1 to 100 are filled and read, so slots 0 and 101 keep their default values.
        FanCoefficients[] coefficients = new FanCoefficients[102];
        SafeArrayCollection curves = new SafeArrayCollection(CurveNum.Power);
        double minSpeed, maxSpeed;
        double[] pressure = new double[10404];
        double unitFactor = 1;

        try
        {
            // Single quotes in the code are doubled so the value stays one literal inside the
            // DataTable filter expression. A null code searches for an empty one. Only the first
            // matching row is used.
            var results = (BBDataSet.FanDataRow[])data.FanData.Select(string.Format("FanCode='{0}'", (args.FanCode ?? string.Empty).Replace("'", "''")));
            if (results.Length == 0)
            {
                return new GetGraphDataPowerResponse(ErrorCode.NoResults);
            }
            var FanData1Row = results[0];

            if (!FanCalculator.HasAtexCoefficient(FanData1Row, args.AtexType))
            {
                return new GetGraphDataPowerResponse(ErrorCode.NoResults);
            }
            // Any factor other than exactly 1 selects the second rating table below.
            if (args.MotorUnit == MotorUnit.BHP)
            {
                unitFactor = 0.745699872;
            }
            else
            {
                unitFactor = 1;
            }

            // Diameter in millimetres is divided by 1000 and multiplied by the RPM limit and the
            // constant, giving the bounds that each computed peripheral speed must fall within for
            // its point to be kept.
            minSpeed = 0.05235987755982988 * (FanData1Row.Diameter / 1000d) * FanData1Row.MinRPM;
            maxSpeed = 0.05235987755982988 * (FanData1Row.Diameter / 1000d) * FanData1Row.ChartMaxRPM;
            density = args.Density;

            // The first point is evaluated at PhiMin before the step is known. The loop later adds
            // the step 99 times, so point 100 lands exactly on the chosen upper limit.
            index = 1;
            phi = FanData1Row.PhiMin;
            coefficients[index].FlowCoefficient = phi;
            // The pressure coefficient is a fifth-degree polynomial in phi. Efficiency uses its
            // own polynomial, scaled by CoefficientKoe2.
            coefficients[index].PressureCoefficient = FanData1Row.kpsi00 + FanData1Row.kpsi01 * coefficients[index].FlowCoefficient + FanData1Row.kpsi02 * Math.Pow(coefficients[index].FlowCoefficient, 2) + FanData1Row.kpsi03 * Math.Pow(coefficients[index].FlowCoefficient, 3) + FanData1Row.kpsi04 * Math.Pow(coefficients[index].FlowCoefficient, 4) + FanData1Row.kpsi05 * Math.Pow(coefficients[index].FlowCoefficient, 5);
            coefficients[index].Efficiency = FanData1Row.CoefficientKoe2 * (FanData1Row.keta00 + FanData1Row.keta01 * coefficients[index].FlowCoefficient + FanData1Row.keta02 * Math.Pow(coefficients[index].FlowCoefficient, 2) + FanData1Row.keta03 * Math.Pow(coefficients[index].FlowCoefficient, 3) + FanData1Row.keta04 * Math.Pow(coefficients[index].FlowCoefficient, 4) + FanData1Row.keta05 * Math.Pow(coefficients[index].FlowCoefficient, 5));
            // Lw7PolydBA selects the kdbA coefficient set instead of kdb0, and Lw4PolydBA likewise
            // selects kdcA over kdc0.
            if (!FanData1Row.Lw7PolydBA)
            {
                coefficients[index].LossA = FanData1Row.kdb000 + FanData1Row.kdb001 * coefficients[index].FlowCoefficient + FanData1Row.kdb002 * Math.Pow(coefficients[index].FlowCoefficient, 2) + FanData1Row.kdb003 * Math.Pow(coefficients[index].FlowCoefficient, 3) + FanData1Row.kdb004 * Math.Pow(coefficients[index].FlowCoefficient, 4) + FanData1Row.kdb005 * Math.Pow(coefficients[index].FlowCoefficient, 5);
            }
            else
            {
                coefficients[index].LossA = FanData1Row.kdbA00 + FanData1Row.kdbA01 * coefficients[index].FlowCoefficient + FanData1Row.kdbA02 * Math.Pow(coefficients[index].FlowCoefficient, 2) + FanData1Row.kdbA03 * Math.Pow(coefficients[index].FlowCoefficient, 3) + FanData1Row.kdbA04 * Math.Pow(coefficients[index].FlowCoefficient, 4) + FanData1Row.kdbA05 * Math.Pow(coefficients[index].FlowCoefficient, 5);
            }

            if (!FanData1Row.Lw4PolydBA)
            {
                coefficients[index].LossC = FanData1Row.kdc000 + FanData1Row.kdc001 * coefficients[index].FlowCoefficient + FanData1Row.kdc002 * Math.Pow(coefficients[index].FlowCoefficient, 2) + FanData1Row.kdc003 * Math.Pow(coefficients[index].FlowCoefficient, 3) + FanData1Row.kdc004 * Math.Pow(coefficients[index].FlowCoefficient, 4) + FanData1Row.kdc005 * Math.Pow(coefficients[index].FlowCoefficient, 5);
            }
            else
            {
                coefficients[index].LossC = FanData1Row.kdcA00 + FanData1Row.kdcA01 * coefficients[index].FlowCoefficient + FanData1Row.kdcA02 * Math.Pow(coefficients[index].FlowCoefficient, 2) + FanData1Row.kdcA03 * Math.Pow(coefficients[index].FlowCoefficient, 3) + FanData1Row.kdcA04 * Math.Pow(coefficients[index].FlowCoefficient, 4) + FanData1Row.kdcA05 * Math.Pow(coefficients[index].FlowCoefficient, 5);
            }

            // Sets the upper limit of phi: installation B with a free outlet plots up to
            // PhiMaxChart, otherwise up to PhiMax. For example, PhiMin 0.1 and PhiMax 0.4 give a
            // step of 0.3 / 99, about 0.00303. A null LaboratoryInstallation throws here and ends
            // in the error response.
            if (FanData1Row.LaboratoryInstallation.Equals("B") && args.OutletType == OutletType.Free)
            {
                phiStep = (FanData1Row.PhiMaxChart - FanData1Row.PhiMin) / 99;
            }
            else
            {
                phiStep = (FanData1Row.PhiMax - FanData1Row.PhiMin) / 99;
            }

            // For these three ATEX types, a positive chart limit replaces the step chosen above. A
            // zero or negative limit, or any other type, leaves that step unchanged.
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

            // Applies the same polynomials as for point 1 to points 2 to 100, each advanced by one
            // step.
            for (index = 2; index <= 100; index++)
            {
                phi = phi + phiStep;
                coefficients[index].FlowCoefficient = phi;
                coefficients[index].PressureCoefficient = FanData1Row.kpsi00 + FanData1Row.kpsi01 * coefficients[index].FlowCoefficient + FanData1Row.kpsi02 * Math.Pow(coefficients[index].FlowCoefficient, 2) + FanData1Row.kpsi03 * Math.Pow(coefficients[index].FlowCoefficient, 3) + FanData1Row.kpsi04 * Math.Pow(coefficients[index].FlowCoefficient, 4) + FanData1Row.kpsi05 * Math.Pow(coefficients[index].FlowCoefficient, 5);
                if (!FanData1Row.Lw7PolydBA)
                {
                    coefficients[index].LossA = FanData1Row.kdb000 + FanData1Row.kdb001 * coefficients[index].FlowCoefficient + FanData1Row.kdb002 * Math.Pow(coefficients[index].FlowCoefficient, 2) + FanData1Row.kdb003 * Math.Pow(coefficients[index].FlowCoefficient, 3) + FanData1Row.kdb004 * Math.Pow(coefficients[index].FlowCoefficient, 4) + FanData1Row.kdb005 * Math.Pow(coefficients[index].FlowCoefficient, 5);
                }
                else
                {
                    coefficients[index].LossA = FanData1Row.kdbA00 + FanData1Row.kdbA01 * coefficients[index].FlowCoefficient + FanData1Row.kdbA02 * Math.Pow(coefficients[index].FlowCoefficient, 2) + FanData1Row.kdbA03 * Math.Pow(coefficients[index].FlowCoefficient, 3) + FanData1Row.kdbA04 * Math.Pow(coefficients[index].FlowCoefficient, 4) + FanData1Row.kdbA05 * Math.Pow(coefficients[index].FlowCoefficient, 5);
                }

                if (!FanData1Row.Lw4PolydBA)
                {
                    coefficients[index].LossC = FanData1Row.kdc000 + FanData1Row.kdc001 * coefficients[index].FlowCoefficient + FanData1Row.kdc002 * Math.Pow(coefficients[index].FlowCoefficient, 2) + FanData1Row.kdc003 * Math.Pow(coefficients[index].FlowCoefficient, 3) + FanData1Row.kdc004 * Math.Pow(coefficients[index].FlowCoefficient, 4) + FanData1Row.kdc005 * Math.Pow(coefficients[index].FlowCoefficient, 5);
                }
                else
                {
                    coefficients[index].LossC = FanData1Row.kdcA00 + FanData1Row.kdcA01 * coefficients[index].FlowCoefficient + FanData1Row.kdcA02 * Math.Pow(coefficients[index].FlowCoefficient, 2) + FanData1Row.kdcA03 * Math.Pow(coefficients[index].FlowCoefficient, 3) + FanData1Row.kdcA04 * Math.Pow(coefficients[index].FlowCoefficient, 4) + FanData1Row.kdcA05 * Math.Pow(coefficients[index].FlowCoefficient, 5);
                }
                coefficients[index].Efficiency = FanData1Row.CoefficientKoe2 * (FanData1Row.keta00 + FanData1Row.keta01 * coefficients[index].FlowCoefficient + FanData1Row.keta02 * Math.Pow(coefficients[index].FlowCoefficient, 2) + FanData1Row.keta03 * Math.Pow(coefficients[index].FlowCoefficient, 3) + FanData1Row.keta04 * Math.Pow(coefficients[index].FlowCoefficient, 4) + FanData1Row.keta05 * Math.Pow(coefficients[index].FlowCoefficient, 5));
            }

            // Each entry of motorPowers becomes one curve, in table order.
            powerCount = CurveNum.Power;
            if (unitFactor == 1)
            {
                motorPowers[0] = 0.18;
                motorPowers[1] = 0.25;
                motorPowers[2] = 0.37;
                motorPowers[3] = 0.55;
                motorPowers[4] = 0.75;
                motorPowers[5] = 1.1;
                motorPowers[6] = 1.5;
                motorPowers[7] = 2.2;
                motorPowers[8] = 3;
                motorPowers[9] = 4;
                motorPowers[10] = 5.5;
                motorPowers[11] = 7.5;
                motorPowers[12] = 11;
                motorPowers[13] = 15;
                motorPowers[14] = 18.5;
                motorPowers[15] = 22;
                motorPowers[16] = 30;
                motorPowers[17] = 37;
                motorPowers[18] = 45;
                motorPowers[19] = 55;
                motorPowers[20] = 75;
                motorPowers[21] = 90;
                motorPowers[22] = 110;
                motorPowers[23] = 132;
                motorPowers[24] = 160;
                motorPowers[25] = 200;
                motorPowers[26] = 250;
            }
            else
            {
                motorPowers[1] = 0.25 * unitFactor;
                motorPowers[2] = 0.33 * unitFactor;
                motorPowers[3] = 0.5 * unitFactor;
                motorPowers[4] = 0.75 * unitFactor;
                motorPowers[5] = 1 * unitFactor;
                motorPowers[6] = 1.5 * unitFactor;
                motorPowers[7] = 2 * unitFactor;
                motorPowers[8] = 3 * unitFactor;
                motorPowers[9] = 5 * unitFactor;
                motorPowers[10] = 7.5 * unitFactor;
                motorPowers[11] = 10 * unitFactor;
                motorPowers[12] = 15 * unitFactor;
                motorPowers[13] = 20 * unitFactor;
                motorPowers[14] = 25 * unitFactor;
                motorPowers[15] = 30 * unitFactor;
                motorPowers[16] = 40 * unitFactor;
                motorPowers[17] = 50 * unitFactor;
                motorPowers[18] = 60 * unitFactor;
                motorPowers[19] = 75 * unitFactor;
                motorPowers[20] = 100 * unitFactor;
                motorPowers[21] = 125 * unitFactor;
                motorPowers[22] = 150 * unitFactor;
                motorPowers[23] = 175 * unitFactor;
                motorPowers[24] = 200 * unitFactor;
                motorPowers[25] = 250 * unitFactor;
                motorPowers[26] = 300 * unitFactor;
            }

            // Loop indices start at 1 to match the flat flow and pressure layout, while curve
            // slots and rating entries start at 0, hence index - 1 and point - 1.
            for (index = 1; index <= powerCount; index++)
            {
                curves.Collection[index - 1] = new SafeArray(motorPowers[index - 1]);
                for (point = 1; point <= 100; point++)
                {
                    // Solves the power balance for the cube of the peripheral speed. The rating
                    // times 1000 times efficiency is divided by phi, psi, density, pi, the squared
                    // diameter in metres and Koe1 cubed, then scaled by 4 and CoefficientCurve. A
                    // zero denominator does not throw for doubles; the resulting infinity or NaN
                    // fails the speed test below and becomes -9999.
                    peripheralSpeed = 4 * FanData1Row.CoefficientCurve * motorPowers[index - 1] * 1000 * coefficients[point].Efficiency / (coefficients[point].FlowCoefficient * coefficients[point].PressureCoefficient * density * Math.PI * Math.Pow(FanData1Row.Diameter / 1000d, 2) * Math.Pow(FanData1Row.CoefficientKoe1, 3));
                    // Math.Pow returns NaN for a negative base with a fractional exponent. A
                    // negative value is therefore cube-rooted by its magnitude and the sign
                    // restored, so -8 gives -2.
                    if (peripheralSpeed < 0)
                    {

                        peripheralSpeed = -Math.Pow(-peripheralSpeed, 1.0 / 3);
                    }
                    else
                    {
                        peripheralSpeed = Math.Pow(peripheralSpeed, 1.0 / 3);
                    }
                    // Flow is derived from phi, the squared diameter in metres, the speed and
                    // Koe1, multiplied by 1800 and divided by CoefficientCurve. The velocity steps
                    // below divide it by 3600.
                    flow[index * 102 + point] = 1 / FanData1Row.CoefficientCurve * 1800 * coefficients[point].FlowCoefficient * Math.PI * Math.Pow(FanData1Row.Diameter / 1000d, 2) * peripheralSpeed * FanData1Row.CoefficientKoe1;
                    // Pressure is psi times half the density times the speed squared, scaled by
                    // Koe1 squared.
                    pressure[index * 102 + point] = coefficients[point].PressureCoefficient * (density / 2) * Math.Pow(peripheralSpeed, 2) * Math.Pow(FanData1Row.CoefficientKoe1, 2);

                    // hv1 is the dynamic pressure handed to the ATEX calculation. It stays 0 when
                    // CurvesType is set but AxialWidth is 0.
                    double hv1 = 0;
                    if (FanData1Row.CurvesType)
                    {
                        // In this branch dynamicPressure stays 0, so the outlet correction and the
                        // static subtraction below leave pressure unchanged. Only hv1 carries the
                        // inlet term.
                        dynamicPressure = 0; // #FAN_16052017 Calcolo Boccaglio Ingresso Double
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
                            // Inlet velocity is flow / 3600 divided by the cylindrical area pi
                            // times diameter times axial width, both in metres. ExternalDiameter
                            // is used when it is nonzero.
                            double vin = flow[index * 102 + point] / 3600 / ((diametro / 1000) * Math.PI * (FanData1Row.AxialWidth / 1000d));
                            hv1 = density / 2 * vin * vin;
                        }
                    }
                    else
                    {
                        // The outlet area in square metres comes from the height and width in
                        // millimetres. Flow over that area gives a velocity, and half the density
                        // times its square gives the dynamic pressure.
                        outletArea = FanData1Row.OutletHeight / 1000d;
                        outletArea *= FanData1Row.OutletWidth / 1000d;
                        outletVelocity = flow[index * 102 + point] / 3600 / outletArea;
                        dynamicPressure = 0.5 * density * Math.Pow(outletVelocity, 2);
                        hv1 = dynamicPressure;
                    }
                    double outletCorrection = 0; // Assorbimento riduzione boccaglio ingresso
                    // Installation A with a ducted outlet, or B with a free outlet, adds a share
                    // of the dynamic pressure that grows with phi between PhiMin and PhiMax. For
                    // example, exponent 2 with phi halfway gives FreeOutletCoefficient times 0.25.
                    // At PhiMin the share is 0 for a positive exponent, and beyond PhiMax the
                    // ratio exceeds 1.
                    if ((FanData1Row.LaboratoryInstallation.Equals("A") && args.OutletType == OutletType.Ducted) || (FanData1Row.LaboratoryInstallation.Equals("B") && args.OutletType == OutletType.Free))
                    {
                        outletCorrection = FanData1Row.FreeOutletCoefficient * Math.Pow((coefficients[point].FlowCoefficient - FanData1Row.PhiMin) / (FanData1Row.PhiMax - FanData1Row.PhiMin), FanData1Row.ExponentCoefficient);
                        pressure[index * 102 + point] = pressure[index * 102 + point] + dynamicPressure * outletCorrection;
                    }

                    // The ATEX step runs after the outlet correction and before the static
                    // subtraction, so it receives the total pressure including that correction.
                    pressure[index * 102 + point] = FanCalculator.CalculateAtex(FanData1Row, pressure[index * 102 + point], hv1, coefficients[point].FlowCoefficient, args.AtexType);

                    // Static pressure is the total pressure minus the dynamic part computed above.
                    if (args.PressureType == PressureType.Static)
                    {
                        pressure[index * 102 + point] = pressure[index * 102 + point] - dynamicPressure;
                    }

                    // A point whose speed lies outside the RPM-derived bounds, or is NaN, keeps
                    // its slot but holds -9999 in both coordinates, so all curves stay aligned by
                    // point.
                    if (peripheralSpeed >= minSpeed && peripheralSpeed <= maxSpeed)
                    {
                        curves.Collection[index - 1].X[point - 1] = flow[index * 102 + point];
                        curves.Collection[index - 1].Y[point - 1] = pressure[index * 102 + point];
                    }
                    else
                    {
                        curves.Collection[index - 1].X[point - 1] = -9999;
                        curves.Collection[index - 1].Y[point - 1] = -9999;
                    }
                }
            }
        }
        catch (Exception)
        {
            // Any exception, including one from a null string field, discards the curves built so
            // far and reports GetGraphDataPowerError.
            return new GetGraphDataPowerResponse(ErrorCode.GetGraphDataPowerError);
        }



        // This line is reached only when every curve and point has been computed without an
        // exception.
        return new GetGraphDataPowerResponse(curves);
    }
}
