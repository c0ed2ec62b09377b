using System;
using System.Linq;
using System.Windows.Forms;
using MineTro.Datas;
using SyvoRa;
using SyvoRa.Windows;
using Xunit;
using Xunit.Abstractions;

namespace Tests.App
{
    public class WindowJobsTests
    {
        readonly ITestOutputHelper output;
        public WindowJobsTests(ITestOutputHelper o) { output = o; }

        void Dump(Control c, string ind)
        {
            output.WriteLine(ind + c.GetType().Name + " " + c.Name + " " + c.Bounds + " vis=" + c.Visible + " dock=" + c.Dock);
            foreach (Control k in c.Controls) Dump(k, ind + "  ");
        }

        [Fact]
        public void ScratchDump()
        {
            using (DocumentForm form = new DocumentForm())
            {
                form.NewDocument();
                form.Show();
                OutlineWindow w = form.OutlineWindow.GetValidForm();
                w.Show();
                Application.DoEvents();
                NMMap map = form.GetCurrentMap();
                map.RemoveAllSelectedGraphics();
                map.Root().EnclosedTextArea().TryToSelect();
                map.PublicCreateDefaultChildren();
                Application.DoEvents();
                var root = w.View.Nodes[0];
                root.Expanded = true; Application.DoEvents();
                w.View.Selection.SetNodes(root.ChildNodes[0]); w.View.FocusedNode = root.ChildNodes[0];
                w.View.Focus();
                typeof(Control).GetMethod("ProcessDialogKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(w.View, new object[] { Keys.Return });
                output.WriteLine("editing " + w.View.IsEditing + " " + (w.View.IsEditing ? w.View.EditingCell.EditingControl.Bounds.ToString() : ""));
                Dump(w, "");
                w.Close();
            }
        }
    }
}
