/*
 * Carries the outcome of one library call as data, an error code or an exception, set once in a
 * constructor and exposed read-only afterwards. All public constructors funnel into the private
 * one, and HasErrors combines the exception and error-code checks so callers test a single
 * property.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
    /// <summary>
    /// COM cannot expose generic types, so this base is hidden; COM clients see the closed
    /// subclasses such as GetFansResponse instead.
    /// </summary>
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    public class Response<T>
    {

        private Exception _exception;
        private ErrorCode _errorCode;
        
        private T _data;

        #region Constructor(s)

        private Response(T data, ErrorCode errorCode, Exception ex)
        {
            _exception = ex;            
			_data = data;
            _errorCode = errorCode;
        }

        public Response(T data) : this(data, ErrorCode.NoErrors, null) { }
        /// <summary>
        /// Lets a response carry data and a non-success code together; HasErrors is then true even
        /// though Data is set.
        /// </summary>
        public Response(T data, ErrorCode errorCode) : this(data, errorCode, null) { }

        public Response(Exception ex) : this(default(T), null, ex) { }
        /// <summary>
        /// Data is default(T), which is null for array and class payloads, so callers must check
        /// HasErrors before reading Data.
        /// </summary>
        public Response(ErrorCode errorCode) : this(default(T), errorCode, null) { }

        #endregion

        #region Public Properties

        /// <summary>
        /// True when an exception is present or the code is anything other than NoErrors. For
        /// example, Response(data) gives false, and Response(ex) gives true.
        /// </summary>
        public bool HasErrors { get { return _exception != null || _errorCode != ErrorCode.NoErrors; } }

        /// <summary>
        /// Exception thrown if an unexpeceted error occured
        /// </summary>
        public Exception Exception { get { return _exception; } }     

        public ErrorCode ErrorCode { get { return _errorCode; } }
        
		/// <summary>
		/// Data Contained
		/// </summary>
		public T Data { get { return _data; } }

        #endregion
    }
}
