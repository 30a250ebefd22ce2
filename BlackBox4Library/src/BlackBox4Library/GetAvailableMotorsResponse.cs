/*
 * Carries an IMotorCombination array through the shared Response base; each constructor passes a
 * result, an ErrorCode or an Exception straight to it.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetAvailableMotorsResponse : Response<IMotorCombination[]>, IGetAvailableMotorsResponse
	{
		public GetAvailableMotorsResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetAvailableMotorsResponse(IMotorCombination[] data) : base(data) { }

		public GetAvailableMotorsResponse(Exception ex) : base(ex) { }
	}
}
