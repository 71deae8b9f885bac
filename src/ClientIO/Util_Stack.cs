/*
 * Keeps a local SQLite queue, the _USTACK table, of server actions recorded on the client and
 * replays them later. Stack_Add turns a request into a JSON payload and, for read and favorite
 * actions, applies the effect to the local tables at once. It then appends a row with the next id
 * and sets Global.Stack_OnOff. Stack_Run reads the rows in id order, rebuilds each request from
 * its action name and payload, sends it, deletes the row when the server reports success and
 * clears Stack_OnOff. The action names and payload shapes in the two methods must match each
 * other.
 */
using System;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using StructuriesObjects;


namespace ClientIO
{
    public class Util_Stack
    {
        

        /// <summary>
        /// Rows that fail, or that carry an unknown action, stay in the table and are tried again
        /// on the next run, still in id order.
        /// </summary>
        public void Stack_Run()
        {


            string strJson = "";
            int w_id = 0;
            QuameLin.ServerRequest Sever_request=null;
            QuameLin.ServerResponse Sever_response=null;
            StructuriesObjects.FavoriteState favoriteState=null;

            StructuriesObjects.Stack_WasRead wasReadO = null;
     
            QuameLin.ObjectWasReadResponse oReName = null;
            QuameLin.ObjectWasRead oOName = null;

            using (SQLiteCommand Com = QuameLin.Db.ConC.CreateCommand())
            {
                // Ordering by id replays the actions in the order Stack_Add recorded them.
                Com.CommandText = "SELECT ID, ACTION, DATA FROM _USTACK Order by id ";
                SQLiteDataReader DBRead = Com.ExecuteReader();
                while (DBRead.Read())
                {
                    // Each row holds the id used to delete it after success, the action name that
                    // picks the case below, and the JSON payload.
                    int id = Convert.ToInt32(DBRead["ID"]);
                    string Action = DBRead["ACTION"].ToString();
                    string Data = DBRead["DATA"].ToString();
                    Sever_response = null;
                    oReName = null;
                   switch (Action)
                    {
                       
                        // Create payloads hold only the inner object, so they are deserialized
                        // straight into the request's payload field and sent through the matching
                        // client class. The empty if blocks do nothing; deletion is decided after
                        // the switch.
                        case "OfferWCreate":
                            Sever_request = new QuameLin.OfferWCreate();
                            ((QuameLin.OfferWCreate)Sever_request).offerw = JsonConvert.DeserializeObject< StructuriesObjects.OfferW>(Data);
                            Sever_response = new ClientIO.C_OffersW().OfferWCreate(((QuameLin.OfferWCreate)Sever_request));
                            
                            if (Sever_response.result)
                            {
                               
                            }
                            break;
                        case "OfferCCreate":
                            Sever_request = new QuameLin.OfferCCreate();
                            ((QuameLin.OfferCCreate)Sever_request).offerc = JsonConvert.DeserializeObject<StructuriesObjects.OfferC>(Data);
                            Sever_response = new ClientIO.C_OffersC().OfferCCreate(((QuameLin.OfferCCreate)Sever_request));

                            if (Sever_response.result)
                            {

                            }
                            break;
                        case "RequestWCreate":
                            Sever_request = new QuameLin.RequestWCreate();
                            ((QuameLin.RequestWCreate)Sever_request).requestw = JsonConvert.DeserializeObject<StructuriesObjects.RequestW>(Data);
                            Sever_response = new ClientIO.C_InquiryesW().RequestWCreate(((QuameLin.RequestWCreate)Sever_request));

                            if (Sever_response.result)
                            {

                            }
                            break;
                        case "RequestCCreate":
                            Sever_request = new QuameLin.RequestCCreate();
                            ((QuameLin.RequestCCreate)Sever_request).requestc = JsonConvert.DeserializeObject<StructuriesObjects.RequestC>(Data);
                            Sever_response = new ClientIO.C_InquiryesC().RequestCCreate(((QuameLin.RequestCCreate)Sever_request));

                            if (Sever_response.result)
                            {

                            }
                            break;


                        // The read-marking cases send only the stored key, with trieda naming the
                        // server-side type, and ignore the stored value. Their success is reported
                        // through oReName rather than Sever_response.
                        case "ObjectWasReadOfferW":
                            wasReadO = JsonConvert.DeserializeObject<StructuriesObjects.Stack_WasRead>(Data);
                            oOName = new QuameLin.ObjectWasRead();
                            oOName.trieda = "OfferW";
                            // objekt gets just this one key, so each queued row marks one object.
                            oOName.objekt.Add(((StructuriesObjects.Stack_WasRead)wasReadO).key);
                            oReName = new ClientIO.C_ObjectWasRead<StructuriesObjects.RequestW>().ObjectWasRead(oOName);
                            break;
                        case "ObjectWasReadOfferC":
                            wasReadO = JsonConvert.DeserializeObject<StructuriesObjects.Stack_WasRead>(Data);
                            oOName = new QuameLin.ObjectWasRead();
                            oOName.trieda = "OfferC";
                            oOName.objekt.Add(((StructuriesObjects.Stack_WasRead)wasReadO).key);
                            oReName = new ClientIO.C_ObjectWasRead<StructuriesObjects.RequestW>().ObjectWasRead(oOName);
                            break;
                        case "ObjectWasReadRequestW":
                            wasReadO = JsonConvert.DeserializeObject<StructuriesObjects.Stack_WasRead>(Data);
                            oOName = new QuameLin.ObjectWasRead();
                            oOName.trieda = "InquiryW";
                            oOName.objekt.Add(((StructuriesObjects.Stack_WasRead)wasReadO).key);
                            oReName = new ClientIO.C_ObjectWasRead<StructuriesObjects.RequestW>().ObjectWasRead(oOName);
                            break;
                        case "ObjectWasReadRequestC":
                            wasReadO = JsonConvert.DeserializeObject<StructuriesObjects.Stack_WasRead>(Data);
                            oOName = new QuameLin.ObjectWasRead();
                            oOName.trieda = "InquiryC";
                            oOName.objekt.Add(((StructuriesObjects.Stack_WasRead)wasReadO).key);
                            oReName = new ClientIO.C_ObjectWasRead<StructuriesObjects.RequestW>().ObjectWasRead(oOName);
                            break;

                        // This case calls the server directly and is the only one that catches a
                        // WebException. After one, Sever_response stays null and the row is kept.
                        case "ObjectWriteFavoriteState":
                            favoriteState = JsonConvert.DeserializeObject<StructuriesObjects.FavoriteState>(Data);

                            QuameLin.ObjectWrite<FavoriteState> oOW = new QuameLin.ObjectWrite<FavoriteState>();

                            oOW.objekt = favoriteState;
                            oOW.trieda = "FavoriteState";
                            try
                            {
                                              
                            // The FavoriteState is wrapped in a generic ObjectWrite with trieda
                            // naming its type and sent with the other two arguments null.
                            ServerIO.ServerIO<QuameLin.ServerResponse> SIOF = new ServerIO.ServerIO<QuameLin.ServerResponse>();
                            QuameLin.ServerResponse serveRUO = SIOF.sendRequest(oOW, null, null);
                            Sever_response = serveRUO;



                                if (serveRUO.result)
                                {

                                }
                            }
                            catch (System.Net.WebException webExc)
                            {
                                QuameLin.Exeptions.Msg("Error Server IO  ObjectWriteFavoriteState ", webExc);

                            }
                           



                            break;


                        // The WasRead cases rebuild a one-entry dictionary from the stored key and
                        // value, because Stack_Add queued only the first entry of the original
                        // request.
                        case "OfferWWasRead":
                            Sever_request = new QuameLin.OfferWWasRead();

                            wasReadO = JsonConvert.DeserializeObject<StructuriesObjects.Stack_WasRead>(Data);


                            ((QuameLin.OfferWWasRead)Sever_request).offersw_read.Add(((StructuriesObjects.Stack_WasRead)wasReadO).key, ((StructuriesObjects.Stack_WasRead)wasReadO).value);
                                Sever_response = new ClientIO.C_OffersW().OfferWWasRead(((QuameLin.OfferWWasRead)Sever_request));
                            
                            break;
                        case "OfferCWasRead":
                            Sever_request = new QuameLin.OfferCWasRead();

                            wasReadO = JsonConvert.DeserializeObject<StructuriesObjects.Stack_WasRead>(Data);


                            ((QuameLin.OfferCWasRead)Sever_request).offersc_read.Add(((StructuriesObjects.Stack_WasRead)wasReadO).key, ((StructuriesObjects.Stack_WasRead)wasReadO).value);
                            Sever_response = new ClientIO.C_OffersC().OfferCWasRead(((QuameLin.OfferCWasRead)Sever_request));

                            break;
                        case "RequestWWasRead":
                            Sever_request = new QuameLin.RequestWWasRead();

                            wasReadO = JsonConvert.DeserializeObject<StructuriesObjects.Stack_WasRead>(Data);


                            ((QuameLin.RequestWWasRead)Sever_request).requestsw_read.Add(((StructuriesObjects.Stack_WasRead)wasReadO).key, ((StructuriesObjects.Stack_WasRead)wasReadO).value);
                            Sever_response = new ClientIO.C_InquiryesW().RequestWWasRead(((QuameLin.RequestWWasRead)Sever_request));

                           

                            break;
                        case "RequestCWasRead":
                            Sever_request = new QuameLin.RequestCWasRead();

                            wasReadO = JsonConvert.DeserializeObject<StructuriesObjects.Stack_WasRead>(Data);


                            ((QuameLin.RequestCWasRead)Sever_request).requestsc_read.Add(((StructuriesObjects.Stack_WasRead)wasReadO).key, ((StructuriesObjects.Stack_WasRead)wasReadO).value);
                            Sever_response = new ClientIO.C_InquiryesC().RequestCWasRead(((QuameLin.RequestCWasRead)Sever_request));

                          

                            break;


                        // FavoriteDelete is stored as the whole request object, and only its first
                        // offer id is sent again. An empty id list makes First throw.
                        case "FavoriteDelete":
                            Sever_request = new QuameLin.FavoriteDelete();
                            QuameLin.FavoriteDelete FavoriteDelete = JsonConvert.DeserializeObject< QuameLin.FavoriteDelete>(Data);

                            ((QuameLin.FavoriteDelete)Sever_request).id_offer_wine.Add(FavoriteDelete.id_offer_wine.First());
                            Sever_response = new ClientIO.C_Favorites().FavoriteDelete(((QuameLin.FavoriteDelete)Sever_request));

                            break;

                        case "FavoriteCreate":
                            Sever_request = new QuameLin.FavoriteCreate();
                            ((QuameLin.FavoriteCreate)Sever_request).favorite = JsonConvert.DeserializeObject<StructuriesObjects.Favorite>(Data);
                            Sever_response = new ClientIO.C_Favorites().FavoriteCreate(((QuameLin.FavoriteCreate)Sever_request));

                            break;


                        // Unknown actions leave both responses null, so their rows are never
                        // deleted.
                        default:
                            break;

                    }

                    
                    // Sever_response and oReName are reset for each row, so only the row's own
                    // success deletes it.
                    if ( (Sever_response != null  &&   Sever_response.result ) 
                        ||
                        oReName != null && oReName.result
                        )
                    {
                        // Only the row just handled is removed. A failed row keeps its id and
                        // payload unchanged.
                        new Util_Tables().SQLExeTable("DELETE from _USTACK WHERE id= @param", id);

                    }
                    else
                    {
                       

                      
                    }
                }                 

                DBRead.Close();
            }
            // Cleared after every pass, even if some rows failed and are still queued.
            StructuriesObjects.Global.Stack_OnOff = false;

        }


