/*
 * Picks the motors that can drive a given fan at a required working point, and lists motors and
 * motor ranges from the BBDataSet. The main GetMotors validates the arguments and looks up the
 * fan. Each motor of the chosen brand, voltage and frequency then goes through speed tests that
 * depend on the transmission type, a power check through ProposedMotorService.getPotMotCons, an
 * optional catalogue-size binding and a per-poles power cap. The inverter case runs
 * InverterCalculator.GetInverterData once per motor. The other methods return every motor, the
 * motors of one brand, or each distinct brand/voltage/frequency combination with its brand
 * description. Errors come back as response codes, and exceptions are wrapped in the response.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Text;
using BlackBox4Library;

    internal sealed class MotorSelection
    {
        /// <summary>
        /// Runs the tests in a fixed order and returns the code of the first one that fails. A
        /// DRFCoefficient of 0 passes, and DensityStart and TransmissionType are not checked here.
        /// </summary>
        private static ErrorCode VerificaParIng(GetMotorsArgs a)
        {
            if (string.IsNullOrEmpty(a.BrandCode))
            {
                return ErrorCode.InvalidMotorBrand;
            }
            if (a.Voltage <= 0)
            {
                return ErrorCode.InvalidMotorVoltage;
            }
            if (a.Frequency <= 0)
            {
                return ErrorCode.InvalidMotorFrequency;
            }
            if (string.IsNullOrEmpty(a.FanCode))
            {
                return ErrorCode.InvalidFanCode;
            }
            if (a.WorkingRPM <= 0)
            {
                return ErrorCode.InvalidWorkingRPM;
            }
            if (a.WorkingPower <= 0.0)
            {
                return ErrorCode.InvalidWorkingPower;
            }
            if (a.DRFCoefficient < 0)
            {
                return ErrorCode.InvalidDRFCoefficient;
            }
            if (a.Density <= 0.0)
            {
                return ErrorCode.InvalidMDensity;
            }
            return ErrorCode.NoErrors;
        }

        /// <summary>
        /// Each motor row goes through a chain of tests that work on one accepted flag, and the
        /// survivors are returned in the Poles, Power sort order. A failed validation returns an
        /// error code, while no motor rows returns an empty array rather than an error.
        /// </summary>
        public static GetMotorsResponse GetMotors(ref BBDataSet data, GetMotorsArgs args)
        {
            List<IMotor> resultList = new List<IMotor>();
            double fanPower = 0;
            double requiredPower = 0;
            double powerCap = 0;
            ErrorCode errorCode = VerificaParIng(args);
            if (errorCode != ErrorCode.NoErrors)
            {
                return new GetMotorsResponse(errorCode);
            }
            try
            {
                string filterExpression = string.Format("FanCode = '{0}'", args.FanCode?.Replace("'", "''"));
                BBDataSet.FanDataRow[] fanDataRows = (BBDataSet.FanDataRow[])data.FanData.Select(filterExpression);
                if (fanDataRows.Length == 0)
                {
                    return new GetMotorsResponse(ErrorCode.InvalidFanCode);
                }

                BBDataSet.FanDataRow fanDataRow = fanDataRows[0];


                // The fan must offer the requested transmission; direct, inverter and belt each
                // need their own flag on the fan row.
                if (args.TransmissionType == TransmissionType.Direct && !fanDataRow.DirectFlag)
                {
                    return new GetMotorsResponse(ErrorCode.InvalidTransmissionType);
                }
                if (args.TransmissionType == TransmissionType.Inverter && !fanDataRow.InverterFlag)
                {
                    return new GetMotorsResponse(ErrorCode.InvalidTransmissionType);
                }
                if (args.TransmissionType == TransmissionType.Belt && !fanDataRow.TransmissionFlag)
                {
                    return new GetMotorsResponse(ErrorCode.InvalidTransmissionType);
                }

                ProposedMotorService.getPotMotCons(ref data, args.DensityStart, args.Density, args.WorkingPower, fanDataRow.SerieCode, args.TransmissionType, fanDataRow.GroupPowerCoeff);


                StringBuilder sb = new StringBuilder();
                sb.Append($"Brand = '{args.BrandCode?.Replace("'", "''")}' ");

                if (args.Voltage > 0)
                {
                    sb.Append( $"and Voltage='{args.Voltage}' ");
                    
                }
                if (args.Frequency > 0)
                {
                    sb.Append($"and Frequency='{args.Frequency}' ");
                }

                // The power-cap step relies on this sort by Poles then Power: rows with the same
                // poles arrive together, smallest power first.
                BBDataSet.MotorRow[] motorRows = (BBDataSet.MotorRow[])data.Motor.Select(sb.ToString(), "Poles, Power, Frequency, Voltage");
                if (motorRows.Length == 0)
                {
                    return new GetMotorsResponse(new IMotor[0]);
                }

                filterExpression = string.Format("FanCode = '{0}'", fanDataRow.FanCode);
                // isMotorBond is true when the fan has any FanMotorWeight rows, and only then does
                // the catalogue-size test below apply.
                bool isMotorBond = ((BBDataSet.FanMotorWeightRow[])data.FanMotorWeight.Select(filterExpression)).Length != 0;
                double fanRPM = args.WorkingRPM;
                string groupPoles = "";


                // The same args object is reused for every motor, and every field that
                // GetInverterData reads is reassigned on each pass. Temperature is fixed at 20 and
                // AISIDowngrade is false, so the fan's catalogue max RPM is never corrected there.
                GetInverterDataArgs inverterArgs = new GetInverterDataArgs();
                double temperature = 20;

                foreach (BBDataSet.MotorRow motorRow in motorRows)
                {
                    // accepted is the flag for this motor, with 1 meaning kept. Each test below
                    // can only clear it, except in the belt branch, which sets it again.
                    int accepted = 1;
                    // In direct drive the fan turns at the motor's rated speed, so a motor faster
                    // than the fan's max RPM is rejected.
                    if (args.TransmissionType == TransmissionType.Direct)
                    {
                        fanRPM = motorRow.RPM;
                        if (motorRow.RPM > fanDataRow.MaxRPM)
                        {
                            accepted = 0;
                        }
                    }

                    if (args.TransmissionType == TransmissionType.Inverter)
                    {
                        inverterArgs.FanCode = args.FanCode;
                        inverterArgs.DRFCoefficient = args.DRFCoefficient;
                        inverterArgs.Frequency = motorRow.Frequency;
                        inverterArgs.WorkingPower = args.WorkingPower;
                        inverterArgs.WorkingRPM = args.WorkingRPM;
                        inverterArgs.MotorPower = motorRow.Power;
                        inverterArgs.MotorRPM = motorRow.RPM;
                        inverterArgs.MotorRPMMin = motorRow.RPMmin;
                        inverterArgs.MotorRPMMax = motorRow.RPMmax;
                        inverterArgs.AISIDowngrade = false;
inverterArgs.Temperature = temperature;
                        // Any error code from the inverter calculation rejects the motor,
                        // including a computed speed below the motor's minimum.
                        GetInverterDataResponse inverterData = InverterCalculator.GetInverterData(ref data, inverterArgs);
                        if (inverterData.HasErrors)
                        {
                            accepted = 0;
                        }
                        else
                        {
                            // The computed speed must lie within this motor's RPMmin and RPMmax,
                            // the derated power must cover the need, and the speed must not exceed
                            // the fan maximum.
                            if (inverterData.Data.WorkingRPM > motorRow.RPMmax)
                            {
                                accepted = 0;
                            }
                            if (inverterData.Data.WorkingRPM < motorRow.RPMmin)
                            {
                                accepted = 0;
                            }
                            if (!inverterData.Data.PowerIsSufficient)
                            {
                                accepted = 0;
                            }
                            fanRPM = inverterData.Data.WorkingRPM;
                            if (fanRPM > fanDataRow.MaxRPM)
                            {
                                accepted = 0;
                            }
                        }
                    }

                    if (args.TransmissionType == TransmissionType.Belt)
                    {
                        // In belt drive the motor speed must lie strictly between half and twice
                        // the working speed: with WorkingRPM 1000, 1450 is kept while 500 and 2000
                        // are rejected. The fan then runs at the working speed.
                        if ((motorRow.RPM >= (args.WorkingRPM * 2)) || (motorRow.RPM <= (args.WorkingRPM * 0.5)))
                        {
                            accepted = 0;
                        }
                        else
                        {
                            fanRPM = args.WorkingRPM;
                            accepted = 1;
                        }
                    }

                    if (accepted == 1)
                    {
                        // The working power is scaled by the cube of the speed ratio: 5 kW at 1000
                        // RPM becomes 5·1.45³, about 15.2 kW, for a direct motor at 1450 RPM. The
                        // value getPotMotCons returns for that power must not exceed the motor's
                        // rated power.
                        fanPower = (args.WorkingPower * Math.Pow((float)fanRPM / args.WorkingRPM, 3));
                        requiredPower = ProposedMotorService.getPotMotCons(ref data, args.DensityStart, args.Density, fanPower, fanDataRow.SerieCode, args.TransmissionType, fanDataRow.GroupPowerCoeff);
                        if (requiredPower > motorRow.Power)
                        {
                            accepted = 0;
                        }
                    }

                    // With Constants.MotorBond on and weight data for the fan, a motor whose
                    // CatalogSize is not "-" is kept only if a FanMotorWeight row exists for this
                    // fan and size.
                    if ((Constants.MotorBond && (accepted == 1)) && isMotorBond && motorRow.CatalogSize !=  "-" )
                    {
                         filterExpression = string.Format("FanCode = '{0}' and CatalogSize='{1}'", fanDataRow.FanCode,motorRow.CatalogSize);
                         if (((BBDataSet.FanMotorWeightRow[])data.FanMotorWeight.Select(filterExpression)).Length == 0)
                         {
                             accepted = 0;
                         }
                    }


                    if (accepted == 1)
                    {
                        // powerCap comes from the first accepted motor of each poles group, which
                        // the sort makes the smallest accepted power in that group. The ifs run in
                        // order and later ones override, so the factor is 4 up to 1.5 kW, 3 up to
                        // 7.5, 2 up to 110 and 1.5 above. A first motor of 4 kW caps its group at
                        // 12 kW, and one of 1.1 kW caps it at 4.4 kW.
                        if (!groupPoles.Equals(motorRow.Poles))
                        {
                            groupPoles = motorRow.Poles;
                            if (motorRow.Power > 110)
                            {
                                powerCap = motorRow.Power*1.5;
                            }
                            if (motorRow.Power <= 110)
                            {
                                powerCap = motorRow.Power * 2;
                            }
                            if (motorRow.Power <= 7.5)
                            {
                                powerCap = motorRow.Power * 3;
                            }
                            if (motorRow.Power <= 1.5)
                            {
                                powerCap = motorRow.Power * 4;
                            }                          
                        }

                        // Later motors in the same poles group above the cap are dropped, which
                        // keeps the list from running to motors far larger than the smallest one
                        // that fits.
                        if (motorRow.Power > powerCap)
                        {
                            accepted = 0;
                        }
                    }
                    
                    if (accepted == 1)
                    {
                        resultList.Add(EmptyMotor.Create(motorRow));
                    }

                }


            }
            catch (Exception exception)
            {
                return new GetMotorsResponse(exception);
            }

            return new GetMotorsResponse(resultList.ToArray());
        }

        /// <summary>
        /// Returns every motor row, ordered by brand, then poles, power, frequency and voltage; an
        /// empty table gives an empty array, not an error.
        /// </summary>
        public static GetMotorsResponse GetMotors(ref BBDataSet data)
        {
            List<IMotor> list = new List<IMotor>();
            try
            {
                BBDataSet.MotorRow[] motorRows = (BBDataSet.MotorRow[])data.Motor.Select("","Brand, Poles, Power, Frequency, Voltage");
                if ((motorRows.Length) == 0)
                {
                    return new GetMotorsResponse(new IMotor[0]);
                }
                IMotor motor;
                foreach (BBDataSet.MotorRow motorRow in motorRows)
                {
                    motor = EmptyMotor.Create(motorRow);
                    list.Add(motor);
                }
            }
            catch (Exception exception)
            {
                return new GetMotorsResponse(exception);
            }
            return new GetMotorsResponse(list.ToArray());
        }

        /// <summary>
        /// Returns the motors of one brand, ordered by poles, power, EfficiencyType descending and
        /// MotorCode. Unlike GetMotors, an empty brand or no matching rows gives NoResults.
        /// </summary>
        public static GetMotorsResponse GetMotorsData(ref BBDataSet data, string motorBrand)
        {
            List<IMotor> list;
            try
            {
                list = new List<IMotor>();
                if (!string.IsNullOrEmpty(motorBrand))
                {
                    string filterExpression = string.Format("Brand='{0}'", motorBrand?.Replace("'", "''"));
                    BBDataSet.MotorRow[] motorRows = (BBDataSet.MotorRow[])data.Motor.Select(filterExpression, "Poles, Power, EfficiencyType DESC, MotorCode");
                    if (motorRows.Length == 0)
                    {
                        return new GetMotorsResponse(ErrorCode.NoResults);
                    }
                    foreach (BBDataSet.MotorRow motorRow in motorRows)
                    {
                        IMotor motor = EmptyMotor.Create(motorRow);
                        list.Add(motor);
                    }
                }
                else
                {
                    return new GetMotorsResponse(ErrorCode.NoResults);
                }
            }
            catch (Exception exception)
            {
                return new GetMotorsResponse(exception);
            }

            return new GetMotorsResponse(list.ToArray());
        }


        
  
        /// <summary>
        /// Builds one entry per distinct Brand, Voltage and Frequency in the Motor table, and adds
        /// the brand description in a second step.
        /// </summary>
        public static GetAvailableMotorsResponse GetAvailableMotors(ref BBDataSet data)
        {

            List<MotorCombination> availableMotorsList = new List<MotorCombination>();

            try
            {             
                availableMotorsList = data.Motor
                    .GroupBy(m => new { m.Brand, m.Voltage, m.Frequency })
                    .Select(gm => new MotorCombination
                    {
                        Brand = gm.Key.Brand,
                        Description = "",
                        Voltage = gm.Key.Voltage,
                        Frequency = gm.Key.Frequency,
         
                      
                    }).ToList();                    


                 if (availableMotorsList.Count()==0)
                {
                    return new GetAvailableMotorsResponse(ErrorCode.NoResults);
                }

                // The inner join with MotorBrand drops any combination whose brand has no
                // MotorBrand row, which is why the empty check is repeated afterwards. The result
                // is sorted by brand, voltage and frequency.
                availableMotorsList = ((from m in availableMotorsList
                                       join descr in data.MotorBrand on m.Brand equals descr.Brand
                                        orderby m.Brand, m.Voltage, m.Frequency
                                        select new MotorCombination
                                        {
                                            Brand = m.Brand,
                                            Description = descr.Description,
                                            Voltage = m.Voltage,
                                            Frequency = m.Frequency,
                                            
                                        }).ToList());

                 if (availableMotorsList.Count() == 0)
                {
                    return new GetAvailableMotorsResponse(ErrorCode.NoResults);
                }

            }

            catch (Exception exception)
            {
                return new GetAvailableMotorsResponse(exception);
            }


                IMotorCombination[]  responseArray = availableMotorsList.ToArray();


            return new GetAvailableMotorsResponse(responseArray);
        }        
    }
