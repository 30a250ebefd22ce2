/*
 * SafeArrayCollection response exposed through IGetGraphDataPowerResponse; the constructors
 * forward collection data, an ErrorCode or an Exception to the Response base.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetGraphDataPowerResponse : Response<SafeArrayCollection>, IGetGraphDataPowerResponse
	{
		public GetGraphDataPowerResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetGraphDataPowerResponse(SafeArrayCollection data) : base(data) { }

		public GetGraphDataPowerResponse(Exception ex) : base(ex) { }
	}
}
