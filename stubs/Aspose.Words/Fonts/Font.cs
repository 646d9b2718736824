// A stand-in for Aspose.Words, which needs a paid licence: the font of the runs that a DocumentBuilder writes next.
using System;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words.Fonts
{
    public class Font
    {
        public double Size { get; set; }

        public bool Bold { get; set; }

        // for East Asian text
        public string Name { get; set; }

        // for Latin text
        public string NameAscii { get; set; }

        internal W.RunProperties ToRunProperties()
        {
            var properties = new W.RunProperties();
            if (Name != null || NameAscii != null)
            {
                properties.RunFonts = new W.RunFonts { EastAsia = Name, Ascii = NameAscii, HighAnsi = NameAscii };
            }
            if (Bold)
            {
                properties.Bold = new W.Bold();
            }
            if (Size > 0)
            {
                properties.FontSize = new W.FontSize { Val = ((int)Math.Round(Size * 2)).ToString() };
            }
            return properties;
        }
    }
}
