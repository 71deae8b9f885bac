/*
 * Moves data between the client and the server's PHP endpoints and mirrors server-side changes
 * into the local SQLite database. ServerIO<T> turns a request into JSON, takes the endpoint from
 * the request type's name, and posts the body with the session id in the query string. It then
 * turns the reply into T, encrypting listed functions when not on https. BagerAll asks for one
 * object type's changes since its last stored UTC mark, saves the new mark, and hands the reply to
 * ServerBager; ServerBagerZaindexuj then upserts, patches and deletes rows in one transaction.
 * Sever sends a single request and tries one re-login on error code 8.
 */
using QuameLin;
using StructuriesObjects;
using Newtonsoft.Json;
using System; 
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Net;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Data.SQLite;
using System.Reflection;

namespace ServerIO
{
    /// <summary>
    /// T must be a ServerResponse with a parameterless constructor, which the binary branch needs
    /// to build its own result object.
    /// </summary>
    public class ServerIO<T> where T : ServerResponse, new()
    {
        /// <summary>
        /// Request type names whose bodies are encrypted over http; the same list decides the
        /// '&amp;sifra' flag in the URL and whether the reply is decrypted.
        /// </summary>
        private string[] sifrovane_funkcie = { "AuthLogin", "UserRegister", "UserUpdate", "ObjectUpdate" };
        private Boolean https;

        //preda funkciu,dostane odpoved  \ c#      reflection// parameter name=Value
        public T sendRequest(ServerRequest r, string nazov_parametra=null, string hodnota_parametra=null)
        {

            // Read once, so the URL scheme, the encryption of the body and the decryption of the
            // reply all follow one setting for the whole call.
            Boolean exp_https = ProgramProp.Https; 

            string Json = JsonConvert.SerializeObject(r);
            
            // The endpoint is the runtime type name; for a generic type such as 'Foo`1' the arity
            // suffix is cut, leaving 'Foo', which names both the PHP script and the entry looked
            // up in sifrovane_funkcie.
            string typ = r.GetType().Name;
            if (typ.Contains("`")) typ = typ.Remove(typ.IndexOf("`"));

            String ljson = new EncDec().Enc(Json, exp_https, typ, sifrovane_funkcie);
            byte[] Body = Encoding.UTF8.GetBytes(ljson);

            // The outgoing body is kept in SessionID.Gjson, which SendFile's error message shows
            // later.
            SessionID.Gjson = ljson;

            // '&sifra' is added only when the body was actually encrypted (http and a listed
            // type); AuthLogin over http gives '...AuthLogin.php?session_id=...&sifra'.
            string https_und_sifra_url = exp_https || !sifrovane_funkcie.Contains(typ) ? "" : "&sifra";

            // A null session id concatenates as empty text, giving '?session_id=' with nothing
            // after it.
            String con = (exp_https ? "https:" : "http:")  + ProgramPathWeb.Path + ProgramPathWeb.Database + typ + ".php?session_id=" + SessionID.session_id + https_und_sifra_url;
            // Recorded before the optional parameter is appended, so the stored URL never includes
            // it.
            Exeptions.ErrServerIOURL = con;
            // The extra parameter goes in as given; BagerAll uses it to send the 'utc' mark.
            if (nazov_parametra != null) con = con + "&" + nazov_parametra + "=" + hodnota_parametra;
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(con);
            // Replies compressed with gzip or deflate are unpacked by the request before they are
            // read.
            request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            request.ContentType = "application/json";

            request.Method = "POST";
            request.ContentLength = Body.Length;

            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(Body, 0, Body.Length);
            }

