/*
 * Styles answer table cells with 10.5-point regular text, Calibri for ASCII characters and a
 * 54-point cell width. The paragraph format is cleared so alignment and indents left by earlier
 * paragraphs do not reach the cells.
 */
using Aspose.Words;

namespace WordManager.Generator.Format
{
    class AnswerTableFormatSetter : FormatSetter
    {
        public override void SetFormat(DocumentBuilder builder)
        {
            var font = builder.Font;

            font.Size = 10.5;
            font.Bold = false;
            font.Name = "宋体";
            font.NameAscii = "Calibri";

            var cellFormat = builder.CellFormat;
            cellFormat.Width = 54d;
            
            // reset paragraph format
            builder.ParagraphFormat.ClearFormatting();
        }
    }
}
