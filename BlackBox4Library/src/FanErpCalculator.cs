/*
 * Rates a fan, looked up by fan code in the data set's FanData table, for efficiency and
 * compliance, and returns not-final, final and new-motor results. GetERP normalises the arguments,
 * then sends type "E" fans to get_erpFEM and all others through get_erp_1 (not-final) and
 * get_erp_2 (final). After that, depending on the row's DirectFlag and TransmissionFlag, it calls
 * those two again per drive variant to fill the per-variant flags. get_press,
 * OtherInstallationPress, get_etatrans and getEtaTarget supply pressures, transmission efficiency
 * and target efficiency. All methods are static and no state is kept between calls.
 */
using System;
using System.Data;
using BlackBox4Library;

#pragma warning disable
/// <summary>
/// Has no fields, so every call depends only on the data set and the arguments passed in.
/// </summary>
internal sealed class FanErpCalculator
{
  /// <summary>
  /// Builds the whole result in one pass: find the row, normalise speed and efficiencies, run the
  /// type-specific step 2, fill per-variant flags in step 3, then adjust type "E" in step 4. Errors
  /// from sub-checks never reach the caller; they leave zero results or NotApplicable flags. Only
  /// an unknown fan code or an exception makes the response an error. Fields of args are rewritten
  /// in place (speed sign, efficiency scale), so later steps see the normalised values.
  /// </summary>
  public static GetERPResponse GetERP(ref BBDataSet data, GetERPArgs args)
  {

    // Scratch holder for the step-3 not-final variant results; each variant overwrites it before
    // it is read.
    OutERP outERP = default(OutERP);
    OutERP outERP2 = default(OutERP);

    GetERPOutputData returnValue = default(GetERPOutputData);

    try
    {                  
      // Every result starts as OutERP(0), so skipped branches still return a defined value.
      // Examples are the not-final result of a type "E" fan, or the final result when
      // EtaMotorFinal is 0 or below.
      returnValue.ERPFinal = new OutERP(0);
      returnValue.ERPFinalNewMotor = new OutERP(0);
      returnValue.ERPNotFinal = new OutERP(0);
      returnValue.NewMotorPower = 0;

      // Single quotes are doubled so that a fan code containing a quote stays inside the
      // DataTable.Select string literal.
      string expression = "FanCode='" + (args.FanData.FanCode ?? "").Replace("'", "''") + "' ";
      BBDataSet.FanDataRow[] fanRows = (BBDataSet.FanDataRow[])data.FanData.Select(expression);
      // An unknown fan code ends the check here with InvalidFanCode. When several rows match, only
      // the first is used.
      if (fanRows.Length == 0) return new GetERPResponse(ErrorCode.InvalidFanCode);
                

      BBDataSet.FanDataRow fanDataRow = fanRows[0];
            
            // Speed for the not-final checks only. get_erp_2 and get_erpFEM read args.WorkingRPM
            // instead. So with WorkingRPM 0, the not-final checks run at MaxRPM while the final
            // and "E" checks take their zero-speed branch and return results with category "-".
            int nWorkingRPM;
            // A negative WorkingRPM is a request to use that speed, for example -1200 gives 1200.
            // Zero or positive uses the fan's MaxRPM instead. The field keeps its original sign in
            // the positive case, and it is that raw value that goes to get_erp_2.
            if (args.WorkingRPM < 0)
            {
                args.WorkingRPM = args.WorkingRPM * (-1);
                nWorkingRPM = (int)args.WorkingRPM;
            }
            else
            {
                nWorkingRPM = fanDataRow.MaxRPM;
            }

            // Values above 1 are read as percentages, for example 95 becomes 0.95. A value of
            // exactly 1 stays 1.
            if (args.EtaInverter > 1) args.EtaInverter = args.EtaInverter / 100;
            if (args.EtaMotorNotFinal > 1) args.EtaMotorNotFinal = args.EtaMotorNotFinal / 100;
            if (args.EtaMotorFinal > 1) args.EtaMotorFinal = args.EtaMotorFinal / 100;


      // Reused for step 2 and for each step-3 not-final variant; each use reads it right after it
      // is assigned.
      Response<OutERP> erp;

      // Type "E" fans are rated on the fan alone through get_erpFEM. Every other type goes through
      // the motor-based not-final and final checks.
      if (fanDataRow.TypeOfFan.Equals("E"))
      {
        // Gets the normalised args. A zero or positive WorkingRPM reaches it unchanged, so 0 gives
        // the zero-speed result with category "-".
        Response<OutERP> noMotorERP = get_erpFEM(fanDataRow, args);

                // A failed fan-only rating is recorded as OutERP(0) and not passed to the caller.
                if (noMotorERP.HasErrors) returnValue.ERPFinal = new OutERP(0);
        else returnValue.ERPFinal = noMotorERP.Data;
      }
      else
      {
        // Not-final check with the caller's transmission type and the not-final motor efficiency,
        // at nWorkingRPM, which get_erp_1 may lower until the shaft power fits MaxPower.
        erp = get_erp_1(ref data, fanDataRow, args.EtaMotorNotFinal, args.CompensationFactorMatching, args.EtaInverter, args.TransmissionType, nWorkingRPM);

        if (erp.HasErrors) returnValue.ERPNotFinal = new OutERP(0);
        else returnValue.ERPNotFinal = erp.Data;

        /* Step 2.A */
        if (args.EtaMotorFinal > 0)
        {
          // Runs only when a final motor efficiency was given. Index 0 rates the catalogue point
          // (PhiMed and EtaMax). args.MotorPower is the fitted motor power that decides whether a
          // larger proposed motor is also rated.
          Response<ErpComparison> simpleERP = get_erp_2(ref data, fanDataRow, 0, args.FanData, args.EtaMotorFinal, args.EtaInverter, args.TransmissionType, (int)args.WorkingRPM, args.MotorPower);

          // On error the final, new-motor and new-power outputs are all cleared together.
          if (simpleERP.HasErrors)
          {
            returnValue.ERPFinal = new OutERP(0);
            returnValue.ERPFinalNewMotor = new OutERP(0);
            returnValue.NewMotorPower = 0;
          }
          else
          {
            returnValue.ERPFinal = simpleERP.Data.ERPFinal;
            returnValue.ERPFinalNewMotor = simpleERP.Data.ERPFinalNewMotor;
            // Non-zero only when a motor larger than args.MotorPower was proposed and its nested
            // rating succeeded.
            returnValue.NewMotorPower = simpleERP.Data.NewMotorPower;
          }
        }
      }

            /* step 3 */
            outERP.RPM = 0;
            outERP.CategoryMeasure = "";
            outERP.CompensationFactor = 0;
            outERP.Compliant = ERPCompliant.NotApplicable;
            outERP.CompliantInverter = ERPCompliant.NotApplicable;
            outERP.EtaE = 0;
            outERP.EtaEInverter = 0;
            outERP.EtaMMotor = 0;
            outERP.EtaRFan = 0;
            outERP.EtaTTransmission = 0;
            outERP.PEPower = 0;
            outERP.PEDPower = 0;
            outERP.SpecificRatio = 0;
            outERP.VolumeOEE = 0;
            outERP.PressureOEE = 0;

            outERP2.RPM = 0;
            outERP2.CategoryMeasure = "";
            outERP2.CompensationFactor = 0;
            outERP2.Compliant = ERPCompliant.NotApplicable;
            outERP2.CompliantInverter = ERPCompliant.NotApplicable;
            outERP2.EtaE = 0;
            outERP2.EtaEInverter = 0;
            outERP2.EtaMMotor = 0;
            outERP2.EtaRFan = 0;
            outERP2.EtaTTransmission = 0;
            outERP2.PEPower = 0;
            outERP2.PEDPower = 0;
            outERP2.SpecificRatio = 0;
            outERP2.VolumeOEE = 0;
            outERP2.PressureOEE = 0;

            // For these types the not-final result is reset to zeros and NotApplicable after step
            // 2, so the values computed there are discarded.
            if (fanDataRow.TypeOfFan.Equals("D")  || fanDataRow.TypeOfFan.Equals("I") || fanDataRow.TypeOfFan.Equals("M"))
            {
                // The else branch below is skipped for these types, so their per-variant not-final
                // flags are not set here.
                returnValue.ERPNotFinal.RPM = 0;
                returnValue.ERPNotFinal.CategoryMeasure = "";
                returnValue.ERPNotFinal.CompensationFactor = 0;
                returnValue.ERPNotFinal.Compliant = ERPCompliant.NotApplicable;
                returnValue.ERPNotFinal.CompliantInverter = ERPCompliant.NotApplicable;
                returnValue.ERPNotFinal.EtaE = 0;
                returnValue.ERPNotFinal.EtaEInverter = 0;
                returnValue.ERPNotFinal.EtaMMotor = 0;
                returnValue.ERPNotFinal.EtaRFan = 0;
                returnValue.ERPNotFinal.EtaTTransmission = 0;
                returnValue.ERPNotFinal.PEPower = 0;
                returnValue.ERPNotFinal.PEDPower = 0;
                returnValue.ERPNotFinal.SpecificRatio = 0;
                returnValue.ERPNotFinal.VolumeOEE = 0;
                returnValue.ERPNotFinal.PressureOEE = 0;
            }
            else
            {

                // Each drive variant is calculated separately; outERP keeps the result of the last
                // variant run.
                if (fanDataRow.DirectFlag)
                {
                    // Direct drive keeps only the with-inverter flag; the without-inverter
                    // Compliant of this run is not stored.
                    erp = get_erp_1(ref data, fanDataRow, args.EtaMotorNotFinal, args.CompensationFactorMatching, args.EtaInverter, TransmissionType2.Direct, nWorkingRPM);

                    if (erp.HasErrors) outERP = new OutERP(0);
                    else outERP = erp.Data;
                    
                    // On error outERP is OutERP(0), so this flag gets whatever CompliantInverter
                    // that constructor leaves.
                    returnValue.ERPNotFinal.DirectDriveWithVSD = outERP.CompliantInverter;
                }

                /* 3.2  TransmissionFlag */
                if (fanDataRow.TransmissionFlag)
                {
                    // High-efficiency transmission: get_etatrans gives 0.94 to 0.98 depending on
                    // shaft power, unless the fan type forces 1.
                    erp = get_erp_1(ref data, fanDataRow, args.EtaMotorNotFinal, args.CompensationFactorMatching, args.EtaInverter, TransmissionType2.High, nWorkingRPM);

                    if (erp.HasErrors) outERP = new OutERP(0);
                    else outERP = erp.Data;

                    returnValue.ERPNotFinal.HighEfficencyDriveWithVSD = outERP.CompliantInverter;

                    // With IE2ForNotFinal set, the without-inverter flags are left untouched.
                    if (!args.IE2ForNotFinal)
                    {
                        returnValue.ERPNotFinal.HighEfficencyDriveWithoutVSD = outERP.Compliant;
                    }

                    /*Low transmission*/
                    erp = get_erp_1(ref data, fanDataRow, args.EtaMotorNotFinal, args.CompensationFactorMatching, args.EtaInverter, TransmissionType2.Low, nWorkingRPM);

                    // Low-efficiency transmission, 0.89 to 0.96 from get_etatrans. Speed and motor
                    // efficiency are the same as in the high run, so the results differ only
                    // through the transmission efficiency.
                    if (erp.HasErrors) outERP = new OutERP(0);
                    else outERP = erp.Data;

                    returnValue.ERPNotFinal.LowEfficencyDriveWithVSD = outERP.CompliantInverter;
                    if (!args.IE2ForNotFinal)
                    {
                        returnValue.ERPNotFinal.LowEfficencyDriveWithoutVSD = outERP.Compliant;
                    }
                }
            }
            // The step-3 final checks run for every fan type, including "E", "D", "I" and "M",
            // whether or not step 2.A ran.
            if (fanDataRow.DirectFlag)
            {
                // The final check per drive variant. An error marks only that variant
                // NotApplicable, for both the fitted and the new motor.
                Response<ErpComparison> erp2 = get_erp_2(ref data, fanDataRow, 0, args.FanData, args.EtaMotorFinal, args.EtaInverter, TransmissionType2.Direct, (int)args.WorkingRPM, args.MotorPower);
                
                // An error in this variant marks both results NotApplicable; other variants and
                // the step-2 figures are left as they are.
                if (erp2.HasErrors)
                {
                    returnValue.ERPFinal.DirectDriveWithVSD = ERPCompliant.NotApplicable;
                    returnValue.ERPFinalNewMotor.DirectDriveWithVSD = ERPCompliant.NotApplicable;
                }
                else
                {
                    returnValue.ERPFinal.DirectDriveWithVSD = erp2.Data.ERPFinal.CompliantInverter;
                    returnValue.ERPFinalNewMotor.DirectDriveWithVSD = erp2.Data.ERPFinalNewMotor.CompliantInverter;
                }
              
            }

            if (fanDataRow.TransmissionFlag)
            {
                // High-efficiency transmission variant of the final check, at args.WorkingRPM with
                // the fitted motor power as the limit.
                Response<ErpComparison> erp2 = get_erp_2(ref data, fanDataRow, 0, args.FanData, args.EtaMotorFinal, args.EtaInverter, TransmissionType2.High, (int)args.WorkingRPM, args.MotorPower);

                if (erp2.HasErrors)
                {
                    returnValue.ERPFinal.HighEfficencyDriveWithVSD = ERPCompliant.NotApplicable;
                    returnValue.ERPFinalNewMotor.HighEfficencyDriveWithVSD = ERPCompliant.NotApplicable;
                }
                else
                {
                    returnValue.ERPFinal.HighEfficencyDriveWithVSD = erp2.Data.ERPFinal.CompliantInverter;
                    returnValue.ERPFinalNewMotor.HighEfficencyDriveWithVSD = erp2.Data.ERPFinalNewMotor.CompliantInverter;
                }

                // The without-inverter flags come from the same final result of this variant.
                if (!args.IE2ForFinal)
                {
                    // Each ternary repeats the error test, so an errored run gives NotApplicable
                    // here as well instead of reading erp2.Data.
                    returnValue.ERPFinal.HighEfficencyDriveWithoutVSD = erp2.HasErrors ? ERPCompliant.NotApplicable : erp2.Data.ERPFinal.Compliant;
                    returnValue.ERPFinalNewMotor.HighEfficencyDriveWithoutVSD = erp2.HasErrors ? ERPCompliant.NotApplicable : erp2.Data.ERPFinalNewMotor.Compliant;
                }

                // erp2 is reused for the low variant; every high-variant value has already been
                // copied out above.
                erp2 = get_erp_2(ref data, fanDataRow, 0, args.FanData, args.EtaMotorFinal, args.EtaInverter, TransmissionType2.Low, (int)args.WorkingRPM, args.MotorPower);
                if (erp2.HasErrors)
                {
                    returnValue.ERPFinal.LowEfficencyDriveWithVSD = ERPCompliant.NotApplicable;
                    returnValue.ERPFinalNewMotor.LowEfficencyDriveWithVSD = ERPCompliant.NotApplicable;
                }
                else
                {
                    returnValue.ERPFinal.LowEfficencyDriveWithVSD = erp2.Data.ERPFinal.CompliantInverter;
                    returnValue.ERPFinalNewMotor.LowEfficencyDriveWithVSD = erp2.Data.ERPFinalNewMotor.CompliantInverter;
                }

                if (!args.IE2ForFinal)
                {
                    returnValue.ERPFinal.LowEfficencyDriveWithoutVSD = erp2.HasErrors ? ERPCompliant.NotApplicable : erp2.Data.ERPFinal.Compliant;
                    returnValue.ERPFinalNewMotor.LowEfficencyDriveWithoutVSD = erp2.HasErrors ? ERPCompliant.NotApplicable : erp2.Data.ERPFinalNewMotor.Compliant;
                }
            }

            /*4 */
            if (fanDataRow.TypeOfFan.Equals("E"))
            {
                // For "E" fans this replaces whatever step 3 set with get_erpFEM's
                // CompliantInverter from step 2. The new-motor flag is not touched.
                returnValue.ERPFinal.DirectDriveWithVSD = returnValue.ERPFinal.CompliantInverter;
            }
        }
    catch (Exception ex)
    {
      // Any exception turns the whole call into an error response, even when partial results are
      // already filled in.
      return new GetERPResponse(ex);
    }

        // Reached only without an exception; sub-check errors are already folded into the values.
        return new GetERPResponse(returnValue);
  }

