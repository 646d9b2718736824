/*
 * Splits a document of standalone questions into per-question files. DoSplit starts a new group at
 * each topic marker. SplitQuestion cuts that group into sections at the other markers and saves it
 * as one Question, with no material document.
 */
using System.Collections.Generic;
using Aspose.Words;

namespace WordManager.Spliter {
    class SimpleWordSpliter : BaseWordSpliter {
        private readonly ContentChecker checker = new ContentChecker();

        public SimpleWordSpliter(string sourceFile, string targetDirectory) : base(sourceFile, targetDirectory) {
        }

        /// <summary>
        /// Nodes before the first topic marker are ignored; false is returned when there is no
        /// topic marker or at the first question that fails to save.
        /// </summary>
        protected override bool DoSplit() {
            var word = new Document(sourceFile);
            List<Node> list = null;
            foreach (var node in word.FirstSection.Body.ChildNodes) {
                var content = node.GetText();
                if (checker.IsTopicStart(content)) {
                    if (list != null) {
                        if (!SplitQuestion(list)) {
                            return false;
                        }
                    }
                    list = new List<Node>();
                }
                if (list != null) {
                    list.Add(node);
                }
            }

            if (list != null) {
                return SplitQuestion(list);
            }

            return false;
        }

        /// <summary>
        /// The group always begins with its topic node, so question is created on the first pass.
        /// The topic marker does not close any section; as in the materials splitter, each later
        /// marker assigns the nodes gathered since the previous one.
        /// </summary>
        protected bool SplitQuestion(List<Node> nodes) {
            Question question = null;
            var list = new List<Node>();

            foreach (var node in nodes) {
                var content = node.GetText();

                if (checker.IsTopicStart(content)) {
                    question = new Question();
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

                // The marker line starts the new section, where the matching setter strips or
                // keeps it.
                list.Add(node);
            }

            // All nodes after the code marker form the code section.
            question.Code = list;

            return question.Save(this.targetDirectory);
        }
    }
}
