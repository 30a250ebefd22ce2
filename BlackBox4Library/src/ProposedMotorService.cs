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
            double k = 0;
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
                    string filterExpression = string.Format("FanCode = '{0}'", args.FanCode?.Replace("'", "''"));
                    BBDataSet.FanDataRow[] fanDataRows = (BBDataSet.FanDataRow[])data.FanData.Select(filterExpression);
                    if (fanDataRows.Length == 0)
                    {
                        return new GetProposedMotorResponse(ErrorCode.NoResults);
                    }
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
                    k = ((args.DensityStart / args.Density) * args.WorkingPower);
                    if (k < args.WorkingPower)
                    {
                        k = args.WorkingPower;
                    }

                    switch (args.TransmissionType)
                    {
                        case TransmissionType.Direct: filterExpression = "Coupling = 'D' "; break;
                        case TransmissionType.Inverter: filterExpression = "Coupling = 'I' "; break;
                        case TransmissionType.Belt: filterExpression = "Coupling = 'T' "; break;
                    }

                    // The band is closed at MinLimit and open at MaxLimit, so a value exactly on a
                    // boundary falls into the upper band.
                    filterExpression += string.Format("AND MinLimit<= {0} AND MaxLimit>{0}", k);
                    filterExpression += string.Format(" AND SerieCode = '{0}'", fanDataRow.SerieCode);
                    filterExpression += string.Format(" AND GroupPowerCoeff = '{0}'", fanDataRow.GroupPowerCoeff);
                    filterExpression = DecimalFormatter.FormatDecimals(filterExpression);







                    BBDataSet.SafetyPowerRow[] safetyPowerRows = (BBDataSet.SafetyPowerRow[])data.SafetyPower.Select(filterExpression);
                    if (safetyPowerRows.Length != 0)
                    {
                        k = (safetyPowerRows[0].Coefficient * k);
                    }

                    float freq;
                    int poles=0;

                    // Speed is capped at 3600 and then mapped to a pole count with thresholds
                    // scaled by supply frequency divided by 50. At 60 Hz the thresholds become
                    // 900, 1290 and 2580 RPM.
                    freq = args.WorkingRPM;
                    if (args.WorkingRPM > 3600)
                    {
                        freq = 3600;
                    }
                    // The expression 750 * args.Frequency / 50 is evaluated with the frequency's
                    // own type before the comparison. With an integer frequency the division
                    // truncates, for example 750 × 55 / 50 = 825.
                    if (freq <= 750 * args.Frequency / 50)
                    {
                        poles = 8;
                    }
                    if (((freq > 750 * args.Frequency / 50) && (freq <= 1075 * args.Frequency / 50)))
                    {
                        poles = 6;
                    }
                    if ((freq > 1075 * args.Frequency / 50) && (freq <= 2150 * args.Frequency / 50))
                    {
                        poles = 4;
                    }
                    if (freq > 2150 * args.Frequency / 50)
                    {
                        poles = 2;
                    }
                    filterExpression = string.Format("Brand = '{0}' and Voltage = {1} and Frequency = {2} and Power >= {3} and Poles = '{4}'", args.BrandCode?.Replace("'", "''"), args.Voltage, args.Frequency, k, poles);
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

                    GetInverterDataArgs args2 = new GetInverterDataArgs();

                    int j = 1;
                    int rowIndex;
                    bool isMotorBond = false;
                    if (Constants.MotorBond)                    
                    {
                        filterExpression = string.Format("FanCode = '{0}'", fanDataRow.FanCode);
                        isMotorBond = ((BBDataSet.FanMotorWeightRow[])data.FanMotorWeight.Select(filterExpression)).Length != 0;
                    }


                    rowIndex = 0;
                    // j == 1 means the current motor was rejected. The loop stops at the first
                    // motor with j == 0, so rowIndex then points at the chosen motor.
                    while ((rowIndex < motorRows.Length) && j == 1)
                        {
                            j = 0;
                            if (args.TransmissionType == TransmissionType.Direct)
                            {
                                // For a direct drive the fan turns at the motor's RPM, so the
                                // power is recomputed with the cube law and must not exceed the
                                // motor's rating.
                                double freqMulTemp1 = (args.WorkingPower * Math.Pow(((double)motorRows[rowIndex].RPM / (double)args.WorkingRPM), 3));
                                k = getPotMotCons(ref data, args.DensityStart, args.Density, freqMulTemp1, fanDataRow.SerieCode, args.TransmissionType, fanDataRow.GroupPowerCoeff);
                                if (k > motorRows[rowIndex].Power)
                                {
                                    j = 1;
                                }
                            }
                            if (args.TransmissionType == TransmissionType.Inverter)
                            {
                                args2.FanCode = args.FanCode;
                                args2.DRFCoefficient = args.DRFCoefficient;
                                args2.Frequency = motorRows[rowIndex].Frequency;
                                args2.WorkingPower = args.WorkingPower;
                                args2.WorkingRPM = args.WorkingRPM;
                                args2.MotorPower = motorRows[rowIndex].Power;
                                args2.MotorRPM = motorRows[rowIndex].RPM;
                                args2.MotorRPMMin = motorRows[rowIndex].RPMmin;
                                args2.MotorRPMMax = motorRows[rowIndex].RPMmax;
                                args2.AISIDowngrade = false;
                                args2.Temperature = 20;

                                j = 0;
                                GetInverterDataResponse inverterData = InverterCalculator.GetInverterData(ref data, args2);

                                if (inverterData.HasErrors)
                                {
                                    j = 1;
                                }
                                else
                                {
                                    if (inverterData.Data.WorkingRPM > motorRows[rowIndex].RPMmax)
                                    {
                                        j = 1;
                                    }
                                    if (inverterData.Data.WorkingRPM < motorRows[rowIndex].RPMmin)
                                    {
                                        j = 1;
                                    }
                                    if (!inverterData.Data.PowerIsSufficient)
                                    {
                                        j = 1;
                                    }
                                }
                            }

                            if ((Constants.MotorBond && (j == 0)) && isMotorBond && motorRows[rowIndex].CatalogSize != "-")
                            {
                                filterExpression = string.Format("FanCode = '{0}' and CatalogSize='{1}'", fanDataRow.FanCode, motorRows[rowIndex].CatalogSize);
                                if (((BBDataSet.FanMotorWeightRow[])data.FanMotorWeight.Select(filterExpression)).Length == 0)
                                {
                                    j = 1;
                                }
                            }
                            if (j == 1)
                            {
                                rowIndex++;
                            }
                        }



                        if (j == 0)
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
                return new GetProposedMotorResponse(exception);
            }
            return new GetProposedMotorResponse(motor);
        }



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
            double k = ((rost / rotq) * t_kWfunz);
            if (k < t_kWfunz)
            {
                k = t_kWfunz;
            }
            string filterExpression = string.Empty;
            switch (t_tiptran)
            {
                case TransmissionType.Direct: filterExpression = "Coupling = 'D' "; break;
                case TransmissionType.Inverter: filterExpression = "Coupling = 'I' "; break;
                case TransmissionType.Belt: filterExpression = "Coupling = 'T' "; break;
            }
            filterExpression += string.Format("AND MinLimit<={0} AND MaxLimit>{0} AND SerieCode='{1}' AND GroupPowerCoeff = '{2}'", k, t_seriev, t_flgc08);
            filterExpression = DecimalFormatter.FormatDecimals(filterExpression);

            BBDataSet.SafetyPowerRow[] safetyPowerRows = (BBDataSet.SafetyPowerRow[])data.SafetyPower.Select(filterExpression);
            if (safetyPowerRows.Length != 0)
            {
                k = (safetyPowerRows[0].Coefficient * k);
            }
            return k;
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
            if (parIng.Density <= 0.0)
            {
                return ErrorCode.InvalidMDensity;
            }
            return ErrorCode.NoErrors;
        }

    }
