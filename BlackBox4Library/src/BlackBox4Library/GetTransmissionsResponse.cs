/*
 * Wraps an array of GetTransmissionsOutputData in Response, visible to COM through
 * IGetTransmissionsResponse; constructors pass the array, an ErrorCode or an Exception.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetTransmissionsResponse : Response<GetTransmissionsOutputData[]>, IGetTransmissionsResponse
	{
		public GetTransmissionsResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetTransmissionsResponse(GetTransmissionsOutputData[] data) : base(data) { }

		public GetTransmissionsResponse(Exception ex) : base(ex) { }
	}
}
