/*
 * Edits an ordered list of outline numbering styles as a row of format buttons, followed by a
 * fixed button that appends a new one. Adding, removing or changing a button rebuilds the
 * OutlineFormat array from the buttons. Setting that array raises OutlineFormatChanged and then
 * recreates the buttons from it, and _isUpdating keeps that rebuild from feeding back into itself.
 * GetOutlineFormat and SetOutlineFormat convert the array to and from an NSArray of the fixed
 * names in NSOutlineFormat, with unknown values falling back to Numeric.
 */
using System;

using System.Windows.Forms;
using DevComponents.DotNetBar;

using System.Collections.Generic;
using SyvoRa.Properties;
using System.Linq;
using GNUstep.Foundation;

namespace SyvoRa.Panels
{
    public class OutlineFormatPanel : ItemPanel
	{
		/// <summary>
		/// Set only while UpdateUI swaps buttons, so the item added and removed events this causes
		/// are ignored instead of re-entering the setter.
		/// </summary>
		private bool _isUpdating = false;
		private EventHandler _outlineFormatChanged;
		private OutlineFormat[] _outlineFormat = null;

		/// <summary>
		/// Kept as the last item: format buttons are inserted just before it, and UpdateUI stops
		/// removing when it reaches it.
		/// </summary>
		private ButtonItem _mainButton = new ButtonItem();
		
		public OutlineFormatPanel()
		{
			this._mainButton.Image = Resources.ExpandOverlayImage;
			this.Items.Add(this._mainButton);
			this._mainButton.Click += new EventHandler(this._mainButton_Click);

			// Both events share one handler, so any insertion or removal of an item recomputes
			// OutlineFormat from the remaining buttons.
			this.ItemAdded += new EventHandler(this.OutlineFormatPanel_ItemsChanged);
			this.ItemRemoved += new DevComponents.DotNetBar.ItemControl.ItemRemovedEventHandler(this.OutlineFormatPanel_ItemsChanged);
		}

		/// <summary>
		/// Collects formats in item order, skipping the main button. ToArray yields a new array, so
		/// the setter always sees a change and rebuilds the buttons.
		/// </summary>
		private void OutlineFormatPanel_ItemsChanged(Object sender, EventArgs e)
		{
			if (this._isUpdating)
				return;

			List<OutlineFormat> newOutlineFormats = new List<OutlineFormat>();
			foreach (Object o in this.Items)
			{
				if (o is OutlineFormatButton)
				{
					newOutlineFormats.Add((o as OutlineFormatButton).OutlineFormat);
				}
			}
			this.OutlineFormat = newOutlineFormats.ToArray();
		}

		private void _mainButton_Click(object sender, EventArgs e)
		{
			OutlineFormatButton outlineFormatButton = new OutlineFormatButton();
			outlineFormatButton.DeleteClicked += new EventHandler(this.outlineFormatButton_DeleteClicked);
			outlineFormatButton.DeleteAllClicked += new EventHandler(this.outlineFormatButton_DeleteAllClicked);
			outlineFormatButton.OutlineFormatChanged += new EventHandler(this.OutlineFormatPanel_ItemsChanged);
			outlineFormatButton.AutoExpandOnClick = true;
			// Count - 1 puts the new button just before the main button, which keeps the main
			// button last.
			this.Items.Insert(this.Items.Count - 1, outlineFormatButton);
		}

		/// <summary>
		/// Leaves only the main button. With three format buttons plus the main one, the loop stops
		/// at two items and the final RemoveAt(0) takes the remaining format button.
		/// </summary>
		private void outlineFormatButton_DeleteAllClicked(Object sender, EventArgs e)
		{
			while (this.Items.Count > 2) // leave 2
			{
				this.Items.RemoveAt(0);
			}
			this.Items.RemoveAt(0);
		}

		/// <summary>
		/// The sender is the format button whose delete was clicked. Removing it leaves its format
		/// out of the recomputed array.
		/// </summary>
		private void outlineFormatButton_DeleteClicked(object sender, EventArgs e)
		{
			if (sender is ButtonItem)
			{
				this.Items.Remove(sender as ButtonItem);
			}
		}

		/// <summary>
		/// Replaces all format buttons with fresh ones built from OutlineFormat, wired the same way
		/// as in _mainButton_Click.
		/// </summary>
		private void UpdateUI()
		{
			this._isUpdating = true;
			try
			{
				// Format buttons always sit before the main button, so removing at index 0 until
				// the first item is something else clears exactly those buttons.
				while (this.Items[0] is OutlineFormatButton)
				{
					this.Items.RemoveAt(0);
				}

				foreach (OutlineFormat outlineFormat in this.OutlineFormat)
				{
					OutlineFormatButton outlineFormatButton = new OutlineFormatButton();
					outlineFormatButton.DeleteClicked += new EventHandler(this.outlineFormatButton_DeleteClicked);
					outlineFormatButton.DeleteAllClicked += new EventHandler(this.outlineFormatButton_DeleteAllClicked);
					outlineFormatButton.OutlineFormatChanged += new EventHandler(this.OutlineFormatPanel_ItemsChanged);
					outlineFormatButton.AutoExpandOnClick = true;
					outlineFormatButton.OutlineFormat = outlineFormat;
					this.Items.Insert(this.Items.Count - 1, outlineFormatButton);
				}

				this.Invalidate();
			}
			finally
			{
				// Reset in finally, so a failure during the rebuild does not leave later item
				// changes ignored.
				this._isUpdating = false;
			}
		}

