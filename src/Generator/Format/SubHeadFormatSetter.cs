/*
 * Prepares the builder for a subheading: 10.5-point regular, centered, unindented, with no space
 * before or after. Line spacing 15 under the Multiple rule gives 1.25 lines, 12 points being one
 * line.
 */
using Aspose.Words;

namespace WordManager.Generator.Format
{
    class SubHeadFormatSetter : FormatSetter
    {
        public override void SetFormat(DocumentBuilder builder)
        {
            var font = builder.Font;

            font.Size = 10.5;
            font.Bold = false;
            font.Name = "宋体";
            font.NameAscii = "Calibri";

            var format = builder.ParagraphFormat;

            format.FirstLineIndent = 0;
            format.Alignment = ParagraphAlignment.Center;
            format.LineSpacingRule = LineSpacingRule.Multiple;
            format.LineSpacing = 15;
            format.SpaceBefore = 0;
            format.SpaceAfter = 0;
        }
    }
}
