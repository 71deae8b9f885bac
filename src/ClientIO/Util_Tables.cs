/*
 * Keeps the client's local SQLite state and its update and identity checks. A base database on
 * QuameLin.Db.ConB holds saved sessions in _SESSION. A per-user database on QuameLin.Db.ConC,
 * named after the session, holds cached predefined lists, offer, request, chat and order tables
 * and a _metadata key/value store. CreateSytemTables must open ConB before GetAutoLogin,
 * OfflineLogin or SetAutoLogin read or write _SESSION; those methods then pick the ConC file and
 * reopen it. CreateTables, SaveCTables, LoadTablesToDictionaryAndUTC and the static query helpers
 * all run on ConC, and the download methods fill a separate cities database on ConCities. All of
 * them share state through static fields of QuameLin.Db, QuameLin.DatabasePathName,
 * ServerIO.SessionID, QuameLin.DateTimeUtc and StructuriesObjects.Global.
 */
using ClientIO;
using Newtonsoft.Json;
using PdfSharp.Drawing;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Deployment;
using System.Deployment.Application;
using Microsoft.Win32;
using System.Data.OleDb;
using System.IO.Compression;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using QuameLin;
using StructuriesObjects;
using System.Threading;


namespace ClientIO
{
    /// <summary>
    /// Instance and static members are mixed, and instances carry no fields, so each call works
    /// only on the shared static connections and session fields; a new Util_Tables can be created
    /// wherever one is needed, as LoadCTablesFromServer does.
    /// </summary>
    public class Util_Tables
    {
        // *************************************************************
        //EXEC TABLES
        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Brings a window found by FindWindow to the front; RemoveClickOnceAuto needs this before
        /// sending keystrokes, because SendKeys types into whatever window has focus.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        // new db version
        public void GetAutoLogin()
        {
            // convert old db version to a new one
            if (StructuriesObjects.Global.NewDbVersion && ServerIO.SessionID.session_name != null)
            {
                // Runs only while the NewDbVersion flag is set and a session name is in memory:
                // the current session is written into _SESSION first, so the reload below reads it
                // back instead of losing it.
                try
                {
                    string sql;
                    string loc_SessionName = ServerIO.SessionID.session_name;
                    string loc_SessionID = ServerIO.SessionID.session_id;
                    string loc_SessionPassword = ServerIO.SessionID.session_password;
                    SQLiteCommand insertSQL = null;
                    // A null session id blanks name, id and password, so an empty row is stored.
                    // SNAME is the primary key, so "insert or replace" overwrites the row with the
                    // same name instead of adding a second one.
                    if (ServerIO.SessionID.session_id == null)
                    {
                        loc_SessionName = "";
                        loc_SessionID = "";
                        loc_SessionPassword = "";
                    }
                    //A. Insert first
                    sql = "insert or replace into _SESSION (SNAME,SID,SPWD,SUSER) values ( @val1, @val2, @val3 , @val4 )";

                    insertSQL = new SQLiteCommand(sql, QuameLin.Db.ConB);
                    insertSQL.Parameters.AddWithValue("@val1", loc_SessionName);
                    insertSQL.Parameters.AddWithValue("@val2", loc_SessionID);
                    insertSQL.Parameters.AddWithValue("@val3", loc_SessionPassword);
                    string JsonValue = Newtonsoft.Json.JsonConvert.SerializeObject(ServerIO.SessionID.user);
                    // SUSER gets the user serialized as JSON only when there is a session id; for
                    // a blanked session it stays empty.
                    insertSQL.Parameters.AddWithValue("@val4", (loc_SessionID == "" ? "" : JsonValue));
                    insertSQL.ExecuteNonQuery();
                }
                catch (SQLiteException ex)
                {
                    Console.WriteLine(ex.ToString());
                    MessageBox.Show("Error - Insert  " + ex.Message);
                }

            }
            try
            {
                // In the old layout the in-memory name, id and password are cleared, so only what
                // _SESSION holds survives; the user object is not cleared here. In the new layout
                // the flag is reset instead, so the conversion above runs once per set flag.
                if (!StructuriesObjects.Global.NewDbVersion)
                {
                    ServerIO.SessionID.session_name = null;
                    ServerIO.SessionID.session_id = null;
                    ServerIO.SessionID.session_password = null;
                }
                else
                    StructuriesObjects.Global.NewDbVersion = false;

                // Every row of _SESSION is read and each one overwrites the session fields, so
                // with several rows the last row returned wins; with no rows the fields keep their
                // values from above.
                using (SQLiteCommand cmd2 = QuameLin.Db.ConB.CreateCommand())
                {
                    cmd2.CommandText = "SELECT SNAME, SID, SPWD, SUSER FROM _SESSION";
                    SQLiteDataReader SQLreader = cmd2.ExecuteReader();
                    while (SQLreader.Read())
                    {
                        ServerIO.SessionID.session_name = SQLreader["SNAME"].ToString();
                        ServerIO.SessionID.session_id = SQLreader["SID"].ToString();
                        ServerIO.SessionID.session_password = SQLreader["SPWD"].ToString();
                        string JsonValue = SQLreader["SUSER"].ToString();
                        ServerIO.SessionID.user = Newtonsoft.Json.JsonConvert.DeserializeObject<User>(JsonValue);
                    }
                    SQLreader.Close();
                }
            }
            catch (SQLiteException ex)
            {
                Console.WriteLine(ex.ToString());
            }
            catch (Exception)
            {
            }
            // Picks the per-user database file. No session id, null or empty, means the base file
            // BName, the same file ConB uses; otherwise the session name plus ".sqlite", so a
            // session named "shop1" opens "shop1.sqlite" in DatabasePathName.Path.
            if (ServerIO.SessionID.session_id == null || ServerIO.SessionID.session_id == "")
                QuameLin.DatabasePathName.CName = QuameLin.DatabasePathName.BName;
            else
                QuameLin.DatabasePathName.CName = ServerIO.SessionID.session_name + ".sqlite";
            // Closes any open ConC first, so only one per-user connection stays open once the new
            // one replaces it.
            if (QuameLin.Db.ConC != null && QuameLin.Db.ConC.State == ConnectionState.Open)
                QuameLin.Db.ConC.Close();

            string localpath = Path.Combine(QuameLin.DatabasePathName.Path, QuameLin.DatabasePathName.CName);
            string SQLconnectionA = string.Format("Data Source={0};Version=3;", localpath);
            // SQLiteConnection.CreateFile makes an empty database file, so the first login under a
            // new name starts with no tables; CreateTables has to run before the tables are used.
            if (!File.Exists(localpath))
            {
                SQLiteConnection.CreateFile(localpath);
            }

            QuameLin.Db.ConC = new SQLiteConnection(SQLconnectionA);
            QuameLin.Db.ConC.Open();
        }
        public void ReadAutoLogin()
        {
            // Opens ConB and makes sure _SESSION exists, so the SELECT below can run on a first
            // start.
            CreateSytemTables();

            try
            {
                // Clears name, id and password first, so an empty _SESSION leaves the session
                // null. Any row read sets all four fields, the last row winning.
                ServerIO.SessionID.session_name = null;
                ServerIO.SessionID.session_id = null;
                ServerIO.SessionID.session_password = null;
                using (SQLiteCommand cmd2 = QuameLin.Db.ConB.CreateCommand())
                {
                    cmd2.CommandText = "SELECT SNAME, SID, SPWD, SUSER FROM _SESSION";
                    SQLiteDataReader SQLreader = cmd2.ExecuteReader();
                    while (SQLreader.Read())
                    {
                        ServerIO.SessionID.session_name = SQLreader["SNAME"].ToString();
                        ServerIO.SessionID.session_id = SQLreader["SID"].ToString();
                        ServerIO.SessionID.session_password = SQLreader["SPWD"].ToString();
                        string JsonValue = SQLreader["SUSER"].ToString();
                        ServerIO.SessionID.user = Newtonsoft.Json.JsonConvert.DeserializeObject<User>(JsonValue);
                    }
                    SQLreader.Close();
                }
            }
            catch (SQLiteException ex)
            {
                Console.WriteLine(ex.ToString());
            }
            catch (Exception)
            {
            }
            // Closes ConB after reading. SetAutoLogin, OfflineLogin and GetParamB use ConB again,
            // so CreateSytemTables has to reopen it before they are called.
            if (QuameLin.Db.ConB != null && QuameLin.Db.ConB.State == ConnectionState.Open)
                QuameLin.Db.ConB.Close();
            // Pumps pending Windows messages so the UI stays responsive; this method does not
            // switch ConC, unlike the other login methods.
            Application.DoEvents();
        }

        /// <summary>
        /// Checks a name and password against the saved sessions without the server and, on a
        /// match, loads that session and opens its per-user database.
        /// </summary>
        public void OfflineLogin(string SNAME, string SPWD) {

            // Unlike GetAutoLogin, this also clears the user, so a failed match leaves no trace of
            // an earlier session.
            ServerIO.SessionID.session_name = null;
            ServerIO.SessionID.session_id = null;
            ServerIO.SessionID.session_password = null;
            ServerIO.SessionID.user = null;


            try
            {
                using (SQLiteCommand cmd2 = QuameLin.Db.ConB.CreateCommand())
                {
                    cmd2.CommandText = "SELECT SNAME, SID, SPWD, SUSER FROM _SESSION where SNAME = @val1 AND SPWD = @val2 ";
                    // Null arguments are compared as empty strings; because both name and password
                    // must match, a wrong password returns no row.
                    cmd2.Parameters.AddWithValue("@val1", SNAME ?? "");
                    cmd2.Parameters.AddWithValue("@val2", SPWD ?? "");
                    SQLiteDataReader SQLreader = cmd2.ExecuteReader();
                    while (SQLreader.Read())
                    {
                        ServerIO.SessionID.session_name = SQLreader["SNAME"].ToString();
                        ServerIO.SessionID.session_id = SQLreader["SID"].ToString();
                        ServerIO.SessionID.session_password = SQLreader["SPWD"].ToString();
                        string JsonValue = SQLreader["SUSER"].ToString();
                        ServerIO.SessionID.user = Newtonsoft.Json.JsonConvert.DeserializeObject<User>(JsonValue);
                    }
                    SQLreader.Close();

                }
            }
            catch (SQLiteException)
            {
            }

            // With no match session_id is still null, so CName falls back to the base file BName
            // and ConC opens the same file as ConB.
            if (ServerIO.SessionID.session_id == null)
                QuameLin.DatabasePathName.CName = QuameLin.DatabasePathName.BName;
            else
                QuameLin.DatabasePathName.CName = ServerIO.SessionID.session_name + ".sqlite";


            // Reopens ConC on the chosen file, creating an empty file when it is absent, in the
            // same way GetAutoLogin does.
            if (QuameLin.Db.ConC != null && QuameLin.Db.ConC.State == ConnectionState.Open)
                QuameLin.Db.ConC.Close();
            string localpath = Path.Combine(QuameLin.DatabasePathName.Path, QuameLin.DatabasePathName.CName);

            string SQLconnectionA = string.Format("Data Source={0};Version=3;", localpath);

            if (!File.Exists(localpath))
            {
                SQLiteConnection.CreateFile(localpath);
            }

            QuameLin.Db.ConC = new SQLiteConnection(SQLconnectionA);
            QuameLin.Db.ConC.Open();

        }


