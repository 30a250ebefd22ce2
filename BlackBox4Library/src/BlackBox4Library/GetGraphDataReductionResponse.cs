/*
 * Wraps a SafeArrayCollection in Response, seen by COM through IGetGraphDataReductionResponse; the
 * constructors hand data, an ErrorCode or an Exception to the base unchanged.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetGraphDataReductionResponse : Response<SafeArrayCollection>, IGetGraphDataReductionResponse
	{
		public GetGraphDataReductionResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetGraphDataReductionResponse(SafeArrayCollection data) : base(data) { }

		public GetGraphDataReductionResponse(Exception ex) : base(ex) { }
	}
}
