/*
 * Recognizes the marker lines that open each section of a question in the source document. Both
 * splitters test the text of each top-level node against these checks to find section boundaries.
 * Every pattern is anchored at the start, allows leading whitespace, and except for the answer
 * marker accepts either a full-width or an ASCII colon.
 */
using System;
using System.Text.RegularExpressions;

namespace WordManager.Spliter {
    class ContentChecker {
        /// <summary>
        /// For example, "  材料：text" and "材料:text" both match, but "text 材料：" does not because of
        /// the start anchor.
        /// </summary>
        private readonly Regex materialRegex = new Regex(@"^[\s]*材料(：|:)[\s]*");
        private readonly Regex topicRegex = new Regex(@"^[\s]*题干(：|:)[\s]*");
        private readonly Regex optionsRegex = new Regex(@"^[\s]*选项(：|:)[\s]*");
        /// <summary>
        /// The answer marker is a bracketed word with no colon, so only "【答案】" itself at the start
        /// of the line matches.
        /// </summary>
        private readonly Regex answerRegex = new Regex(@"^[\s]*【答案】[\s]*");
        private readonly Regex directionsRegex = new Regex(@"^[\s]*思路点拨(：|:)[\s]*");
        private readonly Regex explainRegex = new Regex(@"^[\s]*完整解析(：|:)[\s]*");
        private readonly Regex sourceRegex = new Regex(@"^[\s]*文段出处(：|:)[\s]*");
        private readonly Regex codeRegex = new Regex(@"^[\s]*试题编码(：|:)[\s]*");

        public bool IsMaterialStart(String content) {
            return this.materialRegex.IsMatch(content);
        }

        public bool IsTopicStart(String content) {
            return this.topicRegex.IsMatch(content);
        }

        public bool IsOptionsStart(String content) {
            return this.optionsRegex.IsMatch(content);
        }

        public bool IsAnswerStart(String content) {
            return this.answerRegex.IsMatch(content);
        }

        public bool IsDirectionsStart(String content) {
            return this.directionsRegex.IsMatch(content);
        }

        public bool IsExplainStart(String content) {
            return this.explainRegex.IsMatch(content);
        }

        public bool IsSourceStart(String content) {
            return this.sourceRegex.IsMatch(content);
        }

        public bool IsCodeStart(String content) {
            return this.codeRegex.IsMatch(content);
        }
    }
}