		#region OutlineFormatChanged

		public event EventHandler OutlineFormatChanged
		{
			add { _outlineFormatChanged += value; }
			remove { _outlineFormatChanged -= value; }
		}

		#endregion

		#region OutlineFormat
		/// <summary>
		/// Entries follow the order of the format buttons in Items.
		/// </summary>
		public OutlineFormat[] OutlineFormat
		{
			get
			{
				return this._outlineFormat;
			}
			set
			{
				// Compared by reference. Assigning the same array instance does nothing, while any
				// new array, even one with equal contents, notifies listeners and rebuilds the
				// buttons.
				if (this._outlineFormat != value)
				{
					this._outlineFormat = value;
					// Listeners are notified before UpdateUI runs, so the old buttons are still in
					// place while they handle the event.
					if (this._outlineFormatChanged != null)
						this._outlineFormatChanged(this, EventArgs.Empty);
					this.UpdateUI();
				}
			}
		}
		#endregion
		#region GetOutlineFormat
		public NSArray GetOutlineFormat()
		{
			NSMutableArray array = new NSMutableArray();
			array.Init();
			// A null OutlineFormat is written as an empty array.
			foreach (OutlineFormat format in this.OutlineFormat ?? new OutlineFormat[0])
			{
                array.AddObject(GetNSStringForOutlineFormat(format));
			}
			return array;
		}
		#endregion
		#region SetOutlineFormat
		/// <summary>
		/// A null array gives an empty list, and null entries are skipped, so the result can be
		/// shorter than the input.
		/// </summary>
		public void SetOutlineFormat(NSArray array)
		{
			List<OutlineFormat> newOutlineFormat = new List<OutlineFormat>();
			if (array != null)
			{
                foreach (NSString str in array)
				{
                    if (str != null)
                    {
                        newOutlineFormat.Add(GetOutlineFormatFromNSString(str));
                    }
				}
			}
			this.OutlineFormat = newOutlineFormat.ToArray();
		}
        #endregion
        #region GetNSStringForOutlineFormat
        /// <summary>
        /// Any value outside the five named cases is written as Numeric, which matches the fallback
        /// used when reading.
        /// </summary>
        private NSString GetNSStringForOutlineFormat(OutlineFormat format)
        {
            switch (format)
            {
                case SyvoRa.Panels.OutlineFormat.FormatNumeric: return NSOutlineFormat.NS_FormatNumeric;
                case SyvoRa.Panels.OutlineFormat.FormatUpperCaseAlpha: return NSOutlineFormat.NS_FormatUpperCaseAlpha;
                case SyvoRa.Panels.OutlineFormat.FormatLowerCaseAlpha: return NSOutlineFormat.NS_FormatLowerCaseAlpha;
                case SyvoRa.Panels.OutlineFormat.FormatUpperCaseRoman: return NSOutlineFormat.NS_FormatUpperCaseRoman;
                case SyvoRa.Panels.OutlineFormat.FormatLowerCaseRoman: return NSOutlineFormat.NS_FormatLowerCaseRoman;
            }

            return NSOutlineFormat.NS_FormatNumeric;
        }
        #endregion
        #region GetOutlineFormatFromNSString
        private OutlineFormat GetOutlineFormatFromNSString(NSString format)
        {
            // Compared by value, so strings read back from a file map to their formats too. Any
            // other string becomes Numeric.
            if (format.IsEqualToString(NSOutlineFormat.NS_FormatLowerCaseAlpha)) return SyvoRa.Panels.OutlineFormat.FormatLowerCaseAlpha;
            if (format.IsEqualToString(NSOutlineFormat.NS_FormatLowerCaseRoman)) return SyvoRa.Panels.OutlineFormat.FormatLowerCaseRoman;
            if (format.IsEqualToString(NSOutlineFormat.NS_FormatUpperCaseAlpha)) return SyvoRa.Panels.OutlineFormat.FormatUpperCaseAlpha;
            if (format.IsEqualToString(NSOutlineFormat.NS_FormatUpperCaseRoman)) return SyvoRa.Panels.OutlineFormat.FormatUpperCaseRoman;

            return SyvoRa.Panels.OutlineFormat.FormatNumeric;
        }
		#endregion

	}
    /// <summary>
    /// Fixed names under which each outline format is stored in an NSArray. The same readonly
    /// instances are handed out on every write.
    /// </summary>
    public static class NSOutlineFormat
    {
        public readonly static NSString NS_FormatNumeric = new NSString("Numeric"); // 1 2 3 4 ...
        public readonly static NSString NS_FormatUpperCaseAlpha = new NSString("Upper case alpha"); // A B C D ...
        public readonly static NSString NS_FormatLowerCaseAlpha = new NSString("Lower case alpha");// a b c d ...
        public readonly static NSString NS_FormatUpperCaseRoman = new NSString("Upper case roman"); //I II III IV ...
        public readonly static NSString NS_FormatLowerCaseRoman = new NSString("Lower case roman"); //i ii iii iv ...
    }
}
