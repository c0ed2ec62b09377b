/*
 * Lets the user give every selected map branch an enclosed image chosen from disk, or remove it.
 * The panel enables itself only while the current map has a non-empty branch selection, and it
 * re-checks this each time the selection changes. Setting an image loads the file, converts it to
 * NSData with a type taken from the image, and shrinks the display size to fit 120×120. The same
 * data, type and size are then applied to each selected branch.
 */
using System;
using System.Windows.Forms;
using MineTro.Datas;
using MineTro.GUI;
using System.Drawing;
using MineTro.Utils;
using GNUstep.Foundation;

namespace SyvoRa.Panels
{
	public class BranchImageSetClearButtonPanel : BasePanel
	{
		private System.ComponentModel.IContainer components;

		public BranchImageSetClearButtonPanel(IUIContext context)
			: base(context)
		{
			InitializeComponent();
		}

		protected override void OnSelectionChanged()
		{
			base.OnSelectionChanged();
			UpdateUI();
		}
		private void UpdateUI()
		{
			// Every step of the chain is checked for null before Count() is called. An empty
			// selection also disables the panel, so the button handlers below expect a selection
			// to exist.
			this.Enabled = this.Context != null && this.Context.GetCurrentMap() != null && this.Context.GetCurrentMap().SelectedBranches() != null && this.Context.GetCurrentMap().SelectedBranches().Count() != 0;
		}

		private void buttonClearImage_Click(object sender, EventArgs e)
		{
			// Passing a null filename is how each selected branch has its enclosed image cleared.
			foreach (NMMapBranch branch in Context.GetCurrentMap().SelectedBranches())
				branch.PublicSetEnclosedImageFromFilename(null);
		}

		private void buttonSetImage_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				// The filter string is a format pattern, and its placeholder is filled with the
				// "all files" label.
				dialog.Filter = String.Format(MsgStr.OpenImageFileDialogFilter, MsgStr.file_AllFiles);
				dialog.CheckFileExists = true;
				dialog.CheckPathExists = true;
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					string path = dialog.FileName;
					Image image = MineTro.GUI.ImageUtil.GetImage(path);
					if (image != null)
					{
						NSData data = MineTro.GUI.ImageUtil.GetNSData(image);
						if (data != null)
						{
							NSString type = new NSString(MineTro.GUI.ImageUtil.GetExtension(image));
							NSSize newSize = (NSSize)(SizeF)image.Size;
							// Only images larger than 120 on either side are scaled, by one factor
							// that keeps their proportions. For example, 240×160 gives bigger =
							// 240, so the result is 120×80. A 100×50 image keeps its own size.
							if (newSize.width > 120 || newSize.height > 120)
							{
								float bigger = newSize.width > newSize.height ? newSize.width : newSize.height;
								newSize.width = newSize.width * 120 / bigger;
								newSize.height = newSize.height * 120 / bigger;
							}
							// One data object, one type and one size are shared across all
							// selected branches.
							foreach (NMMapBranch branch in GetMap().SelectedBranches())
								branch.PublicSetEnclosedImageFromDataWithTypeOfSize(data, type, newSize);
						}
					}
				}
			}
		}



		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BranchImageSetClearButtonPanel));
			this.buttonSetImage = new System.Windows.Forms.Button();
			this.buttonClearImage = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// buttonSetImage
			// 
			resources.ApplyResources(this.buttonSetImage, "buttonSetImage");
			this.buttonSetImage.Name = "buttonSetImage";
			this.buttonSetImage.UseVisualStyleBackColor = true;
			this.buttonSetImage.Click += new System.EventHandler(this.buttonSetImage_Click);
			// 
			// buttonClearImage
			// 
			resources.ApplyResources(this.buttonClearImage, "buttonClearImage");
			this.buttonClearImage.Name = "buttonClearImage";
			this.buttonClearImage.UseVisualStyleBackColor = true;
			this.buttonClearImage.Click += new System.EventHandler(this.buttonClearImage_Click);
			// 
			// BranchImageSetClearButtonPanel
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.buttonClearImage);
			this.Controls.Add(this.buttonSetImage);
			this.DoubleBuffered = true;
			this.Name = "BranchImageSetClearButtonPanel";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		private System.Windows.Forms.Button buttonSetImage;
		private System.Windows.Forms.Button buttonClearImage;

		#endregion
	}
}
