/*
 * Response holding one GetGraphDataSoundOutput for IGetGraphDataSoundResponse callers; each
 * constructor forwards data, an ErrorCode or an Exception to the base.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetGraphDataSoundResponse : Response<GetGraphDataSoundOutput>, IGetGraphDataSoundResponse
	{
		public GetGraphDataSoundResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetGraphDataSoundResponse(GetGraphDataSoundOutput data) : base(data) { }

		public GetGraphDataSoundResponse(Exception ex) : base(ex) { }
	}
}
