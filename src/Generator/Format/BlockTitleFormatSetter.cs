/*
 * Prepares the builder for a block title: 14-point bold, centered, unindented, with 16 points
 * before. Under the Multiple rule 12 points equal one line, so spacing 29 gives about 2.4 lines.
 */
using Aspose.Words;

namespace WordManager.Generator.Format
{
    class BlockTitleFormatSetter : FormatSetter
    {
        public override void SetFormat(DocumentBuilder builder)
        {
            var font = builder.Font;

            font.Size = 14;
            font.Bold = true;
            font.Name = "宋体";
            font.NameAscii = "Calibri";

            var format = builder.ParagraphFormat;

            format.Alignment = ParagraphAlignment.Center;
            format.FirstLineIndent = 0;

            format.LineSpacingRule = LineSpacingRule.Multiple;
            format.LineSpacing = 29;

            format.SpaceBefore = 16;
            format.SpaceAfter = 0;
        }
    }
}
