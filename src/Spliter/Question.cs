/*
 * One question's sections as lists of top-level nodes. The property setters clean each section as
 * it is assigned and capture the answer text and question code as side effects. Save then writes
 * three files named from the code: a question document with topic and options, an answer document
 * with answer, directions, explain and optional source, and a JSON meta file.
 */
using Aspose.Words;
using Aspose.Words.Fonts;
using Aspose.Words.Replacing;
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace WordManager.Spliter {
    class Question {
        private readonly ContentProcessor contentProcessor = new ContentProcessor();

        private List<Node> topic;
        private List<Node> options;
        private List<Node> answer;
        private List<Node> directions;
        private List<Node> explain;
        private List<Node> source;
        private List<Node> code;
        /// <summary>
        /// Set only by the Answer and Code setters; they have no setter of their own.
        /// </summary>
        private string answerContent;
        private string codeContent;

        public List<Node> Topic {
            get { return this.topic; }
            set { this.topic = ProcessTopic(value); }
        }

        public List<Node> Options {
            get { return this.options; }
            set { this.options = ProcessOptions(value); }
        }

        /// <summary>
        /// The answer marker line is kept in the nodes and appears in the answer document; only the
        /// extracted text has it removed.
        /// </summary>
        public List<Node> Answer {
            get { return this.answer; }
            set { this.answer = ProcessAnswer(value); }
        }

        public List<Node> Directions {
            get { return this.directions; }
            set { this.directions = ProcessDirections(value); }
        }

        /// <summary>
        /// Stored unchanged, so the explain marker line stays in the answer document.
        /// </summary>
        public List<Node> Explain {
            get { return this.explain; }
            set { this.explain = value; }
        }

        /// <summary>
        /// Becomes null when the source line has nothing after its marker, which leaves the source
        /// out of the answer document.
        /// </summary>
        public List<Node> Source {
            get { return this.source; }
            set { this.source = ProcessSource(value); }
        }

        public List<Node> Code {
            get { return this.code; }
            set { this.code = ProcessCode(value); }
        }

        public string AnswerContent {
            get { return answerContent; }
        }

        public string CodeContent {
            get { return codeContent; }
        }

        /// <summary>
        /// Each Process method maps a null or empty list to null, which IsValid later treats as a
        /// missing section.
        /// </summary>
        private List<Node> ProcessTopic(List<Node> nodes) {
            if (nodes == null || nodes.Count < 1) {
                return null;
            }

            nodes[0] = contentProcessor.ProcessTitle(nodes[0]);

            return nodes;
        }

        private List<Node> ProcessOptions(List<Node> nodes) {
            if (nodes == null || nodes.Count < 1) {
                return null;
            }

            nodes[0] = contentProcessor.ProcessOptions(nodes[0]);

            return nodes;
        }

        private List<Node> ProcessAnswer(List<Node> nodes) {
            if (nodes == null || nodes.Count < 1) {
                return null;
            }

            this.answerContent = contentProcessor.ExtractAnswer(nodes[0]);

            return nodes;
        }

        private List<Node> ProcessDirections(List<Node> nodes) {
            if (nodes == null || nodes.Count < 1) {
                return null;
            }

            var end = nodes.Count - 1;
            // Only the last node is scanned for separator runs, as the separator ends the
            // directions section.
            nodes[end] = contentProcessor.ProcessSplitChars(nodes[end]);

            return nodes;
        }

        private List<Node> ProcessSource(List<Node> nodes) {
            if (nodes == null || nodes.Count < 1) {
                return null;
            }

            if (!contentProcessor.CheckHasSource(nodes[0])) {
                return null;
            }

            return nodes;
        }

        private List<Node> ProcessCode(List<Node> nodes) {
            if (nodes == null || nodes.Count < 1) {
                return null;
            }

            // Separators are stripped before extraction, so a first node "试题编码：A01##\r" gives
            // codeContent "A01".
            nodes[0] = contentProcessor.ProcessSplitChars(nodes[0]);
            this.codeContent = contentProcessor.ExtractCode(nodes[0]);

            return nodes;
        }

        /// <summary>
        /// Returns false without writing when a required section or the code is missing. For code
        /// "A01" it writes root + "A01-q.docx", "A01-a.docx" and "A01-m.json".
        /// </summary>
        public Boolean Save(string root) {
            if (!IsValid()) {
                return false;
            }

            SaveQuestionDoc(root + GetQuestionFileName());
            SaveAnswerDoc(root + GetAnswerFileName());
            SaveMeta(root + this.codeContent + "-m.json");

            return true;
        }

        private string GetQuestionFileName() {
            return this.codeContent + "-q.docx";
        }

        private string GetAnswerFileName() {
            return this.codeContent + "-a.docx";
        }

        private Boolean IsValid() {
            // Source is the only optional section.
            return topic != null && options != null && answer != null && directions != null && explain != null && code != null && !String.IsNullOrEmpty(codeContent);
        }

        private void SaveQuestionDoc(string path) {
            // The importer is bound to the topic's document; this works because every section's
            // nodes come from the same source document.
            var doc = this.topic[0].Document;
            Document questionDoc = new Document();
            NodeImporter importer = new NodeImporter(doc, questionDoc, ImportFormatMode.KeepDifferentStyles);
            Body body = questionDoc.FirstSection.Body;
            body.RemoveAllChildren();

            foreach (Node node in this.topic) {
                body.AppendChild(importer.ImportNode(node, true));
            }

            foreach (Node node in options) {
                body.AppendChild(importer.ImportNode(node, true));
            }

            questionDoc.Save(path);
        }

        private void SaveAnswerDoc(string path) {
            var doc = this.topic[0].Document;
            Document answerDoc = new Document();
            NodeImporter importer = new NodeImporter(doc, answerDoc, ImportFormatMode.KeepDifferentStyles);
            Body body = answerDoc.FirstSection.Body;
            body.RemoveAllChildren();

            foreach (Node node in answer) {
                body.AppendChild(importer.ImportNode(node, true));
            }

            foreach (Node node in directions) {
                body.AppendChild(importer.ImportNode(node, true));
            }

            foreach (Node node in explain) {
                body.AppendChild(importer.ImportNode(node, true));
            }

            if (source != null) {
                foreach (Node node in source) {
                    body.AppendChild(importer.ImportNode(node, true));
                }
            }

            answerDoc.Save(path);
        }

        /// <summary>
        /// Unlike the material meta, this one also records both document file names.
        /// </summary>
        private void SaveMeta(string path) {
            var meta = new QuestionMeta {
                Code = codeContent,
                Answer = AnswerContent,
                QuestionFile = GetQuestionFileName(),
                AnswerFile = GetAnswerFileName()
            };
            File.WriteAllText(path, JsonConvert.SerializeObject(meta));
        }
    }

    /// <summary>
    /// Shared by the per-question meta files and the question list inside the material meta.
    /// </summary>
    public class QuestionMeta {
        [JsonProperty("code")]
        public string Code {
            get; set;
        }

        [JsonProperty("answer")]
        public string Answer {
            get; set;
        }

        [JsonProperty("questionFile")]
        public string QuestionFile {
            get;set;
        }

        [JsonProperty("answerFile")]
        public string AnswerFile {
            get;set;
        }
    }
}
