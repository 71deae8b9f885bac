/*
 * Lists, opens and uploads newsletter files kept in a Pdf folder under ProgramPathName.Path.
 * NewsletterList fetches the server's newsletter list when the network is up and marks entries
 * whose file already exists locally with the same creation time; with no network it lists the
 * local files instead. Show opens the selected entry, fetching it first when it is not marked
 * local, and opens only paths that lie directly in the Pdf folder. Add uploads one file under its
 * bare name.
 */
using ClientIO;
using ServerIO;
using QuameLin;
using StructuriesObjects;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace ClientIO
{
    public class _Newsletters
    {
        /// <summary>
        /// Works only while ProgramCONNECTED is true; otherwise it just shows a message.
        /// </summary>
        public void NewsletterList(ListView lvw, bool ProgramCONNECTED)
        {
            if (ProgramCONNECTED)
            {
                // Read before any request so each server entry can be matched against files
                // already downloaded; the Pdf folder is created first if it is missing.
                Directory.CreateDirectory(ProgramPathName.Path + "Pdf");
                string[] lPdfFiles = Directory.GetFiles(ProgramPathName.Path+ "Pdf\\", "*.*");
                lvw.Items.Clear();
                // With a network the list comes from the server; without one, the local Pdf files
                // are listed.
                if (NetworkInterface.GetIsNetworkAvailable() == true)
                {
                    try{ 
                        //SEND
                        NewslettersList U = new NewslettersList();
                        ServerIO<NewslettersListResponse> Server = new ServerIO<NewslettersListResponse>();
                        NewslettersListResponse A = Server.sendRequest(U, null, null);
                        //ANALISE RESPONSE
                        if (A.result == true)
                        {
                            // Each entry maps a file name to its creation time in seconds since
                            // the Unix epoch.
                            foreach (KeyValuePair<string, int> newsletter in A.newsletter)
                            {

                                string lcreated = newsletter.Value.ToString();

                                // The epoch time is built with unspecified Kind, so it is compared
                                // to the file's local CreationTime with no time-zone conversion;
                                // for example, 3600 gives 01:00 on the epoch day.
                                DateTime lTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                              
                                lTime = lTime.AddSeconds(Convert.ToInt32(lcreated));
                                
                                string filename = (newsletter.Key == null ? "" : newsletter.Key.ToString());
                                bool lexists = false;
                                // The first column keeps the raw seconds text, which Show parses
                                // back into an int.
                                ListViewItem item = new ListViewItem(lcreated);
                                item.SubItems.Add(filename);
                                item.Tag = "";

                                foreach (string name1 in lPdfFiles)
                                {
                                    // The name match is exact and case-sensitive.
                                    if(filename==(Path.GetFileName(name1)))
                                    {
                                        FileInfo fileInfo = new FileInfo(name1);

                                        // Only an exact creation-time match marks the entry: its
                                        // first column turns dark red and its Tag gets the local
                                        // path, so Show opens it without fetching.
                                        int result = DateTime.Compare(fileInfo.CreationTime, lTime);
                                        if (result == 0)
                                        {
                                            item.SubItems[0].ForeColor = Color.DarkRed;
                                            item.Tag = name1;
                                        }
                                    }
                                }
  
                                lvw.Items.Add(item);
                            }
                            //SELECT FIRST LINE IN LISTVIEW
                            if (lvw.Items.Count > 0)
                            { lvw.Items[0].Selected = true; lvw.Select(); }
                        }
                        else
                        { MessageBox.Show(A.error_code + " " + A.error_message); }
                        Console.Write("");
                    }
                    catch (WebException e1)
                    { Exeptions.Msg("Error ServerIO   ", e1); }
                }
                else
                {
                    // Offline items have an empty first column, a dark red color and the full path
                    // as Tag, so Show opens them directly.
                    foreach (string name1 in lPdfFiles)
                    {
                        ListViewItem item = new ListViewItem("");
                        item.SubItems.Add(Path.GetFileName(name1.ToString()));
                        item.ForeColor = Color.DarkRed;
                        item.Tag = name1.ToString();
                        lvw.Items.Add(item);
                    }
                }
            } else
            { MessageBox.Show("In offline mode is not supported"); }
        }

        /// <summary>
        /// Opens the selected newsletter, downloading it first when its Tag is empty; needs one
        /// selected item and, for a download, a numeric first column.
        /// </summary>
        public void Show(ListView lvw)
        {
               // TryParse leaves 0 when the text is not a number, such as the empty first column
               // of an offline item.
               int lcreated;
               Int32.TryParse(lvw.SelectedItems[0].Text, out lcreated);
               string filename = lvw.SelectedItems[0].SubItems[1].Text;
               string lfile = lvw.SelectedItems[0].Tag.ToString();
               string lPdfFolder = Path.GetFullPath(ProgramPathName.Path + "Pdf");
                // An empty Tag means the file is not stored locally.
                if ( lvw.SelectedItems[0].Tag.ToString()=="" )
                {
                    // A name with folder parts changes under Path.GetFileName, so "sub\\x.pdf" or
                    // "..\\x.pdf" is rejected before anything is fetched.
                    if (filename != Path.GetFileName(filename) || !IsInFolder(lPdfFolder, Path.Combine(lPdfFolder, filename)))
                        return;
                    Directory.CreateDirectory(ProgramPathName.Path + "Pdf");
                    NewsletterS nrs = new NewsletterS();
                    // The returned string is used as the path to open and is checked just below.
                    lfile = nrs.R(lcreated, filename);
                }
                // Nothing opens unless the path is non-empty and sits directly in the Pdf folder.
                if (string.IsNullOrEmpty(lfile) || !IsInFolder(lPdfFolder, lfile))
                    return;
                Process process;
                process = new Process();
                process.StartInfo.FileName = lfile;

                process.Start();
        }

        /// <summary>
        /// True only when the file's full path has exactly the given folder as its parent, compared
        /// without case and without a trailing separator. For example, "C:\\App\\Pdf\\x.pdf" passes
        /// but "C:\\App\\Pdf\\sub\\x.pdf" does not.
        /// </summary>
        private static bool IsInFolder(string folder, string file)
        {
            string lfull = Path.GetFullPath(file);
            return string.Equals(Path.GetDirectoryName(lfull), folder.TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Uploads the file at lcesta. Success needs no further action, a false result shows the
        /// server's error, and a WebException is reported through Exeptions.Msg.
        /// </summary>
        public void Add(string lcesta)
        {
            try
            {
                //SEND
                NewsletterCreate U = new NewsletterCreate();
                ServerIO<SimpleResponse> Server = new ServerIO<SimpleResponse>();
                string lname = Path.GetFileName(lcesta);
                // Only the bare file name, without its folder, is sent as the "name" value.
                SimpleResponse A = Server.SendFile(lcesta, U, "name", lname, "", "");
            
                //ANALISE RESPONSE
                if (A.result == true)
                {
                }
                else
                { MessageBox.Show(A.error_code + " " + A.error_message); }
                Console.Write("");
            }
            catch (WebException e)
            { Exeptions.Msg("Error ServerIO   ",e); }
        }
    }
}
