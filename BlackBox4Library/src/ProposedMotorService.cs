/*
 * Picks one catalogue motor for a fan duty and works out the power that motor must supply.
 * GetProposedMotor validates the request, reads the fan row, rejects transmissions the fan does
 * not allow, and raises the working power by density and a SafetyPower coefficient. It then
 * derives a pole count from the working speed and supply frequency. Next it queries motors of the
 * requested brand, voltage, frequency and poles that cover that power, and walks them in order
 * until one passes the checks for its drive type and the optional catalogue-size check.
 * getPotMotCons holds the density-and-safety rule on its own, and MotorSelection.GetMotors calls
 * it as well. GetMotorData looks up one motor by code.
 */
using System;
using System.Data;
using BlackBox4Library;

/// <summary>
/// Proposes a single motor for a fan duty and computes the power the motor must supply.
/// </summary>
internal class ProposedMotorService
    {
        /// <summary>
        /// Returns null as the motor, without an error, when BrandCode is empty, although
        /// validation rejects that case earlier.
        /// </summary>
        public static GetProposedMotorResponse GetProposedMotor(ref BBDataSet data, GetProposedMotorArgs args)
        {
            double requiredPower = 0;
            // Validation runs before the try block, and only the first failing field sets the
            // returned error code.
            ErrorCode errorCode = VerificaParIngPropMot(args);
            if (errorCode != ErrorCode.NoErrors)
            {
                return new GetProposedMotorResponse(errorCode);
            }
            IMotor motor = null;

            try
            {
                if (!string.IsNullOrEmpty(args.BrandCode))
                {
                    // Doubling apostrophes keeps a fan code that contains a quote inside the
                    // DataTable filter's string literal.
                    string filterExpression = string.Format("FanCode = '{0}'", args.FanCode?.Replace("'", "''"));
                    BBDataSet.FanDataRow[] fanDataRows = (BBDataSet.FanDataRow[])data.FanData.Select(filterExpression);
                    // An unknown fan code gives NoResults here, whereas MotorSelection.GetMotors
                    // reports InvalidFanCode for the same case.
                    if (fanDataRows.Length == 0)
                    {
                        return new GetProposedMotorResponse(ErrorCode.NoResults);
                    }
                    // When several fan rows share the code, only the first is used for the series,
                    // group and flags.
                    BBDataSet.FanDataRow fanDataRow = fanDataRows[0];

                    if (args.TransmissionType == TransmissionType.Direct &&  !fanDataRow.DirectFlag)
                    {
                        return new GetProposedMotorResponse(ErrorCode.InvalidTransmissionType);
                    }
                    if (args.TransmissionType == TransmissionType.Inverter && !fanDataRow.InverterFlag)
                    {
                        return new GetProposedMotorResponse(ErrorCode.InvalidTransmissionType);
                    }
                    if (args.TransmissionType == TransmissionType.Belt && !fanDataRow.TransmissionFlag)
                    {
                        return new GetProposedMotorResponse(ErrorCode.InvalidTransmissionType);
                    }
                    // The power is scaled by the ratio of starting density to working density,
                    // never below the working power, and then multiplied by the first matching
                    // safety coefficient of the fan's group, as in getPotMotCons.
                    requiredPower = ((args.DensityStart / args.Density) * args.WorkingPower);
                    // For example, DensityStart 1.2, Density 1.0 and 10 kW give 12 kW. With
                    // DensityStart 1.0 and Density 1.2 the ratio is about 0.83, so the 8.3 kW
                    // result is raised back to 10 kW.
                    if (requiredPower < args.WorkingPower)
                    {
                        requiredPower = args.WorkingPower;
                    }

                    // The coupling letter picks the SafetyPower rows for the drive type. Each
                    // fragment ends in a space because the band condition appended next begins
                    // directly with AND.
                    switch (args.TransmissionType)
                    {
                        case TransmissionType.Direct: filterExpression = "Coupling = 'D' "; break;
                        case TransmissionType.Inverter: filterExpression = "Coupling = 'I' "; break;
                        case TransmissionType.Belt: filterExpression = "Coupling = 'T' "; break;
                    }

                    // The band is closed at MinLimit and open at MaxLimit, so a value exactly on a
                    // boundary falls into the upper band.
                    filterExpression += string.Format("AND MinLimit<= {0} AND MaxLimit>{0}", requiredPower);
                    // The leading space is needed because the previous fragment ends right after
                    // the MaxLimit value.
                    filterExpression += string.Format(" AND SerieCode = '{0}'", fanDataRow.SerieCode);
                    filterExpression += string.Format(" AND GroupPowerCoeff = '{0}'", fanDataRow.GroupPowerCoeff);
                    filterExpression = DecimalFormatter.FormatDecimals(filterExpression);







                    BBDataSet.SafetyPowerRow[] safetyPowerRows = (BBDataSet.SafetyPowerRow[])data.SafetyPower.Select(filterExpression);
                    // Only the first matching row's coefficient is applied. For example, 1.15 on
                    // 12 kW gives 13.8 kW. With no match the power is left as it is.
                    if (safetyPowerRows.Length != 0)
                    {
                        requiredPower = (safetyPowerRows[0].Coefficient * requiredPower);
                    }

                    float cappedRPM;
                    int poles=0;

                    // Speed is capped at 3600 and then mapped to a pole count with thresholds
                    // scaled by supply frequency divided by 50. At 60 Hz the thresholds become
                    // 900, 1290 and 2580 RPM.
                    cappedRPM = args.WorkingRPM;
                    // Any speed above 3600 chooses the same poles as 3600, which at 50 Hz is above
                    // 2150 and so gives 2 poles. cappedRPM is used only to choose the pole count.
                    if (args.WorkingRPM > 3600)
                    {
                        cappedRPM = 3600;
                    }
                    // The expression 750 * args.Frequency / 50 is evaluated with the frequency's
                    // own type before the comparison. With an integer frequency the division
                    // truncates, for example 750 × 55 / 50 = 825.
                    if (cappedRPM <= 750 * args.Frequency / 50)
                    {
                        poles = 8;
                    }
                    if (((cappedRPM > 750 * args.Frequency / 50) && (cappedRPM <= 1075 * args.Frequency / 50)))
                    {
                        poles = 6;
                    }
                    // At 50 Hz, a working speed of 1450 RPM falls in the band above 1075 and up to
                    // 2150, so it selects 4 poles. A speed of 900 RPM selects 6.
                    if ((cappedRPM > 1075 * args.Frequency / 50) && (cappedRPM <= 2150 * args.Frequency / 50))
                    {
                        poles = 4;
                    }
                    if (cappedRPM > 2150 * args.Frequency / 50)
                    {
                        poles = 2;
                    }
                    // Only motors already rated at or above the safety-adjusted power are
                    // candidates. Poles is compared as text, for example '4'.
                    filterExpression = string.Format("Brand = '{0}' and Voltage = {1} and Frequency = {2} and Power >= {3} and Poles = '{4}'", args.BrandCode?.Replace("'", "''"), args.Voltage, args.Frequency, requiredPower, poles);
                    filterExpression = DecimalFormatter.FormatDecimals(filterExpression);

                    // Motors are ordered by ascending power and then highest efficiency, and the
                    // loop below takes the first one that passes.
                    BBDataSet.MotorRow[] motorRows = (BBDataSet.MotorRow[])data.Motor.Select(filterExpression, "Power, EfficiencyType DESC");
                    if (motorRows.Length == 0)
                    {
                        return new GetProposedMotorResponse(ErrorCode.NoResults);
                    }

                    // This assignment is replaced below whenever the loop finds a passing motor.
                    motor = EmptyMotor.Create(motorRows[0]);

                    GetInverterDataArgs inverterArgs = new GetInverterDataArgs();

                    // Starting at 1 makes the loop body run for the first row, which exists
                    // because an empty result has already returned.
                    int rejected = 1;
                    int rowIndex;
                    // isMotorBond stays false when Constants.MotorBond is off, so the
                    // catalogue-size test below cannot run.
                    bool isMotorBond = false;
                    if (Constants.MotorBond)                    
                    {
                        filterExpression = string.Format("FanCode = '{0}'", fanDataRow.FanCode);
                        isMotorBond = ((BBDataSet.FanMotorWeightRow[])data.FanMotorWeight.Select(filterExpression)).Length != 0;
                    }


                    rowIndex = 0;
                    // rejected == 1 means the current motor failed a check. The loop stops at the
                    // first motor with rejected == 0, so rowIndex then points at the chosen motor.
                    while ((rowIndex < motorRows.Length) && rejected == 1)
                        {
                            // Each row starts as accepted. A Belt transmission has no branch of
                            // its own, so the first row of the query passes unless the
                            // catalogue-size test rejects it.
                            rejected = 0;
                            if (args.TransmissionType == TransmissionType.Direct)
                            {
                                // For a direct drive the fan turns at the motor's RPM, so the
                                // power is recomputed with the cube law and must not exceed the
                                // motor's rating.
                                double fanPower = (args.WorkingPower * Math.Pow(((double)motorRows[rowIndex].RPM / (double)args.WorkingRPM), 3));
                                // requiredPower is overwritten for each motor, so the earlier band
                                // lookup only shaped the query and no longer applies.
                                requiredPower = getPotMotCons(ref data, args.DensityStart, args.Density, fanPower, fanDataRow.SerieCode, args.TransmissionType, fanDataRow.GroupPowerCoeff);
                                if (requiredPower > motorRows[rowIndex].Power)
                                {
                                    rejected = 1;
                                }
                            }
                            if (args.TransmissionType == TransmissionType.Inverter)
                            {
                                // One args object is reused for every row, and every field is
                                // reassigned each time. Because AISIDowngrade is false and the
                                // temperature is 20, GetInverterData leaves the fan's MaxRPM
                                // uncorrected.
                                inverterArgs.FanCode = args.FanCode;
                                inverterArgs.DRFCoefficient = args.DRFCoefficient;
                                inverterArgs.Frequency = motorRows[rowIndex].Frequency;
                                inverterArgs.WorkingPower = args.WorkingPower;
                                inverterArgs.WorkingRPM = args.WorkingRPM;
                                inverterArgs.MotorPower = motorRows[rowIndex].Power;
                                inverterArgs.MotorRPM = motorRows[rowIndex].RPM;
                                inverterArgs.MotorRPMMin = motorRows[rowIndex].RPMmin;
                                inverterArgs.MotorRPMMax = motorRows[rowIndex].RPMmax;
                                inverterArgs.AISIDowngrade = false;
                                inverterArgs.Temperature = 20;

                                rejected = 0;
                                GetInverterDataResponse inverterData = InverterCalculator.GetInverterData(ref data, inverterArgs);

                                // HasErrors also covers GetInverterData returning InvalidMotorRPM
                                // when its computed speed is below the motor's RPMmin, or when
                                // RPMmin exceeds RPMmax.
                                if (inverterData.HasErrors)
                                {
                                    rejected = 1;
                                }
                                else
                                {
                                    // When the motor RPM is positive, the WorkingRPM from
                                    // GetInverterData equals the requested WorkingRPM up to
                                    // rounding. These tests therefore compare the requested speed
                                    // with the motor's RPMmin to RPMmax range.
                                    if (inverterData.Data.WorkingRPM > motorRows[rowIndex].RPMmax)
                                    {
                                        rejected = 1;
                                    }
                                    if (inverterData.Data.WorkingRPM < motorRows[rowIndex].RPMmin)
                                    {
                                        rejected = 1;
                                    }
                                    if (!inverterData.Data.PowerIsSufficient)
                                    {
                                        rejected = 1;
                                    }
                                }
                            }

                            // A catalogue size of "-" skips the FanMotorWeight lookup, so such
                            // motors are never dropped by it.
                            if ((Constants.MotorBond && (rejected == 0)) && isMotorBond && motorRows[rowIndex].CatalogSize != "-")
                            {
                                filterExpression = string.Format("FanCode = '{0}' and CatalogSize='{1}'", fanDataRow.FanCode, motorRows[rowIndex].CatalogSize);
                                if (((BBDataSet.FanMotorWeightRow[])data.FanMotorWeight.Select(filterExpression)).Length == 0)
                                {
                                    rejected = 1;
                                }
                            }
                            // rowIndex moves only on rejection. If every row is rejected, it ends
                            // equal to the row count with rejected still 1, which leads to
                            // NoResults below.
                            if (rejected == 1)
                            {
                                rowIndex++;
                            }
                        }



                        if (rejected == 0)
                        {
                            motor = EmptyMotor.Create(motorRows[rowIndex]);

                        }
                        else
                        {
                            return new GetProposedMotorResponse(ErrorCode.NoResults);
                        }
                    
                    
                    
                }
            }
            catch (Exception exception)
            {
                // Exceptions, such as one raised by Select on a filter it cannot parse, are
                // returned inside the response instead of being thrown.
                return new GetProposedMotorResponse(exception);
            }
            return new GetProposedMotorResponse(motor);
        }



        /// <summary>
        /// Looks up one motor by exact code. An empty code or a code with no match gives NoResults,
        /// and when codes repeat the first matching row is returned.
        /// </summary>
        public static GetProposedMotorResponse GetMotorData(ref BBDataSet data, string motorCode)
        {
            IMotor motor = null;
            try 
	        {	  
                if (!string.IsNullOrEmpty(motorCode))
                {
                    string filterExpression = string.Format("MotorCode='{0}'", motorCode?.Replace("'", "''"));
                    BBDataSet.MotorRow[] motorRows = (BBDataSet.MotorRow[])data.Motor.Select(filterExpression);
                    if (motorRows.Length == 0)
                    {
                        return new GetProposedMotorResponse(ErrorCode.NoResults);
                    }
                    motor = EmptyMotor.Create(motorRows[0]);
                }
                else
                {
                    return new GetProposedMotorResponse(ErrorCode.NoResults);
                }
	        }
	        catch (Exception exception)
	        {
		        return new GetProposedMotorResponse(exception);
	        }
            return new GetProposedMotorResponse(motor);
        }








        /// <summary>
        /// Returns the required motor power: the power is raised by the density ratio, never below
        /// t_kWfunz, and then multiplied by the first SafetyPower coefficient that matches the
        /// coupling, power band, series and group. With no match, no coefficient is applied.
        /// </summary>
        public static double getPotMotCons(ref BBDataSet data, double rost, double rotq, double t_kWfunz, string t_seriev, TransmissionType t_tiptran,string t_flgc08)
        {
            // For example, rost 1.0, rotq 1.2 and 10 kW give about 8.33 kW, which the check below
            // raises back to 10 kW. A ratio above 1 is kept as computed.
            double requiredPower = ((rost / rotq) * t_kWfunz);
            if (requiredPower < t_kWfunz)
            {
                requiredPower = t_kWfunz;
            }
            string filterExpression = string.Empty;
            // The coupling fragments end in a space because the appended band condition starts
            // with AND.
            switch (t_tiptran)
            {
                case TransmissionType.Direct: filterExpression = "Coupling = 'D' "; break;
                case TransmissionType.Inverter: filterExpression = "Coupling = 'I' "; break;
                case TransmissionType.Belt: filterExpression = "Coupling = 'T' "; break;
            }
            // The power band is matched against the density-adjusted value, not against t_kWfunz,
            // so a density ratio above 1 can move the lookup into a higher band.
            filterExpression += string.Format("AND MinLimit<={0} AND MaxLimit>{0} AND SerieCode='{1}' AND GroupPowerCoeff = '{2}'", requiredPower, t_seriev, t_flgc08);
            filterExpression = DecimalFormatter.FormatDecimals(filterExpression);

            // As in GetProposedMotor, only the first matching row's coefficient is used.
            BBDataSet.SafetyPowerRow[] safetyPowerRows = (BBDataSet.SafetyPowerRow[])data.SafetyPower.Select(filterExpression);
            if (safetyPowerRows.Length != 0)
            {
                requiredPower = (safetyPowerRows[0].Coefficient * requiredPower);
            }
            return requiredPower;
        }







        /// <summary>
        /// This has the same checks and order as the validation in MotorSelection.
        /// </summary>
        public static ErrorCode VerificaParIngPropMot(GetProposedMotorArgs parIng)
        {
            if (string.IsNullOrEmpty(parIng.BrandCode))
            {
                return ErrorCode.InvalidMotorBrand;
            }
            if (parIng.Voltage <= 0)
            {
                return ErrorCode.InvalidMotorVoltage;
            }
            if (parIng.Frequency <= 0)
            {
                return ErrorCode.InvalidMotorFrequency;
            }
            if (string.IsNullOrEmpty(parIng.FanCode))
            {
                return ErrorCode.InvalidFanCode;
            }
            // A positive WorkingRPM keeps the cube-law ratio in GetProposedMotor from dividing by
            // zero.
            if (parIng.WorkingRPM <= 0)
            {
                return ErrorCode.InvalidWorkingRPM;
            }
            if (parIng.WorkingPower <= 0.0)
            {
                return ErrorCode.InvalidWorkingPower;
            }
            if (parIng.DRFCoefficient < 0)
            {
                return ErrorCode.InvalidDRFCoefficient;
            }
            // A strictly positive Density keeps the DensityStart / Density ratio used in the power
            // calculation finite.
            if (parIng.Density <= 0.0)
            {
                return ErrorCode.InvalidMDensity;
            }
            return ErrorCode.NoErrors;
        }

    }
