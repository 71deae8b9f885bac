using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Fonts;

namespace ClientIO
{
    /// <summary>
    /// Bridges PdfPrint to PDFsharp 6 (core build): images go in as PNG streams, and the fonts
    /// that PdfPrint names are taken from the machine's font files.
    /// </summary>
    public static class PdfImg
    {
        public static XImage FromImage(Image image)
        {
            var ms = new MemoryStream();
            image.Save(ms, ImageFormat.Png);
            ms.Position = 0;
            return XImage.FromStream(ms);
        }

        /// <summary>Installs the font resolver once; PdfPrint's "Arial" is served by Liberation Sans on Linux.</summary>
        public static void UseFonts()
        {
            if (GlobalFontSettings.FontResolver == null) GlobalFontSettings.FontResolver = new FileFontResolver();
        }

        private class FileFontResolver : IFontResolver
        {
            private static readonly string[] Folders = { "/usr/share/fonts/truetype/liberation", "/usr/share/fonts/truetype/liberation2", @"C:\Windows\Fonts" };

            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                return new FontResolverInfo((isBold ? "Bold" : "Regular") + (isItalic ? "Italic" : ""));
            }

            public byte[] GetFont(string faceName)
            {
                string liberation = "LiberationSans-" + faceName + ".ttf";
                string windows = "arial" + (faceName == "Regular" ? "" : faceName == "Bold" ? "bd" : faceName == "Italic" ? "i" : "bi") + ".ttf";
                foreach (string folder in Folders)
                    foreach (string file in new[] { liberation, windows })
                        if (File.Exists(Path.Combine(folder, file))) return File.ReadAllBytes(Path.Combine(folder, file));
                return null;
            }
        }
    }
}
