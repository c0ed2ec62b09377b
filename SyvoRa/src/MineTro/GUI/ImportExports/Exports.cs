using System;
using System.IO;
using System.Text;
using GNUstep.Foundation;
using MineTro.Datas;
using MineTro.GUI.ScreenWriter;
using ZendeRel.Text.RtfWrite;

namespace MineTro.GUI.ImportExports
{
    /// <summary>What of each branch goes into the RTF.</summary>
    [Flags]
    public enum TX_INCL
    {
        /// <summary>The branch's own text.</summary>
        TX_INCL_TEXT = 1,
        /// <summary>The texts attached to the branch (notes and the like).</summary>
        ALL_RTF_ATTACHED_TEXTS = 2
    }

    /// <summary>
    /// Writes maps as an RTF outline: each branch a paragraph indented by its level (the root in
    /// bold), its attached texts in italics below it.
    /// </summary>
    public class RtfExports : NMReader
    {
        protected override string Filter { get { return "Rich Text Format|*.rtf|All files|*.*"; } }

        public override void Save(NMMap map, string path)
        {
            WordDocument rtf = new WordDocument(WordDocumentFormat.Letter_8_5x11);
            Write(rtf, map.Root(), 0, TX_INCL.TX_INCL_TEXT | TX_INCL.ALL_RTF_ATTACHED_TEXTS);
            using (Stream file = File.Create(path))
                rtf.SaveToStream(file);
        }

        /// <summary>The RTF of every map of the document.</summary>
        public static string ToRtf(NMMapsDoc doc, TX_INCL include)
        {
            WordDocument rtf = new WordDocument(WordDocumentFormat.Letter_8_5x11);
            foreach (NMMap map in doc.Maps())
                Write(rtf, map.Root(), 0, include);
            using (MemoryStream s = new MemoryStream())
            {
                rtf.SaveToStream(s);
                return Encoding.ASCII.GetString(s.ToArray());
            }
        }

        static void Write(WordDocument rtf, NMMapBranch branch, int level, TX_INCL include)
        {
            if ((include & TX_INCL.TX_INCL_TEXT) != 0)
                Paragraph(rtf, level, level == 0 ? "\\b" : "", NMHelper.GetText(branch));
            if ((include & TX_INCL.ALL_RTF_ATTACHED_TEXTS) != 0)
                foreach (NMAttachedText text in branch.AttachedTextArray())
                    Paragraph(rtf, level + 1, "\\i", (string)text.Text().String());
            foreach (NMMapBranch child in branch.Children())
                Write(rtf, child, level + 1, include);
        }

        static void Paragraph(WordDocument rtf, int level, string style, string text)
        {
            rtf.WriteRtf(string.Format("\\pard\\li{0}\\plain{1} ", level * 360, style));
            rtf.Write(text);
            rtf.WriteRtf("\\par\r\n");
        }
    }

    /// <summary>
    /// Writes the screenplay texts of a map's branches (those marked for printing, in outline
    /// order) as one Fountain screenplay: scene headings, character cues and transitions in
    /// capitals, each element after a blank line, dialogue right under its cue.
    /// </summary>
    public class ScreenScriptExports : NMReader
    {
        protected override string Filter { get { return "Fountain screenplay|*.fountain;*.txt|All files|*.*"; } }

        public override void Save(NMMap map, string path)
        {
            StringBuilder b = new StringBuilder();
            Write(b, map.Root());
            File.WriteAllText(path, b.ToString(), Encoding.UTF8);
        }

        static void Write(StringBuilder b, NMMapBranch branch)
        {
            string xml = branch.ScreenWriterText();
            if (xml != null && branch.PrintScreenWriterText())
            {
                ScreenplayElement previous = ScreenplayElement.Action;
                foreach (string raw in SWUtility.FromXmlString(xml).ToString().Split('\n'))
                {
                    string line = raw.Trim();
                    if (line.Length == 0)
                    {
                        previous = ScreenplayElement.Action;
                        continue;
                    }
                    ScreenplayElement e = SWView.ElementOf(line, previous);
                    if (e != ScreenplayElement.Dialogue && e != ScreenplayElement.Parenthetical && b.Length > 0)
                        b.Append(Environment.NewLine);
                    b.Append(e == ScreenplayElement.SceneHeading || e == ScreenplayElement.Character || e == ScreenplayElement.Transition ? line.ToUpperInvariant() : line);
                    b.Append(Environment.NewLine);
                    previous = e;
                }
            }
            foreach (NMMapBranch child in branch.Children())
                Write(b, child);
        }
    }
}
