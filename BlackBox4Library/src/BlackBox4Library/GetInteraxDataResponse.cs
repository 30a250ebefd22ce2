/*
 * Wraps a GetInteraxOutputData in Response; the three constructors pass a result, an ErrorCode or
 * an Exception straight to the base.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetInteraxDataResponse : Response<GetInteraxOutputData>, IGetInteraxDataResponse
	{
		public GetInteraxDataResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetInteraxDataResponse(GetInteraxOutputData data) : base(data) { }

		public GetInteraxDataResponse(Exception ex) : base(ex) { }
	}
}
