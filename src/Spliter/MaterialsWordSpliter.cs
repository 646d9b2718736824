/*
 * Splits a document of material-based questions into files. DoSplit walks the top-level nodes of
 * the first section and starts a new group at each material marker. Each finished group goes to
 * SplitMaterial, which cuts it into material and questions at the section markers and saves them.
 * The first group that fails to save stops the run.
 */
using System.Collections.Generic;
using Aspose.Words;

namespace WordManager.Spliter {
    class MaterialsWordSpliter : BaseWordSpliter {
        private readonly ContentChecker checker = new ContentChecker();
        public MaterialsWordSpliter(string sourceFile, string targetDirectory) : base(sourceFile, targetDirectory) {
        }

        /// <summary>
        /// Nodes before the first material marker are ignored, and a document with no material
        /// marker returns false.
        /// </summary>
        protected override bool DoSplit() {
            var word = new Document(sourceFile);
            List<Node> nodes = null;
            foreach (var node in word.FirstSection.Body.ChildNodes) {
                var content = node.GetText();
                if (checker.IsMaterialStart(content)) {
                    if (nodes != null) {
                        if (!SplitMaterial(nodes)) {
                            return false;
                        }
                    }
                    // The marker node itself is added to the new group just below, so each group
                    // begins with its material line.
                    nodes = new List<Node>();
                }
                if (nodes != null) {
                    nodes.Add(node);
                }
            }

            if (nodes != null) {
                return SplitMaterial(nodes);
            }

            return false;
        }

        /// <summary>
        /// list collects the nodes since the last marker. Each marker closes the section before it
        /// by assigning list to the matching property, and a section is stored only when the next
        /// marker appears. So the markers are expected in the order topic, options, answer,
        /// directions, explain, source, code.
        /// </summary>
        protected bool SplitMaterial(List<Node> nodes) {
            var q = new MaterialQuestion {
                Material = new Material(),
                Questions = new List<Question>()
            };
            var list = new List<Node>();
            Question question = null;
            foreach (var node in nodes) {
                var content = node.GetText();
                if (checker.IsTopicStart(content)) {
                    // The first topic marker closes the material; each later one closes the
                    // previous question's code section and completes that question.
                    if (question == null) {
                        q.Material.Contents = list;
                    }
                    else {
                        question.Code = list;
                        q.Questions.Add(question);
                    }
                    question = new Question();
                    list = new List<Node>();
                }

                if (checker.IsOptionsStart(content)) {
                    question.Topic = list;
                    list = new List<Node>();
                }

                if (checker.IsAnswerStart(content)) {
                    question.Options = list;
                    list = new List<Node>();
                }

                if (checker.IsDirectionsStart(content)) {
                    question.Answer = list;
                    list = new List<Node>();
                }

                if (checker.IsExplainStart(content)) {
                    question.Directions = list;
                    list = new List<Node>();
                }

                if (checker.IsSourceStart(content)) {
                    question.Explain = list;
                    list = new List<Node>();
                }

                if (checker.IsCodeStart(content)) {
                    question.Source = list;
                    list = new List<Node>();
                }

                // The marker line itself becomes the first node of the new section, which is why
                // the setters strip markers from first nodes.
                list.Add(node);
            }

            // Whatever follows the last code marker becomes the final question's code section.
            if (question != null && list != null) {
                question.Code = list;
                q.Questions.Add(question);
            }

            return q.Save(this.targetDirectory);
        }
    }
}
