namespace MineTro.Datas
{
	using System;
	using System.Collections.Generic;
	using GNUstep.Foundation;

	/// <summary>
	/// Base of the document model. Each object keeps its settings in a bag keyed by setting name:
	/// a key missing on a map is inherited from its document, and one missing there from
	/// NMPreferences. A change is recorded on the document's undo manager and posts its
	/// notification with the changed object as sender.
	/// </summary>
	public abstract class NMObject : NSObject
	{
		internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

		internal NMObject() { }

		internal unsafe NMObject(objc_object* oid) : base(oid) { }

		/// <summary>The document whose undo manager records changes; null while detached.</summary>
		internal abstract NMMapsDoc Doc { get; }

		internal T Get<T>(string key, T def)
		{
			object v;
			return Values.TryGetValue(key, out v) ? (T)v : def;
		}

		/// <summary>Stores the value (null removes the key, i.e. inherits), posts note and, when
		/// undoable, records the way back.</summary>
		internal void Set(string key, object value, string note, bool undoable = true)
		{
			object old;
			bool had = Values.TryGetValue(key, out old);
			if (value == null) Values.Remove(key); else Values[key] = value;
			if (undoable) Undoable(() => Set(key, had ? old : null, note));
			Post(note);
		}

		/// <summary>Keeps the value on this object when forceLocal is not negative, else drops it
		/// so that the setting follows the document.</summary>
		internal void SetLocal(string key, object value, int forceLocal, string note, bool committing = true)
		{
			Set(key, forceLocal < 0 ? null : value, note, committing);
		}

		/// <summary>Set while the program's run loop runs: then what one event changes is undone as
		/// one step, as NSUndoManager groups by event; the group opened for it closes once the
		/// event is handled.</summary>
		internal static bool GroupsByEvent;

		static void GroupByEvent(NSUndoManager um)
		{
			var sc = System.Threading.SynchronizationContext.Current;
			if (!GroupsByEvent || um.GroupingLevel() > 0 || sc == null) return;
			um.BeginUndoGrouping();
			sc.Post(x => { if (um.GroupingLevel() > 0) um.EndUndoGrouping(); }, null);
		}

		internal void Undoable(Action undo)
		{
			NMMapsDoc d = Doc;
			if (d != null) {
				NSUndoManager um = d.UndoManager();
				GroupByEvent(um);
				um.BeginUndoGrouping();
				um.RegisterUndo(undo);
				um.EndUndoGrouping();
			}
		}

		/// <summary>Runs a user action as one undo step named name (callers may rename it).</summary>
		internal void Group(string name, Action body)
		{
			NMMapsDoc d = Doc;
			if (d == null) { body(); return; }
			NSUndoManager um = d.UndoManager();
			GroupByEvent(um);
			um.BeginUndoGrouping();
			try { body(); um.SetActionName(name); } finally { um.EndUndoGrouping(); }
		}

		internal void Post(string note, NSDictionary info = null)
		{
			if (note != null)
				NSNotificationCenter.cls_DefaultCenter().PostNotificationNameObjectUserInfo(note + "Notification", this, info);
		}

		internal static NSArray Array<T>(IEnumerable<T> items) where T : id
		{
			var a = new NSArray();
			foreach (T o in items) a.objects.Add(o);
			return a;
		}

		internal static IEnumerable<T> Items<T>(NSArray a) where T : id
		{
			if (a != null) foreach (id o in a.objects) if (o is T) yield return (T)o;
		}

		/// <summary>Inserts or removes an element of a list as an undoable change.</summary>
		internal void ListInsert<T>(List<T> list, int index, T item, string note, Action<T, bool> attach = null)
		{
			list.Insert(index, item);
			if (attach != null) attach(item, true);
			Undoable(() => ListRemove(list, list.IndexOf(item), note, attach));
			Post(note);
		}

		internal void ListRemove<T>(List<T> list, int index, string note, Action<T, bool> attach = null)
		{
			T item = list[index];
			list.RemoveAt(index);
			if (attach != null) attach(item, false);
			Undoable(() => ListInsert(list, index, item, note, attach));
			Post(note);
		}
	}

	/// <summary>
	/// A display option of a map as its callers read it: a bool (the value in effect) or, cast to
	/// their own tri-state enum, 0 false, 1 true, 2 following the document.
	/// </summary>
	public struct NMDisplayOption
	{
		enum State { False, True, Inherit }
		readonly State state;
		readonly bool value;

		internal NMDisplayOption(bool? local, bool derived)
		{
			state = local == null ? State.Inherit : local.Value ? State.True : State.False;
			value = local ?? derived;
		}

		public static implicit operator bool(NMDisplayOption o) { return o.value; }

		/// <summary>Boxes the tri-state, so that a cast to any int-based enum unboxes it.</summary>
		public static explicit operator Enum(NMDisplayOption o) { return o.state; }
	}

	public enum LayoutAssistanceMode { Free = 1, Assisted = 2, Controlled = 3 }

	[Flags]
	public enum NMFindOption { None = 0, MatchCase = 1, WholeWord = 2, FindUp = 4 }

	/// <summary>Hands the notifications it receives to a managed callback.</summary>
	public class NMNotificationDelegate : NSObject
	{
		readonly NSCallback callback;

		public NMNotificationDelegate(NSCallback callback) { this.callback = callback; }

		public void Notify(NSNotification n) { if (callback != null) callback(n); }
	}

	/// <summary>A branch's hyperlink; the branch hyperlink panel names the type only.</summary>
	public class NMHyperlink : NSObject { }

	/// <summary>A document resource as the resource list and editor controls hold it.</summary>
	public class NMResourceWrapper
	{
		public NMResourceWrapper(NMResource resource) { Resource = resource; }

		public NMResource Resource { get; private set; }

		public override string ToString() { return Resource.Name().ToString(); }
	}

	public partial class NMResource
	{
		public NMResource InitWithResourceNameUndoManager(NSString name, NSUndoManager undoManager)
		{
			this.name = name;
			return this;
		}

		internal NSString name = "";
		internal NMMapsDoc doc;

		public NSString Name() { return name; }
	}
}
