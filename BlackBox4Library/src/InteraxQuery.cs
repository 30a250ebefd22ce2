using System;
using System.Linq;
using System.Data;
using BlackBox4Library;

/// <summary>
/// Implements the handler of <see cref="IBlackBox.GetInteraxData"/>.
/// </summary>
internal class InteraxQuery
{
	#region Members

	/// <summary>
	/// Process the data of the specified request.
	/// </summary>
	/// <param name="data">Reference to the dataset containing all data.</param>
	/// <param name="args">Arguments of the request.</param>
	/// <returns>Returns the response of the request.</returns>
	public static GetInteraxDataResponse GetInteraxData(ref BBDataSet data, GetInteraxDataArgs args)
	{
        GetInteraxOutputData output = default(GetInteraxOutputData);
        try
		{
			// FanCode is checked here, so the Replace calls below never see null.
			if (string.IsNullOrEmpty(args.FanCode))
				return new GetInteraxDataResponse(ErrorCode.InvalidFanCode);

			string filter = $"FanCode = '{args.FanCode.Replace("'", "''")}'";
			var fans = (BBDataSet.FanDataRow[])data.FanData.Select(filter);
			if (fans.Length == 0)
				return new GetInteraxDataResponse(ErrorCode.InvalidFanCode);

			var fan = fans[0];
            
			// MotorSize is also put straight into the numeric Interaxis filter below, so it has to
			// be there before any filter is built.
			if (args.MotorSize == null)
				return new GetInteraxDataResponse(ErrorCode.InvalidInputParameters);

			filter = $"FanCode='{args.FanCode.Replace("'", "''")}'";
			filter = DecimalFormatter.FormatDecimals(filter);

			var trans = (BBDataSet.TransmissionRow[])data.Transmission.Select(filter);
			if (trans.Length == 0)
				return new GetInteraxDataResponse(ErrorCode.NoResults);

			var tran = trans[0];
			if (tran.MeasureA == 0)
				return new GetInteraxDataResponse(ErrorCode.NoResults);

			// Get Motor Rail
			int motorsize = 0;
			// A MotorSize that does not parse leaves 0, so Auto then chooses SY.
			int.TryParse(args.MotorSize, out motorsize);
			var motorRail = string.Empty;
			output.MotorRail = args.MotorRail;
			if (args.MotorRail == MotorRail.Auto)
			{
				// Frame 132 and below use the SY rail; anything larger uses SH. Any rail other
				// than SH is treated as SY.
				if (motorsize <= 132) // it is preferred to consider a motor based on the frame size more than the power
					output.MotorRail = MotorRail.SY;
				else
					output.MotorRail = MotorRail.SH;
			}

            if (output.MotorRail == MotorRail.SH)
                motorRail = "SH";
            else
                motorRail = "SY";

			// Get Orientation
			int orientation = 0;
			// Left and right hand discharges share one orientation angle. An unlisted value stays
			// at 0.
			switch (args.Discharge)
			{
				case Discharge.LG00:
				case Discharge.RD00:
					orientation = 0;
					break;
				case Discharge.LG90:
				case Discharge.RD90:
                    orientation = 90;
					break;
                case Discharge.LG180:
                case Discharge.RD180:
                    orientation = 180;
                    break;
                case Discharge.LG270:
                case Discharge.RD270:
                    orientation = 270;
                    break;
            }

			// Get Interax
			filter = $"InteraxisCode='{tran.InteraxisCode}' and Type='BAS' and FanSize={fan.Diameter} and " +
				$"Orientation={orientation} and MotorSize={args.MotorSize} and Rail='{motorRail}'";

            // Rows are sorted with the preferred ones first, so the first preferred row found sets
            // the interax and rail name.
            var interaxisRows = (BBDataSet.InteraxisRow[])data.Interaxis.Select(filter, "Rail, Preferred DESC");

			double preferredInterax = 0;
			double interax = 0;
			var railName = string.Empty;
			// With no preferred row, the last row's interax and the last row's rail name are used.
			// With no rows at all, Interax is 0 and RailName is empty.
			foreach (var interaxisRow in interaxisRows)
			{
				interax = interaxisRow.Interax;
				if (preferredInterax == 0)
					railName = interaxisRow.RailName;

				if (interaxisRow.Preferred)
					if (preferredInterax == 0)
					{
						preferredInterax = interaxisRow.Interax;
						railName = interaxisRow.RailName;
					}
			}

			output.Interax = interax;
			output.RailName = railName;

			if (preferredInterax > 0)
				output.Interax = preferredInterax;
		}
		catch (Exception ex)
		{
			return new GetInteraxDataResponse(ex);
		}

		return new GetInteraxDataResponse(output);
	}

    #endregion
}
