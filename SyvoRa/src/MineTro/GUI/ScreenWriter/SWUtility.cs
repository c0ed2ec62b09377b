/*
 * Turns an editor Document into a "screenplay" XML element holding the plain text, then "char"
 * runs for character styles and "line" runs for line styles, and reads it back. Each run carries
 * its length n and one "a" child per non-null attribute. The child stores the key's type and the
 * key, the value's type name, and the value as an invariant string. Reading lays the runs end to
 * end from offset 0 and rebuilds each run's Hashtable.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using ZendeRel.Text;

namespace MineTro.GUI.ScreenWriter
{
    /// <summary>
    /// The screenplay text of a branch as XML: the text with its character and line styles
    /// (element, alignment, indents and so on), run by run.
    /// </summary>
    public static class SWUtility
    {
        public static string ToXmlString(Document doc)
        {
            string text = doc.ToString();
            return new XElement("screenplay", new XElement("text", text),
                Runs("char", doc.TextStyle), Runs("line", doc.LineStyle)).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>The screenplay the XML holds; an empty string gives an empty one.</summary>
        public static Document FromXmlString(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return new Document();
            XElement x = XElement.Parse(xml);
            // A missing text element gives an empty document text.
            Document doc = new Document((string)x.Element("text") ?? "");
            int at = 0;
            // Runs are consecutive: lengths 3 and 5 cover 0–3 and 3–8.
            foreach (XElement r in x.Elements("char")) { doc.SetTextStyles(at, (int)r.Attribute("n"), Attributes(r)); at += (int)r.Attribute("n"); }
            at = 0;
            foreach (XElement r in x.Elements("line")) { doc.SetLineStyles(at, (int)r.Attribute("n"), Attributes(r)); at += (int)r.Attribute("n"); }
            // Undo history is cleared, so loading cannot be undone.
            doc.ClearUndos();
            return doc;
        }

        static XElement[] Runs(string name, ReadOnlyAttributedRange runs)
        {
            var list = new XElement[runs.Count];
            for (int i = 0; i < runs.Count; i++)
            {
                var run = runs[i];
                list[i] = new XElement(name, new XAttribute("n", run.Length),
                    run.Attributes.Cast<DictionaryEntry>().Where(e => e.Value != null).OrderBy(e => e.Key.ToString()).Select(e => new XElement("a",
                        new XAttribute("k", e.Key.GetType().FullName + ":" + e.Key), new XAttribute("t", e.Value.GetType().FullName), new XAttribute("v", Write(e.Value)))));
            }
            return list;
        }

        static string Write(object v)
        {
            var floats = v as float[];
            // Float arrays become space-separated round-trip ("R") numbers.
            if (floats != null) return string.Join(" ", floats.Select(f => f.ToString("R", CultureInfo.InvariantCulture)).ToArray());
            // Colours are written as eight hex ARGB digits; an empty colour is written as "".
            if (v is Color) return ((Color)v).IsEmpty ? "" : ((Color)v).ToArgb().ToString("x8");
            return TypeDescriptor.GetConverter(v.GetType()).ConvertToInvariantString(v);
        }

        static Type TypeOf(string name)
        {
            // Tries Type.GetType, then the editor's assembly, then System.Drawing's.
            return Type.GetType(name) ?? typeof(Document).Assembly.GetType(name) ?? typeof(Color).Assembly.GetType(name);
        }

        static Hashtable Attributes(XElement run)
        {
            var h = new Hashtable();
            foreach (XElement a in run.Elements("a"))
            {
                string k = (string)a.Attribute("k"), v = (string)a.Attribute("v");
                // The key text is split at its first colon into a type name and the key itself.
                Type kt = TypeOf(k.Substring(0, k.IndexOf(':'))), vt = TypeOf((string)a.Attribute("t"));
                // Entries whose key or value type cannot be found are dropped.
                if (kt == null || vt == null) continue;
                // Enum keys are parsed back to their enum value; any other key stays a string.
                object key = kt.IsEnum ? Enum.Parse(kt, k.Substring(k.IndexOf(':') + 1)) : k.Substring(k.IndexOf(':') + 1);
                h[key] = vt == typeof(Color) ? (v == "" ? Color.Empty : Color.FromArgb(int.Parse(v, NumberStyles.HexNumber)))
                    : vt == typeof(float[]) ? v.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(f => float.Parse(f, CultureInfo.InvariantCulture)).ToArray()
                    : TypeDescriptor.GetConverter(vt).ConvertFromInvariantString(v);
            }
            return h;
        }
    }
}
