/*
 * Looks up a fan's cometer parameters and derives two pressure differences from a given volume
 * flow. The fan code must first exist in the fan table. The first matching cometer row then
 * supplies the coefficient and the K and N parameters. Without such a row, only the converted
 * volume is returned.
 */
using System;
using BlackBox4Library;

internal sealed class FanCometer
{
    public static GetFanCometerDataResponse GetFanCometerData(ref BBDataSet data, GetFanCometerDataArgs args)
    {
        GetFanCometerOutputData result = default(GetFanCometerOutputData);
        string expression;
        
        try
        {
            // The input volume is divided by 3600 before use, so 7200 becomes 2.0, and every later
            // formula works on this value.
            result.Volume = args.Volume / 3600.0d;

            if (string.IsNullOrEmpty(args.FanCode)) return new GetFanCometerDataResponse(ErrorCode.InvalidFanCode);

            expression = string.Format("FanCode = '{0}'", args.FanCode.Replace("'", "''"));
            BBDataSet.FanDataRow[] fandata = (BBDataSet.FanDataRow[])data.FanData.Select(expression);
            if (fandata.Length == 0) return new GetFanCometerDataResponse(ErrorCode.InvalidFanCode);

            expression = string.Format("FanCode = '{0}'", args.FanCode.Replace("'", "''"));
            BBDataSet.CometerRow[] dr = (BBDataSet.CometerRow[])data.Cometer.Select(expression);
            if (dr.Length > 0)
            {
                result.Coefficient = dr[0].Coefficient;
                // The pressure drop is Volume/Coefficient squared: Volume 2.0 and Coefficient 4.0
                // give 0.25. A non-positive coefficient gives zero instead.
                if (dr[0].Coefficient > 0.0d)
                {
                    result.DeltaPressure = result.Volume / dr[0].Coefficient;
                    result.DeltaPressure = result.DeltaPressure * result.DeltaPressure;
                }
                else
                {
                    result.DeltaPressure = 0.0d;
                }

                result.ParamK = dr[0].ParamK;
                result.ParamN = dr[0].ParamN;
                result.DimensionX = dr[0].DimensionX;
                result.DimensionL = dr[0].DimensionL;
                // Solves Volume = K * dp^N for dp, so Volume 2.0, K 0.5 and N 2.0 give 4^(1/2) =
                // 2.0. A non-positive K gives zero.
                if (dr[0].ParamK > 0.0d)
                {
                    result.DeltaPressure2 = Math.Pow(result.Volume / dr[0].ParamK, 1.0d / dr[0].ParamN);
                }
                else
                {
                    result.DeltaPressure2 = 0.0d;
                }
            }
        }
        catch (Exception ex)
        {
            return new GetFanCometerDataResponse(ex);
        }
        return new GetFanCometerDataResponse(result);
    }
}
