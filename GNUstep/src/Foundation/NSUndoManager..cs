namespace GNUstep.Foundation 
{
    /// <summary>
    /// Wrapper for the native NSUndoManager class.
    /// </summary>
    public class NSUndoManager: NSObject
	{
        private static unsafe id NCreateInstance (objc_object* oid)
        {
            return new NSUndoManager(oid);
        }

        /// <summary>
        /// The class is looked up by name only while _pclass is null; the factory is registered at
        /// the same moment.
        /// </summary>
        public static unsafe Class ObjectiveCClass
        {
            get 
            {
                if (_pclass == null)
                {
                    _pclass = GNUstep.Foundation.Class.GetClass("NSUndoManager");
                    _pclass.idCreator = new IdCreator(NCreateInstance);
                }
                return _pclass;
            }
        }

        public override Class Class()
        {
            return (Class)NSUndoManager.ObjectiveCClass;
        }

        internal unsafe NSUndoManager (objc_object *oid) : base(oid)
        {
        }

        public NSUndoManager () {}
        
		private static Class _pclass = null;

		/// <summary>Actions registered in one group, undone together, last first.</summary>
		class Group : System.Collections.Generic.List<System.Action>
		{
			public NSString name = new NSString ("");
			public void Run () { for (int i = Count - 1; i >= 0; i--) this [i] (); }
		}

		readonly System.Collections.Generic.List<Group> undoStack = new System.Collections.Generic.List<Group> (), redoStack = new System.Collections.Generic.List<Group> (), open = new System.Collections.Generic.List<Group> ();
		bool undoing, redoing;
		int disabled;

		public void BeginUndoGrouping ()
		{
			open.Add (new Group ());
		}

		/// <summary>A closed inner group becomes one action of its parent; a closed top group goes on the undo stack, or on the redo stack while undoing.</summary>
		public void EndUndoGrouping ()
		{
			if (open.Count == 0)
				throw NSException.Raise ("NSInternalInconsistencyException", "endUndoGrouping without beginUndoGrouping");
			Group g = open [open.Count - 1];
			open.RemoveAt (open.Count - 1);
			if (g.Count == 0)
				return;
			if (open.Count > 0)
				open [open.Count - 1].Add (g.Run);
			else
				(undoing ? redoStack : undoStack).Add (g);
		}

		public int GroupingLevel ()
		{
			return open.Count;
		}

		/// <summary>Records an action; outside any group it opens one, as grouping by event does. A new action clears what could be redone.</summary>
		public void RegisterUndo (System.Action undo)
		{
			if (disabled > 0)
				return;
			if (open.Count == 0)
				BeginUndoGrouping ();
			open [open.Count - 1].Add (undo);
			if (!undoing && !redoing)
				redoStack.Clear ();
		}

		/// <summary>Undoing sends target the message selector (e.g. "setName:") with anObject.</summary>
		public void RegisterUndoWithTargetSelectorObject (id target, string selector, id anObject)
		{
			string name = char.ToUpper (selector [0]) + selector.Substring (1).Replace (":", "");
			RegisterUndo (() => target.GetType ().GetMethod (name).Invoke (target, new object[] { anObject }));
		}

		public void DisableUndoRegistration ()
		{
			disabled++;
		}

		public void EnableUndoRegistration ()
		{
			disabled--;
		}

		public bool IsUndoing ()
		{
			return undoing;
		}

		public bool IsRedoing ()
		{
			return redoing;
		}

		public bool CanUndo ()
		{
			return undoStack.Count > 0 || open.Count > 0 && open [0].Count > 0;
		}

		public bool CanRedo ()
		{
			return redoStack.Count > 0;
		}

		/// <summary>Closes the open top group, then undoes the last group as one.</summary>
		public void Undo ()
		{
			if (open.Count == 1)
				EndUndoGrouping ();
			if (open.Count > 0 || undoStack.Count == 0)
				return;
			Group g = undoStack [undoStack.Count - 1];
			undoStack.RemoveAt (undoStack.Count - 1);
			undoing = true;
			try {
				Replay (g);
			} finally {
				undoing = false;
			}
		}

		public void Redo ()
		{
			if (open.Count > 0 || redoStack.Count == 0)
				return;
			Group g = redoStack [redoStack.Count - 1];
			redoStack.RemoveAt (redoStack.Count - 1);
			redoing = true;
			try {
				Replay (g);
			} finally {
				redoing = false;
			}
		}

		/// <summary>Runs a group inside a new one that collects the opposite actions under the same name.</summary>
		void Replay (Group g)
		{
			BeginUndoGrouping ();
			open [0].name = g.name;
			g.Run ();
			EndUndoGrouping ();
		}

		public void RemoveAllActions ()
		{
			undoStack.Clear ();
			redoStack.Clear ();
			disabled = 0;
		}

		/// <summary>Names the group being recorded, or else the last one recorded.</summary>
		public void SetActionName (NSString actionName)
		{
			Group g = open.Count > 0 ? open [0] : undoStack.Count > 0 ? undoStack [undoStack.Count - 1] : null;
			if (g != null)
				g.name = actionName;
		}

		public NSString UndoActionName ()
		{
			return undoStack.Count > 0 ? undoStack [undoStack.Count - 1].name : new NSString ("");
		}

		public NSString RedoActionName ()
		{
			return redoStack.Count > 0 ? redoStack [redoStack.Count - 1].name : new NSString ("");
		}
	}
}
