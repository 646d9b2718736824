/*
 * Builds a Word document from a JSON array of part descriptions and saves it to a target path.
 * DoGenerator walks the array in order and hands each part to an appender chosen by its Type.
 * Question and material files are imported node by node, and answer files are split by
 * AnswerParser so only answer and explanation nodes remain. Text parts are written line by line
 * after a FormatSetter styles the builder, and answer tables get eight cells per row. All
 * appenders add to the end of one shared Document, and a non-zero result stops the run before
 * Save.
 */
using System;
using System.IO;

using Newtonsoft.Json;
using Aspose.Words;
using Aspose.Words.Tables;

using WordManager.Generator.Parser;
using WordManager.Generator.Model;
using WordManager.Generator.Format;

namespace WordManager.Generator
{
    public class AdPaperGenerator
    {
        private readonly PaperTitleFormatSetter paperTitleFormatSetter = new PaperTitleFormatSetter();
        private readonly SubHeadFormatSetter subHeadFormatSetter = new SubHeadFormatSetter();
        private readonly DescriptionFormatSetter descriptionFormatSetter = new DescriptionFormatSetter();
        private readonly BlockTitleFormatSetter blockTitleFormatSetter = new BlockTitleFormatSetter();
        private readonly BlockDescriptionFormatSetter blockDescriptionFormatSetter = new BlockDescriptionFormatSetter();
        private readonly MaterialTitleFormatSetter materialTitleFormatSetter = new MaterialTitleFormatSetter();
        private readonly AnswerTitleFormatSetter answerTitleFormatSetter = new AnswerTitleFormatSetter();
        private readonly SubBlockTitleFormatSetter subBlockTitleFormatSetter = new SubBlockTitleFormatSetter();
        private readonly SubBlockDescriptionFormatSetter subBlockDescriptionFormatSetter = new SubBlockDescriptionFormatSetter();
        private readonly AnswerTableFormatSetter answerTableFormatSetter = new AnswerTableFormatSetter();

        /// <summary>
        /// Returns 0 after saving, and 1 when the meta file holds no parts or a part has no Doc
        /// value. Exceptions from reading, loading or saving are not caught here.
        /// </summary>
        public int DoGenerator(string metaPath, string targetPath)
        {
            var metaArray = ParseMeta(metaPath);
            if (metaArray == null || metaArray.Length < 1)
            {
                return 1;
            }

            var doc = new Document();
            // A Type outside the switch leaves code at 0, so that part is skipped without error.
            int code = 0;

            foreach (var meta in metaArray)
            {
                switch (meta.Type)
                {
                    case DocPartTypes.Question:
                    case DocPartTypes.Material:
                        code = AppendDoc(doc, meta);
                        break;
                    case DocPartTypes.Answer:
                        code = AddAnswer(doc, meta);
                        break;
                    case DocPartTypes.Title:
                        code = AddText(doc, meta, paperTitleFormatSetter);
                        break;
                    case DocPartTypes.AnswerTable:
                        code = AddTable(doc, meta);
                        break;
                    case DocPartTypes.MaterialTitle:
                        code = AddText(doc, meta, materialTitleFormatSetter);
                        break;
                    case DocPartTypes.SubHead:
                        code = AddText(doc, meta, subHeadFormatSetter);
                        break;
                    case DocPartTypes.Description:
                        code = AddText(doc, meta, descriptionFormatSetter);
                        break;
                    case DocPartTypes.BlockTitle:
                        code = AddText(doc, meta, blockTitleFormatSetter);
                        break;
                    case DocPartTypes.BlockDescription:
                        code = AddText(doc, meta, blockDescriptionFormatSetter);
                        break;
                    case DocPartTypes.SubBlockTitle:
                        code = AddText(doc, meta, subBlockTitleFormatSetter);
                        break;
                    case DocPartTypes.SubBlockDescription:
                        code = AddText(doc, meta, subBlockDescriptionFormatSetter);
                        break;
                    case DocPartTypes.AnswerTitle:
                        code = AddText(doc, meta, answerTitleFormatSetter);
                        break;
                }
                
                // The first failing part ends the run, so targetPath is not written at all.
                if (code != 0) return code;
            }

            if (code != 0) return code;

            doc.Save(targetPath);

            return 0;
        }

        /// <summary>
        /// A file containing the JSON literal null yields null, which DoGenerator treats like an
        /// empty array.
        /// </summary>
        private PaperFileMeta[] ParseMeta(string filePath)
        {
            string metaContent = File.ReadAllText(filePath);
            return JsonConvert.DeserializeObject<PaperFileMeta[]>(metaContent);
        }

