/*
 * A tree view for picking library images by drag. It allows single selection, draws nodes with
 * ImageGalleryCell, and offers the selected leaf's LibImage as drag data. DragValue builds that
 * data object, and StartDraging reads the LibImage back out of it to show the image as the drag
 * preview before handing over to the base drag handling.
 */
namespace SyvoRa.Windows
{
    using MineTro.GUI;
    using MineTro.Resources;
    using ZendeRel.Controls;
    using ZendeRel.Tree;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class ImageGalleryTree : ZendeRel.Tree.TreeView
    {
        /// <summary>
        /// Format name under which the named-image form is stored in DragValue; callers may replace
        /// it before a drag.
        /// </summary>
        public string DragType = MineTro.GUI.NMDataTypes.NamedImageData;

        public ImageGalleryTree()
        {
            base.DragBehavior = DragBehavior.ForDrag;
            base.Selection.SelectionMode = TreeSelectionMode.Single;
            base.Cells.DefaultValue = new ImageGalleryCell();
        }

        public override DragDropEffects DragAllowedEffects()
        {
            return (((DragDropEffects.Copy | DragDropEffects.Move) | DragDropEffects.Link) | DragDropEffects.Scroll);
        }

        public override object DragValue()
        {
            ZendeRel.Tree.TreeNode selectedNode = base.Selection.SelectedNode;
            // Only a selected leaf whose Tag is a LibImage can be dragged; anything else yields
            // null and no drag data.
            if ((selectedNode == null) || !selectedNode.IsLeaf)
            {
                return null;
            }
            LibImage tag = selectedNode.Tag as LibImage;
            if (tag == null)
            {
                return null;
            }
            System.Windows.Forms.DataObject data = new System.Windows.Forms.DataObject();
            // SetData(object) stores the LibImage under its type's full name, which is the format
            // StartDraging looks up.
            data.SetData(tag);
            data.SetData(this.DragType, tag.ToNamedImage());
            data.SetData(DataFormats.Bitmap, tag.Image);
            return data;
        }

        public override DragDropEffects StartDraging(DragDropEffects effect, object value)
        {
            IDataObject data = value as IDataObject;
            if ((data != null) && data.GetDataPresent(typeof(LibImage).FullName))
            {
                LibImage image = (LibImage) data.GetData(typeof(LibImage).FullName);
                if (image.Image != null)
                {
                    // The preview shows the image offset 8 pixels from the cursor; a LibImage
                    // without an image keeps the default preview.
                    this.DragingForm.Image = image.Image;
                    this.DragingForm.MouseOffset = new Size(8, 8);
                }
            }
            return base.StartDraging(effect, value);
        }
    }
}
