/*
 * Shows the contact page in a WebBrowser control. When connected, it first refreshes a local
 * contact.html in the current working directory from the portal. It then points the browser at
 * that local copy in every case, so an older copy is shown when offline or when the download
 * fails.
 */
using QuameLin;
using System;
using System.IO;
using System.Windows.Forms;
using System.Net;


namespace ServerIO
{
    public class Contact
    {

        public void Refresh(Boolean lCONNECTED, WebBrowser webBrowser)
        {
            

            if (lCONNECTED)
            {
                try
                {
                    using (var client = new WebClient())

                    {
                        client.DownloadFile(@"http://www.portal.example/contact.html", "contact.html");
                    }
                }
                catch (WebException exep)
                {
                    Exeptions.Msg("Error ServerIO  ", exep);
                }
            }

            string path = System.IO.Directory.GetCurrentDirectory();
            webBrowser.Url = new Uri(path + "\\contact.html");

        }
       
    }

}
