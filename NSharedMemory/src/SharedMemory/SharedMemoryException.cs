using System;

namespace NSharedMemory.SharedMemory
{
	#region Shared Memory
	/// <summary>
	/// Exception representing a shared memory error.
	/// </summary>
	public class SharedMemoryException : System.SystemException
	{
		/// <summary>
		/// Initializes a new instance of the SharedMemoryException class with a
		/// specified error message.
		/// </summary>
		/// <param name="reason">The message that describes the error.</param>
		public SharedMemoryException(string reason) : base(reason)
		{
		}

		/// <summary>
		/// Initializes a new instance of the SharedMemoryException class with a
		/// specified error message and a reference to the inner exception that is the 
		/// cause of this exception.
		/// </summary>
		/// <param name="reason">The message that describes the error.</param>
		/// <param name="inner">The exception that is the cause of the current exception.
		/// If the inner parameter is not null, the current exception is raised in a 
		/// catch block that handles the inner exception.</param>
		public SharedMemoryException(string reason, System.SystemException inner) : base(reason, inner)
		{	
		}
	}
	#endregion
}
