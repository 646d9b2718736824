/*
 * Styles the code summary table with 10.5-point regular text and Calibri for ASCII. The paragraph
 * format is cleared before centering, because clearing afterwards would drop the alignment.
 */
using Aspose.Words;

namespace WordManager.Generator.Format
{
    class CodeTableFormatSetter : FormatSetter
    {
        public override void SetFormat(DocumentBuilder builder)
        {
            var font = builder.Font;

            font.Size = 10.5;
            font.Bold = false;
            font.Name = "宋体";
            font.NameAscii = "Calibri";

            var paragraphFormat = builder.ParagraphFormat;
            paragraphFormat.ClearFormatting();
            paragraphFormat.Alignment = ParagraphAlignment.Center;
        }
    }
}