        /// <summary>
        /// Saves the in-memory session to _SESSION in ConB and then reopens ConC on that session's
        /// database; ConB must be open, or the insert fails.
        /// </summary>
        public void SetAutoLogin()
        {


            // NEW LOGIN SETTINGS - saving to the SQLite client Database
            try
            {
                string sql;
                string loc_SessionName = ServerIO.SessionID.session_name;
                string loc_SessionID = ServerIO.SessionID.session_id;
                string loc_SessionPassword = ServerIO.SessionID.session_password;
                SQLiteCommand insertSQL = null;
                // As in GetAutoLogin, a null session id stores a row with empty name, id and
                // password, and SUSER is filled only when there is a session id.
                if (ServerIO.SessionID.session_id == null)
                {
                    loc_SessionName = "";
                    loc_SessionID = "";
                    loc_SessionPassword = "";
                }
                //A. Insert first
                sql = "insert or replace into _SESSION (SNAME,SID,SPWD,SUSER) values ( @val1, @val2, @val3 , @val4 )";

                insertSQL = new SQLiteCommand(sql, QuameLin.Db.ConB);
                insertSQL.Parameters.AddWithValue("@val1", loc_SessionName);
                insertSQL.Parameters.AddWithValue("@val2", loc_SessionID);
                insertSQL.Parameters.AddWithValue("@val3", loc_SessionPassword);
                string JsonValue = Newtonsoft.Json.JsonConvert.SerializeObject(ServerIO.SessionID.user);
                insertSQL.Parameters.AddWithValue("@val4", (loc_SessionID == "" ? "" : JsonValue));
                insertSQL.ExecuteNonQuery();

            }
            catch (SQLiteException ex)
            {
                Console.WriteLine(ex.ToString());
                MessageBox.Show("Error - Insert  " + ex.Message);
            }

            // END - NEW LOGIN SETTINGS - saving to the SQLite client Database



            if (ServerIO.SessionID.session_id == null)
                QuameLin.DatabasePathName.CName = QuameLin.DatabasePathName.BName;
            else
                QuameLin.DatabasePathName.CName = ServerIO.SessionID.session_name + ".sqlite";

            Application.DoEvents();
            // The old ConC is closed and its reference dropped before the next one is made, so two
            // connections never point at the shared static field at the same time.
            if (QuameLin.Db.ConC != null && QuameLin.Db.ConC.State == ConnectionState.Open)
            {
                QuameLin.Db.ConC.Close();
                QuameLin.Db.ConC = null;
            }
            // Forces a collection and waits for finalizers, so commands and readers created
            // elsewhere without being disposed are finalized before the new connection opens a
            // database file.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            // Same file choice and creation as the other login methods; the DoEvents calls around
            // it keep the form painting during the switch.
            string localpath = Path.Combine(QuameLin.DatabasePathName.Path, QuameLin.DatabasePathName.CName);
            string SQLconnectionA = string.Format("Data Source={0};Version=3;", localpath);
            if (!File.Exists(localpath))
            {
                SQLiteConnection.CreateFile(localpath);
            }
            Application.DoEvents();
            QuameLin.Db.ConC = new SQLiteConnection(SQLconnectionA);
            QuameLin.Db.ConC.Open();
        }

        /// <summary>
        /// Resets the UTC.* times held in QuameLin.DateTimeUtc to null. user, margin, newsletter
        /// and notifikation are left untouched, although LoadTablesToDictionaryAndUTC also sets
        /// them.
        /// </summary>
        public void SetUtcnull()
        {
            QuameLin.DateTimeUtc.offerw = null;
            QuameLin.DateTimeUtc.offerc = null;
            QuameLin.DateTimeUtc.requestw = null;
            QuameLin.DateTimeUtc.requestc = null;
            QuameLin.DateTimeUtc.readstate = null;
            QuameLin.DateTimeUtc.favoritestate = null;
            QuameLin.DateTimeUtc.order = null;
            QuameLin.DateTimeUtc.loading = null;
            QuameLin.DateTimeUtc.chat = null;
            QuameLin.DateTimeUtc.chat2 = null;
            QuameLin.DateTimeUtc.chatmessage = null;
            QuameLin.DateTimeUtc.chatattachment = null;
            QuameLin.DateTimeUtc.usernotificationsettings = null;
            QuameLin.DateTimeUtc.usernotificationsettingsov = null;
            QuameLin.DateTimeUtc.offert = null;
            QuameLin.DateTimeUtc.inquiryt = null;
        }



        public void CreateSytemTables()
        {
            // Always works on the base file BName, whatever session is active; ConB is the
            // connection kept for this file.
            string localpath = Path.Combine(QuameLin.DatabasePathName.Path, QuameLin.DatabasePathName.BName);
            string SQLconnectionA = string.Format("Data Source={0};Version=3;", localpath);


            // An empty CName deletes the base file before it is reopened, so a fresh empty base
            // database, with no saved sessions, is created below.
            if (QuameLin.DatabasePathName.CName == "")
                if (File.Exists(QuameLin.DatabasePathName.Path + "\\" + QuameLin.DatabasePathName.BName))
                    File.Delete(QuameLin.DatabasePathName.Path + "\\" + QuameLin.DatabasePathName.BName);


            if (!File.Exists(localpath))
            {
                SQLiteConnection.CreateFile(localpath);
            }

            // Assigns a new open connection to the shared ConB field; callers that closed ConB,
            // such as ReadAutoLogin, rely on this call to get it back.
            QuameLin.Db.ConB = new SQLiteConnection(SQLconnectionA);
            QuameLin.Db.ConB.Open();

            try
            {
                using (SQLiteCommand cmd = QuameLin.Db.ConB.CreateCommand())
                {
                    // SNAME is the primary key, which is what lets the "insert or replace" in
                    // GetAutoLogin and SetAutoLogin keep one row per session name.
                    cmd.CommandText = "CREATE TABLE IF NOT EXISTS _SESSION(SNAME string PRIMARY KEY , SID string, SPWD string, SUSER string);";
                    cmd.CommandType = CommandType.Text;
                    cmd.ExecuteNonQuery();
                }
            }
            catch (SQLiteException ex)
            {
                Console.WriteLine(ex.ToString());
            }

        }


