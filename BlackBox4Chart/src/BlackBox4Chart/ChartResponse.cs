namespace BlackBox4Chart
{
	using System;
	using System.Runtime.InteropServices;
	using BlackBox4Library;

	/// <summary>
	/// ChartResponse.
	/// </summary>
	[ComVisible(true), ClassInterface(ClassInterfaceType.None)]
	public class ChartResponse 
        : Response<string>
        , IChartResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChartResponse"/> class.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        public ChartResponse(ErrorCode errorCode) : base(errorCode) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChartResponse"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        public ChartResponse(string data) : base(data) { }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ChartResponse"/> class.
        /// </summary>
        /// <param name="ex">The exception.</param>
        public ChartResponse(Exception ex) : base(ex) { }

	}

}
