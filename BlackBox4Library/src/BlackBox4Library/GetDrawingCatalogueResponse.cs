/*
 * Wraps one GetDrawingCatalogueData object in Response, visible to COM through
 * IGetDrawingCatalogueResponse; each constructor passes a result, an ErrorCode or an Exception to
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
	public sealed class GetDrawingCatalogueResponse : Response<GetDrawingCatalogueData>, IGetDrawingCatalogueResponse
	{
		public GetDrawingCatalogueResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetDrawingCatalogueResponse(GetDrawingCatalogueData data) : base(data) { }

		public GetDrawingCatalogueResponse(Exception ex) : base(ex) { }
	}
}
