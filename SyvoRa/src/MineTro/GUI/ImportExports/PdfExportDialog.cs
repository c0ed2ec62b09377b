/*
 * Collects the options of a PDF export: which maps of a document to include, the target path,
 * whether backgrounds are drawn and whether the result is opened. The caller reads the four public
 * properties after ShowDialog; the dialog itself writes nothing. Every map starts checked and the
 * background box starts on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MineTro.Datas;

namespace MineTro.GUI.ImportExports
{
    /// <summary>
    /// Asks which maps of a document go into the PDF, where it is written, whether the maps'
    /// backgrounds are drawn and whether the PDF is opened afterwards.
    /// </summary>
    public class PdfExportDialog : Form
    {
        readonly CheckedListBox maps = new CheckedListBox();
        readonly TextBox path = new TextBox();
        readonly CheckBox background = new CheckBox();
        readonly CheckBox open = new CheckBox();
        /// <summary>
        /// Holds the maps in the same order as the check list's items, so a checked index is also
        /// an index into this list.
        /// </summary>
        readonly List<NMMap> docMaps = new List<NMMap>();

        public PdfExportDialog(NMMapsDoc doc)
        {
            Text = "Export to PDF";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 290);
            maps.CheckOnClick = true;
            maps.SetBounds(12, 12, 376, 150);
            foreach (NMMap map in doc.Maps())
            {
                docMaps.Add(map);
                maps.Items.Add(NMHelper.GetMapName(map), true);
            }
            string file = doc.Filename();
            // A document without a file name defaults to Map.pdf in the user's documents folder;
            // one with a file name gets its own path with the extension swapped, so Plan.map gives
            // Plan.pdf.
            path.Text = string.IsNullOrEmpty(file) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Map.pdf") : Path.ChangeExtension(file, ".pdf");
            path.SetBounds(12, 172, 290, 22);
            Button browse = new Button();
            browse.Text = "Browse...";
            browse.SetBounds(308, 171, 80, 24);
            browse.Click += delegate { Browse(); };
            background.Text = "Export map background";
            background.Checked = true;
            background.SetBounds(12, 202, 376, 22);
            open.Text = "Open the PDF after export";
            open.SetBounds(12, 226, 376, 22);
            Button ok = new Button(), cancel = new Button();
            ok.Text = "Export";
            // A button with a DialogResult closes the form and sets that result without any click
            // handler.
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(222, 256, 80, 26);
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(308, 256, 80, 26);
            Controls.AddRange(new Control[] { maps, path, browse, background, open, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        void Browse()
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "PDF files|*.pdf";
                // Opens the dialog at the current path, so the user adjusts it rather than typing
                // it anew.
                dialog.FileName = path.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    path.Text = dialog.FileName;
            }
        }

        public IEnumerable<NMMap> MapsToExport
        {
            get
            {
                // Deferred: the checked indices are read when the sequence is enumerated, not when
                // the property is fetched.
                foreach (int i in maps.CheckedIndices)
                    yield return docMaps[i];
            }
        }

        public string TargetFilePath { get { return path.Text; } }

        public bool ExportMapBackground { get { return background.Checked; } }

        public bool OpenCreatedDocument { get { return open.Checked; } }
    }
}
