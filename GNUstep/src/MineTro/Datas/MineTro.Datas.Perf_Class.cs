/*
 * Binds the Perf type in MineTro.Datas to the runtime class named "Perf". The class is cached
 * after the first lookup and given a factory that wraps native pointers as Perf instances.
 */
namespace MineTro.Datas
{
	using System.Runtime.CompilerServices;
	using GNUstep.Foundation;

	public class Perf : NSObject
	{
		static unsafe private id NCreateInstance (objc_object* oid)
		{
			return new Perf (oid);
		}

		static private Class _pclass = null;
		static public unsafe Class ObjectiveCClass {
			get {
				if (_pclass == null) {
					_pclass = GNUstep.Foundation.Class.GetClass ("Perf");
					_pclass.idCreator = new IdCreator (NCreateInstance);
				}
				return _pclass;
			}
		}

		public override Class Class ()
		{
			return ObjectiveCClass;
		}

		internal unsafe Perf (objc_object* oid) 
			: base (oid)
				{
			}
		
		/// <summary>
		/// Public construction uses the base default constructor and wraps no existing object.
		/// </summary>
		public Perf () : base () 
		{
		}
	}
}
