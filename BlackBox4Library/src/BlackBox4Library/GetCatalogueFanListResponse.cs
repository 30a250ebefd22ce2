/*
 * Wraps an array of GetCatalogueFanOutputData in Response; the three constructors pass along the
 * array, an ErrorCode or an Exception, and add no logic.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetCatalogueFanListResponse : Response<GetCatalogueFanOutputData[]>, IGetCatalogueFanListResponse
	{
		public GetCatalogueFanListResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetCatalogueFanListResponse(GetCatalogueFanOutputData[] data) : base(data) { }

		public GetCatalogueFanListResponse(Exception ex) : base(ex) { }
	}
}