  /// <summary>
  /// Works out the regulation figures for one fan at a given speed and transmission. If the shaft
  /// power at numgiri is above MaxPower, it lowers the speed in steps of 10 rpm until the power
  /// fits. If the speed falls below MinRPM first, EtaRFan stays 0, the efficiency block is skipped,
  /// and the result carries only volume, pressure and RPM.
  /// </summary>
  public static Response<OutERP> get_erp_1(ref BBDataSet data, BBDataSet.FanDataRow fanDataRow, double etaMot, double cm, double etaInverter, TransmissionType2 tipTrans, int numgiri)
  {
        // Starting value; its zero fields are returned as they are for any figure that the search
        // or the efficiency block does not reach.
        OutERP outERPRes = new OutERP(0);

        try
        {
            var diameterCubed = Math.Pow(fanDataRow.Diameter / 1000.0, 3.0);
            var piSquared = Math.Pow(Math.PI, 2.0);
            FanCalculator.Poly5(fanDataRow.kpsi00, fanDataRow.kpsi01, fanDataRow.kpsi02, fanDataRow.kpsi03, fanDataRow.kpsi04, fanDataRow.kpsi05, fanDataRow.PhiMed);
            
            // Working copy of the speed, which the search lowers; numgiri itself is never changed.
            int nWorkingRPM = numgiri;
            
            bool searching = true;
            outERPRes.EtaRFan = 0;
            outERPRes.EtaTTransmission = 0;
            var potenzaAlbero = 0.0;
            // potenzaAlbero keeps the shaft power of the last speed tried, and the efficiency
            // block uses it. etaExtra is reused for the corrected efficiency, then for the log of
            // motor power, then for the targets.
            var etaExtra = 0.0;

            // The loop ends in one of two ways: the power fits, or the speed drops below MinRPM.
            // When a speed both fits and is below MinRPM, the fitting result is still kept,
            // because EtaRFan is set before the MinRPM check.
            while (searching)
            {
                // Flow in m³/h from 30 * n * π² * (D/1000)³ * Koe1 * phi / curve coefficient. D is
                // in mm, so a 500 mm wheel gives a D³ term of 0.125.
                var volumeOEE = 30.0 * nWorkingRPM * piSquared * diameterCubed * fanDataRow.CoefficientKoe1 * fanDataRow.PhiMed / fanDataRow.CoefficientCurve;
                outERPRes.VolumeOEE = volumeOEE;
                // RPM, volume and pressure are overwritten on each pass, so they describe the last
                // speed tried, not the decremented value. Example: MinRPM 800, start 830, power
                // never fits. The loop tries 830, 820, 810 and 800, then 790 ends it, and RPM
                // stays 800.
                outERPRes.RPM = nWorkingRPM;

                GetFansArgs getFans;
                getFans.Volume = volumeOEE;
                getFans.Pressure = 0.0;
                // Air is fixed at density 1.2 and 20 degrees for the whole check, whatever the
                // caller's conditions.
                getFans.Density = 1.2;
                getFans.DensityStart = 1.2;

                // Types F, S, E, M and N are rated as static pressure with a free outlet, all
                // others as total pressure with a ducted outlet. This choice also drives the
                // installation correction below.
                if (fanDataRow.TypeOfFan.Equals("F") || fanDataRow.TypeOfFan.Equals("S") || fanDataRow.TypeOfFan.Equals("E") || fanDataRow.TypeOfFan.Equals("M") ||fanDataRow.TypeOfFan.Equals("N"))
                {
                    getFans.PressureType = PressureType.Static;
                    getFans.OutletType = OutletType.Free;
                }
                else
                {
                    getFans.PressureType = PressureType.Total;
                    getFans.OutletType = OutletType.Ducted;
                }

                getFans.Diameter = 0;
                getFans.SystemEffect = 0.0;
                getFans.AcousticData = false;
                getFans.FanCode = fanDataRow.FanCode;
                getFans.Serie = fanDataRow.SerieCode;
                getFans.AISIDowngrade = false;
                getFans.Temperature = 20;
                getFans.AtexCategory = AtexCategory.No;

                // Pressure at this speed for the mean flow point PhiMed. get_press has already
                // applied its installation correction and, for total pressure without CurvesType,
                // removed the dynamic pressure.
                double pressureOEE = get_press(getFans, fanDataRow, nWorkingRPM, fanDataRow.PhiMed);
                outERPRes.PressureOEE = pressureOEE;
                // Reset to EtaMax on every pass, so a correction made at an earlier speed is not
                // carried over.
                etaExtra = fanDataRow.EtaMax;
                // press2 is the dynamic pressure of the outlet flow (half density times velocity
                // squared). It is used both for the correction below and for the specific ratio.
                var press2 = OtherInstallationPress(getFans, fanDataRow);

                // The efficiency is corrected only when the outlet used for the check differs from
                // the laboratory installation: a free outlet against a "B" laboratory, or a ducted
                // outlet against an "A" laboratory.
                if (((getFans.OutletType == OutletType.Free) && (fanDataRow.LaboratoryInstallation.Equals("B"))) ||
                   ((getFans.OutletType == OutletType.Ducted) && (fanDataRow.LaboratoryInstallation.Equals("A"))))
                {
                    etaExtra = FanCalculator.OtherInstallationCorrection(ref getFans, fanDataRow, fanDataRow.EtaMax, fanDataRow.EtaMax * (press2 / pressureOEE), fanDataRow.PhiMed);
                }

                double press1;
                // With CurvesType the pressure is used as is. Otherwise the velocity pressure is
                // taken off before the specific ratio. For example, 1000 Pa gives a ratio of 1.01.
                if (fanDataRow.CurvesType) press1 = pressureOEE;
                else press1 = pressureOEE - press2;

                outERPRes.SpecificRatio = 1.0 + press1 / 100000.0;
                // Speed ratio used for the efficiency polynomial. It is taken against
                // RpmCorrEfficiency when that is positive, otherwise against MaxRPM. For example,
                // 1200 rpm against 1500 gives 0.8.
                var rpmRatio = (double)nWorkingRPM / (double)fanDataRow.MaxRPM;
                if (fanDataRow.RpmCorrEfficiency > 0)
                {
                    rpmRatio = (double)nWorkingRPM / (double)fanDataRow.RpmCorrEfficiency;
                }
                var rpmCorrection = FanCalculator.Poly6(fanDataRow.pot000, fanDataRow.pot001, fanDataRow.pot002, fanDataRow.pot003, fanDataRow.pot004, fanDataRow.pot005, fanDataRow.pot006, rpmRatio);

                // The polynomial value passes through CorrezioneRendimentoLineare with
                // RpmCorrEfficiency and the current speed. Its result divides the efficiency, so a
                // value below 1 raises it.
                rpmCorrection = FanCalculator.CorrezioneRendimentoLineare(fanDataRow.RpmCorrEfficiency, nWorkingRPM, rpmCorrection);
                // Shaft power in kW: (m³/h / 3600) * Pa / efficiency / 1000. For example, 3600
                // m³/h at 1000 Pa with efficiency 0.5 gives 2 kW. Efficiency here is EtaMax (or
                // its installation-corrected value) divided by the speed polynomial.
                potenzaAlbero = (volumeOEE / 3600.0 * pressureOEE) / (etaExtra / rpmCorrection) / 1000.0;
                
                // Shaft power in kW is compared directly with the row's MaxPower; equality counts
                // as fitting.
                if (potenzaAlbero <= fanDataRow.MaxPower)
                {
                    outERPRes.EtaRFan = etaExtra / rpmCorrection;
                    searching = false;
                }
                else
                {
                    // When the power does not fit, the speed drops by 10 rpm, and the MinRPM test
                    // just below decides whether another pass runs.
                    nWorkingRPM = nWorkingRPM - 10;
                }

                // Tested after the step, so the last speed tried can equal MinRPM but not go below
                // it. The exception is a numgiri that starts below MinRPM: then only that one
                // speed is tried.
                if (nWorkingRPM < fanDataRow.MinRPM)
                {
                    searching = false;
                }
            }

            // EtaRFan is 0 only when no speed within the allowed range kept the shaft power under
            // MaxPower.
            if (outERPRes.EtaRFan != 0)
            {
                // Transmission efficiency is taken at the final shaft power; for example, 3 kW on
                // a high transmission gives 0.96.
                outERPRes.EtaTTransmission = get_etatrans(potenzaAlbero, tipTrans);

                // For these fan types the transmission efficiency is forced to 1, whatever
                // transmission type is requested.
                if (fanDataRow.TypeOfFan.Equals("F") || fanDataRow.TypeOfFan.Equals("S") || fanDataRow.TypeOfFan.Equals("N") || fanDataRow.TypeOfFan.Equals("M"))
                {
                    outERPRes.EtaTTransmission = 1.0;
                }

                // An etaMot of 0 or -1 means no motor efficiency was given. In that case the
                // proposed motor's nominal efficiency (in percent) is used. If no motor can be
                // proposed, the whole result becomes an error.
                if (etaMot == 0.0 || etaMot == -1.0)
                {
                    GetProposedMotorArgs getPMotor;
                    // The motor lookup uses a fixed brand code, 400 V, 50 Hz and the row's default
                    // transmission type, not tipTrans. So every variant proposes a motor from the
                    // same inputs.
                    getPMotor.BrandCode = "TECHTOP";
                    getPMotor.Voltage = 400;
                    getPMotor.Frequency = 50;
                    getPMotor.FanCode = fanDataRow.FanCode;
                    getPMotor.WorkingRPM = nWorkingRPM;
                    getPMotor.WorkingPower = potenzaAlbero;
                    getPMotor.DRFCoefficient = 5;
                    getPMotor.TransmissionType = TransmissionFactory.CreateTransmissionType(fanDataRow.DefaultTransmissionType);
                    getPMotor.Density = 1.2;
                    getPMotor.DensityStart = 1.2;

                    GetProposedMotorResponse proposedMotor = ProposedMotorService.GetProposedMotor(ref data, getPMotor);
                    // A failed proposal ends this check with the proposal's error code; GetERP
                    // then stores OutERP(0).
                    if (proposedMotor.HasErrors) return new Response<OutERP>(proposedMotor.ErrorCode);
                    IMotor motor = proposedMotor.Data;
                    var potenzaMot = potenzaAlbero / (outERPRes.EtaTTransmission * motor.NominalEfficiency / 100.0);
                    if (potenzaMot >= 0.75)
                    {
                        etaExtra = Math.Log10(potenzaMot);
                        outERPRes.EtaMMotor = 0.000278 * Math.Pow(etaExtra, 3.0) - 0.019247 * Math.Pow(etaExtra, 2.0) + 0.104395 * etaExtra + 0.809761;
                    }
                    else
                    {
                        outERPRes.EtaMMotor = 0.1462 * Math.Log(potenzaMot) + 0.8381;
                    }

                    outERPRes.EtaMMotor = motor.NominalEfficiency / 100.0;
                }
                else
                {
                    // A given efficiency is used directly; GetERP has already turned values above
                    // 1 into fractions.
                    outERPRes.EtaMMotor = etaMot;
                }

                // This 1.0 applies only to EtaE without inverter; it is replaced below once the
                // inverter power is known.
                outERPRes.CompensationFactor = 1.0;
                // Electrical input power: shaft power divided by motor and transmission
                // efficiency. For example, 2 kW / (0.9 * 0.95) gives 2.34 kW.
                var ppt = potenzaAlbero / (outERPRes.EtaMMotor * outERPRes.EtaTTransmission);
                outERPRes.PEPower = ppt;
                // The target without inverter is taken on PE power but with vsd 1. Only types F,
                // S, M and N, which getEtaTarget forces to vsd 0, use the no-inverter curve. For a
                // type outside both lists, 2.34 kW gives (4.56*ln 2.34 - 10.5 + 64)/100 = 0.574.
                etaExtra = getEtaTarget(ppt, 1, fanDataRow.TypeOfFan);
                outERPRes.EtaTarget = etaExtra;
                outERPRes.Compliant = ERPCompliant.NotApplicable;
                outERPRes.EtaE = 0;

                // Types F, S, M and N are category "A"; all others, including "E", are "B".
                if (fanDataRow.TypeOfFan.Equals("F") || fanDataRow.TypeOfFan.Equals("S") || (fanDataRow.TypeOfFan.Equals("M")) || (fanDataRow.TypeOfFan.Equals("N")))
                {
                    outERPRes.CategoryMeasure = "A";
                }
                else
                {
                    outERPRes.CategoryMeasure = "B";
                }

                // Compliance without an inverter is judged only when the fan has a transmission.
                // Otherwise it stays NotApplicable and EtaE stays 0.
                if (fanDataRow.TransmissionFlag)
                {
                    // Product of fan, motor and transmission efficiencies, the matching factor cm
                    // and a compensation factor of 1.0. For example, 0.6*0.9*0.95*1*1 = 0.513,
                    // which fails a 0.574 target.
                    outERPRes.EtaE = outERPRes.EtaRFan * outERPRes.EtaMMotor * outERPRes.EtaTTransmission * cm * outERPRes.CompensationFactor;
                    if (outERPRes.EtaE >= etaExtra)
                    {
                        outERPRes.Compliant = ERPCompliant.IsCompliant;
                    }
                    else
                    {
                        outERPRes.Compliant = ERPCompliant.NotCompliant;
                    }
                }

                // Power drawn with an inverter. For example, 2.34 kW / 0.95 gives 2.46 kW.
                // etaInverter must already be a fraction; a value of 0 would make this infinite.
                var ppdt = ppt / etaInverter;
                outERPRes.PEDPower = ppdt;

                // Compensation factor is 1.04 from 5 kW up. Below that it is -0.03*ln(P)+1.088,
                // which meets 1.04 at 5 kW (1.0397) and gives 1.088 at 1 kW. The log needs P > 0.
                if (ppdt >= 5.0)
                {
                    outERPRes.CompensationFactor = 1.04;
                }
                else
                {
                    outERPRes.CompensationFactor = -0.03 * Math.Log(ppdt) + 1.088;
                }

                // The inverter target is taken again on the inverter input power, for example 2.46
                // kW instead of 2.34 kW. It is therefore slightly higher for the same fan.
                etaExtra = getEtaTarget(ppdt, 1, fanDataRow.TypeOfFan);

                // Same product as EtaE but with the power-based compensation factor. At 2.46 kW
                // the factor is -0.03*ln 2.46 + 1.088 = 1.061, so 0.513 becomes 0.544.
                outERPRes.EtaEInverter = outERPRes.EtaRFan * outERPRes.EtaMMotor * outERPRes.EtaTTransmission * cm * outERPRes.CompensationFactor;
                if (outERPRes.EtaEInverter >= etaExtra)
                {
                    outERPRes.CompliantInverter = ERPCompliant.IsCompliant;
                }
                else
                {
                    outERPRes.CompliantInverter = ERPCompliant.NotCompliant;
                }

                outERPRes.EtaTargetWithInverter = etaExtra;
            }
        }
        catch (Exception ex)
        {
            // Any exception, including one from the motor proposal or FanCalculator, becomes an
            // error response, which GetERP turns into OutERP(0).
            return new Response<OutERP>(ex);
        }
        return new Response<OutERP>(outERPRes);
  }

