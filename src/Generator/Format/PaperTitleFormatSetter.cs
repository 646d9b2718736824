/*
 * Prepares the builder for the paper title: 15-point bold, centered, unindented, with 13 points
 * before and after. Under the Multiple rule 12 points are one line, so spacing 18 gives 1.5 lines.
 */
using Aspose.Words;

namespace WordManager.Generator.Format
{
    class PaperTitleFormatSetter : FormatSetter
    {
        public override void SetFormat(DocumentBuilder builder)
        {
            var font = builder.Font;

            font.Size = 15;
            font.Bold = true;
            font.Name = "宋体";
            font.NameAscii = "Calibri";

            var format = builder.ParagraphFormat;

            format.FirstLineIndent = 0;
            format.Alignment = ParagraphAlignment.Center;
            format.LineSpacingRule = LineSpacingRule.Multiple;
            format.LineSpacing = 18;
            format.SpaceBefore = 13;
            format.SpaceAfter = 13;
        }
    }
}
