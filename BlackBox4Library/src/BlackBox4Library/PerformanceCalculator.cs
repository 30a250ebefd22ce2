/*
 * Works out a fan's effective operating point from a working point (rpm, power, volume, pressures)
 * and a drive setup, scaling by the fan affinity laws: volume with the speed ratio, pressures with
 * its square and power with its cube. GetEffectivePerformance looks up the fan row by code and
 * checks that the fan supports the requested transmission. It then derives the effective rpm from
 * motor speed, pulley ratio or InverterCalculator, and rejects results over the derated max rpm,
 * the motor's power or the fan's MaxPower. GetEffectivePerformanceTrasm runs the same checks for a
 * row the caller already holds, always through the pulley ratio. Both validate arguments first and
 * return every failure, exceptions included, as a response rather than throwing.
 */
using System;

namespace BlackBox4Library {
	static class PerformanceCalculator {
		public static GetEffectivePerformanceResponse GetEffectivePerformance(ref BBDataSet data, GetEffectivePerformanceArgs args) {
			string filter;
			double effective_rpm;
			ErrorCode error_code;

			GetEffectivePerformanceOutputData output_data;

			output_data.EffectiveRPM = 0;
			output_data.EffectivePower = 0;
			output_data.EffectiveVolume = 0;
			output_data.EffectiveTotalPressure = 0;
			output_data.EffectiveStaticPressure = 0;

			error_code = ValidateArgs(args);

			if (error_code != ErrorCode.NoErrors) {
				return new GetEffectivePerformanceResponse(error_code);
			}


			try {

				// Single quotes in the fan code are doubled so they stay inside the
				// DataTable.Select string literal instead of ending it.
				filter = String.Format("FanCode='{0}'", args.FanCode.Replace("'", "''"));
				BBDataSet.FanDataRow[] rows = (BBDataSet.FanDataRow[])data.FanData.Select(filter);

				if (rows.Length == 0) {
					return new GetEffectivePerformanceResponse(ErrorCode.NoResults);
				}

				// Only the first matching row is used if several share the code.
				BBDataSet.FanDataRow fan_data_row = rows[0];

				// Each transmission type needs its own flag on the fan row; a mismatch stops here
				// before any rpm is derived.
				if (args.TransmissionType == TransmissionType.Direct  
					&& fan_data_row.DirectFlag == false) {
					return new GetEffectivePerformanceResponse(ErrorCode.InvalidTransmissionType);
				}


				if (args.TransmissionType == TransmissionType.Inverter
					&& fan_data_row.InverterFlag == false) {
						return new GetEffectivePerformanceResponse(ErrorCode.InvalidTransmissionType);
				}


				if (args.TransmissionType == TransmissionType.Belt
					 && fan_data_row.TransmissionFlag == false) {
					return new GetEffectivePerformanceResponse(ErrorCode.InvalidTransmissionType);
				}


				// Any type other than Direct and Belt starts from the working rpm; Inverter
				// replaces it further down.
				effective_rpm = args.WorkingRPM;

				if (args.TransmissionType == TransmissionType.Direct) {
					// Direct drive runs the fan at motor speed, truncated to a whole rpm.
					effective_rpm = (int)args.MotorRPM;
				}
					

				if (args.TransmissionType == TransmissionType.Belt) {
					// ValidateArgs lets zero diameters through, so belt drive refuses them here
					// before dividing.
					if (args.MotorPulleyDiameter <= 0 || args.FanPulleyDiameter <= 0) {
						return new GetEffectivePerformanceResponse(ErrorCode.InvalidPulleyDiameter);
					}
						
					// Fan speed follows the pulley ratio, truncated: 1450 rpm motor, 200 motor
					// pulley, 250 fan pulley gives 1450*200/250 = 1160.
					effective_rpm = (int)(args.MotorRPM * args.MotorPulleyDiameter / args.FanPulleyDiameter);
				}

        
				ProposedMotorService.getPotMotCons(ref data, args.DensityStart, args.Density, args.WorkingPower, fan_data_row.SerieCode, args.TransmissionType, fan_data_row.GroupPowerCoeff);
                              
				double effective_power = 0;


				if (args.TransmissionType == TransmissionType.Inverter) {

					GetInverterDataArgs inverter_args;

					inverter_args.FanCode = args.FanCode;
					inverter_args.DRFCoefficient = args.DRFCoefficient;
					inverter_args.Frequency = args.Frequency;

					inverter_args.WorkingPower = args.WorkingPower;
					inverter_args.WorkingRPM = args.WorkingRPM;

					inverter_args.MotorPower = args.MotorPower;
					inverter_args.MotorRPM = (int)args.MotorRPM;
					// Fixed bounds are passed here rather than values from the caller.
					inverter_args.MotorRPMMin = 0;
					inverter_args.MotorRPMMax = 9999;

					inverter_args.AISIDowngrade = args.AISIDowngrade;
					inverter_args.Temperature = args.Temperature;

					GetInverterDataResponse response = InverterCalculator.GetInverterData(ref data, inverter_args);

					if (response.HasErrors) {
						return new GetEffectivePerformanceResponse(response.ErrorCode);
					}
						

					// The rpm reported by the inverter calculation becomes the effective rpm.
					effective_rpm = response.Data.WorkingRPM;


				}


				// The speed limit is checked before any power scaling, so an over-speed fan
				// reports InvalidEffectiveRPM even when power would also fail.
				double derated_max_rpm = FanCalculator.GetCorrectedMaxRpm(fan_data_row.MaxRPM, args.AISIDowngrade, args.Temperature);
				if (effective_rpm > derated_max_rpm) {
					return new GetEffectivePerformanceResponse(ErrorCode.InvalidEffectiveRPM);
				}


				// Cube law: working power 4 at 1450 rpm, effective 1160 gives ratio 0.8, so
				// 4*0.512 = 2.048.
				effective_power = args.WorkingPower * Math.Pow((float)effective_rpm / args.WorkingRPM, 3);


				// Motor capacity is tested before the fan's own MaxPower, so when both fail the
				// motor error wins.
				if (ProposedMotorService.getPotMotCons(ref data, args.DensityStart, args.Density, effective_power, fan_data_row.SerieCode, args.TransmissionType, fan_data_row.GroupPowerCoeff) > args.MotorPower) {       
						
					return new GetEffectivePerformanceResponse(ErrorCode.InsufficientMotorPower);
				}

				if (effective_power > fan_data_row.MaxPower) {
					return new GetEffectivePerformanceResponse(ErrorCode.InvalidEffectivePower);
				}

			
				// The cast to long drops any fractional rpm.
				output_data.EffectiveRPM = (long)effective_rpm;
				output_data.EffectivePower = effective_power;
				// With the 0.8 ratio, a volume of 10000 becomes 8000 and a pressure of 500 becomes
				// 500*0.64 = 320.
				output_data.EffectiveVolume = args.Volume * effective_rpm / args.WorkingRPM;
				output_data.EffectiveTotalPressure = args.TotalPressure * Math.Pow(effective_rpm / args.WorkingRPM, 2);
				output_data.EffectiveStaticPressure = args.StaticPressure * Math.Pow(effective_rpm / args.WorkingRPM, 2);

			}
			catch (Exception ex) {
				// Any exception from the lookup or the calculators comes back as an error response
				// instead of propagating.
				return new GetEffectivePerformanceResponse(ex);

			}


			return new GetEffectivePerformanceResponse(output_data);

		}


