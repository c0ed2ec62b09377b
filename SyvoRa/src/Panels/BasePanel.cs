using System;
using System.Drawing;
using System.Windows.Forms;
using MineTro.Datas;
using ZendeRel;
using ZendeRel.Controls;

namespace SyvoRa.Panels
{
	/// <summary>
	/// Base empty panel.
	/// </summary>
	public class BasePanel : UserControl
	{
		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
		#endregion

		/// <summary>
		/// This stays null when the parameterless constructor is used. The helpers below then
		/// return null or false, and SetStatus does nothing.
		/// </summary>
		private IUIContext _context;
		/// <summary>
		/// Default constructor. Context is null.
		/// </summary>
		public BasePanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Unlike the context constructor, this uses a fixed color and leaves AutoSize off.
			BackColor = Color.AliceBlue; 
			BorderStyle = BorderStyle.FixedSingle;
		}
		

		/// <summary>
		/// The panel is bound to
		/// a shared context.
		/// </summary>
		public BasePanel(IUIContext context)
		{
			InitializeComponent();
			_context = context;
			BackColor = ControlUserSettings.Instance.DefaultContainerBackgroundColor;
			BorderStyle = BorderStyle.FixedSingle;
			AutoSize = true;
		}

		/// <summary>
		/// Escape asks PopupManager to close this panel. Returning true keeps the key from being
		/// processed further.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if(keyData == Keys.Escape)
			{
				PopupManager.Shared.Popdown(this);
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}
		
		/// <summary>
		/// Subscribing is tied to the window handle and undone in OnHandleDestroyed. If the handle
		/// is recreated, OnSet runs again. Designer instances never subscribe.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if(!DesignMode)
			{
				RegisterGNUstep();
				OnSet();
			}
		}
		
		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);
			if(!DesignMode)
			{
				UnregisterGNUstep();
			}
		}
		
		protected virtual void RegisterGNUstep()
		{
			MineTro.GUI.ObjectiveCBridge.Observers["SelectedGraphicsChangedNotification"] += NSelectionChanged;
		}
		
		protected virtual void UnregisterGNUstep()
		{
			MineTro.GUI.ObjectiveCBridge.Observers["SelectedGraphicsChangedNotification"] -= NSelectionChanged;
		}
		
		private void NSelectionChanged(GNUstep.Foundation.NSNotification n)
		{
			GNUstep.Foundation.id obj = n.Object();
			// The casts to object make these reference comparisons. Notifications with no object,
			// or for another map or document, are ignored.
			if((object)obj != null
			   && ((object)obj == (object)GetMap() || (object)obj == (object)GetMapsDoc()))
				OnSelectionChanged();
		}
		
		public IUIContext Context
		{
			get 
			{
				return _context; 
			}
		}
		
		protected void SetStatus(string message)
		{
			if(_context != null)
				_context.SetStatus(message);
		}

		protected NMMap GetMap()
		{
			if(_context != null)
				return _context.GetCurrentMap();
			return null;
		}
		
		protected NMMapsDoc GetMapsDoc()
		{
			if(_context != null)
				return _context.GetMapsDocument();
			return null;
		}
		
		protected bool IsMapNotNull()
		{
			return _context != null && _context.GetCurrentMap() != null;
		}
		
		protected bool IsMapDocNotNull()
		{
			return _context != null && _context.GetMapsDocument() != null;
		}
		
		public virtual void OnSet()
		{
		}
		
		protected virtual void OnSelectionChanged()
		{
		}
		
		/// <summary>
		/// This is used whenever the panel's contents are changed, and require a redraw
		/// </summary>
		protected virtual void OnWorkDone()
		{
			// With no subscribers this does nothing.
			if(WorkDone != null)
			{
				WorkDone(this, EventArgs.Empty);
			}
		}
		
		public event EventHandler WorkDone;
	}
}
