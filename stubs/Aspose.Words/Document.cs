// A stand-in for Aspose.Words, which needs a paid licence: a document is the body of a .docx, read and written with DocumentFormat.OpenXml.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    public class Document
    {
        internal readonly W.Body body;

        public Document()
        {
            body = new W.Body(new W.Paragraph());
        }

        public Document(string path)
        {
            using var word = WordprocessingDocument.Open(path, false);
            body = (W.Body)word.MainDocumentPart.Document.Body.CloneNode(true);
        }

        /// <summary>
        /// Gives one section over the whole body, unlike Aspose.Words, where a document can hold
        /// several sections.
        /// </summary>
        public Section FirstSection => new Section(new Body(this));

        /// <summary>
        /// Always writes a .docx package, whatever the extension, unlike Aspose.Words, which picks
        /// the save format from the extension.
        /// </summary>
        public void Save(string path)
        {
            using var word = WordprocessingDocument.Create(path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document);
            word.AddMainDocumentPart().Document = new W.Document((W.Body)body.CloneNode(true));
        }
    }

    public class Section
    {
        internal Section(Body body)
        {
            Body = body;
        }

        public Body Body { get; }
    }

    public class Body
    {
        private readonly Document document;

        internal Body(Document document)
        {
            this.document = document;
        }

        // the block nodes: paragraphs and tables, in order
        public NodeCollection ChildNodes => new NodeCollection(document.body.Elements()
            .Where(e => e is W.Paragraph || e is W.Table).Select(e => new Node(e, document)).ToList());

        public Node FirstChild => ChildNodes.FirstOrDefault();

        public Node LastChild => ChildNodes.LastOrDefault();

        public void AppendChild(Node node)
        {
            document.body.AppendChild(node.element);
        }

        public void RemoveAllChildren()
        {
            document.body.RemoveAllChildren();
        }
    }

    public class NodeCollection : IEnumerable<Node>
    {
        private readonly List<Node> nodes;

        internal NodeCollection(List<Node> nodes)
        {
            this.nodes = nodes;
        }

        public int Count => nodes.Count;

        public IEnumerator<Node> GetEnumerator() => nodes.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
