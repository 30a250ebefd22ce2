/*
 * Response for an array of GetFanWallOutputData; each constructor passes the array, an ErrorCode
 * or an Exception to the Response base without checks.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetFanWallDataResponse : Response<GetFanWallOutputData[]>, IGetFanWallDataResponse
	{
		public GetFanWallDataResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetFanWallDataResponse(GetFanWallOutputData[] data) : base(data) { }

		public GetFanWallDataResponse(Exception ex) : base(ex) { }
	}
}
