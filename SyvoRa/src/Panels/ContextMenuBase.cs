/*
 * Keeps a bordered panel of ButtonXBase children that act as one choice group, with at most one
 * checked. ShowSubmenu checks the pressed button and pops the given BasePanel out to the right
 * over this control's display area. It subscribes to that panel's WorkDone, and the handler pops
 * this control's popup down.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MineTro.GUI;
using ZendeRel.Controls;

namespace SyvoRa.Panels
{
	public class ContextMenuBase : System.Windows.Forms.UserControl
	{
		private	IUIContext	_context;
		[DesignOnly( true )]
		public	ContextMenuBase()
		{
		}

		public	ContextMenuBase( IUIContext context )
		{
			BackColor = Color.AliceBlue;
			BorderStyle = BorderStyle.FixedSingle;
			_context = context;
		}
		
		public	IUIContext	Context
		{
			get
			{
				return _context;
			}
		}

		public	void	ShowSubmenu( ButtonXBase button, BasePanel p )
		{
			// Pressing a button that is already checked only unchecks it and opens no popup.
			if ( !button.Checked )
			{
				CheckButton( button );
				new PopupControl( p )
				{
					Font = Font,
					AutoScaleMode = AutoScaleMode.Font,
					ClientSize = p.Size,
					AnimationDirection = AnimationDirection.LeftRightTop,
					PopupSide = PopupSide.Right
				}.Popup( this, DisplayRectangle );
				p.WorkDone += new EventHandler( c_WorkDone );
			}
			else
			{
				button.Checked = false;
			}
		}

		protected	void	UnCheckAllButtons()
		{
			CheckButton( null );
		}

		private void c_WorkDone( object sender, EventArgs e )
		{
			if ( sender is BasePanel )
			{
				PopupManager.Shared.Popdown( this );
			}
		}

		protected	void CheckButton( ButtonXBase button )
		{
			ButtonXBase	iButton;
			foreach ( Control c in Controls )
			{
				if ( c is ButtonXBase )
				{
					iButton = c as ButtonXBase;
					// When button is null no child matches, so this unchecks every button, which
					// is how UnCheckAllButtons works.
					iButton.Checked = iButton == button;
				}
			}
		}

		virtual	public	void UpdateUI()
		{
			UnCheckAllButtons();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ContextMenuBase
			// 
			this.Name = "ContextMenuBase";
			this.ResumeLayout( false );

		}
		#endregion
	}
}
