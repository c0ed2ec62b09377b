using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MineTro.Datas;
using MineTro.GUI;
using SyvoRa;
using Xunit;

namespace Tests.App
{
    using NovaView = global::MineTro.GUI.NovaView;

    public class ViewJobsTests
    {
        [Fact]
        public void Scratch()
        {
            using (DocumentForm form = new DocumentForm())
            {
                form.NewDocument();
                form.Show();
                NovaView v = form.CurrentView;
                NMMap m = form.GetCurrentMap();
                v.Select(m.Root().EnclosedTextArea());
                v.StartEditing(); v.EditingTextView.ReplaceSelection("Root"); v.StopEditing();
                v.SuggestBranch(false); v.EditingTextView.ReplaceSelection("one"); v.StopEditing();
                v.SuggestBranch(true); v.EditingTextView.ReplaceSelection("two"); v.StopEditing();
                v.SelectAll();
                Console.WriteLine(string.Join(",", m.SelectedBranches().Cast<NMMapBranch>().Select(b => b.GetHashCode())));
                v.Copy();
                Console.WriteLine("IMG " + Clipboard.ContainsImage() + " TXT " + Clipboard.ContainsText() + " [" + Clipboard.GetText() + "]");
                v.Paste(NovaView.PasteMode.ATTACHED_GRAPHICS);
                Clipboard.SetData(DataFormats.Bitmap, new System.Drawing.Bitmap(30, 20));
                Console.WriteLine("IMG2 " + Clipboard.ContainsImage() + " TXT " + Clipboard.ContainsText() + " [" + Clipboard.GetText() + "] " + Clipboard.ContainsData(DataFormats.Bitmap) + " " + Clipboard.GetImage());
                Console.WriteLine("GD " + Clipboard.GetData(DataFormats.Bitmap) + " | " + Clipboard.GetDataObject().GetData(typeof(System.Drawing.Bitmap)) + " | " + string.Join(",", Clipboard.GetDataObject().GetFormats()));
                Clipboard.SetImage(new System.Drawing.Bitmap(30, 20));
                Console.WriteLine("IMG3 " + Clipboard.ContainsImage() + " TXT " + Clipboard.ContainsText() + " [" + Clipboard.GetText() + "] " + Clipboard.ContainsData(DataFormats.Bitmap) + " " + Clipboard.GetImage());
                Clipboard.SetData(DataFormats.Rtf, @"{\rtf1 hi}");
                Console.WriteLine("RTF " + Clipboard.ContainsData(DataFormats.Rtf) + " " + Clipboard.GetData(DataFormats.Rtf) + " TXT " + Clipboard.ContainsText() + " " + Clipboard.ContainsText(TextDataFormat.Rtf));
                var g = v.GetSelectedGraphics()[0];
                Console.WriteLine("CLS " + g.GetType() + " " + (g is NMTextArea ? ((NMTextArea)g).Text().String() : ""));
            }
        }
    }
}
