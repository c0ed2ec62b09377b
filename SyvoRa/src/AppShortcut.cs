/*
 * Maps fixed function keys and Ctrl or Ctrl+Shift combinations to actions on an IUIContext.
 * HandleKey compares an incoming key against each binding property and either calls the matching
 * context method or flips a window's visibility or a mode flag. The binding properties can also be
 * passed to ShortcutToString to get their display text. No state is kept; every binding is
 * computed on each read.
 */
using System;
using System.Windows.Forms;

namespace SyvoRa {
	/// <summary>
	/// Provides Shortcut Keys for the app.
	/// </summary>
	public static class AppShortcut {

        /// <summary>
        /// Dispatch the key.
        /// </summary>
        /// <returns>True if key handled</returns>
        public static bool HandleKey(IUIContext context, Keys key) {
            // A null context throws before any key is compared, even for a key that would
            // otherwise return false.
            if (context == null)
                throw new ArgumentNullException("context");

            // Each test compares the whole Keys value with its modifiers, so Ctrl+Shift+S reaches
            // only SaveDocumentAs and Ctrl+S only SaveDocument. No two bindings share a value, so
            // the order of the tests does not change which one matches.
            if (key == KeyHelp) {
                context.ShowHelp();
                return true;
            }
            if (key == KeyNavigatorWindow) {
                // Window keys toggle: the current Visible value is read and its negation written
                // back, so pressing F5 twice restores the navigator window's original state.
                context.NavigatorWindow.Visible = !context.NavigatorWindow.Visible;
                return true;
            }
            if (key == KeyTextWindow) {
                context.TextWindow.Visible = !context.TextWindow.Visible;
                return true;
            }
            if (key == KeyOutlineWindow) {
                context.OutlineWindow.Visible = !context.OutlineWindow.Visible;
                return true;
            }
            if (key == KeyToolWindow) {
                context.ToolWindow.Visible = !context.ToolWindow.Visible;
                return true;
            }
            if (key == KeyGraphicLibraryWindow) {
                context.ImagesWindow.Visible = !context.ImagesWindow.Visible;
                return true;
            }
            if (key == KeyFullscreen) {
                // Mode keys use the same read-and-negate toggle on the context's flags rather than
                // setting a fixed value.
                context.FullscreenMode = !context.FullscreenMode;
                return true;
            }
            if (key == KeyRapidFireMode) {
                context.RapidFireMode = !context.RapidFireMode;
                return true;
            }

            if (key == KeyFindAgain) {
                context.FindAgain();
                return true;
            }
            if (key == KeyFind) {
                context.Find();
                return true;
            }

            if (key == NewDocument) {
                context.NewDocument();
                return true;
            }
            if (key == OpenDocument) {
                context.OpenDocument();
                return true;
            }
            if (key == SaveDocument) {
                context.Save();
                return true;
            }
            if (key == SaveDocumentAs) {
                context.SaveAs();
                return true;
            }
            if (key == Print) {
                context.Print();
                return true;
            }
            if (key == PrintPreview) {
                context.PrintPreview();
                return true;
            }
            if (key == CloseActiveMap) {
                context.CloseActiveMap();
                return true;
            }

            // Any unbound key, for example F2, F7 or F4 without Ctrl, returns false so the caller
            // can go on processing it.
            return false;
        }


        public static Keys KeyHelp {
			get {
				return Keys.F1;
			}
		}
        public static Keys KeyNavigatorWindow {
            get {
                return Keys.F5;
            }
        }
        public static Keys KeyTextWindow {
            get {
                return Keys.F6;
            }
        }
        public static Keys KeyOutlineWindow {
            get {
                return Keys.F8;
            }
        }
        public static Keys KeyToolWindow {
            get {
                return Keys.F9;
            }
        }
        public static Keys KeyGraphicLibraryWindow {
            get {
                return Keys.F10;
            }
        }
        public static Keys KeyFullscreen {
            get {
                return Keys.F11;
            }
        }
        public static Keys KeyRapidFireMode {
            get {
                return Keys.F12;
            }
        }

        public static Keys KeyFindAgain {
            get {
                return Keys.F3;
            }
        }
        public static Keys KeyFind {
            get {
                // Combinations are formed by OR-ing a key code with modifier flags. The result is
                // the same value HandleKey receives for that key pressed with those modifiers.
                return Keys.F | Keys.Control;
            }
        }


        public static Keys NewDocument {
            get {
                return Keys.N | Keys.Control;
            }
        }
        public static Keys OpenDocument {
            get {
                return Keys.O | Keys.Control;
            }
        }
        public static Keys SaveDocument {
            get {
                return Keys.S | Keys.Control;
            }
        }
        public static Keys SaveDocumentAs {
            get {
                return Keys.S | Keys.Shift | Keys.Control;
            }
        }
        public static Keys Print {
            get {
                return Keys.P | Keys.Control;
            }
        }
        public static Keys PrintPreview {
            get {
                return Keys.P | Keys.Shift | Keys.Control;
            }
        }

        public static Keys CloseActiveMap {
            get {
                return Keys.F4 | Keys.Control;
            }
        }

        /// <summary>
        /// Produces display text for a binding through KeysConverter, with one cosmetic change to
        /// its output.
        /// </summary>
        public static string ShortcutToString(Keys key) {
            // Keys.None gives an empty string instead of the converter's text for it.
            if (key == Keys.None) {
                return "";

            }
            KeysConverter conv = new KeysConverter();
            string s = conv.ConvertToString(key);
            // Only the first "Oem" is cut out, so "Ctrl+OemPeriod" becomes "Ctrl+Period". A second
            // occurrence would remain.
            if (s.Contains("Oem")) {
                int i = s.IndexOf("Oem");
                s = s.Substring(0, i) + s.Substring(i + 3);
            }
            return s;
        }

    }
}
