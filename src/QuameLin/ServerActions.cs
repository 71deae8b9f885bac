/*
 * Declares the message shapes exchanged with a server, plus process-wide static state used around
 * those exchanges. Requests derive from ServerRequest. Most responses derive from
 * BagerResponse<T>, which carries a dictionary of changed objects keyed by int id, a list of
 * deleted ids and an optional utc timestamp. BagerResponse also offers a virtual hook that
 * receives an SQLiteConnection: the REQUESTC and REQUESTW list responses override it to write
 * their read_state values into local tables, and several others override it with empty bodies.
 * Exeptions shows error dialogs whose copied text includes the URL and response string held in its
 * static fields, so those must be set before a failure is reported.
 */
using StructuriesObjects;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Drawing;


namespace QuameLin
{
    /// <summary>
    /// Every field is static, so all code reads and writes one shared set of mail values. Creating
    /// an instance adds no state of its own.
    /// </summary>
    public class Gmail
    {
        public static string from;
        public static string bcc;
        public static string subject;
        public static string text;
        public static string stmt;
        public static string login;
        public static string password;
        public static string domain;
        public static string SMTPclient;
    }

    /// <summary>
    /// Dialog captions and texts kept as mutable static fields rather than constants, so any code
    /// can change them at runtime for every later dialog.
    /// </summary>
    public static class Msgs
    {
        public static string ExitWindowTitle = "Changed field!";
        public static string ExitWindowText = "Are you sure? You did not submit your entry. Your entry will not be saved!";

        public static string AvailableLoginText = "Available only after login";
        public static string AvailableLoginTitle = "Available login!";
    }



    /// <summary>
    /// The three methods differ only in the exception type they accept and in their captions. Each
    /// builds a long report but displays only the exception message.
    /// </summary>
    public static class Exeptions
    {

        /// <summary>
        /// Both fields start as empty strings and keep whatever value was last assigned. The copied
        /// report therefore reflects the most recent assignment, not necessarily the call that
        /// failed.
        /// </summary>
        public static string ErrServerIOURL = "";
        public static string ErrServerIOresponseString = "";

        /// <summary>
        /// The itxt argument appears only in the clipboard text, never in the dialog. Pressing OK
        /// copies message, URL, response string and stack trace; Cancel discards the report.
        /// </summary>
        public static void Msg(string itxt, System.Net.WebException ex)
        {
            string NewLine = itxt + "\n\nERRORMESSAGE: " + ex.Message.ToString() + "\n\nSERVERIO URL: " + ErrServerIOURL + "\n\nSERVERIO RESPONSESTRING: " + ErrServerIOresponseString + "\n\nSTACKTRACE: " + ex.StackTrace.ToString();
            System.Windows.Forms.DialogResult dlg = System.Windows.Forms.MessageBox.Show("\n\nERRORMESSAGE: " + ex.Message.ToString() + "\n\nClick OK button to copy all text (ServerIO URL&RESPONSESTRING&STACKTRACE) to clipboard ", "Error", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Error);
            if (dlg == System.Windows.Forms.DialogResult.OK) System.Windows.Forms.Clipboard.SetText(NewLine);
        }
        /// <summary>
        /// Same flow as Msg, for JsonReaderException, with a caption marking it as a ServerIO Json
        /// error.
        /// </summary>
        public static void Msgj(string itxt, Newtonsoft.Json.JsonReaderException ex)
        {
            string NewLine = itxt + "\n\nERRORMESSAGE: " + ex.Message.ToString() + "\n\nSERVERIO URL: " + ErrServerIOURL + "\n\nSERVERIO RESPONSESTRING: " + ErrServerIOresponseString + "\n\nSTACKTRACE: " + ex.StackTrace.ToString();
            System.Windows.Forms.DialogResult dlg = System.Windows.Forms.MessageBox.Show("\n\nERRORMESSAGE: " + ex.Message.ToString() + "\n\nClick OK button to copy all text (ServerIO Json Error - ServerIO URL&RESPONSESTRING&STACKTRACE) to clipboard ", "Error ServerIO Json", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Error);
            if (dlg == System.Windows.Forms.DialogResult.OK) System.Windows.Forms.Clipboard.SetText(NewLine);
        }
        /// <summary>
        /// Accepts any Exception but uses the same Json caption and wording as Msgj, whatever the
        /// actual exception type.
        /// </summary>
        public static void Msga(string itxt, Exception ex)
        {
            string NewLine = itxt + "\n\nERRORMESSAGE: " + ex.Message.ToString() + "\n\nSERVERIO URL: " + ErrServerIOURL + "\n\nSERVERIO RESPONSESTRING: " + ErrServerIOresponseString + "\n\nSTACKTRACE: " + ex.StackTrace.ToString();
            System.Windows.Forms.DialogResult dlg = System.Windows.Forms.MessageBox.Show("\n\nERRORMESSAGE: " + ex.Message.ToString() + "\n\nClick OK button to copy all text (ServerIO json Error - ServerIO URL&RESPONSESTRING&STACKTRACE) to clipboard ", "Error ServerIO Json", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Error);
            if (dlg == System.Windows.Forms.DialogResult.OK) System.Windows.Forms.Clipboard.SetText(NewLine);
        }

    }

