/*
 * Wraps a SafeArrayCollection in Response for IGetGraphDataEtaResponse; each constructor hands
 * collection data, an ErrorCode or an Exception to the base unchanged.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetGraphDataEtaResponse : Response<SafeArrayCollection>, IGetGraphDataEtaResponse
	{
		public GetGraphDataEtaResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetGraphDataEtaResponse(SafeArrayCollection data) : base(data) { }

		public GetGraphDataEtaResponse(Exception ex) : base(ex) { }
	}
}
