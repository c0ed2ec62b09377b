using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using GNUstep.Foundation;
using MineTro.Datas;
using ZendeRel.Controls;

namespace SyvoRa.Panels
{
	/// <summary>
	/// Base of the ribbon tabs: follows the context's map and document (OnMapChanged) and the
	/// selection of that map (OnSelectionChanged), and shows setting panels in its popups.
	/// </summary>
	public class DocumentRibbonPanel : RibbonPanel
	{
		IUIContext _context;

		public IUIContext Context
		{
			get { return _context; }
			set
			{
				if (_context == value)
					return;
				if (_context != null)
				{
					_context.CurrentMapChanged -= HMapChanged;
					_context.DocumentChanged -= HMapChanged;
				}
				_context = value;
				if (_context != null)
				{
					_context.CurrentMapChanged += HMapChanged;
					_context.DocumentChanged += HMapChanged;
				}
				OnMapChanged();
			}
		}

		public NMMap Map
		{
			get { return _context == null ? null : _context.GetCurrentMap(); }
		}

		public NMMapsDoc MapsDoc
		{
			get { return _context == null ? null : _context.GetMapsDocument(); }
		}

		void HMapChanged(object sender, EventArgs e)
		{
			OnMapChanged();
		}

		/// <summary>
		/// A new map brings its own selection, so the selection state is refreshed too.
		/// </summary>
		protected virtual void OnMapChanged()
		{
			OnSelectionChanged();
		}

		protected virtual void OnSelectionChanged()
		{
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (!DesignMode)
			{
				RegisterGNUstep();
				// A tab shown for the first time missed the selection changes made before.
				OnSelectionChanged();
			}
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);
			if (!DesignMode)
				UnregisterGNUstep();
		}

		protected virtual void RegisterGNUstep()
		{
			MineTro.GUI.ObjectiveCBridge.Observers["SelectedGraphicsChangedNotification"] += NSelectionChanged;
		}

		protected virtual void UnregisterGNUstep()
		{
			MineTro.GUI.ObjectiveCBridge.Observers["SelectedGraphicsChangedNotification"] -= NSelectionChanged;
		}

		void NSelectionChanged(NSNotification n)
		{
			object obj = n.Object();
			if (obj != null && (obj == (object)Map || obj == (object)MapsDoc))
				OnSelectionChanged();
		}

		/// <summary>
		/// Adds a titled bar of items right of the bars added before it.
		/// </summary>
		protected RibbonBar AddBar(string title, params BaseItem[] items)
		{
			RibbonBar bar = new RibbonBar();
			bar.Text = title;
			bar.Style = eDotNetBarStyle.Office2007;
			bar.Items.AddRange(items);
			Controls.Add(bar);
			bar.BringToFront();
			return bar;
		}

		/// <summary>
		/// Puts the panel into the popup, sized to it (its laid-out size: docked panels have no useful
		/// preferred size); the panel's WorkDone closes the popup.
		/// </summary>
		protected void SetupPopupPanel(Control popupContainer, BasePanel panel)
		{
			popupContainer.Controls.Add(panel);
			popupContainer.ClientSize = panel.Size;
			panel.WorkDone += delegate { PopupManager.Shared.Popdown(popupContainer); };
		}
	}
}
