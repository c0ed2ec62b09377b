/*
 * Converts the document model to and from XML, and turns single setting values into elements for
 * both document files and the stored preferences. A document element holds its own values, then
 * resource names, cached data blobs keyed by name, and one element per map. Each map holds its
 * branch tree written recursively, plus links that refer to branches by position in a
 * parents-first walk. Every model object is written as its Values bag, one "v" element per key,
 * and refilled by Fill. Graphics record their class name and are recreated by reflection.
 */
namespace MineTro.Datas.XmlPasteboard
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Globalization;
	using System.Linq;
	using System.Xml.Linq;
	using GNUstep.AppKit;
	using GNUstep.Foundation;

	/// <summary>
	/// The model as XML: a document with its maps, branch trees, graphics, notes and link lines,
	/// each object with the values it holds. Used for document files, for copying a map to another
	/// document and for the stored preferences.
	/// </summary>
	internal static class NMXmlArchiver
	{
		/// <summary>
		/// Written on every document element; ReadDocument does not read it back.
		/// </summary>
		internal const string Version = "1";
		/// <summary>
		/// Numbers use the invariant culture so files read the same under any locale, for example
		/// 1.5 and never "1,5".
		/// </summary>
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		internal static XElement WriteDocument(NMMapsDoc d)
		{
			// Reading picks children by element name, so the order of the element kinds does not
			// matter, while the order within maps is kept.
			return new XElement("NMMapsDoc", new XAttribute("version", Version), Values(d),
				d.resources.Select(r => new XElement("resource", new XAttribute("name", r.Name().ToString()))),
				d.cache.Select(c => WriteValue("data", c.Key, c.Value)),
				d.maps.Select(WriteMap));
		}

		internal static NMMapsDoc ReadDocument(XElement x)
		{
			var d = Fill(new NMMapsDoc(), x);
			foreach (XElement r in x.Elements("resource"))
				d.resources.Add(new NMResource { doc = d }.InitWithResourceNameUndoManager((string)r.Attribute("name"), d.UndoManager()));
			foreach (XElement c in x.Elements("data"))
				d.cache[(string)c.Attribute("k")] = (NSData)ReadValue(c);
			foreach (XElement m in x.Elements("map"))
				d.maps.Add(ReadMap(m, d));
			return d;
		}

		internal static XElement WriteMap(NMMap m)
		{
			// Numbers branches by their position in Subtree, so links reload correctly only if
			// Subtree yields the same parents-first order ReadBranch builds. For a root with
			// children A (holding A1) and B, the numbers are root 0, A 1, A1 2, B 3. A link to a
			// branch outside the tree throws KeyNotFoundException.
			var ids = m.root.Subtree().Select((b, i) => new { b, i }).ToDictionary(p => p.b, p => p.i);
			return new XElement("map", Values(m), WriteBranch(m.root),
				m.links.Select(l => new XElement("link", new XAttribute("from", ids[l.branch]), new XAttribute("to", ids[l.end]), Values(l))));
		}

		internal static NMMap ReadMap(XElement x, NMMapsDoc d)
		{
			var m = Fill(new NMMap { doc = d }, x);
			var list = new List<NMMapBranch>();
			// The whole tree, and with it the index list, is read before any link, so link indices
			// can resolve.
			m.Attach(ReadBranch(x.Element("branch"), list), null, 0);
			foreach (XElement l in x.Elements("link"))
				m.links.Add(Fill(new NMLinkLine { branch = list[(int)l.Attribute("from")], end = list[(int)l.Attribute("to")] }, l));
			return m;
		}

		static XElement WriteBranch(NMMapBranch b)
		{
			// Graphic returns null for an absent graphic, and XElement skips null content, so the
			// role element is omitted and ReadGraphic later gives null.
			return new XElement("branch", Values(b), Graphic("main", b.main), Graphic("text", b.text), Graphic("image", b.image),
				Graphic("connection", b.connection), b.linked.Select(g => Graphic("linked", g)),
				b.texts.Select(t => new XElement("note", Values(t))), b.children.Select(WriteBranch));
		}

		/// <summary>Reads a branch and its subtree; list receives them parents first, as WriteMap numbers them.</summary>
		static NMMapBranch ReadBranch(XElement x, List<NMMapBranch> list)
		{
			var b = Fill(new NMMapBranch(), x);
			// Added before its children are read, which gives the parents-first numbering that
			// WriteMap's indices assume.
			list.Add(b);
			b.SetMain(ReadGraphic(x.Element("main")), (NMConnectionGraphic)ReadGraphic(x.Element("connection")));
			b.text = (NMTextArea)ReadGraphic(x.Element("text"));
			b.image = ReadGraphic(x.Element("image"));
			b.Own(b.text);
			b.Own(b.image);
			foreach (XElement g in x.Elements("linked")) { NMGraphic lg = ReadGraphic(g); b.Own(lg); b.linked.Add(lg); }
			foreach (XElement t in x.Elements("note")) b.texts.Add(Fill(new NMAttachedText { branch = b }, t));
			// Children are read recursively in document order, and each gets its parent set before
			// joining the list of children.
			foreach (XElement c in x.Elements("branch")) { NMMapBranch cb = ReadBranch(c, list); cb.parent = b; b.children.Add(cb); }
			return b;
		}

		static XElement Graphic(string role, NMGraphic g)
		{
			// Only the simple type name is kept, so reading depends on the class living in
			// MineTro.Datas.
			return g == null ? null : new XElement(role, new XAttribute("class", g.GetType().Name), Values(g));
		}

		static NMGraphic ReadGraphic(XElement x)
		{
			if (x == null) return null;
			// Looked up only in NMGraphic's assembly and namespace; an unknown name or a
			// non-graphic type throws FormatException. CreateInstance needs a public parameterless
			// constructor.
			Type t = typeof(NMGraphic).Assembly.GetType("MineTro.Datas." + (string)x.Attribute("class"));
			if (t == null || !typeof(NMGraphic).IsAssignableFrom(t)) throw new FormatException("Unknown graphic " + (string)x.Attribute("class"));
			return Fill((NMGraphic)Activator.CreateInstance(t), x);
		}

		static IEnumerable<XElement> Values(NMObject o) { return o.Values.Select(p => WriteValue("v", p.Key, p.Value)); }

		static T Fill<T>(T o, XElement x) where T : NMObject
		{
			// Only direct "v" children are read; a repeated key keeps the last value.
			foreach (XElement v in x.Elements("v")) o.Values[(string)v.Attribute("k")] = ReadValue(v);
			return o;
		}

		/// <summary>
		/// The round-trip "R" format keeps all digits, so parsing the text back as float gives the
		/// same float.
		/// </summary>
		static string F(double f) { return f.ToString("R", Inv); }

		/// <summary>
		/// Space-separated numbers, for example "3 -3" gives [3, -3].
		/// </summary>
		static float[] Floats(XElement e) { return ((string)e.Attribute("v")).Split(' ').Select(s => float.Parse(s, Inv)).ToArray(); }

		/// <summary>One value as an element: its type in "t", a scalar in "v", runs or items as children.</summary>
		internal static XElement WriteValue(string name, string key, object value)
		{
			// A null key omits the attribute, as for array items.
			var e = new XElement(name, key == null ? null : new XAttribute("k", key));
			string t, v = null;
			switch (value) {
			case int i: t = "i"; v = i.ToString(Inv); break;
			case float f: t = "f"; v = F(f); break;
			case bool b: t = "b"; v = b ? "1" : "0"; break;
			case NSString s: t = "s"; v = s.ToString(); break;
			case NSNumber n: t = "n"; v = F(n.DoubleValue()); break;
			// Written as eight hex digits of ARGB; opaque white is "ffffffff", which int.Parse
			// with HexNumber reads back as -1, the ARGB value FromArgb expects.
			case NSColor c: t = "c"; v = ((Color)c).ToArgb().ToString("x8"); break;
			// Reading splits at the last '|', so a font name containing '|' survives.
			case NSFont f: t = "F"; v = f.FontName() + "|" + F(f.PointSize()); break;
			// Only the alignment of a paragraph style is kept.
			case NSParagraphStyle ps: t = "P"; v = ((int)ps.Alignment()).ToString(Inv); break;
			case NSPoint p: t = "p"; v = F(p.x) + " " + F(p.y); break;
			case NSSize z: t = "z"; v = F(z.width) + " " + F(z.height); break;
			case RectangleF r: t = "r"; v = string.Join(" ", new[] { r.X, r.Y, r.Width, r.Height }.Select(n => F(n))); break;
			case NSDate d: t = "d"; v = F(d.TimeIntervalSince1970()); break;
			case NSData x: t = "x"; v = Convert.ToBase64String(x.GetBytes()); break;
			case NSTextAttachment ta: t = "A"; v = Convert.ToBase64String(ta.FileWrapper().RegularFileContents().GetBytes()); break;
			case NSAttributedString a:
				t = "t";
				var r0 = new NSRange();
				// Steps from run to run: each pass moves i to the end of the effective range of
				// equal attributes, and each run stores its text in "v" with its attributes as
				// child values.
				for (uint i = 0; i < a.Length(); i = r0.location + r0.length) {
					NSDictionary attrs = a.AttributesAtIndexEffectiveRange(i, ref r0);
					e.Add(new XElement("run", new XAttribute("v", a.text.Substring((int)r0.location, (int)r0.length)),
						attrs.entries.Select(kv => WriteValue("v", kv.Key.ToString(), kv.Value))));
				}
				break;
			case NSArray a: t = "a"; e.Add(a.objects.Select(o => WriteValue("v", null, o))); break;
			// A null value also reaches this case, where value.GetType() throws
			// NullReferenceException.
			default: throw new FormatException("No file form for " + value.GetType().Name);
			}
			e.SetAttributeValue("t", t);
			// A null v removes the attribute, so text and array elements carry only "t".
			e.SetAttributeValue("v", v);
			return e;
		}

		internal static object ReadValue(XElement e)
		{
			// Null for text and array elements, whose content is in child elements.
			string v = (string)e.Attribute("v");
			switch ((string)e.Attribute("t")) {
			case "i": return int.Parse(v, Inv);
			case "f": return float.Parse(v, Inv);
			// Any text other than "1", including a missing value, reads as false.
			case "b": return v == "1";
			case "s": return new NSString(v);
			case "n": return NSNumber.cls_NumberWithDouble(double.Parse(v, Inv));
			case "c": return (NSColor)Color.FromArgb(int.Parse(v, NumberStyles.HexNumber));
			case "F": return NSFont.cls_FontWithNameSize(v.Substring(0, v.LastIndexOf('|')), float.Parse(v.Substring(v.LastIndexOf('|') + 1), Inv));
			case "P": var ps = new NSMutableParagraphStyle(); ps.SetAlignment((NSTextAlignment)int.Parse(v, Inv)); return ps;
			case "p": float[] p = Floats(e); return new NSPoint(p[0], p[1]);
			case "z": float[] z = Floats(e); return new NSSize(z[0], z[1]);
			case "r": float[] r = Floats(e); return new RectangleF(r[0], r[1], r[2], r[3]);
			case "d": return new NSCalendarDate().InitWithTimeIntervalSince1970(double.Parse(v, Inv));
			case "x": return new NSData(Convert.FromBase64String(v));
			case "A": return new NSTextAttachment().InitWithFileWrapper(new NSFileWrapper().InitRegularFileWithContents(new NSData(Convert.FromBase64String(v))));
			case "t":
				var text = new NSMutableAttributedString();
				foreach (XElement run in e.Elements("run")) {
					var attrs = new NSMutableDictionary();
					foreach (XElement a in run.Elements("v")) attrs.SetObjectForKey((id)ReadValue(a), new NSString((string)a.Attribute("k")));
					// Runs are appended in file order, rebuilding the text with each run's
					// attributes.
					text.AppendAttributedString(new NSAttributedString().InitWithStringAttributes((string)run.Attribute("v"), attrs));
				}
				return text;
			case "a":
				// Read back as a mutable array even when an immutable NSArray was written.
				var array = new NSMutableArray();
				foreach (XElement a in e.Elements("v")) array.AddObject((id)ReadValue(a));
				return array;
			// A missing or unknown type code throws FormatException.
			default: throw new FormatException("Unknown value type " + (string)e.Attribute("t"));
			}
		}
	}
}
