using System;
using Uniscribe;

namespace NScribe
{
	/// <summary>
	/// Wraps a SCRIPT_CACHE, which holds the font data Uniscribe reuses between calls.
	/// </summary>
	public class ScriptCache : IDisposable
	{
		internal unsafe void* cache;

		private unsafe void Free()
		{
			fixed(void** p = &cache) Usp10.ScriptFreeCache(p);
		}

		~ScriptCache()
		{
			Free();
		}

		public void Dispose()
		{
			Free();
			GC.SuppressFinalize(this);
		}
	}
}
