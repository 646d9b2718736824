// A stand-in for Aspose.Words, which needs a paid licence: a table that a DocumentBuilder writes into a DocumentFormat.OpenXml body.
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words.Tables
{
    public enum AutoFitBehavior
    {
        FixedColumnWidths
    }

    public class Table : Node
    {
        internal Table(W.Table element, Document document) : base(element, document)
        {
        }

        public void AutoFit(AutoFitBehavior behavior)
        {
            element.GetFirstChild<W.TableProperties>().TableLayout = new W.TableLayout { Type = W.TableLayoutValues.Fixed };
        }
    }
}
