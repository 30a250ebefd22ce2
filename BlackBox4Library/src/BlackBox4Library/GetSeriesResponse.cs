/*
 * Response for an ISerie array; each constructor hands the array, an ErrorCode or an Exception to
 * the base unchanged.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetSeriesResponse : Response<ISerie[]>, IGetSeriesResponse
	{
		public GetSeriesResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetSeriesResponse(ISerie[] data) : base(data) { }

		public GetSeriesResponse(Exception ex) : base(ex) { }
	}
}
