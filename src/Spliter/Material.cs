/*
 * Holds the material nodes shared by a group of questions and writes them to their own document.
 * Assigning Contents cleans the list in place: the marker is stripped from the first node,
 * separator runs from the last, and the first node is dropped if only an empty paragraph remains.
 * Save imports the cleaned nodes into a new document.
 */
using Aspose.Words;

using System;
using System.Collections.Generic;

namespace WordManager.Spliter {
    class Material {
        private List<Node> contents;
        private readonly ContentProcessor contentProcessor = new ContentProcessor();

        public List<Node> Contents {
            get { return this.contents; }
            // The setter returns null for a null or empty list, so Save later reports false.
            set { this.contents = ProcessContent(value); }
        }

        private List<Node> ProcessContent(List<Node> nodes) {
            if (nodes == null || nodes.Count < 1) {
                return null;
            }

            // end is taken before the possible removal, so with one node both cleanups hit the
            // same node.
            var end = nodes.Count - 1;
            nodes[0] = contentProcessor.ProcessMaterialTitle(nodes[0]);
            nodes[end] = contentProcessor.ProcessSplitChars(nodes[end]);

            // A marker-only paragraph is just "\r" after stripping, so the removal avoids a blank
            // first line.
            if (nodes[0].GetText() == "\r") {
                nodes.RemoveAt(0);
            }

            return nodes;
        }

        /// <summary>
        /// Returns false without writing when there is no content; otherwise the import source is
        /// the document owning the first node, and any existing file at path is overwritten.
        /// </summary>
        public Boolean Save(string path) {
            if (this.contents == null) {
                return false;
            }

            Document doc = new Document();
            NodeImporter importer = new NodeImporter(this.contents[0].Document, doc, ImportFormatMode.KeepDifferentStyles);
            Body body = doc.FirstSection.Body;
            body.RemoveAllChildren();

            foreach (var node in this.contents) {
                body.AppendChild(importer.ImportNode(node, true));
            }

            doc.Save(path);

            return true;
        }
    }
}
