using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using GNUstep.Foundation;
using MineTro.Datas;
using MineTro.Utils;
using SyvoRa;

namespace MineTro.GUI
{
    /// <summary>
    /// The program's document operations: new documents and maps, opening and saving files,
    /// names, attaching graphics and pictures to branches.
    /// </summary>
    public static class NMHelper
    {
        /// <summary>A new document holding one empty map, with nothing to undo.</summary>
        public static NMMapsDoc CreateDocument()
        {
            NMMapsDoc doc = (NMMapsDoc)new NMMapsDoc().Init();
            CreateMap(doc);
            doc.UndoManager().RemoveAllActions();
            return doc;
        }

        /// <summary>Adds an empty map at the end of the document and makes it the current one.</summary>
        public static NMMap CreateMap(NMMapsDoc doc)
        {
            NMMap map = new NMMap().InitWithDocument(doc);
            doc.InsertObjectInMapsAtIndex(map, doc.CountOfMaps());
            doc.PublicSetCurrentMap((int)doc.CountOfMaps() - 1);
            return map;
        }

        /// <summary>The document of a file; null (after saying why) when it cannot be read.</summary>
        public static NMMapsDoc OpenFile(string filename)
        {
            NMFileIOLoadCode code;
            NMMapsDoc doc = NMMapsDoc.LoadFromFile(filename, out code);
            if (doc == null)
                MessageBoxEx.Show(code == NMFileIOLoadCode.LOAD_FILE_WRONG_VERSION ? MsgStr.file_OldFormatUnsupported : MsgStr.OpenFileFailed,
                    MsgStr.OpenFileFailedCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return doc;
        }

        /// <summary>Writes the document; an IOException tells when it could not.</summary>
        public static void SaveFile(NMMapsDoc doc, string filename)
        {
            NMFileIOSaveCode code = doc.SaveToFile(filename);
            if (code != NMFileIOSaveCode.SAVE_SUCCESSFUL)
                throw new IOException(string.Format("{0} ({1})", MsgStr.window_SAVE_ERROR, code));
        }

        /// <summary>True for a new document nobody has changed: no file, one default map, nothing to undo.</summary>
        public static bool IsDefaultDocument(NMMapsDoc doc)
        {
            return doc != null && string.IsNullOrEmpty(doc.Filename()) && !doc.UndoManager().CanUndo()
                && doc.CountOfMaps() == 1 && IsDefaultMindMap((NMMap)doc.ObjectInMapsAtIndex(0));
        }

        /// <summary>True for a map that holds nothing but its empty root.</summary>
        public static bool IsDefaultMindMap(NMMap map)
        {
            NMMapBranch root = map.Root();
            return root.CountOfChildren() == 0 && root.LinkedGraphics().Count() == 0 && root.CountOfAttachedTextArray() == 0
                && root.EnclosedImage() == null && root.ScreenWriterText() == null && GetText(root).Length == 0;
        }

        /// <summary>The map's name: its root's text on one line, or "Untitled".</summary>
        public static string GetMapName(NMMap map)
        {
            string name = StringManipulator.FlattenString(GetText(map.Root()), true);
            return name.Length == 0 ? MsgStr.Untitled : name;
        }

        internal static string GetText(NMMapBranch branch)
        {
            NSAttributedString text = branch.EnclosedTextArea().Text();
            return text == null ? "" : (string)text.String() ?? "";
        }

        internal static void SetText(NMMapBranch branch, string text)
        {
            branch.EnclosedTextArea().SetText(new NSAttributedString().InitWithString(text));
            UpdateBranchSize(branch);
        }

        /// <summary>Adds a branch with the text as the last child of parent, the way the user adds one.</summary>
        internal static NMMapBranch AddChild(NMMapBranch parent, string text)
        {
            NMMap map = parent.Map();
            map.RemoveAllSelectedGraphics();
            parent.EnclosedTextArea().TryToSelect();
            map.PublicCreateChildrenOfTypeCustomBranchName(map.Document().GraphicClassIdentifier(), text);
            map.RemoveAllSelectedGraphics();
            return (NMMapBranch)parent.ObjectInChildrenAtIndex(parent.CountOfChildren() - 1);
        }

        /// <summary>
        /// Attaches a new graphic of the class to the first selected branch (or the root), beside
        /// it, and makes it the selection. An empty size takes the class's default size.
        /// </summary>
        public static void AddAttachedGraphic(NMMap map, GRAPHIC_CLASS type, SizeF size)
        {
            NMGraphic g = NMGraphic.Create((int)type);
            if (size.IsEmpty)
                size = type == GRAPHIC_CLASS.G_TEXTGRAPHIC ? new SizeF(100, 24) : new SizeF(80, 50);
            Attach(map, g, size, "Attach Graphic");
        }

        /// <summary>Asks for a picture file and attaches the picture to the first selected branch (or the root).</summary>
        public static void AddAttachedImage(NMMap map)
        {
            string path;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = ImageUtil.AllImageFileFilter;
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                path = dialog.FileName;
            }
            Image image = ImageUtil.GetImage(path);
            if (image == null)
            {
                MessageBoxEx.Show(MsgStr.UnknownImageFormat, MsgStr.problem, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            NMGraphic g = NMGraphic.Create((int)GRAPHIC_CLASS.G_IMAGEGRAPHIC);
            NSString file = string.Format("Images/Attached{0}/{1}", Guid.NewGuid().ToString("N"), Path.GetFileName(path));
            g.Values["ImageFilename"] = file;
            map.Document().SetObjectInCachedDataForKey(image.GetNSData(), file);
            Attach(map, g, ImageUtil.GetPointSize(image), "Attach Image");
        }

        static void Attach(NMMap map, NMGraphic g, SizeF size, string action)
        {
            NMMapBranch branch = map.SelectedBranches().Count() > 0 ? (NMMapBranch)map.SelectedBranches().ObjectAtIndex(0) : map.Root();
            RectangleF f = branch.MainGraphic().Frame;
            g.Frame = new RectangleF(f.Right + 20 + 10 * branch.linked.Count, f.Bottom + 10 + 10 * branch.linked.Count, size.Width, size.Height);
            branch.Group(action, () => branch.ListInsert(branch.linked, branch.linked.Count, g, "GraphicNeedsRedraw", (x, on) => x.branch = on ? branch : null));
            map.RemoveAllSelectedGraphics();
            g.TryToSelect();
        }

        /// <summary>
        /// Fits the branch's shape to its text, with room for the indicator of attached texts.
        /// </summary>
        public static void UpdateBranchSize(NMMapBranch branch)
        {
            NMTextArea area = branch.EnclosedTextArea();
            SizeF text = TextRenderer.MeasureText(GetText(branch), Control.DefaultFont);
            float width = Math.Max(60, text.Width + 20 + (branch.CountOfAttachedTextArray() > 0 ? 16 : 0));
            float height = Math.Max(30, text.Height + 12);
            RectangleF f = branch.MainGraphic().Frame;
            branch.MainGraphic().Frame = area.Frame = new RectangleF(f.Location, new SizeF(width, height));
            area.Post("GraphicNeedsRedraw");
        }
    }
}
