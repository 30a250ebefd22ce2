/*
 * Works out how an inverter-driven fan can run, using the FanData, Serie and SafetyPower tables of
 * the BBDataSet. It finds the inverter frequency for the requested speed and the motor's derated
 * power. It then finds the highest frequency and speed at which that power still covers the
 * cube-law fan load, clamped to the motor and fan speed limits, and reports whether the power is
 * enough. Bad input or missing rows give error-coded responses, and exceptions are returned inside
 * the response.
 */
using System;
using System.Data;
using BlackBox4Library;

internal class InverterCalculator
    {
        public static GetInverterDataResponse GetInverterData(ref BBDataSet data, GetInverterDataArgs args)
        {
            string filterExpression;
            double fullPowerRPM;
            double requiredPower;

            double declassedPower;

            GetInverterOutputData outputData = new GetInverterOutputData();

            try 
	        {	  

                int maxMotorRPM;
                // A MotorRPMMax of 0 means no upper limit and becomes 9999, so the later Math.Min
                // leaves the fan's own limit in charge unless that limit is above 9999.
                if (args.MotorRPMMax == 0)
                {
                    maxMotorRPM = 9999;
                }
                else
                {
                    maxMotorRPM = args.MotorRPMMax;
                }

                if (args.MotorRPMMin > maxMotorRPM)
                {
                    return new GetInverterDataResponse(ErrorCode.InvalidMotorRPM);
                }

                if (string.IsNullOrEmpty(args.FanCode))
                {
                    return new GetInverterDataResponse(ErrorCode.InvalidFanCode);
                }
        
                // Single quotes are doubled so the code stays one string literal inside the
                // DataTable filter; only the first matching fan row is used.
                filterExpression = string.Format("FanCode = '{0}'", args.FanCode?.Replace("'", "''"));
                BBDataSet.FanDataRow[] fanDataRows = (BBDataSet.FanDataRow[])data.FanData.Select(filterExpression);
                if (fanDataRows.Length == 0)
                {
                    return new GetInverterDataResponse(ErrorCode.InvalidFanCode);
                }
                BBDataSet.FanDataRow fanDataRow = fanDataRows[0];



                BBDataSet.SerieRow[] serieRows = (BBDataSet.SerieRow[])data.Serie.Select(string.Format("Code='{0}'", fanDataRow.SerieCode));

                // Asking for an AISI downgrade on a series that does not allow it gives NoResults
                // rather than an input error.
                if (args.AISIDowngrade && !serieRows[0].AisiAllowed)
                {
                    return new GetInverterDataResponse(ErrorCode.NoResults);
                }



                // With no matching safety row, the working power itself is the power to cover.
                requiredPower = args.WorkingPower;



                // The safety row must have coupling 'I', match the fan's series and
                // power-coefficient group, and satisfy MinLimit <= WorkingPower < MaxLimit, so a
                // power equal to MaxLimit falls into the next band.
                filterExpression = string.Format("Coupling = 'I' and MinLimit<= {0} AND MaxLimit>{0} and SerieCode='{1}' AND GroupPowerCoeff = '{2}' ", args.WorkingPower, fanDataRow.SerieCode, fanDataRow.GroupPowerCoeff);
                filterExpression = DecimalFormatter.FormatDecimals(filterExpression);






                BBDataSet.SafetyPowerRow[] safetyPowerRows = (BBDataSet.SafetyPowerRow[])data.SafetyPower.Select(filterExpression);
                if (safetyPowerRows.Length != 0)
                {
                    // requiredPower is the working power that must be covered, multiplied by the
                    // matching safety coefficient.
                    requiredPower = (safetyPowerRows[0].Coefficient * args.WorkingPower);
                }

                if (args.MotorRPM > 0)
                {
                    // The nominal frequency is scaled by the speed ratio: 50 Hz, WorkingRPM 1200
                    // and MotorRPM 1500 give 40 Hz. A MotorRPM of 0 gives 0 so there is no
                    // division by zero.
                    outputData.InverterFrequency = (double)args.Frequency * (double)args.WorkingRPM / args.MotorRPM;
                }
                else
                {
                    outputData.InverterFrequency = 0;

                }



                // Converting back gives WorkingRPM again when MotorRPM is positive and 0
                // otherwise; at 0 the minimum-speed test is skipped.
                outputData.WorkingRPM = outputData.InverterFrequency * args.MotorRPM / args.Frequency;
                if (outputData.WorkingRPM > 0 && outputData.WorkingRPM < args.MotorRPMMin)
                {
                    return new GetInverterDataResponse(ErrorCode.InvalidMotorRPM);
                }
          

                // An 11 kW motor with DRFCoefficient 10 gives 9.9 kW. The local copy keeps this
                // full value because outputData.DeclassedPower is overwritten further down.
                outputData.DeclassedPower = args.MotorPower * (1 - args.DRFCoefficient / 100.0);
                declassedPower = outputData.DeclassedPower;

                // fullPowerRPM is the speed at which the cube law makes the fan absorb the whole
                // derated power.
                fullPowerRPM = ((double)args.WorkingRPM) * Math.Pow((outputData.DeclassedPower / requiredPower), (1.0 / 3));


                // When fullPowerRPM is at or above the nominal speed, the maximum frequency follows
                // it. Otherwise the motor runs below nominal speed, where its power is taken to scale
                // linearly with frequency, giving the square-root form.
                if (fullPowerRPM >= (double)args.MotorRPM)
                {
                    outputData.MaxFrequency = (float)args.Frequency  * fullPowerRPM / (float)args.MotorRPM;
                    outputData.RPMMaxFrequency = fullPowerRPM;
                    outputData.PowerMaxFrequency = declassedPower;

                }
                else
                {
                    // Traced with 9.9 kW derated, 8 kW required, WorkingRPM 1200, MotorRPM 1500
                    // and 50 Hz: fullPowerRPM is about 1288, below 1500, so MaxFrequency =
                    // sqrt(9.9·1200³/(1500·8))·50/1500, about 39.8 Hz. That is about 1194 RPM and
                    // 7.88 kW, where the linearly scaled motor power meets the cube-law load.
                    outputData.MaxFrequency = Math.Pow(declassedPower * Math.Pow((double)args.WorkingRPM, 3) / (args.MotorRPM * requiredPower), 0.5) * ((double)args.Frequency / args.MotorRPM);
                    outputData.RPMMaxFrequency = (double)args.MotorRPM / args.Frequency * outputData.MaxFrequency;
                    outputData.PowerMaxFrequency = outputData.MaxFrequency / args.Frequency * declassedPower;
                }



                if (args.WorkingRPM >= args.MotorRPM)
                {
                    outputData.DeclassedPower = declassedPower;
                }
                else
                {
                    // Below nominal speed the power on offer shrinks with the inverter frequency:
                    // 9.9 kW at 40 of 50 Hz gives 7.92 kW, which is under the 8 kW required, so
                    // PowerIsSufficient ends false.
                    outputData.DeclassedPower = declassedPower / args.Frequency * outputData.InverterFrequency;
                }
                
                double fanMaxRPM = fanDataRow.MaxRPM;


                // The fan's catalogue max RPM is corrected through
                // FanCalculator.GetCorrectedMaxRpm only for an AISI downgrade or a temperature
                // above 100.
                if (args.AISIDowngrade || args.Temperature > 100)
                {
                    fanMaxRPM = FanCalculator.GetCorrectedMaxRpm(fanDataRow.MaxRPM, args.AISIDowngrade, args.Temperature);
                }

                // The max-frequency point is clamped to the lower of the motor and fan limits.
                // MaxFrequency then follows linearly from the clamped speed, and its power is the
                // full derated value at or above nominal frequency and a linear share of it below.
                int rpmLimit = Math.Min(maxMotorRPM, Convert.ToInt32(fanMaxRPM));
                if (outputData.RPMMaxFrequency > rpmLimit)
                {
                    outputData.RPMMaxFrequency = rpmLimit;
                    outputData.MaxFrequency =(float) args.Frequency * outputData.RPMMaxFrequency / (float)args.MotorRPM;
                    if (outputData.MaxFrequency >= args.Frequency)
                    {
                        outputData.PowerMaxFrequency = declassedPower;
                    }
                    else
                    {
                        outputData.PowerMaxFrequency = outputData.MaxFrequency / args.Frequency * declassedPower;
                    }
                }

                outputData.PowerIsSufficient = true;
                if (outputData.DeclassedPower < requiredPower)
                {
                    outputData.PowerIsSufficient = false;
                }
                // Inverter availability is copied from the fan row and plays no part in any of the
                // checks above.
                outputData.InverterAvailable = fanDataRow.InverterFlag;


	        }
	        catch (Exception exception)
	        {
		        // Any exception, including from the table lookups, is handed back inside the
		        // response instead of being thrown.
		        return new GetInverterDataResponse(exception);
	        }
            return new GetInverterDataResponse(outputData);
        }
    }