		/// <summary>
		/// Returns the code of the first failing check, in this order. Total pressure, pulley
		/// diameters and DensityStart may be zero, but static pressure must be positive. Frequency
		/// and the DRF coefficient are required whatever the transmission type.
		/// </summary>
		static ErrorCode ValidateArgs(GetEffectivePerformanceArgs a) {
			if (string.IsNullOrEmpty(a.FanCode)) {
				return ErrorCode.InvalidFanCode;
			}

			if (a.WorkingRPM <= 0) {
				return ErrorCode.InvalidWorkingRPM;
			}

			if (a.WorkingPower <= 0) {
				return ErrorCode.InvalidWorkingPower;
			}

			if (a.Volume <= 0) {
				return ErrorCode.InvalidVolume;
			}

			if (a.TotalPressure < 0) {
				return ErrorCode.InvalidPressure;
			}

			if (a.StaticPressure <= 0) {
				return ErrorCode.InvalidPressure;
			}

			if (a.MotorRPM <= 0) {
				return ErrorCode.InvalidMotorRPM;
			}

			if (a.MotorPulleyDiameter < 0) {
				return ErrorCode.InvalidPulleyDiameter;
			}

			if (a.FanPulleyDiameter < 0) {
				return ErrorCode.InvalidPulleyDiameter;
			}

			if (a.Frequency <= 0) {
				return ErrorCode.InvalidMotorFrequency;
			}

			if (a.MotorPower <= 0) {
				return ErrorCode.InvalidMotorPower;
			}

			if (a.DRFCoefficient <= 0) {
				return ErrorCode.InvalidDRFCoefficient;
			}

			if (a.Density <= 0) {
				return ErrorCode.InvalidMDensity;
			}

			if (a.DensityStart < 0) {
				return ErrorCode.InvalidMDensity;
			}


          
			return ErrorCode.NoErrors;

		}



