/*
 * Response holding one GetStackableOutputData, exposed to COM through IGetStackableDataResponse;
 * constructors forward a result, an ErrorCode or an Exception.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetStackableDataResponse : Response<GetStackableOutputData>, IGetStackableDataResponse
	{
		public GetStackableDataResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetStackableDataResponse(GetStackableOutputData data) : base(data) { }

		public GetStackableDataResponse(Exception ex) : base(ex) { }
	}
}
