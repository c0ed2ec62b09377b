namespace NSharedMemory.Utils
{
	/// <summary>
	/// This delegate is the callback interface of a RemoteApp.
	/// </summary>
	/// <param name="s">Serialized parameter.</param>
	public delegate void RemoteAppCommand(string s);
}
