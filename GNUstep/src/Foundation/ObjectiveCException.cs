using System;

namespace GNUstep.Foundation
{
	/// <summary>
	/// An exception type that wraps native Objective-C exception objects.
	/// </summary>
	public class ObjectiveCException : SystemException
	{
		/// <summary>
		/// Null when built with the message-only constructor.
		/// </summary>
		private GNUstep.Foundation.NSException exception;
		
		/// <summary>
		/// Creates an ObjectiveCException from a native Objective-C
		/// exception.
		/// </summary>
		public ObjectiveCException (NSException ex, string msg) : base (msg)
		{
			this.exception = ex;
		}
		
		/// <summary>
		/// Creates an ObjectiveCException with an explicit message.
		/// This is not associated with a native exception.
		/// </summary>
		public ObjectiveCException (string msg) : base (msg)
		{
		}

		/// <value>
		/// The native NSException that this managed exception is
		/// associated with; or null if there is no native exception
		/// influencing this managed exception.
		/// </value>
		public virtual NSException InnerNSException {
			get { return exception; }
		}
		
		/// <value>
		/// The name of the native Objective-C exception that this
		/// managed exception is associated with; or null if there
		/// is no native exception influencing this managed exception.
		/// </value>
		public virtual NSString Name {
			get {
				// Copies the field into a local so the null check and the call below use the same
				// reference.
				NSException ex = exception; 
				if (ex != null)
					return ex.Name ();
				return null;
			}
		}

		/// <value>
		/// The reason of the native Objective-C exception that this
		/// managed exception is associated with; or null if there
		/// is no native exception influencing this managed exception
		/// or the native exception has no reason.
		/// </value>
		public virtual NSString Reason {
			get {
				NSException ex = exception; 
				if (ex != null)
					return ex.Reason ();
				return null;
			}
		}
		
		/// <value>
		/// The userinfo of the native Objective-C exception that this
		/// managed exception is associated with; or null if there
		/// is no native exception influencing this managed exception
		/// or the native exception has no userinfo.
		/// </value>
		public virtual NSDictionary UserInfo {
			get {
				NSException ex = exception; 
				if (ex != null)
					return ex.UserInfo ();
				return null;
			}
		}
	}
}