  /* calculate the press based on availability of absorption or discharge data */
  private static double OtherInstallationPress(GetFansArgs parIng, BBDataSet.FanDataRow fanRow)
  {
        // Returns the dynamic pressure, half density times velocity squared, of the flow described
        // by parIng.
        var res = 0.0;
        var curvesType = fanRow.CurvesType;
        var oh = fanRow.OutletHeight;
        var ow = fanRow.OutletWidth;

        // With CurvesType, the velocity is volume over the cylindrical outlet area π*D*AxialWidth,
        // using ExternalDiameter when it is non-zero; an AxialWidth of 0 gives 0. Example: 3600
        // m³/h through D 500 mm and width 100 mm is 1/0.157 = 6.37 m/s, so 0.6*6.37² = 24.3 Pa.
        if (curvesType)
        {
            res = 0;
            
            if (fanRow.AxialWidth != 0)
            {
                double diam;

                if (fanRow.ExternalDiameter != 0)
                {
                    diam = fanRow.ExternalDiameter;
                }
                else
                {
                    diam = fanRow.Diameter;
                }
                
                var v = (parIng.Volume / 3600.0 / (diam / 1000.0 * Math.PI * fanRow.AxialWidth / 1000.0) );
                res = parIng.Density / 2 * v * v;
            }
        }
        else
        {
            // Otherwise the velocity comes from FanCalculator.CalculateVelocity and is turned into
            // a pressure the same way.
            var v = FanCalculator.CalculateVelocity(parIng, fanRow);
            res = parIng.Density / 2 * v * v;
        }

        return res;
  }

