// A stand-in for Aspose.Words, which needs a paid licence: a node is a paragraph or table of a DocumentFormat.OpenXml body.
using System.Linq;
using System.Text.RegularExpressions;
using Aspose.Words.Replacing;
using DocumentFormat.OpenXml;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    public enum ImportFormatMode
    {
        KeepSourceFormatting,
        KeepDifferentStyles
    }

    public class Node
    {
        internal readonly OpenXmlElement element;

        internal Node(OpenXmlElement element, Document document)
        {
            this.element = element;
            Document = document;
        }

        public Document Document { get; }

        public Range Range => new Range(element);

        public string GetText() => string.Concat(element.Descendants<W.Text>().Select(t => t.Text)) + "\r";
    }

    public class Range
    {
        private readonly OpenXmlElement element;

        internal Range(OpenXmlElement element)
        {
            this.element = element;
        }

        // Replaces each match inside the texts of the runs, so that every run keeps its formatting;
        // the replacement goes into the run where the match starts.
        public void Replace(Regex pattern, string replacement, FindReplaceOptions options)
        {
            var texts = element.Descendants<W.Text>().ToList();
            var matches = pattern.Matches(string.Concat(texts.Select(t => t.Text)));
            for (int i = matches.Count - 1; i >= 0; i--)
            {
                int start = matches[i].Index, end = start + matches[i].Length, position = 0;
                foreach (var text in texts)
                {
                    int length = text.Text.Length;
                    int from = System.Math.Clamp(start - position, 0, length), to = System.Math.Clamp(end - position, 0, length);
                    bool holdsStart = start >= position && start < position + length;
                    if (from < to || holdsStart)
                    {
                        text.Text = text.Text.Substring(0, from) + (holdsStart ? replacement : "") + text.Text.Substring(to);
                        text.Space = SpaceProcessingModeValues.Preserve;
                    }
                    position += length;
                }
            }
        }
    }

    // Carries a node's text and direct formatting; styles are not carried, so both modes are the same here.
    public class NodeImporter
    {
        private readonly Document destination;

        public NodeImporter(Document source, Document destination, ImportFormatMode mode)
        {
            this.destination = destination;
        }

        public Node ImportNode(Node node, bool isImportChildren) => new Node(node.element.CloneNode(isImportChildren), destination);
    }
}
