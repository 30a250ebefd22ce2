/*
 * Wraps a GetFanCometerOutputData in Response, exposed to COM through IGetFanCometerDataResponse;
 * the constructors forward a result, an ErrorCode or an Exception.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetFanCometerDataResponse : Response<GetFanCometerOutputData>, IGetFanCometerDataResponse
	{
		public GetFanCometerDataResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetFanCometerDataResponse(GetFanCometerOutputData data) : base(data) { }

		public GetFanCometerDataResponse(Exception ex) : base(ex) { }
	}
}
