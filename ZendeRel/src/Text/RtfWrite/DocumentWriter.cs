using System.IO;
using System.Text;
using System.Drawing;

namespace ZendeRel.Text.RtfWrite
{
    /// <summary>
    /// Writes a Document to RTF line by line, with paragraph alignment, character styles and
    /// embedded images.
    /// </summary>
    public class DocumentWriter
    {
        public string GetRtf(Document doc)
        {
            // A null document yields an empty string.
            if (doc == null)
                return "";
            // create a RTF document
            WordDocument rtfdoc = new WordDocument(WordDocumentFormat.Letter_8_5x11);
            Write(rtfdoc, doc);
            using (MemoryStream ms = new MemoryStream())
            {
                rtfdoc.SaveToStream(ms);
                ms.Position = 0;
                // The stream is read back as ASCII, so the result holds only ASCII characters.
                StreamReader sr = new StreamReader(ms, System.Text.Encoding.ASCII);
                return sr.ReadToEnd();
            }


        }

        private void Write (WordDocument rtfdoc, Document doc)
        {
            // loop through the document until we finish
            int max = doc.LineCount;
            for (int i = 0; i < max; ++i)
            {
                int offset = doc.Text.GetLineOffset(i);
                Fragment f = doc.Text.GetLine(i);
                LineStyle ls = new LineStyle(doc.LineStyle.GetAttributes(i).Attributes);

                // set practical current line attributes
                switch (ls.ParagraphStyle)
                {
                    case TextAlignment.Natural:
                    case TextAlignment.Left: rtfdoc.SetTextAlign(WordTextAlign.Left); break;
                    case TextAlignment.Right: rtfdoc.SetTextAlign(WordTextAlign.Right); break;
                    case TextAlignment.Center: rtfdoc.SetTextAlign(WordTextAlign.Center); break;
                    case TextAlignment.Justified: rtfdoc.SetTextAlign(WordTextAlign.Justified); break;
                }

                // now find all stylistic changes within this line and apply each
                int startStyle = doc.TextStyle.IndexAtOffset(offset);
                int stopStyle = doc.TextStyle.IndexAtOffset(offset + f.Length);
                // The style item found at the line end is included only if it starts before the
                // end, so every style overlapping the line is written.
                if (doc.TextStyle[stopStyle].Location < (offset + f.Length))
                    ++stopStyle;
                for (int j = startStyle; j < stopStyle; ++j)
                {
                    AttributedRange.AttributedItem thistyle = doc.TextStyle[j];
                    TextStyle ts = new TextStyle(thistyle.ToHashtable());
                    int runstart = thistyle.Location - offset;
                    int runlength = thistyle.Length;
                    // Clips the style to this line. A style at 8 with length 10, on a line at
                    // offset 10 with length 5, first becomes 0..8 and then 0..5.
                    if (runstart < 0)
                    {
                        // whole style range starts before this line
                        runlength += runstart; // note addition of negative values
                        runstart = 0;
                    }
                    if ((runstart + runlength) > f.Length)
                    {
                        // whole style ends after this line
                        runlength = f.Length - runstart;
                    }
                    // find the embedded graphics within this style range
                    RangedObject analysis = doc.Graphics.Subrange(offset + runstart, runlength);
                    if (analysis.Count == 0)
                    {
                        // there is no embedded graphic in this range
                        WriteFragment(rtfdoc, ts, f, runstart, runlength);
                    }
                    else
                    {
                        if (analysis[0].Location > 0)
                        {
                            // insert a piece of text before embedded graphic
                            WriteFragment(rtfdoc, ts, f, runstart, analysis[0].Location);
                        }
                        // Each graphic takes one character. In a run of length 10 with graphics at
                        // 2 and 6, the text runs 0-1, 3-5 and 7-9.
                        for (int k = 0; k < analysis.Count; ++k)
                        {
                            WritePic(rtfdoc, analysis[k].Value as ImageGraphic);
                            int start = analysis[k].Location;
                            int stop = (k < (analysis.Count - 1)) ? analysis[k + 1].Location : runlength;
                            if (stop > (start + 1))
                            {
                                // insert a piece of text after graphic
                                WriteFragment(rtfdoc, ts, f, runstart + start + 1, stop - start - 1);
                            }
                        }
                    }
                }
            }

        }

        private void WriteFragment(WordDocument rtfdoc, TextStyle style, Fragment frag, int pos, int len)
        {
            // open a scope for applying character-level attributes
            // squiggly brace markup is used in RTF to control grouping
            rtfdoc.WriteRtf("{");
            rtfdoc.SetStyle(style); // convert TextStyle to RTF
            rtfdoc.Write(frag.ToString(pos, len)); // convert a range of text on this line
            // close a scope for applying character-level attributes
            rtfdoc.WriteRtf("}");
        }

        private void WritePic(WordDocument rtfdoc, ImageGraphic ig)
        {
            // Graphics that are not ImageGraphic are skipped.
            if (ig == null)
                return;
            // embed the image into RTF
            rtfdoc.Objects.Add(new WordByteImage(ig.ImageData, ig.Filename));
        }
    }
}
