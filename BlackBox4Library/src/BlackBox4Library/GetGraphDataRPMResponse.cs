/*
 * Response holding a SafeArrayCollection for COM callers of IGetGraphDataRPMResponse; each
 * constructor passes data, an ErrorCode or an Exception to the base.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetGraphDataRPMResponse : Response<SafeArrayCollection>, IGetGraphDataRPMResponse
	{
		public GetGraphDataRPMResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetGraphDataRPMResponse(SafeArrayCollection data) : base(data) { }

		public GetGraphDataRPMResponse(Exception ex) : base(ex) { }
	}
}
