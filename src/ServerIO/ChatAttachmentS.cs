/*
 * Downloads one chat attachment, addressed by its id, from the server's attachment folder into the
 * given local file over https or http as ProgramProp.Https selects, and returns a CHATATTACH path
 * built from the id.
 */
using System;
using QuameLin;
using System.Net;
using System.IO;

namespace ServerIO
{
    public class ChatAttachmentS
    {
        public string R(String cesta,  string lID, string cestasubor)
        {

            
            using (var client = new WebClient())
            {

                client.DownloadFile((ProgramProp.Https ? "https:" : "http:") + ProgramPathWeb.Path + ProgramPathWeb.Database + "attachment/" + lID, cestasubor);
            }

        
            
            return ProgramPathName.Path + @"CHATATTACH\" + lID;

 
        }


         }
}
