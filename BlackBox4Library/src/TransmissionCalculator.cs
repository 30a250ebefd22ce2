/*
 * Finds belt drives (a fan pulley, a motor pulley and a belt) that turn a motor's speed into a
 * requested fan speed, and returns them with load, tension and bearing-life figures.
 * GetTransmissions first picks pulley pairs from the data set by ratio window and belt
 * availability and stores them through FillRecord. It then sorts them and passes each through
 * shaft, speed, belt-speed, power, motor-bearing, fan-bearing and performance checks. A drive that
 * repeats the previous emitted one's type, groove count and ratio is not emitted again. Arc and
 * length factors and static tension come from the private helpers; the cheapest result is flagged
 * BestCost and one drive of the preferred section BestTechnical.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BlackBox4Library;
using static BlackBox4Library.BBDataSet;

internal sealed class TransmissionCalculator
{
	/// <summary>
	///  Search for all possible transmissions in the given conditions
	/// </summary>
	/// <param name="data">Database of product data</param>
	/// <param name="args">
	///  Search criteria
	/// </param>
	/// <returns>List of transmissions found</returns>
	public static GetTransmissionsResponse GetTransmissions(ref BBDataSet data, GetTransmissionsArgs args)
	{
		List<GetTransmissionsOutputData> results = new List<GetTransmissionsOutputData>();
		GetTransmissionsOutputData output = default(GetTransmissionsOutputData);
		// Fixed buffer of 3000 slots filled by FillRecord at lastIndex; a larger index throws
		// inside the try and comes back as an exception response.
		SortableRecord[] candidates = new SortableRecord[3000];
		double requiredPower = 0.0;
		try
		{
			// Bad arguments are reported before the data set is touched.
			ErrorCode errorCode = ValidateArgs(args);
			if (errorCode != ErrorCode.NoErrors)
			{
				return new GetTransmissionsResponse(errorCode);
			}
			// EscapeFilterValue doubles single quotes so the value stays one string literal in the
			// DataTable filter.
			string filterExpression = $"FanCode = '{EscapeFilterValue(args.FanCode)}' ";
			FanDataRow[] fanRows = (FanDataRow[])data.FanData.Select(filterExpression);
			if (fanRows.Length == 0)
			{
				return new GetTransmissionsResponse(ErrorCode.NoResults);
			}
			// Only the first matching fan row is used, here and in the performance call.
			FanDataRow fanDataRow = fanRows[0];
			filterExpression = $"FanCode = '{EscapeFilterValue(args.FanCode)}' and Type = '{EscapeFilterValue(args.SupportType)}'";
			TransmissionRow[] transmissionRows = (TransmissionRow[])data.Transmission.Select(filterExpression);
			if (transmissionRows.Length == 0)
			{
				return new GetTransmissionsResponse(ErrorCode.NoResults);
			}
			// Ratio window for motor/fan diameter: WorkingRPM 1000, motor 1450 rpm, tolerance 5
			// gives 0.6897 × 0.95 = 0.655 to 0.6897 × 1.05 = 0.724.
			double minRatio = (double)args.WorkingRPM / (double)args.Motor.RPM * (1.0 - args.RPMTolerance / 100.0);
			double maxRatio = (double)args.WorkingRPM / (double)args.Motor.RPM * (1.0 + args.RPMTolerance / 100.0);
			// The groove range, optional type and optional brand are shared by the fan and motor
			// pulley selects; only the motor side adds the motor's minimum diameter.
			string pulleyFilter = $"Ropes <= {args.MaxGroovesNumber} and Ropes >= {args.MinGroovesNumber} ";
			if (!string.IsNullOrEmpty(args.PulleyType))
			{
				pulleyFilter += $"and Type = '{EscapeFilterValue(args.PulleyType)}' ";
			}
			if (!string.IsNullOrEmpty(args.Brand))
			{
				pulleyFilter += $"and Brand = '{EscapeFilterValue(args.Brand)}' ";
			}
			string fanPulleyFilter = "AND Diameter >= 0";
			string motorPulleyFilter = $"AND Diameter >= {args.Motor.MinPulleyDiameter} ";
			fanPulleyFilter = pulleyFilter + fanPulleyFilter;
			motorPulleyFilter = pulleyFilter + motorPulleyFilter;
			PulleyRow[] fanPulleys = (PulleyRow[])data.Pulley.Select(fanPulleyFilter, "OrderBy, Ropes, Diameter");
			int lastIndex = -1;
			foreach (PulleyRow fanPulley in fanPulleys)
			{
				// Motor pulleys must match the fan pulley's type and grooves and fall inside the
				// ratio window: fan 400 mm with the window above gives 262 to 290 mm. The last
				// bound keeps D + d within twice the interaxis.
				string motorFilter = motorPulleyFilter + $"AND Type = '{EscapeFilterValue(fanPulley.Type)}' and Ropes = {fanPulley.Ropes} and Diameter>={minRatio * fanPulley.Diameter} and Diameter<={maxRatio * fanPulley.Diameter} and Diameter<={2.0 * args.Interaxis - fanPulley.Diameter}";
				motorFilter = DecimalFormatter.FormatDecimals(motorFilter);
				PulleyRow[] motorPulleys = (PulleyRow[])data.Pulley.Select(motorFilter, "OrderBy, Ropes, Diameter");
				foreach (PulleyRow motorPulley in motorPulleys)
				{
					double theoreticalLength = 0.0;
					// Open-belt length 2C + 1.57(D + d) + (D − d)²/4C; C 500, D 280, d 400 gives
					// 1000 + 1067.6 + 7.2 = 2074.8.
					theoreticalLength = 2.0 * args.Interaxis + 1.57 * (motorPulley.Diameter + fanPulley.Diameter) + (motorPulley.Diameter - fanPulley.Diameter) * (motorPulley.Diameter - fanPulley.Diameter) / (4.0 * args.Interaxis);
					string beltFilter = $"Brand = '{EscapeFilterValue(motorPulley.Brand)}' and Type='{EscapeFilterValue(motorPulley.Type)}' and Length >= {theoreticalLength}";
					beltFilter = DecimalFormatter.FormatDecimals(beltFilter);
					BeltRow[] belts = (BeltRow[])data.Belt.Select(beltFilter, "Length ASC");
					// A pair is kept only if the brand and type have a belt at least this long;
					// the belt itself is not stored, only the two pulleys.
					if (belts.Length != 0)
					{
						lastIndex++;
						FillRecord(ref candidates, fanPulley, motorPulley, lastIndex);
					}
				}
			}
			if (lastIndex < 0)
			{
				return new GetTransmissionsResponse(ErrorCode.NoResults);
			}
			double bestCost = Constants.MAXPREZZO;
			int bestCostIndex = -1;
			// Unfilled slots keep SortField 0 and are dropped, so the sorted array holds the
			// filled records, which the loop walks up to lastIndex. Within one type and groove
			// count the ratio term of SortField dominates, so smaller ratios come first.
			candidates = candidates.Where((SortableRecord p) => p.SortField > 0.0).OrderBy((SortableRecord item) => item.Pultip).ThenBy((SortableRecord item) => item.Pulngo)
				.ThenBy((SortableRecord item) => item.SortField)
				.ToArray();
			string previousType = "";
			double previousGrooves = 0.0;
			float previousRatio = 0f;
			for (int i = 0; i <= lastIndex; i++)
			{
				double pulmaxM = candidates[i].PulmaxM;
				double pulminM = candidates[i].PulminM;
				double pulmaxV = candidates[i].PulmaxV;
				double pulminV = candidates[i].PulminV;
				double motorDiameter = candidates[i].Puldi1;
				double fanDiameter = candidates[i].Puldi2;
				double pulk00V = candidates[i].Pulk00V;
				double pulk01V = candidates[i].Pulk01V;
				double pulk02V = candidates[i].Pulk02V;
				double pulk03V = candidates[i].Pulk03V;
				double pulk00M = candidates[i].Pulk00M;
				double pulk01M = candidates[i].Pulk01M;
				double pulk02M = candidates[i].Pulk02M;
				double pulk03M = candidates[i].Pulk03M;
				string pulleyType = candidates[i].Pultip;
				double grooves = candidates[i].Pulngo;
				string brand = candidates[i].Marcaa;
				// Only the first transmission row supplies the bearing geometry; the 9.81 factor
				// turns the stored weights into forces.
				TransmissionRow transmissionRow = transmissionRows[0];
				double measureA = transmissionRow.MeasureA;
				double measureB = transmissionRow.MeasureB;
				double measureC = transmissionRow.MeasureC;
				double measureD = transmissionRow.MeasureD;
				double shaftLoad = transmissionRow.ShaftWeight * 9.81;
				double fanLoad = transmissionRow.FanWeight * 9.81;
				double dynamicCharge = transmissionRow.DynamicCharge;
				double bearingCoefficient = transmissionRow.BearingCoefficient;
				double fanPulleyLoad = candidates[i].PulpesV * 9.81;
				double fanPulleyPrice = candidates[i].PulpreV;
				double motorPulleyPrice = candidates[i].PulpreM;
				// Each shaft must fit the bore range of its own pulley.
				if (args.Motor.ShaftDiameter < candidates[i].PuldmiM || args.Motor.ShaftDiameter > candidates[i].PuldmaM || transmissionRow.ShaftDiameter < candidates[i].PuldmiV || transmissionRow.ShaftDiameter > candidates[i].PuldmaV)
				{
					continue;
				}
				double ratio = motorDiameter / fanDiameter;
				// Fan speed follows the diameter ratio: 280/400 × 1450 = 1015 rpm.
				double fanRpm = ratio * (double)args.Motor.RPM;
				if (args.Motor.RPM > pulmaxM || args.Motor.RPM < pulminM || fanRpm > pulmaxV || fanRpm < pulminV)
				{
					continue;
				}
				// Belt speed in m/s with diameters in mm: π × 1450/60 × 0.28 ≈ 21.3; 40 or more is
				// rejected.
				double beltSpeed = Math.PI * (double)args.Motor.RPM / 60.0 * (motorDiameter / 1000.0);
				if (beltSpeed >= 40.0)
				{
					continue;
				}
				// Horner form of k0 + k1·n + k2·n² + k3·n³ for the pulley's rated power at its own
				// speed.
				double motorPulleyPower = pulk00M + (pulk01M + (pulk02M + pulk03M * (double)args.Motor.RPM) * (double)args.Motor.RPM) * (double)args.Motor.RPM;
				double fanPulleyPower = pulk00V + (pulk01V + (pulk02V + pulk03V * fanRpm) * fanRpm) * fanRpm;
				double beltLength = 2.0 * args.Interaxis + 1.57 * (motorDiameter + fanDiameter) + Math.Pow(motorDiameter - fanDiameter, 2.0) / (4.0 * args.Interaxis);
				string rowFilter = $"Brand = '{EscapeFilterValue(brand)}' and Type = '{EscapeFilterValue(pulleyType)}'";
				BeltRow[] beltRows = (BeltRow[])data.Belt.Select(rowFilter, "OrderBy, Length");
				double arcFactor = 0.0;
				double lengthFactor = 0.0;
				// Without belt rows both factors stay 0, transmissionPower becomes 0 and the power
				// check below rejects the drive.
				if (beltRows.Length != 0)
				{
					arcFactor = GetArcFactor(motorDiameter, fanDiameter, args.Interaxis, beltRows[0]);
					lengthFactor = GetLengthFactor(beltLength, beltRows);
				}
				double speedRatio = 0.0;
				// Folds the ratio to 1 or more, so 0.7 becomes 1.4286 for the PowerAdd lookup.
				speedRatio = ((!(ratio < 1.0)) ? ratio : (1.0 / ratio));
				rowFilter = $"Brand = '{EscapeFilterValue(brand)}' and Type = '{EscapeFilterValue(pulleyType)}' and Ratio >= {speedRatio}";
				rowFilter = DecimalFormatter.FormatDecimals(rowFilter);
				// Sorted by Ratio, the first row is the smallest table ratio not below speedRatio;
				// when none exists the add-on is 0.
				PulleyPowerAddRow[] powerAdds = (PulleyPowerAddRow[])data.PulleyPowerAdd.Select(rowFilter, "Ratio");
				double powerAdd = 0.0;
				if (powerAdds.Count() > 0)
				{
					powerAdd = powerAdds[0].PowerAdd;
				}
				// Rating is taken from the smaller pulley, at its own speed, scaled by arc factor,
				// length factor and groove count.
				double transmissionPower = ((!(motorDiameter < fanDiameter)) ? ((fanPulleyPower + fanRpm * powerAdd) * arcFactor * lengthFactor * grooves) : ((motorPulleyPower + (double)args.Motor.RPM * powerAdd) * arcFactor * lengthFactor * grooves));
				requiredPower = args.Motor.Power * args.ServiceFactor;
				// Power must exceed Power × ServiceFactor and not exceed Power × PowerCoefficient:
				// 7.5 kW, 1.2 and 1.5 accept above 9 up to 11.25.
				if (transmissionPower <= requiredPower || transmissionPower > args.Motor.Power * args.PowerCoefficient)
				{
					continue;
				}
				double workingPower = args.WorkingPower;
				double beltLoad = 47750.0 * workingPower / (fanRpm * fanDiameter / 1000.0);
				// At 60 Hz the permitted radial load is cut by 6 %.
				double radialCharge = ((args.Motor.Frequency != 60) ? args.Motor.RadialCharge : (args.Motor.RadialCharge - args.Motor.RadialCharge * 0.06));
				// Motor bearing life scales MaxLife by (allowed / actual radial load) raised to
				// BearingFactor; it must exceed MinBearingLife.
				double motorLife = args.Motor.MaxLife * Math.Pow(radialCharge / beltLoad, args.Motor.BearingFactor);
				if (motorLife <= args.MinBearingLife)
				{
					continue;
				}
				double centrifugalLoad = 0.0000672 * fanLoad * fanRpm;
				double bearingLoad;
				// LK supports subtract the fan-side moment about the bearing; other types add it.
				// Both sum moments over measureC.
				if (transmissionRow.Type.Equals("LK"))
				{
					bearingLoad = ((centrifugalLoad + fanLoad) * measureA * -1.0 + shaftLoad * measureB + (beltLoad + fanPulleyLoad) * (measureC + measureD)) / measureC;
				}
				else
				{
					var fanSideLoad = centrifugalLoad + fanLoad;
					double shaftMoment = shaftLoad * measureB;
					var pulleySideLoad = beltLoad + fanPulleyLoad;
					var pulleyArm = measureC + measureD;
					bearingLoad = ((fanSideLoad * measureA + shaftMoment + pulleySideLoad * pulleyArm) / measureC);
				}
				// Bearing life in the L10h form 10⁶/(60 n) × (C/P)^p, at fan speed.
				double bearingLife = 1000000.0 / (60.0 * fanRpm) * Math.Pow(dynamicCharge / bearingLoad, bearingCoefficient);
				if (bearingLife <= args.MinBearingLife)
				{
					continue;
				}
				// Pressures and volume are fixed at 1.0; only HasErrors is read, and a failing
				// drive is skipped.
				GetEffectivePerformanceArgs performanceArgs = new GetEffectivePerformanceArgs
				{
					DensityStart = args.DensityStart,
					Density = args.Density,
					DRFCoefficient = 5,
					FanCode = fanDataRow.FanCode,
					FanPulleyDiameter = fanDiameter,
					Frequency = args.Motor.Frequency,
					MotorPower = args.Motor.Power,
					MotorPulleyDiameter = motorDiameter,
					MotorRPM = args.Motor.RPM,
					StaticPressure = 1.0,
					TotalPressure = 1.0,
					TransmissionType = TransmissionType.Belt,
					Volume = 1.0,
					WorkingPower = args.WorkingPower,
					WorkingRPM = args.WorkingRPM,
					Temperature = args.Temperature,
					AISIDowngrade = args.AISIDowngrade
				};
				GetEffectivePerformanceResponse performance = PerformanceCalculator.GetEffectivePerformanceTrasm(ref data, fanDataRow, performanceArgs);
				if (performance.HasErrors)
				{
					continue;
				}
				beltLength = 2.0 * args.Interaxis + 1.57 * (motorDiameter + fanDiameter) + Math.Pow(motorDiameter - fanDiameter, 2.0) / (4.0 * args.Interaxis);
				// Nearest catalogue belts around the rounded-up length: upper is the shortest at
				// or above it, lower the longest below it, 0 when none exists.
				double LunghezzaTeoricaCinghiaInt = Math.Ceiling(beltLength);
				double upperBeltLength = ((!beltRows.Any((BeltRow x) => x.Length >= LunghezzaTeoricaCinghiaInt)) ? 0.0 : beltRows.Where((BeltRow belt) => belt.Length >= LunghezzaTeoricaCinghiaInt).OrderBy((BeltRow b) => b.Length).First()
                    .Length);
                double lowerBeltLength = ((!beltRows.Any((BeltRow x) => x.Length < LunghezzaTeoricaCinghiaInt)) ? 0.0 : beltRows.Where((BeltRow belt) => belt.Length < LunghezzaTeoricaCinghiaInt).OrderByDescending((BeltRow b) => b.Length).First()
                    .Length);
				// Interaxis moves by half the gap to the nearer belt: L 2074.8, upper 2082, lower
				// 2057 gives C + 3.6; a tie goes to the lower belt.
				double actualInteraxis = ((!(Math.Abs(beltLength - upperBeltLength) < Math.Abs(beltLength - lowerBeltLength))) ? (args.Interaxis - (beltLength - lowerBeltLength) / 2.0) : (args.Interaxis + (upperBeltLength - beltLength) / 2.0));
				double tensionOneBelt = GetStaticTension(requiredPower, pulleyType, grooves, arcFactor, beltSpeed);
				// Per-belt tension times grooves, doubled, gives the total static tension.
				double staticTension = tensionOneBelt * grooves * 2.0;
				double diameterDifference = motorDiameter - fanDiameter;
				if (diameterDifference < 0.0)
				{
					diameterDifference = fanDiameter - motorDiameter;
				}
				// Free span shortened by the diameter difference; the deflection is 1/100 of it.
				double spanLength = args.Interaxis * (1.0 - 0.125 * Math.Pow(diameterDifference / args.Interaxis, 2.0));
				double testLoad = 0.0;
				double displacement = spanLength / 100.0;
				// Test load per section; types other than these four leave it 0.
				if (pulleyType.Equals("SPZ"))
				{
					testLoad = (tensionOneBelt + 15.0) / 25.0;
				}
				if (pulleyType.Equals("SPA"))
				{
					testLoad = (tensionOneBelt + 20.0) / 25.0;
				}
				if (pulleyType.Equals("SPB"))
				{
					testLoad = (tensionOneBelt + 26.0) / 25.0;
				}
				if (pulleyType.Equals("SPC"))
				{
					testLoad = (tensionOneBelt + 41.0) / 25.0;
				}
				double fanRpmFloor = Math.Floor(fanRpm);
				double interaxisFloor = Math.Floor(actualInteraxis);
				// Only the first drive that passes, per run of equal type, grooves and float
				// ratio, is emitted; skipped drives leave the previous values unchanged.
				if (!pulleyType.Equals(previousType) || previousGrooves != grooves || previousRatio != (float)(motorDiameter / fanDiameter))
				{
					// Cheapest price among the drives that are output; bestCostIndex is the slot
					// this candidate is added at.
					if (fanPulleyPrice + motorPulleyPrice < bestCost)
					{
						bestCost = fanPulleyPrice + motorPulleyPrice;
						bestCostIndex = results.Count();
					}
					previousType = pulleyType;
					previousGrooves = grooves;
					previousRatio = (float)(motorDiameter / fanDiameter);
					output.PulleyType = candidates[i].Pultip;
					output.PulleyGroovesNumber = (int)candidates[i].Pulngo;
					output.MotorPulleyDiameter = candidates[i].Puldi1;
					output.FanPulleyDiameter = candidates[i].Puldi2;
					output.BearingLife = bearingLife;
					output.TransmissionPower = transmissionPower;
					output.BeltVelocity = beltSpeed;
					output.BeltLoad = beltLoad;
					output.StaticTensionOneBelt = tensionOneBelt;
					output.StaticTension = staticTension;
					output.TestLoad = testLoad;
					output.BeltDisplacement = displacement;
					output.MotorTapper = candidates[i].Tabus1;
					output.FanTapper = candidates[i].Tabus2;
					output.MotorDuration = motorLife;
                    // Chooses the nearer catalogue length to the rounded-up theoretical length,
                    // ties to the lower belt, falling back to the rounded value when neither
                    // exists.
                    if (lowerBeltLength == 0.0 && upperBeltLength == 0.0)
                        output.BeltLength = (int)LunghezzaTeoricaCinghiaInt;
                    else if (lowerBeltLength == 0.0)
                        output.BeltLength = (int)upperBeltLength;
                    else if (upperBeltLength == 0.0)
						output.BeltLength = (int)lowerBeltLength;
					else if (Math.Abs(lowerBeltLength - LunghezzaTeoricaCinghiaInt) <= Math.Abs(upperBeltLength - LunghezzaTeoricaCinghiaInt))
						output.BeltLength = (int)lowerBeltLength;
					else
						output.BeltLength = (int)upperBeltLength;
					output.Interaxis = (long)interaxisFloor;
					output.BestTechnical = false;
					output.BestCost = false;
					output.FanRPM = (int)fanRpmFloor;
					output.FanShaftDiameter = transmissionRow.ShaftDiameter;
					output.MotorRPM = args.Motor.RPM;
					output.MotorShaftDiameter = args.Motor.ShaftDiameter;
					results.Add(output);
					// Reset so no field leaks into the next emitted record.
					output = default(GetTransmissionsOutputData);
				}
			}
			// bestCostIndex is applied before the results are re-sorted, so it still points at the
			// right entry.
			if (bestCostIndex > -1)
			{
				output = results[bestCostIndex];
				output.BestCost = true;
				results[bestCostIndex] = output;
			}
			// Preferred section is the smallest found, in the order SPZ, SPA, SPB, with SPC as the
			// default.
			string bestType = "SPC";
			if (results.Any((GetTransmissionsOutputData x) => x.PulleyType == "SPZ"))
			{
				bestType = "SPZ";
			}
			else if (results.Any((GetTransmissionsOutputData x) => x.PulleyType == "SPA"))
			{
				bestType = "SPA";
			}
			else if (results.Any((GetTransmissionsOutputData x) => x.PulleyType == "SPB"))
			{
				bestType = "SPB";
			}
			string requestedType = args.PulleyType;
			// When a requested type differs (case-insensitively) from the preferred section,
			// results return unsorted and with no BestTechnical flag.
			if (!string.IsNullOrEmpty(args.PulleyType) && !requestedType.ToUpper().Equals(bestType))
			{
				return new GetTransmissionsResponse(results.ToArray());
			}
			bool found = false;
			// After sorting by type, grooves and motor diameter, the first drive of the preferred
			// section gets BestTechnical.
			results = (from x in results
				orderby x.PulleyType, x.PulleyGroovesNumber, x.MotorPulleyDiameter
				select x).ToList();
			for (int i = 0; i < results.Count; i++)
			{
				if (results[i].PulleyType.Equals(bestType) && !found)
				{
					output = results[i];
					output.BestTechnical = true;
					results[i] = output;
					found = true;
				}
			}
		}
		catch (Exception ex)
		{
			// Any exception, including one from the helpers, becomes an error response instead of
			// propagating.
			return new GetTransmissionsResponse(ex);
		}
		return new GetTransmissionsResponse(results.ToArray());
	}

	/// <summary>
	/// Accepts only 50 or 60 Hz, packs the loose motor fields into an EmptyMotor and reruns the
	/// main overload, which still validates the rest.
	/// </summary>
	public static GetTransmissionsResponse GetTransmissions(ref BBDataSet data, GetTransmissionsCustomArgs args)
	{
		if (!args.Frequency.Equals(50) && !args.Frequency.Equals(60))
		{
			return new GetTransmissionsResponse(ErrorCode.InvalidMotorFrequency);
		}
		EmptyMotor motor = new EmptyMotor
		{
			Poles = args.Poles,
			RPM = args.RPM,
			ShaftDiameter = args.ShaftDiameter,
			MinPulleyDiameter = args.MinPulleyDiameter,
			Frequency = args.Frequency,
			MaxLife = args.MaxLife,
			Power = args.Power,
			RadialCharge = args.RadialCharge,
			BearingFactor = args.BearingFactor,
			PowerBHP = args.PowerBHP,
			Voltage = args.Voltage
		};
		GetTransmissionsArgs transmissionsArgs = new GetTransmissionsArgs
		{
			Brand = args.Brand,
			FanCode = args.FanCode,
			Interaxis = args.Interaxis,
			MaxGroovesNumber = args.MaxGroovesNumber,
			MinBearingLife = args.MinBearingLife,
			MinGroovesNumber = args.MinGroovesNumber,
			Motor = motor,
			PulleyType = args.PulleyType,
			RPMTolerance = args.RPMTolerance,
			ServiceFactor = args.ServiceFactor,
			SupportType = args.SupportType,
			WorkingPower = args.WorkingPower,
			WorkingRPM = args.WorkingRPM,
			PowerCoefficient = args.PowerCoefficient,
			AISIDowngrade = args.AISIDowngrade,
			DensityStart = args.DensityStart,
			Density = args.Density,
			Temperature = args.Temperature
		};
		return GetTransmissions(ref data, transmissionsArgs);
	}

	/// <summary>
	/// Null passes through as null.
	/// </summary>
	private static string EscapeFilterValue(string value)
	{
		return value?.Replace("'", "''");
	}

	/// <summary>
	/// Checks run in this order and the first failure is returned, so one call reports at most one
	/// error.
	/// </summary>
	private static ErrorCode ValidateArgs(GetTransmissionsArgs args)
	{
		if (string.IsNullOrEmpty(args.FanCode))
		{
			return ErrorCode.InvalidFanCode;
		}
		if (args.PowerCoefficient < 1.0)
		{
			return ErrorCode.InvalidPowerCoefficient;
		}
		if (args.Motor.Frequency <= Constants.ZERO)
		{
			return ErrorCode.InvalidMotorFrequency;
		}
		if (args.Motor.Voltage <= Constants.ZERO)
		{
			return ErrorCode.InvalidMotorVoltage;
		}
		if (args.Motor.Power <= Constants.ZERO)
		{
			return ErrorCode.InvalidMotorPower;
		}
		if (string.IsNullOrEmpty(args.Motor.Poles))
		{
			return ErrorCode.InvalidPoles;
		}
		if (args.Motor.ShaftDiameter <= 0.0)
		{
			return ErrorCode.InvalidShaftDiameter;
		}
		if (args.Motor.MaxLife <= 0)
		{
			return ErrorCode.InvalidMaxLife;
		}
		if (args.Motor.BearingFactor <= Constants.ZERO)
		{
			return ErrorCode.InvalidBearingFactor;
		}
		if (args.Motor.RadialCharge <= Constants.ZERO)
		{
			return ErrorCode.InvalidRadialCharge;
		}
		if (args.Motor.MinPulleyDiameter <= 0.0)
		{
			return ErrorCode.InvalidPulleyDiameter;
		}
		if (args.Motor.RPM <= 0)
		{
			return ErrorCode.InvalidMotorRPM;
		}
		if (args.MinGroovesNumber <= 0)
		{
			return ErrorCode.InvalidGroovesNumber;
		}
		if (args.MaxGroovesNumber <= 0)
		{
			return ErrorCode.InvalidGroovesNumber;
		}
		if (args.MaxGroovesNumber < args.MinGroovesNumber)
		{
			return ErrorCode.InvalidGroovesNumber;
		}
		if (args.Interaxis <= 0.0)
		{
			return ErrorCode.InvalidInteraxis;
		}
		if (args.WorkingRPM <= 0)
		{
			return ErrorCode.InvalidWorkingRPM;
		}
		if (args.WorkingPower <= 0.0)
		{
			return ErrorCode.InvalidWorkingPower;
		}
		if (args.MinBearingLife <= 0.0)
		{
			return ErrorCode.InvalidBearingLife;
		}
		if (args.ServiceFactor <= 0.0)
		{
			return ErrorCode.InvalidServiceFactor;
		}
		if (string.IsNullOrEmpty(args.SupportType))
		{
			return ErrorCode.InvalidSupportType;
		}
		return ErrorCode.NoErrors;
	}

	/// <summary>
	/// V fields describe the fan pulley and M fields the motor pulley; type, grooves, brand and
	/// weight come from the fan pulley. SortField is ratio × 10000 plus diameter sum: 280/400 gives
	/// 7000 + 680 = 7680.
	/// </summary>
	private static void FillRecord(ref SortableRecord[] records, PulleyRow fanPulley, PulleyRow motorPulley, long index)
	{
		records[index].Puldi1 = motorPulley.Diameter;
		records[index].Puldi2 = fanPulley.Diameter;
		records[index].Pulngo = fanPulley.Ropes;
		records[index].Tabus1 = motorPulley.TaperLock;
		records[index].Tabus2 = fanPulley.TaperLock;
		records[index].Pultip = fanPulley.Type;
		records[index].PulminV = fanPulley.MinRPM;
		records[index].PulmaxV = fanPulley.MaxRPM;
		records[index].PulminM = motorPulley.MinRPM;
		records[index].PulmaxM = motorPulley.MaxRPM;
		records[index].Pulk00V = fanPulley.Coefficient0;
		records[index].Pulk01V = fanPulley.Coefficient1;
		records[index].Pulk02V = fanPulley.Coefficient2;
		records[index].Pulk03V = fanPulley.Coefficient3;
		records[index].Pulk00M = motorPulley.Coefficient0;
		records[index].Pulk01M = motorPulley.Coefficient1;
		records[index].Pulk02M = motorPulley.Coefficient2;
		records[index].Pulk03M = motorPulley.Coefficient3;
		records[index].PulpesV = fanPulley.Weight;
		records[index].Marcaa = fanPulley.Brand;
		records[index].PulpreV = fanPulley.Price;
		records[index].PulpreM = motorPulley.Price;
		records[index].SortField = motorPulley.Diameter / fanPulley.Diameter * 10000.0 + (motorPulley.Diameter + fanPulley.Diameter);
		records[index].PuldmiV = fanPulley.MinShaftDiameter;
		records[index].PuldmaV = fanPulley.MaxShaftDiameter;
		records[index].PuldmiM = motorPulley.MinShaftDiameter;
		records[index].PuldmaM = motorPulley.MaxShaftDiameter;
	}

	private static double GetArcFactor(double motorDiameter, double fanDiameter, double interaxis, BeltRow belt)
	{
		// Input is the diameter difference over the interaxis; the result is clamped to 0.62..1.
		double x = Math.Abs((motorDiameter - fanDiameter) / interaxis);
		double factor = FanCalculator.Poly3(belt.C1000, belt.C1001, belt.C1002, belt.C1003, x);
		if (factor > 1.0)
		{
			factor = 1.0;
		}
		if (factor < 0.62)
		{
			factor = 0.62;
		}
		return factor;
	}

	private static double GetLengthFactor(double beltLength, BeltRow[] belts)
	{
		// With no belts the factor stays 0 and is raised to 0.8 by the clamp.
		double factor = 0.0;
		double x = 0.0;
		double minLength = 0.0;
		double maxLength = 0.0;
		try
		{
			x = beltLength / 1000.0;
			if (belts.Length != 0)
			{
				minLength = belts[0].Length;
				maxLength = belts[belts.Length - 1].Length;
				// The first and last rows bound the range; outside it the factor is 1.0, inside it
				// the polynomial uses the length in thousandths.
				factor = ((!(beltLength < minLength) && !(beltLength > maxLength)) ? FanCalculator.Poly3(belts[0].C3000, belts[0].C3001, belts[0].C3002, belts[0].C3003, x) : 1.0);
			}
			// Result is clamped to 0.8..1.12.
			if (factor < 0.8)
			{
				factor = 0.8;
			}
			if (factor > 1.12)
			{
				factor = 1.12;
			}
		}
		catch (Exception)
		{
		    throw;
		}
		return factor;
	}

	private static double GetStaticTension(double power, string pulleyType, double grooves, double arcFactor, double beltSpeed)
	{
		// Per-section mass factor; an unknown type leaves 0 and drops the speed term.
		double massFactor = 0.0;
		if (pulleyType.Equals("SPZ"))
		{
			massFactor = 0.066;
		}
		if (pulleyType.Equals("SPA"))
		{
			massFactor = 0.12;
		}
		if (pulleyType.Equals("SPB"))
		{
			massFactor = 0.17;
		}
		if (pulleyType.Equals("SPC"))
		{
			massFactor = 0.32;
		}
		// Per-belt tension 475(2.5 − arc)·P/(arc·z·v) plus m·v²; the caller multiplies by grooves
		// and 2.
		return 475.0 * (2.5 - arcFactor) * power / (arcFactor * grooves * beltSpeed) + massFactor * Math.Pow(beltSpeed, 2.0);
	}
}
