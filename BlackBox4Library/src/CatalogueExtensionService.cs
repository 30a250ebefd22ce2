/*
 * Looks up a fan row by its code and returns that row's seven pot000 to pot006 values in order,
 * after comparing the caller's password with a fixed string.
 */
using System.Linq;
using System.Text;
using BlackBox4Library;

internal class CatalogueExtensionService
{
    public static GetCatalogueExtensionResponse GetCatalogueExtension(ref BBDataSet data, string FanCode, string Password)
    {
        StringBuilder s = new StringBuilder();
        s.Append("CATALOGUE_EXTENSION_PASSWORD");
        // A wrong password returns the same InvalidFanCode error as an unknown fan code.
        if (Password != s.ToString())
        {
            return new GetCatalogueExtensionResponse(ErrorCode.InvalidFanCode);
        }

        double[] OutData = new double[7];

        // Single quotes are doubled so the code stays a literal in the DataTable.Select
        // expression, and a null FanCode formats as an empty string.
        string filter = string.Format("FanCode = '{0}'", FanCode?.Replace("'", "''"));
        BBDataSet.FanDataRow[] Fan = (BBDataSet.FanDataRow[])data.FanData.Select(filter);
        if (Fan.Length == 0)
        {
            return new GetCatalogueExtensionResponse(ErrorCode.InvalidFanCode);
        }

        // If several rows share the code, only the first match is used.
        BBDataSet.FanDataRow fanRow = Fan[0];
        OutData[0] = fanRow.pot000;
        OutData[1] = fanRow.pot001;
        OutData[2] = fanRow.pot002;
        OutData[3] = fanRow.pot003;
        OutData[4] = fanRow.pot004;
        OutData[5] = fanRow.pot005;
        OutData[6] = fanRow.pot006;

        return new GetCatalogueExtensionResponse(OutData);
    }
}
