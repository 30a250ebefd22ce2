/*
 * Response holding a single double; the constructors forward a value, an ErrorCode or an Exception
 * to the base unchanged.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetFeiResponse : Response<double>, IGetFeiResponse
	{
		public GetFeiResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetFeiResponse(double data) : base(data) { }

		public GetFeiResponse(Exception ex) : base(ex) { }
	}
}
