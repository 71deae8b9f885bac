/*
 * Points the given WebBrowser at the online help site when connected; otherwise the browser is
 * left showing whatever it had.
 */
using System;
using System.Windows.Forms;

namespace ServerIO
{
    public class LHelp
    {


        
        public void Refresh(Boolean lCONNECTED, WebBrowser webBrowser)
        {


            if (lCONNECTED) webBrowser.Url = new Uri("http://help.portal.example/");

        }

   
    }
}
