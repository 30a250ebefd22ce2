using BlackBox4Library;

/// <summary>
/// Implements the handler of the <see cref="GetSFPRequest"/>.
/// </summary>
internal class SfpCalculator
{
	/// <summary>
	/// Process the data of the specified request.
	/// </summary>
	/// <returns>Returns the response of the request.</returns>
	public static GetSFPResponse GetSFP(ref BBDataSet data, GetSFPArgs args)
	{
		GetSFPOutputData output = default(GetSFPOutputData);
		// Zero values are rejected because each one is used as a divisor below, and so is a DRF of
		// exactly 100, which leaves no power.
		if (args.DRFCoefficient == 0 || args.DRFCoefficient == 100)
			return new GetSFPResponse(ErrorCode.InvalidInputParameters);

		if (args.Volume == 0)
			return new GetSFPResponse(ErrorCode.InvalidInputParameters);

		if (args.WorkingPower == 0)
			return new GetSFPResponse(ErrorCode.InvalidInputParameters);

		if (args.NominalEfficiency == 0)
			return new GetSFPResponse(ErrorCode.InvalidInputParameters);

		// Electrical power is working power divided by (1 - DRF%) times efficiency%. For example
		// 10 with DRF 5 and efficiency 90 gives 10/(0.95*0.9) = 11.70.
		output.ElectricalPower = args.WorkingPower / (((1 - args.DRFCoefficient / 100d)) * (args.NominalEfficiency / 100d));
		// Multiplying by 1000 and by 3600 per volume turns the power per hourly volume into power
		// per volume per second. For example 11.70 and 3600 give 11700.
		output.SFPPower = output.ElectricalPower * 1000 / args.Volume * 3600;

		return new GetSFPResponse(output);
	}
}
