namespace ZendeRel.Utils
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using MineTro.Utils;


	/// <summary>
	/// Groups undo actions together
	/// </summary>
	[Serializable()]
	public class UndoManagerGroup
	{
		string name;
		
		/// <summary>
		/// List containing the edits in this group (other groupings are folded into this one)
		/// </summary>
		List<UndoAction> edits;
		
		/// <summary>
		/// Tags for the edits in this group
		/// </summary>
		List<object> tags;
		
		UndoManagerGroup parent;
		
		internal UndoManagerGroup(UndoManagerGroup aParent)
		{
			this.parent = aParent;
		}
		
		/// <summary>
		/// Parent group
		/// </summary>
		internal UndoManagerGroup Parent {
			get {
				return parent;
			}
		}
		
		/// <summary>
		/// Undoes the edits in this group
		/// </summary>
		/// <returns>whether the undo was successful.
		/// If undo incompleted; the action list is unchanged and retains only the uninvoked actions</returns>
		/// <exception cref="UndoException"></exception>
		internal bool Undo()
		{
			if (edits == null) {
				return true;
			}
			int pos = edits.Count;
			while (pos-- > 0) {
				if (!((UndoAction)edits[pos]).Invoke()) {
					return false;
				} else {
					edits.RemoveAt(pos);
				}
			}
			return true;
		}
		
		/// <summary>
		/// Name of the action
		/// </summary>
		public string Name {
			get {
				return name;
			}
			internal set {
				name = value;
			}
		}
		
		/// <summary>
		/// Tags for the edits in this group
		/// </summary>
		public IList<object> Tags {
			get {
				if (tags == null) {
					// Returns a fresh empty array rather than null, so callers can enumerate a
					// group that never received an edit.
					return new object[0];
				} else {
					return tags.AsReadOnly();
				}
			}
		}
		
		internal int Count {
			get {
				return edits == null ? 0 : edits.Count;
			}
		}
		
		/// <summary>
		/// Enumerates the tags for this group without repetitions
		/// </summary>
		public IEnumerable<object> UniqueTags {
			get {
				if (tags != null && tags.Count > 0) {
					Set<object> set;
					bool containsNull = false;
					
					// Null cannot go into the set, so it is tracked apart and yielded once before
					// the other tags.
					set = new Set<object>();
					foreach (object o in tags) {
						if (o == null) {
							containsNull = true;
						} else {
							set.Add(o);
						}
					}
					if (containsNull) {
						yield return null;
					}
					foreach (object o in set) {
						yield return o;
					}
				}
			}
		}
		
		/// <summary>
		/// Grouping level of this edit.
		/// </summary>
		internal int GroupingLevel {
			get {
				if (parent == null) {
					return 1;
				} else {
					return 1 + parent.GroupingLevel;
				}
			}
		}
		
		/// <summary>
		/// Remove all edits that contain the specified tag
		/// </summary>
		internal void Remove(object tag)
		{
			// Tag removal also reaches every enclosing group still being recorded, not only this
			// one.
			if (parent != null) {
				parent.Remove(tag);
			}
			if (edits == null) {
				return;
			}
			int pos = edits.Count;
			while (pos-- > 0) {
				// The tags list runs parallel to the edits list, so both are removed at the same
				// index to keep them aligned.
				if (object.Equals(tags[pos], tag)) {
					edits.RemoveAt(pos);
					tags.RemoveAt(pos);
				}
			}
			// A group left empty goes back to null lists, so Count reads zero and Undo returns
			// true at once.
			if (edits.Count == 0) {
				edits = null;
				tags = null;
			}
		}
		
		/// <summary>
		/// Add the specified group to this group
		/// </summary>
		internal void Add(UndoManagerGroup umg)
		{
			if (umg == null || umg.edits == null || umg.edits.Count == 0) {
				return;
			}
			
			if (edits == null) {
				edits = new List<UndoAction>();
				tags = new List<object>();
			}
			
			// Tags are appended in the same order as edits, keeping the index pairing between the
			// two lists.
			edits.AddRange(umg.edits);
			tags.AddRange(umg.tags);
		}

		/// <summary>
		/// Add the specified action to this group
		/// </summary>
		internal void Add(object tag, UndoAction edit)
		{
			if (edits == null) {
				edits = new List<UndoAction>();
				tags = new List<object>();
			}
			
			edits.Add(edit);
			tags.Add(tag);
		}
		
		/// <summary>
		/// Free extra memory used by this undo group
		/// </summary>
		internal void Trim()
		{
			if (edits != null) {
				edits.TrimExcess();
				tags.TrimExcess();
			}
		}
	}
	
	/// <summary>
	/// An exception that can be thrown by undo operations.
	/// </summary>
	[Serializable()]
	public class UndoException: SystemException
	{
		public UndoException() {}
		
		public UndoException(string msg): base(msg) {}
		
		public UndoException(string message, Exception innerException) : base(message, innerException) {}
		
		protected UndoException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {}
	}
	
	/// <summary>
	/// UndoManager is an object than can record actions and then undo them.
	///
	/// Actions are organized in action groups.
	///
	/// Undo actions are represented as lambda expressions. The expression should capture the delta between the current and
	/// next state.
	/// </summary>
	[Serializable()]
	public class UndoManager
	{
		List<UndoManagerGroup> done = new List<UndoManagerGroup>();
		List<UndoManagerGroup> undone = new List<UndoManagerGroup>();
		
		[NonSerialized()]
		ReversedReadOnlyList<UndoManagerGroup> userDone;
		
		[NonSerialized()]
		ReversedReadOnlyList<UndoManagerGroup> userUndone;
		
		[NonSerialized()]
		Status status;
		
		[NonSerialized()]
		UndoManagerGroup currentGroup;
		
		int maxEvent = -1;

		int registrationEnabled;
		
		/// <summary>
		/// Begins a new group of undo-edits
		/// </summary>
		public void BeginGroup()
		{
			BeginGroup(null);
		}

		/// <summary>
		/// Begins a new group of undo-edits
		/// </summary>
		public void BeginGroup(string name)
		{
			if (!RegistrationEnabled) {
				return;
			}
			// Nested groups form a chain through Parent; the new group becomes the top and the old
			// top its parent.
			currentGroup = new UndoManagerGroup(currentGroup);
			currentGroup.Name = name;
		}

		/// <summary>
		/// Ends a group of undo-edits
		/// </summary>
		public void EndGroup()
		{
			if (!RegistrationEnabled) {
				return;
			}
			if (currentGroup == null)
				throw new InvalidOperationException();
			
			UndoManagerGroup thisGroup = currentGroup;
			thisGroup.Trim();
			currentGroup = thisGroup.Parent;
			
			// A nested group folds its edits into the enclosing group and never reaches either
			// stack directly.
			if (currentGroup != null) {
				currentGroup.Add(thisGroup);
				return;
			}
			
			if (thisGroup.Count == 0) {
				// don't actually add the action to the list if it had no edits.
				return;
			}
			
			// normal case: end the group and add it to the stack
			switch (status) {
				// A fresh edit outside undo or redo makes the redo stack stale, so it is cleared
				// before the group is pushed.
				case Status.None:
					undone.Clear();
					done.Add(thisGroup);
					break;
				// Actions recorded while undoing are the inverse of the undone group, so they
				// become its redo entry.
				case Status.Undoing:
					undone.Add(thisGroup);
					break;
				case Status.Redoing:
					done.Add(thisGroup);
					break;
			}
			
			CullOld();
			
			OnChanged();
		}
		
		/// <summary>
		/// Gets a value indicating whether an undo operation is in progress
		/// </summary>
		/// <returns>true if an undo function is in progress; otherwsie false.</returns>
		public bool IsUndoing {
			get {
				return status == Status.Undoing;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether a redo operation is in progress
		/// </summary>
		/// <returns>true if a redo operation is in progress; otherwise false.</returns>
		public bool IsRedoing {
			get {
				return status == Status.Redoing;
			}
		}
		
		/// <summary>
		/// Undoes some actions in the stack
		/// </summary>
		public bool Undo()
		{
			if (currentGroup != null)
				throw new InvalidOperationException();
			
			if (done.Count == 0) {
				return true;
			}
			
			// From here on, every group ended by the undo actions is routed to the undone stack.
			status = Status.Undoing;
			UndoManagerGroup group = done[done.Count - 1];
			done.RemoveAt(done.Count - 1);
			
			try {
				// Opens a group to collect the inverse actions that the undo actions record while
				// they run.
				BeginGroup(group.Name);
				if (!group.Undo()) {
					// The inverse actions recorded so far are folded into one group so they can be
					// replayed together.
					UndoManagerGroup failedUndoAction = Flatten(currentGroup);
					currentGroup = null; // erase the failed partial undo
					
					// redo everything that was undone:
					BeginGroup(failedUndoAction.Name);
					// A failure while rolling back leaves the document state unknown; the
					// exception reaches the catch below, which clears all history.
					if (!failedUndoAction.Undo())
						throw new UndoException();
					
					// move anything that could not be undone back onto the done stack
					// (so that the user can try to fix the problem and undo again)
					group.Add(Flatten(currentGroup));
					done.Add(group);
					return false;
				} else {
					// regular undo/redo ended
					EndGroup();
					OnChanged();
					return true;
				}
			} catch {
				// After an exception no history can be trusted, so both stacks are dropped before
				// rethrowing.
				this.Clear();
				throw;
			} finally {
				// Always resets recording state, including on the early return after a failed
				// undo.
				currentGroup = null;
				status = Status.None;
			}
		}
		
		/// <summary>
		/// Flattens the group stack - erases all grouping on the top level of the stack.
		/// </summary>
		static UndoManagerGroup Flatten(UndoManagerGroup gr)
		{
			if (gr == null)
				return new UndoManagerGroup(null);
			while (gr.Parent != null) {
				// Each level is merged into its parent up to the root, and the root with all edits
				// is returned.
				gr.Parent.Add(gr);
				gr = gr.Parent;
			}
			
			return gr;
		}
		
		/// <summary>
		/// Redoes some actions in the stack.
		/// </summary>
		public bool Redo()
		{
			if (currentGroup != null)
				throw new InvalidOperationException();
			
			if (undone.Count == 0) {
				return true;
			}
			
			// Redo runs the stored actions the same way as Undo; what they record goes to the done
			// stack through EndGroup.
			status = Status.Redoing;
			UndoManagerGroup group = undone[undone.Count - 1];
			undone.RemoveAt(undone.Count - 1);
			
			try {
				BeginGroup(group.Name);
				if (!group.Undo()) {
					UndoManagerGroup failedRedoAction = Flatten(currentGroup);
					currentGroup = null; // erase the failed partial undo
					
					// undo everything that was redone:
					BeginGroup(failedRedoAction.Name);
					if (!failedRedoAction.Undo())
						throw new UndoException();
					
					// move anything that could not be redone back onto the undone stack
					// (so that the user can fix the problem and redo again)
					group.Add(Flatten(currentGroup));
					undone.Add(group);
					return false;
				} else {
					// regular undo/redo ended
					EndGroup();
					OnChanged();
					return true;
				}
			} catch {
				this.Clear();
				throw;
			} finally {
				currentGroup = null;
				status = Status.None;
			}
		}
	
		/// <summary>
		/// Gets a value indicating whether registration is enabled.
		/// If registration is disable, <see cref="BeginGroup()"/> and <see cref="EndGroup()"/>
		/// do nothing.
		/// </summary>
		public bool RegistrationEnabled {
			get {
				// A counter rather than a flag, so nested disable calls need a matching number of
				// enable calls; zero means enabled.
				return registrationEnabled == 0;
			}
		}
		
		/// <summary>
		/// Disables registration and causes any BeginGroup calls to be ignored.
		/// </summary>
		/// <remarks>
		/// This method can be called multiple times, each must be matched with <see cref="EndDisableRegistration()"/>.
		/// </remarks>
		public void BeginDisableRegistration()
		{
			registrationEnabled++;
		}
		
		/// <summary>
		/// Enable registration after a call to <see cref="BeginDisableRegistration()"/>.
		/// </summary>
		/// <remarks>
		/// If multiple calls to BeginDisableRegistration exist, this method must be matched
		/// with the same number of calls to EndDisableRegistration to re-enable registration.
		/// </remarks>
		public void EndDisableRegistration()
		{
			if (registrationEnabled == 0)
				throw new InvalidOperationException();
			registrationEnabled--;
		}
		
		/// <summary>
		/// Adds an undo action.
		/// </summary>
		/// <param name="tag">
		/// A tag used to identify the edit by the application. Tag can be null.
		/// The tag may be used by the application to clear all edits associated with a certain
		/// object (e.g. when that object is deleted)
		/// </param>
		/// <param name="undo">The code to undo the action.</param>
		public void Add(object tag, UndoAction undo)
		{
			if (!RegistrationEnabled) {
				return;
			}
			if (currentGroup == null)
				throw new InvalidOperationException();
			// This records a one-edit group that is nested in the open group and folded into it
			// when ended.
			Add(null, tag, undo);
		}

		public void Add(object tag, SimpleAction undo)
		{
			if (!RegistrationEnabled) {
				return;
			}
			if (currentGroup == null)
				throw new InvalidOperationException();
			Add(null, tag, undo);
		}

		/// <summary>
		/// Adds and closes an undo action.
		/// </summary>
		/// <param name="tag">
		/// A tag used to identify the edit by the application. Tag can be null.
		/// </param>
		/// <param name="undo">The code to undo the action.</param>
		public void Add(string actionName, object tag, UndoAction undo)
		{
			if (!RegistrationEnabled) {
				return;
			}
			if (undo == null)
				throw new ArgumentNullException("undo");
			BeginGroup(actionName);
			currentGroup.Add(tag, undo);
			EndGroup();
		}
		
		public void Add(string actionName, object tag, SimpleAction undo)
		{
			if (!RegistrationEnabled) {
				return;
			}
			if (undo == null)
				throw new ArgumentNullException("undo");
			BeginGroup(actionName);
			// The wrapper reports success whenever the action returns normally; failure is
			// signalled only by throwing.
			currentGroup.Add(tag, delegate() {
			                 	undo();
			                 	return true;
			                 });
			EndGroup();
		}

		/// <summary>
		/// Clears all undo groups.
		/// </summary>
		public void Clear()
		{
			currentGroup = null;
			done.Clear();
			undone.Clear();
			currentGroup = null;
			OnChanged();
		}
	
		/// <summary>
		/// Clears all undo groups containing tag.
		/// </summary>
		public void Clear(object tag)
		{
			// Any group being recorded is discarded, because its edits may refer to the removed
			// tag.
			currentGroup = null;
			
			int pos = done.Count;
			while (pos-- > 0) {
				done[pos].Remove(tag);
				// Groups left without edits are dropped so that undo never pops an empty entry.
				if (done[pos].Count == 0) {
					done.RemoveAt(pos);
				}
			}

			pos = undone.Count;
			while (pos-- > 0) {
				undone[pos].Remove(tag);
				if (undone[pos].Count == 0) {
					undone.RemoveAt(pos);
				}
			}

			OnChanged();
		}
		
		public int MaximumCount {
			get {
				return maxEvent;
			}
			set {
				// -1 means no limit; 0 keeps no history at all.
				if (value < -1)
					throw new ArgumentOutOfRangeException("value");
				if (maxEvent != value) {
					maxEvent = value;
					CullOld();
					// Only this case raises Changed here, even though smaller positive limits may
					// also drop entries.
					if (maxEvent == 0) {
						OnChanged();
					}
				}
			}
		}

		/// <summary>
		/// Deletes some old undo events.
		/// </summary>
		void CullOld()
		{
			if (maxEvent == -1)
				return;
			if (maxEvent < done.Count) {
				// The oldest entries sit at index 0, so the excess is removed from the front; with
				// limit 3 and 5 entries, indices 0 and 1 go.
				done.RemoveRange(0, done.Count - maxEvent);
			}
			if (maxEvent < undone.Count) {
				undone.RemoveRange(0, undone.Count - maxEvent);
			}
		}
		
		public void UndoNestedGroup()
		{
			if (currentGroup == null)
				throw new InvalidOperationException();

			// Runs the undo actions of the group being recorded, then restores that group's parent
			// as the current group.
			UndoManagerGroup subGroup = currentGroup;
			Status oldStatus = status;
			currentGroup = null;
			try {
				BeginGroup(subGroup.Name);
				// A nested undo cannot partly roll back, so a failed action is raised as an
				// exception and all history is cleared.
				if (!subGroup.Undo())
					throw new UndoException();
			} catch {
				this.Clear();
				throw;
			} finally {
				currentGroup = subGroup.Parent;
				status = oldStatus;
			}
		}
		
		public int GroupingLevel {
			get {
				if (currentGroup == null) {
					return 0;
				} else {
					return currentGroup.GroupingLevel;
				}
			}
		}
		
		public ReversedReadOnlyList<UndoManagerGroup> Undos {
			get {
				if (userDone == null) {
					// Created lazily and not serialized, so a deserialized manager rebuilds the
					// view over its own done list.
					userDone = new ReversedReadOnlyList<UndoManagerGroup>(this.done);
				}
				return userDone;
			}
		}
		
		public ReversedReadOnlyList<UndoManagerGroup> Redos {
			get {
				if (userUndone == null) {
					userUndone = new ReversedReadOnlyList<UndoManagerGroup>(this.undone);
				}
				return userUndone;
			}
		}
		
		enum Status {
			None,
			Undoing,
			Redoing
		}
		
		protected virtual void OnChanged()
		{
			if (this.Changed != null) {
				this.Changed(this, EventArgs.Empty);
			}
		}
		
		public event EventHandler Changed;
	}
}
