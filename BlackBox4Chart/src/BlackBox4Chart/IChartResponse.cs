namespace BlackBox4Chart
{
	using System;
	using System.Runtime.InteropServices;
	using BlackBox4Library;

	/// <summary>
	/// IChartResponse.
	/// </summary>
	[ComVisible(true)]
	public interface IChartResponse
	{
		/// <summary>
		/// Gets the data.
		/// </summary>
		/// <value>The data.</value>
		string Data { get; }

		/// <summary>
		/// Gets a value indicating whether this instance has errors.
		/// </summary>
		/// <value><c>true</c> if this instance has errors; otherwise, <c>false</c>.</value>
		bool HasErrors { get; }

		/// <summary>
		/// Gets the exception.
		/// </summary>
		/// <value>The exception.</value>
		Exception Exception { get; }

		/// <summary>
		/// Gets the error code.
		/// </summary>
		/// <value>The error code.</value>
		BlackBox4Library.ErrorCode ErrorCode { get; }
    }

}
