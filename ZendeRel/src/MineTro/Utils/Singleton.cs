namespace MineTro.Utils
{
	/// <summary>One shared instance of T per application domain, made on first use.</summary>
	public static class Singleton<T> where T : class, new()
	{
		static T instance;
		static readonly object sync = new object();

		public static T Instance
		{
			get
			{
				lock (sync)
					return instance ?? (instance = new T());
			}
		}
	}
}
