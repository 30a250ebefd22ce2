/*
 * Response holding a string. A bare null argument fits all three constructors, so such a call
 * needs a cast to compile.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class InitResponse : Response<string>, IInitResponse
	{
		public InitResponse(ErrorCode errorCode) : base(errorCode) { }

		public InitResponse(string data) : base(data) { }

		public InitResponse(Exception ex) : base(ex) { }
	}
}
