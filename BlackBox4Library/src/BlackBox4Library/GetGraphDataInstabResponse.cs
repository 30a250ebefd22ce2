/*
 * Response carrying a SafeArrayCollection, visible to COM through IGetGraphDataInstabResponse; its
 * three constructors pass data, an ErrorCode or an Exception to Response.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetGraphDataInstabResponse : Response<SafeArrayCollection>, IGetGraphDataInstabResponse
	{
		public GetGraphDataInstabResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetGraphDataInstabResponse(SafeArrayCollection data) : base(data) { }

		public GetGraphDataInstabResponse(Exception ex) : base(ex) { }
	}
}
