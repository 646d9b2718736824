/*
 * Drives the built program's entry point by reflection with a verb and its options, on .docx and
 * JSON files written into a temporary folder of the test instance. The tests then read back the
 * output: top-level body texts and the JSON files. The pg tests depend on ss having run first,
 * because Paper points at the -q and -a files that ss writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace WordManager.Tests
{
    // Each test runs the verbs as a user does, through the program's entry point, on .docx files it writes.
    public class JobTests : IDisposable
    {
        /// <summary>
        /// Two questions of nine lines each. Checked against the outputs: "题干：" and "选项：" are
        /// dropped from question files, "##" is cut from the hint, an empty "文段出处：" line vanishes
        /// while a filled one stays, and the "试题编码" code goes only into the -m.json file.
        /// </summary>
        private static readonly string[] Simple =
        {
            "题干：1+1等于几？", "选项：A.1", "B.2", "C.3", "【答案】B", "思路点拨：做加法。##", "完整解析：1+1=2，故选B。", "文段出处：", "试题编码：S001",
            "题干：下列哪些是偶数？", "选项：A.2", "B.3", "C.4", "【答案】A、C", "思路点拨：看能否被2整除。##", "完整解析：2和4能被2整除。", "文段出处：《算术》", "试题编码：S002"
        };

        // the folder, ending with '/' as sm and ss want it
        private readonly string dir = Directory.CreateTempSubdirectory("wordmanager").FullName + "/";

        /// <summary>
        /// xUnit builds a new instance for each test and disposes it afterwards, so every test gets
        /// its own folder and removes it with all outputs.
        /// </summary>
        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private static int Run(params string[] args)
        {
            // Main must return int for this cast to hold. An exception thrown inside it arrives
            // wrapped in a TargetInvocationException, not as an exit code.
            return (int)typeof(WordManager.Generator.AdPaperGenerator).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }

        // one paragraph a line
        private string Docx(string name, params string[] lines)
        {
            // The using declaration saves and closes the package when the method returns, before
            // the program opens the path.
            using var word = WordprocessingDocument.Create(dir + name, WordprocessingDocumentType.Document);
            // Each line becomes a paragraph holding a single run, with no styles or section
            // properties.
            word.AddMainDocumentPart().Document = new W.Document(new W.Body(lines.Select(l => new W.Paragraph(new W.Run(new W.Text(l))))));
            return dir + name;
        }

        private string Json(string name, string json)
        {
            File.WriteAllText(dir + name, json);
            return dir + name;
        }

        // a paragraph's text, or a table row's cells joined by " | "
        private List<string> Texts(string name)
        {
            // The file is opened read-only.
            using var word = WordprocessingDocument.Open(dir + name, false);
            // Only the body's direct children are read, so an empty paragraph yields "". This is
            // why the expected lists hold "" for empty paragraphs, such as the one after a table.
            return word.MainDocumentPart.Document.Body.Elements().SelectMany(e => e is W.Table table
                ? table.Elements<W.TableRow>().Select(r => string.Join(" | ", r.Elements<W.TableCell>().Select(c => c.InnerText)))
                : new[] { e.InnerText }).ToList();
        }

        // the paper of questions S001 and S002, with the files that ss wrote
        private string Paper()
        {
            // Asserting ss here makes a failure in splitting show up in Paper rather than as
            // missing files later in pg.
            Assert.Equal(0, Run("ss", "-s", Docx("simple.docx", Simple), "-o", dir));
            // In the interpolated verbatim string, doubled braces give single braces and doubled
            // quotes give one quote. The first question's type is the number 1 and the second's is
            // the name "Question", and pg numbers both as questions. "\n" splits the title into
            // two paragraphs.
            return Json("paper.json", $@"[{{""type"":""Title"",""doc"":""期末考试\n数学""}},
                {{""type"":1,""doc"":""{dir}S001-q.docx"",""order"":1,""code"":""S001""}},
                {{""type"":""Question"",""doc"":""{dir}S002-q.docx"",""order"":2,""code"":""S002""}},
                {{""type"":""AnswerTable"",""doc"":""1\n2\n3\n4\n5\n6\n7\n8\n9""}},
                {{""type"":""Answer"",""doc"":""{dir}S001-a.docx"",""order"":1}},
                {{""type"":""Answer"",""doc"":""{dir}S002-a.docx"",""order"":2}}]");
        }

        [Fact]
        public void SsSplitsEachQuestionIntoItsFiles()
        {
            Assert.Equal(0, Run("ss", "-s", Docx("simple.docx", Simple), "-o", dir));

            Assert.Equal(new[] { "1+1等于几？", "A.1", "B.2", "C.3" }, Texts("S001-q.docx"));
            Assert.Equal(new[] { "【答案】B", "思路点拨：做加法。", "完整解析：1+1=2，故选B。" }, Texts("S001-a.docx"));
            // The whole file is compared, so property order, the file names without the folder and
            // the A、C form in S002 are all fixed.
            Assert.Equal(@"{""code"":""S001"",""answer"":""B"",""questionFile"":""S001-q.docx"",""answerFile"":""S001-a.docx""}", File.ReadAllText(dir + "S001-m.json"));
            Assert.Equal(new[] { "下列哪些是偶数？", "A.2", "B.3", "C.4" }, Texts("S002-q.docx"));
            Assert.Equal(new[] { "【答案】A、C", "思路点拨：看能否被2整除。", "完整解析：2和4能被2整除。", "文段出处：《算术》" }, Texts("S002-a.docx"));
            Assert.Contains(@"""answer"":""A、C""", File.ReadAllText(dir + "S002-m.json"));
        }

        [Fact]
        public void SmSplitsEachMaterialWithItsQuestions()
        {
            // A material opens with "材料：" and closes with "##". Its questions follow until the
            // next material, whose text may sit on the "材料：" line itself, as with 第三段.
            var source = Docx("materials.docx", "材料：", "第一段。", "第二段。", "##",
                "题干：甲？", "选项：A.张三", "B.李四", "【答案】A", "思路点拨：读。##", "完整解析：张三。", "文段出处：", "试题编码：M001",
                "题干：乙？", "选项：A.王五", "B.赵六", "【答案】B", "思路点拨：读。##", "完整解析：赵六。", "文段出处：", "试题编码：M002",
                "材料：第三段。", "##",
                "题干：丙？", "选项：A.钱七", "B.孙八", "【答案】A", "思路点拨：读。##", "完整解析：钱七。", "文段出处：", "试题编码：M003");

            Assert.Equal(0, Run("sm", "-s", source, "-o", dir));

            // The material file is named "ma-" plus its first question's code and ends with an
            // empty paragraph.
            Assert.Equal(new[] { "第一段。", "第二段。", "" }, Texts("ma-M001.docx"));
            // Questions inside a material's JSON carry null file names.
            Assert.Equal(@"{""code"":""ma-M001"",""questions"":[{""code"":""M001"",""answer"":""A"",""questionFile"":null,""answerFile"":null},"
                + @"{""code"":""M002"",""answer"":""B"",""questionFile"":null,""answerFile"":null}],""fileName"":""ma-M001.docx""}", File.ReadAllText(dir + "ma-M001.json"));
            Assert.Equal(new[] { "乙？", "A.王五", "B.赵六" }, Texts("M002-q.docx"));
            Assert.Equal(new[] { "【答案】B", "思路点拨：读。", "完整解析：赵六。" }, Texts("M002-a.docx"));
            Assert.Equal(new[] { "第三段。", "" }, Texts("ma-M003.docx"));
            Assert.Contains(@"""code"":""M003""", File.ReadAllText(dir + "ma-M003.json"));
            // A material's question still gets its own -m.json.
            Assert.True(File.Exists(dir + "M003-m.json"));
        }

        [Fact]
        public void PgAssemblesThePaperWithItsCodeTable()
        {
            Assert.Equal(0, Run("pg", "-s", Paper(), "-o", dir + "paper.docx"));

            // Nine AnswerTable lines give a row of eight cells and a row holding 9. Answers get
            // the order prefix and a closing "。", hints keep their text without "##", and the code
            // summary table closes the paper.
            Assert.Equal(new[] { "期末考试", "数学", "1.1+1等于几？", "A.1", "B.2", "C.3", "2.下列哪些是偶数？", "A.2", "B.3", "C.4",
                "1 | 2 | 3 | 4 | 5 | 6 | 7 | 8", "9", "",
                "1.【答案】B。", "思路点拨：做加法。", "完整解析：1+1=2，故选B。",
                "2.【答案】A、C。", "思路点拨：看能否被2整除。", "完整解析：2和4能被2整除。", "文段出处：《算术》",
                "试题编码汇总", "题号 | 试题编码", "1 | S001", "2 | S002", "" }, Texts("paper.docx"));
            using var word = WordprocessingDocument.Open(dir + "paper.docx", false);
            var title = word.MainDocumentPart.Document.Body.GetFirstChild<W.Paragraph>();
            // The first title paragraph is checked for centring and bold.
            Assert.Equal(W.JustificationValues.Center, title.ParagraphProperties.Justification.Val.Value);
            Assert.NotNull(title.GetFirstChild<W.Run>().RunProperties.Bold);
        }

        [Fact]
        public void PgadallGivesOnlyAnswersAndExplanations()
        {
            Assert.Equal(0, Run("pgadall", "-s", Paper(), "-o", dir + "paper.docx"));

            // After the same question part come only the answer and explanation lines, with no
            // order prefix, no added "。", no hint and no source line.
            Assert.Equal(new[] { "期末考试", "数学", "1.1+1等于几？", "A.1", "B.2", "C.3", "2.下列哪些是偶数？", "A.2", "B.3", "C.4",
                "1 | 2 | 3 | 4 | 5 | 6 | 7 | 8", "9", "",
                "【答案】B", "完整解析：1+1=2，故选B。", "【答案】A、C", "完整解析：2和4能被2整除。" }, Texts("paper.docx"));
        }

        [Fact]
        public void PgadanswerGivesTheChosenOptionsAndExplanations()
        {
            Assert.Equal(0, Run("ss", "-s", Docx("simple.docx", Simple), "-o", dir));
            var source = Json("answers.json", $@"[{{""type"":""Question"",""doc"":""{dir}S001-q.docx"",""order"":1}},
                {{""type"":""Answer"",""doc"":""{dir}S001-a.docx"",""order"":1}},
                {{""type"":""Question"",""doc"":""{dir}S002-q.docx"",""order"":2}},
                {{""type"":""Answer"",""doc"":""{dir}S002-a.docx"",""order"":2}}]");

            Assert.Equal(0, Run("pgadanswer", "-s", source, "-o", dir + "answers.docx"));

            // An empty paragraph leads. Each answer letter is replaced by its option text: B gives
            // "B.2", and A、C gives "A.2" and "C.4" as two paragraphs.
            Assert.Equal(new[] { "", "1.【答案】B.2", "完整解析：1+1=2，故选B。", "2.【答案】A.2", "C.4", "完整解析：2和4能被2整除。" }, Texts("answers.docx"));
        }

        [Fact]
        public void VerbsExitWithOneOnWhatTheyCannotUse()
        {
            // No -o is given, and the fresh folder of this test holds no simple.docx yet.
            Assert.Equal(1, Run("ss", "-s", dir + "simple.docx"));
            // The file has a material and options but no question stem.
            Assert.Equal(1, Run("ss", "-s", Docx("none.docx", "材料：", "选项：A.1"), "-o", dir));
            Assert.Equal(1, Run("sm", "-s", Docx("none.docx", "题干：1+1等于几？"), "-o", dir));
            // a question without its explanation, and a material's question without its options
            Assert.Equal(1, Run("ss", "-s", Docx("part.docx", Simple.Where(l => !l.StartsWith("完整解析")).ToArray()), "-o", dir));
            Assert.Equal(1, Run("sm", "-s", Docx("part.docx", new[] { "材料：", "第一段。", "##" }.Concat(Simple.Where(l => l != "选项：A.2")).ToArray()), "-o", dir));
            // The failing question comes after S001 in the material, and the material's JSON must
            // still not be written.
            Assert.False(File.Exists(dir + "ma-S001.json"));
            foreach (var verb in new[] { "pg", "pgadall", "pgadanswer" })
            {
                // An empty paper list must fail for all three verbs.
                Assert.Equal(1, Run(verb, "-s", Json("empty.json", "[]"), "-o", dir + "paper.docx"));
            }
            Assert.False(File.Exists(dir + "paper.docx"));
        }
    }
}
