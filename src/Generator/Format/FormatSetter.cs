/*
 * Base class for the setters that style a DocumentBuilder before the generators write text.
 */
using Aspose.Words;

namespace WordManager.Generator.Format
{
    abstract class FormatSetter
    {
        public abstract void SetFormat(DocumentBuilder builder);
    }
}