  /* calculate the press from the static parameters */
  private static double get_press(GetFansArgs parIng, BBDataSet.FanDataRow fanRow, double numgiri, double phi)
  {
    // Diameter goes from mm to m for the tip speed below.
    var diameter = fanRow.Diameter / 1000.0;
    var curvesType = fanRow.CurvesType;
    var k00 = fanRow.kpsi00;
    var k01 = fanRow.kpsi01;
    var k02 = fanRow.kpsi02;
    var k03 = fanRow.kpsi03;
    var k04 = fanRow.kpsi04;
    var k05 = fanRow.kpsi05;
    var ckpsi = fanRow.CoefficientKoe1;
    // Tip speed in m/s. For example, a 0.5 m wheel at 1500 rpm gives π*0.5*25 = 39.3 m/s.
    var ptip = Math.PI * diameter * numgiri / 60.00;
    // Pressure from the fan law: psi(phi) * rho/2 * u_tip² * Koe1².
    var retValue = FanCalculator.Poly5(k00, k01, k02, k03, k04, k05, phi) * parIng.Density / 2.00 * Math.Pow(ptip, 2.00)
                   * Math.Pow(ckpsi, 2.00);

    // vel holds a pressure, the dynamic pressure from OtherInstallationPress, not a speed.
    var vel = OtherInstallationPress(parIng, fanRow);
    // The fan-law pressure and that dynamic pressure go through OtherInstallationCorrection, whose
    // result replaces the pressure before any subtraction.
    retValue = FanCalculator.OtherInstallationCorrection(ref parIng, fanRow, retValue, vel, phi);

    /* if curvesType is false and the pressure type is not Static,
        the velocity pressure is subtracted */
    if (!curvesType)
    {
        if (parIng.PressureType != PressureType.Static)
        {
            // For example, 1000 Pa corrected total pressure with 24 Pa dynamic pressure gives 976
            // Pa.
            retValue = retValue - vel;
        }
    }

    return retValue;
  }