        /// <summary>
        /// Treats meta.Doc as a file path and copies only the top-level nodes of the loaded
        /// document's first section. They are appended after everything already in doc.
        /// </summary>
        private int AppendDoc(Document doc, PaperFileMeta meta)
        {
            if (meta.Doc == null) return 1;
            
            var src = new Document(meta.Doc);

            var importer = new NodeImporter(src, doc, ImportFormatMode.KeepSourceFormatting);

            // Numbering is written into the loaded copy before import so it travels with the
            // nodes; Order 3 makes the content start with "3.".
            switch(meta.Type)
            {
                case DocPartTypes.Question:
                    AddOrderNumber(src, meta.Order);
                    break;
                case DocPartTypes.Answer:
                    AddOrderNumber(src, meta.Order);
                    AddAnswerEndPeriodChar(src);
                    break;
            }

            var body = doc.FirstSection.Body;

            foreach (var node in src.FirstSection.Body.ChildNodes)
            {
                body.AppendChild(importer.ImportNode(node, true));
            }

            return 0;
        }

        private void AddOrderNumber(Document doc, int order)
        {
            var builder = new DocumentBuilder(doc);

            // Write order number at start of question
            builder.Write(order.ToString() + ".");
        }

        /// <summary>
        /// MoveTo on a paragraph puts the cursor at its end, so the full-width period follows the
        /// first paragraph's text.
        /// </summary>
        private void AddAnswerEndPeriodChar(Document doc)
        {
            var builder = new DocumentBuilder(doc);
            builder.MoveTo(doc.FirstSection.Body.FirstChild);
            builder.Write("。");
        }

        /// <summary>
        /// Only the Answer list and then the Explain list are imported. Directions nodes and any
        /// nodes from the source marker on are left out, and no number or period is added.
        /// </summary>
        private int AddAnswer(Document doc, PaperFileMeta meta)
        {
            if (meta.Doc == null) return 1;
            
            var src = new Document(meta.Doc);

            var importer = new NodeImporter(src, doc, ImportFormatMode.KeepSourceFormatting);

            var exportedAnswer = AnswerParser.Parse(src.FirstSection.Body.ChildNodes);
            var body = doc.FirstSection.Body;

            foreach (var node in exportedAnswer.Answer)
            {
                body.AppendChild(importer.ImportNode(node, true));
            }
            foreach (var node in exportedAnswer.Explain)
            {
                body.AppendChild(importer.ImportNode(node, true));
            }

            return 0;
        }

        private int AddText(Document doc, PaperFileMeta meta, FormatSetter formatSetter)
        {
            if (meta.Doc == null) return 1;

            var builder = new DocumentBuilder(doc);
            
            builder.MoveTo(doc.FirstSection.Body.LastChild);

            // A new Document holds one empty paragraph. While that is the only node, the text
            // fills it; otherwise a break starts a new paragraph after the previous part.
            if (doc.FirstSection.Body.ChildNodes.Count > 1)
            {
                builder.InsertBreak(BreakType.ParagraphBreak);
            }

            // Formatting is set after the break so it applies to the new paragraph, and the later
            // breaks carry it to each following line.
            formatSetter.SetFormat(builder);

            var lines = meta.Doc.Split('\n');

            int i=0;
            foreach (var line in lines)
            {
                // Lines are joined by paragraph breaks, so the text "A\nB\nC" gives three
                // paragraphs and an empty Doc gives one empty paragraph.
                if (i != 0)
                {
                    builder.InsertBreak(BreakType.ParagraphBreak);
                }

                builder.Write(line);
                i++;
            }

            return 0;
        }

        private int AddTable(Document doc, PaperFileMeta meta)
        {
            if (meta.Doc == null) return 1;

            var builder = new DocumentBuilder(doc);

            builder.MoveTo(doc.FirstSection.Body.LastChild);

            // Unlike AddText, the break here is unconditional, so the table always starts below
            // earlier content.
            builder.InsertBreak(BreakType.ParagraphBreak);

            answerTableFormatSetter.SetFormat(builder);


            var table = builder.StartTable();

            int cellCount = 0;
            
            var cells = meta.Doc.Split('\n');

            foreach (var cell in cells)
            {
                builder.InsertCell();

                builder.Write(cell);

                cellCount++;

                // Example: 10 lines close a full row here on the 8th cell and leave 2 cells for
                // the check after the loop.
                if (cellCount % 8 == 0)
                {
                    builder.EndRow();
                }
            }
            
            // Skipped when the count is a multiple of 8, such as 16, since the loop already closed
            // the last row.
            if (cellCount % 8 != 0) builder.EndRow();

            // Fixed widths keep the 54-point cell width from the setter, so a full row spans 8 ×
            // 54 = 432 points.
            table.AutoFit(AutoFitBehavior.FixedColumnWidths);

            builder.EndTable();

            return 0;
        }
    }
}
