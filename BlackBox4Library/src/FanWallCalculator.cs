/*
 * Splits a requested volume over 2 to 9 identical fans and keeps each selection that fits a wall
 * of the given height and width. For each unit count, FanCalculator.GetFans runs with the per-unit
 * volume. Each result's diameter is looked up once per base name, and the fan is kept when the
 * wall area allows that many spaced fans. The best static efficiency is flagged last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BlackBox4Library;

class FanWallCalculator
{
    // Methods
    public static GetFanWallDataResponse GetFanWall(ref BBDataSet data, GetFanWallDataArgs args)
    {
        List<GetFanWallOutputData> list = new List<GetFanWallOutputData>();

        if (args.Height <= 0)
            return new GetFanWallDataResponse(ErrorCode.InvalidInputParameters);

        if (args.Width <= 0)
            return new GetFanWallDataResponse(ErrorCode.InvalidInputParameters);

        List<string> fanNames = new List<string>();
        List<int> fanSizes = new List<int>();

        // arg is a copy of args.Args (both are structs), so each pass divides the caller's total and
        // args.Args is left as it was.
        GetFansArgs arg = args.Args;

        double minPitch, areaPerFan;
        for (int units = MinUnits; units <= MaxUnits; units++)
        {
            // For example, 18000 over 3 units asks for 6000 per fan.
            arg.Volume = args.Args.Volume / units;

            GetFansResponse response = FanCalculator.GetFans(ref data, arg);

            // A failing search ends the whole call with its error code, or with its exception when
            // there is no code.
            if (response.HasErrors)
            {
                if (response.ErrorCode != null)
                    return new GetFanWallDataResponse(response.ErrorCode);
                if (response.Exception != null)
                    return new GetFanWallDataResponse(response.Exception);
            }

            int size = 0;

            int index = -1;

            foreach (GetFanOutputData fanData in response.Data)
            {
                // fanNames and fanSizes are parallel lists caching one diameter per base name,
                // taken from the row of the first fan code seen with that name; ExternalDiameter
                // wins when it is positive.
                index = fanNames.IndexOf(fanData.BaseName);
                if (index == -1)
                {
                    fanNames.Add(fanData.BaseName);
                    string expression = string.Format("FanCode='{0}'", fanData.FanCode?.Replace("'", "''"));
                    BBDataSet.FanDataRow[] fanRows = (BBDataSet.FanDataRow[])data.FanData.Select(expression);

                    size = fanRows[0].ExternalDiameter > 0 ? fanRows[0].ExternalDiameter : fanRows[0].Diameter;

                    fanSizes.Add(size);
                }
                else
                    size = fanSizes[index];

                // Pitch is 2 diameters and minPitch is 1.4 diameters; maxUnits counts pitch
                // squares in the wall area, less one when a minPitch grid holds fewer. Diameter
                // 500 on a 2000 by 1500 wall gives 3 by area and 2 * 2 = 4 by grid, so 2 and 3
                // units are kept.
                double pitch = size + (2.0 * size * SpacingFactor);
                minPitch = size + (2.0 * size * MinSpacingFactor);
                areaPerFan = Math.Pow(pitch, 2.0);
                int maxUnits = (int)((args.Height * args.Width) / areaPerFan);
                if ((int)(args.Height / minPitch) * (int)(args.Width / minPitch) < maxUnits)
                    maxUnits--;

                if (units <= maxUnits)
                {
                    GetFanWallOutputData fwod = new GetFanWallOutputData();

                    fwod.Units = units;

                    fwod.UnitVolume = arg.Volume;

                    fwod.Item = fanData;

                    fwod.Item.MaxEfficiencyFlag = 0;

                    list.Add(fwod);
                }
            }
        }

        if (list.Count > 0)
        {
            double maxEfficiency = list.Max(t => t.Item.StaticEfficiency);
            // Every entry tied at the top static efficiency is flagged; each is copied out,
            // changed and stored back.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Item.StaticEfficiency == maxEfficiency)
                {
                    GetFanWallOutputData fwod = list[i];
                    fwod.Item.MaxEfficiencyFlag = 1;
                    list[i] = fwod;
                }
            }
        }

        return new GetFanWallDataResponse(list.ToArray());
    }


    // Fields
    private const int MinUnits = 2;
    private const int MaxUnits = 9;
    private const double SpacingFactor = 0.5;
    private const double MinSpacingFactor = 0.2;
}