  /// <summary>
  /// Transmission efficiency by shaft power in kW: flat below 1 kW and above 5 kW, linear in
  /// between, and 1.0 for Direct or any other type. Low runs from 0.89 to 0.96 and High from 0.94
  /// to 0.98, and each line meets its flat values at both ends.
  /// </summary>
  private static double get_etatrans(double powerfan, TransmissionType2 transtype)
  {
    double result = 0.0;

        switch (transtype)
        {
            case TransmissionType2.Low:
                if (powerfan >= 5.0)
                {
                    result = 0.96;
                }
                else if (powerfan <= 1.0)
                {
                    result = 0.89;
                }
                else
                {
                    // At 3 kW: 0.0175*3 + 0.8725 = 0.925.
                    result = 0.0175 * powerfan + 0.8725;
                }
                break;
            case TransmissionType2.High:
                if (powerfan >= 5.0)
                {
                    result = 0.98;
                }
                else if (powerfan <= 1.0)
                {
                    result = 0.94;
                }
                else
                {
                    // At 3 kW: 0.01*3 + 0.93 = 0.96.
                    result = 0.01 * powerfan + 0.93;
                }
                break;
            default:
                result = 1.0;
                break;
        }
        
    return result;
  }

  /// <summary>
  /// Target efficiency as a fraction of the power in kW. It is a natural-log curve, steeper up to
  /// 10 kW and shallower above, plus an offset chosen by fan type and by vsd (0 means without
  /// inverter, anything else with). The two pieces nearly meet at 10 kW, for example 0.620 and
  /// 0.619 on the no-inverter curve for other types.
  /// </summary>
  private static double getEtaTarget(double powerfan, int vsd, string typefan)
  {
    double res = 0;
        if (typefan.Equals("A") || typefan.Equals("I"))
        {
            if (vsd == 0)
            {
                if (powerfan > 10.0)
                {
                    res = 0.78 * Math.Log(powerfan) - 1.88 + 44.0;
                }
                else if (powerfan <= 10.0)
                {
                    res = 2.74 * Math.Log(powerfan) - 6.33 + 44.0;
                }
            }
            else
            {
                if (powerfan > 10.0)
                {
                    res = 0.78 * Math.Log(powerfan) - 1.88 + 49.0;
                }
                else if (powerfan <= 10.0)
                {
                    res = 2.74 * Math.Log(powerfan) - 6.33 + 49.0;
                }
            }
        }
        else
        {
            // These types are always judged against the curve without an inverter, whatever vsd is
            // passed.
            if (typefan.Equals("F") || typefan.Equals("S") || typefan.Equals("M") || typefan.Equals("N"))
            {
                vsd = 0;
            }

            // Other types use offsets 62 and 64; at 3 kW without inverter this gives (4.56*ln 3 -
            // 10.5 + 62)/100 = 0.565.
            if (vsd == 0)
            {
                if (powerfan > 10.0)
                {
                    res = 1.1 * Math.Log(powerfan) - 2.6 + 62.0;
                }
                else if (powerfan <= 10.0)
                {
                    res = 4.56 * Math.Log(powerfan) - 10.5 + 62.0;
                }
            }
            else
            {
                if (powerfan > 10.0)
                {
                    res = 1.1 * Math.Log(powerfan) - 2.6 + 64.0;
                }
                else if (powerfan <= 10.0)
                {
                    res = 4.56 * Math.Log(powerfan) - 10.5 + 64.0;
                }
            }
        }
        // The curves give percentages; dividing by 100 turns them into fractions to compare with
        // the efficiencies.
        res = res / 100;

    return res;
  }

