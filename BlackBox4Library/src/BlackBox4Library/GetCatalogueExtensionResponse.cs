/*
 * Response holding a double array, visible to COM only through IGetCatalogueExtensionResponse;
 * each constructor forwards a result, an ErrorCode or an Exception to Response.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None)
	]
	public sealed class GetCatalogueExtensionResponse : Response<double[]>, IGetCatalogueExtensionResponse
	{
		public GetCatalogueExtensionResponse(ErrorCode errorCode) : base(errorCode) { }

		public GetCatalogueExtensionResponse(double[] data) : base(data) { }

		public GetCatalogueExtensionResponse(Exception ex) : base(ex) { }
	}
}
