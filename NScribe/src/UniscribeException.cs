using System;

namespace NScribe
{
	/// <summary>
	/// The exception that is thrown when the underlying Win32 unmanaged Uniscribe functions 
	/// returns a value indicating failure of an operation. 
	/// </summary>
	public class UniscribeException : SystemException
	{
		private ErrorCode errorCode;

		/// <summary> Initializes a new instance of the UniscribeException class with a specified error code and
		/// a specified message describing the error. This message takes precedence over the
		/// message describing the supplied error code. The inner exception is a null.
		/// </summary>
		/// <param name="err">The error code indicating the error that occurred.</param>
		/// <param name="msg">A String containing the message that describes the error.</param>
		public UniscribeException(ErrorCode err, string msg) : base(msg)
		{
			// The message is supplied separately from the code and takes priority over any text
			// that describes the code.
			this.errorCode = err;
		}

		/// <summary> Initializes a new instance of the UniscribeException class with a specified error
		/// message and an unknown error code.
		/// </summary>
		/// <param name="msg">Description of the error encountered.</param>
		public UniscribeException(string msg) : base(msg)
		{
			// Used when no Uniscribe or Win32 code is known.
			this.errorCode = ErrorCode.UnknownError;
		}

		/// <summary> Initializes a new instance of the UniscribeException class with no message string
		/// or inner exception.
		/// </summary>
		public UniscribeException() : base()
		{
			this.errorCode = ErrorCode.UnknownError;
		}

		///<summary> Gets the encapsulated Uniscribe.Error code. </summary>
		public ErrorCode ErrorCode { get { return errorCode; } }
	}
}