  /// <summary>
  /// Final check at a fixed speed with a given motor efficiency. xypoint_index 0 rates the
  /// catalogue point (PhiMed, and EtaMax with installation correction). Any other index rates the
  /// working point from dati (WorkingPhi and its static or total efficiency). A speed of 0 or less
  /// returns results with category "-". There is no MaxPower search; instead, a proposed motor
  /// larger than powerMax triggers a nested rating at the working point, stored in
  /// ERPFinalNewMotor.
  /// </summary>
  private static Response<ErpComparison> get_erp_2(ref BBDataSet data, BBDataSet.FanDataRow fanDataRow, int xypoint_index, GetFanOutputData dati, double etaMotorFinal, double etaInverter, TransmissionType2 tipTrans, int numgiri, double powerMax)
  {
    double etaVaria;
    double potenzaAlbero;
    double potenzaAssMot;
    double volumeOEE;
    double pressureOEE;
    double diameterCubed;

    ErpComparison ret = new ErpComparison(0);

    try
    {
        ret.NewMotorPower = 0;

        if (numgiri > 0)
        {
            diameterCubed = Math.Pow(fanDataRow.Diameter / 1000.0, 3.0);
            double piSquared = Math.Pow(Math.PI, 2.00);

            if (xypoint_index == 0)
            {
                // Same flow formula as in get_erp_1, here at PhiMed and below at dati.WorkingPhi.
                volumeOEE = 30.0 * numgiri * piSquared * diameterCubed * fanDataRow.CoefficientKoe1 * fanDataRow.PhiMed / fanDataRow.CoefficientCurve;
                FanCalculator.Poly5(fanDataRow.kpsi00, fanDataRow.kpsi01, fanDataRow.kpsi02, fanDataRow.kpsi03, fanDataRow.kpsi04, fanDataRow.kpsi05, fanDataRow.PhiMed);
            }
            else
            {
                volumeOEE = 30.0 * numgiri * piSquared * diameterCubed * fanDataRow.CoefficientKoe1 * dati.WorkingPhi / fanDataRow.CoefficientCurve;
                FanCalculator.Poly5(fanDataRow.kpsi00, fanDataRow.kpsi01, fanDataRow.kpsi02, fanDataRow.kpsi03, fanDataRow.kpsi04, fanDataRow.kpsi05, dati.WorkingPhi);
            }

            // Only ERPFinal gets these figures; ERPFinalNewMotor is filled only by the nested call
            // below.
            ret.ERPFinal.VolumeOEE = volumeOEE;

            GetFansArgs getFans;
            getFans.Volume = volumeOEE;
            getFans.Pressure = 0.0;
            getFans.Density = 1.2;
            getFans.DensityStart = 1.2;

            // Unlike get_erp_1, "E" is not in this list, so here it is rated as total pressure
            // with a ducted outlet and category "B".
            if (fanDataRow.TypeOfFan.Equals("F") || fanDataRow.TypeOfFan.Equals("S") || fanDataRow.TypeOfFan.Equals("M") || fanDataRow.TypeOfFan.Equals("N"))
            {
                ret.ERPFinal.CategoryMeasure = "A";
                getFans.PressureType = PressureType.Static;
                getFans.OutletType = OutletType.Free;
            }
            else
            {
                getFans.PressureType = PressureType.Total;
                getFans.OutletType = OutletType.Ducted;
                ret.ERPFinal.CategoryMeasure = "B";
            }

            getFans.Diameter = 0;
            getFans.SystemEffect = 0;
            getFans.AcousticData = false;
            getFans.FanCode = fanDataRow.FanCode;
            getFans.Serie = fanDataRow.SerieCode;
            getFans.Temperature = 20;
            getFans.AISIDowngrade = false;
            getFans.AtexCategory = AtexCategory.No;

            // The speed correction is computed as in get_erp_1 and later divides the fan
            // efficiency.
            double rpmRatio = (double)numgiri / (double)fanDataRow.MaxRPM;
            if (fanDataRow.RpmCorrEfficiency > 0)
            {
                rpmRatio = (double)numgiri / (double)fanDataRow.RpmCorrEfficiency;
            }
            var etaVaria2 = FanCalculator.Poly6(fanDataRow.pot000, fanDataRow.pot001, fanDataRow.pot002, fanDataRow.pot003, fanDataRow.pot004, fanDataRow.pot005, fanDataRow.pot006, rpmRatio);

            etaVaria2 = FanCalculator.CorrezioneRendimentoLineare(fanDataRow.RpmCorrEfficiency, numgiri, etaVaria2);
            // Dynamic pressure of this flow, used for the installation correction and for the
            // specific ratio.
            var press2 = OtherInstallationPress(getFans, fanDataRow);

            if (xypoint_index == 0)
            {
                pressureOEE = get_press(getFans, fanDataRow, numgiri, fanDataRow.PhiMed);
                etaVaria = fanDataRow.EtaMax;
                if (((getFans.OutletType == OutletType.Free) && (fanDataRow.LaboratoryInstallation.Equals("B"))) || ((getFans.OutletType == OutletType.Ducted) && (fanDataRow.LaboratoryInstallation.Equals("A"))))
                {
                    etaVaria = FanCalculator.OtherInstallationCorrection(ref getFans, fanDataRow, fanDataRow.EtaMax, fanDataRow.EtaMax * (press2 / pressureOEE), fanDataRow.PhiMed);
                }
            }
            else
            {
                pressureOEE = get_press(getFans, fanDataRow, numgiri, dati.WorkingPhi);
                if (fanDataRow.CurvesType)
                {
                    // dati efficiencies are percentages, so 72 becomes 0.72; static is used with
                    // CurvesType, total otherwise.
                    etaVaria = dati.StaticEfficiency / 100.0;
                }
                else
                {
                    etaVaria = dati.TotalEfficiency / 100.0;
                }
            }

            ret.ERPFinal.PressureOEE = pressureOEE;
            double press1;
            if (fanDataRow.CurvesType) press1 = pressureOEE;
            else press1 = pressureOEE - press2;

            ret.ERPFinal.SpecificRatio = 1.0 + press1 / 100000.0;
            // Shaft power in kW, with the same formula as in get_erp_1 but no comparison with
            // MaxPower.
            potenzaAlbero = volumeOEE / 3600.0 * pressureOEE / (etaVaria / etaVaria2) / 1000.0;

            GetProposedMotorArgs getPMotor;
            // Same fixed proposal inputs as in get_erp_1, but here the proposal always runs,
            // whatever motor efficiency was passed.
            getPMotor.BrandCode = "TECHTOP";
            getPMotor.Voltage = 400;
            getPMotor.Frequency = 50;
            getPMotor.FanCode = fanDataRow.FanCode;
            getPMotor.WorkingRPM = numgiri;
            getPMotor.WorkingPower = potenzaAlbero;
            getPMotor.DRFCoefficient = 5;
            getPMotor.TransmissionType = TransmissionFactory.CreateTransmissionType(fanDataRow.DefaultTransmissionType);
            getPMotor.Density = 1.2;
            getPMotor.DensityStart = 1.2;

            IMotor motor;
            GetProposedMotorResponse proposedMotor = ProposedMotorService.GetProposedMotor(ref data, getPMotor);
            
            // A failed proposal does not end the check; EmptyMotor is used instead, and the
            // comparison below reads its Power.
            if (proposedMotor.HasErrors) motor = new EmptyMotor();
            else motor = proposedMotor.Data;

            // If the proposed motor is larger than the fitted one (powerMax), the fan is rated
            // again at the working point with that motor's efficiency. Its power is passed as the
            // new cap, and the result goes to ERPFinalNewMotor.
            if (motor.Power > powerMax)
            {
                Response<ErpComparison> erp2 = get_erp_2(ref data, fanDataRow, 1, dati, motor.NominalEfficiency / 100.0, etaInverter, tipTrans, numgiri, motor.Power);
                // A failed nested rating leaves NewMotorPower at 0 and the new-motor result as
                // OutERP(0); the fitted-motor result below is still computed.
                if (erp2.HasErrors) 
                {
                    ret.NewMotorPower = 0;
                    ret.ERPFinalNewMotor = new OutERP(0);
                }
                else
                {
                    ret.NewMotorPower = motor.Power;
                    ret.ERPFinalNewMotor = erp2.Data.ERPFinal;
                }
            }

            ret.ERPFinal.EtaRFan = 0;
            ret.ERPFinal.EtaTTransmission = 0;
            ret.ERPFinal.RPM = numgiri;
            // Fan efficiency at this point; for example, EtaMax 0.7 over a speed correction of
            // 0.95 gives 0.737.
            ret.ERPFinal.EtaRFan = etaVaria / etaVaria2;

            // Air power in kW: 3600 m³/h at 1000 Pa gives 1 kW.
            var potUtilArt = volumeOEE * pressureOEE / 3600.0 / 1000.0;

            ret.ERPFinal.EtaTTransmission = get_etatrans(potenzaAlbero, tipTrans);
            // The passed efficiency is used as it is, with no fallback to the proposed motor as in
            // get_erp_1.
            ret.ERPFinal.EtaMMotor = etaMotorFinal;
            // This list also includes "D", unlike the one in get_erp_1. For these types the
            // transmission is 1 and EtaE and Compliant stay NotApplicable.
            if (fanDataRow.TypeOfFan.Equals("F") || fanDataRow.TypeOfFan.Equals("S")|| (fanDataRow.TypeOfFan.Equals("D")) || (fanDataRow.TypeOfFan.Equals("M")) || (fanDataRow.TypeOfFan.Equals("N")))
            {
            ret.ERPFinal.EtaTTransmission = 1;
            }

            // Electrical input power; for example, 2 kW of shaft power over 0.9 * 0.96 gives 2.31
            // kW.
            potenzaAssMot = potenzaAlbero / (ret.ERPFinal.EtaMMotor * ret.ERPFinal.EtaTTransmission);
            ret.ERPFinal.PEPower = potenzaAssMot;
            // Target on input power with vsd 1; for F, S, M and N, getEtaTarget switches to its
            // no-inverter curve.
            etaVaria = getEtaTarget(potenzaAssMot, 1, fanDataRow.TypeOfFan);
            ret.ERPFinal.EtaTarget = etaVaria;

            if (!((fanDataRow.TypeOfFan.Equals("F")) || (fanDataRow.TypeOfFan.Equals("S")) || (fanDataRow.TypeOfFan.Equals("D")) || (fanDataRow.TypeOfFan.Equals("M")) || (fanDataRow.TypeOfFan.Equals("N"))))
            {
                // Overall efficiency here is air power over electrical power. For example, 1 kW of
                // air over 2.34 kW gives 0.427.
                ret.ERPFinal.EtaE = potUtilArt / potenzaAssMot;
                // Equality with the target counts as compliant, as in every compliance test in
                // this file.
                if (ret.ERPFinal.EtaE >= etaVaria)
                {
                    ret.ERPFinal.Compliant = ERPCompliant.IsCompliant;
                }
                else
                {
                    ret.ERPFinal.Compliant = ERPCompliant.NotCompliant;
                }
            }
            else
            {
                ret.ERPFinal.EtaE = 0;
                ret.ERPFinal.Compliant = ERPCompliant.NotApplicable;
            }

            // Inverter input power; etaInverter is already a fraction, so 2.31 kW / 0.95 gives
            // 2.44 kW.
            var potenzaAssMotInv = potenzaAssMot / etaInverter;
            ret.ERPFinal.PEDPower = potenzaAssMotInv;

            if (potenzaAssMotInv >= 5.0)
            {
                ret.ERPFinal.CompensationFactor = 1.04;
            }
            else
            {
                // Same compensation curve as in get_erp_1; 2.44 kW gives -0.03*ln 2.44 + 1.088 =
                // 1.061.
                ret.ERPFinal.CompensationFactor = -0.03 * Math.Log(potenzaAssMotInv) + 1.088;
            }

            etaVaria = getEtaTarget(potenzaAssMotInv, 1, fanDataRow.TypeOfFan);
            // The inverter efficiency applies the compensation factor to air power over inverter
            // input power.
            ret.ERPFinal.EtaEInverter = potUtilArt / potenzaAssMotInv * ret.ERPFinal.CompensationFactor;
            if (ret.ERPFinal.EtaEInverter >= etaVaria)
            {
                ret.ERPFinal.CompliantInverter = ERPCompliant.IsCompliant;
            }
            else
            {
                ret.ERPFinal.CompliantInverter = ERPCompliant.NotCompliant;
            }

            ret.ERPFinal.EtaTargetWithInverter = etaVaria;

        }
        else
        {
            // Zero-speed result: every figure is 0, both compliance flags are NotApplicable and
            // the category is "-", for the fitted and the new-motor result alike. NewMotorPower
            // stays 0.
            ret.ERPFinal.CategoryMeasure = "-";
            ret.ERPFinal.CompensationFactor = 0;
            ret.ERPFinal.Compliant = ERPCompliant.NotApplicable;
            ret.ERPFinal.CompliantInverter = ERPCompliant.NotApplicable;
            ret.ERPFinal.EtaE = 0;
            ret.ERPFinal.EtaEInverter = 0;
            ret.ERPFinal.EtaMMotor = 0;
            ret.ERPFinal.EtaRFan = 0;
            ret.ERPFinal.EtaTTransmission = 0;
            ret.ERPFinal.EtaTarget = 0;
            ret.ERPFinal.EtaTargetWithInverter = 0;
            ret.ERPFinal.PEPower = 0;
            ret.ERPFinal.PEDPower = 0;
            ret.ERPFinal.PressureOEE = 0;
            ret.ERPFinal.SpecificRatio = 0;
            ret.ERPFinal.RPM = 0;
            ret.ERPFinal.VolumeOEE = 0;

            ret.ERPFinalNewMotor.CategoryMeasure = "-";
            ret.ERPFinalNewMotor.CompensationFactor = 0;
            ret.ERPFinalNewMotor.Compliant = ERPCompliant.NotApplicable;
            ret.ERPFinalNewMotor.CompliantInverter = ERPCompliant.NotApplicable;
            ret.ERPFinalNewMotor.EtaE = 0;
            ret.ERPFinalNewMotor.EtaEInverter = 0;
            ret.ERPFinalNewMotor.EtaMMotor = 0;
            ret.ERPFinalNewMotor.EtaRFan = 0;
            ret.ERPFinalNewMotor.EtaTTransmission = 0;
            ret.ERPFinalNewMotor.EtaTarget = 0;
            ret.ERPFinalNewMotor.EtaTargetWithInverter = 0;
            ret.ERPFinalNewMotor.PEPower = 0;
            ret.ERPFinalNewMotor.PEDPower = 0;
            ret.ERPFinalNewMotor.PressureOEE = 0;
            ret.ERPFinalNewMotor.SpecificRatio = 0;
            ret.ERPFinalNewMotor.RPM = 0;
            ret.ERPFinalNewMotor.VolumeOEE = 0;
        }
    }
    catch (Exception ex)
    {
      return new Response<ErpComparison>(ex);
    }

    return new Response<ErpComparison>(ret);
  }