    public static class ProgramProp
    {
        /// <summary>
        /// Evaluated once, when the type is first used, as a subfolder of the roaming
        /// application-data folder. Path.Combine only builds the path; it does not create the
        /// directory.
        /// </summary>
        public static string Homedir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "evino");
        /// <summary>
        /// Typed as object, so callers must cast it to the expected type before use.
        /// </summary>
        public static object Gmenu;
        public static System.Windows.Forms.TabControl GmenuTC;
        public static System.Resources.ResourceManager RSM;

        public static System.Drawing.Bitmap Icon;
       
        /// <summary>
        /// Starts true and is never changed here.
        /// </summary>
        public static bool Https = true;
        /// <summary>
        /// Starts false and is never changed here.
        /// </summary>
        public static bool WasFirstConnect = false;

    }

    /// <summary>
    /// Shared colour palette. is_hidden and warnyng are both Yellow, so rows in those two states
    /// look identical.
    /// </summary>
    public static class ValidColor
    {
        public static Color normal = Color.White;
        public static Color error = Color.Salmon; // Salmon
        public static Color warnyng = Color.Yellow; //warnyng - žltá - ostatné
        public static Color my_row = Color.LightGoldenrodYellow; 

        public static Color is_hidden = Color.Yellow; //warnyng - žltá - ostatné
        public static Color expiration = Color.DarkSalmon; //DarkSalmon - vypršal

        public static Color Valid_Until_warning = Color.DarkOrange; //- warnyng - oranžová - ostatné
        public static Color Valid_Until_error = Color.IndianRed; // IndianRed - error
        public static Color Valid_Until_error_out = Color.BlueViolet; // error out = BlueViolet
    }
    /// <summary>
    /// Plain mutable integers. Nothing here enforces min &lt;= max or any ordering between warning
    /// and error.
    /// </summary>
    public static class Valid_Until
    {
        public static int min = 30;
        public static int max = 60;
        public static int warning = 7;   // do akeho počtu estavajucich dní je oranžová - warnyng
        public static int error = 4;    // error - červená   -   IndianRed
    }
    /// <summary>
    /// One nullable timestamp per entity kind, all null until assigned. Readers must treat null as
    /// "no value yet". Nothing here sets or checks DateTimeKind.
    /// </summary>
    public class DateTimeUtc
    {
        public static DateTime? offerw;
        public static DateTime? offerc;
        public static DateTime? requestw;
        public static DateTime? requestc;
        public static DateTime? readstate;
        public static DateTime? favoritestate;
        public static DateTime? user;
        public static DateTime? margin;
        public static DateTime? notifikation;
        public static DateTime? newsletter;
        public static DateTime? order;
        public static DateTime? loading;
        public static DateTime? chat;
        public static DateTime? chat2;
        public static DateTime? chatmessage;
        public static DateTime? chatattachment;
        public static DateTime? usernotificationsettings;
        public static DateTime? usernotificationsettingsov;
        public static DateTime? offert;
        public static DateTime? inquiryt;
    }


    /// <summary>
    /// Has no fields, so the request type alone identifies the call.
    /// </summary>
    public class PredefinedList : ServerRequest
    {
    }

    /// <summary>
    /// Generic over ObjId types. changed maps object id to object, and deleted lists ids to remove.
    /// Both collections start empty rather than null when an instance is constructed.
    /// </summary>
    public class BagerResponse<T> : ServerResponse where T : ObjId
    {
        public Dictionary<int, T> changed = new Dictionary<int, T>();
        public List<int> deleted = new List<int>();
        public DateTime? utc;
        /// <summary>
        /// The base version does nothing. Subclasses override it to push extra response data into
        /// the local database through a connection supplied and owned by the caller.
        /// </summary>
        public virtual void dodatocne_spracovanie(SQLiteConnection con) { }
    }


    /// <summary>
    /// Thirteen lookup tables, each keyed by int id, with field names written as
    /// underscore-prefixed upper-case words.
    /// </summary>
    public class PredefinedListResponse : ServerResponse
    {
        public Dictionary<int, AlcoholContent> _ALCOHOL_CONTENT = new Dictionary<int, AlcoholContent>();
        public Dictionary<int, Category> _CATEGORY = new Dictionary<int, Category>();
        public Dictionary<int, Currency> _CURRENCY = new Dictionary<int, Currency>();
        public Dictionary<int, Origin> _ORIGIN = new Dictionary<int, Origin>();
        public Dictionary<int, Pakaging> _PACKAGING = new Dictionary<int, Pakaging>();
        public Dictionary<int, Parity> _PARITY = new Dictionary<int, Parity>();
        public Dictionary<int, PriceRange> _PRICE_RANGE = new Dictionary<int, PriceRange>();
        public Dictionary<int, QuantityRrange> _QUANTITY_RANGE = new Dictionary<int, QuantityRrange>();
        public Dictionary<int, Concentrate> _PRODUCT_CONCENTRATE = new Dictionary<int, Concentrate>();
        public Dictionary<int, Variety> _VARIETY = new Dictionary<int, Variety>();
        public Dictionary<int, Country> _COUNTRY = new Dictionary<int, Country>();
        public Dictionary<int, TransportType> _TRANSPORT_TYPE = new Dictionary<int, TransportType>();
        public Dictionary<int, TransportUnit> _TRANSPORT_UNIT = new Dictionary<int, TransportUnit>();


        // kopirovanie všettkých objektov v triede PredefinedListResponse
        public void Setall(PredefinedListResponse ProgramObjekty)
        {
            // GetFields() returns the public fields, including those inherited from
            // ServerResponse, so result and the error fields are copied as well. The copy is
            // shallow: after Setall(x), this._CATEGORY and x._CATEGORY are the same dictionary
            // object. Passing null makes GetValue throw.
            Type ProgramObjekty_type = this.GetType();
            foreach (System.Reflection.FieldInfo fi in ProgramObjekty_type.GetFields())
            {
                object obj = fi.GetValue(ProgramObjekty);
                fi.SetValue(this, obj);
            }
        }
    }
    /// <summary>
    /// Carries recipient, subject and body, plus user, request and offer ids and a queue flag, all
    /// as sent by the caller.
    /// </summary>
    public class MailSend : ServerRequest
    {
        public int id_user;
        public int id_request;
        public int id_offer;
        public string email_to;
        public string subject;
        public string text;
        public bool queue;
    }
    
    public class MarginRegister : ServerRequest
    {
        /// <summary>
        /// Pre-created, so a register request always carries a non-null Margin. The update
        /// request's margin starts null and must be assigned.
        /// </summary>
        public Margin margin = new Margin();
    }

    public class MarginRegisterResponse : BagerResponse<Margin>
    {

    }

    public class MarginUpdate : ServerRequest
    {
        public Margin margin;
    }


    public class MarginUpdateResponse : BagerResponse<Margin>
    {

    }

    public class MarginDelete : ServerRequest
    {
        /// <summary>
        /// Ids to delete; an empty list is sent when nothing is added.
        /// </summary>
        public List<int> margin_id = new List<int>();
    }

    public class MarginDleteResponse : BagerResponse<Margin>
    {

    }

    /// <summary>
    /// Has no fields, so the request type alone identifies the call.
    /// </summary>
    public class MarginsList : ServerRequest
    {
        
    }

    public class MarginsListResponse : BagerResponse<Margin>
    {

    }

    






    public class UserEmailFree : ServerRequest
    {
        /// <summary>
        /// The only value sent is the address to check.
        /// </summary>
        public string email;
    }



    public class UserRegister : ServerRequest
    {
        /// <summary>
        /// Pre-created, so callers fill fields in place.
        /// </summary>
        public User user = new User();

    }

    public class UserRegisterResponse : BagerResponse<User>
    {
        
    }


    public class UserUpdate : ServerRequest
    {
        /// <summary>
        /// Starts null. old_password travels alongside the user object.
        /// </summary>
        public User user;
        public string old_password;
    }

    public class UserUpdateResponse : BagerResponse<User>
    {

    }


    public class UserDelete : ServerRequest
    {
        /// <summary>
        /// Ids of users to delete.
        /// </summary>
        public List<int> user_id = new List<int>();
    }

    public class UserDeleteResponse : BagerResponse<User>
    {

    }






    //------- user settings
    public class UserSettingsRead : ServerRequest
    {
        
    }

    /// <summary>
    /// Derives directly from ServerResponse, so it carries one settings object rather than changed
    /// or deleted collections.
    /// </summary>
    public class UserSettingsReadResponse : ServerResponse
    {
        public UserSettings usersettings = new UserSettings();
    }

    public class UserSettingsWrite : ServerRequest
    {
        public UserSettings usersettings = new UserSettings();
    }

    
    public class UserSettings: ObjId
    {
        /// <summary>
        /// All three flags default to false when not set.
        /// </summary>
        public bool notifications_enabled;
        public bool send_notifications_to_email;
        public bool send_notifications_to_chat;
    }

    public class UserSettingsWriteResponse : ServerResponse
    {
    }
    //-------- user settings

    public class UsersList : ServerRequest
    {
    }

    /// <summary>
    /// Uses the generic changed and deleted payload for users.
    /// </summary>
    public class UsersListResponse : BagerResponse<User>
    {

    }




    //-------------------------- NOTIFIKATIONSETTINGS 
    public class UserNotificationSettingsWrite : ServerRequest
    {
        /// <summary>
        /// Sends a single settings object, unlike the OV variant, which sends a list.
        /// </summary>
        public UserNotificationSettings usernotificationsettings = new UserNotificationSettings();
    }

    public class UserNotificationSettingsWriteResponse : BagerResponse<UserNotificationSettings>
    {

    }

    public class UserNotificationSettingsListResponse : BagerResponse<UserNotificationSettings>
    {

    }





    //-------------------------------NotificationSettingsOV
    public class UserNotificationSettingsOVWrite : ServerRequest
    {
        /// <summary>
        /// A list, so one request can write several entries.
        /// </summary>
        public List<UserNotificationSettingsOV> usernotificationsettingsov = new List<UserNotificationSettingsOV>();
    }

    public class UserNotificationSettingsOVWriteResponse : BagerResponse<UserNotificationSettingsOV>
    {
    }

    public class UserNotificationSettingsOVDelete : ServerRequest
    {
        /// <summary>
        /// Ids of OV settings entries to delete.
        /// </summary>
        public List<int> usernotificationsettingsov_id = new List<int>();
    }

    public class UserNotificationSettingsOVDeleteResponse : BagerResponse<UserNotificationSettingsOV>
    {
    }

    public class UserNotificationSettingsOVListResponse : BagerResponse<UserNotificationSettingsOV>
    {
    }








    public class OfferCCreate : ServerRequest
    {
        /// <summary>
        /// Pre-created so the caller fills it in place.
        /// </summary>
        public OfferC offerc = new OfferC();
    }

    public class OfferCCreateResponse : BagerResponse<OfferC>
    {
        
    }


    public class OfferCDelete : ServerRequest
    {
        /// <summary>
        /// Ids of offers to delete.
        /// </summary>
        public List<int> offerc_id = new List<int>();
    }

    public class OfferCDeleteResponse : BagerResponse<OfferC>
    {

    }

    //------------------------------------------------------------------------
    public class OffersCListResponse : BagerResponse<OfferC> 
    {
        /// <summary>
        /// Per-offer flags keyed by offer id, separate from the changed dictionary.
        /// </summary>
        public Dictionary<int, bool> read_state     = new Dictionary<int, bool>();
        public Dictionary<int, bool> favorite_state = new Dictionary<int, bool>();

        /// <summary>
        /// Empty override. Unlike the REQUESTC and REQUESTW list responses, the read and favorite
        /// flags received here are not written to the database by this hook.
        /// </summary>
        public override void dodatocne_spracovanie(SQLiteConnection con)
        {
        }

    }
    //--------------------------------------------------------
    public class OfferCWasRead : ServerRequest
    {
        /// <summary>
        /// Maps offer id to its WasRead entry.
        /// </summary>
        public Dictionary<int, WasRead> offersc_read = new Dictionary<int, WasRead>();
    }

    public class OfferCWasReadResponse : BagerResponse<OfferC>
    {
    }

    public class OfferCLastActive : ServerRequest
    {
        /// <summary>
        /// Id of the single offer being queried.
        /// </summary>
        public int id_offerc;
    }

    public class OfferCLastActiveResponse : ServerResponse
    {
        /// <summary>
        /// Null unless filled from the response.
        /// </summary>
        public OfferC offerc;
    }



    public class ObjectCanUpdate : ServerRequest
    {
        /// <summary>
        /// Identifies the target object by a class string plus an id, rather than through a typed
        /// field.
        /// </summary>
        public string trieda; // class
        public int object_id;

    }


    //--------------------------- nove metody 8.9.2016

    public class ObjectCreate : ServerRequest //create * 1
    {
        /// <summary>
        /// Typed as the base ObjId, so any derived object can be assigned.
        /// </summary>
        public ObjId objekt;
        public string trieda; // class =  objekt.GetType().Name.ToUpper();
    }

    public class ObjectUpdate : ServerRequest //update
    {
        public ObjId objekt; // generic type
        public string trieda; // class

        /// <summary>
        /// Sets both the class string and the object.
        /// </summary>
        public ObjectUpdate(string t, ObjId o)
        {
            trieda = t;
            objekt = o;
        }

        /// <summary>
        /// Leaves objekt null. Because constructors are declared, the class has no parameterless
        /// constructor, so trieda must always be supplied.
        /// </summary>
        public ObjectUpdate(string t)
        {
            trieda = t;
        }
    }

    public class ObjectWrite<T> : ServerRequest where T : ObjId
    {
        /// <summary>
        /// Holds either a single object or a list. id_user stays null unless a caller sets it.
        /// </summary>
        public T objekt; 
        public List<T> objekty;

        public string trieda;
        public int? id_user = null;
    }

    public class ObjectRead : ServerRequest
    {
        public string trieda; // class = objectId.GetType().Name.ToUpper();
        /// <summary>
        /// Null by default, so no user id is sent unless set.
        /// </summary>
        public int? id_user = null;
    }

    /// <summary>
    /// Unlike the other generic responses, T has no ObjId constraint here.
    /// </summary>
    public class ObjectReadResponse<T> : ServerResponse
    {
        public T objekt;
    }

    public class ObjectDelete : ServerRequest
    {
        public string trieda; //class
        /// <summary>
        /// Despite its name, this holds ids, not objects.
        /// </summary>
        public List<int> objekt = new List<int>();
    }

    public class ObjectList : ServerRequest
    {
        public string trieda; // class = objectId.GetType().Name.ToUpper();
    }
    
    public class ObjectWasRead : ServerRequest
    {
        public string trieda; //class
        /// <summary>
        /// Ids of objects to mark as read.
        /// </summary>
        public List<int> objekt = new List<int>();
    }

    public class ObjectWasReadResponse : ServerResponse
    {
        /// <summary>
        /// Non-nullable, so it holds the default DateTime value when the response does not set it.
        /// </summary>
        public DateTime was_read;
    }

    public class ChatWasRead : ServerRequest
    {
        public string trieda; //class
        /// <summary>
        /// Same shape as ObjectWasRead.
        /// </summary>
        public List<int> objekt = new List<int>();
    }
    //----------------------------- nove metody 8.9.2016


    public class ObjectCanUpdateResponse<T> : BagerResponse<T> where T : ObjId
    {
        /// <summary>
        /// Combines the changed and deleted payload with a yes/no update flag.
        /// </summary>
        public bool can_update;
    }


    //--------------------------- nove metody 8.9.2016
    public class ObjectResponse<T> : BagerResponse<T> where T : ObjId
    {
        /// <summary>
        /// Read flags keyed by object id.
        /// </summary>
        public Dictionary<int, bool> read_state = new Dictionary<int, bool>();
        /// <summary>
        /// Empty override, so read_state is not written to the database by this hook.
        /// </summary>
        public override void dodatocne_spracovanie(SQLiteConnection con)
        {
        }
    }



    //######################### GLOBABL SETTINGS #########################################################
    public class GlobalSettingRead : ServerRequest
    {
        /// <summary>
        /// Setting key to read.
        /// </summary>
        public string name;
    }

    public class GlobalSettingReadResponse : ServerResponse
    {
        /// <summary>
        /// Returned as a string; callers parse it as needed.
        /// </summary>
        public string value;
    }

    public class GlobalSettingWrite : ServerRequest
    {
        public string name;
        /// <summary>
        /// Key and value are both strings.
        /// </summary>
        public string value;
    }

    public class GlobalSettingWriteResponse : ServerResponse
    {
    }


