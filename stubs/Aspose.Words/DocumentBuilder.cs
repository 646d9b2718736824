// A stand-in for Aspose.Words, which needs a paid licence: writes runs, paragraphs and tables into a DocumentFormat.OpenXml body.
using System.Linq;
using Aspose.Words.Fonts;
using Aspose.Words.Tables;
using DocumentFormat.OpenXml;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    /// <summary>
    /// Builds Open XML content behind a cursor. Each write puts a run after the cursor element, new
    /// paragraphs and cells copy the current paragraph's properties, and tables need StartTable,
    /// InsertCell, EndRow and EndTable in that order.
    /// </summary>
    public enum BreakType
    {
        ParagraphBreak
    }

    public class DocumentBuilder
    {
        private readonly Document document;
        // the cursor: the paragraph, and the element after which the next run goes
        private W.Paragraph paragraph;
        private OpenXmlElement cursor;
        private Table table;
        private W.TableRow row;
        private W.Paragraph afterTable;

        public DocumentBuilder(Document doc)
        {
            document = doc;
            MoveTo(doc.body.Descendants<W.Paragraph>().First(), false);
        }

        public Font Font { get; } = new Font();

        public ParagraphFormat ParagraphFormat => new ParagraphFormat(paragraph.ParagraphProperties);

        public CellFormat CellFormat { get; } = new CellFormat();

        public void Write(string text)
        {
            var run = new W.Run(Font.ToRunProperties(), new W.Text(text) { Space = SpaceProcessingModeValues.Preserve });
            cursor.InsertAfterSelf(run);
            cursor = run;
        }

        public void Writeln(string text)
        {
            Write(text);
            InsertBreak(BreakType.ParagraphBreak);
        }

        public void MoveTo(Node node)
        {
            MoveTo(node.element as W.Paragraph ?? node.element.Descendants<W.Paragraph>().First(), true);
        }

        /// <summary>
        /// breakType is ignored, and every call starts a new paragraph. Aspose.Words also takes
        /// page, column and section breaks.
        /// </summary>
        public void InsertBreak(BreakType breakType)
        {
            var next = new W.Paragraph(paragraph.ParagraphProperties.CloneNode(true));
            paragraph.InsertAfterSelf(next);
            MoveTo(next, true);
        }

        public Table StartTable()
        {
            var element = new W.Table(new W.TableProperties(new W.TableBorders(Line<W.TopBorder>(), Line<W.LeftBorder>(),
                Line<W.BottomBorder>(), Line<W.RightBorder>(), Line<W.InsideHorizontalBorder>(), Line<W.InsideVerticalBorder>())));
            paragraph.InsertBeforeSelf(element);
            afterTable = paragraph;
            table = new Table(element, document);
            return table;
        }

        public void InsertCell()
        {
            if (row == null)
            {
                row = table.element.AppendChild(new W.TableRow());
            }
            var properties = new W.TableCellProperties();
            if (CellFormat.Width > 0)
            {
                properties.TableCellWidth = new W.TableCellWidth { Width = ParagraphFormat.Twips(CellFormat.Width), Type = W.TableWidthUnitValues.Dxa };
            }
            var cell = row.AppendChild(new W.TableCell(properties, new W.Paragraph(paragraph.ParagraphProperties.CloneNode(true))));
            MoveTo(cell.GetFirstChild<W.Paragraph>(), true);
        }

        public void EndRow()
        {
            row = null;
        }

        public void EndTable()
        {
            var cells = table.element.GetFirstChild<W.TableRow>().Elements<W.TableCell>();
            table.element.GetFirstChild<W.TableProperties>().InsertAfterSelf(
                new W.TableGrid(cells.Select(c => new W.GridColumn { Width = c.TableCellProperties.TableCellWidth?.Width })));
            MoveTo(afterTable, true);
        }

        private void MoveTo(W.Paragraph to, bool atEnd)
        {
            paragraph = to;
            to.ParagraphProperties ??= new W.ParagraphProperties();
            cursor = atEnd ? to.LastChild : to.ParagraphProperties;
        }

        private static T Line<T>() where T : W.BorderType, new() => new T { Val = W.BorderValues.Single, Size = 4 };
    }
}
