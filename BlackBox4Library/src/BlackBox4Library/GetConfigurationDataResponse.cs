/*
 * Response for an array of GetConfigurationOutputData, exposed to COM through
 * IGetConfigurationDataResponse; its constructors hand a result, an ErrorCode or an Exception to
 * the base.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetConfigurationDataResponse : Response<GetConfigurationOutputData[]>, IGetConfigurationDataResponse
	{
		public GetConfigurationDataResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetConfigurationDataResponse(GetConfigurationOutputData[] data) : base(data) { }

		public GetConfigurationDataResponse(Exception ex) : base(ex) { }
	}
}
