/*
 * Cleans marker prefixes and separator runs out of Aspose nodes and extracts plain text values
 * from them. The Process methods edit the node's own range in place and return the same node, with
 * null passed through unchanged. The Extract and Check methods only read the node's text and throw
 * on a null node.
 */
using Aspose.Words;
using Aspose.Words.Fonts;
using Aspose.Words.Replacing;



using System;
using System.Text.RegularExpressions;

namespace WordManager.Spliter {
    class ContentProcessor {
        private readonly Regex materialTitleRegex = new Regex(@"^[\s]*材料(：|:)[\s]*");
        private readonly Regex titleRegex = new Regex(@"^[\s]*题干(：|:)[\s]*");
        /// <summary>
        /// Matches runs of two or more '#', used as section separators; a single '#' is left alone.
        /// </summary>
        private readonly Regex splitRegex = new Regex(@"##+");
        private readonly Regex optionsRegex = new Regex(@"^[\s]*选项(：|:)[\s]*");

        private readonly Regex codeRegex = new Regex(@"^[\s]*试题编码(：|:)[\s]*");
        private readonly Regex answerRegex = new Regex(@"^[\s]*【答案】[\s]*");
        /// <summary>
        /// Requires at least one non-whitespace character after the marker, so a source line with
        /// only the marker fails CheckHasSource.
        /// </summary>
        private readonly Regex sourceRegex = new Regex(@"^[\s]*文段出处(：|:)[\s]*[^\s]+");

        public Node ProcessMaterialTitle(Node node) {
            if (node != null) {
                node.Range.Replace(materialTitleRegex, String.Empty, new FindReplaceOptions());
            }

            return node;
        }

        public Node ProcessTitle(Node node) {
            if (node != null) {
                node.Range.Replace(titleRegex, String.Empty, new FindReplaceOptions());
            }

            return node;
        }

        /// <summary>
        /// Deletes every "##"-style run anywhere in the node, not just at its end.
        /// </summary>
        public Node ProcessSplitChars(Node node) {
            if (node != null) {
                var option = new FindReplaceOptions {
                    PreserveMetaCharacters = true
                };
                node.Range.Replace(splitRegex, "", option);
            }
            return node;
        }

        public Node ProcessOptions(Node node) {
            if (node != null) {
                node.Range.Replace(optionsRegex, String.Empty, new FindReplaceOptions());
            }
            return node;
        }

        /// <summary>
        /// Removes the marker, then every full-width period, then trims; a paragraph text
        /// "【答案】B。\r" yields "B".
        /// </summary>
        public string ExtractAnswer(Node node) {
            return answerRegex.Replace(node.GetText(), String.Empty).Replace("。", String.Empty).Trim();
        }

        /// <summary>
        /// Trim also drops the paragraph's trailing "\r"; "试题编码：A01\r" yields "A01".
        /// </summary>
        public string ExtractCode(Node node) {
            return codeRegex.Replace(node.GetText(), String.Empty).Trim();
        }

        public bool CheckHasSource(Node node) {
            return sourceRegex.IsMatch(node.GetText());
        }
    }
}
