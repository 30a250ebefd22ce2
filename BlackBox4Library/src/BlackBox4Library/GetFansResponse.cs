/*
 * Typed result for GetFans: a COM-visible closed form of Response<T> over a GetFanOutputData
 * array, whose three constructors forward straight to the generic base for the error-code, data
 * and exception outcomes.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetFansResponse : Response<GetFanOutputData[]>, IGetFansResponse
	{
		public GetFansResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetFansResponse(GetFanOutputData[] data) : base(data) { }

		public GetFansResponse(Exception ex) : base(ex) { }
	}
}
