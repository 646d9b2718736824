/*
 * Holds an answer document as answer, directions and explanation node lists. Setting Answer also
 * fills Choices by splitting the text that ContentProcessor extracts from the first node at '、',
 * ',' or '，'.
 */
using System.Collections.Generic;

using Aspose.Words;

using WordManager.Spliter;

namespace WordManager.Generator.Model
{
    public class AdAnswer
    {
        private readonly ContentProcessor contentProcessor = new ContentProcessor();

        private List<Node> answer;
        private List<Node> directions;
        private List<Node> explain;

        private string[] choices;

        public List<Node> Answer
        {
            get { return answer; }
            set { answer = ProcessAnswer(value);}
        }

        public List<Node> Directions
        {
            get { return directions; }
            set { directions = value; }
        }

        public List<Node> Explain
        {
            get { return explain;  }
            set { explain = value; }
        }

        public string[] Choices
        {
            get { return choices; }
        }

        /// <summary>
        /// A null or empty list is stored as null and leaves Choices unchanged; extracted text A，C
        /// yields the choices A and C.
        /// </summary>
        private List<Node> ProcessAnswer(List<Node> nodes)
        {
            if (nodes == null || nodes.Count < 1) return null;

            choices = contentProcessor.ExtractAnswer(nodes[0]).Split('、', ',','，');

            return nodes;
        }
    }
}
