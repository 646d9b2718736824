/*
 * Pairs a pattern with its replacement, read from the JSON keys pattern and replacement.
 */
using Newtonsoft.Json;

namespace WordManager.Generator
{
    public class ReplaceSetting
    {
        [JsonProperty("pattern")]
        public string Pattern { get; set; }
        [JsonProperty("replacement")]
        public string Replacement { get; set; }
    }
}
