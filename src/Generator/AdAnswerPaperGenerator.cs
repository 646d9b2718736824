/*
 * Builds one answer document from a JSON array of metadata entries. Each Question entry is
 * remembered, and each later Answer entry is paired with the most recent Question. For that pair,
 * a temporary document is assembled from the question's options picked by the answer's choices,
 * followed by the answer's explanation. It is prefixed with the answer's order number and its
 * top-level nodes are appended to the output body. The output is saved only if every answer
 * succeeds.
 */
using System;
using System.IO;
using Aspose.Words;
using Newtonsoft.Json;

using WordManager.Generator.Model;
using WordManager.Generator.Parser;

namespace WordManager.Generator {
    public class AdAnswerPaperGenerator {
        /// <summary>
        /// Returns 0 after saving to targetPath, 1 when the meta file gives no entries, and
        /// otherwise the first nonzero status from AddAnswer, in which case nothing is written.
        /// </summary>
        public int DoGenerator(string metaPath, string targetPath) {
            var metas = ParseMeta(metaPath);
            if(metas == null || metas.Length < 1) {
                return 1;
            }

            var doc = new Document();
            var status = 0;
            // Holds the nearest preceding Question entry, so the order of entries in the JSON
            // decides which question each answer is matched with.
            PaperFileMeta question = null;
            foreach(var meta in metas) {
                switch(meta.Type) {
                    case DocPartTypes.Question:
                        question = meta;
                        break;
                    case DocPartTypes.Answer:
                        status = AddAnswer(doc, meta, question);
                        break;
                    default:
                        break;
                }

                // The first failing answer ends the run before Save, so a partial document is
                // never written.
                if (status != 0) {
                    return status;
                }
            }

            if(status != 0) {
                return status;
            }
            // The output document's initial empty paragraph is never removed, so the appended
            // answers follow it.
            doc.Save(targetPath);

            return 0;
        }

        /// <summary>
        /// Reads the whole file and deserializes it as an array; a JSON null yields null, which
        /// DoGenerator treats like an empty list.
        /// </summary>
        private PaperFileMeta[] ParseMeta(String filePath) {
            var file = File.ReadAllText(filePath);
            return JsonConvert.DeserializeObject<PaperFileMeta[]>(file);
        }

        private ExportedQuestion GetQuestion(PaperFileMeta meta) {
            if (meta.Doc == null) {
                return null;
            }

            var word = new Document(meta.Doc);
            return QuestionParser.Parse(word.FirstSection.Body.ChildNodes);
        }

        /// <summary>
        /// Returns null when either document path is missing or the question document does not
        /// parse. Otherwise it returns a fresh document holding, for each choice in answer order,
        /// the options the question picks for it, and then every explanation node of the answer.
        /// </summary>
        private Document GetAnswerDoc(PaperFileMeta meta, PaperFileMeta questionMeta) {
            if(meta.Doc == null || questionMeta.Doc == null) {
                return null;
            }

            var questionWord = new Document(questionMeta.Doc);
            var question = QuestionParser.Parse(questionWord.FirstSection.Body.ChildNodes);
            if(question == null) {
                return null;
            }
            var paperWord = new Document();
            // Nodes come from two different source documents, so each source gets its own importer
            // bound to the shared target.
            var paperImporter = new NodeImporter(questionWord, paperWord, ImportFormatMode.KeepDifferentStyles);

            var word = new Document(meta.Doc);
            var importer = new NodeImporter(word, paperWord, ImportFormatMode.KeepDifferentStyles);
            var answer = AnswerParser.Parse(word.FirstSection.Body.ChildNodes);
            var paperBody = paperWord.FirstSection.Body;
            // Clears the default empty paragraph so the result starts with the first picked
            // option.
            paperBody.RemoveAllChildren();
            foreach (var choice in answer.Choices) {
                var options = question.PickOptions(choice);
                // A choice that picks no options contributes nothing.
                if (options != null) {
                    foreach (var option in options) {
                        paperBody.AppendChild(paperImporter.ImportNode(option, true));
                    }
                }
            }
            foreach (var node in answer.Explain) {
                paperBody.AppendChild(importer.ImportNode(node, true));
            }
            return paperWord;
        }

        /// <summary>
        /// Status codes: 1 when either entry has no document path, 2 when the combined answer
        /// document cannot be built, 0 after its nodes are appended to doc.
        /// </summary>
        private int AddAnswer(Document doc, PaperFileMeta meta, PaperFileMeta questionMeta) {
            if (meta.Doc == null || questionMeta.Doc == null) {
                return 1;
            }

            var originAnswer = GetAnswerDoc(meta, questionMeta);
            if (originAnswer == null) {
                return 2;
            }
            var builder = new DocumentBuilder(originAnswer);
            // A new builder's cursor sits at the document start, so for Order 3 the text "3.【答案】"
            // opens the first paragraph, ahead of the first option.
            builder.Write(meta.Order.ToString() + ".【答案】");

            // Copies every top-level node of the combined document into the output, keeping
            // distinct styles from the source.
            var importer = new NodeImporter(originAnswer, doc, ImportFormatMode.KeepDifferentStyles);
            var paperBody = doc.FirstSection.Body;
            foreach (var node in originAnswer.FirstSection.Body.ChildNodes) {
                paperBody.AppendChild(importer.ImportNode(node, true));
            }

            return 0;
        }
    }
}
