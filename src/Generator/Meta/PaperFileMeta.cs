/*
 * Defines one part of a paper as read from JSON. Newtonsoft maps the lowercase keys onto the
 * properties and type onto the numeric values below; a missing order reads as 0.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace WordManager.Generator
{
    public enum DocPartTypes
    {
        Question = 1,
        Answer = 2,
        Material = 3,
        Title = 4,
        AnswerTable = 5,
        MaterialTitle = 6,
        SubHead = 7,
        Description = 8,
        BlockTitle = 9,
        BlockDescription = 10,
        SubBlockTitle = 11,
        SubBlockDescription = 12,
        AnswerTitle = 13
    }
    
    public class PaperFileMeta
    {
        [JsonProperty("type")]
        public DocPartTypes Type {get; set;}
        /// <summary>
        /// Holds a file path for question, answer and material parts, and text or newline-separated
        /// table cells for the others.
        /// </summary>
        [JsonProperty("doc")]
        public string Doc { get; set; }
        [JsonProperty("order")]
        public int Order { get; set; }
        [JsonProperty("code")]
        public string Code { get; set; }
    }
}
