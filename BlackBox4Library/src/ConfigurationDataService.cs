using System;
using System.Linq;
using System.Collections.Generic;
using BlackBox4Library;

internal sealed class ConfigurationDataService
{
    /// <summary>
    /// Gets the configuration data.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="fanCode">The fan code.</param>
    /// <returns>0 success
    /// error.Description 'non valid fancode'
    /// error.Description 'no accessories present for fan inserted'
    /// </returns>
    public static GetConfigurationDataResponse GetConfigurationData(ref BBDataSet data, string fanCode)
    {
        string filter = "";
        List<BlackBox4Library.GetConfigurationOutputData> accessories = new List<GetConfigurationOutputData>();
        try
        {
            // Null or empty codes are rejected before any filter expression is built.
            if (string.IsNullOrEmpty(fanCode))
            {
                return new GetConfigurationDataResponse(ErrorCode.InvalidFanCode);
            }
            filter = string.Format("FanCode = '{0}'", fanCode?.Replace("'", "''"));

            GetConfigurationOutputData output;

            BBDataSet.FanDataRow[] Fan = (BBDataSet.FanDataRow[])data.FanData.Select(filter);
            if (Fan.Length == 0)
            {
                return new GetConfigurationDataResponse(ErrorCode.InvalidFanCode);
            }
            // Accessories are linked through the fan's BaseName, not its FanCode, and are sorted
            // by PartType.
            filter = string.Format("BaseName = '{0}'", Fan[0].BaseName);
            foreach (var item in (BBDataSet.AccessoriesRow[])data.Accessories.Select(filter, "PartType"))
            {
                output = new GetConfigurationOutputData();
                output.PartType = item.PartType;
                output.Description = item.Description;
                accessories.Add(output);
            }
        }
        catch (Exception ex)
        {
            // Any failure is returned inside the response rather than thrown.
            return new GetConfigurationDataResponse(ex);
        }
        // A valid fan that has no accessories returns an empty array, not an error.
        return new GetConfigurationDataResponse(accessories.ToArray());
    }
}
