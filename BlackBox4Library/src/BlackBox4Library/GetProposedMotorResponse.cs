/*
 * Response holding a single IMotor, unlike the array in GetMotorsResponse; constructors pass it,
 * an ErrorCode or an Exception to the base.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetProposedMotorResponse : Response<IMotor>, IGetProposedMotorResponse
	{
		public GetProposedMotorResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetProposedMotorResponse(IMotor data) : base(data) { }

		public GetProposedMotorResponse(Exception ex) : base(ex) { }
	}
}
