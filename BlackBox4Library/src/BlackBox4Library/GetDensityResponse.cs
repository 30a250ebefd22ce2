/*
 * Response holding a single double; the constructors forward a value, an ErrorCode or an Exception
 * to the Response base unchanged.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetDensityResponse : Response<double>, IGetDensityResponse
	{
		public GetDensityResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetDensityResponse(double data) : base(data) { }

		public GetDensityResponse(Exception ex) : base(ex) { }
	}
}
