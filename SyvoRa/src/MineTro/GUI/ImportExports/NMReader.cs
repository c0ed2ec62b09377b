using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GNUstep.Foundation;
using MineTro.Datas;
using MineTro.Utils.Logging;

namespace MineTro.GUI.ImportExports
{
    /// <summary>
    /// Reads a document from, or writes a map to, a file of another program's format. LoadFile()
    /// and Save(map) ask for the file; a file that cannot be read or written is reported and
    /// nothing is opened or written.
    /// </summary>
    public abstract class NMReader : IDisposable
    {
        /// <summary>The file dialog filter of the format.</summary>
        protected abstract string Filter { get; }

        public NMMapsDoc LoadFile()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = Filter;
                if (dialog.ShowDialog() != DialogResult.OK)
                    return null;
                try
                {
                    return LoadFile(dialog.FileName);
                }
                catch (Exception exc) when (IsFileError(exc))
                {
                    Report(exc, "The file {0} could not be imported:\r\n{1}", dialog.FileName);
                    return null;
                }
            }
        }

        public virtual NMMapsDoc LoadFile(string path)
        {
            throw new NotSupportedException();
        }

        public void Save(NMMap map)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = Filter;
                dialog.FileName = NMHelper.GetMapName(map);
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                try
                {
                    Save(map, dialog.FileName);
                }
                catch (Exception exc) when (IsFileError(exc))
                {
                    Report(exc, "The file {0} could not be written:\r\n{1}", dialog.FileName);
                }
            }
        }

        public virtual void Save(NMMap map, string path)
        {
            throw new NotSupportedException();
        }

        public virtual void Dispose()
        {
        }

        static bool IsFileError(Exception exc)
        {
            return exc is IOException || exc is UnauthorizedAccessException || exc is System.Xml.XmlException || exc is FormatException;
        }

        static void Report(Exception exc, string format, string path)
        {
            Logger.Shared.Log(LogSeverity.Warning, exc);
            MessageBox.Show(string.Format(format, path, exc.Message), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// One topic of an outline while it moves between a file and a map.
        /// </summary>
        protected internal class Topic
        {
            public string Text = "";
            public readonly List<Topic> Children = new List<Topic>();

            public Topic Add(string text)
            {
                Topic t = new Topic();
                t.Text = text ?? "";
                Children.Add(t);
                return t;
            }
        }

        /// <summary>
        /// A new document with one map whose root and branches hold the topics.
        /// </summary>
        protected static NMMapsDoc CreateDocument(Topic root)
        {
            NMMapsDoc doc = NMHelper.CreateDocument();
            NMMap map = (NMMap)doc.ObjectInMapsAtIndex(0);
            NMHelper.SetText(map.Root(), root.Text);
            AddChildren(map.Root(), root);
            doc.UndoManager().RemoveAllActions();
            return doc;
        }

        static void AddChildren(NMMapBranch branch, Topic topic)
        {
            foreach (Topic child in topic.Children)
                AddChildren(NMHelper.AddChild(branch, child.Text), child);
        }

        /// <summary>
        /// The topics of a map: each branch's text and children.
        /// </summary>
        protected static Topic ReadMap(NMMap map)
        {
            return ReadBranch(map.Root());
        }

        static Topic ReadBranch(NMMapBranch branch)
        {
            Topic t = new Topic();
            t.Text = NMHelper.GetText(branch);
            foreach (NMMapBranch child in branch.Children())
                t.Children.Add(ReadBranch(child));
            return t;
        }
    }
}