            using (WebResponse resp = request.GetResponse())
            {
                if (resp == null) return null;
                string responseFromServer; 

                // Binary requests skip JSON and decryption entirely: the raw reply bytes go into
                // binary_data of a new T whose result is set to true.
                if (!r.isBinary())
                {
                    using (StreamReader sr3 = new StreamReader(resp.GetResponseStream()))
                    {
                         responseFromServer = sr3.ReadToEnd();
                        // The raw reply is kept in Exeptions.ErrServerIOresponseString, which
                        // Sever copies to the clipboard when it reports an error.
                        Exeptions.ErrServerIOresponseString = responseFromServer;

                        try
                        {
                            // The reply is decrypted under the same rule as the request, so a
                            // listed type over http expects an IV-prefixed base64 reply.
                            String ldjson = new EncDec().Dec(responseFromServer, exp_https, typ, sifrovane_funkcie);
                            return JsonConvert.DeserializeObject<T>(ldjson);
                        }
                        catch (JsonReaderException exep0)
                        {
                            Exeptions.Msgj("Error ServerIO Json ", exep0);
                            // A reply that is not valid JSON ends the whole process after the
                            // message; only JsonReaderException is caught, so other failures, such
                            // as a non-base64 encrypted reply, reach the caller.
                            Environment.Exit(1);
                            return null;

                        }

                    }
                }
                else
                {
                    T retval = new T();
                    retval.result = true;
                    retval.binary_data = ReadFully(resp.GetResponseStream());
                    return retval;

                }
            }
        }


        /* Funkcia posiela POST request do servera  */

