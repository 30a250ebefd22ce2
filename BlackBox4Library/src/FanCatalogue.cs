/*
 * Builds catalogue entries for fans from an in-memory dataset by looking rows up first by series
 * code and then, if none match, by fan code. Each matching row is copied into an output item. Its
 * motor size list comes from a second lookup in the motor weight table. Missing input and empty
 * results become error codes, and exceptions are wrapped into the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using BlackBox4Library;

internal sealed class FanCatalogue
{
    public static GetCatalogueFanListResponse GetCatalogueFanData(ref BBDataSet data, string serieCode)
    {
        GetCatalogueFanOutputData item;
        List<GetCatalogueFanOutputData> resultList = new List<GetCatalogueFanOutputData>();
        string whereExpression;

        try
        {
            // Null or empty input is rejected before any table query runs.
            if (string.IsNullOrEmpty(serieCode)) return new GetCatalogueFanListResponse(ErrorCode.InvalidSerieCode);

            // Single quotes are doubled because the value sits inside a DataTable filter literal,
            // so O'X becomes 'O''X'.
            whereExpression = string.Format("SerieCode = '{0}'", serieCode.Replace("'", "''"));
            BBDataSet.FanDataRow[] dr = (BBDataSet.FanDataRow[])data.FanData.Select(whereExpression, "Diameter,FanCode");
            if (dr.Length == 0)
            {
                // This fallback passes no sort expression, so its rows are not ordered by
                // diameter.
                whereExpression = string.Format("FanCode = '{0}'", serieCode.Replace("'", "''"));
                dr = (BBDataSet.FanDataRow[])data.FanData.Select(whereExpression);
                if (dr.Length == 0)
                {
                    return new GetCatalogueFanListResponse(ErrorCode.NoResults);
                }
            }
            foreach (BBDataSet.FanDataRow r in dr)
            {
                // MotorSizes is resolved per row, so each fan costs one extra query on the motor
                // weight table.
                item = new GetCatalogueFanOutputData()
                {
                    AspirationType = r.AspirationType,
                    BaseName = r.BaseName,
                    BladesNumber = r.BladesNumber,
                    BladesType = r.BladesType,
                    CriticalRPM = r.CriticalRPM,
                    Description = r.Description,
                    Diameter = r.Diameter,
                    EtaMax = r.EtaMax,
                    FanCode = r.FanCode,
                    Frame = r.Frame,
                    LaboratoryInstallation = r.LaboratoryInstallation,
                    MaxPower = r.MaxPower,
                    MaxRPM = r.MaxRPM,
                    MaxTemperature = r.MaxTemperature,
                    MaxTemperatureSP = r.MaxTemperatureSP,
                    MinRPM = r.MinRPM,
                    MinTemperature = r.MinTemperature,
                    MinTemperatureSP = r.MinTemperatureSP,
                    MomentOfInertia = r.MomentOfInertia,
                    OtherOutletCalculation = r.OtherOutletCalculation,
                    OutletHeight = r.OutletHeight,
                    OutletWidth = r.OutletWidth,
                    SerieCode = r.SerieCode,
                    WarningFlag = r.WarningFlag,
                    TypeOfFan = r.TypeOfFan,
                    MotorSizes = GetFanMotorAvailableSizes(ref data, r.FanCode)
                };
                resultList.Add(item);
            }
        }
        catch (Exception ex)
        {
            // Exceptions from querying or mapping, including motor size parsing, are returned
            // inside the response.
            return new GetCatalogueFanListResponse(ex);
        }

        return new GetCatalogueFanListResponse(resultList.ToArray());
    }

    /// <summary>
    /// Collects the distinct catalogue sizes recorded for a fan and orders them by the first run of
    /// digits in each, so M112, M90 and M132 sort as 90, 112, 132 rather than alphabetically.
    /// </summary>
    private static string[] GetFanMotorAvailableSizes(ref BBDataSet dataset, string FanCode)
    {
        List<string> motorsizes = new List<string>();
        string expression;

        // A null fan code becomes an empty literal instead of failing on Replace.
        expression = string.Format("FanCode='{0}'", (FanCode ?? string.Empty).Replace("'", "''"));
        BBDataSet.FanMotorWeightRow[] data = (BBDataSet.FanMotorWeightRow[])dataset.FanMotorWeight.Select(expression);
        for (int idx = 0; idx < data.Length; idx++)
        {
            if (!motorsizes.Contains(data[idx].CatalogSize)) motorsizes.Add(data[idx].CatalogSize);
        }
        // A size with no digits yields an empty match, which int.Parse rejects with a
        // FormatException.
        return motorsizes.OrderBy(s => int.Parse(Regex.Match(s, @"\d+").Value)).ToArray();
    }
}
