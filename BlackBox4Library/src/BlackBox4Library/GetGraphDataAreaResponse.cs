/*
 * Response holding a SafeArrayCollection for COM callers of IGetGraphDataAreaResponse; the
 * constructors forward data, an ErrorCode or an Exception to the base.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetGraphDataAreaResponse : Response<SafeArrayCollection>, IGetGraphDataAreaResponse
	{
		public GetGraphDataAreaResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetGraphDataAreaResponse(SafeArrayCollection data) : base(data) { }

		public GetGraphDataAreaResponse(Exception ex) : base(ex) { }
	}
}