        public void DropTables()
        {
            // Table names are first collected into a list and the reader is closed before any DROP
            // runs, so no statement changes the schema while the reader still walks sqlite_master.
            List<string> tableNames = new List<string>();
            try
            {
                using (SQLiteCommand cmd = QuameLin.Db.ConC.CreateCommand())
                {
                    cmd.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table'";
                    SQLiteDataReader SQLreader = cmd.ExecuteReader();
                    while (SQLreader.Read())
                    {
                        tableNames.Add((string)SQLreader["name"]);
                    }
                    SQLreader.Close();
                }
                using (SQLiteCommand cmd = QuameLin.Db.ConC.CreateCommand())
                {
                    foreach (string table in tableNames)
                    {
                        // Backticks quote each name, so tables named after SQL keywords, such as
                        // `Order`, can be dropped too; any SQLiteException ends the loop and
                        // leaves the remaining tables in place.
                        cmd.CommandText = "DROP TABLE `" + table + "`";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (SQLiteException ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// CREATE TABLES
        /// </summary>
        public void CreateTables()
        {
            // All CREATE statements run in one transaction on ConC, so ConC must already be open.
            // Every statement uses IF NOT EXISTS, so calling this again keeps existing tables and
            // data.
            using (SQLiteTransaction transa = QuameLin.Db.ConC.BeginTransaction())
            {
                // An SQLiteException stops the remaining statements, but the commit below still
                // runs, so the tables created before the error are kept.
                try
                {
                    using (SQLiteCommand cmd = QuameLin.Db.ConC.CreateCommand())
                    {


                        //A. Structury s id a objekt + json - create 1. Table COUNTRY
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS _COUNTRY (ID INTEGER PRIMARY KEY , json string);";
                        // The underscore tables hold predefined lists as id plus JSON. SaveCTables
                        // and LoadTablesToDictionaryAndUTC use each underscore field name of
                        // PredefinedListResponse as a table name, so a table is needed here for
                        // every such field.
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS _VERSION(ID INTEGER PRIMARY KEY , VERSION INTEGER);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS _PRICE_RANGE(ID INTEGER PRIMARY KEY , json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS _QUANTITY_RANGE(ID INTEGER PRIMARY KEY , json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        // The _metadata key/value table in the per-user database backs GetParam
                        // and SetParam, the saved grid column widths and the UTC.* entries read by
                        // LoadTablesToDictionaryAndUTC.
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS _metadata(KEY string PRIMARY KEY, VALUE string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS _ALCOHOL_CONTENT (ID INTEGER PRIMARY KEY , json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS _CATEGORY (ID INTEGER PRIMARY KEY , json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS _CURRENCY (ID INTEGER PRIMARY KEY , json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS _ORIGIN (ID INTEGER PRIMARY KEY , json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS _PACKAGING (ID INTEGER PRIMARY KEY , json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS _PARITY (ID INTEGER PRIMARY KEY , json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS _PRICE_RANGE (ID INTEGER PRIMARY KEY , json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS _PRODUCT_CONCENTRATE (ID INTEGER PRIMARY KEY , json string INTEGER);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        // white_red_rose is a column beyond id and json. SaveCTables fills such
                        // columns by name from fields of a list item marked with
                        // zaindexujAttribute, so each extra column must carry exactly the field's
                        // name.
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS _VARIETY (ID INTEGER PRIMARY KEY , json string,white_red_rose);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS _TRANSPORT_TYPE (ID INTEGER PRIMARY KEY , json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS _TRANSPORT_UNIT (ID INTEGER PRIMARY KEY , json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        



                        //B. table with id and json - all data subsidiary to object Action
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS Offerw (ID INTEGER PRIMARY KEY ,was_read datetime null,favorite_state  INTEGER default 0 , id_inquiry INTEGER,id_origin INTEGER ,id_category INTEGER, id_variety INTEGER, alcohol_content NUMERIC,my INTEGER, active bool, is_public bool,is_hidden bool, basic_for_sparkling bool,valid_until datetime, json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS OfferC (ID INTEGER PRIMARY KEY ,was_read datetime null,favorite_state  INTEGER default 0 , id_inquiry INTEGER,id_origin INTEGER ,id_product_concentrate INTEGER ,id_packaging INTEGER , my INTEGER, active bool, is_public bool,is_hidden bool,valid_until datetime, json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS Requestw (ID INTEGER PRIMARY KEY,was_read datetime null,id_origin INTEGER ,id_category INTEGER, id_variety INTEGER, id_alcohol_content INTEGER, my INTEGER, active bool,is_public bool,is_hidden bool,valid_until datetime,json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS RequestC (ID INTEGER PRIMARY KEY,was_read datetime null,id_origin INTEGER ,id_product_concentrate INTEGER ,id_packaging INTEGER , my INTEGER, active bool,is_public bool,is_hidden bool,valid_until datetime,json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS ReadState (ID INTEGER PRIMARY KEY ,id_user INTEGER, type INTEGER ,offer INTEGER,id_objekt INTEGER,was_read datetime null, json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        // new_state starts at 1 for a newly inserted user row unless the insert
                        // gives a value.
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS User (ID INTEGER PRIMARY KEY ,email string, new_state INTEGER  default 1 ,is_hidden bool ,id_country integer, json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS Margin(ID INTEGER PRIMARY KEY ,id_origin INTEGER,id_quantity_range INTEGER , json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS Notifikation(ID INTEGER PRIMARY KEY , json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS Newsletter(ID INTEGER PRIMARY KEY , json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS _USTACK (ID INTEGER PRIMARY KEY , ACTION string , DATA string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();


                        // Chat's id_offer, id_request, type and id_client columns are what
                        // SetCounts joins on: type 1 with Offerw and Requestw, type 2 with OfferC
                        // and RequestC.
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS Chat (ID INTEGER PRIMARY KEY, type INTEGER ,id_client INTEGER,id_client_question  INTEGER, id_offer INTEGER,id_request INTEGER, chat_closed bool,two_chat  bool, expiration datetime,json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS ChatMessage (ID INTEGER PRIMARY KEY, id_chat INTEGER, to_admin bool, sent datetime, json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS ChatAttachment (ID INTEGER PRIMARY KEY,id_chat INTEGER ,to_admin bool,sent datetime,  json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();


                        // ORDER is an SQL keyword, so the table name is quoted in backticks here
                        // and in the five-argument GetJson; its type, id_offer, id_request and
                        // id_buyer columns are the ones that GetJson filters on.
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS `Order` (ID INTEGER PRIMARY KEY, type INTEGER , id_offer INTEGER, id_request INTEGER, id_buyer INTEGER, order_closed bool, json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS Loading (ID INTEGER PRIMARY KEY, id_order INTEGER , created datetime, json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS UserNotificationSettings (ID INTEGER PRIMARY KEY,id_user INTEGER, buyer bool, wine bool, concentrate bool, concentrate_white bool, concentrate_red bool, concentrate_rectified bool, white bool, red bool,  rose bool, generic bool, varietal bool, json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS UserNotificationSettingsOV (ID INTEGER PRIMARY KEY,id_user_notification_settings INTEGER, id_origin INTEGER, id_variety INTEGER,basic_for_sparkling bool, generic bool, json string);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();

                        // OfferT and InquiryT store source and destination place fields as
                        // separate columns next to the JSON; read_state starts at 0.
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS OfferT   (ID INTEGER PRIMARY KEY, my INTEGER ,read_state INTEGER  default 0 , json string ,id_inquiry INTEGER, id_user INTEGER ,id_transport_type INTEGER ,id_source_country INTEGER ,source_region STRING ,source_city STRING ,source_zip STRING ,id_destination_country INTEGER ,destination_region STRING ,destination_city STRING ,destination_zip STRING );";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS InquiryT (ID INTEGER PRIMARY KEY, my INTEGER, read_state INTEGER  default 0 , json string ,id_user INTEGER ,id_transport_type INTEGER ,id_source_country INTEGER ,source_region STRING ,source_city STRING ,source_zip STRING ,id_destination_country INTEGER ,destination_region STRING ,destination_city STRING ,destination_zip STRING );";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();

                    }
                }

                catch (SQLiteException ex)
                {
                    Console.WriteLine(ex.ToString());
                }


                // The commit runs even after a caught error, so a partly built schema is still
                // saved.
                transa.Commit();
                transa.Dispose();
            }
        }


        /// <summary>
        /// Fetches the predefined lists from the server and stores them only when _CURRENCY holds
        /// no ids. GetCount also returns 0 when the query fails, for example when the table does
        /// not exist.
        /// </summary>
        public void LoadCTablesFromServer(PredefinedListResponse ProgramObjekty )
        {
            if (GetCount("_CURRENCY","_CURRENCY")  == 0)
            {
                try
                {
                    PredefinedList sn = new PredefinedList();
                    ServerIO.ServerIO<PredefinedListResponse> getbaseparamsservice = new ServerIO.ServerIO<PredefinedListResponse>();
                    // Sends an empty PredefinedList request; the response carries every list, and
                    // SaveCTables walks its fields using the type of ProgramObjekty.
                    PredefinedListResponse outSn = getbaseparamsservice.sendRequest(sn,null, null);
                    if (outSn.result)
                    {
                        Util_Tables util = new Util_Tables();
                        
                        util.SaveCTables(outSn, ProgramObjekty);
                    }
                    else
                    {
                        // A refusal from the server, where result is false, is shown with its
                        // error code and message, and nothing is saved.
                        MessageBox.Show(outSn.error_code + " " + outSn.error_message);
                    }
                }
                catch (WebException ex)
                {
                    // Only WebException is handled here; any other exception from the request or
                    // the save goes back to the caller.
                    QuameLin.Exeptions.Msg("Error ServerIO   ", ex);
                }
            }
        }

        /// <summary>
        /// SAVE TABLES
        /// </summary>
        /// <param name="xx"></param>
        /// <param name="ProgramObjekty"></param>
        public void SaveCTables(PredefinedListResponse xx, object ProgramObjekty)
        {
            // All list inserts and column updates run in one transaction on ConC, so ConC must be
            // open and the underscore tables must exist.
            using (SQLiteTransaction transb = QuameLin.Db.ConC.BeginTransaction())
            {
                try
                {
                    // Fields are taken from the type of ProgramObjekty but their values are read
                    // from xx, so xx must be an instance of that same type or GetValue throws.
                    Type thisType = ProgramObjekty.GetType();

                    foreach (FieldInfo propertyInfo in thisType.GetFields())
                    {
                        object obj = propertyInfo.GetValue(xx);

                        // Only fields whose names start with "_" are stored, and each such name is
                        // used directly as the table name, for example field _CURRENCY goes into
                        // table _CURRENCY.
                        if (!(propertyInfo.Name.StartsWith("_")))
                            continue;


                        Type MyType = propertyInfo.FieldType.GetGenericArguments()[1];

                        // Each list is enumerated as a collection of pairs. An item is read
                        // through its first two private instance fields: an int key and the ObjId
                        // value, the layout of a key/value pair entry.
                        IEnumerable objIEnumerable = obj as IEnumerable;
                        int por = 1;
                        foreach (object item in objIEnumerable.OfType<object>())
                        {
                            Type MyType2 = item.GetType();
                            FieldInfo[] fieldarr = MyType2.GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
                            int oounit1 = (int)fieldarr[0].GetValue(item);
                            StructuriesObjects.ObjId ObjIdoounit1 = (StructuriesObjects.ObjId)fieldarr[1].GetValue(item);

                            // The key overrides the object's id, and por numbers the items from 1
                            // in enumeration order, restarting for each list; the third item of a
                            // list gets por 3. Both end up in the stored JSON.
                            ObjIdoounit1.id = oounit1;
                            ObjIdoounit1.por = por++;

                            string JsonValue = Newtonsoft.Json.JsonConvert.SerializeObject(ObjIdoounit1);

                            // A plain insert: an id already in the table raises SQLiteException,
                            // which ends the whole loop; the rows inserted before it are still
                            // committed below.
                            string sqll = "insert into " + propertyInfo.Name + " (id, json) values (@val1, @val2)";

                            SQLiteCommand insertSQL = new SQLiteCommand(sqll, QuameLin.Db.ConC);
                            insertSQL.Parameters.AddWithValue("@val1", ObjIdoounit1.id);
                            insertSQL.Parameters.AddWithValue("@val2", JsonValue);

                            insertSQL.ExecuteNonQuery();


                            // For every public field of the item marked with zaindexujAttribute,
                            // an update copies its value into a column of the same name in the row
                            // just inserted; a marked field named white_red_rose would fill that
                            // _VARIETY column.
                            Type MyType3 = ObjIdoounit1.GetType();
                            foreach (FieldInfo fermen in MyType3.GetFields())
                            {
                                object[] attrs = fermen.GetCustomAttributes(true);
                                foreach (object attr in attrs)
                                {
                                    if (attr is zaindexujAttribute)
                                    {
                                        string sqllxx = "update " + propertyInfo.Name + " set " + fermen.Name + " = @val2 WHERE id= @val1";

                                        SQLiteCommand insertSQLxx = new SQLiteCommand(sqllxx, QuameLin.Db.ConC);
                                        insertSQLxx.Parameters.AddWithValue("@val1", ObjIdoounit1.id);
                                        insertSQLxx.Parameters.AddWithValue("@val2", fermen.GetValue(ObjIdoounit1));

                                        insertSQLxx.ExecuteNonQuery();
                                    }
                                }
                            }
                        }


                    }
                }
                catch (SQLiteException ex)
                {
                    Console.WriteLine(ex.ToString());
                }

                // The commit runs after a caught error too, so the lists stored up to that point
                // persist.
                transb.Commit();
                transb.Dispose();
            }
        }

        public void LoadTablesToDictionaryAndUTC(PredefinedListResponse ProgramObjekty)
        {
            // A fresh response object collects the lists read from the database and is handed to
            // ProgramObjekty.Setall at the end, so ProgramObjekty is only changed after every
            // table has been read.
            PredefinedListResponse objekty = new PredefinedListResponse();
            StructuriesObjects.ObjId ObjId1 = null;

            Type thisType = ProgramObjekty.GetType();
            foreach (FieldInfo method in thisType.GetFields())
            {
                string key = method.Name;

                // The field type's Add method is called with (id, object) for each row, so every
                // underscore field must be a collection with a two-argument Add.
                MethodInfo method1 = method.FieldType.GetMethod("Add");
                // Values come from the new instance, so the constructor of PredefinedListResponse
                // must already create each collection; on a null field, Invoke fails.
                object obj = method.GetValue(objekty);

                if (!(method.Name.StartsWith("_")))
                    continue;


                Type MyType = method.FieldType.GetGenericArguments()[1];
                using (SQLiteCommand cmd2 = QuameLin.Db.ConC.CreateCommand())
                {
                    // ID is the primary key of these tables, so each id arrives once and Add never
                    // sees the same key twice from one table.
                    cmd2.CommandText = "SELECT DISTINCT id, json FROM " + key;

                    using (SQLiteDataReader SQLreader = cmd2.ExecuteReader())
                        while (SQLreader.Read())
                        {
                            string JsonValue = (string)SQLreader["json"];

                            // The JSON is deserialized into the second generic argument of the
                            // field type and cast to ObjId, so each list item type has to derive
                            // from ObjId; the key is the id inside the JSON, which SaveCTables set
                            // equal to the row id.
                            ObjId1 = (StructuriesObjects.ObjId)Newtonsoft.Json.JsonConvert.DeserializeObject(JsonValue, MyType);
                            method1.Invoke(obj, new object[] { ObjId1.id, ObjId1 });
                        }
                }
            }

            using (SQLiteCommand cmd5 = QuameLin.Db.ConC.CreateCommand())
            {
                // LIKE in SQLite ignores ASCII case, so any key starting with "utc" in any case is
                // read; each recognized key sets the matching static time in QuameLin.DateTimeUtc.
                cmd5.CommandText = "SELECT KEY, VALUE FROM _metadata where KEY LIKE 'UTC%'";
                SQLiteDataReader SQLreader = cmd5.ExecuteReader();
                while (SQLreader.Read())
                {
                    switch (SQLreader["KEY"].ToString())
                    {
                        case ("UTC.OFFERW"):
                            // DateTimeOffset.Parse uses the current culture, and .DateTime keeps
                            // the clock part as written without converting it; a malformed value
                            // throws FormatException, which is not caught here.
                            QuameLin.DateTimeUtc.offerw = DateTimeOffset.Parse(SQLreader["VALUE"].ToString()).DateTime;
                            break;
                        case ("UTC.OFFERC"):
                            QuameLin.DateTimeUtc.offerc = DateTimeOffset.Parse(SQLreader["VALUE"].ToString()).DateTime;
                            break;
                        case ("UTC.REQUESTW"):
                            QuameLin.DateTimeUtc.requestw = DateTimeOffset.Parse(SQLreader["VALUE"].ToString()).DateTime;
                            break;
                        case ("UTC.REQUESTC"):
                            QuameLin.DateTimeUtc.requestc = DateTimeOffset.Parse(SQLreader["VALUE"].ToString()).DateTime;
                            break;
                        case ("UTC.READSTATE"):
                            QuameLin.DateTimeUtc.readstate = DateTimeOffset.Parse(SQLreader["VALUE"].ToString()).DateTime;
                            break;
                        case ("UTC.FAVORITESTATE"):
                            QuameLin.DateTimeUtc.favoritestate = DateTimeOffset.Parse(SQLreader["VALUE"].ToString()).DateTime;
                            break;
                        case ("UTC.USER"):
                            QuameLin.DateTimeUtc.user = DateTimeOffset.Parse(SQLreader["VALUE"].ToString()).DateTime;
                            break;
                        case ("UTC.MARGIN"):
                            QuameLin.DateTimeUtc.margin = DateTimeOffset.Parse(SQLreader["VALUE"].ToString()).DateTime;
                            break;
                        case ("UTC.NEWSLETTER"):
                            QuameLin.DateTimeUtc.newsletter = DateTimeOffset.Parse(SQLreader["VALUE"].ToString()).DateTime;
                            break;
                        case ("UTC.NOTIFICATION"):
                            QuameLin.DateTimeUtc.notifikation = DateTimeOffset.Parse(SQLreader["VALUE"].ToString()).DateTime;
                            break;
                        case ("UTC.LOADING"):
                            QuameLin.DateTimeUtc.loading = DateTimeOffset.Parse(SQLreader["VALUE"].ToString()).DateTime;
                            break;
                        case ("UTC.ORDER"):
                            QuameLin.DateTimeUtc.order = DateTimeOffset.Parse(SQLreader["VALUE"].ToString()).DateTime;
                            break;
                        case ("UTC.CHAT"):
                            QuameLin.DateTimeUtc.chat = DateTimeOffset.Parse(SQLreader["VALUE"].ToString()).DateTime;
                            break;
                        case ("UTC.CHAT2"):
                            QuameLin.DateTimeUtc.chat2 = DateTimeOffset.Parse(SQLreader["VALUE"].ToString()).DateTime;
                            break;
                        case ("UTC.CHATMESSAGE"):
                            QuameLin.DateTimeUtc.chatmessage = DateTimeOffset.Parse(SQLreader["VALUE"].ToString()).DateTime;
                            break;
                        case ("UTC.CHATATTACHMENT"):
                            QuameLin.DateTimeUtc.chatattachment = DateTimeOffset.Parse(SQLreader["VALUE"].ToString()).DateTime;
                            break;
                        case ("UTC.USERNOTIFICATIONSETTINGS"):
                            QuameLin.DateTimeUtc.usernotificationsettings = DateTimeOffset.Parse(SQLreader["VALUE"].ToString()).DateTime;
                            break;
                        case ("UTC.USERNOTIFICATIONSETTINGSOV"):
                            QuameLin.DateTimeUtc.usernotificationsettingsov = DateTimeOffset.Parse(SQLreader["VALUE"].ToString()).DateTime;
                            break;
                        case ("UTC.OFFERT"):
                            QuameLin.DateTimeUtc.offert = DateTimeOffset.Parse(SQLreader["VALUE"].ToString()).DateTime;
                            break;
                        case ("UTC.INQUIRYT"):
                            QuameLin.DateTimeUtc.inquiryt = DateTimeOffset.Parse(SQLreader["VALUE"].ToString()).DateTime;
                            break;

                        // A UTC.* key with no case above is only logged and otherwise ignored.
                        default:
                            Console.WriteLine("Default case");
                            break;
                    }
                }
                SQLreader.Close();
            }

            // Setall receives the lists filled above; the UTC times were already written straight
            // into the static fields.
            ProgramObjekty.Setall(objekty);
        }
  

        /// <summary>
        /// LAYOUT DATAGRID
        /// </summary>
        /// <param name="tc"></param>
        public static void LoadLayoutDatagrids(TabControl tc)
        {
            // Visits only the direct children of each tab page, so a grid placed inside a panel or
            // another container is not restored; the page at index page is taken from tc.Controls
            // in order.
            for (int page = 0; page < tc.TabCount; page++)
                foreach (Control c in tc.Controls[page].Controls)
                {
                    if (c is DataGridView)
                    {
                        LoadLayoutDatagrid((DataGridView)c);
                    }
                }

        }

        public static void LoadLayoutDatagrid(DataGridView dc)
        {

            // Widths are stored per grid under "colwidth_" plus the grid name, for a grid
            // dgvOffers the key "colwidth_dgvOffers", in the per-user _metadata; an empty result
            // means nothing was saved.
            string jsonwidth = GetParam("colwidth_" + dc.Name);
            if (jsonwidth != "")
            {
                List<int> dcw = JsonConvert.DeserializeObject<List<int>>(jsonwidth);
                try
                {
                    // Widths are applied by column index. With 3 saved widths and 5 columns,
                    // columns 0 to 2 are set, then reading index 3 throws
                    // ArgumentOutOfRangeException, which is caught below, so the remaining columns
                    // keep their widths.
                    for (int i = 0; i < dc.ColumnCount; i++)
                        if (dcw.Count >= i)
                        {
                            dc.Columns[i].Width = dcw[i];
                            if (dc.Columns[i].ValueType == typeof(DataGridViewTextBoxColumn))
                                dc.Columns[i].ReadOnly = true;
                        }
                }
                catch (ArgumentOutOfRangeException ex)
                {
                    Console.WriteLine(ex);
                    Console.WriteLine("ArgumentOutOfRangeException Handler");
                }
            }

        }

        /// <summary>
        /// SAVE LAYOUT DATAGRID
        /// </summary>
        /// <param name="tc"></param>
        public static void SaveLayoutDatagrids(TabControl tc)
        {
            for (int page = 0; page < tc.TabCount; page++)
                foreach (Control c in tc.Controls[page].Controls)
                {
                    if (c is DataGridView)
                    {
                        DataGridView dc = (DataGridView)c;
                        SaveLayoutDatagrid(dc);
                    }
                }
        }

        public static void SaveLayoutDatagrid(DataGridView dc)
        {

            // Widths are collected in column-collection order, the same order LoadLayoutDatagrid
            // uses when applying them; a grid with no columns stores nothing, so an older entry
            // stays.
            List<int> dcw = new List<int>();
            foreach (DataGridViewColumn dr in dc.Columns)
                dcw.Add(dr.Width);
            if (dcw.Count > 0)
            {
                string JsonValue = Newtonsoft.Json.JsonConvert.SerializeObject(dcw);
                // SetParam writes to ConC, so layouts belong to the current user's database and
                // change when SetAutoLogin or OfflineLogin switches files.
                SetParam("colwidth_" + dc.Name, JsonValue);
            }
        }


        /// <summary>
        /// PARAMS
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetParam(string key)
        {
            // Returns "" for a missing key; KEY is the primary key, so at most one row is read.
            // SQLite errors are not caught here and reach the caller.
            string nn = "";
            using (SQLiteCommand cmd3 = QuameLin.Db.ConC.CreateCommand())
            {
                cmd3.CommandText = "SELECT KEY, VALUE FROM _metadata where KEY = @val1";
                cmd3.Parameters.AddWithValue("@val1", key);
                SQLiteDataReader SQLreader = cmd3.ExecuteReader();
                while (SQLreader.Read())
                {
                    nn = SQLreader["VALUE"].ToString();
                }
                SQLreader.Close();
            }
            return nn;

        }

        public static string GetParamB(string key)
        {
            // Same lookup as GetParam but on the base database ConB. CreateSytemTables creates
            // only _SESSION there, so without a _metadata table the query fails and the result is
            // "".
            string nn = "";
            try
            {
                using (SQLiteCommand cmd3 = QuameLin.Db.ConB.CreateCommand())
                {
                    cmd3.CommandText = "SELECT KEY, VALUE FROM _metadata where KEY = @val1";
                    cmd3.Parameters.AddWithValue("@val1", key);
                    SQLiteDataReader SQLreader = cmd3.ExecuteReader();
                    while (SQLreader.Read())
                    {
                        nn = SQLreader["VALUE"].ToString();

                    }
                    SQLreader.Close();
                }
            }
            catch (SQLiteException)
            {
                nn = "";
            }

            return nn;

        }

        /// <summary>
        /// PARAMS
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool SetParam(string key, string value)
        {
            // "insert or replace" on the KEY primary key stores or overwrites one value per key;
            // the method returns true even after an error, which is only logged and shown in a
            // message box.
            try
            {
                string sql;
                sql = "insert or replace into _metadata (KEY,VALUE) values ( @val1, @val2 )";


                SQLiteCommand cmd = new SQLiteCommand(sql, QuameLin.Db.ConC);
                cmd.Parameters.AddWithValue("@val1", key);
                cmd.Parameters.AddWithValue("@val2", value);

                //Activate the query
                cmd.ExecuteNonQuery();


            }

            catch (SQLiteException ex)
            {
                Console.WriteLine(ex.ToString());
                MessageBox.Show("Error - Insert  " + ex.Message);
            }
            return true;
        }

        /// <summary>
        /// Same as SetParam but on ConB, so a _metadata table must exist in the base database for
        /// the write to succeed.
        /// </summary>
        public static bool SetParamB(string key, string value)
        {
            try
            {
                string sql;
                sql = "insert or replace into _metadata (KEY,VALUE) values ( @val1, @val2 )";


                SQLiteCommand cmd = new SQLiteCommand(sql, QuameLin.Db.ConB);
                cmd.Parameters.AddWithValue("@val1", key);
                cmd.Parameters.AddWithValue("@val2", value);

                //Activate the query
                cmd.ExecuteNonQuery();


            }
            catch (SQLiteException ex)
            {
                Console.WriteLine(ex.ToString());
                MessageBox.Show("Error - Insert  " + ex.Message);
            }
            return true;
        }



        /// <summary>
        /// COUNT DATA
        /// </summary>
        /// <param name="lmin"></param>
        /// <param name="ltable"></param>
        /// <returns></returns>
        public static int GetMin(string lmin, string ltable)
        {
            // Builds "SELECT min (<column>) AS CCO FROM <table>". On an empty table MIN gives
            // NULL, which reads as "", so the result stays 0; an SQLite error also gives 0.
            int ccx = 0;

            try
            {
                using (SQLiteCommand da = QuameLin.Db.ConC.CreateCommand())
                {
                    da.CommandText = "SELECT min (" + lmin + ") AS CCO FROM " + ltable;
                    SQLiteDataReader SQLreader = da.ExecuteReader();
                    while (SQLreader.Read())
                    {
                        if (!(SQLreader["CCO"].ToString().Equals("")))
                            ccx = Convert.ToInt32(SQLreader["CCO"]);
                    }
                    SQLreader.Close();
                }
            }
            catch (SQLiteException ex)
            {
                Console.WriteLine(ex.ToString());
            }
            return ccx;
        }


        /// <summary>
        /// ltable names the table whose ids are counted, and lwhere is the complete FROM text,
        /// including joins and WHERE. GetCount("OfferW", "OfferW where ...") runs "select count(*)
        /// CCO from (SELECT DISTINCT OfferW.id FROM OfferW where ... group by OfferW.id )".
        /// </summary>
        public static int GetCount(string ltable, string lwhere)
        {
            int ccx = 0;

            try
            {
                using (SQLiteCommand da = QuameLin.Db.ConC.CreateCommand())
                {
                    // DISTINCT with group by counts each id once, so an offer joined to two chat
                    // rows still adds 1; an SQLite error gives 0.
                    da.CommandText = "select count(*) CCO from (SELECT DISTINCT " + ltable + ".id FROM " + lwhere + " group by " + ltable + ".id )";
                    SQLiteDataReader SQLreader = da.ExecuteReader();
                    while (SQLreader.Read())
                    {
                        ccx = Convert.ToInt32(SQLreader["CCO"]);
                    }
                    SQLreader.Close();
                }
            }
            catch (SQLiteException ex)
            {
                Console.WriteLine(ex.ToString());
            }
            return ccx;
        }

        /// <summary>
        /// GET FIELD
        /// </summary>
        /// <param name="ltable"></param>
        /// <returns></returns>
        public static string GetField(string ltable)
        {
            // Runs "SELECT " plus the given text, so the argument carries the column expression
            // and its FROM and WHERE, for example "max(id) FROM Chat". Returns the first column of
            // the last row, or "" when there is no row or an error occurs.
            string field0 = "";

            try
            {
                using (SQLiteCommand cmd2 = QuameLin.Db.ConC.CreateCommand())
                {
                    cmd2.CommandText = "SELECT " + ltable;
                    SQLiteDataReader SQLreader = cmd2.ExecuteReader();
                    while (SQLreader.Read())
                    {
                        field0 = SQLreader[0].ToString();
                    }
                    SQLreader.Close();
                }
            }
            catch (SQLiteException ex)
            {
                Console.WriteLine(ex.ToString());
            }
            return field0;
        }



        /// <summary>
        /// COUNTER - SAVE NEW COUNTER FOR COUNTING NEW RECORD
        /// </summary>
        /// <param name="TabIndex"></param>
        /// <param name="lbloffers"></param>
        /// <param name="lblrequests"></param>
        /// <param name="laboffers"></param>
        /// <param name="labrequests"></param>
        /// <param name="menulogo"></param>
        public static void SetCounts(int TabIndex, Label lbloffers, Label lblrequests, Label laboffers, Label labrequests, PictureBox menulogo)
        {

            // Labels are shown only while TabIndex is below pcounttab: 8 for ordinary users and 4
            // for admin, so TabIndex 5 shows them for a user and hides them for admin.
            int pcounttab = 8;
            string pcounterofferw = "", pcounterofferc = "", pcounterrequestw = "", pcounterrequestc = "";
            // date(valid_until) yields yyyy-MM-dd text, the same format as today's date here, so
            // the string comparison keeps rows valid until today or later.
            pcounterofferw = " where (offerw.is_hidden = 0)  AND  date(offerw.valid_until) >= '" + DateTime.Today.ToString("yyyy-MM-dd") + "' ";
            pcounterofferc = " where  (offerc.is_hidden = 0)  AND  date(offerc.valid_until) >= '" + DateTime.Today.ToString("yyyy-MM-dd") + "' ";

            // The session named "admin" counts every row that is not hidden and not expired; the
            // other branch also applies visibility rules.
            if (ServerIO.SessionID.session_id != null && ServerIO.SessionID.session_name.Equals("admin"))
            {
                pcounttab = 4;
                pcounterofferw = " where (offerw.is_hidden = 0)  AND  date(offerw.valid_until) >= '" + DateTime.Today.ToString("yyyy-MM-dd") + "' ";
                pcounterofferc = " where  (offerc.is_hidden = 0)  AND  date(offerc.valid_until) >= '" + DateTime.Today.ToString("yyyy-MM-dd") + "' ";


                pcounterrequestw = " where (requestw.is_hidden = 0)  AND  date(requestw.valid_until) >= '" + DateTime.Today.ToString("yyyy-MM-dd") + "' ";
                pcounterrequestc = " where (requestc.is_hidden = 0)  AND  date(requestc.valid_until) >= '" + DateTime.Today.ToString("yyyy-MM-dd") + "' ";


            }
            else
            {
                // A user's offer counts if it is the user's own, if it is active and answers one
                // of the user's own active requests, if it is active and public, or if a chat on
                // it has the user as client. Chat type 1 goes with Offerw, and user id 0 is used
                // when no user is loaded.
                pcounterofferw = " LEFT OUTER join chat on chat.id_offer = offerw.id  AND chat.type = 1 "
                              + " LEFT OUTER join requestw on requestw.id = offerw.id_inquiry AND requestw.my = 1 AND requestw.active = 1 "
                              + " where (offerw.is_hidden = 0)  AND  date(offerw.valid_until) >= '" + DateTime.Today.ToString("yyyy-MM-dd") + "' " +
                              " AND (( offerw.my = 1 ) " +
                              " OR ( offerw.active = 1 AND offerw.id_inquiry = requestw.id ) " +
                              " OR ( offerw.active = 1 AND offerw.is_public = 1 ) " +
                              " OR ( offerw.id = chat.id_offer AND chat.id_client = " + (ServerIO.SessionID.user == null ? 0 : ServerIO.SessionID.user.id) + ") )";


                // Same rules for OfferC, joined with chat type 2 and RequestC.
                pcounterofferc = " LEFT OUTER join chat on chat.id_offer = offerc.id  AND chat.type = 2 "
                              + " LEFT OUTER join requestc on requestc.id = offerc.id_inquiry AND requestc.my = 1 AND requestc.active = 1 "
                              + " where  (offerc.is_hidden = 0)  AND  date(offerc.valid_until) >= '" + DateTime.Today.ToString("yyyy-MM-dd") + "' " +
                              " AND (( offerc.my = 1 ) " +
                              " OR ( offerc.active = 1 AND offerc.id_inquiry = requestc.id ) " +
                              " OR ( offerc.active = 1 AND offerc.is_public = 1 ) " +
                              " OR ( offerc.id = chat.id_offer AND chat.id_client = " + (ServerIO.SessionID.user == null ? 0 : ServerIO.SessionID.user.id) + ") )";



                // A request counts if it is the user's own, if it is active and public, if a chat
                // on it has the user as client, or if one of the user's own offers answers it.
                pcounterrequestw = " LEFT OUTER join chat on chat.id_request = requestw.id AND chat.type = 1 "
                              + " LEFT OUTER join offerw on offerw.id_inquiry = requestw.id "
                              + " where (requestw.is_hidden = 0)  AND  date(requestw.valid_until) >= '" + DateTime.Today.ToString("yyyy-MM-dd") + "' " +
                              " AND (( requestw.my = 1 ) " +
                              " OR ( requestw.active = 1 AND requestw.is_public = 1 ) " +
                              " OR ( requestw.id = chat.id_request AND chat.id_client = " + (ServerIO.SessionID.user == null ? 0 : ServerIO.SessionID.user.id) + ") " +
                              " OR ( offerw.id_inquiry = requestw.id and offerw.my = 1 )) ";

                pcounterrequestc = " LEFT OUTER join chat on chat.id_request = requestc.id AND chat.type = 2 "
                              + " LEFT OUTER join offerc on offerc.id_inquiry = requestc.id "
                              + " where (requestc.is_hidden = 0)  AND  date(requestc.valid_until) >= '" + DateTime.Today.ToString("yyyy-MM-dd") + "' " +
                              " AND (( requestc.my = 1 ) " +
                              " OR ( requestc.active = 1 AND requestc.is_public = 1 ) " +
                              " OR ( requestc.id = chat.id_request AND chat.id_client = " + (ServerIO.SessionID.user == null ? 0 : ServerIO.SessionID.user.id) + ") " +
                              " OR ( offerc.id_inquiry = requestc.id and offerc.my = 1 )) ";

            }

            int counts = 0;

            // SQLite table names ignore case, so "RequestW" here finds the table created as
            // "Requestw". W and C counts are added into one number per label.
            counts = ClientIO.Util_Tables.GetCount("RequestW", "RequestW " + pcounterrequestw) + ClientIO.Util_Tables.GetCount("RequestC", "RequestC " + pcounterrequestc);
            // Without a session id, the request label shows a login hint instead of the count,
            // although the count is still computed; offers are always shown as a number.
            if (ServerIO.SessionID.session_id == null)
                lblrequests.Text = "available after Login";
            else
                lblrequests.Text = counts.ToString();
            counts = ClientIO.Util_Tables.GetCount("OfferW", "OfferW " + pcounterofferw) + ClientIO.Util_Tables.GetCount("OfferC", "OfferC " + pcounterofferc);
            lbloffers.Text = counts.ToString();

            lbloffers.Visible = TabIndex < pcounttab;
            lblrequests.Visible = TabIndex < pcounttab;
            laboffers.Visible = TabIndex < pcounttab;
            labrequests.Visible = TabIndex < pcounttab;
            menulogo.Visible = TabIndex < pcounttab;
        }

        /// <summary>
        /// SET DATA to TABLE
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="param"></param>
        public void SQLExeTable(string sql, object param)
        {
            // Runs one statement on ConC with an optional value bound as @param; null adds no
            // parameter. SQLite errors are shown in a message box and not rethrown.
            try
            {
                string sqlt = sql;
                SQLiteCommand cmdUsersInsert = new SQLiteCommand(sqlt, QuameLin.Db.ConC);
                if (param != null)
                    cmdUsersInsert.Parameters.AddWithValue("@param", param);
                cmdUsersInsert.ExecuteNonQuery();
            }
            catch (SQLiteException e)
            {
                MessageBox.Show("Error - Insert  " + e.Message);
            }
        }

        public void SQLExeTable(string sql, object param1, object param2)
        {
            try
            {
                string sqlt = sql;
                SQLiteCommand cmdUsersInsert = new SQLiteCommand(sqlt, QuameLin.Db.ConC);
                if (param1 != null)
                    cmdUsersInsert.Parameters.AddWithValue("@param1", param1);
                if (param2 != null)
                    cmdUsersInsert.Parameters.AddWithValue("@param2", param2);
                cmdUsersInsert.ExecuteNonQuery();
            }
            catch (SQLiteException e)
            {
                MessageBox.Show("Error - Insert  " + e.Message);
            }
        }

        /// <summary>
        /// SET DATA to DICT
        /// </summary>
        /// <param name="cbx"></param>
        /// <param name="oo"></param>
        public void SetCombo(ComboBox cbx , object oo)
        {
            // DropDownList limits the user to the listed entries. Binding through a BindingSource
            // shows each entry's Value property and returns its Key, as with dictionary entries.
            cbx.DropDownStyle = ComboBoxStyle.DropDownList;
            cbx.DataSource = new BindingSource(oo, null);

            cbx.DisplayMember = "Value";
            cbx.ValueMember = "Key";
            // Selects the first entry; with an empty source, setting index 0 throws
            // ArgumentOutOfRangeException.
            cbx.SelectedIndex = 0;
        }


        /// <summary>
        /// SET DATA to DICT
        /// </summary>
        /// <param name="cbx"></param>
        /// <param name="tname"></param>
        public void InitCombo(ComboBox cbx, string tname)
        {
        }


        /// <summary>
        /// GET JSON DATA FROM SQL
        /// </summary>
        /// <param name="ltable"></param>
        /// <param name="lwhere"></param>
        /// <returns></returns>
        public static string GetJson(string llfield, string ltable, string lwhere)
        {

            // Whatever llfield selects, the value is read from the column named "json", so llfield
            // has to include it. lwhere is appended directly and must start with a space, as in "
            // where id = 5"; the last row wins and "" means no row.
            string JsonValue = "";


            using (SQLiteCommand cmd2 = QuameLin.Db.ConC.CreateCommand())
            {
                cmd2.CommandText = "SELECT " + llfield + " FROM " + ltable + lwhere;
                SQLiteDataReader SQLreader = cmd2.ExecuteReader();
                while (SQLreader.Read())
                {
                    JsonValue = SQLreader["json"].ToString();
                }
                SQLreader.Close();
            }
            return JsonValue;
        }

        public static string GetJson(string ltable, string lwhere)
        {

            // Same as above but always selects json; with no WHERE text every row is read and the
            // last one returned.
            string JsonValue = "";


            using (SQLiteCommand cmd2 = QuameLin.Db.ConC.CreateCommand())
            {
                cmd2.CommandText = "SELECT json FROM " + ltable + lwhere;
                SQLiteDataReader SQLreader = cmd2.ExecuteReader();
                while (SQLreader.Read())
                {
                    JsonValue = SQLreader["json"].ToString();
                }
                SQLreader.Close();
            }
            return JsonValue;
        }

        public static string GetJson(string ltable, int lid)
        {

            string JsonValue = "";


            using (SQLiteCommand cmd2 = QuameLin.Db.ConC.CreateCommand())
            {
                // The id is bound as a parameter; "" comes back when no row has that id.
                cmd2.CommandText = "SELECT json FROM " + ltable + " where id = @val1";
                cmd2.Parameters.AddWithValue("@val1", lid);
                SQLiteDataReader SQLreader = cmd2.ExecuteReader();
                while (SQLreader.Read())
                {
                    JsonValue = SQLreader["json"].ToString();
                }
                SQLreader.Close();
            }
            return JsonValue;
        }


        public static string GetJson(int ltype, string ltable, int? lidOffer, int? lidRequest, int? lid_buyer)
        {

            string JsonValue = "";


            using (SQLiteCommand cmd2 = QuameLin.Db.ConC.CreateCommand())
            {
                // A null request or buyer id turns into "" and makes that test "is null". With
                // ltype 1, table Order, offer 12, request null and buyer 7 the query is "SELECT
                // json FROM `Order` where type = 1 and id_offer = 12 and id_request is null and
                // id_buyer =7".
                cmd2.CommandText = "SELECT json FROM `" + ltable + "` where type = " + ltype + " and id_offer = " + lidOffer + " and id_request "
                                 + (string.IsNullOrEmpty(lidRequest.ToString()) ? "is null" : "=" + lidRequest) + " and id_buyer "
                                 + (string.IsNullOrEmpty(lid_buyer.ToString()) ? "is null" : "=" + lid_buyer);
                SQLiteDataReader SQLreader = cmd2.ExecuteReader();
                while (SQLreader.Read())
                {
                    JsonValue = SQLreader["json"].ToString();
                }
                SQLreader.Close();
            }
            return JsonValue;
        }


        public bool ProgVersion0(string WebPathProg, string Wexe, string admin, bool uninstall, System.Windows.Forms.Form Guninstall)
        {
            // The process name, such as "prog" for prog.exe, is used to find the deployment
            // manifest's name in the update location.
            string localpath = Process.GetCurrentProcess().ProcessName;
            string ldirectory = "";

            // Only network-deployed installs are checked; any other run returns true at once,
            // which means carry on with the running program.
            if (ApplicationDeployment.IsNetworkDeployed)
            {
                ApplicationDeployment prog = ApplicationDeployment.CurrentDeployment;
                ldirectory = prog.UpdateLocation.ToString();
                ldirectory = ldirectory.ToString().Replace("file:///", "");
                ldirectory = ldirectory.ToString().Replace((admin == "") ? "CW/" + localpath + ".application" : "AW/" + localpath + ".application", "");
                ldirectory = ldirectory.ToString().Replace("/", "\\");
            }
            else
            {
                return true;
            }


            // A HEAD request reads the installer's Last-Modified time and length without
            // downloading it; their joined text is the server stamp. A failed request throws out
            // of this method.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(WebPathProg + Wexe);
            request.Method = "HEAD";
            HttpWebResponse response1 = (HttpWebResponse)request.GetResponse();
            string stamptime = response1.LastModified.ToString() + response1.ContentLength.ToString();

            var fileInfo = new FileInfo(ldirectory.ToString() + Wexe);
            // Writing "Reinstall" into PrgVersion plus admin ".txt" makes the stored stamp differ
            // from any server stamp, so a missing local installer is always downloaded below.
            if (!fileInfo.Exists)
                File.WriteAllText(QuameLin.DatabasePathName.Path + "\\PrgVersion" + admin + ".txt", "Reinstall");

            if (File.Exists(QuameLin.DatabasePathName.Path + "\\PrgVersion" + admin + ".txt"))
                StructuriesObjects.Global.PrgVersion = File.ReadAllText(QuameLin.DatabasePathName.Path + "\\PrgVersion" + admin + ".txt").ToString();
            else
            {
                // Only when no stamp file exists is the stamp seeded from the local installer's
                // write time and length, in the same text form as the server stamp.
                if (fileInfo.Exists)
                {
                    StructuriesObjects.Global.PrgVersion = fileInfo.LastWriteTime.ToString() + fileInfo.Length.ToString();
                    File.WriteAllText(QuameLin.DatabasePathName.Path + "\\PrgVersion" + admin + ".txt", StructuriesObjects.Global.PrgVersion.ToString());
                }
            }

            if (!StructuriesObjects.Global.PrgVersion.Equals(stamptime))
            {
                // An empty stored stamp is treated as a first run: the server stamp is taken in
                // memory and nothing is downloaded.
                if (StructuriesObjects.Global.PrgVersion.Equals(""))
                {
                    StructuriesObjects.Global.PrgVersion = stamptime.ToString();

                    return true;
                }
                else
                {
                    try
                    {
                        WebClient Client = new WebClient();
                        // The download overwrites the local installer. Setting its write time to
                        // the server's Last-Modified makes a stamp later seeded from the file
                        // match the server stamp, since the length is the same too.
                        Client.DownloadFile(WebPathProg + Wexe, ldirectory.ToString() + Wexe);

                        Thread.Sleep(1000);

                        FileInfo tmpMsi = new FileInfo(ldirectory.ToString() + Wexe);

                        tmpMsi.LastWriteTime = response1.LastModified;

                        ProcessStartInfo psi1 = new ProcessStartInfo(Wexe);
                        psi1.WorkingDirectory = ldirectory.ToString();
                        psi1.WindowStyle = ProcessWindowStyle.Normal;
                        // For admin "A", the installer gets a fixed command-line argument.
                        if (admin.Equals("A"))
                            psi1.Arguments = "-padmin2017";

                        // The new stamp is saved before the installer starts, so the next start
                        // does not download again even if launching fails.
                        File.WriteAllText(QuameLin.DatabasePathName.Path + "\\PrgVersion" + admin + ".txt", stamptime.ToString());

                        // With uninstall set, the prepared start info is parked in Global.psi and
                        // the given form is shown modally instead of starting the installer; it is
                        // disposed afterwards.
                        if (uninstall)
                        {
                            StructuriesObjects.Global.psi = psi1;
                            Guninstall.ShowDialog();
                            Guninstall.Dispose();
                            return false;
                        }


                        Process.Start(psi1);

                        File.WriteAllText(QuameLin.DatabasePathName.Path + "\\PrgVersion" + admin + ".txt", stamptime.ToString());


                    }
                    catch (Exception)
                    {
                        // Any failure in downloading or launching returns true, so the current
                        // program keeps running; false means an installer was started or handed to
                        // the uninstall form.
                        return true;
                    }

                    return false;
                }
            }
            return true;
        }

        public void ProgUninstall()
        {
            // Searches the per-user Uninstall registry key for a subkey whose DisplayName equals
            // AppName; subkeys without that value throw inside the try and are skipped, and the
            // last match wins.
            Microsoft.Win32.RegistryKey uninstallKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall");
            string AppName = "e-Vino";

            string[] rkeys = uninstallKey.GetSubKeyNames();
            string kama = "";
            for (int i = 0; i < rkeys.Length; i++)
            {
                Microsoft.Win32.RegistryKey alkey1 = uninstallKey.OpenSubKey(rkeys[i]);
                try
                {
                    if (alkey1.GetValue("DisplayName").ToString() == AppName)
                    {
                        kama = alkey1.GetValue("UninstallString").ToString();
                    }
                }
                catch
                {
                }
            }

            // Create a process
            string pathBatch = System.IO.Path.GetTempPath() + "cropmeuninstall.bat";
            if (!File.Exists(pathBatch))
            {
                // Create a file to write to.
                using (StreamWriter sw = File.CreateText(pathBatch))
                {
                    sw.Close();
                }
            }

            // The StreamWriter replaces whatever the file held, so only the one START line runs.
            using (StreamWriter sw = new StreamWriter(pathBatch))
            {
                sw.WriteLine("Start " + kama);
            }

            Process process = new Process();
            // Configure the process using the StartInfo properties.
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = pathBatch;
            process.StartInfo = startInfo;
            process.Start();
            process.WaitForExit();// Waits here for the process to exit.
            // The batch file is deleted once it exits; RemoveClickOnceAuto then answers the
            // maintenance window opened by the uninstaller.
            File.Delete(pathBatch);


            RemoveClickOnceAuto();
        }

        private void RemoveClickOnceAuto()
        {
            IntPtr hWnd = IntPtr.Zero;
            // Polls every 500 ms, at most 16 times, so it waits up to 8 seconds for a window with
            // the given title; if none appears, nothing is sent.
            for (int i = 0; i < 16 && hWnd == IntPtr.Zero; i++)
            {
                Thread.Sleep(500);
                hWnd = FindWindow(null, "e-Vino Maintenance");

            }

            if (hWnd != IntPtr.Zero)
            {
                // The window is brought to the front first because SendKeys types into the focused
                // window; Flush waits until the fixed key sequence has been processed.
                SetForegroundWindow(hWnd);
                SendKeys.Send("{TAB}");
                SendKeys.Send("{TAB}");
                SendKeys.Send("{DOWN}");
                SendKeys.Send("O");
                SendKeys.Flush();
            }

        }



        public void DownloadCitiesDb(string WebPathProg)
        {
            // The region and city archives are kept in a fixed subfolder of the roaming
            // application-data folder; city.zip being present there marks a finished earlier
            // download, so the whole step is skipped.
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            string storagepathprog = System.IO.Path.Combine(path, "evino") + "\\";
            if (!File.Exists(storagepathprog + "city.zip"))
            {
                DownloadCR(WebPathProg, "region");
                DownloadCR(WebPathProg, "city");

                // DownloadCR leaves ConCities open, so the indexes can be built right after both
                // imports: city by region and country, region by country and name.
                using (SQLiteCommand cmd = QuameLin.Db.ConCities.CreateCommand())
                {
                    cmd.CommandText = "CREATE INDEX IX_1 on city(id_region);";
                    cmd.CommandType = CommandType.Text;
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "CREATE INDEX IX_2 ON city(id_country); ";
                    cmd.CommandType = CommandType.Text;
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "CREATE INDEX IX_3 on region(id_country); ";
                    cmd.CommandType = CommandType.Text;
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "CREATE INDEX IX_4 on region(name); ";
                    cmd.CommandType = CommandType.Text;
                    cmd.ExecuteNonQuery();
                }

            }
        }

        public void DownloadCDB(string WebPathProg)
        {


            // Downloads a ready-made cities.db as one archive instead of importing CSV files; the
            // archive must contain cities.db, which is extracted into DatabasePathName.Path.
            try
            {
                string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                string storagepathprog = System.IO.Path.Combine(path, "evino") + "\\";

                string localpath = Path.Combine(QuameLin.DatabasePathName.Path, "cities.db");
                string SQLconnectionA = string.Format("Data Source={0};Version=3;", localpath);
                if (!File.Exists(localpath))
                {
                    WebClient Client = new WebClient();
                    Client.DownloadFile(WebPathProg + "cities.zip", storagepathprog.ToString() + "cities.zip");
                    Thread.Sleep(1000);
                    ZipFile.ExtractToDirectory(storagepathprog.ToString() + "cities.zip", QuameLin.DatabasePathName.Path);
                    File.Delete(storagepathprog.ToString() + "cities.zip");

                    // A connection is opened and indexed only after a fresh download; when
                    // cities.db already exists nothing happens here, and any exception is
                    // swallowed.
                    QuameLin.Db.ConCities = new SQLiteConnection(SQLconnectionA);
                    QuameLin.Db.ConCities.Open();

                    using (SQLiteCommand cmd = QuameLin.Db.ConCities.CreateCommand())
                    {
                        cmd.CommandText = "CREATE INDEX IX_1 on city(id_region);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE INDEX IX_2 ON city(id_country); ";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE INDEX IX_3 on region(id_country); ";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "CREATE INDEX IX_4 on region(name); ";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void DownloadCR(string WebPathProg, string Wfile)
        {


            // Imports one list, "region" or "city", from <name>.zip. The archive is downloaded and
            // extracted only when it is not already in the folder, so an existing zip with no CSV
            // next to it leaves nothing to import.
            try
            {
                string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                string storagepathprog = System.IO.Path.Combine(path, "evino") + "\\";

                if (!File.Exists(storagepathprog + Wfile + ".zip"))
                {
                    WebClient Client = new WebClient();
                    Client.DownloadFile(WebPathProg + Wfile + ".zip", storagepathprog.ToString() + Wfile + ".zip");
                    Thread.Sleep(1000);
                    ZipFile.ExtractToDirectory(storagepathprog.ToString() + Wfile + ".zip", storagepathprog.ToString());
                }

                string localpath = Path.Combine(QuameLin.DatabasePathName.Path, "cities.db");
                string SQLconnectionA = string.Format("Data Source={0};Version=3;", localpath);
                // cities.db is created empty when absent, and ConCities is reopened only when it
                // is null or not open, so the region and city calls share one connection.
                if (!File.Exists(localpath))
                {
                    SQLiteConnection.CreateFile(localpath);
                }

                if (QuameLin.Db.ConCities == null || !(QuameLin.Db.ConCities.State == ConnectionState.Open))
                {
                    QuameLin.Db.ConCities = new SQLiteConnection(SQLconnectionA);
                    QuameLin.Db.ConCities.Open();
                }


                SQLiteTransaction trans = QuameLin.Db.ConCities.BeginTransaction();



                try
                {
                    using (SQLiteCommand cmd = QuameLin.Db.ConCities.CreateCommand())
                    {
                        // city has no primary key, so importing the same CSV twice adds every row
                        // again; region is keyed by id.
                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS city(id_region integer,  id_country integer ,name text);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "CREATE TABLE IF NOT EXISTS region(id integer PRIMARY KEY, id_country integer, name text);";
                        cmd.CommandType = CommandType.Text;
                        cmd.ExecuteNonQuery();

                    }
                }
                catch (SQLiteException ex)
                {
                    Console.WriteLine(ex.ToString());
                }
                trans.Commit();
                trans.Dispose();

                // CSV import runs after the tables exist; the CSV is deleted afterwards, while the
                // zip stays as a marker for DownloadCitiesDb. Every exception is swallowed, so
                // failed imports leave no message.
                CSVFileinsert(Wfile, storagepathprog.ToString());

                if (File.Exists(storagepathprog.ToString() + Wfile + ".csv"))
                    File.Delete(storagepathprog.ToString() + Wfile + ".csv");
            }
            catch (Exception)
            {
            }
        }


        private void CSVFileinsert(string tname, string tpath)
        {
            // Each line has three tab-separated fields. For "12\t3\tNorth", first is 2 and last is
            // 4, giving "12", "3" and "North". Region rows fill id, id_country and name; city rows
            // fill id_region instead of id.
            using (SQLiteCommand cmd = QuameLin.Db.ConCities.CreateCommand())
            using (SQLiteTransaction trans = QuameLin.Db.ConCities.BeginTransaction())
            {
                // A line with no tab makes Substring throw; the transaction is then disposed
                // without commit, which rolls back every row of this file.
                foreach (string line in File.ReadLines(tpath + tname + ".csv"))
                {
                    int first = line.IndexOf("\t");
                    int last = line.LastIndexOf("\t");
                    int nn = line.Length - (last + 1);
                    if (nn < 0) nn = 0;

                    cmd.CommandText = "INSERT INTO " + tname + " (id" + (tname == "city" ? "_region" : "") + ", id_country,name) VALUES (@val1, @val2, @val3);";
                    cmd.Parameters.AddWithValue("@val1", line.Substring(0, first));
                    cmd.Parameters.AddWithValue("@val2", line.Substring(first + 1, last - first - 1));
                    cmd.Parameters.AddWithValue("@val3", line.Substring(last + 1, nn));
                    cmd.ExecuteNonQuery();
                }

                trans.Commit();
            }
        }

        public bool ProgVersion(string WebPathProg, string Wexe, string admin, bool uninstall, System.Windows.Forms.Form Guninstall)
        {
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            // Works like ProgVersion0 but keeps the installer in the application-data subfolder
            // and tolerates a failed HEAD request. The MessageBox_Show calls are trace points that
            // show nothing unless enabled.
            string localpath = Process.GetCurrentProcess().ProcessName;MessageBox_Show(Global.PrgVersion + "--0--" + localpath);
            DateTime lasTime = new DateTime();
            string stamptime = "";
            string storagepathprog = System.IO.Path.Combine(path, "evino") + "\\";
            MessageBox_Show(Global.PrgVersion + "--01--" + localpath);
            if (!ApplicationDeployment.IsNetworkDeployed)
            {
                MessageBox_Show(Global.PrgVersion + "--02--" + localpath);
                return true;
            }


            MessageBox_Show(Global.PrgVersion + "--03--" + localpath);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(WebPathProg + Wexe);
            request.Method = "HEAD";
            MessageBox_Show(Global.PrgVersion + "--04--" + WebPathProg + Wexe);
            try
            {
                // If the HEAD request fails, the error is shown, stamptime stays "" and lasTime
                // keeps its default; a non-empty stored stamp then differs, so a download is
                // attempted below.
                HttpWebResponse response1 = (HttpWebResponse)request.GetResponse();
                MessageBox_Show(Global.PrgVersion + "--05--" + localpath);
                lasTime = response1.LastModified;
                stamptime = response1.LastModified.ToString() + response1.ContentLength.ToString();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(Global.PrgVersion + "--05_exception--" + ex.ToString());
            }

            MessageBox_Show(Global.PrgVersion + "--1--" + localpath);
            var fileInfo = new FileInfo(storagepathprog.ToString() + Wexe);
            // A missing local installer writes "Reinstall" as the stamp, forcing the download
            // branch below, as in ProgVersion0.
            if (!fileInfo.Exists)
            {
                File.WriteAllText(QuameLin.DatabasePathName.Path + "\\PrgVersion" + admin + ".txt", "Reinstall");
                MessageBox_Show("--Reinstall--"+storagepathprog.ToString() + Wexe);
                MessageBox_Show("--Reinstall--"+ QuameLin.DatabasePathName.Path + "\\PrgVersion" + admin + ".txt");
            }

            if (File.Exists(QuameLin.DatabasePathName.Path + "\\PrgVersion" + admin + ".txt"))
                StructuriesObjects.Global.PrgVersion = File.ReadAllText(QuameLin.DatabasePathName.Path + "\\PrgVersion" + admin + ".txt").ToString();
            else
            {
                if (fileInfo.Exists)
                {
                    StructuriesObjects.Global.PrgVersion = fileInfo.LastWriteTime.ToString() + fileInfo.Length.ToString();
                    File.WriteAllText(QuameLin.DatabasePathName.Path + "\\PrgVersion" + admin + ".txt", StructuriesObjects.Global.PrgVersion.ToString());
                }
            }

            MessageBox_Show(storagepathprog + "=====" + StructuriesObjects.Global.PrgVersion + "--0--" + stamptime);
            if (!StructuriesObjects.Global.PrgVersion.Equals(stamptime))
            {
                if (StructuriesObjects.Global.PrgVersion.Equals(""))
                {
                    StructuriesObjects.Global.PrgVersion = stamptime.ToString();
                    return true;
                }
                else
                {
                    MessageBox_Show(StructuriesObjects.Global.PrgVersion + "--1--" + stamptime);

                    try
                    {
                        WebClient Client = new WebClient();
                        MessageBox_Show(WebPathProg + Wexe + "--t1--" + storagepathprog.ToString() + Wexe);
                        Client.DownloadFile(WebPathProg + Wexe, storagepathprog.ToString() + Wexe);
                        MessageBox_Show(Global.PrgVersion + "--t2t--" + stamptime);
                        Thread.Sleep(1000);
                        MessageBox_Show(Global.PrgVersion + "--t31t--" + stamptime);
                        FileInfo tmpMsi = new FileInfo(storagepathprog.ToString() + Wexe);
                        MessageBox_Show(Global.PrgVersion + "--t32t--" + stamptime);
                        // The downloaded file gets the server's Last-Modified time, so a stamp
                        // seeded later from the file's time and length matches the server stamp.
                        tmpMsi.LastWriteTime = lasTime;
                        MessageBox_Show(Global.PrgVersion + "--t3t--" + stamptime);
                        MessageBox_Show(Global.PrgVersion + "--t3tt--" + QuameLin.DatabasePathName.Path + "\\PrgVersion" + admin + ".txt-----" + stamptime.ToString());

                        ProcessStartInfo psi1 = new ProcessStartInfo(Wexe);
                        psi1.WorkingDirectory = storagepathprog.ToString();
                        psi1.WindowStyle = ProcessWindowStyle.Normal;
                        MessageBox_Show(Global.PrgVersion + "--t4--" + stamptime);
                        if (admin.Equals("A"))
                            psi1.Arguments = "-padmin2017";

                        File.WriteAllText(QuameLin.DatabasePathName.Path + "\\PrgVersion" + admin + ".txt", stamptime.ToString());

                        if (uninstall)
                        {
                            StructuriesObjects.Global.psi = psi1;
                            Guninstall.ShowDialog();
                            Guninstall.Dispose();
                            return false;
                        }

                        Process.Start(psi1);
                        MessageBox_Show(Global.PrgVersion + "--t5--" + stamptime);

                        File.WriteAllText(QuameLin.DatabasePathName.Path + "\\PrgVersion" + admin + ".txt", stamptime.ToString());
                        // After launching, the in-memory stamp is updated too, so later checks in
                        // this run see the new version as current.
                        StructuriesObjects.Global.PrgVersion = stamptime.ToString();
                        MessageBox_Show(Global.PrgVersion + "--t6--" + stamptime);
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(Global.PrgVersion + "--tE--" + ex.Message);
                        return true;
                    }
                    // false means an installer was started or handed to the uninstall form; every
                    // failure path above returns true to keep the current program running.
                    return false;
                }
            }
            return true;
        }


        private void MessageBox_Show(string lmessage)
        {
            // lDBG is fixed to false, so every trace message in ProgVersion is dropped; setting it
            // to true shows them all in message boxes.
            bool lDBG = false;
            if (lDBG)
                System.Windows.Forms.MessageBox.Show(lmessage);
        }

        public bool DbVersion(string NewVersion, string admin)
        {

            // Reads the stored schema version from DbVersion plus admin ".txt" when the file
            // exists; without it, Global.DbVersion keeps its current value, which must not be null
            // for the comparison.
            if (File.Exists(QuameLin.DatabasePathName.Path + "\\DbVersion" + admin + ".txt"))
                StructuriesObjects.Global.DbVersion = File.ReadAllText(QuameLin.DatabasePathName.Path + "\\DbVersion" + admin + ".txt").ToString();
            // Any difference marks Global.IsSafety, stores and saves the new version and returns
            // true; an equal version returns false and changes nothing.
            if (!StructuriesObjects.Global.DbVersion.Equals(NewVersion))
            {
                StructuriesObjects.Global.IsSafety = true;
                StructuriesObjects.Global.DbVersion = NewVersion;
                File.WriteAllText(QuameLin.DatabasePathName.Path + "\\DbVersion" + admin + ".txt", NewVersion.ToString());
                return true;
            }
            return false;
        }


        /// <summary>
        /// Identify compatibility
        /// </summary>
        /// <param name="lversion"></param>
        /// <param name="CONNECTED"></param>
        /// <param name="lclient_type"></param>
        /// <returns></returns>
        public int Identify(string lversion, ref bool CONNECTED, int lclient_type)
        {
            // Sends version, operating system and adapter address to the server and returns the
            // installation id from its answer, or 0 when no request succeeds.
            int id_installation = 0;
            int IndexB, IndexA;
            string version_major, version_minor, version_bugfix, version_build;
            // A network-deployed install reports its deployment version, replacing the lversion
            // argument.
            if (ApplicationDeployment.IsNetworkDeployed)
            {
                ApplicationDeployment prog = ApplicationDeployment.CurrentDeployment;
                lversion = prog.CurrentVersion.ToString();
            }

            IndexA = 0;
            IndexB = lversion.IndexOf(".", IndexA);
            version_major = lversion.Substring(IndexA, IndexB);
            IndexA = IndexB + 1;
            IndexB = lversion.IndexOf(".", IndexA);
            version_minor = lversion.Substring(IndexA, (IndexB - IndexA));
            IndexA = IndexB + 1;
            IndexB = lversion.IndexOf(".", IndexA);
            version_bugfix = lversion.Substring(IndexA, (IndexB - IndexA));

            IndexA = IndexB + 1;
            IndexB = lversion.Length;


            version_build = lversion.Substring(IndexA, (IndexB - IndexA));

            // Registry value names ignore case, so "productName" reads the ProductName entry.
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion");
            string os_version = (String)regKey.GetValue("productName");

            // Only the exact paths C:\Windows\System32 and C:\Windows\SysWOW64 are checked:
            // System32 alone adds " 32", both add " 64", and a Windows folder elsewhere adds
            // nothing.
            string pathString1 = System.Environment.GetEnvironmentVariable("SystemRoot");
            var subdirs1 = Directory.GetDirectories(pathString1)
               .Where(s => s.Equals(@"C:\Windows\SysWOW64"));
            var subdirs2 = Directory.GetDirectories(pathString1)
               .Where(s => s.Equals(@"C:\Windows\System32"));

            string xp_os_version = "";

            if (subdirs2.Count() > 0)
            {
                xp_os_version = " 32";
                if (subdirs1.Count() > 0)
                    xp_os_version = " 64";
            }

            QuameLin.Identify IDAction = new QuameLin.Identify();
            IDAction.client_type = lclient_type;
            IDAction.version_major = Convert.ToInt32(version_major);
            IDAction.version_minor = Convert.ToInt32(version_minor);
            IDAction.version_bugfix = Convert.ToInt32(version_bugfix);
            IDAction.version_build = Convert.ToInt32(version_build);
            IDAction.os = os_version + xp_os_version;

            string IDtext = "";
            // Uses the hardware address of the first Ethernet adapter that is up; with none,
            // identify_text is "".
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                {
                    if (adapter.OperationalStatus == OperationalStatus.Up)
                    {
                        IDtext = IDtext + adapter.GetPhysicalAddress().ToString();
                        break;
                    }
                }
            }
            IDAction.identify_text = IDtext;

            // if connection with secured then try to connect
            try
            {
                // HTTPS is tried first. A reply with result false is retried over plain HTTP, and
                // if that also fails, Https is set back to true.
                ServerIO.ServerIO<QuameLin.IdentifyResponse> getOffLine = new ServerIO.ServerIO<QuameLin.IdentifyResponse>();
                QuameLin.ProgramProp.Https = true; //secured connection
                QuameLin.IdentifyResponse getOutIdentify = getOffLine.sendRequest(IDAction, null, null);
                if (getOutIdentify.result)
                {
                    QuameLin.ProgramProp.WasFirstConnect = true;
                    id_installation = getOutIdentify.id_installation;
                    // compatible above 1 shows the server's message, with "required" in the title
                    // when it is 3; a value of 3 returns the id at once and skips the remaining
                    // attempts.
                    if (getOutIdentify.compatible > 1)
                        MessageBox.Show(getOutIdentify.message, "New version" + (getOutIdentify.compatible == 3 ? " required " : "") + ", actual version: " + lversion);
                    if (getOutIdentify.compatible == 3)
                        return id_installation;
                }
                else
                {
                    QuameLin.ProgramProp.Https = false; //non secured connection
                    getOutIdentify = getOffLine.sendRequest(IDAction, null, null);
                    if (getOutIdentify.result)
                    {
                        QuameLin.ProgramProp.WasFirstConnect = true;
                        id_installation = getOutIdentify.id_installation;
                        if (getOutIdentify.compatible > 1)
                            MessageBox.Show(getOutIdentify.message, "New version" + (getOutIdentify.compatible == 3 ? " required " : "") + ", actual version: " + lversion);
                        if (getOutIdentify.compatible == 3)
                            return id_installation;
                    }
                    else
                    {
                        QuameLin.ProgramProp.Https = true;
                    }
                }
            }
            catch (WebException)
            {
            }

            // WasFirstConnect is static, so this last plain-HTTP attempt runs only while no call
            // has succeeded yet; a WebException then sets CONNECTED to false and restores HTTPS
            // for later requests.
            if (!QuameLin.ProgramProp.WasFirstConnect)
            {
                try
                {
                    ServerIO.ServerIO<QuameLin.IdentifyResponse> getOffLine = new ServerIO.ServerIO<QuameLin.IdentifyResponse>();
                    QuameLin.ProgramProp.Https = false; //non secured connection
                    QuameLin.IdentifyResponse getOutIdentify = getOffLine.sendRequest(IDAction, null, null);
                    if (getOutIdentify.result)
                    {
                        QuameLin.ProgramProp.WasFirstConnect = true;
                        id_installation = getOutIdentify.id_installation;
                        if (getOutIdentify.compatible > 1)
                            MessageBox.Show(getOutIdentify.message, "New version" + (getOutIdentify.compatible == 3 ? " required " : "") + ", actual version: " + lversion);
                        if (getOutIdentify.compatible == 3)
                            return id_installation;
                    }
                }
                catch (WebException)
                {
                    CONNECTED = false;
                    QuameLin.ProgramProp.Https = true;
                }
            }


            // CONNECTED is only ever set to false here, never to true, so callers must set it
            // before the call.
            return id_installation;
        }
    }


}
