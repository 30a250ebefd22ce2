namespace BlackBox4Chart
{
    using System.Runtime.InteropServices;
    using BlackBox4Library;
    
    /// <summary>
    /// IBlackBoxChart
    /// </summary>
    [ComVisible(true)]
    public interface IBlackBoxChart
    {
		/// <summary>
		/// Sets the black box library.
		/// </summary>
		/// <param name="lib">The library.</param>
		/// <returns>InitResponse.</returns>
		InitResponse SetBlackBoxLibrary(ref BlackBox lib);

		/// <summary>
		/// Gets the chart.
		/// </summary>
		/// <param name="args">The arguments.</param>
		/// <returns>ChartResponse.</returns>
		ChartResponse GetChart(ref GetChartArgs args);

        /// <summary>
        /// Gets the chart thumbnail.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>ChartResponse.</returns>
        ChartResponse GetChartThumbnail(ref GetChartArgs args);
    }

}
