/*
 * Groups one material with its questions and writes them under a root path prefix. The material
 * document and the JSON meta are named from the first question's code with a "ma-" prefix. Each
 * question also writes its own files through Question.Save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace WordManager.Spliter {
    class MaterialQuestion {
        public Material Material {
            get;
            set;
        }

        public List<Question> Questions {
            get;
            set;
        }

        /// <summary>
        /// Returns false without writing when a part is missing. The material file is written
        /// before the questions, so a later failing question leaves it on disk. The meta file is
        /// written only when every question saves.
        /// </summary>
        public Boolean Save(string root) {
            if (this.Material == null || Questions == null || Questions.Count < 1) {
                return false;
            }

            var code = GetCode();
            this.Material.Save(root + GetFileName());
            foreach (var q in Questions) {
                if (!q.Save(root)) {
                    return false;
                }
            }
            SaveMeta(root + code + ".json");

            return true;
        }

        /// <summary>
        /// Question codes are filled in by the Code setter, so this depends on the first question
        /// already having its Code assigned; a code "A01" gives "ma-A01".
        /// </summary>
        private string GetCode() {
            return "ma-" + Questions[0].CodeContent;
        }

        private string GetFileName() {
            return GetCode() + ".docx";
        }

        /// <summary>
        /// Each entry carries only the question's code and answer text; the file-name properties
        /// stay unset.
        /// </summary>
        private void SaveMeta(string path) {
            var q = new List<QuestionMeta>();
            foreach (var question in Questions) {
                var qmeta = new QuestionMeta {
                    Code = question.CodeContent,
                    Answer = question.AnswerContent
                };
                q.Add(qmeta);
            }

            var meta = new MaterialQuestionMeta {
                Code = GetCode(),
                Questions = q,
                FileName = GetFileName()
            };

            File.WriteAllText(path, JsonConvert.SerializeObject(meta));
        }
    }

    /// <summary>
    /// JSON shape of the material meta, with lower-camel-case property names fixed by the
    /// attributes.
    /// </summary>
    public class MaterialQuestionMeta {
        [JsonProperty("code")]
        public string Code {
            get; set;
        }

        [JsonProperty("questions")]
        public List<QuestionMeta> Questions {
            get; set;
        }

        [JsonProperty("fileName")]
        public string FileName {
            get;set;
        }
    }

}
