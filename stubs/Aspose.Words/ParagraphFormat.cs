// A stand-in for Aspose.Words, which needs a paid licence: paragraph and cell formatting in points, written as DocumentFormat.OpenXml properties.
using System;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    public enum ParagraphAlignment
    {
        Left,
        Center
    }

    public enum LineSpacingRule
    {
        Multiple
    }

    public class ParagraphFormat
    {
        private readonly W.ParagraphProperties properties;

        internal ParagraphFormat(W.ParagraphProperties properties)
        {
            this.properties = properties;
        }

        public ParagraphAlignment Alignment
        {
            set => properties.Justification = new W.Justification { Val = value == ParagraphAlignment.Center ? W.JustificationValues.Center : W.JustificationValues.Left };
        }

        public double FirstLineIndent
        {
            set => (properties.Indentation ??= new W.Indentation()).FirstLine = Twips(value);
        }

        // Multiple is the only rule: Word's "auto", where LineSpacing in points over 12 is the number of lines
        public LineSpacingRule LineSpacingRule
        {
            set => Spacing().LineRule = W.LineSpacingRuleValues.Auto;
        }

        public double LineSpacing
        {
            set => Spacing().Line = Twips(value);
        }

        public double SpaceBefore
        {
            set => Spacing().Before = Twips(value);
        }

        public double SpaceAfter
        {
            set => Spacing().After = Twips(value);
        }

        public void ClearFormatting()
        {
            properties.RemoveAllChildren();
        }

        internal static string Twips(double points) => ((int)Math.Round(points * 20)).ToString();

        private W.SpacingBetweenLines Spacing() => properties.SpacingBetweenLines ??= new W.SpacingBetweenLines();
    }

    public class CellFormat
    {
        public double Width { get; set; }
    }
}
