using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using BlackBox4Library;

/// <summary>
/// Implements the handler of <see cref="IBlackBox.GetSeries"/>.
/// </summary>
internal sealed class SeriesQuery
{
	#region Members

	/// <summary>
	/// Process the data of the specified request.
	/// </summary>
	/// <param name="data">Reference to the dataset containing all data.</param>
	/// <returns>Returns the response of the request.</returns>
	public static GetSeriesResponse GetSeries(ref BBDataSet data)
	{
		List<ISerie> list = new List<ISerie>();
		try
		{
			// Series are listed by application, then inlet type, then OrderIndex.
			var rows = data.Serie
				.OrderBy(x => x.Application)
				.ThenBy(x => x.InletType)
				.ThenBy(x => x.OrderIndex);
			foreach (var row in rows)
				list.Add(SerieInfo.Create(row));
		}
		catch (Exception ex)
		{
			// Any failure returns the exception, and the partly built list is dropped.
			return new GetSeriesResponse(ex);
		}
		
		return new GetSeriesResponse(list.ToArray());
	}

    #endregion
}
