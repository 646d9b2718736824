/*
 * Splits the top-level nodes of an answer document into an AdAnswer using marker lines that
 * ContentChecker recognises. Nodes before the directions marker become Answer, nodes from it to
 * the explanation marker become Directions, and nodes from that marker to the source marker become
 * Explain. Each marker node goes into the list it starts.
 */
using System.Collections.Generic;

using Aspose.Words;

using WordManager.Spliter;
using WordManager.Generator.Model;

namespace WordManager.Generator.Parser
{
    static class AnswerParser
    {
        private static readonly ContentChecker checker = new ContentChecker();

        public static AdAnswer Parse(NodeCollection nodes)
        {
            var answer = new AdAnswer();

            var pendingNodes = new List<Node>();

            foreach (var node in nodes)
            {
                var text = node.GetText();

                if (checker.IsDirectionsStart(text))
                {
                    answer.Answer = pendingNodes;
                    // clear pending nodes
                    pendingNodes = new List<Node>();
                }

                if (checker.IsExplainStart(text))
                {
                    answer.Directions = pendingNodes;
                    pendingNodes = new List<Node>();
                }

                // The source marker and all nodes after it are dropped; without that marker, the
                // nodes still pending at the end become Explain.
                if (checker.IsSourceStart(text))
                {
                    answer.Explain = pendingNodes;
                    pendingNodes = null;
                    break;
                }

                pendingNodes.Add(node);
            }

            if (pendingNodes != null)
            {
                answer.Explain = pendingNodes;
            }

            return answer;
        }
    }
}
