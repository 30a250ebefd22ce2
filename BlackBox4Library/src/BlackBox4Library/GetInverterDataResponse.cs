/*
 * Response holding one GetInverterOutputData, visible to COM through IGetInverterDataResponse;
 * constructors forward a result, an ErrorCode or an Exception to Response.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetInverterDataResponse : Response<GetInverterOutputData>, IGetInverterDataResponse
	{
		public GetInverterDataResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetInverterDataResponse(GetInverterOutputData data) : base(data) { }

		public GetInverterDataResponse(Exception ex) : base(ex) { }
	}
}
