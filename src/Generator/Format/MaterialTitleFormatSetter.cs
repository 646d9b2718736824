/*
 * Prepares the builder for a material title: 10.5-point bold, left aligned, 21-point first-line
 * indent, and no extra space around the paragraph. Spacing 15 under the Multiple rule means 1.25
 * lines, since 12 points equal one.
 */
using Aspose.Words;

namespace WordManager.Generator.Format
{
    class MaterialTitleFormatSetter : FormatSetter
    {
        public override void SetFormat(DocumentBuilder builder)
        {
            var font = builder.Font;

            font.Size = 10.5;
            font.Bold = true;
            font.Name = "宋体";
            font.NameAscii = "Calibri";

            var format = builder.ParagraphFormat;

            format.Alignment = ParagraphAlignment.Left;
            format.FirstLineIndent = 21;
            format.LineSpacingRule = LineSpacingRule.Multiple;
            format.LineSpacing = 15;
            format.SpaceBefore = 0;
            format.SpaceAfter = 0;
        }
    }
}
