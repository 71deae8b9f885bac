/*
 * Downloads a newsletter PDF by file name into the local Pdf folder and returns its local path.
 * lid is treated as Unix seconds and stamped on the file as both its creation time and its
 * last-write time; for example, 86400 gives 2 January 1970 00:00.
 */
using System;
using QuameLin;
using System.Net;
using System.IO;

namespace ServerIO
{
    public class NewsletterS
    {
        public string R(int lid, string lsubor)
        {


            // Names that resolve outside the Pdf folder, such as "..\x.pdf", are rejected before
            // anything is downloaded or written.
            string lzaklad = Path.GetFullPath(ProgramPathName.Path + @"Pdf\");
            if (!Path.GetFullPath(ProgramPathName.Path + @"Pdf\" + lsubor).StartsWith(lzaklad, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Invalid newsletter file name", "lsubor");

            using (var client = new WebClient())
            {

                client.DownloadFile((ProgramProp.Https ? "https:" : "http:") + ProgramPathWeb.Path + ProgramPathWeb.Database + "newsletter/" + lsubor, ProgramPathName.Path + @"Pdf\" + lsubor);
                DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                dtDateTime = dtDateTime.AddSeconds(lid);
                FileInfo fi = new FileInfo(ProgramPathName.Path + @"Pdf\" + lsubor);
                fi.LastWriteTime = dtDateTime;
                fi.CreationTime = dtDateTime;

            }


            return ProgramPathName.Path + @"Pdf\" + lsubor;


        }


    }
}
