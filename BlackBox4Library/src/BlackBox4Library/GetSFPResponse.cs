/*
 * Wraps one GetSFPOutputData in Response; its constructors forward a result, an ErrorCode or an
 * Exception to the base.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetSFPResponse : Response<GetSFPOutputData>, IGetSFPResponse
	{
		public GetSFPResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetSFPResponse(GetSFPOutputData data) : base(data) { }

		public GetSFPResponse(Exception ex) : base(ex) { }
	}
}
