/*
 * Response for one GetDrawingOutputData; the three constructors forward data, an ErrorCode or an
 * Exception to Response and add nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetDrawingResponse : Response<GetDrawingOutputData>, IGetDrawingResponse
	{
		public GetDrawingResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetDrawingResponse(GetDrawingOutputData data) : base(data) { }

		public GetDrawingResponse(Exception ex) : base(ex) { }
	}
}
