/*
 * Splits the top-level nodes of a question document into a topic and lettered options. Parse tests
 * each node's text against an option pattern. Nodes before the first match form Topic, and each
 * match starts a new group, stored in Options under its letter with the matching node first.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Aspose.Words;

using WordManager.Generator.Model;

namespace WordManager.Generator.Model
{
    class ExportedQuestion
    {
        private Dictionary<string, List<Node>> options = new Dictionary<string, List<Node>>();

        private List<Node> topic;
        public List<Node> Topic
        {
            get { return topic; }
            set { topic = value; }
        }

        public Dictionary<string, List<Node>> Options
        {
            get { return options; }
            set { options = value; }
        }

        /// <summary>
        /// Returns the nodes stored under an option letter, or null when that letter never
        /// appeared.
        /// </summary>
        public List<Node> PickOptions(string optionText)
        {
            if (options.ContainsKey(optionText))
            {
                return options[optionText];
            }

            return null;
        }
    }
}

namespace WordManager.Generator.Parser
{
    static class QuestionParser
    {
        /// <summary>
        /// The text must start with a letter from A to H followed by a dot, '、' or '，'; for B、red
        /// the captured letter is B.
        /// </summary>
        private static readonly Regex optionsRegex = new Regex(@"^([ABCDEFGH])[.、，]");

        public static ExportedQuestion Parse(NodeCollection nodes)
        {
            var question = new ExportedQuestion();

            var pendingNodes = new List<Node>();
            string pendingNodeOption = null;

            foreach (var node in nodes)
            {
                var text = node.GetText();
                var m = optionsRegex.Match(text);

                if (m.Success)
                {
                    if (pendingNodeOption == null) {
                        question.Topic = pendingNodes;
                    } else {
                        // A letter seen again replaces its earlier group.
                        question.Options[pendingNodeOption] = pendingNodes;
                    }

                    // clear pending nodes
                    pendingNodes = new List<Node>();
                    // set new node opiton
                    pendingNodeOption = m.Groups[1].Value;
                }
                
                pendingNodes.Add(node);
            }

            // With no match at all, the collected nodes are never stored and Topic stays null.
            if (pendingNodeOption != null) {
                question.Options[pendingNodeOption] = pendingNodes;
            }

            return question;
        }
    }
}