//######################### OfferT #########################################################






    public class OfferTCreate : ServerRequest
    {
        /// <summary>
        /// Pre-created so the caller fills it in place.
        /// </summary>
        public OfferT offert = new OfferT();
    }
    public class OfferTCreateResponse : BagerResponse<OfferT>
    {

    }



    /// <summary>
    /// Has no fields, so the request type alone identifies the call.
    /// </summary>
    public class OffersTransportList : ServerRequest
    {
    }
    public class OffersTransportListResponse : BagerResponse<OfferT>
    {

    }








    //######################### OFFERW #########################################################
    public class OfferWCreate : ServerRequest
    {
        /// <summary>
        /// Pre-created so the caller fills it in place.
        /// </summary>
        public OfferW offerw = new OfferW();
    }

    public class OfferWCreateResponse : BagerResponse<OfferW>
    {
        public Dictionary<int, bool> read_state = new Dictionary<int, bool>();
        /// <summary>
        /// Empty override; the received read_state is not stored by this hook.
        /// </summary>
        public override void dodatocne_spracovanie(SQLiteConnection con)
        {
        }
    }


    public class OfferWSendMail : ServerRequest
    {
       /// <summary>
       /// Starts null and must be assigned before sending.
       /// </summary>
       public OfferW offerw;
    }

    public class OfferWDelete : ServerRequest
    {
        /// <summary>
        /// Ids of offers to delete.
        /// </summary>
        public List<int> offerw_id = new List<int>();
    }
    public class OfferWDeleteResponse : BagerResponse<OfferW>
    {

    }





    //-------------------------------------------------------------------------
    public class OffersWListResponse : BagerResponse<OfferW>
    {
        /// <summary>
        /// Per-offer flags keyed by offer id.
        /// </summary>
        public Dictionary<int, bool> read_state     = new Dictionary<int, bool>();
        public Dictionary<int, bool> favorite_state = new Dictionary<int, bool>();

        /// <summary>
        /// Empty override, as in OffersCListResponse.
        /// </summary>
        public override void dodatocne_spracovanie(SQLiteConnection con)
        {
        }

    }
    //--------------------------------------------------------------------------
    public class OfferWWasRead : ServerRequest
    {
        /// <summary>
        /// Maps offer id to its WasRead entry.
        /// </summary>
        public Dictionary<int, WasRead> offersw_read = new Dictionary<int, WasRead>();
    }

    public class OfferWWasReadResponse : BagerResponse<OfferW>
    {
    }




    public class CanUpdate : ServerRequest
    {
        /// <summary>
        /// Same purpose as ObjectCanUpdate, but with different field names: class_name and
        /// id_object.
        /// </summary>
        public string class_name;
        public int id_object;
    }

    public class CanUpdateResponse : ServerResponse
    {
        /// <summary>
        /// A plain flag, without the BagerResponse payload that ObjectCanUpdateResponse carries.
        /// </summary>
        public bool can_update;
    }

    public class OfferWLastActive : ServerRequest
    {
        /// <summary>
        /// Id of the single offer being queried.
        /// </summary>
        public int id_offerw;
    }

    public class OfferWLastActiveResponse : ServerResponse
    {
        /// <summary>
        /// Null unless filled from the response.
        /// </summary>
        public OfferW offerw;
    }








    //######################### InquiryT #########################################################




    public class InquiryTCreate : ServerRequest
    {
        /// <summary>
        /// The field name differs from its type name, and a name-based serializer uses the field
        /// name.
        /// </summary>
        public InquiryT inquirytransport = new InquiryT();
    }
    public class InquiryTCreateResponse : BagerResponse<InquiryT>
    {

    }

    /// <summary>
    /// Uses the generic changed and deleted payload for InquiryT.
    /// </summary>
    public class InquirysTransportListResponse : BagerResponse<InquiryT>
    {

    }








    //######################### REQUESTC #########################################################
    public class RequestCCreate : ServerRequest
    {
        /// <summary>
        /// Pre-created so the caller fills it in place.
        /// </summary>
        public RequestC requestc = new RequestC();
    }

    public class RequestCCreateResponse : BagerResponse<RequestC>
    {

    }

    public class RequestCDelete : ServerRequest
    {
        /// <summary>
        /// Ids of requests to delete.
        /// </summary>
        public List<int> requestc_id = new List<int>();
    }

    public class RequestCDeleteResponse : BagerResponse<RequestC>
    {

    }

    //----------------------
    public class RequestsCListResponse : BagerResponse<RequestC>
    {
        /// <summary>
        /// Read flags keyed by request id, applied to the local table by the override below.
        /// </summary>
        public Dictionary<int, bool> read_state = new Dictionary<int, bool>();

        /// <summary>
        /// Runs one UPDATE per entry, each as its own command with no transaction. For read_state
        /// {5: true, 9: false}, row 5 gets true and row 9 gets false. An id with no matching row
        /// updates nothing and raises no error. The connection must already be open, and only
        /// SQLiteException is caught.
        /// </summary>
        public override void dodatocne_spracovanie(SQLiteConnection con)
        {
            foreach (KeyValuePair<int, bool> pair in read_state)
            {
                try
                {
                    // Values are bound through @val1 and @val2 rather than inserted into the SQL
                    // text.
                    string stm = "update REQUESTC set read_state = @val2 WHERE id= @val1";
                    SQLiteCommand command = new SQLiteCommand(stm, con);
                    command.Parameters.AddWithValue("@val1", pair.Key);
                    command.Parameters.AddWithValue("@val2", pair.Value);
                    command.ExecuteNonQuery();
                }
                catch (SQLiteException ex)
                {
                    Console.WriteLine(ex.ToString());
                    MessageBox.Show("Error BagerResponse - Delete  " + ex.Message);
                }
            }
        }
    }
    //----------------------
    public class RequestCWasRead : ServerRequest
    {
        /// <summary>
        /// Maps request id to its WasRead entry.
        /// </summary>
        public Dictionary<int, WasRead> requestsc_read = new Dictionary<int, WasRead>();
    }

    public class RequestCWasReadResponse : BagerResponse<RequestC>
    {
    }

    public class RequestCLastActive : ServerRequest
    {
        /// <summary>
        /// Id of the single request being queried.
        /// </summary>
        public int id_requestc;
    }

    public class RequestCLastActiveResponse : ServerResponse
    {
        /// <summary>
        /// Null unless filled from the response.
        /// </summary>
        public RequestC requestc;
    }






    //######################### REQUESTW #########################################################
    public class RequestWCreate : ServerRequest
    {
        /// <summary>
        /// Pre-created so the caller fills it in place.
        /// </summary>
        public RequestW requestw = new RequestW();
    }

    public class RequestWCreateResponse : BagerResponse<RequestW>
    {

    }

    public class RequestWDelete : ServerRequest
    {
        /// <summary>
        /// Ids of requests to delete.
        /// </summary>
        public List<int> requestw_id = new List<int>();
    }

    public class RequestWDeleteResponse : BagerResponse<RequestW>
    {

    }

    //----------------------------------------------------------------------
    public class RequestsWListResponse : BagerResponse<RequestW>
    {
        /// <summary>
        /// Read flags keyed by request id.
        /// </summary>
        public Dictionary<int, bool> read_state = new Dictionary<int, bool>();

        /// <summary>
        /// Same flow as RequestsCListResponse, but writes to the REQUESTW table.
        /// </summary>
        public override void dodatocne_spracovanie(SQLiteConnection con)
        {
            foreach (KeyValuePair<int, bool> pair in read_state)
            {
                try
                {
                    string stm = "update REQUESTW set read_state = @val2 WHERE id= @val1";
                    SQLiteCommand command = new SQLiteCommand(stm, con);
                    command.Parameters.AddWithValue("@val1", pair.Key);
                    command.Parameters.AddWithValue("@val2", pair.Value);
                    command.ExecuteNonQuery();
                }
                catch (SQLiteException ex)
                {
                    Console.WriteLine(ex.ToString());
                    MessageBox.Show("Error BagerResponse - Delete  " + ex.Message);
                }
            }
        }
    }

    //---------------------
    public class RequestWWasRead : ServerRequest
    {
        /// <summary>
        /// Maps request id to its WasRead entry.
        /// </summary>
        public Dictionary<int, WasRead> requestsw_read = new Dictionary<int, WasRead>();
    }

    public class RequestWWasReadResponse : BagerResponse<RequestW>
    {
    }

    public class RequestWLastActive : ServerRequest
    {
        /// <summary>
        /// Id of the single request being queried.
        /// </summary>
        public int id_requestw;
    }

    public class RequestWLastActiveResponse : ServerResponse
    {
        /// <summary>
        /// Null unless filled from the response.
        /// </summary>
        public RequestW requestw;
    }





    //######################### TRANSPORT #########################################################








    
    public class TransportCreate : ServerRequest
    {
        /// <summary>
        /// Uses the same OfferT type as OfferTCreate.
        /// </summary>
        public OfferT transport = new OfferT();
    }
    public class TransportCreateResponse : BagerResponse<OfferT>
    {

    }

    public class TransportUpdate : ServerRequest
    {
        /// <summary>
        /// Starts null and must be assigned before sending.
        /// </summary>
        public OfferT transport;
    }
    public class TransportUpdateResponse : BagerResponse<OfferT>
    {

    }
    public class TransportDelete : ServerRequest
    {
        /// <summary>
        /// Ids of transports to delete.
        /// </summary>
        public List<int> transport_id = new List<int>();
    }
    public class TransportDeleteResponse : BagerResponse<OfferT>
    {

    }
    public class TransportResponse : BagerResponse<OfferT>
    {
        /// <summary>
        /// Has read flags but no override, so the base no-op hook leaves them unstored.
        /// </summary>
        public Dictionary<int, bool> read_state = new Dictionary<int, bool>();

    }

    public class TransportWasRead : ServerRequest
    {
        /// <summary>
        /// Maps transport id to its WasRead entry.
        /// </summary>
        public Dictionary<int, WasRead> transport_read = new Dictionary<int, WasRead>();
    }

    public class TransportWasReadResponse : BagerResponse<OfferT>
    {
    }

    public class TransportLastActive : ServerRequest
    {
        /// <summary>
        /// Id of the single transport being queried.
        /// </summary>
        public int id_transport;
    }

    public class TransportLastActiveResponse : ServerResponse
    {
        /// <summary>
        /// Null unless filled from the response.
        /// </summary>
        public OfferT transport;
    }







    //######################### ORDER #########################################################





    public class OrderCreate : ServerRequest
    {
        /// <summary>
        /// Pre-created so the caller fills it in place.
        /// </summary>
        public Order order = new Order();
    }
    public class OrderCreateResponse : BagerResponse<Order>
    {

    }


    public class OrderUpdate : ServerRequest
    {
        /// <summary>
        /// Starts null and must be assigned before sending.
        /// </summary>
        public Order order;
    }
    public class OrderUpdateResponse : BagerResponse<Order>
    {

    }
    public class OrderDelete : ServerRequest
    {
        /// <summary>
        /// Ids of orders to delete.
        /// </summary>
        public List<int> Order_id = new List<int>();
    }
    public class OrderDeleteResponse : BagerResponse<Order>
    {

    }
    /// <summary>
    /// Has no fields, so the request type alone identifies the call.
    /// </summary>
    public class OrderList : ServerRequest
    {
    }
    /// <summary>
    /// Uses the generic changed and deleted payload for orders.
    /// </summary>
    public class OrderListResponse : BagerResponse<Order>
    {

    }

}
