/*
 * Holds the key bindings of the map view as one shared instance. It is loaded from a settings file
 * on first use, or created with the built-in defaults when none can be loaded. It is written back
 * whenever a binding changes.
 */
using System.Windows.Forms;
using ZendeRel.Utils;

namespace MineTro.GUI
{
    /// <summary>
    /// The keys the map view reacts to. They start as the Windows preset of the keyboard
    /// preferences and are kept between runs (KeyController.xml, isolated storage).
    /// </summary>
    public class KeyController
    {
        const string FileName = "KeyController.xml";
        static KeyController shared;
        /// <summary>
        /// While true, setters change the field without writing the file; Shared clears it before
        /// handing the instance out.
        /// </summary>
        bool loading = true;
        Keys addBranch = Keys.Insert, addSibling = Keys.Return, addAttachedText = Keys.Control | Keys.Shift | Keys.A,
            autoArrange = Keys.Control | Keys.Oemplus, enterEdit = Keys.F2, leaveEdit = Keys.Return,
            cancelEdit = Keys.Escape, inverseMode = Keys.Space;

        public static KeyController Shared
        {
            get
            {
                lock (typeof(KeyController))
                {
                    if (shared == null && !SettingsWriter.TryLoad(FileName, out shared))
                        shared = new KeyController();
                    // Cleared on every access, whether the instance was loaded or newly created;
                    // from then on every setter saves.
                    shared.loading = false;
                    return shared;
                }
            }
        }

        void Set(ref Keys field, Keys value)
        {
            // Saves the whole instance, so one changed key rewrites the file with all bindings.
            field = value;
            if (!loading)
                SettingsWriter.Save(FileName, this);
        }

        public Keys AddBranchKey { get { return addBranch; } set { Set(ref addBranch, value); } }
        public Keys AddSiblingKey { get { return addSibling; } set { Set(ref addSibling, value); } }
        public Keys AddAttachedText { get { return addAttachedText; } set { Set(ref addAttachedText, value); } }
        public Keys AutoArrangeBranch { get { return autoArrange; } set { Set(ref autoArrange, value); } }
        public Keys EnterEditModeKey { get { return enterEdit; } set { Set(ref enterEdit, value); } }
        public Keys LeaveEditMode { get { return leaveEdit; } set { Set(ref leaveEdit, value); } }
        public Keys CancelEditMode { get { return cancelEdit; } set { Set(ref cancelEdit, value); } }
        public Keys InverseModeKey { get { return inverseMode; } set { Set(ref inverseMode, value); } }
    }
}