        public T SendFile(String path, ServerRequest r, string parameter_name, string parameter_value, string parameter_name1 = "", string parameter_value1 = "")
        {
            try
            {

                // Posts a file's raw bytes as the body without encryption; only the request's type
                // name and the query parameters carry data, because the request object itself is
                // not serialized.
                byte[] fileData = File.ReadAllBytes(path);

                string parametr1 = "";
                // The second parameter is added only when its name is non-empty;
                // ('id','5','part','2') yields '&id=5&part=2'.
                if (parameter_name1 != "") parametr1 = "&" + parameter_name1 + "=" + parameter_value1;

                string con = (ProgramProp.Https ? "https:" : "http:") + ProgramPathWeb.Path + ProgramPathWeb.Database + r.GetType().Name + ".php?session_id=" + SessionID.session_id + "&" + parameter_name + "=" + parameter_value + parametr1;

                WebRequest request = WebRequest.Create(con);
                request.Method = "POST";
                request.ContentLength = fileData.Length;

                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(fileData, 0, fileData.Length);
                }

                using (WebResponse resp = request.GetResponse())
                {
                    if (resp == null) return null;
                    
                    using (StreamReader sr3 = new StreamReader(resp.GetResponseStream()))
                    {
                        string responseFromServer = sr3.ReadToEnd();
                        return JsonConvert.DeserializeObject<T>(responseFromServer);
                    }
                }
			} catch (WebException exep)
            {
                // Network failures are shown and turned into null, so callers must check for null;
                // other exceptions, such as a missing file from ReadAllBytes, propagate.
                Exeptions.Msg("Error ServerIO   vstup:" + SessionID.Gjson, exep);
                return null;
			}
		}

        /// <summary>
        /// Copies the rest of a stream into memory, for binary replies whose length need not be
        /// known in advance.
        /// </summary>
        public static byte[] ReadFully(Stream input)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                input.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }




    /// <summary>
    /// Gate in front of the indexer: only replies with result true reach the database, and a failed
    /// reply changes nothing.
    /// </summary>
    public class ServerBager<T> where T : ObjId
    {

        public void run(BagerResponse<T> r)
        {
            if (r.result)
            {

                ServerBagerZaindexuj<T> zaindexuj = new ServerBagerZaindexuj<T>();
                zaindexuj.run(r);

            } else
            {

            }
        }


    }
    /// <summary>
    /// Applies one BagerResponse to the local SQLite tables. Each changed object is stored as JSON
    /// under its key, fields marked with zaindexujAttribute are copied into their own columns, and
    /// deleted ids are removed.
    /// </summary>
    public class ServerBagerZaindexuj<T> where T : ObjId
    {
        /// <summary>
        /// Collects the names of the public fields of t that carry zaindexujAttribute; each name is
        /// used as a column to update after the JSON upsert.
        /// </summary>
        private List<String> zoznamIndexov(Type t)
        {
            List<string> l = new List<string>();

            foreach (var field in t.GetFields())
            {
                Object[] attrs = field.GetCustomAttributes(true);
                foreach (object attr in attrs)
                {
                    if (attr is zaindexujAttribute)
                    {
                        l.Add(field.Name);
                    }
                }

            }
            return l;
        }


        public void run(BagerResponse<T> r)
        {
            string jsoncislo;
            string sql = "";
            SQLiteCommand cmd = null;
            // The second generic argument of r.changed is the stored object type; its name is both
            // the table name and the switch for the special cases below.
            Type t = r.changed.GetType();
            Type t2 = t.GetGenericArguments()[1];

            // An empty list simply skips the per-column updates.
            List<string> zoznam = zoznamIndexov(t2);

            string ldatabazaName = t2.Name; ;



           foreach (string s in zoznam) { Console.WriteLine(s);  }

            // All changes, deletions and dodatocne_spracovanie run in one transaction committed at
            // the end; each SQLiteException is caught per item, so one failing row does not stop
            // the rest.
            SQLiteTransaction tr = Db.ConC.BeginTransaction();


    

            foreach (KeyValuePair<int, T> rc in r.changed)
            {

                // For logged-out or non-admin sessions, read states are not stored as ReadState
                // rows; they set was_read on the matching Offer or Request row instead, while for
                // admins they fall through to the generic JSON store.
                if (t2.Name.Equals("ReadState") && ( ServerIO.SessionID.user == null || !ServerIO.SessionID.user.admin) )
                {

                    try
                    {

                        StructuriesObjects.ReadState readState = (ReadState)(Object)rc.Value;

                        // The table name comes from two flags: offer true with type 1 gives
                        // 'Offerw', and offer false with type 2 gives 'RequestC'.
                        string linquiryT = (readState.offer ? "Offer" : "Request") + (readState.type == 1 ? "w" : "C");
                        sql = "update `" + linquiryT + "` set was_read = @val1 WHERE id= @val2 ";

                        cmd = new SQLiteCommand(sql, Db.ConC);
                        cmd.Parameters.AddWithValue("@val1", readState.was_read);
                        cmd.Parameters.AddWithValue("@val2", readState.id_objekt);
                        cmd.ExecuteNonQuery();

                    }
                    catch (SQLiteException EX)
                    {
                        Console.WriteLine(EX.ToString());
                        MessageBox.Show("Error BagerResponse - ReadState Update " + EX.Message);
                    }

                } else if (t2.Name.Equals("FavoriteState")  )
                {

                    // Favorite flags always target an Offer table, 'Offerw' for type 1 and
                    // 'OfferC' otherwise, whatever the user's role.
                    try
                    {

                        StructuriesObjects.FavoriteState favoriteState = (FavoriteState)(Object)rc.Value;

                        string linquiryT = "Offer" +  (favoriteState.type == 1 ? "w" : "C");
                        sql = "update `" + linquiryT + "` set favorite_state = @val1 WHERE id= @val2 ";

                        cmd = new SQLiteCommand(sql, Db.ConC);
                        cmd.Parameters.AddWithValue("@val1", favoriteState.favorite);
                        cmd.Parameters.AddWithValue("@val2", favoriteState.id_objekt);
                        cmd.ExecuteNonQuery();

                    }
                    catch (SQLiteException EX)
                    {
                        Console.WriteLine(EX.ToString());
                        MessageBox.Show("Error BagerResponse - ReadState Update " + EX.Message);
                    }

                } else if (t2.Name.Equals("Chat") && QuameLin.DatabasePathName.BName == "miratra.sqlite")
                {
                    // Chats take this branch only for the database file named in the condition;
                    // with any other file they go to the generic branch.
                    Chat p = (Chat)(Object)rc.Value;
                    // A closed chat is deleted locally by its key instead of being stored.
                    if (p.chat_closed) {
                        try
                        {
                            sql = "delete from `" + ldatabazaName + "` WHERE id= @val1";

                            cmd = new SQLiteCommand(sql, Db.ConC);
                            cmd.Parameters.AddWithValue("@val1", rc.Key);

                            int p1 = cmd.ExecuteNonQuery();
                        }
                        catch (SQLiteException EX)
                        {
                            Console.WriteLine(EX.ToString());
                            MessageBox.Show("Error BagerResponse - Delete  " + EX.Message);
                        }

                    } else { 

                        // The dictionary key overwrites the object's own id before serializing, so
                        // the stored JSON and the id column agree.
                        rc.Value.id = rc.Key;
                        jsoncislo = JsonConvert.SerializeObject(rc.Value);

                
                        try
                        {
                            // Upsert in two steps: INSERT OR IGNORE adds a new id, and when it
                            // reports 0 affected rows a row with that id already exists, so its
                            // JSON is replaced by the UPDATE.
                            sql = "insert OR IGNORE into `" + ldatabazaName + "` (id,json) values (@val1, @val2 )";

                            cmd = new SQLiteCommand(sql, Db.ConC);
                            cmd.Parameters.AddWithValue("@val1", rc.Key);
                            cmd.Parameters.AddWithValue("@val2", jsoncislo);

                            int p1 = cmd.ExecuteNonQuery();
                            if (p1 == 0)
                            {
                                sql = "update `" + ldatabazaName + "` set json = @val2 WHERE id= @val1";

                                cmd = new SQLiteCommand(sql, Db.ConC);
                                cmd.Parameters.AddWithValue("@val1", rc.Key);
                                cmd.Parameters.AddWithValue("@val2", jsoncislo);

                                cmd.ExecuteNonQuery();
                            }

                            System.Reflection.FieldInfo[] pole = rc.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);



                            // The pair's non-public fields are read by reflection, and pole[1] is
                            // cast to ObjId as the stored object whose marked fields are copied
                            // below.
                            ObjId objekt = (ObjId)pole[1].GetValue(rc);
                            Type typObjektu = objekt.GetType();

                            // Each marked field gets its own UPDATE with the field name as the
                            // column, so a marked field 'status' runs 'update `Chat` set status =
                            // @val2 ...'; a missing column throws, which skips this object's
                            // remaining column updates.
                            foreach (string ss in zoznam)
                            {
                                    FieldInfo nazov1 = typObjektu.GetField(ss);

                                    sql = "update `" + ldatabazaName + "` set " + ss + " = @val2 WHERE id= @val1";

                                    cmd = new SQLiteCommand(sql, Db.ConC);
                                    cmd.Parameters.AddWithValue("@val1", rc.Key);
                                    var xx = cmd.Parameters.AddWithValue("@val2", nazov1.GetValue(objekt)); xx.ToString();

                                    cmd.ExecuteNonQuery();
                            }

                        }
                        catch (SQLiteException EX)
                        {
                            Console.WriteLine(EX.ToString());
                            MessageBox.Show("Error BagerResponse - Chat Update/Delete " + EX.Message);
                        }
                    }
                } else
                {


                    try
                    {
                        // Every other type, and admin read states, goes through the same key
                        // override, upsert and per-column updates as the chat branch, without the
                        // closed-chat delete.
                        rc.Value.id = rc.Key;
                        jsoncislo = JsonConvert.SerializeObject(rc.Value);

                        System.Reflection.FieldInfo[] pole = rc.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

                        int objId = (int)(((Object)pole[0].GetValue(rc)));

                        ObjId objekt = (ObjId)pole[1].GetValue(rc);

                        sql = "insert OR IGNORE into `" + ldatabazaName + "` (id,json) values (@val1, @val2 )";

                        cmd = new SQLiteCommand(sql, Db.ConC);
                        cmd.Parameters.AddWithValue("@val1", rc.Key);
                        cmd.Parameters.AddWithValue("@val2", jsoncislo);

                        int p1 = cmd.ExecuteNonQuery();
                        if (p1 == 0)
                        {
                            sql = "update `" + ldatabazaName + "` set json = @val2 WHERE id= @val1";

                            cmd = new SQLiteCommand(sql, Db.ConC);
                            cmd.Parameters.AddWithValue("@val1", rc.Key);
                            cmd.Parameters.AddWithValue("@val2", jsoncislo);

                            cmd.ExecuteNonQuery();
                        }

                       

                        Type typObjektu = objekt.GetType();

                        foreach (string ss in zoznam)
                        {
                            FieldInfo nazov1 = typObjektu.GetField(ss);
                            sql = "update `" + ldatabazaName + "` set " + ss + " = @val2 WHERE id= @val1";

                            cmd = new SQLiteCommand(sql, Db.ConC);
                            cmd.Parameters.AddWithValue("@val1", rc.Key);
                            var xx = cmd.Parameters.AddWithValue("@val2", nazov1.GetValue(objekt)); xx.ToString();

                            cmd.ExecuteNonQuery();
                        }

                    }
                    catch (SQLiteException EX)
                    {
                        Console.WriteLine(EX.ToString());
                        MessageBox.Show("Error BagerResponse - Update " + ldatabazaName + " " + EX.Message);
                    }
                }
            }



            // Deletions run after all changes, so an id listed in both is removed at the end.
            foreach (int del in r.deleted)
            {
                try
                {
                    sql = "delete from `" + ldatabazaName + "` WHERE id= @val1";

                    cmd = new SQLiteCommand(sql, Db.ConC);
                    cmd.Parameters.AddWithValue("@val1", del);

                    cmd.ExecuteNonQuery();
                }
                catch (SQLiteException EX)
                {
                    Console.WriteLine(EX.ToString());
                    MessageBox.Show("Error BagerResponse - Delete  " + EX.Message);
                }
            }
            // The response's follow-up step runs on the same connection inside the still-open
            // transaction, before the commit.
            r.dodatocne_spracovanie(Db.ConC);

            tr.Commit();
            tr.Dispose();

        }

    }


    /// <summary>
    /// Sends one request whose reply is a BagerResponse and, when isBager is set, applies a
    /// successful reply to the local database.
    /// </summary>
    public class Sever<T,U> where T: ObjId
                            where U: BagerResponse<T>, new()

    {

        public U run(ServerRequest UD, Boolean isBager, Boolean isLogin)
        {


            try

            {

                ServerIO<U> R = new ServerIO<U>();
                U OR = R.sendRequest(UD);


                // Success returns at once; every other path, including one with a re-login, falls
                // through to the error report and returns the failed reply.
                if (OR.result)
                {
                    if (isBager) new ServerBager<T>().run(OR);
                    return OR;
                
                } else if (OR.error_code == 8)     //relogin ked session 
                {
                    // Error code 8 clears the session and logs in again with the stored e-mail and
                    // password; the original request is not sent again.
                    ServerIO.SessionID.session_id = null;

                    QuameLin.AuthLogin prihlasenie = new QuameLin.AuthLogin();
                    prihlasenie.email = ServerIO.SessionID.session_name;
                    prihlasenie.password = ServerIO.SessionID.session_password;

                    // This block runs whenever the login call got an answer from the server,
                    // whether or not the credentials were accepted.
                    if (new ClientIO._Login().AuthLogin(prihlasenie))
                    {
                        ClientIO.Util_Tables p = new ClientIO.Util_Tables();
                        p.SetAutoLogin();
                        
                        // refres menu

                        Type t = ProgramProp.Gmenu.GetType();
                        // Refresh is looked up by name on Gmenu's runtime type and called with no
                        // arguments only when such a public method is found.
                        System.Reflection.MethodInfo method = (t).GetMethod("Refresh");
                        if (method != null) method.Invoke(ProgramProp.Gmenu, null);

                    }
                }


                // The raw reply of the last sendRequest goes to the clipboard, while the message
                // box shows the parsed error code and message.
                Clipboard.SetText("ServerIO: " + OR.error_code.ToString() + " " + Exeptions.ErrServerIOresponseString);
                MessageBox.Show("ServerIO: " + OR.error_code.ToString() + " " + OR.error_message);
                return OR;

            }
            catch (SQLiteException EX)
            {
                // Database errors from applying the reply end in null; a WebException from sending
                // is not caught here and reaches the caller.
                Console.WriteLine(EX.ToString());
                return null;
            }

        }
    }





    /// <summary>
    /// Fixed sequences of full synchronizations, each BagerAll call fetching and storing one object
    /// type.
    /// </summary>
    public class RunBager
    {
        public void run()
        {

            new BagerAll<OfferW, QuameLin.ObjectList, QuameLin.ObjectResponse<OfferW>>().run();
            new BagerAll<OfferC, QuameLin.ObjectList, QuameLin.ObjectResponse<OfferC>>().run();

            // The two offer types are synced for everyone; user settings and the other types only
            // when a session id is set.
            if (ServerIO.SessionID.session_id != null)
            {

                ServerIO<QuameLin.UserSettingsReadResponse> t1 = new ServerIO<QuameLin.UserSettingsReadResponse>();
                QuameLin.UserSettingsReadResponse ts = t1.sendRequest(new QuameLin.UserSettingsRead());
                if (ts.result)
                {
                    // Settings are saved both as the 'UserSettings_' parameter and in SessionID;
                    // when the reply fails, the earlier values stay.
                    String json = JsonConvert.SerializeObject(ts.usersettings);
                    ClientIO.Util_Tables.SetParam("UserSettings_", json);
                    ServerIO.SessionID.usersettings = ts.usersettings;
                } 

                new BagerAll<RequestW, QuameLin.ObjectList, QuameLin.ObjectResponse<RequestW>>().run();
                new BagerAll<RequestC, QuameLin.ObjectList, QuameLin.ObjectResponse<RequestC>>().run();

                new BagerAll<ReadState, QuameLin.ObjectList, QuameLin.ObjectResponse<ReadState>>().run();
                new BagerAll<FavoriteState, QuameLin.ObjectList, QuameLin.ObjectResponse<FavoriteState>>().run();

                new BagerAll<Chat, QuameLin.ObjectList, QuameLin.ObjectResponse<Chat>>().run();
                new BagerAll<ChatMessage, QuameLin.ObjectList, QuameLin.ObjectResponse<ChatMessage>>().run();
                new BagerAll<ChatAttachment, QuameLin.ObjectList, QuameLin.ObjectResponse<ChatAttachment>>().run();


                new BagerAll<StructuriesObjects.UserNotificationSettings, QuameLin.ObjectList, QuameLin.ObjectResponse<StructuriesObjects.UserNotificationSettings>>().run();
                new BagerAll<StructuriesObjects.UserNotificationSettingsOV, QuameLin.ObjectList, QuameLin.ObjectResponse<StructuriesObjects.UserNotificationSettingsOV>>().run();


                new BagerAll<OfferT, QuameLin.ObjectList, QuameLin.ObjectResponse<OfferT>>().run();
                new BagerAll<InquiryT, QuameLin.ObjectList, QuameLin.ObjectResponse<InquiryT>>().run();

            }

        }


        /// <summary>
        /// Syncs without checking for a session and adds users, margins, orders and loadings, which
        /// use their own list requests instead of ObjectList; user settings are not fetched.
        /// </summary>
        public void runA()
        {

            new BagerAll<OfferW, QuameLin.ObjectList, QuameLin.ObjectResponse<OfferW>>().run();
            new BagerAll<OfferC, QuameLin.ObjectList, QuameLin.ObjectResponse<OfferC>>().run();




            new BagerAll<RequestW, QuameLin.ObjectList, QuameLin.ObjectResponse<RequestW>>().run();
            new BagerAll<RequestC, QuameLin.ObjectList, QuameLin.ObjectResponse<RequestC>>().run();

            new BagerAll<ReadState, QuameLin.ObjectList, QuameLin.ObjectResponse<ReadState>>().run();
            new BagerAll<FavoriteState, QuameLin.ObjectList, QuameLin.ObjectResponse<FavoriteState>>().run();


            new BagerAll<User, QuameLin.UsersList, QuameLin.UsersListResponse>().run();
            new BagerAll<Margin, QuameLin.MarginsList, QuameLin.MarginsListResponse>().run();

            new BagerAll<Order, QuameLin.OrderList, QuameLin.OrderListResponse>().run();
            new BagerAll<Loading, QuameLin.LoadingList, QuameLin.LoadingListResponse>().run();


            new BagerAll<Chat, QuameLin.ObjectList, QuameLin.ObjectResponse<Chat>>().run();
            new BagerAll<ChatMessage, QuameLin.ObjectList, QuameLin.ObjectResponse<ChatMessage>>().run();
            new BagerAll<ChatAttachment, QuameLin.ObjectList, QuameLin.ObjectResponse<ChatAttachment>>().run();



            new BagerAll<StructuriesObjects.UserNotificationSettings, QuameLin.ObjectList, QuameLin.ObjectResponse<StructuriesObjects.UserNotificationSettings>>().run();
            new BagerAll<StructuriesObjects.UserNotificationSettingsOV, QuameLin.ObjectList, QuameLin.ObjectResponse<StructuriesObjects.UserNotificationSettingsOV>>().run();



            new BagerAll<OfferT, QuameLin.ObjectList, QuameLin.ObjectResponse<OfferT>>().run();

            new BagerAll<InquiryT, QuameLin.ObjectList, QuameLin.ObjectResponse<InquiryT>>().run();

        }





    }






    /// <summary>
    /// Incremental sync for one type T: sends request U, with the last stored UTC mark when there
    /// is one, saves the new mark from the reply, and passes the reply to ServerBager.
    /// </summary>
    public class BagerAll<T,U,V> where T : ObjId
                            where U : ServerRequest,new()
                            where V: BagerResponse<T>, new()
    {

        public void run()
        {

            ServerBager<T> bagr = new ServerBager<T>();

            U serverRequest = new U();

            ServerIO<V> R = new ServerIO<V>();

            V odpoved;

            string nazovTriedy = "";
            try
            {

                // For ObjectList the class name of T, such as 'OfferW', goes into trieda, so one
                // request class serves every type synced this way.
                if (serverRequest is QuameLin.ObjectList)
                {

                    QuameLin.ObjectList xx = (serverRequest as QuameLin.ObjectList);
                    xx.trieda = typeof(T).Name;
                }



               

                // The last sync time lives in a static field of DateTimeUtc named after T in lower
                // case, such as 'offerw' for OfferW, so every T synced here needs a matching field
                // there.
                nazovTriedy = typeof(T).Name.ToLower();
                System.Reflection.FieldInfo nazov = typeof(QuameLin.DateTimeUtc).GetField(nazovTriedy);

                DateTime? x = null;


                // With no mark yet, everything is requested; otherwise the mark is sent as 'utc'
                // in the sortable 'u' format, yyyy-MM-dd HH:mm:ssZ.
                if (nazov.GetValue(null) == null) odpoved = R.sendRequest(serverRequest);
                else
                {
                    x = (DateTime?)nazov.GetValue(null);
                    odpoved = R.sendRequest(serverRequest, "utc", x.Value.ToString("u"));
                }


                if (odpoved.result)
                {

                    // Every reply type V must have a public DateTime field named utc.
                    DateTime datumcas = (DateTime)odpoved.GetType().GetField("utc").GetValue(odpoved);

                    // A default DateTime means the server sent no mark, so the stored mark is left
                    // unchanged.
                    if (datumcas != (new DateTime()))
                    {

                        // For a static field the target argument is ignored, so this sets the
                        // type's mark; it is also written to _metadata under a key such as
                        // 'UTC.OFFERW'.
                        nazov.SetValue(nazovTriedy, datumcas);
                        nazovTriedy = nazovTriedy.ToUpper();

                        try
                        {
                            
                            // INSERT OR REPLACE keeps a single row per key by replacing the
                            // earlier mark.
                            string sql = "insert or replace into _metadata (KEY,VALUE) values ('UTC." + nazovTriedy + "', @val1 )";
                            SQLiteCommand cmd = new SQLiteCommand(sql, Db.ConC);
                            cmd.Parameters.AddWithValue("@val1", datumcas);
                            
                            cmd.ExecuteNonQuery();
                        }
                        catch (SQLiteException EX)
                        {
                            Console.WriteLine(EX.ToString());
                            MessageBox.Show("Error BagerResponse - Insert 2 " + EX.Message);
                        }
                    }

                }
                else
                {
                    // A failed reply is reported with its error code, the type name and the
                    // server's message.
                    MessageBox.Show(odpoved.error_code.ToString() + " - SERVER IO CHYBA - " + nazovTriedy.ToUpper() + odpoved.error_message);
                }

                    // The reply is passed on even after a failure; ServerBager itself ignores
                    // replies whose result is false.
                    bagr.run(odpoved);


                } catch (System.Net.WebException exep)
            {
                Exeptions.Msg("Error ServerIO   ", exep);
            }
        }
    }


    /// <summary>
    /// Sends the request for T and discards the reply; nothing is written to the database or to the
    /// UTC marks.
    /// </summary>
    public class TestBagr<T, U, V> where T : ObjId
                            where U : ServerRequest,new()
                            where V: BagerResponse<T>, new()
    {

        public void run()
        {

            ServerBager<T> bagr = new ServerBager<T>();

            U serverRequest = new U();

            ServerIO<V> R = new ServerIO<V>();

            try
            {


                V odpoved = R.sendRequest(serverRequest);

            }
            catch (WebException exep)
            {
                Exeptions.Msg("Error BagerResponse - Insert  ", exep);
            }

        
        }


    }

}
