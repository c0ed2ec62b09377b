/*
 * Turns outline files of three formats into new map documents, and writes one of them back out.
 * Each LoadFile parses XML into a tree of NMReader Topics through a recursive Read. It throws
 * FormatException when the expected root element is missing, and otherwise passes the tree to
 * CreateDocument. OmniOutlineImport reuses OpmlReader.Root to pick the root topic. The two
 * namespace-aware readers keep their XmlNamespaceManager in a static field that LoadFile sets
 * before Read uses it.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Xml;
using MineTro.Datas;

namespace MineTro.GUI.ImportExports
{
    /// <summary>
    /// Imports an OPML outline: each outline element becomes a branch with its text. A body
    /// with one outline makes it the root; several hang under a root named by the title.
    /// </summary>
    public class OpmlReader : NMReader
    {
        protected override string Filter { get { return "OPML files|*.opml;*.xml|All files|*.*"; } }

        public override NMMapsDoc LoadFile(string path)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(path);
            XmlNode body = xml.SelectSingleNode("/opml/body");
            // FormatException is among the errors NMReader.LoadFile() catches and reports, so a
            // wrong file shows a message instead of escaping.
            if (body == null)
                throw new FormatException("The file is no OPML document.");
            XmlNode title = xml.SelectSingleNode("/opml/head/title");
            return CreateDocument(Root(body.SelectNodes("outline"), title != null ? title.InnerText : Path.GetFileNameWithoutExtension(path), Read));
        }

        static Topic Read(XmlNode outline)
        {
            Topic t = new Topic();
            // A missing text attribute gives an empty string, so such an outline becomes a branch
            // with no text.
            t.Text = ((XmlElement)outline).GetAttribute("text");
            foreach (XmlNode child in outline.SelectNodes("outline"))
                t.Children.Add(Read(child));
            return t;
        }

        /// <summary>
        /// The root topic of a file's top-level items: the only one, or a new one holding them.
        /// </summary>
        internal static Topic Root(XmlNodeList items, string name, Func<XmlNode, Topic> read)
        {
            // Zero items also land here: the result is a root named by name with no children.
            if (items.Count == 1)
                return read(items[0]);
            Topic root = new Topic();
            root.Text = name;
            foreach (XmlNode item in items)
                root.Children.Add(read(item));
            return root;
        }
    }

    /// <summary>
    /// Imports an OmniOutliner 3 outline (.oo3: XML, gzip-compressed or not, or a package folder
    /// holding contents.xml). The first column's text of each item becomes a branch.
    /// </summary>
    public class OmniOutlineImport : NMReader
    {
        const string Ns = "http://www.omnigroup.com/namespace/OmniOutliner/v3";
        static XmlNamespaceManager names;

        protected override string Filter { get { return "OmniOutliner files|*.oo3;*.xml|All files|*.*"; } }

        public override NMMapsDoc LoadFile(string path)
        {
            // A package folder is read through its contents.xml.
            if (Directory.Exists(path))
                path = Path.Combine(path, "contents.xml");
            XmlDocument xml = new XmlDocument();
            using (Stream file = File.OpenRead(path))
            {
                // Checks the gzip magic bytes; when the first byte is not 0x1f, the second read is
                // skipped. Rewinding is needed either way, since XmlDocument and GZipStream must
                // start at the first byte.
                bool gzip = file.ReadByte() == 0x1f && file.ReadByte() == 0x8b;
                file.Position = 0;
                xml.Load(gzip ? new GZipStream(file, CompressionMode.Decompress) : file);
            }
            // Read depends on this static manager, so it must be set before the topic tree is
            // read.
            names = new XmlNamespaceManager(xml.NameTable);
            names.AddNamespace("oo", Ns);
            XmlNode root = xml.SelectSingleNode("/oo:outline/oo:root", names);
            if (root == null)
                throw new FormatException("The file is no OmniOutliner 3 document.");
            return CreateDocument(OpmlReader.Root(root.SelectNodes("oo:item", names), Path.GetFileNameWithoutExtension(path), Read));
        }

        static Topic Read(XmlNode item)
        {
            Topic t = new Topic();
            XmlNode text = item.SelectSingleNode("oo:values/oo:text", names);
            if (text != null)
            {
                System.Text.StringBuilder b = new System.Text.StringBuilder();
                foreach (XmlNode p in text.SelectNodes("oo:p", names))
                {
                    // Paragraphs are joined by newlines: paragraphs a and b give "a\nb". A first
                    // paragraph with no text adds no newline, since the builder is still empty
                    // when the next one starts.
                    if (b.Length > 0)
                        b.Append('\n');
                    // Selects lit nodes at any depth, so text nested further inside the paragraph
                    // is gathered too.
                    foreach (XmlNode lit in p.SelectNodes(".//oo:lit", names))
                        b.Append(lit.InnerText);
                }
                t.Text = b.ToString();
            }
            foreach (XmlNode child in item.SelectNodes("oo:children/oo:item", names))
                t.Children.Add(Read(child));
            return t;
        }
    }

    /// <summary>
    /// Reads and writes MindManager's XML document (Document.xml): the central topic and its
    /// sub-topics with their plain text.
    /// </summary>
    public class MindManagerXMLImport : NMReader
    {
        const string Ns = "http://schemas.mindjet.com/MindManager/Application/2003";
        static XmlNamespaceManager names;

        protected override string Filter { get { return "MindManager XML files|*.xml|All files|*.*"; } }

        public override NMMapsDoc LoadFile(string path)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(path);
            // Set before Read, which queries with the ap prefix.
            names = new XmlNamespaceManager(xml.NameTable);
            names.AddNamespace("ap", Ns);
            XmlNode topic = xml.SelectSingleNode("/ap:Map/ap:OneTopic/ap:Topic", names);
            if (topic == null)
                throw new FormatException("The file is no MindManager XML document.");
            return CreateDocument(Read(topic));
        }

        static Topic Read(XmlNode topic)
        {
            Topic t = new Topic();
            XmlElement text = (XmlElement)topic.SelectSingleNode("ap:Text", names);
            if (text != null)
                t.Text = text.GetAttribute("PlainText");
            foreach (XmlNode child in topic.SelectNodes("ap:SubTopics/ap:Topic", names))
                t.Children.Add(Read(child));
            return t;
        }

        public override void Save(NMMap map, string path)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter w = XmlWriter.Create(path, settings))
            {
                // Declares the ap prefix on the root; later elements written in the same namespace
                // take that prefix.
                w.WriteStartElement("ap", "Map", Ns);
                w.WriteStartElement("OneTopic", Ns);
                Write(w, ReadMap(map));
                w.WriteEndElement();
                w.WriteEndElement();
            }
        }

        static void Write(XmlWriter w, Topic t)
        {
            w.WriteStartElement("Topic", Ns);
            // A topic with no children gets no SubTopics element; Read accepts both forms.
            if (t.Children.Count > 0)
            {
                w.WriteStartElement("SubTopics", Ns);
                foreach (Topic child in t.Children)
                    Write(w, child);
                w.WriteEndElement();
            }
            w.WriteStartElement("Text", Ns);
            w.WriteAttributeString("PlainText", t.Text);
            w.WriteEndElement();
            w.WriteEndElement();
        }
    }
}
