/*
 * Shows a document's layout assistance mode and three spacing values in editable controls, writes
 * user changes back through the document's setters, and re-lays out every map on request. Once the
 * handle is created, the panel subscribes to a mode-change notification shared by all documents
 * and fills its controls from the document. The subscription is removed when the handle is
 * destroyed. The three spacing handlers compare the control value with the stored one before
 * writing, so the reload does not write the same value again.
 */
using MineTro.GUI;
using ZendeRel.Controls;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SyvoRa.Panels
{
	/// <summary>
	/// Settings panel for the automatic layout mode and spacing values of the current document,
	/// with a button that re-lays out every map in it.
	/// </summary>
	public class DocumentLayoutPanel : BasePanel
	{
		/// <summary>
		/// Disposes the designer container only on explicit disposal, and always passes the call on
		/// to the base class.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the controls, applies the layout stored in the panel's resources, gives each
		/// track control its range and starting value, and attaches every handler; layout stays
		/// suspended until all nine controls are added.
		/// </summary>
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentLayoutPanel));
			this.buttonAutoArrangeMap = new System.Windows.Forms.Button();
			this.layoutControl = new LayoutModeControl();
			this.label1 = new System.Windows.Forms.Label();
			this.labelRepelDistance = new System.Windows.Forms.Label();
			this.labelSpaceBetweenChildren = new System.Windows.Forms.Label();
			this.labelFirstLevelSpacing = new System.Windows.Forms.Label();
			this.trackTextRepelDistance = new MineTro.GUI.TrackText();
			this.trackTextSpaceBetweenChildren = new MineTro.GUI.TrackText();
			this.trackTextFirstLevelSpacing = new MineTro.GUI.TrackText();
			this.SuspendLayout();
			//
			// buttonAutoArrangeMap
			//
			resources.ApplyResources(this.buttonAutoArrangeMap, "buttonAutoArrangeMap");
			this.buttonAutoArrangeMap.Name = "buttonAutoArrangeMap";
			this.buttonAutoArrangeMap.UseVisualStyleBackColor = true;
			this.buttonAutoArrangeMap.Click += new System.EventHandler(this.buttonAutoArrangeDocument_Click);
			//
			// layoutControl
			//
			resources.ApplyResources(this.layoutControl, "layoutControl");
			this.layoutControl.BackColor = System.Drawing.Color.Transparent;
			this.layoutControl.LayoutMode = MineTro.GUI.LAYOUT.LAYOUT_SPIRAL;
			this.layoutControl.Name = "layoutControl";
			this.layoutControl.LayoutModeChanged += new System.EventHandler<LayoutModeChangedEventArgs>(this.layoutControl_LayoutModeChanged);
			//
			// label1
			//
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			//
			// labelRepelDistance
			//
			resources.ApplyResources(this.labelRepelDistance, "labelRepelDistance");
			this.labelRepelDistance.Name = "labelRepelDistance";
			//
			// labelSpaceBetweenChildren
			//
			resources.ApplyResources(this.labelSpaceBetweenChildren, "labelSpaceBetweenChildren");
			this.labelSpaceBetweenChildren.Name = "labelSpaceBetweenChildren";
			//
			// labelFirstLevelSpacing
			//
			resources.ApplyResources(this.labelFirstLevelSpacing, "labelFirstLevelSpacing");
			this.labelFirstLevelSpacing.Name = "labelFirstLevelSpacing";
			//
			// trackTextRepelDistance
			//
			resources.ApplyResources(this.trackTextRepelDistance, "trackTextRepelDistance");
			this.trackTextRepelDistance.Maximum = new decimal(new int[] {
																		55,
																		0,
																		0,
																		0});
			this.trackTextRepelDistance.MaxMarkers = 5;
			this.trackTextRepelDistance.Minimum = new decimal(new int[] {
																	4,
																	0,
																	0,
																	0});
			this.trackTextRepelDistance.Name = "trackTextRepelDistance";
			this.trackTextRepelDistance.Precision = 0;
			this.trackTextRepelDistance.Value = new decimal(new int[] {
																	4,
																	0,
																	0,
																	0});
			this.trackTextRepelDistance.ValueChanged += new System.EventHandler(this.trackTextRepelDistance_ValueChanged);
			//
			// trackTextSpaceBetweenChildren
			//
			resources.ApplyResources(this.trackTextSpaceBetweenChildren, "trackTextSpaceBetweenChildren");
			this.trackTextSpaceBetweenChildren.Maximum = new decimal(new int[] {
																				135,
																				0,
																				0,
																				0});
			this.trackTextSpaceBetweenChildren.MaxMarkers = 5;
			this.trackTextSpaceBetweenChildren.Minimum = new decimal(new int[] {
																			25,
																			0,
																			0,
																			0});
			this.trackTextSpaceBetweenChildren.Name = "trackTextSpaceBetweenChildren";
			this.trackTextSpaceBetweenChildren.Precision = 0;
			this.trackTextSpaceBetweenChildren.Value = new decimal(new int[] {
																			25,
																			0,
																			0,
																			0});
			this.trackTextSpaceBetweenChildren.ValueChanged += new System.EventHandler(this.trackTextSpaceBetweenChildren_ValueChanged);
			//
			// trackTextFirstLevelSpacing
			//
			resources.ApplyResources(this.trackTextFirstLevelSpacing, "trackTextFirstLevelSpacing");
			this.trackTextFirstLevelSpacing.Maximum = new decimal(new int[] {
																			200,
																			0,
																			0,
																			0});
			this.trackTextFirstLevelSpacing.MaxMarkers = 5;
			this.trackTextFirstLevelSpacing.Minimum = new decimal(new int[] {
																			100,
																			0,
																			0,
																			0});
			this.trackTextFirstLevelSpacing.Name = "trackTextFirstLevelSpacing";
			this.trackTextFirstLevelSpacing.Precision = 0;
			this.trackTextFirstLevelSpacing.Value = new decimal(new int[] {
																		100,
																		0,
																		0,
																		0});
			this.trackTextFirstLevelSpacing.ValueChanged += new System.EventHandler(this.trackTextFirstLevelSpacing_ValueChanged);
			//
			// $this
			//
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.labelRepelDistance);
			this.Controls.Add(this.labelSpaceBetweenChildren);
			this.Controls.Add(this.labelFirstLevelSpacing);
			this.Controls.Add(this.trackTextRepelDistance);
			this.Controls.Add(this.trackTextSpaceBetweenChildren);
			this.Controls.Add(this.trackTextFirstLevelSpacing);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.layoutControl);
			this.Controls.Add(this.buttonAutoArrangeMap);
			this.Name = "DocumentLayoutPanel";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Only builds the controls; nothing is read from the document until OnHandleCreated.
		/// </summary>
		public DocumentLayoutPanel(IUIContext context) : base(context) 
		{
			InitializeComponent();
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);

			// The notification hookup runs only at run time, because the designer has no document
			// or notification table.
			if(!DesignMode)
			{
				HookUpEvents();
				UpdateUI();
			}
		}


		/// <summary>
		/// Unhooks on handle destruction, pairing with the hookup on creation, so a recreated
		/// handle never adds a second subscription.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);

			if(!DesignMode)
			{
				UnHookEvents();
			}
		}

		/// <summary>
		/// Registers by the notification's name in the shared table; UnHookEvents must remove the
		/// same method under the same name for the subscription to be dropped.
		/// </summary>
		void HookUpEvents()
		{
			NotificationTable table = ObjectiveCBridge.Observers;
			table["LayoutAssistanceModeChangedNotification"] += OnLayoutChanged;
		}

		void UnHookEvents()
		{
			NotificationTable table = ObjectiveCBridge.Observers;
			table["LayoutAssistanceModeChangedNotification"] -= OnLayoutChanged;
		}

		void OnLayoutChanged(GNUstep.Foundation.NSNotification n)
		{
			GNUstep.Foundation.id subject = n.Object();
			// The notification is shared by all documents; only one about this panel's document
			// triggers a refresh.
			if(subject == null || (object)subject != (object)GetMapsDoc())
			{
				return;
			}

			UpdateUI();
		}

		void UpdateUI()
		{
			// With no document the whole panel is disabled rather than cleared.
			Enabled = GetMapsDoc() != null;

			if(GetMapsDoc() != null)
			{
				// The document keeps the mode as an int that is cast straight to the LAYOUT enum,
				// so the two numberings must agree.
				layoutControl.LayoutMode = (MineTro.GUI.LAYOUT)GetMapsDoc().LayoutAssistanceMode();
				// The spacing values are written into the track controls, so their ranges must
				// cover them: first level 100 to 200, repel distance 4 to 55, children 25 to 135.
				trackTextFirstLevelSpacing.Value = GetMapsDoc().FirstLevelSpacing();
				trackTextRepelDistance.Value = GetMapsDoc().RepelDistance();
				trackTextSpaceBetweenChildren.Value = GetMapsDoc().InterChildSpacing();
			}
		}

		void buttonAutoArrangeDocument_Click(object sender, System.EventArgs e)
		{
			if(IsMapDocNotNull())
			{
				// Each map is re-laid out from its root alone, so the whole tree of every map is
				// rearranged.
				foreach (MineTro.Datas.NMMap map in GetMapsDoc().Maps()) {
					// The call takes an array, so the root is wrapped in a one-element NSArray.
					map.PerformTightAutoLayoutWithMovedBranchesSubtreeOnly((GNUstep.Foundation.NSArray.cls_ArrayWithObject(map.Root()) as GNUstep.Foundation.NSArray), false);
				}
				// OnWorkDone runs once, after every map has been laid out.
				OnWorkDone();
			}
		}

		void layoutControl_LayoutModeChanged(object sender, LayoutModeChangedEventArgs e)
		{
			if(IsMapDocNotNull())
			{
				// The mode is sent as its int value without first comparing it with the stored
				// mode, unlike the spacing handlers.
				GetMapsDoc().PublicSetLayoutAssistanceMode((int)e.LayoutMode);
			}
		}

		void trackTextFirstLevelSpacing_ValueChanged(object sender, System.EventArgs e)
		{
			if(IsMapDocNotNull())
			{
				// The decimal control value is cast to int, dropping any fraction, to match the
				// int the document setter receives.
				int val = (int)trackTextFirstLevelSpacing.Value;
				// Writes only when the value differs, so the ValueChanged raised by UpdateUI
				// writing the same value back stops here instead of looping.
				if(val != GetMapsDoc().FirstLevelSpacing())
				{
					GetMapsDoc().PublicSetFirstLevelSpacing(val);
					// Reloads every control from the document after the write.
					UpdateUI();
				}
			}
		}

		void trackTextSpaceBetweenChildren_ValueChanged(object sender, System.EventArgs e)
		{
			if(IsMapDocNotNull())
			{
				int val = (int)trackTextSpaceBetweenChildren.Value;
				if(val != GetMapsDoc().InterChildSpacing())
				{
					// Unlike the other two spacing handlers, this one does not reload the controls
					// afterwards.
					GetMapsDoc().PublicSetSpacingBetweenChildren(val);
				}
			}
		}

		void trackTextRepelDistance_ValueChanged(object sender, System.EventArgs e)
		{
			if(IsMapDocNotNull())
			{
				int val = (int)trackTextRepelDistance.Value;
				// Same compare, write and reload sequence as the first-level spacing handler.
				if(GetMapsDoc().RepelDistance() != val) {
					GetMapsDoc().PublicSetRepelDistance(val);
					UpdateUI();
				}
			}
		}
		
		IContainer components = null;
		System.Windows.Forms.Button buttonAutoArrangeMap;
		SyvoRa.Panels.LayoutModeControl layoutControl;
		System.Windows.Forms.Label label1;
		System.Windows.Forms.Label labelRepelDistance;
		System.Windows.Forms.Label labelSpaceBetweenChildren;
		System.Windows.Forms.Label labelFirstLevelSpacing;
		MineTro.GUI.TrackText trackTextRepelDistance;
		MineTro.GUI.TrackText trackTextSpaceBetweenChildren;
		MineTro.GUI.TrackText trackTextFirstLevelSpacing;
	}
}
