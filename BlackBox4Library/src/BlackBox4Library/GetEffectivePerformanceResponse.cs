/*
 * Response holding one GetEffectivePerformanceOutputData, seen by COM clients only through
 * IGetEffectivePerformanceResponse; each of its three constructors hands a result, an ErrorCode or
 * an Exception to the base.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetEffectivePerformanceResponse : Response<GetEffectivePerformanceOutputData>, IGetEffectivePerformanceResponse
	{
		public GetEffectivePerformanceResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetEffectivePerformanceResponse(GetEffectivePerformanceOutputData data) : base(data) { }

		public GetEffectivePerformanceResponse(Exception ex) : base(ex) { }
	}
}