        /// <summary>
        /// lacion is the action name that Stack_Run switches on. lobject must be the type its case
        /// casts to, or the cast throws InvalidCastException. An unknown name still queues a row
        /// with an empty payload, and Stack_Run never deletes that row.
        /// </summary>
        public void Stack_Add(string lacion, object lobject)
        {

            string strJson = "";
            int w_id = 0;
            // Every read-marking case reuses this object to carry one key and value pair.
            StructuriesObjects.Stack_WasRead wasReadO = new Stack_WasRead();
            switch (lacion)
            {
              
                // Create actions store only the inner offer or request, which is the type
                // Stack_Run deserializes back.
                case "OfferWCreate":

                    strJson = JsonConvert.SerializeObject(((QuameLin.OfferWCreate)lobject).offerw);
                    break;

                case "OfferCCreate":

                    strJson = JsonConvert.SerializeObject(((QuameLin.OfferCCreate)lobject).offerc);
                    break;

                case "RequestWCreate":

                    strJson = JsonConvert.SerializeObject(((QuameLin.RequestWCreate)lobject).requestw);
                    break;

                case "RequestCCreate":

                    strJson = JsonConvert.SerializeObject(((QuameLin.RequestCCreate)lobject).requestc);
                    break;


                // Only key and value are copied, so the payload holds just those two fields.
                case "ObjectWasReadOfferW":
                    wasReadO.key = ((StructuriesObjects.Stack_WasRead)lobject).key;
                    wasReadO.value = ((StructuriesObjects.Stack_WasRead)lobject).value;
                    strJson = JsonConvert.SerializeObject(wasReadO);
                    break;
                case "ObjectWasReadOfferC":
                    wasReadO.key = ((StructuriesObjects.Stack_WasRead)lobject).key;
                    wasReadO.value = ((StructuriesObjects.Stack_WasRead)lobject).value;
                    strJson = JsonConvert.SerializeObject(wasReadO);
                    break;
                case "ObjectWasReadRequestW":
                    wasReadO.key = ((StructuriesObjects.Stack_WasRead)lobject).key;
                    wasReadO.value = ((StructuriesObjects.Stack_WasRead)lobject).value;
                    strJson = JsonConvert.SerializeObject(wasReadO);
                    break;
                case "ObjectWasReadRequestC":
                    wasReadO.key = ((StructuriesObjects.Stack_WasRead)lobject).key;
                    wasReadO.value = ((StructuriesObjects.Stack_WasRead)lobject).value;
                    strJson = JsonConvert.SerializeObject(wasReadO);
                    break;


                case "ObjectWriteFavoriteState":
                    strJson = JsonConvert.SerializeObject(((StructuriesObjects.FavoriteState)lobject));
                    
                    break;

                // Only the first key and value of the request's dictionary are queued, so further
                // entries are dropped, and an empty dictionary makes First throw. read_state is
                // set to 1 locally right away, so the local table marks the item as read before
                // the queued action is sent.
                case "OfferWWasRead":
                    wasReadO.key = ((QuameLin.OfferWWasRead)lobject).offersw_read.Keys.First();
                    wasReadO.value = ((QuameLin.OfferWWasRead)lobject).offersw_read.Values.First();
                    strJson = JsonConvert.SerializeObject(wasReadO);
                    new Util_Tables().SQLExeTable("update Offerw set read_state = 1 WHERE id= @param", wasReadO.key);
                    break;
                case "OfferCWasRead":
                    wasReadO.key = ((QuameLin.OfferCWasRead)lobject).offersc_read.Keys.First();
                    wasReadO.value = ((QuameLin.OfferCWasRead)lobject).offersc_read.Values.First();
                    strJson = JsonConvert.SerializeObject(wasReadO);
                    new Util_Tables().SQLExeTable("update Offerc set read_state = 1 WHERE id= @param", wasReadO.key);
                    break;
                case "RequestWWasRead":
                    wasReadO.key = ((QuameLin.RequestWWasRead)lobject).requestsw_read.Keys.First();
                    wasReadO.value = ((QuameLin.RequestWWasRead)lobject).requestsw_read.Values.First();
                    strJson = JsonConvert.SerializeObject(wasReadO);
                    new Util_Tables().SQLExeTable("update Requestw set read_state = 1 WHERE id= @param", wasReadO.key);
                    break;
                case "RequestCWasRead":
                    wasReadO.key = ((QuameLin.RequestCWasRead)lobject).requestsc_read.Keys.First();
                    wasReadO.value = ((QuameLin.RequestCWasRead)lobject).requestsc_read.Values.First();
                    strJson = JsonConvert.SerializeObject(wasReadO);
                    new Util_Tables().SQLExeTable("update Requestc set read_state = 1 WHERE id= @param", wasReadO.key);
                    break;



                // Unlike the other actions, the whole request is serialized. The local
                // favorite_state is cleared for the first offer id only.
                case "FavoriteDelete":
                    strJson = JsonConvert.SerializeObject(lobject);
                    w_id = ((QuameLin.FavoriteDelete)lobject).id_offer_wine.First();
                    new Util_Tables().SQLExeTable("update Offerw set favorite_state = 0 WHERE id= @param", w_id);
                    break;

                // The local favorite_state is set to 1 for the favorite's offer before the server
                // is told.
                case "FavoriteCreate":
                    strJson = JsonConvert.SerializeObject(((QuameLin.FavoriteCreate)lobject).favorite);
                    w_id = ((QuameLin.FavoriteCreate)lobject).favorite.id_offer_wine;
                    new Util_Tables().SQLExeTable("update Offerw set favorite_state = 1 WHERE id= @param", w_id);
                    break;

                default:
                    break;

            }


            // The new id is MAX(ID) + 1. On an empty table MAX returns NULL, whose text is empty,
            // so w_cont stays 0 and the first row gets id 1. With a highest id of 7, the next row
            // gets 8. The cast expects the column to read back as a 64-bit integer.
            Int64 w_cont = 0;
            using (SQLiteCommand Com = QuameLin.Db.ConC.CreateCommand())
            {
                Com.CommandText = "SELECT MAX (ID) CCO FROM _USTACK ";
                SQLiteDataReader DBRead = Com.ExecuteReader();
                while (DBRead.Read())
                {
                    string Index = DBRead["CCO"].ToString() ?? "";
                    if (!Index.Equals(""))  w_cont = (Int64)DBRead["CCO"];
                }

                DBRead.Close();

                w_cont++;



                // The local table updates above are not undone if this insert fails.
                try
                {


                    // Parameters carry the id, the action name and the JSON, so the payload text
                    // goes in as data rather than as part of the statement.
                    string sqlC = "insert into _USTACK (ID, ACTION, DATA) values ( @val1, @val2 , @val3 )";
                    SQLiteCommand cmd = new SQLiteCommand(sqlC, QuameLin.Db.ConC);

                    cmd.Parameters.AddWithValue("@val1", w_cont);
                    cmd.Parameters.AddWithValue("@val2", lacion);
                    cmd.Parameters.AddWithValue("@val3", strJson);
                    cmd.ExecuteNonQuery();
                }
                catch (SQLiteException eEr)
                {
                    // The failure goes to the console and a message box, and the method still
                    // returns normally.
                    Console.WriteLine(eEr.ToString());
                    MessageBox.Show("Error - Insert  " + eEr.Message);

                }

               

                // Set even when the insert failed, so a run may start with nothing new to send.
                Global.Stack_OnOff = true;
            }
        }




    }
}