  /// <summary>
  /// Fan-only rating used for type "E": static pressure, free outlet, category "A", no speed
  /// search, and motor and transmission efficiencies fixed at 1. Only the with-inverter figures are
  /// judged, on shaft power. EtaE, EtaTarget and PEPower stay 0 and Compliant stays NotApplicable.
  /// A WorkingRPM of 0 or less gives the "-" result.
  /// </summary>
  private static Response<OutERP> get_erpFEM(BBDataSet.FanDataRow fanData, GetERPArgs erpArgs)
{
    double volumeOEE;
    double pressureOEE;
    double potenzaAlbero;
    double potUtilArt;
    double etaVaria;
    double rpmCorrection;
    double velocityPressure;
    double diameterCubed;
    double piSquared;
    GetFansArgs args;
    OutERP ret = new OutERP(0);

    try
    {
        if (erpArgs.WorkingRPM > 0)
        {
            diameterCubed = Math.Pow(fanData.Diameter / 1000.0, 3.0);
            piSquared = Math.Pow(Math.PI, 2.0);
            volumeOEE = (30.0 * erpArgs.WorkingRPM) * piSquared * diameterCubed * fanData.CoefficientKoe1 * fanData.PhiMed / fanData.CoefficientCurve;
            ret.VolumeOEE = volumeOEE;
            FanCalculator.Poly5(fanData.kpsi00, fanData.kpsi01, fanData.kpsi02, fanData.kpsi03, fanData.kpsi04, fanData.kpsi05, fanData.PhiMed);
            args.Volume = volumeOEE;
            args.Pressure = 0.0;
            args.Density = 1.2;
            args.DensityStart = 1.2;
            args.PressureType = PressureType.Static;
            args.OutletType = OutletType.Free;
            args.Diameter = 0;
            args.SystemEffect = 0.0;
            args.AcousticData = false;
            args.AISIDowngrade = false;
            args.Temperature = 20;
            args.FanCode = fanData.FanCode;
            args.Serie = fanData.SerieCode;
            args.AtexCategory = AtexCategory.No ;
            pressureOEE = get_press(args, fanData, erpArgs.WorkingRPM, fanData.PhiMed);
            ret.PressureOEE = pressureOEE;
            double rpmRatio = erpArgs.WorkingRPM / fanData.MaxRPM;
            if (fanData.RpmCorrEfficiency > 0)
            {
                rpmRatio = erpArgs.WorkingRPM / fanData.RpmCorrEfficiency;
            }
            rpmCorrection = FanCalculator.Poly6(fanData.pot000, fanData.pot001, fanData.pot002, fanData.pot003, fanData.pot004, fanData.pot005, fanData.pot006, rpmRatio);
            rpmCorrection = FanCalculator.CorrezioneRendimentoLineare(fanData.RpmCorrEfficiency, erpArgs.WorkingRPM, rpmCorrection);
            velocityPressure = OtherInstallationPress(args, fanData);
            // Shaft power from EtaMax over the speed correction. Unlike get_erp_1, EtaMax gets no
            // installation correction here, though get_press still corrects the pressure.
            potenzaAlbero = (volumeOEE / 3600.0 * pressureOEE) / (fanData.EtaMax / rpmCorrection) / 1000.0;
            ret.EtaRFan = 0;
            ret.EtaTTransmission = 0;
            ret.CategoryMeasure = "A";
            double press1;
            if (fanData.CurvesType) press1 = pressureOEE;
            else press1 = pressureOEE - velocityPressure;
            ret.SpecificRatio = 1.0 + press1 / 100000.0;
            // Air power. Its ratio to shaft power equals EtaMax/rpmCorrection, because both use
            // the same flow and pressure.
            potUtilArt = (volumeOEE * pressureOEE) / 3600.0 / 1000.0;
            ret.EtaTTransmission = 1;
            ret.EtaMMotor = 1;
            ret.EtaE = 0;
            ret.Compliant = ERPCompliant.NotApplicable;
            // The (int) conversion truncates toward zero.
            ret.RPM = (int)erpArgs.WorkingRPM;
            // The compensation factor and target are taken on shaft power directly. ppdt must be
            // greater than 0 for the logs.
            double ppdt = potenzaAlbero;
            if (ppdt >= 5.0)
            {
                ret.CompensationFactor = 1.04;
            }
            else
            {
                // For example, 3 kW gives -0.03*ln 3 + 1.088 = 1.055.
                ret.CompensationFactor = -0.03 * Math.Log(ppdt) + 1.088;
            }
            ret.PEPower = 0;
            ret.PEDPower = ppdt;
            // vsd 0 picks the no-inverter offsets for the target even though it is compared with
            // EtaEInverter; for "E" at 3 kW that target is 0.565.
            etaVaria = getEtaTarget(ppdt, 0, fanData.TypeOfFan);
            // Fan efficiency times compensation; for example, 0.7 * 1.055 = 0.739, which meets a
            // target of 0.565.
            ret.EtaEInverter = potUtilArt / ppdt * ret.CompensationFactor;
            if (ret.EtaEInverter >= etaVaria)
            {
                ret.CompliantInverter = ERPCompliant.IsCompliant;
            }
            else
            {
                ret.CompliantInverter = ERPCompliant.NotCompliant;
            }
            ret.EtaTarget = 0;
            ret.EtaTargetWithInverter = etaVaria;
        }
        else
        {
            // Zero-speed result: every figure is 0, both flags are NotApplicable and the category
            // is "-".
            ret.CategoryMeasure = "-";
            ret.CompensationFactor = 0;
            ret.Compliant = ERPCompliant.NotApplicable;
            ret.CompliantInverter = ERPCompliant.NotApplicable;
            ret.EtaE = 0;
            ret.EtaEInverter = 0;
            ret.EtaMMotor = 0;
            ret.EtaRFan = 0;
            ret.EtaTTransmission = 0;
            ret.EtaTarget = 0;
            ret.EtaTargetWithInverter = 0;
            ret.PEPower = 0;
            ret.PEDPower = 0;
            ret.PressureOEE = 0;
            ret.SpecificRatio = 0;
            ret.RPM = 0;
            ret.VolumeOEE = 0;
        }
    }
    catch (Exception ex)
    {
      // Any exception becomes an error response, which GetERP records as OutERP(0).
      return new Response<OutERP>(ex);
    }
    return new Response<OutERP>(ret);
}
}