        /// <summary>
        /// Takes the fan row from the caller, so it does no lookup and no transmission-flag check.
        /// It always derives speed from the pulley ratio, whatever args.TransmissionType says, and
        /// fills only EffectiveRPM, leaving the other output fields at zero.
        /// </summary>
        public static GetEffectivePerformanceResponse GetEffectivePerformanceTrasm(ref BBDataSet data, BBDataSet.FanDataRow fanDataRow, GetEffectivePerformanceArgs args)
        {
            double effective_rpm;
          
            ErrorCode error_code;    

            GetEffectivePerformanceOutputData output_data;

            output_data.EffectiveRPM = 0;
            output_data.EffectivePower = 0;
            output_data.EffectiveVolume = 0;
            output_data.EffectiveTotalPressure = 0;
            output_data.EffectiveStaticPressure = 0;

            error_code = ValidateArgs(args);

            if (error_code != ErrorCode.NoErrors)
            {
                return new GetEffectivePerformanceResponse(error_code);
            }


            try
            {                       
                   // Zero diameters pass ValidateArgs, so they are refused before this division.
                   if (args.MotorPulleyDiameter <= 0 || args.FanPulleyDiameter <= 0)
                   {
                       return new GetEffectivePerformanceResponse(ErrorCode.InvalidPulleyDiameter);
                   }
                   effective_rpm = (int)(args.MotorRPM* args.MotorPulleyDiameter / args.FanPulleyDiameter);


		  double effective_power = 0;

                // Checks run in the same order as GetEffectivePerformance: derated speed, then
                // motor power, then fan MaxPower.
                double derated_max_rpm = FanCalculator.GetCorrectedMaxRpm(fanDataRow.MaxRPM, args.AISIDowngrade, args.Temperature);
                if (effective_rpm > derated_max_rpm)
                {
                    return new GetEffectivePerformanceResponse(ErrorCode.InvalidEffectiveRPM);
                }


                effective_power = args.WorkingPower * Math.Pow((float)effective_rpm / args.WorkingRPM, 3);


                // args.TransmissionType is still passed to the motor power lookup, even though
                // speed here always comes from the pulleys.
                if (ProposedMotorService.getPotMotCons(ref data, args.DensityStart, args.Density, effective_power, fanDataRow.SerieCode, args.TransmissionType, fanDataRow.GroupPowerCoeff) > args.MotorPower)
                {

                    return new GetEffectivePerformanceResponse(ErrorCode.InsufficientMotorPower);
                }

                if (effective_power > fanDataRow.MaxPower)
                {
                    return new GetEffectivePerformanceResponse(ErrorCode.InvalidEffectivePower);
                }
       

                output_data.EffectiveRPM = (long)effective_rpm;


            }
            catch (Exception ex)
            {
                return new GetEffectivePerformanceResponse(ex);

            }


            return new GetEffectivePerformanceResponse(output_data);

        }



    }
}
