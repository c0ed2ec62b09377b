namespace ZendeRel.Text
{
	/// <summary>
	/// Cancellable version of <see cref="DocumentEventArgs"/>.
	/// </summary>
	public class CancelDocumentEventArgs : System.ComponentModel.CancelEventArgs
	{
		/// <summary>
		/// Access to the event data. Cancelling this event merely stops it from being applied.
		/// </summary>
		public readonly DocumentEventArgs DocumentEvent;
		
		/// <summary>
		/// This event is used where <see cref="Document"/> fires a <see cref="Document.DocumentWillChange"/>
		/// event.
		/// </summary>
		public CancelDocumentEventArgs(DocumentEventArgs theEvent)
		{
			// Setting Cancel on this wrapper only stops the edit; the wrapped event data is shared
			// as is.
			this.DocumentEvent = theEvent;
		}
	}
}
