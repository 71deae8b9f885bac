using System.Drawing;
using System.Globalization;
using System.Resources;

namespace QuameLin.Properties
{
    /// <summary>
    /// The program's images. The original art is not in the repository: every image is a blank
    /// placeholder of a fitting size (state icons 16x16, logos as the designer lays them out).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null) resourceMan = new BlankImages();
                return resourceMan;
            }
        }

        internal static Bitmap logo_miratra45
        {
            get { return (Bitmap)ResourceManager.GetObject("logo_miratra45"); }
        }

        internal static Bitmap miratra
        {
            get { return (Bitmap)ResourceManager.GetObject("miratra"); }
        }

        /// <summary>Answers every image name with a blank (transparent) bitmap of its size.</summary>
        private class BlankImages : ResourceManager
        {
            public override object GetObject(string name, CultureInfo culture)
            {
                switch (name)
                {
                    case "logo_miratra45": return new Bitmap(48, 81);
                    case "miratra": return new Bitmap(53, 17);
                    case "LogoPdf": return new Bitmap(200, 60);
                    case "icon": return new Bitmap(32, 32);
                    default: return new Bitmap(16, 16);
                }
            }

            public override object GetObject(string name)
            {
                return GetObject(name, CultureInfo.CurrentUICulture);
            }
        }
    }
}
