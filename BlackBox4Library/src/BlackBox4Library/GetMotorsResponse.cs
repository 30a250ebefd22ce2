/*
 * Response for an IMotor array; the constructors forward the array, an ErrorCode or an Exception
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
	public sealed class GetMotorsResponse : Response<IMotor[]>, IGetMotorsResponse
	{
		public GetMotorsResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetMotorsResponse(IMotor[] data) : base(data) { }

		public GetMotorsResponse(Exception ex) : base(ex) { }
	}
}
