/*
 * Wraps a GetERPOutputData in Response; its constructors pass a result, an ErrorCode or an
 * Exception straight to the base.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetERPResponse : Response<GetERPOutputData>, IGetERPResponse
	{
		public GetERPResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetERPResponse(GetERPOutputData data) : base(data) { }

		public GetERPResponse(Exception ex) : base(ex) { }
	}
}
