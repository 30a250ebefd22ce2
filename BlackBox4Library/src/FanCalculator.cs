/*
 * Selects fans for a requested flow, pressure and air density, and computes each fan's working
 * point, power, motor size and sound levels from polynomial curves and BBDataSet tables. GetFans
 * filters FanData rows and hands each one to GetFan. GetFan checks the series, ATEX and
 * installation rules, brackets the speed range from the flow-coefficient limits, then bisects on
 * rpm until the corrected pressure meets the target. Pressure and efficiency pass through
 * CalculateAtex and then OtherInstallationCorrection in the same order everywhere. Results then go
 * through CalculateMotorPower, the optional sound steps and MarkMaxEfficiency, while
 * GetEtaReference reruns CalculateWorkingPoint for the laboratory outlet type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

/// <summary>
/// Holds no fields: every method is static and works only on its arguments, the BBDataSet tables
/// and the Constants values. State passes between steps only through the GetFanOutputData
/// structure, which each later step reads after an earlier one has filled it.
/// </summary>
internal class FanCalculator
{
    /// <summary>
    /// Returns the velocity pressure ρ/2·v². Complete-curve fans (CurvesType true) take v from the
    /// flow through the inlet ring of circumference π·Da and axial width b, both in mm. Other fans
    /// take v at the outlet from CalculateVelocity. Example: 3600 m³/h is 1 m³/s; Da 500 mm and b
    /// 100 mm give 0.157 m², so v ≈ 6.37 m/s, and density 1.2 gives about 24.3. A complete-curve
    /// fan with AxialWidth 0 returns 0.
    /// </summary>
    private static double CalculateDynamicPressure(ref BlackBox4Library.GetFansArgs args, BlackBox4Library.BBDataSet.FanDataRow fan)
    {
        bool curvesType;
        double pressure;
        double Vac;
        double outletSpeed;
        curvesType = fan.CurvesType;
        _ = fan.OutletHeight;
        _ = fan.OutletWidth;
        if (curvesType)
        {
            // curva COMPLETA
            pressure = 0d;

            // calcolo solo se la ventola ha la giranda
            if (fan.AxialWidth != 0)
            {
                // se esiste il diametro esterno lo utilizzo altrimenti uso il diametro
                double Da;
                if (fan.ExternalDiameter != 0)
                {
                    Da = fan.ExternalDiameter;
                }
                else
                {
                    Da = fan.Diameter;
                }
                // Volume is in m³/h, so dividing by 3600 gives m³/s. Both lengths are in mm, hence
                // the two /1000 factors. The divisor is the side area of a cylinder of diameter Da
                // and length b.
                Vac = args.Volume / 3600d / (Da / 1000d * Math.PI * fan.AxialWidth / 1000d);
                pressure = args.Density / 2d * Vac * Vac;
            }
        }
        else
        {
            // For non-complete curves the outlet velocity comes from the outlet opening, so the
            // result depends on OutletHeight and OutletWidth rather than on the impeller geometry.
            outletSpeed = CalculateVelocity(args, fan);
            pressure = args.Density / 2d * outletSpeed * outletSpeed;
        }

        return pressure;
    }

    /// <summary>
    /// Evaluates the fan pressure at one given speed and flow coefficient; GetFan and
    /// CalculateWorkingPoint use it only for the two ends of the rpm bracket. It builds psi from
    /// the kpsi polynomial and scales it by ρ/2·u²·koe1². It then applies the ATEX and installation
    /// corrections, with the dynamic pressure as their base. No system-effect term is added here,
    /// whereas the bisection loops add one before their corrections.
    /// </summary>
    private static double CalculatePressure(ref BlackBox4Library.GetFansArgs args, BlackBox4Library.BBDataSet.FanDataRow fan, double rpm, double phi, BlackBox4Library.AtexType atexType)
    {
        double diam;
        bool tipoCurva;
        double k00;
        double k01;
        double k02;
        double k03;
        double k04;
        double k05;
        double koe1;
        double uPunto;
        double pressure;
        double dynamicPressure;
        // Diameter is stored in mm; dividing by 1000 gives metres for the tip-speed formula.
        diam = fan.Diameter / 1000d;
        tipoCurva = fan.CurvesType;
        k00 = fan.kpsi00;
        k01 = fan.kpsi01;
        k02 = fan.kpsi02;
        k03 = fan.kpsi03;
        k04 = fan.kpsi04;
        k05 = fan.kpsi05;
        koe1 = fan.CoefficientKoe1;

        // Tip speed u = π·D·n/60 in m/s. Example: D 0.5 m at 1450 rpm gives about 37.96 m/s, and
        // the pressure grows with u², so doubling the speed quadruples it.
        uPunto = Math.PI * diam * rpm / 60d;
        pressure = Poly5(k00, k01, k02, k03, k04, k05, phi) * args.Density / 2d * Math.Pow(uPunto, 2d) * Math.Pow(koe1, 2d);
        dynamicPressure = CalculateDynamicPressure(ref args, fan);
        // The ATEX allowance is added before the installation allowance, and both are added before
        // the dynamic pressure is taken off. This matches the sequence inside the bisection loops,
        // so the bracket ends and the loop measure the same quantity.
        pressure = CalculateAtex(fan, pressure, dynamicPressure, phi, atexType);
        pressure = OtherInstallationCorrection(ref args, fan, pressure, dynamicPressure, phi);
        // Only non-complete curves asked for static pressure lose the dynamic pressure. Complete
        // curves are compared as they are, and total requests keep the full value, so the result
        // is directly comparable with args.Pressure.
        if (!tipoCurva & args.PressureType != BlackBox4Library.PressureType.Total)
            pressure -= dynamicPressure;
        return pressure;
    }

    /// <summary>
    /// Derives the start-up figures and the motor sizing from output.WorkingPower, so it must run
    /// after the working point has been written to output. Power and pressures scale linearly with
    /// density, so start-up values multiply by DensityStart/Density. The larger of running and
    /// start-up power goes to GetSuggestedMotorPower. Output is updated only when that call
    /// succeeds; on failure output keeps its earlier values.
    /// </summary>
    private static BlackBox4Library.ErrorCode CalculateMotorPower(BlackBox4Library.GetFansArgs args, BlackBox4Library.BBDataSet.FanDataRow fan, ref BlackBox4Library.GetFanOutputData output, ref BlackBox4Library.BBDataSet data)
    {
        double powerStart;
        double suggestedPower = 0d;
        double theoreticalPower;

        // Example: WorkingPower 10 kW with DensityStart 1.3 and Density 1.2 gives 10.83 kW at
        // start-up, which is larger and therefore becomes the power to size. With a lighter
        // start-up density the running power is sized instead.
        powerStart = args.DensityStart / args.Density * output.WorkingPower;

        if (powerStart > output.WorkingPower)
        {
            theoreticalPower = powerStart;
        }
        else
        {
            theoreticalPower = output.WorkingPower;
        }

        // Both powers are passed by ref. suggestedPower comes back as the sized power times the
        // SafetyPower coefficient, and theoreticalPower comes back as the rating picked from the
        // ladder. Example: 10.83 kW with a coefficient of 1.15 gives 12.46 kW, and the ladder then
        // sets theoreticalPower to 15 kW.
        BlackBox4Library.ErrorCode suggestResult = GetSuggestedMotorPower(fan.SerieCode, ref data, ref suggestedPower, ref theoreticalPower, fan.DefaultTransmissionType, fan.GroupPowerCoeff);
        if (suggestResult != BlackBox4Library.ErrorCode.NoErrors)
        {
            return suggestResult;
        }
        // Start-up pressures scale with the same density ratio as the start-up power.
        output.WorkingPowerStart = powerStart;
        output.TotalPressureStart = output.WorkingTotalPressure * args.DensityStart / args.Density;
        output.StaticPressureStart = output.WorkingStaticPressure * args.DensityStart / args.Density;
        // After the call theoreticalPower holds the ladder rating, so that value is what
        // MinimumTheoreticalMotorPower stores. MinimumMotorPower stores the coefficient-scaled
        // power.
        output.MinimumTheoreticalMotorPower = theoreticalPower;
        output.MinimumMotorPower = suggestedPower;

        return BlackBox4Library.ErrorCode.NoErrors;
    }

    /// <summary>
    /// On entry motorPower is the power to size. On exit safetyPower is that power times the first
    /// matching SafetyPower coefficient, or unchanged when no row matches, and motorPower is the
    /// smallest rating on the ladder that is not below safetyPower. The lookup matches series,
    /// coupling ('T' when transmissionType is "T", otherwise 'D'), product group and the half-open
    /// band MinLimit ≤ p &lt; MaxLimit. Any exception during filtering returns PowerSuggestedError.
    /// </summary>
    private static BlackBox4Library.ErrorCode GetSuggestedMotorPower(string serieCode, ref BlackBox4Library.BBDataSet data, ref double safetyPower, ref double motorPower, string transmissionType, string groupPowerCoeff)
    {
        BlackBox4Library.BBDataSet.SafetyPowerRow[] safetyRows;
        // Set before the lookup, so a missing SafetyPower row acts as a coefficient of 1 and an
        // exception still leaves safetyPower defined.
        safetyPower = motorPower;

        try
        {
            string selector;
            if (transmissionType.Equals("T"))
            {
                // The power is written with six decimals in the current culture, and the whole
                // string then goes through DecimalFormatter.FormatDecimals before DataTable.Select
                // parses it. The two selectors differ only in the coupling letter and a trailing
                // space.
                selector = string.Format("SerieCode='{0}' AND Coupling='{1}' AND MinLimit<={2:0.000000} AND MaxLimit>{2:0.000000} AND GroupPowerCoeff = '{3}' ", serieCode, "T", motorPower, groupPowerCoeff);
            }
            else
            {
                selector = string.Format("SerieCode='{0}' AND Coupling='{1}' AND MinLimit<={2:0.000000} AND MaxLimit>{2:0.000000} AND GroupPowerCoeff = '{3}'", serieCode, "D", motorPower, groupPowerCoeff);
            }

            selector = DecimalFormatter.FormatDecimals(selector);
            // Select on the typed table returns typed rows, so the cast gives SafetyPowerRow
            // objects; an empty match is a zero-length array, not null.
            safetyRows = (BlackBox4Library.BBDataSet.SafetyPowerRow[])data.SafetyPower.Select(selector);
            // When the product group has no band for this power, the same query is retried with
            // group "-". A group that is already "-" is not queried twice.
            if (safetyRows.Length == 0 && !groupPowerCoeff.Equals("-"))
            {
                // Se il gruppo prodotto non è presente riferimento al gruppo -
                if (transmissionType.Equals("T"))
                {
                    selector = string.Format("SerieCode='{0}' AND Coupling='{1}' AND MinLimit<={2:0.000000} AND MaxLimit>{2:0.000000} AND GroupPowerCoeff = '{3}' ", serieCode, "T", motorPower, "-");
                }
                else
                {
                    selector = string.Format("SerieCode='{0}' AND Coupling='{1}' AND MinLimit<={2:0.000000} AND MaxLimit>{2:0.000000} AND GroupPowerCoeff = '{3}'", serieCode, "D", motorPower, "-");
                }

                selector = DecimalFormatter.FormatDecimals(selector);
                safetyRows = (BlackBox4Library.BBDataSet.SafetyPowerRow[])data.SafetyPower.Select(selector);
            }

            // Only the first row is used when several bands overlap, in the order Select returns
            // them without a sort expression.
            if (safetyRows.Length != 0)
                safetyPower = safetyRows[0].Coefficient * motorPower;
        }
        catch (Exception)
        {
            return BlackBox4Library.ErrorCode.PowerSuggestedError;
        }

        // Each test below overwrites motorPower when safetyPower fits, and the ratings run from
        // large to small, so the last true test wins. Example: 12.46 passes every test from 630
        // down to 15 but fails 11, so motorPower ends at 15. Above 630 no test is true and
        // motorPower keeps the value it came in with.
        if (!Constants.MotorUSA)
        {
            if (safetyPower <= 630d)
                motorPower = 630d;
            if (safetyPower <= 560d)
                motorPower = 560d;
            if (safetyPower <= 500d)
                motorPower = 500d;
            if (safetyPower <= 425d)
                motorPower = 425d;
            if (safetyPower <= 355d)
                motorPower = 355d;
            if (safetyPower <= 300d)
                motorPower = 300d;
            if (safetyPower <= 250d)
                motorPower = 250d;
            if (safetyPower <= 200d)
                motorPower = 200d;
            if (safetyPower <= 160d)
                motorPower = 160d;
            if (safetyPower <= 132d)
                motorPower = 132d;
            if (safetyPower <= 110d)
                motorPower = 110d;
            if (safetyPower <= 90d)
                motorPower = 90d;
            if (safetyPower <= 75d)
                motorPower = 75d;
            if (safetyPower <= 55d)
                motorPower = 55d;
            if (safetyPower <= 45d)
                motorPower = 45d;
            if (safetyPower <= 37d)
                motorPower = 37d;
            if (safetyPower <= 30d)
                motorPower = 30d;
            if (safetyPower <= 22d)
                motorPower = 22d;
            if (safetyPower <= 18.5)
                motorPower = 18.5;
            if (safetyPower <= 15d)
                motorPower = 15d;
            if (safetyPower <= 11d)
                motorPower = 11d;
            if (safetyPower <= 7.5)
                motorPower = 7.5;
            if (safetyPower <= 5.5)
                motorPower = 5.5;
            if (safetyPower <= 4d)
                motorPower = 4d;
            if (safetyPower <= 3d)
                motorPower = 3d;
            if (safetyPower <= 2.2d)
                motorPower = 2.2d;
            if (safetyPower <= 1.5)
                motorPower = 1.5;
            if (safetyPower <= 1.1)
                motorPower = 1.1;
            if (safetyPower <= 0.75)
                motorPower = 0.75;
            if (safetyPower <= 0.55)
                motorPower = 0.55;
            if (safetyPower <= 0.37)
                motorPower = 0.37;
            if (safetyPower <= 0.25)
                motorPower = 0.25;
            if (safetyPower <= 0.18)
                motorPower = 0.18;
        }
        else
        {
            // scelta motori
            double cte;
            // 0.745699872 is the number of kW in one mechanical horsepower, so safetyPower/cte is
            // the power in hp and each chosen rating is converted back to kW. Example: 12.46 kW is
            // about 16.7 hp, the ladder stops at 20 hp, and motorPower becomes about 14.91 kW.
            // Above 300 hp motorPower is left unchanged.
            cte = 0.745699872;

            if (safetyPower / cte <= 300d)
                motorPower = 300d * cte;
            if (safetyPower / cte <= 250d)
                motorPower = 250d * cte;
            if (safetyPower / cte <= 200d)
                motorPower = 200d * cte;
            if (safetyPower / cte <= 175d)
                motorPower = 175d * cte;
            if (safetyPower / cte <= 150d)
                motorPower = 150d * cte;
            if (safetyPower / cte <= 125d)
                motorPower = 125d * cte;
            if (safetyPower / cte <= 100d)
                motorPower = 100d * cte;
            if (safetyPower / cte <= 75d)
                motorPower = 75d * cte;
            if (safetyPower / cte <= 60d)
                motorPower = 60d * cte;
            if (safetyPower / cte <= 50d)
                motorPower = 50d * cte;
            if (safetyPower / cte <= 40d)
                motorPower = 40d * cte;
            if (safetyPower / cte <= 30d)
                motorPower = 30d * cte;
            if (safetyPower / cte <= 25d)
                motorPower = 25d * cte;
            if (safetyPower / cte <= 20d)
                motorPower = 20d * cte;
            if (safetyPower / cte <= 15d)
                motorPower = 15d * cte;
            if (safetyPower / cte <= 10d)
                motorPower = 10d * cte;
            if (safetyPower / cte <= 7.5)
                motorPower = 7.5 * cte;
            if (safetyPower / cte <= 5d)
                motorPower = 5d * cte;
            if (safetyPower / cte <= 3d)
                motorPower = 3d * cte;
            if (safetyPower / cte <= 2d)
                motorPower = 2d * cte;
            if (safetyPower / cte <= 1.5)
                motorPower = 1.5 * cte;
            if (safetyPower / cte <= 1d)
                motorPower = 1d * cte;
            if (safetyPower / cte <= 0.75)
                motorPower = 0.75 * cte;
            if (safetyPower / cte <= 0.5)
                motorPower = 0.5 * cte;
            if (safetyPower / cte <= 0.33)
                motorPower = 0.33 * cte;
            if (safetyPower / cte <= 0.25)
                motorPower = 0.25 * cte;
        }

        return BlackBox4Library.ErrorCode.NoErrors;
    }

    /// <summary>
    /// Adds pdin times an installation coefficient to value, and is used for pressures (pdin =
    /// dynamic pressure) and for efficiencies (pdin = efficiency times the dynamic share of the
    /// pressure). The routine does no unit conversion, so the result is in the units of value. Any
    /// outlet and laboratory pairing other than the two in the test below returns value unchanged.
    /// </summary>
    public static double OtherInstallationCorrection(ref BlackBox4Library.GetFansArgs parIng, BlackBox4Library.BBDataSet.FanDataRow fan, double value, double pdin, double phi)
    {
        double esp;
        double kp;
        double phiMax;
        double phiMin;
        string laboratoryInstallation;
        esp = fan.ExponentCoefficient;
        kp = fan.FreeOutletCoefficient;
        phiMax = fan.PhiMax;
        phiMin = fan.PhiMin;
        laboratoryInstallation = fan.LaboratoryInstallation;
        double installationCoefficient;
        // With a positive exponent, the free-outlet coefficient kp is shaped by where phi lies
        // between PhiMin and PhiMax: 0 at PhiMin and kp at PhiMax. Example: kp 0.5, exponent 2 and
        // phi halfway give 0.5·0.25 = 0.125, so a pdin of 100 adds 12.5. A phi below PhiMin with a
        // fractional exponent makes Math.Pow return NaN.
        if (esp > 0d)
        {
            // caso 1
            installationCoefficient = kp * Math.Pow((phi - phiMin) / (phiMax - phiMin), esp);
        }
        else
        {
            // caso 2
            installationCoefficient = kp;
        }

        double maggiorazione;
        maggiorazione = value;
        // && binds tighter than ||, so the test reads (Free and lab "B") or (Ducted and lab "A").
        // These are the same two pairings IsFanApplicable admits only with OtherOutletCalculation
        // and GetEtaReference treats as the other installation.
        if (parIng.OutletType == BlackBox4Library.OutletType.Free && laboratoryInstallation.Equals("B") || parIng.OutletType == BlackBox4Library.OutletType.Ducted && laboratoryInstallation.Equals("A"))
            maggiorazione = value + pdin * installationCoefficient;
        return maggiorazione;
    }

    /// <summary>
    /// Computes the working point of one fan for one ATEX type and writes it into output. It uses
    /// the same bracket and bisection as GetFan, but skips the series, ATEX-category,
    /// minimum-speed, temperature, motor-bond and sound steps; GetEtaReference calls it with the
    /// outlet type switched to the laboratory one. It returns ExternalRangeOfPhi when the flow is
    /// out of PhiMin..PhiMax or the target pressure lies outside the bracket, and TestNotPassed
    /// when power exceeds MaxPower. Otherwise it returns a CalculateMotorPower error or NoErrors.
    /// </summary>
    private static BlackBox4Library.ErrorCode CalculateWorkingPoint(ref BlackBox4Library.GetFansArgs args, ref BlackBox4Library.BBDataSet.FanDataRow fan, ref BlackBox4Library.GetFanOutputData output, double efficiency, ref BlackBox4Library.BBDataSet data, BlackBox4Library.AtexType atexType)
    {
        double coefficientCurve = fan.CoefficientCurve;
        double diameter = fan.Diameter / 1000d;
        double externalDiameter = fan.ExternalDiameter / 1000d;
        int maxRpm = fan.MaxRPM;
        double koe1 = fan.CoefficientKoe1;
        double koe2 = fan.CoefficientKoe2;
        _ = fan.MinRPM;
        double phiMax = fan.PhiMax;
        double phiMin = fan.PhiMin;
        bool curvesType = fan.CurvesType;
        _ = fan.OutletHeight;
        _ = fan.OutletWidth;
        double k00 = fan.kpsi00;
        double k01 = fan.kpsi01;
        double k02 = fan.kpsi02;
        double k03 = fan.kpsi03;
        double k04 = fan.kpsi04;
        double k05 = fan.kpsi05;
        _ = fan.ExponentCoefficient;
        _ = fan.FreeOutletCoefficient;
        double k00t = fan.keta00;
        double k01t = fan.keta01;
        double k02t = fan.keta02;
        double k03t = fan.keta03;
        double k04t = fan.keta04;
        double k05t = fan.keta05;
        _ = fan.LaboratoryInstallation;
        double st0 = fan.pot000;
        double st1 = fan.pot001;
        double st2 = fan.pot002;
        double st3 = fan.pot003;
        double st4 = fan.pot004;
        double st5 = fan.pot005;
        double st6 = fan.pot006;
        string serieCode = fan.SerieCode;
        int axialWidth = fan.AxialWidth;
        double maxPower = fan.MaxPower;
        string fanCode = fan.FanCode;
        string baseName = fan.BaseName;
        string frame = fan.Frame;
        string description = fan.Description;
        bool bladesType = fan.BladesType;
        bool aspirationType = fan.AspirationType;
        int bladesNumber = fan.BladesNumber;
        double momentOfInertia = fan.MomentOfInertia;
        _ = fan.RPMInstability1;
        _ = fan.RPMInstability2;
        _ = fan.RPMInstability3;
        bool calculateFictitious = fan.CalculateFictitiusPressure;

        // Multiplied by rpm this gives the tip speed π·D·n/60 in m/s, with D already in metres.
        double aPunto = Math.PI * diameter / 60d;
        double diameterSquared = Math.Pow(diameter, 2d);
        double diameterCubed = Math.Pow(diameter, 3d);
        double piSquared = Math.Pow(Math.PI, 2d);
        // 5654.8667764616275 equals 1800 * pi. With tipSpeed = pi * D * n / 60 this makes workingPhi =
        // volume / (30 * pi² * D³ * n * koe1), the same expression used for phiStart. The loop and
        // the bracket therefore agree on phi. Volume stays in m³/h, which the constant absorbs.
        double kns = 5654.8667764616275 * diameterSquared * koe1;
        double koe1Squared = Math.Pow(koe1, 2d);

        // Se non è definito il diametro esterno viene impostato uguale al diametro
        if (externalDiameter <= 0d)
            externalDiameter = diameter;

        // CoefficientCurve scales the requested flow before it enters phi. The power formula
        // further down still uses the unscaled args.Volume.
        double volume = args.Volume * coefficientCurve;
        // Phi falls as speed rises, so phiStart, taken at MaxRPM, is the lowest phi the fan can
        // reach at this flow. Example: 36000 m³/h, D 1 m, koe1 1 and 1000 rpm give
        // 36000/(30·π²·1000) ≈ 0.1216.
        double phiStart = volume / (maxRpm * 30 * piSquared * diameterCubed * koe1);
        double rpmLow = 0d;
        double rpmHigh = 0d;
        double phiAtRpmHigh = 0d;
        double phiAtRpmLow = 0d;
        // Three cases follow. When phiStart is inside the range, rpm is bracketed from the speed
        // at PhiMax up to MaxRPM. When phiStart is below PhiMin, the upper end is capped at the
        // speed where phi equals PhiMin. When phiStart is above PhiMax, even MaxRPM is too slow
        // for this flow.
        if (phiStart <= phiMax && phiMin <= phiStart)
        {
            rpmLow = volume / (phiMax * 30d * piSquared * diameterCubed * koe1);
            rpmHigh = maxRpm;
            phiAtRpmHigh = phiStart;
            phiAtRpmLow = phiMax;
        }

        if (phiStart < phiMin)
        {
            rpmLow = volume / (phiMax * 30d * piSquared * diameterCubed * koe1);
            rpmHigh = volume / (phiMin * 30d * piSquared * diameterCubed * koe1);
            phiAtRpmHigh = phiMin;
            phiAtRpmLow = phiMax;
        }

        // Checked after the two ifs: a phiStart above PhiMax leaves both bracket ends at 0, and
        // the method returns before any pressure is computed.
        if (phiStart > phiMax)
        {
            return BlackBox4Library.ErrorCode.ExternalRangeOfPhi;
        }

        // The target pressure must lie between the pressures at the two bracket ends. Otherwise
        // the bisection could only drift to one end instead of meeting the target inside the
        // bracket.
        double pressureLow = CalculatePressure(ref args, fan, rpmLow, phiAtRpmLow, atexType);
        double pressureHigh = CalculatePressure(ref args, fan, rpmHigh, phiAtRpmHigh, atexType);
        if (!(args.Pressure <= pressureHigh) || !(pressureLow <= args.Pressure))
        {
            return BlackBox4Library.ErrorCode.ExternalRangeOfPhi;
        }

        // The dynamic pressure depends only on flow, density and geometry, not on speed, so it is
        // computed once outside the loop and reused as the base for every correction.
        double dynamicPressure = CalculateDynamicPressure(ref args, fan);
        // The lower end is floored and the upper end rounded to the nearest rpm. Each pass halves
        // the bracket, so a 10000 rpm bracket needs about 17 passes to fall under 0.1 rpm.
        double bracketLow = Math.Floor(rpmLow);
        double bracketHigh = Math.Floor(rpmHigh + 0.5);
        double rpm;
        double tipSpeed;
        double workingPhi;
        double psi;
        double pressure;
        double basePressure;
        double comparedPressure;
        double staticPressure = 0d;

        // ricerca per bisezione dei giri del punto di lavoro
        do
        {
            // Bisection on rpm assumes the compared pressure rises with speed. It stops when the
            // bracket is under 0.1 rpm. rpm, workingPhi, psi and pressure keep the values of the last
            // midpoint tried, and all later results use them.
            rpm = (bracketHigh + bracketLow) / 2d;
            // Phi is recomputed from the midpoint speed, so each pass evaluates psi at the flow
            // coefficient this speed would give for the scaled flow.
            tipSpeed = aPunto * rpm;
            workingPhi = volume / (kns * tipSpeed);
            psi = Poly5(k00, k01, k02, k03, k04, k05, workingPhi);
            pressure = psi * args.Density / 2d * Math.Pow(tipSpeed, 2d) * koe1Squared;
            basePressure = pressure;

            // se presente aggiungo le perdite dovute all'effetto impianto
            pressure += args.SystemEffect * dynamicPressure;
            // The system effect, a multiple of the dynamic pressure, is added before the ATEX and
            // installation allowances. Those allowances still use the uncorrected dynamicPressure
            // as their base, not the adjusted pressure.
            pressure = CalculateAtex(fan, pressure, dynamicPressure, workingPhi, atexType);
            pressure = OtherInstallationCorrection(ref args, fan, pressure, dynamicPressure, workingPhi);

            // For complete curves staticPressure keeps its initial 0, and the static value is
            // carried by pressure itself. For other curves the target is compared with total or
            // static pressure as requested.
            if (curvesType)
            {
                // curva completa
                comparedPressure = pressure;
            }
            else
            {
                // curva intera sottrae la pressione cinetica
                staticPressure = pressure - dynamicPressure;
                if (args.PressureType.Equals(BlackBox4Library.PressureType.Total))
                {
                    comparedPressure = pressure;
                }
                else
                {
                    comparedPressure = staticPressure;
                }
            }

            // A pressure below the target means the speed is too low, so the midpoint becomes the
            // new lower bound. At or above the target it becomes the upper bound, which assumes
            // pressure rises with speed.
            if (comparedPressure < args.Pressure)
            {
                bracketLow = rpm;
            }
            else
            {
                bracketHigh = rpm;
            }
        }
        while (Math.Abs(bracketHigh - bracketLow) >= 0.1);

        // Efficiency is in percent: the keta polynomial at the final phi, times koe2 and 100. Its
        // ATEX and installation allowances use baseEfficiency·dynamicPressure/basePressure as
        // their base, so each allowance scales with the dynamic share of the uncorrected pressure.
        double efficiencyValue = 100d * koe2 * Poly5(k00t, k01t, k02t, k03t, k04t, k05t, workingPhi);
        double baseEfficiency = efficiencyValue;
        efficiencyValue = CalculateAtex(fan, efficiencyValue, baseEfficiency * (dynamicPressure / basePressure), workingPhi, atexType);
        efficiencyValue = OtherInstallationCorrection(ref args, fan, efficiencyValue, baseEfficiency * (dynamicPressure / basePressure), workingPhi);

        // correzione rendimento con i giri
        double rpmRatio = rpm / maxRpm;
        // A positive RpmCorrEfficiency is the reference speed for the pot polynomial; otherwise
        // MaxRPM is. Above a positive reference, CorrezioneRendimentoLineare replaces the
        // polynomial value with a straight line.
        if (fan.RpmCorrEfficiency > 0)
        {
            rpmRatio = rpm / fan.RpmCorrEfficiency;
        }

        // The Poly6 value is a divisor: efficiency is divided by it. Example: a correction of 0.95
        // turns 76 % into 80 %.
        double rpmCorrection = Poly6(st0, st1, st2, st3, st4, st5, st6, rpmRatio);
        rpmCorrection = CorrezioneRendimentoLineare(fan.RpmCorrEfficiency, rpm, rpmCorrection);
        efficiencyValue /= rpmCorrection;

        // Correzione per resistenza impianto
        if (args.SystemEffect != 0d)
            efficiencyValue += efficiencyValue * args.SystemEffect * dynamicPressure / basePressure;

        // Shaft power in kW: flow in m³/s times pressure in Pa, divided by efficiency as a
        // fraction and by 1000. Example: 3600 m³/h, 1000 Pa and 80 % give 1·1000/0.8/1000 = 1.25
        // kW.
        double power = args.Volume / 3600d * pressure / (efficiencyValue / 100d) / 1000d;

        double staticEfficiency;
        double totalEfficiency;
        double staticEfficiencyWithSE;
        double totalEfficiencyWithSE;
        // Complete curves give a static efficiency only, with both total fields at 0. For other
        // curves, static efficiency is total efficiency scaled by static over total pressure, and
        // the WithSE values first remove the system-effect share from the pressure. Example: 80 %
        // at 1000 total and 900 static gives 72 % static.
        if (curvesType)
        {
            totalEfficiency = 0d;
            staticEfficiency = efficiencyValue;
            totalEfficiencyWithSE = 0d;
            staticEfficiencyWithSE = efficiencyValue;
        }
        else
        {
            totalEfficiency = efficiencyValue;
            staticEfficiency = totalEfficiency * staticPressure / pressure;
            totalEfficiencyWithSE = efficiencyValue * (pressure - args.SystemEffect * dynamicPressure) / pressure;
            staticEfficiencyWithSE = totalEfficiencyWithSE * staticPressure / pressure;
        }

        double inletDynamicPressure = 0d;
        double fictitiousEfficiency;
        // With CalculateFictitiusPressure set and a positive axial width, the inlet velocity
        // pressure through the π·De·b ring raises efficiency by the factor 1 + pin/target. De is
        // already in metres here, while b is still in mm, hence its /1000. Otherwise the
        // fictitious efficiency is 0.
        if (calculateFictitious && axialWidth > 0)
        {
            inletDynamicPressure = args.Density / 2d * (args.Volume / 3600d / (Math.PI * externalDiameter * axialWidth / 1000d)) * (args.Volume / 3600d / (Math.PI * externalDiameter * axialWidth / 1000d));
            fictitiousEfficiency = efficiencyValue * (1d + inletDynamicPressure / args.Pressure);
        }
        else
        {
            fictitiousEfficiency = 0d;
        }

        // A point over MaxPower writes nothing to output and falls through to TestNotPassed;
        // output is filled only for a passing point.
        if (power <= maxPower)
        {
            output.OutletSpeed = CalculateVelocity(args, fan);
            output.WorkingDynamicPressure = dynamicPressure;
            // The cast truncates, so 1449.96 rpm is reported as 1449.
            output.WorkingRPM = (int)rpm;
            output.BladeTipSpeed = tipSpeed;
            output.WorkingPhi = workingPhi;
            output.WorkingPsi = psi;
            if (curvesType)
            {
                // For complete curves, a total pressure is reported only when the fictitious inlet
                // pressure was computed; otherwise WorkingTotalPressure is 0.
                if (inletDynamicPressure > 0d)
                {
                    output.WorkingTotalPressure = pressure + inletDynamicPressure;
                }
                else
                {
                    output.WorkingTotalPressure = 0d;
                }

                output.WorkingStaticPressure = pressure;
            }
            else
            {
                output.WorkingTotalPressure = pressure;
                output.WorkingStaticPressure = staticPressure;
            }

            output.WorkingPower = power;
            output.StaticEfficiency = staticEfficiency;
            output.TotalEfficiency = totalEfficiency;
            output.StaticEfficiencyWithSE = staticEfficiencyWithSE;
            output.TotalEfficiencyWithSE = totalEfficiencyWithSE;
            output.TotalFictitiousEfficiency = fictitiousEfficiency;

            // CalculateMotorPower reads WorkingPower, WorkingTotalPressure and
            // WorkingStaticPressure from output, so it must come after those assignments.
            BlackBox4Library.ErrorCode motorResult = CalculateMotorPower(args, fan, ref output, ref data);
            if (!motorResult.Equals(BlackBox4Library.ErrorCode.NoErrors))
            {
                return motorResult;
            }

            output.FanCode = fanCode;
            output.BaseName = baseName;
            output.Frame = frame;
            output.Description = description;
            output.SerieCode = serieCode;
            output.BladesType = bladesType;
            output.AspirationType = aspirationType;
            output.MaxRPM = maxRpm;
            output.MaxPower = maxPower;
            // Reported as a magnitude, so a negative SystemEffect gives the same value as the
            // positive one.
            output.DynamicPressureWithSE = Math.Abs(dynamicPressure * args.SystemEffect);
            output.WorkingFlow = args.Volume;
            output.MomentOfIntertia = momentOfInertia;
            output.BladesNumber = bladesNumber;
            output.Diameter = fan.Diameter;

            return BlackBox4Library.ErrorCode.NoErrors;
        }

        // se il punto di lavoro non è stato individuato
        return BlackBox4Library.ErrorCode.TestNotPassed;
    }

    /// <summary>
    /// Rejects a fan before any curve work. Inactive fans are rejected, and so is a Ducted request
    /// on a lab "A" fan or a Free request on a lab "B" fan, unless OtherOutletCalculation allows
    /// the other outlet. Complete-curve fans are rejected when total pressure is requested, since
    /// their curves yield no total efficiency of their own. Every other combination passes,
    /// including a laboratory code other than "A" or "B".
    /// </summary>
    internal static bool IsFanApplicable(BlackBox4Library.GetFansArgs args, BlackBox4Library.BBDataSet.FanDataRow fan)
    {
        if (!fan.IsActive)
        {
            return false;
        }

        if (fan.LaboratoryInstallation.Equals("A") && args.OutletType == BlackBox4Library.OutletType.Ducted && !fan.OtherOutletCalculation)
        {
            return false;
        }

        if (fan.LaboratoryInstallation.Equals("B") && args.OutletType == BlackBox4Library.OutletType.Free && !fan.OtherOutletCalculation)
        {
            return false;
        }

        if (fan.CurvesType && args.PressureType == BlackBox4Library.PressureType.Total)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Fills output.Sounds for a computed working point, and must run after the working point is
    /// set because it reads output.WorkingPhi, WorkingRPM and FanCode. Overall levels come from phi
    /// polynomials for the inlet (stored as Lw3 or Lw7 according to Lw3Lw7Flag), Lw5 and the outlet
    /// Lw4. Each path is unweighted dB or A-weighted dBA according to its Poly flag. Octave bands
    /// then come from the Spectrum table, and outlet bands can also be carried through the Era
    /// table.
    /// </summary>
    private static BlackBox4Library.ErrorCode CalculateSounds(ref BlackBox4Library.GetFansArgs args, BlackBox4Library.BBDataSet.FanDataRow fan, ref BlackBox4Library.GetFanOutputData output, double efficiency, ref BlackBox4Library.BBDataSet data, BlackBox4Library.AtexType atexType)
    {
        double inletLw;
        double inletLwA;
        double lw5;
        double lwA5;
        double lw4;
        double lwA4;
        double inletCoefficient;
        double lw5Coefficient;
        double lw4Coefficient;
        string inletDbType;
        string outletDbType;
        string etaReference;
        double energySum;
        BlackBox4Library.Response<BlackBox4Library.BBDataSet.SpectrumRow[]> spectrumResponse;
        BlackBox4Library.Response<BlackBox4Library.BBDataSet.EraRow[]> eraResponse;
        BlackBox4Library.BBDataSet.SpectrumRow[] spectrum = null;
        BlackBox4Library.BBDataSet.EraRow[] era = null;
        _ = fan.AspirationType;
        bool lw7DbA = fan.Lw7PolydBA;
        double kdb000 = fan.kdb000;
        double kdb001 = fan.kdb001;
        double kdb002 = fan.kdb002;
        double kdb003 = fan.kdb003;
        double kdb004 = fan.kdb004;
        double kdb005 = fan.kdb005;
        double kdbA00 = fan.kdbA00;
        double kdbA01 = fan.kdbA01;
        double kdbA02 = fan.kdbA02;
        double kdbA03 = fan.kdbA03;
        double kdbA04 = fan.kdbA04;
        double kdbA05 = fan.kdbA05;
        double kdc000 = fan.kdc000;
        double kdc001 = fan.kdc001;
        double kdc002 = fan.kdc002;
        double kdc003 = fan.kdc003;
        double kdc004 = fan.kdc004;
        double kdc005 = fan.kdc005;
        double kdcA00 = fan.kdcA00;
        double kdcA01 = fan.kdcA01;
        double kdcA02 = fan.kdcA02;
        double kdcA03 = fan.kdcA03;
        double kdcA04 = fan.kdcA04;
        double kdcA05 = fan.kdcA05;
        bool lw5DbA = fan.Lw5PolydBA;
        double kd5000 = fan.kd5000;
        double kd5001 = fan.kd5001;
        double kd5002 = fan.kd5002;
        double kd5003 = fan.kd5003;
        double kd5004 = fan.kd5004;
        double kd5005 = fan.kd5005;
        double kd5A00 = fan.kd5A00;
        double kd5A01 = fan.kd5A01;
        double kd5A02 = fan.kd5A02;
        double kd5A03 = fan.kd5A03;
        double kd5A04 = fan.kd5A04;
        double kd5A05 = fan.kd5A05;
        double diameter = fan.Diameter / 1000d;
        bool lw4DbA = fan.Lw4PolydBA;
        _ = fan.EtaMax;
        _ = fan.PhiMed;
        _ = fan.FanCode;
        _ = fan.SerieCode;
        string baseName = fan.BaseName;
        _ = fan.LaboratoryInstallation;
        bool flagLw3 = fan.Lw3Lw7Flag;
        double inletCorrection = fan.CorrectionInletSound;
        double outletCorrection = fan.CorrectionOutletSound;
        _ = fan.LeftLimit;
        _ = fan.RightLimit;
        int speedExponent = fan.SoundCoefficient1;
        int diameterExponent = fan.SoundCoefficient2;
        bool useEraFlag = fan.UseEraFlag;
        // efficiency arrives in percent; GetEtaReference and ClassifyEtaReference receive this
        // fraction instead.
        double efficiencyRatio = efficiency / 100d;
        double workingPhi = output.WorkingPhi;
        int n = output.WorkingRPM;
        // Multiplied by n this gives pi * n / 60. The diameter in m is passed separately to
        // CalculateSoundPower.
        double aPunto = Math.PI / 60d;
        inletLw = 0d;
        inletLwA = 0d;

        // se richiede calcoli spettro (lw3, lw7)
        if (fan.SpectrumCalculation)
        {
            // With Lw7PolydBA false the kdb polynomial gives an unweighted level; otherwise the
            // kdbA polynomial gives an A-weighted one. A coefficient set whose absolute values sum
            // to no more than Constants.Tolerance counts as absent and yields 0.
            if (!lw7DbA)
            {
                if (SumOfAbsoluteValues(kdb000, kdb001, kdb002, kdb003, kdb004, kdb005) > Constants.Tolerance)
                {
                    inletCoefficient = Poly5(kdb000, kdb001, kdb002, kdb003, kdb004, kdb005, workingPhi);
                    // The speed argument is π·n/60, and the diameter is in metres;
                    // CalculateSoundPower turns the polynomial value into a level using the fan's
                    // two exponents.
                    inletLw = CalculateSoundPower(inletCoefficient, aPunto * n, diameter, speedExponent, diameterExponent);
                }
                else
                {
                    inletLw = 0d;
                    inletCoefficient = 0d;
                }

                // sottraggo la perdita del silenziatore
                if (inletCoefficient > Constants.ZERO)
                    inletLw -= inletCorrection;
            }
            else if (SumOfAbsoluteValues(kdbA00, kdbA01, kdbA02, kdbA03, kdbA04, kdbA05) > Constants.Tolerance)
            {
                inletLwA = CalculateSoundPower(Poly5(kdbA00, kdbA01, kdbA02, kdbA03, kdbA04, kdbA05, workingPhi), aPunto * n, diameter, speedExponent, diameterExponent);
            }
            else
            {
                inletLwA = 0d;
            }

            // Lw5 has its own kd5 coefficient sets and dBA flag, but subtracts the same
            // CorrectionInletSound as the inlet path, and only on its unweighted branch.
            lw5 = 0d;
            lw5Coefficient = 0d;
            lwA5 = 0d;
            if (!lw5DbA)
            {
                if (SumOfAbsoluteValues(kd5000, kd5001, kd5002, kd5003, kd5004, kd5005) > Constants.Tolerance)
                {
                    lw5Coefficient = Poly5(kd5000, kd5001, kd5002, kd5003, kd5004, kd5005, workingPhi);
                    lw5 = CalculateSoundPower(lw5Coefficient, aPunto * n, diameter, speedExponent, diameterExponent);
                }
                else
                {
                    lw5 = 0d;
                    lw5Coefficient = 0d;
                }

                // sottraggo la perdita del silenziatore
                if (lw5Coefficient > Constants.ZERO)
                    lw5 -= inletCorrection;
            }
            else if (SumOfAbsoluteValues(kd5A00, kd5A01, kd5A02, kd5A03, kd5A04, kd5A05) > Constants.Tolerance)
            {
                lwA5 = CalculateSoundPower(Poly5(kd5A00, kd5A01, kd5A02, kd5A03, kd5A04, kd5A05, workingPhi), aPunto * n, diameter, speedExponent, diameterExponent);
            }
            else
            {
                lwA5 = 0d;
            }
        }
        else
        {
            // se non si effettua il calcolo spettrale questi valori vengono ritornati a 0
            inletLw = 0d;
            inletLwA = 0d;
            lw5 = 0d;
            lwA5 = 0d;
        }

        // The outlet level is computed whether or not SpectrumCalculation is set. Its silencer
        // term is CorrectionOutletSound, again subtracted only on the unweighted branch.
        lw4 = 0d;
        lw4Coefficient = 0d;
        lwA4 = 0d;
        if (!lw4DbA)
        {
            if (SumOfAbsoluteValues(kdc000, kdc001, kdc002, kdc003, kdc004, kdc005) > Constants.Tolerance)
            {
                lw4Coefficient = Poly5(kdc000, kdc001, kdc002, kdc003, kdc004, kdc005, workingPhi);
                lw4 = CalculateSoundPower(lw4Coefficient, aPunto * n, diameter, speedExponent, diameterExponent);
            }
            else
            {
                lw4Coefficient = 0d;
                lw4 = 0d;
            }

            // sottraggo la perdita del silenziatore
            if (lw4Coefficient > Constants.ZERO)
                lw4 -= outletCorrection;
        }
        else if (SumOfAbsoluteValues(kdcA00, kdcA01, kdcA02, kdcA03, kdcA04, kdcA05) > Constants.Tolerance)
        {
            lwA4 = CalculateSoundPower(Poly5(kdcA00, kdcA01, kdcA02, kdcA03, kdcA04, kdcA05, workingPhi), aPunto * n, diameter, speedExponent, diameterExponent);
        }
        else
        {
            lwA4 = 0d;
        }

        // Of each unweighted and A-weighted pair, one is written from the polynomials and the
        // other is set to 0. Lw3Lw7Flag decides whether the inlet value goes to the 3 or the 7
        // fields; the other pair keeps whatever output.Sounds held before. The Lw6 fields start at
        // 0 and are filled only by the Era step.
        if (!lw7DbA)
        {
            if (flagLw3)
            {
                output.Sounds.WorkingLw3 = inletLw;
                output.Sounds.WorkingLwA3 = 0d;
            }
            else
            {
                output.Sounds.WorkingLw7 = inletLw;
                output.Sounds.WorkingLwA7 = 0d;
            }
        }
        else if (flagLw3)
        {
            output.Sounds.WorkingLw3 = 0d;
            output.Sounds.WorkingLwA3 = inletLwA;
        }
        else
        {
            output.Sounds.WorkingLw7 = 0d;
            output.Sounds.WorkingLwA7 = inletLwA;
        }

        if (!lw5DbA)
        {
            output.Sounds.WorkingLw5 = lw5;
            output.Sounds.WorkingLwA5 = 0d;
        }
        else
        {
            output.Sounds.WorkingLw5 = 0d;
            output.Sounds.WorkingLwA5 = lwA5;
        }

        if (!lw4DbA)
        {
            output.Sounds.WorkingLw4 = lw4;
            output.Sounds.WorkingLwA4 = 0d;
            output.Sounds.WorkingLw6 = 0d;
            output.Sounds.WorkingLwA6 = 0d;
        }
        else
        {
            output.Sounds.WorkingLw4 = 0d;
            output.Sounds.WorkingLwA4 = lwA4;
            output.Sounds.WorkingLw6 = 0d;
            output.Sounds.WorkingLwA6 = 0d;
        }

        // GetEtaReference may rerun CalculateWorkingPoint twice for the laboratory outlet. Its
        // result chooses the spectrum rows below and decides whether SetInstability raises any
        // flag.
        etaReference = GetEtaReference(args, fan, output, efficiencyRatio, ref data, atexType);

        BlackBox4Library.ErrorCode instabilityResult = SetInstability(etaReference, ref fan, ref output, n);
        if (instabilityResult != BlackBox4Library.ErrorCode.NoErrors)
        {
            return instabilityResult;
        }

        // verifico lw7 o lw3
        if (flagLw3)
        {
            // When both an unweighted and an A-weighted level are above Constants.ZERO, it is
            // unclear which way to apply the spectrum, so this case returns an error. Otherwise
            // the nonzero level fixes the dB type, or "-" when both are zero and no inlet spectrum
            // is applied.
            if (output.Sounds.WorkingLw3 > Constants.ZERO && output.Sounds.WorkingLwA3 > Constants.ZERO)
            {
                return BlackBox4Library.ErrorCode.Lw3Error;
            }

            if (output.Sounds.WorkingLw3 > Constants.ZERO)
            {
                inletDbType = "DB";
            }
            else if (output.Sounds.WorkingLwA3 > Constants.ZERO)
            {
                inletDbType = "DBA";
            }
            else
            {
                inletDbType = "-";
            }
        }
        else
        {
            if (output.Sounds.WorkingLw7 > Constants.ZERO && output.Sounds.WorkingLwA7 > Constants.ZERO)
            {
                return BlackBox4Library.ErrorCode.Lw7Error;
            }

            if (output.Sounds.WorkingLw7 > Constants.ZERO)
            {
                inletDbType = "DB";
            }
            else if (output.Sounds.WorkingLwA7 > Constants.ZERO)
            {
                inletDbType = "DBA";
            }
            else
            {
                inletDbType = "-";
            }
        }

        // verifico lw4
        if (output.Sounds.WorkingLw4 > Constants.ZERO && output.Sounds.WorkingLwA4 > Constants.ZERO)
        {
            return BlackBox4Library.ErrorCode.Lw4Error;
        }

        if (output.Sounds.WorkingLw4 > Constants.ZERO)
        {
            outletDbType = "DB";
        }
        else if (output.Sounds.WorkingLwA4 > Constants.ZERO)
        {
            outletDbType = "DBA";
        }
        else
        {
            outletDbType = "-";
        }

        // Spectrum rows are searched first for this eta reference and then for "ALL". If neither
        // search finds rows, the method returns NoErrors at once, so the outlet, Lw5 and fallback
        // steps below are not reached. Error codes below -1 are passed back to the caller.
        if (inletDbType.Equals("DB"))
        {
            spectrumResponse = FindSpectrum(baseName, "DB", "ASP", etaReference, output.WorkingRPM, ref data);
            if (spectrumResponse.ErrorCode.Equals(BlackBox4Library.ErrorCode.NoResults))
            {
                spectrumResponse = FindSpectrum(baseName, "DB", "ASP", "ALL", output.WorkingRPM, ref data);
                if (spectrumResponse.ErrorCode.Equals(BlackBox4Library.ErrorCode.NoResults))
                {
                    return BlackBox4Library.ErrorCode.NoErrors;
                }
                else if (spectrumResponse.ErrorCode.Code < -1)
                {
                    return spectrumResponse.ErrorCode;
                }
            }
            else if (spectrumResponse.ErrorCode.Code < -1)
            {
                return spectrumResponse.ErrorCode;
            }

            spectrum = spectrumResponse.Data;

            // Going from dB, each band is the overall level minus the stored band offset. The
            // A-weighted bands also apply the standard octave-band A-weighting, and the A-weighted
            // overall level is their energy sum. Example: two bands of 80 dB sum to
            // 10·log10(2·10⁸) ≈ 83.0 dB.
            if (flagLw3)
            {
                output.Sounds.Level3Unweighted006 = output.Sounds.WorkingLw3 - spectrum[0].Value006;
                output.Sounds.Level3Unweighted012 = output.Sounds.WorkingLw3 - spectrum[0].Value012;
                output.Sounds.Level3Unweighted025 = output.Sounds.WorkingLw3 - spectrum[0].Value025;
                output.Sounds.Level3Unweighted050 = output.Sounds.WorkingLw3 - spectrum[0].Value050;
                output.Sounds.Level3Unweighted100 = output.Sounds.WorkingLw3 - spectrum[0].Value100;
                output.Sounds.Level3Unweighted200 = output.Sounds.WorkingLw3 - spectrum[0].Value200;
                output.Sounds.Level3Unweighted400 = output.Sounds.WorkingLw3 - spectrum[0].Value400;
                output.Sounds.Level3Unweighted800 = output.Sounds.WorkingLw3 - spectrum[0].Value800;
                output.Sounds.Level3AWeighted006 = output.Sounds.WorkingLw3 - spectrum[0].Value006 - 26.2;
                output.Sounds.Level3AWeighted012 = output.Sounds.WorkingLw3 - spectrum[0].Value012 - 16.1;
                output.Sounds.Level3AWeighted025 = output.Sounds.WorkingLw3 - spectrum[0].Value025 - 8.6;
                output.Sounds.Level3AWeighted050 = output.Sounds.WorkingLw3 - spectrum[0].Value050 - 3.2;
                output.Sounds.Level3AWeighted100 = output.Sounds.WorkingLw3 - spectrum[0].Value100 - 0d;
                output.Sounds.Level3AWeighted200 = output.Sounds.WorkingLw3 - spectrum[0].Value200 - -1.2;
                output.Sounds.Level3AWeighted400 = output.Sounds.WorkingLw3 - spectrum[0].Value400 - -1d;
                output.Sounds.Level3AWeighted800 = output.Sounds.WorkingLw3 - spectrum[0].Value800 - 1.1;
                energySum = Math.Pow(10d, output.Sounds.Level3AWeighted006 / 10d) + Math.Pow(10d, output.Sounds.Level3AWeighted012 / 10d) + Math.Pow(10d, output.Sounds.Level3AWeighted025 / 10d) + Math.Pow(10d, output.Sounds.Level3AWeighted050 / 10d) + Math.Pow(10d, output.Sounds.Level3AWeighted100 / 10d) + Math.Pow(10d, output.Sounds.Level3AWeighted200 / 10d) + Math.Pow(10d, output.Sounds.Level3AWeighted400 / 10d) + Math.Pow(10d, output.Sounds.Level3AWeighted800 / 10d);
                output.Sounds.WorkingLwA3 = 10d * Math.Log10(energySum);
            }
            else
            {
                output.Sounds.Level7Unweighted006 = output.Sounds.WorkingLw7 - spectrum[0].Value006;
                output.Sounds.Level7Unweighted012 = output.Sounds.WorkingLw7 - spectrum[0].Value012;
                output.Sounds.Level7Unweighted025 = output.Sounds.WorkingLw7 - spectrum[0].Value025;
                output.Sounds.Level7Unweighted050 = output.Sounds.WorkingLw7 - spectrum[0].Value050;
                output.Sounds.Level7Unweighted100 = output.Sounds.WorkingLw7 - spectrum[0].Value100;
                output.Sounds.Level7Unweighted200 = output.Sounds.WorkingLw7 - spectrum[0].Value200;
                output.Sounds.Level7Unweighted400 = output.Sounds.WorkingLw7 - spectrum[0].Value400;
                output.Sounds.Level7Unweighted800 = output.Sounds.WorkingLw7 - spectrum[0].Value800;
                output.Sounds.Level7AWeighted006 = output.Sounds.WorkingLw7 - spectrum[0].Value006 - 26.2;
                output.Sounds.Level7AWeighted012 = output.Sounds.WorkingLw7 - spectrum[0].Value012 - 16.1;
                output.Sounds.Level7AWeighted025 = output.Sounds.WorkingLw7 - spectrum[0].Value025 - 8.6;
                output.Sounds.Level7AWeighted050 = output.Sounds.WorkingLw7 - spectrum[0].Value050 - 3.2;
                output.Sounds.Level7AWeighted100 = output.Sounds.WorkingLw7 - spectrum[0].Value100 - 0d;
                output.Sounds.Level7AWeighted200 = output.Sounds.WorkingLw7 - spectrum[0].Value200 - -1.2;
                output.Sounds.Level7AWeighted400 = output.Sounds.WorkingLw7 - spectrum[0].Value400 - -1d;
                output.Sounds.Level7AWeighted800 = output.Sounds.WorkingLw7 - spectrum[0].Value800 - 1.1;
                energySum = Math.Pow(10d, output.Sounds.Level7AWeighted006 / 10d) + Math.Pow(10d, output.Sounds.Level7AWeighted012 / 10d) + Math.Pow(10d, output.Sounds.Level7AWeighted025 / 10d) + Math.Pow(10d, output.Sounds.Level7AWeighted050 / 10d) + Math.Pow(10d, output.Sounds.Level7AWeighted100 / 10d) + Math.Pow(10d, output.Sounds.Level7AWeighted200 / 10d) + Math.Pow(10d, output.Sounds.Level7AWeighted400 / 10d) + Math.Pow(10d, output.Sounds.Level7AWeighted800 / 10d);
                output.Sounds.WorkingLwA7 = 10d * Math.Log10(energySum);
            }
        }

        // correzione A
        if (inletDbType.Equals("DBA"))
        {
            spectrumResponse = FindSpectrum(baseName, "DBA", "ASP", etaReference, output.WorkingRPM, ref data);
            if (spectrumResponse.ErrorCode.Equals(BlackBox4Library.ErrorCode.NoResults))
            {
                spectrumResponse = FindSpectrum(baseName, "DBA", "ASP", "ALL", output.WorkingRPM, ref data);
                if (spectrumResponse.ErrorCode.Equals(BlackBox4Library.ErrorCode.NoResults))
                {
                    return BlackBox4Library.ErrorCode.NoErrors;
                }
                else if (spectrumResponse.ErrorCode.Code < -1)
                {
                    return spectrumResponse.ErrorCode;
                }
            }
            else if (spectrumResponse.ErrorCode.Code < -1)
            {
                return spectrumResponse.ErrorCode;
            }

            // Unlike the dB inlet branch, this branch also returns any Response flagged HasErrors
            // that passed the code checks above.
            if (spectrumResponse.HasErrors)
            {
                return spectrumResponse.ErrorCode;
            }
            else
            {
                spectrum = spectrumResponse.Data;
            }

            // Going from dBA, the band offsets are added instead. The A-weighted bands are those
            // sums minus the A-weighting, and the unweighted overall level is rebuilt as the
            // energy sum of the unweighted bands.
            if (flagLw3)
            {
                output.Sounds.Level3Unweighted006 = output.Sounds.WorkingLwA3 + spectrum[0].Value006;
                output.Sounds.Level3Unweighted012 = output.Sounds.WorkingLwA3 + spectrum[0].Value012;
                output.Sounds.Level3Unweighted025 = output.Sounds.WorkingLwA3 + spectrum[0].Value025;
                output.Sounds.Level3Unweighted050 = output.Sounds.WorkingLwA3 + spectrum[0].Value050;
                output.Sounds.Level3Unweighted100 = output.Sounds.WorkingLwA3 + spectrum[0].Value100;
                output.Sounds.Level3Unweighted200 = output.Sounds.WorkingLwA3 + spectrum[0].Value200;
                output.Sounds.Level3Unweighted400 = output.Sounds.WorkingLwA3 + spectrum[0].Value400;
                output.Sounds.Level3Unweighted800 = output.Sounds.WorkingLwA3 + spectrum[0].Value800;
                output.Sounds.Level3AWeighted006 = output.Sounds.WorkingLwA3 + spectrum[0].Value006 - 26.2;
                output.Sounds.Level3AWeighted012 = output.Sounds.WorkingLwA3 + spectrum[0].Value012 - 16.1;
                output.Sounds.Level3AWeighted025 = output.Sounds.WorkingLwA3 + spectrum[0].Value025 - 8.6;
                output.Sounds.Level3AWeighted050 = output.Sounds.WorkingLwA3 + spectrum[0].Value050 - 3.2;
                output.Sounds.Level3AWeighted100 = output.Sounds.WorkingLwA3 + spectrum[0].Value100 - 0d;
                output.Sounds.Level3AWeighted200 = output.Sounds.WorkingLwA3 + spectrum[0].Value200 - -1.2;
                output.Sounds.Level3AWeighted400 = output.Sounds.WorkingLwA3 + spectrum[0].Value400 - -1d;
                output.Sounds.Level3AWeighted800 = output.Sounds.WorkingLwA3 + spectrum[0].Value800 - 1.1;
                energySum = Math.Pow(10d, output.Sounds.Level3Unweighted006 / 10d) + Math.Pow(10d, output.Sounds.Level3Unweighted012 / 10d) + Math.Pow(10d, output.Sounds.Level3Unweighted025 / 10d) + Math.Pow(10d, output.Sounds.Level3Unweighted050 / 10d) + Math.Pow(10d, output.Sounds.Level3Unweighted100 / 10d) + Math.Pow(10d, output.Sounds.Level3Unweighted200 / 10d) + Math.Pow(10d, output.Sounds.Level3Unweighted400 / 10d) + Math.Pow(10d, output.Sounds.Level3Unweighted800 / 10d);
                output.Sounds.WorkingLw3 = 10d * Math.Log10(energySum);
            }
            else
            {
                output.Sounds.Level7Unweighted006 = output.Sounds.WorkingLwA7 + spectrum[0].Value006;
                output.Sounds.Level7Unweighted012 = output.Sounds.WorkingLwA7 + spectrum[0].Value012;
                output.Sounds.Level7Unweighted025 = output.Sounds.WorkingLwA7 + spectrum[0].Value025;
                output.Sounds.Level7Unweighted050 = output.Sounds.WorkingLwA7 + spectrum[0].Value050;
                output.Sounds.Level7Unweighted100 = output.Sounds.WorkingLwA7 + spectrum[0].Value100;
                output.Sounds.Level7Unweighted200 = output.Sounds.WorkingLwA7 + spectrum[0].Value200;
                output.Sounds.Level7Unweighted400 = output.Sounds.WorkingLwA7 + spectrum[0].Value400;
                output.Sounds.Level7Unweighted800 = output.Sounds.WorkingLwA7 + spectrum[0].Value800;
                output.Sounds.Level7AWeighted006 = output.Sounds.WorkingLwA7 + spectrum[0].Value006 - 26.2;
                output.Sounds.Level7AWeighted012 = output.Sounds.WorkingLwA7 + spectrum[0].Value012 - 16.1;
                output.Sounds.Level7AWeighted025 = output.Sounds.WorkingLwA7 + spectrum[0].Value025 - 8.6;
                output.Sounds.Level7AWeighted050 = output.Sounds.WorkingLwA7 + spectrum[0].Value050 - 3.2;
                output.Sounds.Level7AWeighted100 = output.Sounds.WorkingLwA7 + spectrum[0].Value100 - 0d;
                output.Sounds.Level7AWeighted200 = output.Sounds.WorkingLwA7 + spectrum[0].Value200 - -1.2;
                output.Sounds.Level7AWeighted400 = output.Sounds.WorkingLwA7 + spectrum[0].Value400 - -1d;
                output.Sounds.Level7AWeighted800 = output.Sounds.WorkingLwA7 + spectrum[0].Value800 - 1.1;
                energySum = Math.Pow(10d, output.Sounds.Level7Unweighted006 / 10d) + Math.Pow(10d, output.Sounds.Level7Unweighted012 / 10d) + Math.Pow(10d, output.Sounds.Level7Unweighted025 / 10d) + Math.Pow(10d, output.Sounds.Level7Unweighted050 / 10d) + Math.Pow(10d, output.Sounds.Level7Unweighted100 / 10d) + Math.Pow(10d, output.Sounds.Level7Unweighted200 / 10d) + Math.Pow(10d, output.Sounds.Level7Unweighted400 / 10d) + Math.Pow(10d, output.Sounds.Level7Unweighted800 / 10d);
                output.Sounds.WorkingLw7 = 10d * Math.Log10(energySum);
            }
        }

        if (outletDbType.Equals("DB"))
        {
            spectrumResponse = FindSpectrum(baseName, "DB", "MAN", etaReference, output.WorkingRPM, ref data);
            if (spectrumResponse.ErrorCode.Equals(BlackBox4Library.ErrorCode.NoResults))
            {
                spectrumResponse = FindSpectrum(baseName, "DB", "MAN", "ALL", output.WorkingRPM, ref data);
                if (spectrumResponse.ErrorCode.Equals(BlackBox4Library.ErrorCode.NoResults))
                {
                    return BlackBox4Library.ErrorCode.NoErrors;
                }
                else if (spectrumResponse.ErrorCode.Code < -1)
                {
                    return spectrumResponse.ErrorCode;
                }
            }
            else if (spectrumResponse.ErrorCode.Code < -1)
            {
                return spectrumResponse.ErrorCode;
            }

            if (spectrumResponse.HasErrors)
            {
                return spectrumResponse.ErrorCode;
            }
            else
            {
                spectrum = spectrumResponse.Data;
            }

            // Outlet bands are built the same way as the inlet ones, except that the A-weighted
            // bands are derived from the unweighted bands just stored.
            output.Sounds.Level4Unweighted006 = output.Sounds.WorkingLw4 - spectrum[0].Value006;
            output.Sounds.Level4Unweighted012 = output.Sounds.WorkingLw4 - spectrum[0].Value012;
            output.Sounds.Level4Unweighted025 = output.Sounds.WorkingLw4 - spectrum[0].Value025;
            output.Sounds.Level4Unweighted050 = output.Sounds.WorkingLw4 - spectrum[0].Value050;
            output.Sounds.Level4Unweighted100 = output.Sounds.WorkingLw4 - spectrum[0].Value100;
            output.Sounds.Level4Unweighted200 = output.Sounds.WorkingLw4 - spectrum[0].Value200;
            output.Sounds.Level4Unweighted400 = output.Sounds.WorkingLw4 - spectrum[0].Value400;
            output.Sounds.Level4Unweighted800 = output.Sounds.WorkingLw4 - spectrum[0].Value800;
            output.Sounds.Level4AWeighted006 = output.Sounds.Level4Unweighted006 - 26.2;
            output.Sounds.Level4AWeighted012 = output.Sounds.Level4Unweighted012 - 16.1;
            output.Sounds.Level4AWeighted025 = output.Sounds.Level4Unweighted025 - 8.6;
            output.Sounds.Level4AWeighted050 = output.Sounds.Level4Unweighted050 - 3.2;
            output.Sounds.Level4AWeighted100 = output.Sounds.Level4Unweighted100 - 0d;
            output.Sounds.Level4AWeighted200 = output.Sounds.Level4Unweighted200 - -1.2;
            output.Sounds.Level4AWeighted400 = output.Sounds.Level4Unweighted400 - -1d;
            output.Sounds.Level4AWeighted800 = output.Sounds.Level4Unweighted800 - 1.1;
            energySum = Math.Pow(10d, output.Sounds.Level4AWeighted006 / 10d) + Math.Pow(10d, output.Sounds.Level4AWeighted012 / 10d) + Math.Pow(10d, output.Sounds.Level4AWeighted025 / 10d) + Math.Pow(10d, output.Sounds.Level4AWeighted050 / 10d) + Math.Pow(10d, output.Sounds.Level4AWeighted100 / 10d) + Math.Pow(10d, output.Sounds.Level4AWeighted200 / 10d) + Math.Pow(10d, output.Sounds.Level4AWeighted400 / 10d) + Math.Pow(10d, output.Sounds.Level4AWeighted800 / 10d);
            output.Sounds.WorkingLwA4 = 10d * Math.Log10(energySum);

            // Calcolo livello sonoro a valle della ventola
            if (useEraFlag)
            {
                // The Era lookup is always keyed on "ALL" rather than the computed eta reference,
                // and it uses only the first row's per-band corrections. When the result is not
                // NoErrors but its code is -1 or above, the downstream levels stay unset and the
                // method continues. Lower codes are returned to the caller.
                eraResponse = FindEra(baseName, "DB", "ALL", output.WorkingRPM, ref data);
                if (eraResponse.ErrorCode.Equals(BlackBox4Library.ErrorCode.NoErrors))
                {
                    era = eraResponse.Data;
                    // A Ducted outlet fills the Level6d fields and keeps the outlet bands unless
                    // IsOnlyLw6Ok is set. Any other outlet type fills the Level6 fields and always
                    // clears the outlet bands.
                    if (args.OutletType == BlackBox4Library.OutletType.Ducted)
                    {
                        output.Sounds.Level6dUnweighted06 = output.Sounds.Level4Unweighted006 + era[0].Cor006;
                        output.Sounds.Level6dUnweighted12 = output.Sounds.Level4Unweighted012 + era[0].Cor012;
                        output.Sounds.Level6dUnweighted25 = output.Sounds.Level4Unweighted025 + era[0].Cor025;
                        output.Sounds.Level6dUnweighted50 = output.Sounds.Level4Unweighted050 + era[0].Cor050;
                        output.Sounds.Level6dUnweighted10 = output.Sounds.Level4Unweighted100 + era[0].Cor100;
                        output.Sounds.Level6dUnweighted20 = output.Sounds.Level4Unweighted200 + era[0].Cor200;
                        output.Sounds.Level6dUnweighted40 = output.Sounds.Level4Unweighted400 + era[0].Cor400;
                        output.Sounds.Level6dUnweighted80 = output.Sounds.Level4Unweighted800 + era[0].Cor800;
                        output.Sounds.Level6dAWeighted06 = output.Sounds.Level6dUnweighted06 - 26.2;
                        output.Sounds.Level6dAWeighted12 = output.Sounds.Level6dUnweighted12 - 16.1;
                        output.Sounds.Level6dAWeighted25 = output.Sounds.Level6dUnweighted25 - 8.6;
                        output.Sounds.Level6dAWeighted50 = output.Sounds.Level6dUnweighted50 - 3.2;
                        output.Sounds.Level6dAWeighted10 = output.Sounds.Level6dUnweighted10 - 0d;
                        output.Sounds.Level6dAWeighted20 = output.Sounds.Level6dUnweighted20 - -1.2;
                        output.Sounds.Level6dAWeighted40 = output.Sounds.Level6dUnweighted40 - -1d;
                        output.Sounds.Level6dAWeighted80 = output.Sounds.Level6dUnweighted80 - 1.1;
                        energySum = Math.Pow(10d, output.Sounds.Level6dUnweighted06 / 10d) + Math.Pow(10d, output.Sounds.Level6dUnweighted12 / 10d) + Math.Pow(10d, output.Sounds.Level6dUnweighted25 / 10d) + Math.Pow(10d, output.Sounds.Level6dUnweighted50 / 10d) + Math.Pow(10d, output.Sounds.Level6dUnweighted10 / 10d) + Math.Pow(10d, output.Sounds.Level6dUnweighted20 / 10d) + Math.Pow(10d, output.Sounds.Level6dUnweighted40 / 10d) + Math.Pow(10d, output.Sounds.Level6dUnweighted80 / 10d);
                        output.Sounds.WorkingLw6d = 10d * Math.Log10(energySum);
                        // A single fan copies the outlet A-weighted level, while a twin fan sums
                        // its own A-weighted Lw6 bands. The copy reads WorkingLwA4 before that
                        // field can be cleared below, so this order must stay.
                        if (!fan.IsTwinFan)
                        {
                            output.Sounds.WorkingLwA6d = output.Sounds.WorkingLwA4;
                        }
                        else
                        {
                            energySum = Math.Pow(10d, output.Sounds.Level6dAWeighted06 / 10d) + Math.Pow(10d, output.Sounds.Level6dAWeighted12 / 10d) + Math.Pow(10d, output.Sounds.Level6dAWeighted25 / 10d) + Math.Pow(10d, output.Sounds.Level6dAWeighted50 / 10d) + Math.Pow(10d, output.Sounds.Level6dAWeighted10 / 10d) + Math.Pow(10d, output.Sounds.Level6dAWeighted20 / 10d) + Math.Pow(10d, output.Sounds.Level6dAWeighted40 / 10d) + Math.Pow(10d, output.Sounds.Level6dAWeighted80 / 10d);
                            output.Sounds.WorkingLwA6d = 10d * Math.Log10(energySum);
                        }

                        // se il flag di forzatura a LW6 è attivo vengono annullate le grandezze spettrali di LW4
                        if (fan.IsOnlyLw6Ok)
                        {
                            output.Sounds.WorkingLwA4 = 0d;
                            output.Sounds.Level4Unweighted006 = 0d;
                            output.Sounds.Level4Unweighted012 = 0d;
                            output.Sounds.Level4Unweighted025 = 0d;
                            output.Sounds.Level4Unweighted050 = 0d;
                            output.Sounds.Level4Unweighted100 = 0d;
                            output.Sounds.Level4Unweighted200 = 0d;
                            output.Sounds.Level4Unweighted400 = 0d;
                            output.Sounds.Level4Unweighted800 = 0d;
                            output.Sounds.WorkingLw4 = 0d;
                            output.Sounds.Level4AWeighted006 = 0d;
                            output.Sounds.Level4AWeighted012 = 0d;
                            output.Sounds.Level4AWeighted025 = 0d;
                            output.Sounds.Level4AWeighted050 = 0d;
                            output.Sounds.Level4AWeighted100 = 0d;
                            output.Sounds.Level4AWeighted200 = 0d;
                            output.Sounds.Level4AWeighted400 = 0d;
                            output.Sounds.Level4AWeighted800 = 0d;
                        }
                    }
                    else
                    {
                        output.Sounds.Level6Unweighted006 = output.Sounds.Level4Unweighted006 + era[0].Cor006;
                        output.Sounds.Level6Unweighted012 = output.Sounds.Level4Unweighted012 + era[0].Cor012;
                        output.Sounds.Level6Unweighted025 = output.Sounds.Level4Unweighted025 + era[0].Cor025;
                        output.Sounds.Level6Unweighted050 = output.Sounds.Level4Unweighted050 + era[0].Cor050;
                        output.Sounds.Level6Unweighted100 = output.Sounds.Level4Unweighted100 + era[0].Cor100;
                        output.Sounds.Level6Unweighted200 = output.Sounds.Level4Unweighted200 + era[0].Cor200;
                        output.Sounds.Level6Unweighted400 = output.Sounds.Level4Unweighted400 + era[0].Cor400;
                        output.Sounds.Level6Unweighted800 = output.Sounds.Level4Unweighted800 + era[0].Cor800;
                        output.Sounds.Level6AWeighted006 = output.Sounds.Level6Unweighted006 - 26.2;
                        output.Sounds.Level6AWeighted012 = output.Sounds.Level6Unweighted012 - 16.1;
                        output.Sounds.Level6AWeighted025 = output.Sounds.Level6Unweighted025 - 8.6;
                        output.Sounds.Level6AWeighted050 = output.Sounds.Level6Unweighted050 - 3.2;
                        output.Sounds.Level6AWeighted100 = output.Sounds.Level6Unweighted100 - 0d;
                        output.Sounds.Level6AWeighted200 = output.Sounds.Level6Unweighted200 - -1.2;
                        output.Sounds.Level6AWeighted400 = output.Sounds.Level6Unweighted400 - -1d;
                        output.Sounds.Level6AWeighted800 = output.Sounds.Level6Unweighted800 - 1.1;
                        energySum = Math.Pow(10d, output.Sounds.Level6Unweighted006 / 10d) + Math.Pow(10d, output.Sounds.Level6Unweighted012 / 10d) + Math.Pow(10d, output.Sounds.Level6Unweighted025 / 10d) + Math.Pow(10d, output.Sounds.Level6Unweighted050 / 10d) + Math.Pow(10d, output.Sounds.Level6Unweighted100 / 10d) + Math.Pow(10d, output.Sounds.Level6Unweighted200 / 10d) + Math.Pow(10d, output.Sounds.Level6Unweighted400 / 10d) + Math.Pow(10d, output.Sounds.Level6Unweighted800 / 10d);
                        output.Sounds.WorkingLw6 = 10d * Math.Log10(energySum);
                        if (!fan.IsTwinFan)
                        {
                            output.Sounds.WorkingLwA6 = output.Sounds.WorkingLwA4;
                        }
                        else
                        {
                            energySum = Math.Pow(10d, output.Sounds.Level6AWeighted006 / 10d) + Math.Pow(10d, output.Sounds.Level6AWeighted012 / 10d) + Math.Pow(10d, output.Sounds.Level6AWeighted025 / 10d) + Math.Pow(10d, output.Sounds.Level6AWeighted050 / 10d) + Math.Pow(10d, output.Sounds.Level6AWeighted100 / 10d) + Math.Pow(10d, output.Sounds.Level6AWeighted200 / 10d) + Math.Pow(10d, output.Sounds.Level6AWeighted400 / 10d) + Math.Pow(10d, output.Sounds.Level6AWeighted800 / 10d);
                            output.Sounds.WorkingLwA6 = 10d * Math.Log10(energySum);
                        }

                        // Clearing happens only after LwA6 has taken its value from WorkingLwA4,
                        // so that copy survives the reset.
                        output.Sounds.WorkingLwA4 = 0d;
                        output.Sounds.Level4Unweighted006 = 0d;
                        output.Sounds.Level4Unweighted012 = 0d;
                        output.Sounds.Level4Unweighted025 = 0d;
                        output.Sounds.Level4Unweighted050 = 0d;
                        output.Sounds.Level4Unweighted100 = 0d;
                        output.Sounds.Level4Unweighted200 = 0d;
                        output.Sounds.Level4Unweighted400 = 0d;
                        output.Sounds.Level4Unweighted800 = 0d;
                        output.Sounds.WorkingLw4 = 0d;
                        output.Sounds.Level4AWeighted006 = 0d;
                        output.Sounds.Level4AWeighted012 = 0d;
                        output.Sounds.Level4AWeighted025 = 0d;
                        output.Sounds.Level4AWeighted050 = 0d;
                        output.Sounds.Level4AWeighted100 = 0d;
                        output.Sounds.Level4AWeighted200 = 0d;
                        output.Sounds.Level4AWeighted400 = 0d;
                        output.Sounds.Level4AWeighted800 = 0d;
                    }
                }
                else if (eraResponse.ErrorCode.Code < -1)
                {
                    return eraResponse.ErrorCode;
                }
            }
        }

        // correzione A
        if (outletDbType.Equals("DBA"))
        {
            spectrumResponse = FindSpectrum(baseName, "DBA", "MAN", etaReference, output.WorkingRPM, ref data);
            if (spectrumResponse.ErrorCode.Equals(BlackBox4Library.ErrorCode.NoResults))
            {
                spectrumResponse = FindSpectrum(baseName, "DBA", "MAN", "ALL", output.WorkingRPM, ref data);
                if (spectrumResponse.ErrorCode.Equals(BlackBox4Library.ErrorCode.NoResults))
                {
                    return BlackBox4Library.ErrorCode.NoErrors;
                }
                else if (spectrumResponse.ErrorCode.Code < -1)
                {
                    return spectrumResponse.ErrorCode;
                }
            }
            else if (spectrumResponse.ErrorCode.Code < -1)
            {
                return spectrumResponse.ErrorCode;
            }

            if (spectrumResponse.HasErrors)
            {
                return spectrumResponse.ErrorCode;
            }
            else
            {
                spectrum = spectrumResponse.Data;
            }

            output.Sounds.Level4Unweighted006 = output.Sounds.WorkingLwA4 + spectrum[0].Value006;
            output.Sounds.Level4Unweighted012 = output.Sounds.WorkingLwA4 + spectrum[0].Value012;
            output.Sounds.Level4Unweighted025 = output.Sounds.WorkingLwA4 + spectrum[0].Value025;
            output.Sounds.Level4Unweighted050 = output.Sounds.WorkingLwA4 + spectrum[0].Value050;
            output.Sounds.Level4Unweighted100 = output.Sounds.WorkingLwA4 + spectrum[0].Value100;
            output.Sounds.Level4Unweighted200 = output.Sounds.WorkingLwA4 + spectrum[0].Value200;
            output.Sounds.Level4Unweighted400 = output.Sounds.WorkingLwA4 + spectrum[0].Value400;
            output.Sounds.Level4Unweighted800 = output.Sounds.WorkingLwA4 + spectrum[0].Value800;
            output.Sounds.Level4AWeighted006 = output.Sounds.Level4Unweighted006 - 26.2;
            output.Sounds.Level4AWeighted012 = output.Sounds.Level4Unweighted012 - 16.1;
            output.Sounds.Level4AWeighted025 = output.Sounds.Level4Unweighted025 - 8.6;
            output.Sounds.Level4AWeighted050 = output.Sounds.Level4Unweighted050 - 3.2;
            output.Sounds.Level4AWeighted100 = output.Sounds.Level4Unweighted100 - 0d;
            output.Sounds.Level4AWeighted200 = output.Sounds.Level4Unweighted200 - -1.2;
            output.Sounds.Level4AWeighted400 = output.Sounds.Level4Unweighted400 - -1d;
            output.Sounds.Level4AWeighted800 = output.Sounds.Level4Unweighted800 - 1.1;
            energySum = Math.Pow(10d, output.Sounds.Level4Unweighted006 / 10d) + Math.Pow(10d, output.Sounds.Level4Unweighted012 / 10d) + Math.Pow(10d, output.Sounds.Level4Unweighted025 / 10d) + Math.Pow(10d, output.Sounds.Level4Unweighted050 / 10d) + Math.Pow(10d, output.Sounds.Level4Unweighted100 / 10d) + Math.Pow(10d, output.Sounds.Level4Unweighted200 / 10d) + Math.Pow(10d, output.Sounds.Level4Unweighted400 / 10d) + Math.Pow(10d, output.Sounds.Level4Unweighted800 / 10d);
            output.Sounds.WorkingLw4 = 10d * Math.Log10(energySum);

            // Calcolo livello sonoro a valle della ventola
            if (useEraFlag)
            {
                // Same Era step as the unweighted outlet path, but keyed on "DBA" and starting
                // from outlet bands rebuilt from the A-weighted level.
                eraResponse = FindEra(baseName, "DBA", "ALL", output.WorkingRPM, ref data);
                if (eraResponse.ErrorCode.Equals(BlackBox4Library.ErrorCode.NoErrors))
                {
                    era = eraResponse.Data;
                    if (args.OutletType == BlackBox4Library.OutletType.Ducted)
                    {
                        output.Sounds.Level6dUnweighted06 = output.Sounds.Level4Unweighted006 + era[0].Cor006;
                        output.Sounds.Level6dUnweighted12 = output.Sounds.Level4Unweighted012 + era[0].Cor012;
                        output.Sounds.Level6dUnweighted25 = output.Sounds.Level4Unweighted025 + era[0].Cor025;
                        output.Sounds.Level6dUnweighted50 = output.Sounds.Level4Unweighted050 + era[0].Cor050;
                        output.Sounds.Level6dUnweighted10 = output.Sounds.Level4Unweighted100 + era[0].Cor100;
                        output.Sounds.Level6dUnweighted20 = output.Sounds.Level4Unweighted200 + era[0].Cor200;
                        output.Sounds.Level6dUnweighted40 = output.Sounds.Level4Unweighted400 + era[0].Cor400;
                        output.Sounds.Level6dUnweighted80 = output.Sounds.Level4Unweighted800 + era[0].Cor800;
                        output.Sounds.Level6dAWeighted06 = output.Sounds.Level6dUnweighted06 - 26.2;
                        output.Sounds.Level6dAWeighted12 = output.Sounds.Level6dUnweighted12 - 16.1;
                        output.Sounds.Level6dAWeighted25 = output.Sounds.Level6dUnweighted25 - 8.6;
                        output.Sounds.Level6dAWeighted50 = output.Sounds.Level6dUnweighted50 - 3.2;
                        output.Sounds.Level6dAWeighted10 = output.Sounds.Level6dUnweighted10 - 0d;
                        output.Sounds.Level6dAWeighted20 = output.Sounds.Level6dUnweighted20 - -1.2;
                        output.Sounds.Level6dAWeighted40 = output.Sounds.Level6dUnweighted40 - -1d;
                        output.Sounds.Level6dAWeighted80 = output.Sounds.Level6dUnweighted80 - 1.1;
                        energySum = Math.Pow(10d, output.Sounds.Level6dUnweighted06 / 10d) + Math.Pow(10d, output.Sounds.Level6dUnweighted12 / 10d) + Math.Pow(10d, output.Sounds.Level6dUnweighted25 / 10d) + Math.Pow(10d, output.Sounds.Level6dUnweighted50 / 10d) + Math.Pow(10d, output.Sounds.Level6dUnweighted10 / 10d) + Math.Pow(10d, output.Sounds.Level6dUnweighted20 / 10d) + Math.Pow(10d, output.Sounds.Level6dUnweighted40 / 10d) + Math.Pow(10d, output.Sounds.Level6dUnweighted80 / 10d);
                        output.Sounds.WorkingLw6d = 10d * Math.Log10(energySum);
                        if (!fan.IsTwinFan)
                        {
                            output.Sounds.WorkingLwA6d = output.Sounds.WorkingLwA4;
                        }
                        else
                        {
                            energySum = Math.Pow(10d, output.Sounds.Level6dAWeighted06 / 10d) + Math.Pow(10d, output.Sounds.Level6dAWeighted12 / 10d) + Math.Pow(10d, output.Sounds.Level6dAWeighted25 / 10d) + Math.Pow(10d, output.Sounds.Level6dAWeighted50 / 10d) + Math.Pow(10d, output.Sounds.Level6dAWeighted10 / 10d) + Math.Pow(10d, output.Sounds.Level6dAWeighted20 / 10d) + Math.Pow(10d, output.Sounds.Level6dAWeighted40 / 10d) + Math.Pow(10d, output.Sounds.Level6dAWeighted80 / 10d);
                            output.Sounds.WorkingLwA6d = 10d * Math.Log10(energySum);
                        }

                        if (fan.IsOnlyLw6Ok)
                        {
                            output.Sounds.WorkingLwA4 = 0d;
                            output.Sounds.Level4Unweighted006 = 0d;
                            output.Sounds.Level4Unweighted012 = 0d;
                            output.Sounds.Level4Unweighted025 = 0d;
                            output.Sounds.Level4Unweighted050 = 0d;
                            output.Sounds.Level4Unweighted100 = 0d;
                            output.Sounds.Level4Unweighted200 = 0d;
                            output.Sounds.Level4Unweighted400 = 0d;
                            output.Sounds.Level4Unweighted800 = 0d;
                            output.Sounds.WorkingLw4 = 0d;
                            output.Sounds.Level4AWeighted006 = 0d;
                            output.Sounds.Level4AWeighted012 = 0d;
                            output.Sounds.Level4AWeighted025 = 0d;
                            output.Sounds.Level4AWeighted050 = 0d;
                            output.Sounds.Level4AWeighted100 = 0d;
                            output.Sounds.Level4AWeighted200 = 0d;
                            output.Sounds.Level4AWeighted400 = 0d;
                            output.Sounds.Level4AWeighted800 = 0d;
                        }
                    }
                    else
                    {
                        output.Sounds.Level6Unweighted006 = output.Sounds.Level4Unweighted006 + era[0].Cor006;
                        output.Sounds.Level6Unweighted012 = output.Sounds.Level4Unweighted012 + era[0].Cor012;
                        output.Sounds.Level6Unweighted025 = output.Sounds.Level4Unweighted025 + era[0].Cor025;
                        output.Sounds.Level6Unweighted050 = output.Sounds.Level4Unweighted050 + era[0].Cor050;
                        output.Sounds.Level6Unweighted100 = output.Sounds.Level4Unweighted100 + era[0].Cor100;
                        output.Sounds.Level6Unweighted200 = output.Sounds.Level4Unweighted200 + era[0].Cor200;
                        output.Sounds.Level6Unweighted400 = output.Sounds.Level4Unweighted400 + era[0].Cor400;
                        output.Sounds.Level6Unweighted800 = output.Sounds.Level4Unweighted800 + era[0].Cor800;
                        output.Sounds.Level6AWeighted006 = output.Sounds.Level6Unweighted006 - 26.2;
                        output.Sounds.Level6AWeighted012 = output.Sounds.Level6Unweighted012 - 16.1;
                        output.Sounds.Level6AWeighted025 = output.Sounds.Level6Unweighted025 - 8.6;
                        output.Sounds.Level6AWeighted050 = output.Sounds.Level6Unweighted050 - 3.2;
                        output.Sounds.Level6AWeighted100 = output.Sounds.Level6Unweighted100 - 0d;
                        output.Sounds.Level6AWeighted200 = output.Sounds.Level6Unweighted200 - -1.2;
                        output.Sounds.Level6AWeighted400 = output.Sounds.Level6Unweighted400 - -1d;
                        output.Sounds.Level6AWeighted800 = output.Sounds.Level6Unweighted800 - 1.1;
                        energySum = Math.Pow(10d, output.Sounds.Level6Unweighted006 / 10d) + Math.Pow(10d, output.Sounds.Level6Unweighted012 / 10d) + Math.Pow(10d, output.Sounds.Level6Unweighted025 / 10d) + Math.Pow(10d, output.Sounds.Level6Unweighted050 / 10d) + Math.Pow(10d, output.Sounds.Level6Unweighted100 / 10d) + Math.Pow(10d, output.Sounds.Level6Unweighted200 / 10d) + Math.Pow(10d, output.Sounds.Level6Unweighted400 / 10d) + Math.Pow(10d, output.Sounds.Level6Unweighted800 / 10d);
                        output.Sounds.WorkingLw6 = 10d * Math.Log10(energySum);
                        if (!fan.IsTwinFan)
                        {
                            output.Sounds.WorkingLwA6 = output.Sounds.WorkingLwA4;
                        }
                        else
                        {
                            energySum = Math.Pow(10d, output.Sounds.Level6AWeighted006 / 10d) + Math.Pow(10d, output.Sounds.Level6AWeighted012 / 10d) + Math.Pow(10d, output.Sounds.Level6AWeighted025 / 10d) + Math.Pow(10d, output.Sounds.Level6AWeighted050 / 10d) + Math.Pow(10d, output.Sounds.Level6AWeighted100 / 10d) + Math.Pow(10d, output.Sounds.Level6AWeighted200 / 10d) + Math.Pow(10d, output.Sounds.Level6AWeighted400 / 10d) + Math.Pow(10d, output.Sounds.Level6AWeighted800 / 10d);
                            output.Sounds.WorkingLwA6 = 10d * Math.Log10(energySum);
                        }

                        output.Sounds.WorkingLwA4 = 0d;
                        output.Sounds.Level4Unweighted006 = 0d;
                        output.Sounds.Level4Unweighted012 = 0d;
                        output.Sounds.Level4Unweighted025 = 0d;
                        output.Sounds.Level4Unweighted050 = 0d;
                        output.Sounds.Level4Unweighted100 = 0d;
                        output.Sounds.Level4Unweighted200 = 0d;
                        output.Sounds.Level4Unweighted400 = 0d;
                        output.Sounds.Level4Unweighted800 = 0d;
                        output.Sounds.WorkingLw4 = 0d;
                        output.Sounds.Level4AWeighted006 = 0d;
                        output.Sounds.Level4AWeighted012 = 0d;
                        output.Sounds.Level4AWeighted025 = 0d;
                        output.Sounds.Level4AWeighted050 = 0d;
                        output.Sounds.Level4AWeighted100 = 0d;
                        output.Sounds.Level4AWeighted200 = 0d;
                        output.Sounds.Level4AWeighted400 = 0d;
                        output.Sounds.Level4AWeighted800 = 0d;
                    }
                }
                else if (eraResponse.ErrorCode.Code < -1)
                {
                    return eraResponse.ErrorCode;
                }
            }
        }

        // Lw5 repeats the same ambiguity check, reusing the Lw3Error code, and then the same two
        // spectrum directions with the inlet ("ASP") spectra and no Era step.
        if (output.Sounds.WorkingLw5 > Constants.ZERO && output.Sounds.WorkingLwA5 > Constants.ZERO)
        {
            return BlackBox4Library.ErrorCode.Lw3Error;
        }
        else if (output.Sounds.WorkingLw5 > Constants.ZERO)
        {
            inletDbType = "DB";
        }
        else if (output.Sounds.WorkingLwA5 > Constants.ZERO)
        {
            inletDbType = "DBA";
        }
        else
        {
            inletDbType = "-";
        }

        if (inletDbType.Equals("DB"))
        {
            spectrumResponse = FindSpectrum(baseName, "DB", "ASP", etaReference, output.WorkingRPM, ref data);
            if (spectrumResponse.ErrorCode.Equals(BlackBox4Library.ErrorCode.NoResults))
            {
                spectrumResponse = FindSpectrum(baseName, "DB", "ASP", "ALL", output.WorkingRPM, ref data);
                if (spectrumResponse.ErrorCode.Equals(BlackBox4Library.ErrorCode.NoResults))
                {
                    return BlackBox4Library.ErrorCode.NoErrors;
                }
                else if (spectrumResponse.ErrorCode.Code < -1)
                {
                    return spectrumResponse.ErrorCode;
                }
            }
            else if (spectrumResponse.ErrorCode.Code < -1)
            {
                return spectrumResponse.ErrorCode;
            }

            spectrum = spectrumResponse.Data;

            output.Sounds.Level5Unweighted006 = output.Sounds.WorkingLw5 - spectrum[0].Value006;
            output.Sounds.Level5Unweighted012 = output.Sounds.WorkingLw5 - spectrum[0].Value012;
            output.Sounds.Level5Unweighted025 = output.Sounds.WorkingLw5 - spectrum[0].Value025;
            output.Sounds.Level5Unweighted050 = output.Sounds.WorkingLw5 - spectrum[0].Value050;
            output.Sounds.Level5Unweighted100 = output.Sounds.WorkingLw5 - spectrum[0].Value100;
            output.Sounds.Level5Unweighted200 = output.Sounds.WorkingLw5 - spectrum[0].Value200;
            output.Sounds.Level5Unweighted400 = output.Sounds.WorkingLw5 - spectrum[0].Value400;
            output.Sounds.Level5Unweighted800 = output.Sounds.WorkingLw5 - spectrum[0].Value800;
            output.Sounds.Level5AWeighted006 = output.Sounds.WorkingLw5 - spectrum[0].Value006 - 26.2;
            output.Sounds.Level5AWeighted012 = output.Sounds.WorkingLw5 - spectrum[0].Value012 - 16.1;
            output.Sounds.Level5AWeighted025 = output.Sounds.WorkingLw5 - spectrum[0].Value025 - 8.6;
            output.Sounds.Level5AWeighted050 = output.Sounds.WorkingLw5 - spectrum[0].Value050 - 3.2;
            output.Sounds.Level5AWeighted100 = output.Sounds.WorkingLw5 - spectrum[0].Value100 - 0d;
            output.Sounds.Level5AWeighted200 = output.Sounds.WorkingLw5 - spectrum[0].Value200 - -1.2;
            output.Sounds.Level5AWeighted400 = output.Sounds.WorkingLw5 - spectrum[0].Value400 - -1d;
            output.Sounds.Level5AWeighted800 = output.Sounds.WorkingLw5 - spectrum[0].Value800 - 1.1;
            energySum = Math.Pow(10d, output.Sounds.Level5AWeighted006 / 10d) + Math.Pow(10d, output.Sounds.Level5AWeighted012 / 10d) + Math.Pow(10d, output.Sounds.Level5AWeighted025 / 10d) + Math.Pow(10d, output.Sounds.Level5AWeighted050 / 10d) + Math.Pow(10d, output.Sounds.Level5AWeighted100 / 10d) + Math.Pow(10d, output.Sounds.Level5AWeighted200 / 10d) + Math.Pow(10d, output.Sounds.Level5AWeighted400 / 10d) + Math.Pow(10d, output.Sounds.Level5AWeighted800 / 10d);
            output.Sounds.WorkingLwA5 = 10d * Math.Log10(energySum);
        }

        if (inletDbType.Equals("DBA"))
        {
            // correzione A
            spectrumResponse = FindSpectrum(baseName, "DBA", "ASP", etaReference, output.WorkingRPM, ref data);
            if (spectrumResponse.ErrorCode.Equals(BlackBox4Library.ErrorCode.NoResults))
            {
                spectrumResponse = FindSpectrum(baseName, "DBA", "ASP", "ALL", output.WorkingRPM, ref data);
                if (spectrumResponse.ErrorCode.Equals(BlackBox4Library.ErrorCode.NoResults))
                {
                    return BlackBox4Library.ErrorCode.NoErrors;
                }
                else if (spectrumResponse.ErrorCode.Code < -1)
                {
                    return spectrumResponse.ErrorCode;
                }
            }
            else if (spectrumResponse.ErrorCode.Code < -1)
            {
                return spectrumResponse.ErrorCode;
            }

            spectrum = spectrumResponse.Data;

            output.Sounds.Level5Unweighted006 = output.Sounds.WorkingLwA5 + spectrum[0].Value006;
            output.Sounds.Level5Unweighted012 = output.Sounds.WorkingLwA5 + spectrum[0].Value012;
            output.Sounds.Level5Unweighted025 = output.Sounds.WorkingLwA5 + spectrum[0].Value025;
            output.Sounds.Level5Unweighted050 = output.Sounds.WorkingLwA5 + spectrum[0].Value050;
            output.Sounds.Level5Unweighted100 = output.Sounds.WorkingLwA5 + spectrum[0].Value100;
            output.Sounds.Level5Unweighted200 = output.Sounds.WorkingLwA5 + spectrum[0].Value200;
            output.Sounds.Level5Unweighted400 = output.Sounds.WorkingLwA5 + spectrum[0].Value400;
            output.Sounds.Level5Unweighted800 = output.Sounds.WorkingLwA5 + spectrum[0].Value800;
            output.Sounds.Level5AWeighted006 = output.Sounds.WorkingLwA5 + spectrum[0].Value006 - 26.2;
            output.Sounds.Level5AWeighted012 = output.Sounds.WorkingLwA5 + spectrum[0].Value012 - 16.1;
            output.Sounds.Level5AWeighted025 = output.Sounds.WorkingLwA5 + spectrum[0].Value025 - 8.6;
            output.Sounds.Level5AWeighted050 = output.Sounds.WorkingLwA5 + spectrum[0].Value050 - 3.2;
            output.Sounds.Level5AWeighted100 = output.Sounds.WorkingLwA5 + spectrum[0].Value100 - 0d;
            output.Sounds.Level5AWeighted200 = output.Sounds.WorkingLwA5 + spectrum[0].Value200 - -1.2;
            output.Sounds.Level5AWeighted400 = output.Sounds.WorkingLwA5 + spectrum[0].Value400 - -1d;
            output.Sounds.Level5AWeighted800 = output.Sounds.WorkingLwA5 + spectrum[0].Value800 - 1.1;
            energySum = Math.Pow(10d, output.Sounds.Level5Unweighted006 / 10d) + Math.Pow(10d, output.Sounds.Level5Unweighted012 / 10d) + Math.Pow(10d, output.Sounds.Level5Unweighted025 / 10d) + Math.Pow(10d, output.Sounds.Level5Unweighted050 / 10d) + Math.Pow(10d, output.Sounds.Level5Unweighted100 / 10d) + Math.Pow(10d, output.Sounds.Level5Unweighted200 / 10d) + Math.Pow(10d, output.Sounds.Level5Unweighted400 / 10d) + Math.Pow(10d, output.Sounds.Level5Unweighted800 / 10d);
            output.Sounds.WorkingLw5 = 10d * Math.Log10(energySum);
        }

        // Fallbacks when no A-weighted Lw7 level exists: the outlet A-weighted level is tried
        // first, then the A-weighted Lw6 level if the first still left 0. The exact comparison
        // with 0 matches the literal zeros written above.
        if (output.Sounds.WorkingLwA7 == 0d && fan.FlagLw7Lw4)
        {
            output.Sounds.WorkingLwA7 = output.Sounds.WorkingLwA4;
        }

        if (output.Sounds.WorkingLwA7 == 0d && fan.FlagLw7Lw6)
        {
            output.Sounds.WorkingLwA7 = output.Sounds.WorkingLwA6;
        }

        return BlackBox4Library.ErrorCode.NoErrors;
    }

    /// <summary>
    /// Resets the three instability flags, then sets each one only when the eta reference is "SIN",
    /// its RPMInstability threshold is positive and rpm is strictly above it. Example: thresholds
    /// 1200, 0 and 1500 at 1300 rpm set only InstabilityA1. An exception inside the try comes back
    /// as SetInstabilityError.
    /// </summary>
    private static BlackBox4Library.ErrorCode SetInstability(string etaReference, ref BlackBox4Library.BBDataSet.FanDataRow fan, ref BlackBox4Library.GetFanOutputData output, int rpm)
    {
        try
        {
            output.InstabilityA1 = false;
            output.InstabilityA2 = false;
            output.InstabilityA3 = false;
            if (etaReference.Equals("SIN"))
            {
                if (fan.RPMInstability1 > 0 && rpm > fan.RPMInstability1)
                {
                    output.InstabilityA1 = true;
                }

                if (fan.RPMInstability2 > 0 && rpm > fan.RPMInstability2)
                {
                    output.InstabilityA2 = true;
                }

                if (fan.RPMInstability3 > 0 && rpm > fan.RPMInstability3)
                {
                    output.InstabilityA3 = true;
                }
            }

            return BlackBox4Library.ErrorCode.NoErrors;
        }
        catch (Exception)
        {
            return BlackBox4Library.ErrorCode.SetInstabilityError;
        }
    }

    /// <summary>
    /// Returns every Spectrum row for the base name, dB type, side and eta reference whose
    /// MinLimit..MaxLimit range contains rpm, with both ends inclusive. An empty match is returned
    /// with NoResults and an empty array, and any exception becomes FindSpectrumError.
    /// </summary>
    private static BlackBox4Library.Response<BlackBox4Library.BBDataSet.SpectrumRow[]> FindSpectrum(string baseName, string dbType, string dbSide, string etaReference, double rpm, ref BlackBox4Library.BBDataSet data)
    {
        BlackBox4Library.BBDataSet.SpectrumRow[] rows = null;
        try
        {
            // Strings must match exactly, including case. No sort is applied, so the row [0] that
            // callers read is the first match in table order.
            rows = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(data.Spectrum, row => row.BaseName.Equals(baseName) && row.DbType.Equals(dbType) && row.EraType.Equals(dbSide) && row.EtaReference.Equals(etaReference) && row.MinLimit <= rpm && row.MaxLimit >= rpm));
            if (rows.Length != 0)
            {
                return new BlackBox4Library.Response<BlackBox4Library.BBDataSet.SpectrumRow[]>(rows);
            }
            else
            {
                return new BlackBox4Library.Response<BlackBox4Library.BBDataSet.SpectrumRow[]>(rows, BlackBox4Library.ErrorCode.NoResults);
            }
        }
        catch (Exception)
        {
            return new BlackBox4Library.Response<BlackBox4Library.BBDataSet.SpectrumRow[]>(BlackBox4Library.ErrorCode.FindSpectrumError);
        }
    }

    /// <summary>
    /// Same search as FindSpectrum, but on the Era table through a DataTable.Select filter string.
    /// The rpm is formatted in the current culture and then passed through
    /// DecimalFormatter.FormatDecimals; the rpm range is again inclusive at both ends.
    /// </summary>
    private static BlackBox4Library.Response<BlackBox4Library.BBDataSet.EraRow[]> FindEra(string baseName, string dbType, string etaReference, double rpm, ref BlackBox4Library.BBDataSet data)
    {
        string filter;
        BlackBox4Library.BBDataSet.EraRow[] rows = null;
        try
        {
            filter = string.Format("BaseName = '{0}' AND DbType = '{1}' AND EtaReference = '{2}' AND MinLimit <= {3} AND  MaxLimit >= {3}", baseName, dbType, etaReference, rpm);
            filter = DecimalFormatter.FormatDecimals(filter);
            rows = (BlackBox4Library.BBDataSet.EraRow[])data.Era.Select(filter);
            if (rows.Length != 0)
            {
                return new BlackBox4Library.Response<BlackBox4Library.BBDataSet.EraRow[]>(rows);
            }
            else
            {
                return new BlackBox4Library.Response<BlackBox4Library.BBDataSet.EraRow[]>(rows, BlackBox4Library.ErrorCode.NoResults);
            }
        }
        catch (Exception)
        {
            return new BlackBox4Library.Response<BlackBox4Library.BBDataSet.EraRow[]>(BlackBox4Library.ErrorCode.FindEraError);
        }
    }

    /// <summary>
    /// Replaces the Lw5 and Lw7 octave bands and overall levels with values built from the AMCA
    /// tables, when data exist. GetFan runs it after CalculateSounds, so for these two paths AMCA
    /// values overwrite the polynomial ones. A failed or empty lookup leaves levels at all zeros,
    /// and the levels[0] &gt; 0 test then skips that path.
    /// </summary>
    private static BlackBox4Library.ErrorCode CalculateAmcaSounds(ref BlackBox4Library.BBDataSet.FanDataRow fan, double rpm, double volume, ref BlackBox4Library.BBDataSet data, ref BlackBox4Library.GetFanOutputData output)
    {
        double[] levels = new double[8];
        double energySum;
        // levels is replaced only when the response has no errors; the test below also requires
        // NoErrors before anything is written.
        BlackBox4Library.Response<double[]> response = GetAmcaOctaveLevels(ref fan, "Lw5", rpm, volume, ref data);
        if (!response.HasErrors)
        {
            levels = response.Data;
        }

        if (levels[0] > 0d && response.ErrorCode.Equals(BlackBox4Library.ErrorCode.NoErrors))
        {
            output.Sounds.Level5Unweighted006 = levels[0];
            output.Sounds.Level5Unweighted012 = levels[1];
            output.Sounds.Level5Unweighted025 = levels[2];
            output.Sounds.Level5Unweighted050 = levels[3];
            output.Sounds.Level5Unweighted100 = levels[4];
            output.Sounds.Level5Unweighted200 = levels[5];
            output.Sounds.Level5Unweighted400 = levels[6];
            output.Sounds.Level5Unweighted800 = levels[7];
            output.Sounds.Level5AWeighted006 = levels[0] - 26.2;
            output.Sounds.Level5AWeighted012 = levels[1] - 16.1;
            output.Sounds.Level5AWeighted025 = levels[2] - 8.6;
            output.Sounds.Level5AWeighted050 = levels[3] - 3.2;
            output.Sounds.Level5AWeighted100 = levels[4] - 0d;
            output.Sounds.Level5AWeighted200 = levels[5] - -1.2;
            output.Sounds.Level5AWeighted400 = levels[6] - -1d;
            output.Sounds.Level5AWeighted800 = levels[7] - 1.1;
            // Overall levels are energy sums: 10·log10 of the summed 10^(L/10). Example: eight
            // bands of 70 dB give 70 + 10·log10(8) ≈ 79.0 dB.
            energySum = Math.Pow(10d, output.Sounds.Level5Unweighted006 / 10d) + Math.Pow(10d, output.Sounds.Level5Unweighted012 / 10d) + Math.Pow(10d, output.Sounds.Level5Unweighted025 / 10d) + Math.Pow(10d, output.Sounds.Level5Unweighted050 / 10d) + Math.Pow(10d, output.Sounds.Level5Unweighted100 / 10d) + Math.Pow(10d, output.Sounds.Level5Unweighted200 / 10d) + Math.Pow(10d, output.Sounds.Level5Unweighted400 / 10d) + Math.Pow(10d, output.Sounds.Level5Unweighted800 / 10d);
            output.Sounds.WorkingLw5 = 10d * Math.Log10(energySum);
            energySum = Math.Pow(10d, output.Sounds.Level5AWeighted006 / 10d) + Math.Pow(10d, output.Sounds.Level5AWeighted012 / 10d) + Math.Pow(10d, output.Sounds.Level5AWeighted025 / 10d) + Math.Pow(10d, output.Sounds.Level5AWeighted050 / 10d) + Math.Pow(10d, output.Sounds.Level5AWeighted100 / 10d) + Math.Pow(10d, output.Sounds.Level5AWeighted200 / 10d) + Math.Pow(10d, output.Sounds.Level5AWeighted400 / 10d) + Math.Pow(10d, output.Sounds.Level5AWeighted800 / 10d);
            output.Sounds.WorkingLwA5 = 10d * Math.Log10(energySum);
        }

        // A fresh zero array keeps the Lw5 data from passing the Lw7 test when the second lookup
        // fails.
        levels = new double[8];
        response = GetAmcaOctaveLevels(ref fan, "Lw7", rpm, volume, ref data);
        if (!response.HasErrors)
        {
            levels = response.Data;
        }

        if (levels[0] > 0d && response.ErrorCode.Equals(BlackBox4Library.ErrorCode.NoErrors))
        {
            output.Sounds.Level7Unweighted006 = levels[0];
            output.Sounds.Level7Unweighted012 = levels[1];
            output.Sounds.Level7Unweighted025 = levels[2];
            output.Sounds.Level7Unweighted050 = levels[3];
            output.Sounds.Level7Unweighted100 = levels[4];
            output.Sounds.Level7Unweighted200 = levels[5];
            output.Sounds.Level7Unweighted400 = levels[6];
            output.Sounds.Level7Unweighted800 = levels[7];
            output.Sounds.Level7AWeighted006 = levels[0] - 26.2;
            output.Sounds.Level7AWeighted012 = levels[1] - 16.1;
            output.Sounds.Level7AWeighted025 = levels[2] - 8.6;
            output.Sounds.Level7AWeighted050 = levels[3] - 3.2;
            output.Sounds.Level7AWeighted100 = levels[4] - 0d;
            output.Sounds.Level7AWeighted200 = levels[5] - -1.2;
            output.Sounds.Level7AWeighted400 = levels[6] - -1d;
            output.Sounds.Level7AWeighted800 = levels[7] - 1.1;
            energySum = Math.Pow(10d, output.Sounds.Level7Unweighted006 / 10d) + Math.Pow(10d, output.Sounds.Level7Unweighted012 / 10d) + Math.Pow(10d, output.Sounds.Level7Unweighted025 / 10d) + Math.Pow(10d, output.Sounds.Level7Unweighted050 / 10d) + Math.Pow(10d, output.Sounds.Level7Unweighted100 / 10d) + Math.Pow(10d, output.Sounds.Level7Unweighted200 / 10d) + Math.Pow(10d, output.Sounds.Level7Unweighted400 / 10d) + Math.Pow(10d, output.Sounds.Level7Unweighted800 / 10d);
            output.Sounds.WorkingLw7 = 10d * Math.Log10(energySum);
            energySum = Math.Pow(10d, output.Sounds.Level7AWeighted006 / 10d) + Math.Pow(10d, output.Sounds.Level7AWeighted012 / 10d) + Math.Pow(10d, output.Sounds.Level7AWeighted025 / 10d) + Math.Pow(10d, output.Sounds.Level7AWeighted050 / 10d) + Math.Pow(10d, output.Sounds.Level7AWeighted100 / 10d) + Math.Pow(10d, output.Sounds.Level7AWeighted200 / 10d) + Math.Pow(10d, output.Sounds.Level7AWeighted400 / 10d) + Math.Pow(10d, output.Sounds.Level7AWeighted800 / 10d);
            output.Sounds.WorkingLwA7 = 10d * Math.Log10(energySum);
        }

        return BlackBox4Library.ErrorCode.NoErrors;
    }

    /// <summary>
    /// Builds eight octave levels for one sound type at working speed rpm and flow volume in m³/h.
    /// It picks the stored test speeds that bracket rpm and interpolates each stored spectrum to
    /// the working flow. Each spectrum becomes 24 third-octave levels, the ASP Era corrections are
    /// subtracted, the two speeds are blended linearly, and each run of three bands is summed into
    /// one octave. It returns NoResults when no rows exist and FindSpectrumError on any exception.
    /// </summary>
    private static BlackBox4Library.Response<double[]> GetAmcaOctaveLevels(ref BlackBox4Library.BBDataSet.FanDataRow fan, string soundType, double rpm, double volume, ref BlackBox4Library.BBDataSet data)
    {
        double nFunzi = rpm;
        string baseName;
        string filter;
        double[] octaveLevels = new double[8];
        int stampoDue = 0;
        int stampoTre = 0;
        double[] spectrum1 = new double[56];
        double[] spectrum3 = new double[56];
        double[] cor1 = new double[24];
        double[] cor2 = new double[24];
        double[] corss = new double[24];
        baseName = fan.BaseName;
        try
        {
            filter = string.Format("BaseName = '{0}' AND SoundType = '{1}'", baseName, soundType);
            // The rows are sorted by RPM and then Volume within a base name and sound type, and
            // InterpolateAmcaSpectrum relies on this order to find neighbouring rows by position.
            BlackBox4Library.BBDataSet.SpectrumAmcaRow[] spectrumRows = (BlackBox4Library.BBDataSet.SpectrumAmcaRow[])data.SpectrumAmca.Select(filter, "SerieCode, BaseName, SoundType, RPM, Volume");
            filter = string.Format("BaseName = '{0}' AND EraType = 'ASP'", baseName);
            BlackBox4Library.BBDataSet.EraAmcaRow[] eraRows = (BlackBox4Library.BBDataSet.EraAmcaRow[])data.EraAmca.Select(filter);
            if (spectrumRows.Length != 0)
            {
                // stampoTre ends as the stored speed at or below rpm and stampoDue as the one at
                // or above; a stampoDue of 0 means only one spectrum is used. At or above the
                // highest stored speed, or at or below the lowest, the nearest stored speed is
                // used alone. Example: stored 1000, 1500 and 2000 with rpm 1200 give 1000 and
                // 1500.
                stampoDue = System.Linq.Enumerable.Max(spectrumRows, x => x.RPM);

                if (nFunzi >= stampoDue)
                {
                    stampoTre = stampoDue;
                    stampoDue = 0;
                }
                else
                {
                    stampoTre = System.Linq.Enumerable.Min(spectrumRows, x => x.RPM);
                    if (nFunzi <= stampoTre)
                    {
                        stampoDue = 0;
                    }
                    else
                    {
                        stampoTre = System.Linq.Enumerable.Max(System.Linq.Enumerable.Where(spectrumRows, x => x.RPM <= nFunzi), x => x.RPM);
                        stampoDue = System.Linq.Enumerable.Min(System.Linq.Enumerable.Where(spectrumRows, x => x.RPM >= nFunzi), x => x.RPM);
                    }
                }

                // spectrum3 is always built at the lower or only speed; spectrum1 and cor2 are
                // built only when an upper speed exists.
                spectrum3 = InterpolateAmcaSpectrum(volume, stampoTre, nFunzi, ref spectrumRows);
                if (stampoDue > 0)
                {
                    spectrum1 = InterpolateAmcaSpectrum(volume, stampoDue, nFunzi, ref spectrumRows);
                    cor2 = CalculateThirdOctaveLevels(nFunzi, spectrum1, ref fan);
                }

                cor1 = CalculateThirdOctaveLevels(nFunzi, spectrum3, ref fan);

                // Only the first ASP Era row is applied, subtracted band by band in index order.
                // Without such a row the third-octave levels are used as computed.
                if (eraRows.Length != 0)
                {
                    cor1[0] = cor1[0] - eraRows[0].cor005;
                    cor1[1] = cor1[1] - eraRows[0].cor006;
                    cor1[2] = cor1[2] - eraRows[0].cor008;
                    cor1[3] = cor1[3] - eraRows[0].cor010;
                    cor1[4] = cor1[4] - eraRows[0].cor012;
                    cor1[5] = cor1[5] - eraRows[0].cor016;
                    cor1[6] = cor1[6] - eraRows[0].cor020;
                    cor1[7] = cor1[7] - eraRows[0].cor025;
                    cor1[8] = cor1[8] - eraRows[0].cor031;
                    cor1[9] = cor1[9] - eraRows[0].cor040;
                    cor1[10] = cor1[10] - eraRows[0].cor050;
                    cor1[11] = cor1[11] - eraRows[0].cor063;
                    cor1[12] = cor1[12] - eraRows[0].cor080;
                    cor1[13] = cor1[13] - eraRows[0].cor100;
                    cor1[14] = cor1[14] - eraRows[0].cor125;
                    cor1[15] = cor1[15] - eraRows[0].cor160;
                    cor1[16] = cor1[16] - eraRows[0].cor200;
                    cor1[17] = cor1[17] - eraRows[0].cor250;
                    cor1[18] = cor1[18] - eraRows[0].cor315;
                    cor1[19] = cor1[19] - eraRows[0].cor400;
                    cor1[20] = cor1[20] - eraRows[0].cor500;
                    cor1[21] = cor1[21] - eraRows[0].cor630;
                    cor1[22] = cor1[22] - eraRows[0].cor800;
                    cor1[23] = cor1[23] - eraRows[0].cor10k;
                    if (stampoDue > 0)
                    {
                        cor2[0] = cor2[0] - eraRows[0].cor005;
                        cor2[1] = cor2[1] - eraRows[0].cor006;
                        cor2[2] = cor2[2] - eraRows[0].cor008;
                        cor2[3] = cor2[3] - eraRows[0].cor010;
                        cor2[4] = cor2[4] - eraRows[0].cor012;
                        cor2[5] = cor2[5] - eraRows[0].cor016;
                        cor2[6] = cor2[6] - eraRows[0].cor020;
                        cor2[7] = cor2[7] - eraRows[0].cor025;
                        cor2[8] = cor2[8] - eraRows[0].cor031;
                        cor2[9] = cor2[9] - eraRows[0].cor040;
                        cor2[10] = cor2[10] - eraRows[0].cor050;
                        cor2[11] = cor2[11] - eraRows[0].cor063;
                        cor2[12] = cor2[12] - eraRows[0].cor080;
                        cor2[13] = cor2[13] - eraRows[0].cor100;
                        cor2[14] = cor2[14] - eraRows[0].cor125;
                        cor2[15] = cor2[15] - eraRows[0].cor160;
                        cor2[16] = cor2[16] - eraRows[0].cor200;
                        cor2[17] = cor2[17] - eraRows[0].cor250;
                        cor2[18] = cor2[18] - eraRows[0].cor315;
                        cor2[19] = cor2[19] - eraRows[0].cor400;
                        cor2[20] = cor2[20] - eraRows[0].cor500;
                        cor2[21] = cor2[21] - eraRows[0].cor630;
                        cor2[22] = cor2[22] - eraRows[0].cor800;
                        cor2[23] = cor2[23] - eraRows[0].cor10k;
                    }
                }

                for (int n1 = 0; n1 <= 23; n1++)
                {
                    // The blend is linear in rpm. With 1000 and 1500 and rpm 1200, cor1 (at 1000)
                    // gets weight 0.6 and cor2 (at 1500) gets 0.4. When rpm equals a stored speed
                    // both bounds coincide and cor1 is used alone, which avoids a zero divisor.
                    if (stampoDue == stampoTre || stampoDue == 0)
                    {
                        corss[n1] = cor1[n1];
                    }
                    else
                    {
                        corss[n1] = cor1[n1] * (stampoDue - nFunzi) / (stampoDue - stampoTre) + cor2[n1] * (nFunzi - stampoTre) / (stampoDue - stampoTre);
                    }
                }

                // Each octave is the energy sum of three consecutive third-octave bands, so the 24
                // bands fold into 8. Example: three bands at 60 dB give 60 + 10·log10(3) ≈ 64.8
                // dB.
                octaveLevels[0] = 10d * Math.Log10(Math.Pow(10d, corss[0] / 10d) + Math.Pow(10d, corss[1] / 10d) + Math.Pow(10d, corss[2] / 10d));
                octaveLevels[1] = 10d * Math.Log10(Math.Pow(10d, corss[3] / 10d) + Math.Pow(10d, corss[4] / 10d) + Math.Pow(10d, corss[5] / 10d));
                octaveLevels[2] = 10d * Math.Log10(Math.Pow(10d, corss[6] / 10d) + Math.Pow(10d, corss[7] / 10d) + Math.Pow(10d, corss[8] / 10d));
                octaveLevels[3] = 10d * Math.Log10(Math.Pow(10d, corss[9] / 10d) + Math.Pow(10d, corss[10] / 10d) + Math.Pow(10d, corss[11] / 10d));
                octaveLevels[4] = 10d * Math.Log10(Math.Pow(10d, corss[12] / 10d) + Math.Pow(10d, corss[13] / 10d) + Math.Pow(10d, corss[14] / 10d));
                octaveLevels[5] = 10d * Math.Log10(Math.Pow(10d, corss[15] / 10d) + Math.Pow(10d, corss[16] / 10d) + Math.Pow(10d, corss[17] / 10d));
                octaveLevels[6] = 10d * Math.Log10(Math.Pow(10d, corss[18] / 10d) + Math.Pow(10d, corss[19] / 10d) + Math.Pow(10d, corss[20] / 10d));
                octaveLevels[7] = 10d * Math.Log10(Math.Pow(10d, corss[21] / 10d) + Math.Pow(10d, corss[22] / 10d) + Math.Pow(10d, corss[23] / 10d));
            }
            else
            {
                return new BlackBox4Library.Response<double[]>(BlackBox4Library.ErrorCode.NoResults);
            }
        }
        catch (Exception)
        {
            return new BlackBox4Library.Response<double[]>(BlackBox4Library.ErrorCode.FindSpectrumError);
        }

        return new BlackBox4Library.Response<double[]>(octaveLevels);
    }

    /// <summary>
    /// Turns the rows stored at one test speed into a spectrum at the working flow. The flow is
    /// converted to m³/s and scaled to the test speed by the fan law Q ∝ n: 7200 m³/h at 1200 rpm
    /// against a 1000 rpm test gives 2·1000/1200 ≈ 1.667 m³/s. The rows just below and above that
    /// flow become lower and upper.
    /// </summary>
    private static double[] InterpolateAmcaSpectrum(double volume, int spectrumRpm, double workingRpm, ref BlackBox4Library.BBDataSet.SpectrumAmcaRow[] rows)
    {
        int rpm = spectrumRpm;
        BlackBox4Library.BBDataSet.SpectrumAmcaRow matchingRow;
        double[] lowerSpectrum = null;
        double[] upperSpectrum = null;
        double volGiriDB = volume / 3600d * rpm / workingRpm;
        matchingRow = System.Linq.Enumerable.LastOrDefault(System.Linq.Enumerable.Where(rows, x => x.RPM == rpm && x.Volume <= volGiriDB));
        if (matchingRow == null)
        {
            // No stored flow lies at or below the target, so the first two rows at that speed
            // become lower and upper, and the interpolation extrapolates below the first flow.
            lowerSpectrum = ToSpectrumArray(System.Linq.Enumerable.ElementAt(System.Linq.Enumerable.Where(rows, x => x.RPM == rpm), 0));
            upperSpectrum = ToSpectrumArray(System.Linq.Enumerable.ElementAt(System.Linq.Enumerable.Where(rows, x => x.RPM == rpm), 1));
        }
        else
        {
            lowerSpectrum = ToSpectrumArray(matchingRow);
        }

        matchingRow = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.Where(rows, x => x.RPM == rpm && x.Volume >= volGiriDB));
        if (matchingRow == null)
        {
            // No stored flow lies at or above the target, so the last two rows replace both ends,
            // extrapolating beyond the last flow. Each test speed needs at least two rows for
            // these fallbacks.
            int count = System.Linq.Enumerable.Count(System.Linq.Enumerable.Where(rows, x => x.RPM == rpm));
            lowerSpectrum = ToSpectrumArray(System.Linq.Enumerable.ElementAt(System.Linq.Enumerable.Where(rows, x => x.RPM == rpm), count - 2));
            upperSpectrum = ToSpectrumArray(System.Linq.Enumerable.ElementAt(System.Linq.Enumerable.Where(rows, x => x.RPM == rpm), count - 1));
        }
        else
        {
            double[] aboveSpectrum = ToSpectrumArray(matchingRow);
            // An above row identical to the lower one in both speed and flow is not used as the
            // upper end.
            if (lowerSpectrum[0] != aboveSpectrum[0] || lowerSpectrum[1] != aboveSpectrum[1])
            {
                upperSpectrum = aboveSpectrum;
            }
        }

        return InterpolateSpectrum(volGiriDB, upperSpectrum, lowerSpectrum);
    }

    /// <summary>
    /// Packs a row into the 56-value layout the interpolation code indexes: [0] RPM, [1] Volume,
    /// [2..28] the 27 X values and [29..55] the 27 Y values.
    /// </summary>
    private static double[] ToSpectrumArray(BlackBox4Library.BBDataSet.SpectrumAmcaRow row)
    {
        return new double[] { row.RPM, row.Volume, row.ValueX01, row.ValueX02, row.ValueX03, row.ValueX04, row.ValueX05, row.ValueX06, row.ValueX07, row.ValueX08, row.ValueX09, row.ValueX10, row.ValueX11, row.ValueX12, row.ValueX13, row.ValueX14, row.ValueX15, row.ValueX16, row.ValueX17, row.ValueX18, row.ValueX19, row.ValueX20, row.ValueX21, row.ValueX22, row.ValueX23, row.ValueX24, row.ValueX25, row.ValueX26, row.ValueX27, row.ValueY01, row.ValueY02, row.ValueY03, row.ValueY04, row.ValueY05, row.ValueY06, row.ValueY07, row.ValueY08, row.ValueY09, row.ValueY10, row.ValueY11, row.ValueY12, row.ValueY13, row.ValueY14, row.ValueY15, row.ValueY16, row.ValueY17, row.ValueY18, row.ValueY19, row.ValueY20, row.ValueY21, row.ValueY22, row.ValueY23, row.ValueY24, row.ValueY25, row.ValueY26, row.ValueY27 };
    }

    /// <summary>
    /// Returns a new 56-element array holding the same values, so later writes to the copy leave
    /// source untouched; source must hold at least 56 values.
    /// </summary>
    private static double[] CopySpectrum(double[] source)
    {
        return new double[] { source[0], source[1], source[2], source[3], source[4], source[5], source[6], source[7], source[8], source[9], source[10], source[11], source[12], source[13], source[14], source[15], source[16], source[17], source[18], source[19], source[20], source[21], source[22], source[23], source[24], source[25], source[26], source[27], source[28], source[29], source[30], source[31], source[32], source[33], source[34], source[35], source[36], source[37], source[38], source[39], source[40], source[41], source[42], source[43], source[44], source[45], source[46], source[47], source[48], source[49], source[50], source[51], source[52], source[53], source[54], source[55] };
    }

    /// <summary>
    /// Maps each of the 24 third-octave centre frequencies, 50 Hz to 10 kHz, onto the spectrum's X
    /// axis as 10·log10(f/rpm) + 20. It then interpolates Y linearly within the X segment that
    /// holds that value and adds speed, size and bandwidth terms. Example: 1000 Hz at 1000 rpm
    /// gives X = 20. A band whose X falls outside every segment stays 0.
    /// </summary>
    private static double[] CalculateThirdOctaveLevels(double rpm, double[] spectrum, ref BlackBox4Library.BBDataSet.FanDataRow fan)
    {
        double[] res = new double[24];
        double magnitude;
        double acousticDiameter;
        int nn;
        int n;
        double[] frequencyIndex = new double[24];
        frequencyIndex[0] = 10d * Math.Log10(50d / rpm) + 20d;
        frequencyIndex[1] = 10d * Math.Log10(63d / rpm) + 20d;
        frequencyIndex[2] = 10d * Math.Log10(80d / rpm) + 20d;
        frequencyIndex[3] = 10d * Math.Log10(100d / rpm) + 20d;
        frequencyIndex[4] = 10d * Math.Log10(125d / rpm) + 20d;
        frequencyIndex[5] = 10d * Math.Log10(160d / rpm) + 20d;
        frequencyIndex[6] = 10d * Math.Log10(200d / rpm) + 20d;
        frequencyIndex[7] = 10d * Math.Log10(250d / rpm) + 20d;
        frequencyIndex[8] = 10d * Math.Log10(315d / rpm) + 20d;
        frequencyIndex[9] = 10d * Math.Log10(400d / rpm) + 20d;
        frequencyIndex[10] = 10d * Math.Log10(500d / rpm) + 20d;
        frequencyIndex[11] = 10d * Math.Log10(630d / rpm) + 20d;
        frequencyIndex[12] = 10d * Math.Log10(800d / rpm) + 20d;
        frequencyIndex[13] = 10d * Math.Log10(1000d / rpm) + 20d;
        frequencyIndex[14] = 10d * Math.Log10(1250d / rpm) + 20d;
        frequencyIndex[15] = 10d * Math.Log10(1600d / rpm) + 20d;
        frequencyIndex[16] = 10d * Math.Log10(2000d / rpm) + 20d;
        frequencyIndex[17] = 10d * Math.Log10(2500d / rpm) + 20d;
        frequencyIndex[18] = 10d * Math.Log10(3150d / rpm) + 20d;
        frequencyIndex[19] = 10d * Math.Log10(4000d / rpm) + 20d;
        frequencyIndex[20] = 10d * Math.Log10(5000d / rpm) + 20d;
        frequencyIndex[21] = 10d * Math.Log10(6300d / rpm) + 20d;
        frequencyIndex[22] = 10d * Math.Log10(8000d / rpm) + 20d;
        frequencyIndex[23] = 10d * Math.Log10(10000d / rpm) + 20d;
        acousticDiameter = fan.AcousticDiameter;
        double[] bandWidths = new double[24];
        bandWidths[0] = 11d;
        bandWidths[1] = 15d;
        bandWidths[2] = 19d;
        bandWidths[3] = 22d;
        bandWidths[4] = 28d;
        bandWidths[5] = 40d;
        bandWidths[6] = 44d;
        bandWidths[7] = 56d;
        bandWidths[8] = 75d;
        bandWidths[9] = 95d;
        bandWidths[10] = 110d;
        bandWidths[11] = 150d;
        bandWidths[12] = 190d;
        bandWidths[13] = 220d;
        bandWidths[14] = 280d;
        bandWidths[15] = 400d;
        bandWidths[16] = 440d;
        bandWidths[17] = 560d;
        bandWidths[18] = 750d;
        bandWidths[19] = 950d;
        bandWidths[20] = 1100d;
        bandWidths[21] = 1500d;
        bandWidths[22] = 1900d;
        bandWidths[23] = 2200d;
        for (n = 0; n <= 23; n++)
        {
            // Segments run from X[2]..X[3] up to X[27]..X[28], and the matching Y values sit 27
            // places later. Setting nn to 100 ends the inner loop after the first match, so a
            // value on a shared boundary uses the lower segment.
            for (nn = 2; nn <= 27; nn++)
            {
                if (frequencyIndex[n] >= spectrum[nn] && frequencyIndex[n] <= spectrum[nn + 1])
                {
                    magnitude = spectrum[nn + 27] + (spectrum[nn + 28] - spectrum[nn + 27]) / (spectrum[nn + 1] - spectrum[nn]) * (frequencyIndex[n] - spectrum[nn]);
                    // The +40·log10(rpm/1000) and +70·log10(AcousticDiameter/508) terms scale the
                    // level with speed and size, and 10·log10 of the band width adds the band's
                    // share. Example: at 1000 rpm with AcousticDiameter 508 the first two terms
                    // vanish, and width 220 adds about 23.4 dB.
                    res[n] = magnitude + 40d * Math.Log10(rpm / 1000d) + 70d * Math.Log10(acousticDiameter / 508d) + 10d * Math.Log10(bandWidths[n]);
                    nn = 100;
                }
            }
        }

        return res;
    }

    /// <summary>
    /// X values [2..28] are copied from upper only. Y values [29..55] are interpolated linearly in
    /// flow between lower and upper, with [1] holding each row's flow, and result indexes 0 and 1
    /// stay 0. Example: lower at 1.5 with Y 80, upper at 2.0 with Y 84 and flow 1.667 give about
    /// 81.3. Flows outside the two rows extrapolate along the same line.
    /// </summary>
    private static double[] InterpolateSpectrum(double volume, double[] upper, double[] lower)
    {
        int n;
        double[] interpolated = new double[56];
        n = 2;
        for (; n <= 28; n++)
        {
            interpolated[n] = upper[n];
        }

        n = 29;
        for (; n <= 55; n++)
        {
            interpolated[n] = lower[n] + (upper[n] - lower[n]) / (upper[1] - lower[1]) * (volume - lower[1]);
        }

        return interpolated;
    }

    /// <summary>
    /// Tells GetFan whether a fan has data for an ATEX type. No always qualifies, and Type1 to
    /// Type3 fail only when their CoeffKBocc value is exactly 0. Any other enum value keeps the
    /// initial true.
    /// </summary>
    internal static bool HasAtexCoefficient(BlackBox4Library.BBDataSet.FanDataRow fan, BlackBox4Library.AtexType atexType)
    {
        bool hasCoefficient = true;

        switch (atexType)
        {
            case BlackBox4Library.AtexType.No:
                {
                    hasCoefficient = true;
                    break;
                }

            case BlackBox4Library.AtexType.Type1:
                {
                    if (fan.CoeffKBocc1 == 0d)
                        hasCoefficient = false;
                    break;
                }

            case BlackBox4Library.AtexType.Type2:
                {
                    if (fan.CoeffKBocc2 == 0d)
                        hasCoefficient = false;
                    break;
                }

            case BlackBox4Library.AtexType.Type3:
                {
                    if (fan.CoeffKBocc3 == 0d)
                        hasCoefficient = false;
                    break;
                }
        }

        return hasCoefficient;
    }

    /// <summary>
    /// Adds pdin times an ATEX allowance to value. For No the allowance is 0, so value comes back
    /// unchanged. For Type1 to Type3 the type's CoeffKBocc is used as is when its exponent is not
    /// above Constants.ZERO; otherwise it is scaled by ((phi − PhiMinAtex)/(PhiMax −
    /// PhiMinAtex))^exponent. Example: K 0.2, exponent 1, PhiMinAtex 0.1, PhiMax 0.3 and phi 0.25
    /// give 0.15, so a pdin of 100 adds 15.
    /// </summary>
    public static double CalculateAtex(BlackBox4Library.BBDataSet.FanDataRow fanDataRow, double value, double pdin, double phi, BlackBox4Library.AtexType atexType)
    {
        double esp;
        double basicValueK;
        double phiMax;
        double phiMinAtex;
        double maggiorazioneAtex;
        esp = 0d;
        basicValueK = 0d;
        phiMax = 0d;
        phiMinAtex = 0d;
        maggiorazioneAtex = 0d;
        switch (atexType)
        {
            case BlackBox4Library.AtexType.No:
                {
                    esp = 0d;
                    basicValueK = 0d;
                    break;
                }

            case BlackBox4Library.AtexType.Type1:
                {
                    esp = fanDataRow.ExponBocc1;
                    basicValueK = fanDataRow.CoeffKBocc1;
                    phiMax = fanDataRow.PhiMax;
                    phiMinAtex = fanDataRow.PhiMinAtex;
                    break;
                }

            case BlackBox4Library.AtexType.Type2:
                {
                    esp = fanDataRow.ExponBocc2;
                    basicValueK = fanDataRow.CoeffKBocc2;
                    phiMax = fanDataRow.PhiMax;
                    phiMinAtex = fanDataRow.PhiMinAtex;
                    break;
                }

            case BlackBox4Library.AtexType.Type3:
                {
                    esp = fanDataRow.ExponBocc3;
                    basicValueK = fanDataRow.CoeffKBocc3;
                    phiMax = fanDataRow.PhiMax;
                    phiMinAtex = fanDataRow.PhiMinAtex;
                    break;
                }
        }

        if (esp > Constants.ZERO)
        {
            // caso 1
            maggiorazioneAtex = basicValueK * Math.Pow((phi - phiMinAtex) / (phiMax - phiMinAtex), esp);
        }
        else
        {
            // caso 2
            maggiorazioneAtex = basicValueK;
        }

        return value + pdin * maggiorazioneAtex;
    }

    /// <summary>
    /// Doubles single quotes so the value can sit inside a quoted DataTable filter literal: a'b
    /// becomes a''b. A null value stays null, and string.Format then renders it as an empty string.
    /// </summary>
    private static string EscapeFilterValue(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// Rejects a non-positive flow or pressure, selects candidate FanData rows, runs GetFan on each
    /// and returns all their outputs with the best-efficiency entries flagged. A fan whose GetFan
    /// response has errors is left out without a trace. No candidate row gives
    /// InvalidInputParameters, while candidates that all fail give a successful empty response.
    /// </summary>
    public static BlackBox4Library.GetFansResponse GetFans(ref BlackBox4Library.BBDataSet data, BlackBox4Library.GetFansArgs args)
    {
        if (args.Volume <= 0d)
        {
            return new BlackBox4Library.GetFansResponse(BlackBox4Library.ErrorCode.InvalidVolume);
        }

        if (args.Pressure <= 0d)
        {
            return new BlackBox4Library.GetFansResponse(BlackBox4Library.ErrorCode.InvalidPressure);
        }

        string filter;
        // Each later branch replaces the series filter instead of adding to it, so a fan-code or
        // diameter search spans every series. With both a fan code and a diameter given, a row
        // matching either one is taken.
        filter = string.Format("SerieCode='{0}'", EscapeFilterValue(args.Serie));
        if (!string.IsNullOrEmpty(args.FanCode) & args.Diameter > 0)
        {
            filter = string.Format("(FanCode='{0}' or Diameter={1})", EscapeFilterValue(args.FanCode), args.Diameter);
        }
        else if (!string.IsNullOrEmpty(args.FanCode))
        {
            filter = string.Format("FanCode='{0}'", EscapeFilterValue(args.FanCode));
        }
        else if (args.Diameter > 0)
        {
            filter = string.Format("Diameter={0}", args.Diameter);
        }

        // InvariantCulture keeps a decimal point in the temperature so Select can parse it. A fan
        // qualifies only if its MinTemperature..MaxTemperature range contains the request, with
        // both ends inclusive.
        filter += string.Format(CultureInfo.InvariantCulture, " and (MaxTemperature >= {0} and {0} >= MinTemperature)", args.Temperature);
        // Candidates are sorted by series, diameter and fan code, and the response keeps that
        // order because MarkMaxEfficiency does not reorder.
        BlackBox4Library.BBDataSet.FanDataRow[] arrFanDataRow = (BlackBox4Library.BBDataSet.FanDataRow[])data.FanData.Select(filter, "SerieCode, Diameter, FanCode");
        if (arrFanDataRow.Length == 0)
        {
            return new BlackBox4Library.GetFansResponse(BlackBox4Library.ErrorCode.InvalidInputParameters);
        }

        var outputs = new System.Collections.Generic.List<BlackBox4Library.GetFanOutputData>();
        BlackBox4Library.GetFansResponse currentResponse;
        for (int i = 0, loopTo = arrFanDataRow.Length - 1; i <= loopTo; i++)
        {
            currentResponse = GetFan(args, arrFanDataRow[i], ref data);
            if (!currentResponse.HasErrors)
            {
                outputs.AddRange(currentResponse.Data);
            }
        }

        return new BlackBox4Library.GetFansResponse(MarkMaxEfficiency(outputs).ToArray());
    }

    /// <summary>
    /// Evaluates one fan row against the request and returns zero or more outputs, one for each
    /// ATEX type it passes. The requested ATEX category must be met by the series (≥2 for Atex3G,
    /// exactly 2 for Atex2G), AISI downgrade needs AisiAllowed, and IsFanApplicable must hold;
    /// otherwise the result is NoResults. For each ATEX type with a coefficient it brackets and
    /// bisects the speed, then checks speed limits, power, static pressure and motor availability.
    /// </summary>
    public static BlackBox4Library.GetFansResponse GetFan(BlackBox4Library.GetFansArgs parIng, BlackBox4Library.BBDataSet.FanDataRow currentFan, ref BlackBox4Library.BBDataSet data)
    {
        var outputs = new System.Collections.Generic.List<BlackBox4Library.GetFanOutputData>();
        var returnedFan = new BlackBox4Library.GetFanOutputData();
        bool aisiDowngrade = parIng.AISIDowngrade;
        double temperature = parIng.Temperature;
        var minPressureArgs = new BlackBox4Library.GetFansArgs();

        double coefficientCurve = currentFan.CoefficientCurve;
        double diameter = currentFan.Diameter / 1000d;
        double externalDiameter = currentFan.ExternalDiameter / 1000d;
        int maxRpm = currentFan.MaxRPM;
        double koe1 = currentFan.CoefficientKoe1;
        double koe2 = currentFan.CoefficientKoe2;
        _ = currentFan.MinRPM;
        double phiMax = currentFan.PhiMax;
        double phiMin = currentFan.PhiMin;
        bool curvesType = currentFan.CurvesType;
        _ = currentFan.OutletHeight;
        _ = currentFan.OutletWidth;
        double k00 = currentFan.kpsi00;
        double k01 = currentFan.kpsi01;
        double k02 = currentFan.kpsi02;
        double k03 = currentFan.kpsi03;
        double k04 = currentFan.kpsi04;
        double k05 = currentFan.kpsi05;
        _ = currentFan.ExponentCoefficient;
        _ = currentFan.FreeOutletCoefficient;
        double k00t = currentFan.keta00;
        double k01t = currentFan.keta01;
        double k02t = currentFan.keta02;
        double k03t = currentFan.keta03;
        double k04t = currentFan.keta04;
        double k05t = currentFan.keta05;
        _ = currentFan.LaboratoryInstallation;
        double st0 = currentFan.pot000;
        double st1 = currentFan.pot001;
        double st2 = currentFan.pot002;
        double st3 = currentFan.pot003;
        double st4 = currentFan.pot004;
        double st5 = currentFan.pot005;
        double st6 = currentFan.pot006;
        string serieCode = currentFan.SerieCode;
        double axialWidth = currentFan.AxialWidth;
        double maxPower = currentFan.MaxPower;
        string fanCode = currentFan.FanCode;
        string baseName = currentFan.BaseName;
        string frame = currentFan.Frame;
        string description = currentFan.Description;
        bool bladesType = currentFan.BladesType;
        bool aspirationType = currentFan.AspirationType;
        int bladesNumber = currentFan.BladesNumber;
        double momentOfInertia = currentFan.MomentOfInertia;
        _ = currentFan.RPMInstability1;
        _ = currentFan.RPMInstability2;
        _ = currentFan.RPMInstability3;
        bool calculateFictitious = currentFan.CalculateFictitiusPressure;

        // Same derived constants as in CalculateWorkingPoint, so workingPhi in the loop and
        // phiStart agree on how phi depends on speed.
        double aPunto = Math.PI * diameter / 60d;
        double diameterSquared = Math.Pow(diameter, 2d);
        double diameterCubed = Math.Pow(diameter, 3d);
        double piSquared = Math.Pow(Math.PI, 2d);
        double kns = 5654.8667764616275 * diameterSquared * koe1;
        double koe1Squared = Math.Pow(koe1, 2d);

        // Se non è definito il diametro esterno viene impostato uguale al diametro
        if (externalDiameter <= 0d)
            externalDiameter = diameter;

        // Serie row [0] is read only when an ATEX category or AISI downgrade is requested, so such
        // requests need a matching Serie row.
        BlackBox4Library.BBDataSet.SerieRow[] serieCols = (BlackBox4Library.BBDataSet.SerieRow[])data.Serie.Select(string.Format("Code='{0}'", currentFan.SerieCode));
        if (parIng.AtexCategory != BlackBox4Library.AtexCategory.No)
        {
            bool atexCondition = false;
            if (parIng.AtexCategory == BlackBox4Library.AtexCategory.Atex3G && serieCols[0].AtexCategory >= 2)
            {
                atexCondition = true;
            }

            if (parIng.AtexCategory == BlackBox4Library.AtexCategory.Atex2G && serieCols[0].AtexCategory == 2)
            {
                atexCondition = true;
            }

            if (!atexCondition)
            {
                return new BlackBox4Library.GetFansResponse(BlackBox4Library.ErrorCode.NoResults);
            }
        }

        if (parIng.AISIDowngrade && !serieCols[0].AisiAllowed)
        {
            return new BlackBox4Library.GetFansResponse(BlackBox4Library.ErrorCode.NoResults);
        }

        if (!IsFanApplicable(parIng, currentFan))
        {
            return new BlackBox4Library.GetFansResponse(BlackBox4Library.ErrorCode.NoResults);
        }

        int criterioFine;
        int criterioInizio;
        criterioFine = 0;
        criterioInizio = 0;
        // The ATEX type range defaults to the single type cast from 0. Categories from Atex2G
        // upward try Type1 and Type2, and Atex3G with AISI downgrade widens the range to Type3.
        // Each type that passes adds its own output.
        if (parIng.AtexCategory >= BlackBox4Library.AtexCategory.Atex2G)
        {
            criterioFine = (int)BlackBox4Library.AtexType.Type2;
            criterioInizio = (int)BlackBox4Library.AtexType.Type1;
        }

        if (parIng.AtexCategory == BlackBox4Library.AtexCategory.Atex3G && parIng.AISIDowngrade)
        {
            criterioFine = (int)BlackBox4Library.AtexType.Type3;
            criterioInizio = (int)BlackBox4Library.AtexType.Type1;
        }

        // Every integer between the two bounds is cast to AtexType and tried in turn, and types
        // without a coefficient are skipped.
        for (int criterio = criterioInizio; criterio <= criterioFine; criterio++)
        {
            BlackBox4Library.AtexType atexType = (BlackBox4Library.AtexType)criterio;
            if (HasAtexCoefficient(currentFan, atexType))
            {
                // Same flow scaling and phi cases as CalculateWorkingPoint. Here a phiStart above
                // PhiMax, or a target outside the bracket pressures, skips this ATEX type without
                // an error code.
                double volume = parIng.Volume * coefficientCurve;

                // calcolo di primo tentativo
                double phiStart = volume / (maxRpm * 30 * piSquared * diameterCubed * koe1);
                double rpmLow = 0d;
                double rpmHigh = 0d;
                double phiAtRpmHigh = 0d;
                double phiAtRpmLow = 0d;
                if (phiStart <= phiMax && phiMin <= phiStart)
                {
                    rpmLow = volume / (phiMax * 30d * piSquared * diameterCubed * koe1);
                    rpmHigh = maxRpm;
                    phiAtRpmHigh = phiStart;
                    phiAtRpmLow = phiMax;
                }

                if (phiStart < phiMin)
                {
                    rpmLow = volume / (phiMax * 30d * piSquared * diameterCubed * koe1);
                    rpmHigh = volume / (phiMin * 30d * piSquared * diameterCubed * koe1);
                    phiAtRpmHigh = phiMin;
                    phiAtRpmLow = phiMax;
                }

                if (!(phiStart > phiMax))
                {
                    double pressureLow = CalculatePressure(ref parIng, currentFan, rpmLow, phiAtRpmLow, atexType);
                    double pressureHigh = CalculatePressure(ref parIng, currentFan, rpmHigh, phiAtRpmHigh, atexType);
                    if (parIng.Pressure <= pressureHigh && pressureLow <= parIng.Pressure)
                    {
                        double dynamicPressure = CalculateDynamicPressure(ref parIng, currentFan);
                        double bracketLow = Math.Floor(rpmLow);
                        double bracketHigh = Math.Floor(rpmHigh + 0.5);
                        double rpm;
                        double tipSpeed;
                        double workingPhi;
                        double psi;
                        double pressure;
                        double basePressure;
                        double comparedPressure;
                        double staticPressure;

                        // ricerca per bisezione dei giri del punto di lavoro
                        do
                        {
                            // Same bisection as in CalculateWorkingPoint; after the loop rpm,
                            // tipSpeed, workingPhi, psi and the pressures hold the last midpoint
                            // tried.
                            rpm = (bracketHigh + bracketLow) / 2d;
                            tipSpeed = aPunto * rpm;
                            workingPhi = volume / (kns * tipSpeed);
                            psi = Poly5(k00, k01, k02, k03, k04, k05, workingPhi);
                            pressure = psi * parIng.Density / 2d * Math.Pow(tipSpeed, 2d) * koe1Squared;
                            basePressure = pressure;

                            // se presente aggiungo le perdite dovute all'effetto impianto
                            pressure += parIng.SystemEffect * dynamicPressure;
                            pressure = CalculateAtex(currentFan, pressure, dynamicPressure, workingPhi, atexType);
                            pressure = OtherInstallationCorrection(ref parIng, currentFan, pressure, dynamicPressure, workingPhi);

                            // Unlike CalculateWorkingPoint, staticPressure is set to 0 for
                            // complete curves on every pass, so the staticPressure ≥ 0 acceptance
                            // test below always passes for them.
                            if (curvesType)
                            {
                                // curva completa
                                comparedPressure = pressure;
                                staticPressure = 0d;
                            }
                            else
                            {
                                // curva intera sottrae la pressione cinetica
                                staticPressure = pressure - dynamicPressure;
                                if (parIng.PressureType == BlackBox4Library.PressureType.Total)
                                {
                                    comparedPressure = pressure;
                                }
                                else
                                {
                                    comparedPressure = staticPressure;
                                }
                            }

                            if (comparedPressure < parIng.Pressure)
                            {
                                bracketLow = rpm;
                            }
                            else
                            {
                                bracketHigh = rpm;
                            }
                        }
                        while (Math.Abs(bracketHigh - bracketLow) >= 0.1);

                        // pressione statica minima al phi minimo con la stessa velocità periferica
                        double phiAtMin = phiMin;
                        // Pressure at PhiMin at the final tip speed. volumeAtMin inverts
                        // workingPhi = volume/(kns·u) and divides by CoefficientCurve, giving the
                        // request-units flow at PhiMin, which feeds only the dynamic pressure for
                        // that flow. The value then passes through the same system-effect, ATEX
                        // and installation steps and is reported as MinStaticPressure.
                        double minStaticPressure = Poly5(k00, k01, k02, k03, k04, k05, phiAtMin) * parIng.Density / 2d * Math.Pow(tipSpeed, 2d) * koe1Squared;
                        double volumeAtMin = phiAtMin * (kns * tipSpeed) / coefficientCurve;
                        // minPressureArgs carries the PhiMin flow into CalculateDynamicPressure,
                        // while the installation correction below still reads parIng.
                        minPressureArgs.Volume = volumeAtMin;
                        minPressureArgs.Pressure = parIng.Pressure;
                        minPressureArgs.Density = parIng.Density;
                        minPressureArgs.DensityStart = parIng.DensityStart;
                        minPressureArgs.PressureType = parIng.PressureType;
                        minPressureArgs.OutletType = parIng.OutletType;
                        minPressureArgs.Diameter = parIng.Diameter;
                        minPressureArgs.SystemEffect = parIng.SystemEffect;
                        minPressureArgs.FanCode = parIng.FanCode;
                        minPressureArgs.Serie = parIng.Serie;
                        double minDynamicPressure = CalculateDynamicPressure(ref minPressureArgs, currentFan);
                        minStaticPressure += parIng.SystemEffect * minDynamicPressure;
                        minStaticPressure = CalculateAtex(currentFan, minStaticPressure, minDynamicPressure, phiAtMin, atexType);
                        minStaticPressure = OtherInstallationCorrection(ref parIng, currentFan, minStaticPressure, minDynamicPressure, phiAtMin);
                        if (!curvesType)
                        {
                            minStaticPressure -= minDynamicPressure;
                        }

                        double efficiencyValue = 100d * koe2 * Poly5(k00t, k01t, k02t, k03t, k04t, k05t, workingPhi);
                        double baseEfficiency = efficiencyValue;
                        efficiencyValue = CalculateAtex(currentFan, efficiencyValue, baseEfficiency * (dynamicPressure / basePressure), workingPhi, atexType);
                        efficiencyValue = OtherInstallationCorrection(ref parIng, currentFan, efficiencyValue, baseEfficiency * (dynamicPressure / basePressure), workingPhi);

                        // correzione rendimento con i giri
                        double rpmRatio;
                        if (currentFan.RpmCorrEfficiency > 0)
                        {
                            rpmRatio = rpm / currentFan.RpmCorrEfficiency;
                        }
                        else
                        {
                            rpmRatio = rpm / maxRpm;
                        }

                        double rpmCorrection = Poly6(st0, st1, st2, st3, st4, st5, st6, rpmRatio);
                        rpmCorrection = CorrezioneRendimentoLineare(currentFan.RpmCorrEfficiency, rpm, rpmCorrection);
                        efficiencyValue /= rpmCorrection;

                        // Correzione per resistenza impianto
                        if (parIng.SystemEffect < 0d)
                        {
                            // Here only a negative system effect adjusts efficiency. Example: −0.5
                            // with dynamic pressure 100 and base pressure 1000 turns 80 % into 80
                            // − 4 = 76 %.
                            efficiencyValue += efficiencyValue * parIng.SystemEffect * dynamicPressure / basePressure;
                        }

                        // Power again uses the unscaled parIng.Volume and the fully corrected
                        // pressure, as in CalculateWorkingPoint.
                        double power = parIng.Volume / 3600d * pressure / (efficiencyValue / 100d) / 1000d;

                        double staticEfficiency;
                        double totalEfficiency;
                        double staticEfficiencyWithSE;
                        double totalEfficiencyWithSE;
                        if (curvesType)
                        {
                            totalEfficiency = 0d;
                            staticEfficiency = efficiencyValue;
                            totalEfficiencyWithSE = 0d;
                            staticEfficiencyWithSE = efficiencyValue;
                        }
                        else
                        {
                            totalEfficiency = efficiencyValue;
                            staticEfficiency = totalEfficiency * staticPressure / pressure;
                            totalEfficiencyWithSE = efficiencyValue * (pressure - parIng.SystemEffect * dynamicPressure) / pressure;
                            staticEfficiencyWithSE = totalEfficiencyWithSE * staticPressure / pressure;
                        }

                        double inletDynamicPressure = 0d;
                        double fictitiousEfficiency;
                        if (calculateFictitious && axialWidth > 0d)
                        {
                            inletDynamicPressure = parIng.Density / 2d * (parIng.Volume / 3600d / (Math.PI * externalDiameter * axialWidth / 1000d)) * (parIng.Volume / 3600d / (Math.PI * externalDiameter * axialWidth / 1000d));
                            fictitiousEfficiency = efficiencyValue * (1d + inletDynamicPressure / parIng.Pressure);
                        }
                        else
                        {
                            fictitiousEfficiency = 0d;
                        }

                        // limite giri ridotto per declassamento AISI o alta temperatura
                        if (aisiDowngrade || temperature > 100d)
                        {
                            // A speed above the AISI or temperature derated limit ends this ATEX
                            // type through continue, and the loop moves on to the next type.
                            double correctedMaxRpm = GetCorrectedMaxRpm(currentFan.MaxRPM, aisiDowngrade, temperature);
                            if (rpm > correctedMaxRpm)
                            {
                                continue;
                            }
                        }

                        // Final acceptance needs at least MinRPM, a power within MaxPower and a
                        // non-negative static pressure, the last always true for complete curves.
                        if (!(rpm < currentFan.MinRPM) && power <= maxPower && staticPressure >= 0d)
                        {
                            string selezione;
                            bool motorBondCondition = false;
                            bool motorSuggestOk = true;
                            // With Constants.MotorBond on and FanMotorWeight rows for this fan,
                            // ProposedMotorService must find a motor with the fixed values below;
                            // an error drops this ATEX type. Fans without such rows skip the
                            // check.
                            if (Constants.MotorBond)
                            {
                                selezione = string.Format("FanCode = '{0}'", currentFan.FanCode);
                                motorBondCondition = ((BlackBox4Library.BBDataSet.FanMotorWeightRow[])data.FanMotorWeight.Select(selezione)).Length != 0;
                            }

                            if (motorBondCondition)
                            {
                                // Selezione Motore associato alla ventola
                                var proposedMotorArgs = new BlackBox4Library.GetProposedMotorArgs();
                                proposedMotorArgs.BrandCode = "X";
                                proposedMotorArgs.Density = parIng.Density;
                                proposedMotorArgs.DensityStart = parIng.DensityStart;
                                proposedMotorArgs.DRFCoefficient = 5;
                                proposedMotorArgs.FanCode = currentFan.FanCode;
                                proposedMotorArgs.Frequency = 50;
                                // The fan's DefaultTransmissionType code is converted by
                                // TransmissionFactory; WorkingRPM is the truncated final speed.
                                proposedMotorArgs.TransmissionType = TransmissionFactory.CreateTransmissionType(currentFan.DefaultTransmissionType);
                                proposedMotorArgs.Voltage = 400;
                                proposedMotorArgs.WorkingPower = power;
                                proposedMotorArgs.WorkingRPM = (int)rpm;
                                if (ProposedMotorService.GetProposedMotor(ref data, proposedMotorArgs).HasErrors)
                                {
                                    motorSuggestOk = false;
                                }
                            }

                            if (motorSuggestOk)
                            {
                                returnedFan.OutletSpeed = CalculateVelocity(parIng, currentFan);
                                returnedFan.WorkingDynamicPressure = dynamicPressure;
                                returnedFan.WorkingRPM = (int)rpm;
                                returnedFan.BladeTipSpeed = tipSpeed;
                                returnedFan.WorkingPhi = workingPhi;
                                returnedFan.WorkingPsi = psi;
                                if (curvesType)
                                {
                                    if (inletDynamicPressure > 0d)
                                    {
                                        returnedFan.WorkingTotalPressure = pressure + inletDynamicPressure;
                                    }
                                    else
                                    {
                                        returnedFan.WorkingTotalPressure = 0d;
                                    }

                                    returnedFan.WorkingStaticPressure = pressure;
                                }
                                else
                                {
                                    returnedFan.WorkingTotalPressure = pressure;
                                    returnedFan.WorkingStaticPressure = staticPressure;
                                }

                                returnedFan.WorkingPower = power;
                                returnedFan.StaticEfficiency = staticEfficiency;
                                returnedFan.TotalEfficiency = totalEfficiency;
                                returnedFan.StaticEfficiencyWithSE = staticEfficiencyWithSE;
                                returnedFan.TotalEfficiencyWithSE = totalEfficiencyWithSE;
                                returnedFan.TotalFictitiousEfficiency = fictitiousEfficiency;

                                // A CalculateMotorPower error drops this ATEX type without an
                                // error code, and nothing below is written.
                                if (CalculateMotorPower(parIng, currentFan, ref returnedFan, ref data) == BlackBox4Library.ErrorCode.NoErrors)
                                {
                                    if (parIng.AcousticData)
                                    {
                                        // CalculateSounds receives the uncorrected efficiency, and
                                        // a sound error skips this ATEX type. The AMCA step then
                                        // overwrites the Lw5 and Lw7 values wherever AMCA data
                                        // exist.
                                        if (CalculateSounds(ref parIng, currentFan, ref returnedFan, baseEfficiency, ref data, atexType) != BlackBox4Library.ErrorCode.NoErrors)
                                        {
                                            continue;
                                        }

                                        CalculateAmcaSounds(ref currentFan, rpm, parIng.Volume, ref data, ref returnedFan);
                                    }

                                    returnedFan.FanCode = fanCode;
                                    returnedFan.BaseName = baseName;
                                    returnedFan.Frame = frame;
                                    returnedFan.Description = description;
                                    returnedFan.SerieCode = serieCode;
                                    returnedFan.BladesType = bladesType;
                                    returnedFan.AspirationType = aspirationType;
                                    // The reported limit is the derated one; Convert.ToInt32
                                    // rounds it to the nearest integer, with ties going to the
                                    // even value.
                                    returnedFan.MaxRPM = Convert.ToInt32(GetCorrectedMaxRpm(maxRpm, aisiDowngrade, temperature));
                                    returnedFan.MaxPower = maxPower;
                                    returnedFan.DynamicPressureWithSE = Math.Abs(dynamicPressure * parIng.SystemEffect);
                                    returnedFan.WorkingFlow = parIng.Volume;
                                    returnedFan.MomentOfIntertia = momentOfInertia;
                                    returnedFan.BladesNumber = bladesNumber;
                                    returnedFan.Diameter = currentFan.Diameter;
                                    // EtaMaxLeftSide marks a working phi at or below PhiMed, the
                                    // same split ClassifyEtaReference uses.
                                    if (workingPhi <= currentFan.PhiMed)
                                    {
                                        returnedFan.EtaMaxLeftSide = true;
                                    }
                                    else
                                    {
                                        returnedFan.EtaMaxLeftSide = false;
                                    }

                                    if (currentFan.SpecialFlag)
                                    {
                                        returnedFan.SpecialExecution = true;
                                    }
                                    else
                                    {
                                        returnedFan.SpecialExecution = false;
                                    }

                                    returnedFan.MinStaticPressure = minStaticPressure;
                                    returnedFan.FanType = currentFan.TypeOfFan;
                                    returnedFan.AtexType = atexType;
                                    returnedFan.ShaftDiameter = 0;
                                    // Only the fan's first Transmission row supplies the shaft
                                    // diameter; without a row it stays 0.
                                    selezione = string.Format("FanCode = '{0}'", currentFan.FanCode);
                                    BlackBox4Library.BBDataSet.TransmissionRow[] transmissionRows = (BlackBox4Library.BBDataSet.TransmissionRow[])data.Transmission.Select(selezione);
                                    if (transmissionRows.Length != 0)
                                    {
                                        returnedFan.ShaftDiameter = Convert.ToInt32(transmissionRows[0].ShaftDiameter);
                                    }

                                    outputs.Add(returnedFan);
                                }
                            }
                        }
                    }
                }
            }
        }

        return new BlackBox4Library.GetFansResponse(outputs.ToArray());
    }

    // funzioni per le curve polinomiali

    public static double CalculateVelocity(BlackBox4Library.GetFansArgs parIng, BlackBox4Library.BBDataSet.FanDataRow fan)
    {
        // Gives the outlet velocity in m/s for ordinary curves: flow in m³/s over the outlet area.
        // Height and width in mm are multiplied as ints before the /10⁶ to m². Example: 500 × 400
        // mm is 0.2 m², so 3600 m³/h gives 5 m/s. Complete curves return 0, and a zero outlet
        // dimension gives infinity.
        bool curvesType;
        int outletHeight, outletWidth;
        double result, outletArea;
        curvesType = fan.CurvesType;
        outletHeight = fan.OutletHeight;
        outletWidth = fan.OutletWidth;
        if (curvesType == true)
        {
            // curva COMPLETA
            result = 0d;
        }
        else
        {
            // curva INTERA
            outletArea = outletHeight * outletWidth / 1000000d;
            result = parIng.Volume / 3600d / outletArea;
        }

        return result;
    }

    /// <summary>
    /// Horner form of K00 + K01·x + K02·x² + K03·x³, with one multiply and one add per degree.
    /// Example: coefficients 1, 2, 3 and 4 at x = 2 give 1 + 4 + 12 + 32 = 49.
    /// </summary>
    public static double Poly3(double K00, double K01, double K02, double K03, double x)
    {
        return x * (x * (x * K03 + K02) + K01) + K00;
    }

    /// <summary>
    /// Fifth-degree Horner evaluation with K00 as the constant term; this file uses it for the psi,
    /// efficiency and sound curves in phi.
    /// </summary>
    public static double Poly5(double K00, double K01, double K02, double K03, double K04, double K05, double x)
    {
        return x * (x * (x * (x * (x * K05 + K04) + K03) + K02) + K01) + K00;
    }

    /// <summary>
    /// Sixth-degree Horner evaluation, used for the pot speed-correction curve in the speed ratio.
    /// </summary>
    public static double Poly6(double K00, double K01, double K02, double K03, double K04, double K05, double K06, double x)
    {
        return x * (x * (x * (x * (x * (x * K06 + K05) + K04) + K03) + K02) + K01) + K00;
    }

    /// <summary>
    /// Returns corRendimento unchanged unless the reference speed is positive and rpmConfronto
    /// exceeds it. In that case it returns 1.023 − 0.02·rpm/reference, divided in double because
    /// giriRiferimento is double. Example: reference 1000 at 1500 rpm gives 0.993, so efficiency
    /// divided by it rises about 0.7 %. At exactly the reference speed the polynomial value is
    /// kept.
    /// </summary>
    public static double CorrezioneRendimentoLineare(int rpmCorrEfficiency, int rpmConfronto, double corRendimento)
    {
        double myCor;
        double giriRiferimento;
        myCor = corRendimento;
        if (rpmCorrEfficiency > 0)
        {
            if (rpmConfronto > rpmCorrEfficiency)
            {
                giriRiferimento = rpmCorrEfficiency;
                myCor = 1.023d - 0.02d * (rpmConfronto / giriRiferimento);
            }
        }

        return myCor;
    }

    /// <summary>
    /// Double overload: the speed is truncated to int, so 1000.9 rpm counts as 1000 and does not
    /// exceed a reference of 1000.
    /// </summary>
    public static double CorrezioneRendimentoLineare(int rpmCorrEfficiency, double rpmConfronto, double corRendimento)
    {
        return CorrezioneRendimentoLineare(rpmCorrEfficiency, (int)rpmConfronto, corRendimento);
    }

    /// <summary>
    /// Equals zero only when all six coefficients are zero, which lets CalculateSounds compare it
    /// with Constants.Tolerance to detect an empty coefficient set.
    /// </summary>
    private static double SumOfAbsoluteValues(double k0, double k1, double k2, double k3, double k4, double k5)
    {
        return Math.Abs(k0) + Math.Abs(k1) + Math.Abs(k2) + Math.Abs(k3) + Math.Abs(k4) + Math.Abs(k5);
    }

    /// <summary>
    /// Sound power level as coefficient + a·log10(speed) + b·log10(diameter). Example: coefficient
    /// 50, speed π·1000/60 ≈ 52.36, a = 5, D 0.5 m and b = 7 give 50 + 8.60 − 2.11 ≈ 56.5 dB. A
    /// zero speed or diameter gives −∞ from Math.Log10, and a negative one gives NaN.
    /// </summary>
    private static double CalculateSoundPower(double coefficient, double speed, double diameter, int speedExponent, int diameterExponent)
    {
        return coefficient + speedExponent * Math.Log10(speed) + diameterExponent * Math.Log10(diameter);
    }

    /// <summary>
    /// Classifies the working point against EtaMax-scaled left and right limits. When the requested
    /// outlet differs from the laboratory installation, phi comes from the lab outlet instead:
    /// CalculateWorkingPoint first finds the lab-outlet speed, then flow and pressure are scaled to
    /// the real speed and solved again. If either rerun fails, the working phi is kept. otherArgs
    /// copies only the fields listed; the rest keep their defaults.
    /// </summary>
    private static string GetEtaReference(BlackBox4Library.GetFansArgs args, BlackBox4Library.BBDataSet.FanDataRow fan, BlackBox4Library.GetFanOutputData output, double efficiency, ref BlackBox4Library.BBDataSet data, BlackBox4Library.AtexType atexType)
    {
        BlackBox4Library.GetFansArgs otherArgs;
        BlackBox4Library.GetFanOutputData otherOutput;
        double volume = args.Volume;
        double pressure = args.Pressure;
        double density = args.Density;
        double densityStart = args.DensityStart;
        BlackBox4Library.OutletType outletType = args.OutletType;
        BlackBox4Library.PressureType pressureType = args.PressureType;
        bool otherInstallation = false;
        double leftLimit = fan.LeftLimit * fan.EtaMax;
        double rightLimit = fan.RightLimit * fan.EtaMax;
        double phi = output.WorkingPhi;
        double phiMed = fan.PhiMed;

        // Same pairing as OtherInstallationCorrection: any non-Free outlet with lab "A", or a Free
        // outlet with lab "B".
        if (outletType != BlackBox4Library.OutletType.Free)
        {
            if (fan.LaboratoryInstallation.Equals("A"))
            {
                otherInstallation = true;
            }
        }
        else if (fan.LaboratoryInstallation.Equals("B"))
        {
            otherInstallation = true;
        }

        if (otherInstallation)
        {
            double workingRpm = output.WorkingRPM;
            otherArgs = new BlackBox4Library.GetFansArgs();
            otherArgs.Volume = volume;
            otherArgs.Pressure = pressure;
            otherArgs.Density = density;
            otherArgs.DensityStart = densityStart;
            if (fan.LaboratoryInstallation.Equals("A"))
            {
                otherArgs.OutletType = BlackBox4Library.OutletType.Free;
            }

            if (fan.LaboratoryInstallation.Equals("B"))
            {
                otherArgs.OutletType = BlackBox4Library.OutletType.Ducted;
            }

            otherArgs.PressureType = pressureType;
            otherArgs.Diameter = args.Diameter;
            otherArgs.SystemEffect = args.SystemEffect;
            otherArgs.AcousticData = false;
            otherArgs.FanCode = output.FanCode;
            otherArgs.Serie = args.Serie;
            otherOutput = new BlackBox4Library.GetFanOutputData();
            if (CalculateWorkingPoint(ref otherArgs, ref fan, ref otherOutput, efficiency, ref data, atexType).Equals(BlackBox4Library.ErrorCode.NoErrors))
            {
                double otherRpm = otherOutput.WorkingRPM;
                if (otherRpm > 0d)
                {
                    // riporto il punto di lavoro ai giri effettivi
                    double rpmRatio = workingRpm / otherRpm;
                    // Fan laws: flow scales with speed and pressure with its square. Example: 1200
                    // rpm working against 1000 rpm at the lab outlet gives a ratio of 1.2, so flow
                    // ×1.2 and pressure ×1.44.
                    otherArgs.Volume = volume * rpmRatio;
                    otherArgs.Pressure = pressure * rpmRatio * rpmRatio;
                    if (CalculateWorkingPoint(ref otherArgs, ref fan, ref otherOutput, efficiency, ref data, atexType).Equals(BlackBox4Library.ErrorCode.NoErrors))
                    {
                        phi = otherOutput.WorkingPhi;
                    }
                }
            }
        }

        return ClassifyEtaReference(leftLimit, rightLimit, efficiency, phi, phiMed);
    }

    /// <summary>
    /// Returns "SIN" when efficiency is under a nonzero left limit with phi below PhiMed, and "DES"
    /// when it is under a nonzero right limit with phi above PhiMed. Otherwise a zero right limit
    /// gives "DES", then a zero left limit gives "SIN", and anything else gives "MED". Example:
    /// limits 0.72 and 0.70 with efficiency 0.65 and phi below PhiMed give "SIN"; efficiency 0.75
    /// gives "MED".
    /// </summary>
    private static string ClassifyEtaReference(double leftLimit, double rightLimit, double efficiency, double phi, double phiMed)
    {
        string etaReference = "ALL";
        if (efficiency < leftLimit && phi < phiMed && leftLimit != 0d)
        {
            etaReference = "SIN";
        }
        else if (efficiency < rightLimit && phi > phiMed && rightLimit != 0d)
        {
            etaReference = "DES";
        }
        else if (rightLimit == 0d)
        {
            etaReference = "DES";
        }
        else if (leftLimit == 0d)
        {
            etaReference = "SIN";
        }
        else
        {
            etaReference = "MED";
        }

        return etaReference;
    }

    /// <summary>
    /// Sets MaxEfficiencyFlag to 1 on every output whose rounded efficiency equals the best in its
    /// group, separately for BladesType true and false. Efficiency means TotalEfficiency, or
    /// StaticEfficiency when the total is 0, rounded half up by Floor(x + 0.5). Example: 78.4 and
    /// 77.6 both round to 78, so both are flagged if nothing rounds higher. The order is kept and
    /// the method never clears a flag.
    /// </summary>
    private static System.Collections.Generic.List<BlackBox4Library.GetFanOutputData> MarkMaxEfficiency(System.Collections.Generic.List<BlackBox4Library.GetFanOutputData> fans)
    {
        double max;
        var outputs = new System.Collections.Generic.List<BlackBox4Library.GetFanOutputData>();
        var blades = new System.Collections.Generic.List<BlackBox4Library.GetFanOutputData>();
        max = 0d;
        foreach (var item in fans)
        {
            if (item.BladesType)
            {
                if (item.TotalEfficiency == 0d)
                {
                    if (Math.Floor(item.StaticEfficiency + 0.5) > max)
                    {
                        max = Math.Floor(item.StaticEfficiency + 0.5);
                    }
                }
                else if (Math.Floor(item.TotalEfficiency + 0.5) > max)
                {
                    max = Math.Floor(item.TotalEfficiency + 0.5);
                }
            }
        }

        // Each item is read into itemBlade, flagged there and added to a new list, which is what
        // the second pass reads.
        BlackBox4Library.GetFanOutputData itemBlade;
        for (int i = 0, loopTo = fans.Count - 1; i <= loopTo; i++)
        {
            itemBlade = fans[i];
            if (fans[i].BladesType)
            {
                if (fans[i].TotalEfficiency == 0d)
                {
                    if (Math.Floor(fans[i].StaticEfficiency + 0.5) == max)
                    {
                        itemBlade.MaxEfficiencyFlag = 1;
                    }
                }
                else if (Math.Floor(fans[i].TotalEfficiency + 0.5) == max)
                {
                    itemBlade.MaxEfficiencyFlag = 1;
                }
            }

            outputs.Add(itemBlade);
        }

        // The second pass reads outputs, the list from the first pass, so flags from both passes
        // end up in blades.
        max = 0d;
        foreach (var item in outputs)
        {
            if (!item.BladesType)
            {
                if (item.TotalEfficiency == 0d)
                {
                    if (Math.Floor(item.StaticEfficiency + 0.5) > max)
                    {
                        max = Math.Floor(item.StaticEfficiency + 0.5);
                    }
                }
                else if (Math.Floor(item.TotalEfficiency + 0.5) > max)
                {
                    max = Math.Floor(item.TotalEfficiency + 0.5);
                }
            }
        }

        for (int i = 0, loopTo1 = outputs.Count - 1; i <= loopTo1; i++)
        {
            itemBlade = outputs[i];
            if (!outputs[i].BladesType)
            {
                if (outputs[i].TotalEfficiency == 0d)
                {
                    if (Math.Floor(outputs[i].StaticEfficiency + 0.5) == max)
                    {
                        itemBlade.MaxEfficiencyFlag = 1;
                    }
                }
                else if (Math.Floor(outputs[i].TotalEfficiency + 0.5) == max)
                {
                    itemBlade.MaxEfficiencyFlag = 1;
                }
            }

            blades.Add(itemBlade);
        }

        return blades;
    }

    /// <summary>
    /// Derates the maximum speed: ×0.85 for AISI downgrade and, above 100, a linear factor of 1 −
    /// 1.167·(T − 100)/1000. The two factors multiply. Example: 3000 rpm with AISI at 200 gives
    /// 3000·0.85·0.8833 ≈ 2252 rpm. At 100 or below only the AISI factor applies.
    /// </summary>
    internal static double GetCorrectedMaxRpm(double maxRpm, bool aisiDowngrade, double temperature)
    {
        double aisiFactor = 1d;
        if (aisiDowngrade)
        {
            aisiFactor = 0.85d;
        }

        double temperatureFactor = 1d;
        if (temperature > 100d)
        {
            temperatureFactor = 1d - 1.167d * (temperature - 100d) / 1000d;
        }

        return maxRpm * aisiFactor * temperatureFactor;
    }
}
