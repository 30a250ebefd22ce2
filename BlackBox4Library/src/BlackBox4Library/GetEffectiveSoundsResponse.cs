/*
 * Response holding a Sounds object. SoundCalculator.GetEffectiveSounds builds it from either the
 * filled Sounds or a thrown Exception, and an ErrorCode constructor also exists.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetEffectiveSoundsResponse : Response<Sounds>, IGetEffectiveSoundsResponse
	{
		public GetEffectiveSoundsResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetEffectiveSoundsResponse(Sounds data) : base(data) { }

		public GetEffectiveSoundsResponse(Exception ex) : base(ex) { }
	}
}
