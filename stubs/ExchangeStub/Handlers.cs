// Stands in for the exchange's server: a replacement for local runs and tests, not the real server.
// The <Name>.php endpoints the client sends. Each handler reads the request's JSON (field names are
// the client's request classes' field names) and answers a JObject; errors are result:false with
// error_code and error_message (8 = no valid session, which makes the client log in again).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ExchangeStub
{
    public class ApiError : Exception
    {
        public readonly int Code;
        public ApiError(int code, string message) : base(message) { Code = code; }
    }

    public class Call
    {
        public HttpRequest Req;
        public JObject Body = new JObject();
        public JObject User;            // null without a valid session
        public int Me => User == null ? 0 : (int)User["id"];
        public bool Admin => User != null && Handlers.Bool(User["admin"]);
    }

    public class Handlers
    {
        public const int ErrLogin = 1, ErrNotApproved = 2, ErrBadRequest = 3, ErrDuplicate = 4,
                         ErrNotAllowed = 5, ErrNotFound = 6, ErrPassword = 7, ErrSession = 8, ErrServer = 10;

        // The client encrypts these over plain http (URL flag &sifra), request and reply.
        private static readonly string[] Encrypted = { "AuthLogin", "UserRegister", "UserUpdate", "ObjectUpdate" };

        private static readonly string[] Market = { "OfferW", "OfferC", "RequestW", "RequestC" };
        private static readonly string[] Transport = { "OfferT", "InquiryT" };
        private static readonly string[] Known =
        {
            "OfferW", "OfferC", "RequestW", "RequestC", "ReadState", "FavoriteState", "Chat", "ChatMessage",
            "ChatAttachment", "UserNotificationSettings", "UserNotificationSettingsOV", "OfferT", "InquiryT",
            "User", "Margin", "Order", "Loading", "UserSettings"
        };
        // Fields the server owns: never taken from a client's object on update.
        private static readonly string[] ServerOwned =
        {
            "id", "my", "id_user", "created", "updated", "exclamation_updated", "sent",
            "client_sent_last_message", "admin_sent_last_message"
        };

        private readonly Store store;
        private readonly Dictionary<string, Func<Call, JObject>> handlers;

        public Handlers(Store store)
        {
            this.store = store;
            handlers = new Dictionary<string, Func<Call, JObject>>(StringComparer.OrdinalIgnoreCase)
            {
                ["Identify"] = Identify,
                ["AuthLogin"] = AuthLogin,
                ["PredefinedList"] = PredefinedList,
                ["ObjectList"] = c => Sync(Canon((string)c.Body["trieda"]), c),
                ["UsersList"] = c => { RequireAdmin(c); return Sync("User", c); },
                ["MarginsList"] = c => { RequireAdmin(c); return Sync("Margin", c); },
                ["OrderList"] = c => { RequireAdmin(c); return Sync("Order", c); },
                ["LoadingList"] = c => { RequireAdmin(c); return Sync("Loading", c); },
                ["UserSettingsRead"] = c => { RequireUser(c); return Ok(new JObject { ["usersettings"] = SettingsFor(c.Me) }); },
                ["CanUpdate"] = CanUpdate,
                ["ObjectCanUpdate"] = ObjectCanUpdate,
                ["ObjectWasRead"] = ObjectWasRead,
                ["ChatWasRead"] = ChatWasRead,
                ["ObjectCreate"] = ObjectCreate,
                ["ObjectUpdate"] = ObjectUpdate,
                ["ObjectDelete"] = c => DeleteMany(Canon((string)c.Body["trieda"]), c.Body["objekt"], c),
                ["ObjectRead"] = ObjectRead,
                ["ObjectWrite"] = ObjectWrite,
                ["OfferWCreate"] = c => CreateMarket("OfferW", c.Body["offerw"] as JObject, c),
                ["OfferCCreate"] = c => CreateMarket("OfferC", c.Body["offerc"] as JObject, c),
                ["RequestWCreate"] = c => CreateMarket("RequestW", c.Body["requestw"] as JObject, c),
                ["RequestCCreate"] = c => CreateMarket("RequestC", c.Body["requestc"] as JObject, c),
                ["OfferWDelete"] = c => DeleteMany("OfferW", c.Body["offerw_id"], c),
                ["OfferCDelete"] = c => DeleteMany("OfferC", c.Body["offerc_id"], c),
                ["RequestWDelete"] = c => DeleteMany("RequestW", c.Body["requestw_id"], c),
                ["RequestCDelete"] = c => DeleteMany("RequestC", c.Body["requestc_id"], c),
                ["OfferWWasRead"] = c => WasReadMap("OfferW", c.Body["offersw_read"], c),
                ["OfferCWasRead"] = c => WasReadMap("OfferC", c.Body["offersc_read"], c),
                ["RequestWWasRead"] = c => WasReadMap("RequestW", c.Body["requestsw_read"], c),
                ["RequestCWasRead"] = c => WasReadMap("RequestC", c.Body["requestsc_read"], c),
                ["FavoriteCreate"] = FavoriteCreate,
                ["FavoriteDelete"] = FavoriteDelete,
                ["UserRegister"] = UserRegister,
                ["UserUpdate"] = UserUpdate,
                ["UserDelete"] = UserDelete,
                ["MarginUpdate"] = MarginUpdate,
                ["OrderCreate"] = c => { RequireAdmin(c); return AdminCreate("Order", c.Body["order"] as JObject, c); },
                ["OrderUpdate"] = c => UpdateObject("Order", c.Body["order"] as JObject, c),
                ["OrderDelete"] = c => DeleteMany("Order", c.Body["Order_id"], c),
                ["LoadingCreate"] = c => { RequireAdmin(c); return AdminCreate("Loading", c.Body["loading"] as JObject, c); },
                ["LoadingUpdate"] = c => UpdateObject("Loading", c.Body["loading"] as JObject, c),
                ["LoadingDelete"] = c => DeleteMany("Loading", c.Body["Loading_id"], c),
                ["ChatDelete"] = c => DeleteMany("Chat", c.Body["chat_id"], c),
                ["ChatAttachmentUpdate"] = c => UpdateObject("ChatAttachment", c.Body["chatattachment"] as JObject, c),
                ["ChatAttachmentDelete"] = c => DeleteMany("ChatAttachment", c.Body["chatattachment_id"], c),
                ["UserNotificationSettingsWrite"] = UserNotificationSettingsWrite,
                ["UserNotificationSettingsOVWrite"] = c => WriteOvRows(c.Body["usernotificationsettingsov"], c),
                ["UserNotificationSettingsOVDelete"] = c => DeleteMany("UserNotificationSettingsOV", c.Body["usernotificationsettingsov_id"], c),
                ["NewslettersList"] = NewslettersList,
                ["ChatAttachmentUpload"] = ChatAttachmentUpload,
                ["NewsletterCreate"] = NewsletterCreate,
                ["CockpitData"] = c => Ok(new JObject { ["rows"] = Chart.ToJson(Chart.Compute(store, c.Body)) }),
            };
        }

        // ================================================================ dispatch

        public HttpResponse Api(string name, HttpRequest req)
        {
            bool encrypted = req.Query.ContainsKey("sifra") && Encrypted.Contains(name);
            bool rawBody = name == "ChatAttachmentUpload" || name == "NewsletterCreate";
            JObject reply;
            lock (store.Lock)
            {
                try
                {
                    var call = new Call { Req = req, User = SessionUser(req) };
                    if (!rawBody)
                    {
                        string text = Encoding.UTF8.GetString(req.Body).Trim();
                        if (encrypted && text.Length < 24) throw new ApiError(ErrBadRequest, "the encrypted body is empty or too short");
                        if (encrypted) text = new ServerIO.EncDec().Dec(text, false, name, Encrypted);
                        if (text.Length > 0) call.Body = Store.ParseJson(text) as JObject ?? throw new ApiError(ErrBadRequest, "the body is not a JSON object");
                    }
                    if (name == "CockpitImage")
                        return new HttpResponse { ContentType = "image/png", Body = Chart.Png(Chart.Compute(store, call.Body), call.Body) };
                    reply = handlers.TryGetValue(name, out var h) ? h(call) : throw new ApiError(ErrBadRequest, name + " is not served by this stub");
                }
                catch (ApiError e) { reply = Fail(e.Code, e.Message); }
                catch (JsonException e) { reply = Fail(ErrBadRequest, "malformed JSON: " + e.Message); }
                catch (FormatException) { reply = Fail(ErrBadRequest, "the encrypted body is not valid Base64"); }
                catch (CryptographicException) { reply = Fail(ErrBadRequest, "the body cannot be decrypted"); }
                catch (Exception e) when (!(e is OutOfMemoryException))
                {
                    Console.Error.WriteLine(name + ": " + e);
                    reply = Fail(ErrServer, "server error: " + e.Message);
                }
                store.SaveIfDirty();
            }
            string json = reply.ToString(Formatting.None);
            if (encrypted) json = new ServerIO.EncDec().Enc(json, false, name, Encrypted);
            return HttpResponse.Text(json);
        }

        private JObject SessionUser(HttpRequest req)
        {
            if (req.Query.TryGetValue("session_id", out string sid) && !string.IsNullOrEmpty(sid) && store.Sessions.TryGetValue(sid, out int uid))
                return store.Find("User", uid);
            return null;
        }

        // ================================================================ helpers

        public static bool Bool(JToken t)
        {
            if (t == null) return false;
            switch (t.Type)
            {
                case JTokenType.Boolean: return (bool)t;
                case JTokenType.Integer: return (long)t != 0;
                case JTokenType.Float: return (double)t != 0;
                case JTokenType.String: return (string)t == "1" || string.Equals((string)t, "true", StringComparison.OrdinalIgnoreCase);
                default: return false;
            }
        }

        public static int Int(JToken t)
        {
            if (t == null || t.Type == JTokenType.Null) return 0;
            if (t.Type == JTokenType.Integer || t.Type == JTokenType.Float) return (int)(double)t;
            return int.TryParse((string)t, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : 0;
        }

        private static int? IntOrNull(JToken t) => t == null || t.Type == JTokenType.Null ? (int?)null : Int(t);

        private static List<int> Ids(JToken t) =>
            t is JArray a ? a.Select(Int).ToList() : t == null || t.Type == JTokenType.Null ? new List<int>() : new List<int> { Int(t) };

        private static bool IsUnsetDate(JToken t) =>
            t == null || t.Type == JTokenType.Null || ((string)t ?? "").StartsWith("0001-01-01", StringComparison.Ordinal) || (string)t == "";

        private static JObject Ok(JObject extra = null)
        {
            var o = new JObject { ["result"] = true };
            if (extra != null) foreach (var p in extra.Properties()) o[p.Name] = p.Value;
            return o;
        }

        private static JObject Fail(int code, string message) =>
            new JObject { ["result"] = false, ["error_code"] = code, ["error_message"] = message };

        private static JObject Bager(JObject changed, IEnumerable<int> deleted = null, string utc = null)
        {
            var o = Ok(new JObject { ["changed"] = changed ?? new JObject(), ["deleted"] = new JArray((deleted ?? new int[0]).Cast<object>().ToArray()) });
            if (utc != null) o["utc"] = utc;
            o["read_state"] = new JObject();
            return o;
        }

        private static void RequireUser(Call c)
        {
            if (c.User == null) throw new ApiError(ErrSession, "session expired or unknown, please log in");
        }

        private static void RequireAdmin(Call c)
        {
            RequireUser(c);
            if (!c.Admin) throw new ApiError(ErrNotAllowed, "only the administrator may do this");
        }

        // Class names: case-insensitive, InquiryW/InquiryC are the wire names of RequestW/RequestC.
        private static string Canon(string trieda)
        {
            string t = (trieda ?? "").Trim();
            if (t.Equals("InquiryW", StringComparison.OrdinalIgnoreCase)) return "RequestW";
            if (t.Equals("InquiryC", StringComparison.OrdinalIgnoreCase)) return "RequestC";
            return Known.FirstOrDefault(k => k.Equals(t, StringComparison.OrdinalIgnoreCase))
                   ?? throw new ApiError(ErrBadRequest, "unknown class '" + trieda + "'");
        }

        // The object as the caller gets it: own id, `my` per caller, never a password.
        private JObject Out(string cls, JObject obj, Call c)
        {
            var o = (JObject)obj.DeepClone();
            if (Market.Contains(cls) || Transport.Contains(cls)) o["my"] = c.User != null && Int(o["id_user"]) == c.Me;
            if (cls == "User") o.Remove("password");
            return o;
        }

        private JObject One(string cls, JObject obj, Call c) => new JObject { [(string)obj["id"]] = Out(cls, obj, c) };

        private JObject Require(string cls, int id) =>
            store.Find(cls, id) ?? throw new ApiError(ErrNotFound, cls + " " + id + " does not exist");

        private static int ChatType(string cls) => cls.EndsWith("W") ? 1 : cls.EndsWith("C") ? 2 : 3;

        private static bool InChat(JObject chat, int uid) => Int(chat["id_client"]) == uid || Int(chat["id_client_question"]) == uid;

        // ================================================================ visibility and rights

        private bool Visible(string cls, JObject o, Call c)
        {
            if (cls == "OfferW" || cls == "OfferC")
            {
                bool open = Bool(o["active"]) && Bool(o["is_public"]);
                if (c.User == null) return open;
                if (c.Admin || open || Int(o["id_user"]) == c.Me) return true;
                string requests = cls == "OfferW" ? "RequestW" : "RequestC";
                int? inquiry = IntOrNull(o["id_inquiry"]);
                if (Bool(o["active"]) && inquiry != null && store.All(requests).Any(r => Int(r["id"]) == inquiry && Int(r["id_user"]) == c.Me && Bool(r["active"])))
                    return true;
                return HasMyChat(ChatType(cls), "id_offer", Int(o["id"]), c);
            }
            if (cls == "RequestW" || cls == "RequestC")
            {
                bool open = Bool(o["active"]) && Bool(o["is_public"]);
                if (c.User == null) return open;
                if (c.Admin || open || Int(o["id_user"]) == c.Me) return true;
                string offers = cls == "RequestW" ? "OfferW" : "OfferC";
                int id = Int(o["id"]);
                if (store.All(offers).Any(f => IntOrNull(f["id_inquiry"]) == id && Int(f["id_user"]) == c.Me)) return true;
                return HasMyChat(ChatType(cls), "id_request", id, c);
            }
            if (c.User == null) return false;
            switch (cls)
            {
                case "OfferT":
                case "InquiryT": return true;
                case "ReadState":
                case "UserNotificationSettings": return c.Admin || Int(o["id_user"]) == c.Me;
                case "FavoriteState":
                case "UserSettings": return Int(o["id_user"]) == c.Me;
                case "UserNotificationSettingsOV":
                    JObject head = store.Find("UserNotificationSettings", Int(o["id_user_notification_settings"]));
                    return head != null && Visible("UserNotificationSettings", head, c);
                case "Chat": return c.Admin || InChat(o, c.Me);
                case "ChatMessage":
                case "ChatAttachment":
                    JObject chat = store.Find("Chat", Int(o["id_chat"]));
                    return chat != null && Visible("Chat", chat, c);
                case "User": return c.Admin || Int(o["id"]) == c.Me;
                default: return c.Admin; // Margin, Order, Loading
            }
        }

        private bool HasMyChat(int type, string field, int id, Call c) =>
            store.All("Chat").Any(ch => Int(ch["type"]) == type && IntOrNull(ch[field]) == id && InChat(ch, c.Me));

        // May the caller change or delete this object? Its owner and the administrator may.
        private bool CanEdit(string cls, JObject o, Call c)
        {
            if (c.User == null) return false;
            if (c.Admin) return true;
            switch (cls)
            {
                case "User": return Int(o["id"]) == c.Me;
                case "Chat": return InChat(o, c.Me);
                case "ChatMessage":
                case "ChatAttachment":
                    JObject chat = store.Find("Chat", Int(o["id_chat"]));
                    return chat != null && InChat(chat, c.Me);
                case "UserNotificationSettingsOV":
                    JObject head = store.Find("UserNotificationSettings", Int(o["id_user_notification_settings"]));
                    return head != null && Int(head["id_user"]) == c.Me;
                case "Margin":
                case "Order":
                case "Loading": return false;
                default: return Int(o["id_user"]) == c.Me;
            }
        }

        // ================================================================ sync

        private static readonly string[] UserSpecific =
        {
            "ReadState", "FavoriteState", "Chat", "ChatMessage", "ChatAttachment", "UserNotificationSettings",
            "UserNotificationSettingsOV", "OfferT", "InquiryT", "User", "Margin", "Order", "Loading", "UserSettings"
        };

        // Without utc: everything the caller may see. With utc: what changed since then; objects
        // that changed but are not (or no longer) visible go out as deleted, with the deleted ones.
        private JObject Sync(string cls, Call c)
        {
            string utc = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture); // taken before querying
            DateTime? since = null;
            if (c.Req.Query.TryGetValue("utc", out string u) && !string.IsNullOrWhiteSpace(u))
            {
                string s = u.Trim().Replace('+', ' ');
                if (DateTime.TryParseExact(s, new[] { "yyyy-MM-dd HH:mm:ssZ", "yyyy-MM-ddTHH:mm:ssZ", "yyyy-MM-dd HH:mm:ss" }, CultureInfo.InvariantCulture,
                        DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out DateTime t)
                    || DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out t))
                    since = t;
            }
            var changed = new JObject();
            var deleted = new List<int>();
            if (c.User == null && UserSpecific.Contains(cls)) return Bager(changed, deleted, utc);

            foreach (var kv in store.ChangedSince(cls, since))
            {
                if (Visible(cls, kv.Value.Obj, c)) changed[kv.Key.ToString()] = Out(cls, kv.Value.Obj, c);
                else if (since != null && cls != "FavoriteState") deleted.Add(kv.Key); // others' marks are in no local table
            }
            if (since != null) deleted.AddRange(store.DeletedSince(cls, since.Value));
            return Bager(changed, deleted.Distinct(), utc);
        }

        // ================================================================ start-up, login, code lists

        private JObject Identify(Call c)
        {
            var inst = new JObject
            {
                ["client_type"] = c.Body["client_type"], ["version_major"] = c.Body["version_major"],
                ["version_minor"] = c.Body["version_minor"], ["version_bugfix"] = c.Body["version_bugfix"],
                ["version_build"] = c.Body["version_build"], ["os"] = c.Body["os"],
                ["identify_text"] = c.Body["identify_text"], ["created"] = Store.Now()
            };
            int id = store.Add("Installation", inst);
            return Ok(new JObject { ["compatible"] = 1, ["message"] = "", ["id_installation"] = id });
        }

        private JObject AuthLogin(Call c)
        {
            JObject user = store.UserByEmail((string)c.Body["email"]);
            if (user == null || (string)user["password"] != (string)c.Body["password"])
                throw new ApiError(ErrLogin, "wrong e-mail or password");
            if (!Bool(user["active"]))
                throw new ApiError(ErrNotApproved, "your registration awaits the administrator's approval");
            if (IsUnsetDate(user["first_login"]))
            {
                user["first_login"] = Store.Now();
                store.Touch("User", Int(user["id"]));
            }
            string sid = store.NewSession(Int(user["id"]));
            var me = new Call { Req = c.Req, User = user };
            return Ok(new JObject { ["session_id"] = sid, ["user"] = Out("User", user, me) });
        }

        private JObject PredefinedList(Call c) => Ok((JObject)store.Predefined.DeepClone());

        // ================================================================ users

        private JObject UserRegister(Call c)
        {
            var user = (c.Body["user"] as JObject)?.DeepClone() as JObject ?? throw new ApiError(ErrBadRequest, "user is missing");
            string email = ((string)user["email"] ?? "").Trim();
            if (email.Length < 3 || !email.Contains("@")) throw new ApiError(ErrBadRequest, "a valid e-mail is required");
            if (string.IsNullOrEmpty((string)user["password"])) throw new ApiError(ErrBadRequest, "a password is required");
            if (store.UserByEmail(email) != null) throw new ApiError(ErrDuplicate, "this e-mail is already registered");
            user.Remove("id");
            user["email"] = email;
            foreach (string f in new[] { "company_name", "contact_name", "phone" })
                if (user[f] == null || user[f].Type == JTokenType.Null) user[f] = "";
            user["active"] = false; // waits for the administrator's approval
            user["admin"] = false;
            user["is_hidden"] = false;
            user["verification_code"] = null;
            user["first_login"] = "0001-01-01T00:00:00";
            user["created"] = user["updated"] = Store.Now();
            store.Add("User", user);
            return Bager(One("User", user, c));
        }

        private JObject UserUpdate(Call c)
        {
            RequireUser(c);
            var sent = c.Body["user"] as JObject ?? throw new ApiError(ErrBadRequest, "user is missing");
            int id = Int(sent["id"]) == 0 ? c.Me : Int(sent["id"]);
            if (id != c.Me && !c.Admin) throw new ApiError(ErrNotAllowed, "you may only edit your own profile");
            JObject user = Require("User", id);

            string password = (string)sent["password"];
            if (!string.IsNullOrEmpty(password) && password != (string)user["password"])
            {
                bool adminForOther = c.Admin && id != c.Me;
                if (!adminForOther && (string)c.Body["old_password"] != (string)user["password"])
                    throw new ApiError(ErrPassword, "the old password does not match");
                user["password"] = password;
            }
            string email = ((string)sent["email"] ?? "").Trim();
            if (email.Length > 0 && !email.Equals((string)user["email"], StringComparison.OrdinalIgnoreCase))
            {
                if (store.UserByEmail(email) != null) throw new ApiError(ErrDuplicate, "this e-mail is already registered");
                user["email"] = email;
            }
            var skip = new List<string>(ServerOwned) { "password", "email", "first_login" };
            if (!c.Admin) skip.AddRange(new[] { "admin", "active", "is_hidden", "verification_code" });
            Merge(user, sent, skip);
            user["updated"] = Store.Now();
            store.Touch("User", id);
            return Bager(One("User", user, c));
        }

        private JObject UserDelete(Call c)
        {
            RequireAdmin(c);
            var deleted = new List<int>();
            foreach (int id in Ids(c.Body["user_id"]).Where(i => i != c.Me))
                if (store.Delete("User", id))
                {
                    foreach (string sid in store.Sessions.Where(s => s.Value == id).Select(s => s.Key).ToList()) store.Sessions.Remove(sid);
                    deleted.Add(id);
                }
            return Bager(null, deleted);
        }

        private JObject SettingsFor(int uid)
        {
            JObject s = store.All("UserSettings").FirstOrDefault(x => Int(x["id_user"]) == uid);
            if (s != null) return (JObject)s.DeepClone();
            JObject user = store.Find("User", uid);
            return new JObject
            {
                ["id"] = 0, ["por"] = 0, ["id_user"] = uid,
                ["notifications_enabled"] = user == null || Bool(user["notifications_enabled"]),
                ["send_notifications_to_email"] = true,
                ["send_notifications_to_chat"] = true
            };
        }

        // ================================================================ generic objects

        private static void Merge(JObject target, JObject sent, IEnumerable<string> skip)
        {
            var skipSet = new HashSet<string>(skip, StringComparer.OrdinalIgnoreCase);
            foreach (JProperty p in sent.Properties())
                if (!skipSet.Contains(p.Name)) target[p.Name] = p.Value.DeepClone();
        }

        private JObject ObjectCreate(Call c)
        {
            RequireUser(c);
            string cls = Canon((string)c.Body["trieda"]);
            var sent = c.Body["objekt"] as JObject ?? throw new ApiError(ErrBadRequest, "objekt is missing");
            if (Market.Contains(cls)) return CreateMarket(cls, sent, c);
            var obj = (JObject)sent.DeepClone();
            obj.Remove("id");
            obj.Remove("my");
            switch (cls)
            {
                case "OfferT":
                case "InquiryT":
                    obj["id_user"] = c.Me;
                    if (IsUnsetDate(obj["created"])) obj["created"] = Store.Now();
                    if (cls == "InquiryT" && IsUnsetDate(obj["requested_loading"]))
                        obj["requested_loading"] = DateTime.Today.AddDays(10).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
                    foreach (string f in new[] { "source_region", "source_city", "source_zip", "destination_region", "destination_city", "destination_zip" })
                        if (obj[f] == null || obj[f].Type == JTokenType.Null) obj[f] = "";
                    store.Add(cls, obj);
                    break;
                case "Chat":
                    return CreateChat(obj, c);
                case "ChatMessage":
                case "ChatAttachment":
                    JObject chat = Require("Chat", Int(obj["id_chat"]));
                    if (!Visible("Chat", chat, c)) throw new ApiError(ErrNotAllowed, "this is not your chat");
                    string now = Store.Now();
                    obj["sent"] = now;
                    if (cls == "ChatAttachment" && obj["file_size"] == null) obj["file_size"] = 0;
                    store.Add(cls, obj);
                    chat[Bool(obj["to_admin"]) ? "client_sent_last_message" : "admin_sent_last_message"] = now;
                    store.Touch("Chat", Int(chat["id"]));
                    break;
                default:
                    throw new ApiError(ErrBadRequest, "ObjectCreate does not create " + cls);
            }
            return Bager(One(cls, obj, c));
        }

        private JObject CreateChat(JObject chat, Call c)
        {
            if (!c.Admin && Int(chat["id_client"]) != c.Me && Int(chat["id_client_question"]) != c.Me)
                throw new ApiError(ErrNotAllowed, "you may only open chats you take part in");
            string[] key = { "type", "id_client", "id_offer", "id_request", "id_client_question" };
            JObject existing = store.All("Chat").FirstOrDefault(x =>
                key.All(k => IntOrNull(x[k]) == IntOrNull(chat[k])) && Bool(x["two_chat"]) == Bool(chat["two_chat"]));
            if (existing != null)
            {
                // The same conversation already exists: hand it back instead of a duplicate.
                existing[Int(existing["id_client"]) == c.Me ? "client_was_read" : "admin_was_read"] = Store.Now();
                store.Touch("Chat", Int(existing["id"]));
                return Bager(One("Chat", existing, c));
            }
            if (chat["chat_closed"] == null) chat["chat_closed"] = false;
            chat["client_sent_last_message"] = null;
            chat["admin_sent_last_message"] = null;
            store.Add("Chat", chat);
            // A chat makes the offer/inquiry it is about visible to both sides: resend those.
            int type = Int(chat["type"]);
            string offers = type == 1 ? "OfferW" : type == 2 ? "OfferC" : "OfferT";
            string requests = type == 1 ? "RequestW" : type == 2 ? "RequestC" : "InquiryT";
            if (type > 0)
            {
                if (IntOrNull(chat["id_offer"]) is int o) store.Touch(offers, o);
                if (IntOrNull(chat["id_request"]) is int r) store.Touch(requests, r);
            }
            return Bager(One("Chat", chat, c));
        }

        // OfferWCreate, OfferCCreate, RequestWCreate, RequestCCreate (and ObjectCreate of them).
        private JObject CreateMarket(string cls, JObject sent, Call c)
        {
            RequireUser(c);
            if (sent == null) throw new ApiError(ErrBadRequest, "the object is missing");
            var obj = (JObject)sent.DeepClone();
            obj.Remove("id");
            string now = Store.Now();
            obj["id_user"] = c.Me;
            obj["active"] = true;
            obj["created"] = obj["updated"] = obj["exclamation_updated"] = now;
            if (obj["is_public"] == null) obj["is_public"] = true;
            if (obj["is_hidden"] == null) obj["is_hidden"] = false;
            if (obj["admin_action"] == null) obj["admin_action"] = false;
            if (obj["requested_correction"] == null) obj["requested_correction"] = null;
            if (cls.StartsWith("Offer") && obj["id_inquiry"] == null) obj["id_inquiry"] = null;
            if (IsUnsetDate(obj["valid_until"]))
                obj["valid_until"] = DateTime.Today.AddDays(30).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            store.Add(cls, obj);
            // An offer answering an inquiry makes that inquiry visible to the offer's owner.
            if (cls.StartsWith("Offer") && IntOrNull(obj["id_inquiry"]) is int inquiry)
                store.Touch(cls == "OfferW" ? "RequestW" : "RequestC", inquiry);
            return Bager(One(cls, obj, c));
        }

        private JObject AdminCreate(string cls, JObject sent, Call c)
        {
            var obj = (JObject)(sent ?? throw new ApiError(ErrBadRequest, "the object is missing")).DeepClone();
            obj.Remove("id");
            if (cls == "Order" && obj["order_closed"] == null) obj["order_closed"] = false;
            if (cls == "Loading" && IsUnsetDate(obj["created"])) obj["created"] = Store.Now();
            store.Add(cls, obj);
            return Bager(One(cls, obj, c));
        }

        private JObject ObjectUpdate(Call c)
        {
            string cls = Canon((string)c.Body["trieda"]);
            return UpdateObject(cls, c.Body["objekt"] as JObject, c);
        }

        private JObject UpdateObject(string cls, JObject sent, Call c)
        {
            RequireUser(c);
            if (sent == null) throw new ApiError(ErrBadRequest, "the object is missing");
            int id = Int(sent["id"]);
            JObject obj = Require(cls, id);
            if (!CanEdit(cls, obj, c)) throw new ApiError(ErrNotAllowed, "you may not change this " + cls);

            var skip = new List<string>(ServerOwned);
            if (cls == "User")
            {
                skip.AddRange(new[] { "email", "first_login" });
                if (string.IsNullOrEmpty((string)sent["password"])) skip.Add("password");
                if (!c.Admin) skip.AddRange(new[] { "admin", "active", "is_hidden", "verification_code" });
            }
            if (cls == "Chat") skip.AddRange(new[] { "type", "id_client", "id_client_question" });
            if (cls == "ChatMessage" || cls == "ChatAttachment") skip.Add("id_chat");

            bool wasPublic = Bool(obj["is_public"]);
            Merge(obj, sent, skip);
            if (Market.Contains(cls) || cls == "User") obj["updated"] = Store.Now();
            // Published again: the offer/inquiry counts as new for the others.
            if (Market.Contains(cls) && !wasPublic && Bool(obj["is_public"])) obj["exclamation_updated"] = obj["updated"];
            store.Touch(cls, id);
            return Bager(One(cls, obj, c));
        }

        private JObject DeleteMany(string cls, JToken ids, Call c)
        {
            RequireUser(c);
            var deleted = new List<int>();
            foreach (int id in Ids(ids).Where(i => i > 0))
            {
                JObject obj = store.Find(cls, id);
                if (obj == null || !CanEdit(cls, obj, c)) continue;
                DeleteCascade(cls, id);
                deleted.Add(id);
            }
            return Bager(null, deleted);
        }

        private void DeleteCascade(string cls, int id)
        {
            store.Delete(cls, id);
            switch (cls)
            {
                case "Chat":
                    foreach (int m in store.All("ChatMessage").Where(x => Int(x["id_chat"]) == id).Select(x => Int(x["id"])).ToList()) store.Delete("ChatMessage", m);
                    foreach (int a in store.All("ChatAttachment").Where(x => Int(x["id_chat"]) == id).Select(x => Int(x["id"])).ToList()) DeleteCascade("ChatAttachment", a);
                    break;
                case "ChatAttachment":
                    string file = Path.Combine(store.AttachmentDir, id.ToString());
                    if (File.Exists(file)) File.Delete(file);
                    break;
                case "UserNotificationSettings":
                    foreach (int r in store.All("UserNotificationSettingsOV").Where(x => Int(x["id_user_notification_settings"]) == id).Select(x => Int(x["id"])).ToList())
                        store.Delete("UserNotificationSettingsOV", r);
                    break;
                case "Order":
                    foreach (int l in store.All("Loading").Where(x => Int(x["id_order"]) == id).Select(x => Int(x["id"])).ToList()) store.Delete("Loading", l);
                    break;
            }
        }

        private JObject CanUpdate(Call c)
        {
            RequireUser(c);
            string cls = Canon((string)c.Body["class_name"]);
            JObject obj = store.Find(cls, Int(c.Body["id_object"]));
            return Ok(new JObject { ["can_update"] = obj != null && CanEdit(cls, obj, c) });
        }

        private JObject ObjectCanUpdate(Call c)
        {
            RequireUser(c);
            string cls = Canon((string)c.Body["trieda"]);
            JObject obj = store.Find(cls, Int(c.Body["object_id"]));
            JObject reply = Bager(obj != null && Visible(cls, obj, c) ? One(cls, obj, c) : null);
            reply["can_update"] = obj != null && CanEdit(cls, obj, c);
            return reply;
        }

        // ================================================================ read marks, favourites

        private string StampRead(string cls, int id, int uid)
        {
            int type = cls.EndsWith("W") ? 1 : 2;
            bool offer = cls.StartsWith("Offer");
            string now = Store.Now();
            JObject rs = store.All("ReadState").FirstOrDefault(x =>
                Int(x["id_user"]) == uid && Int(x["type"]) == type && Bool(x["offer"]) == offer && Int(x["id_objekt"]) == id);
            if (rs == null) store.Add("ReadState", new JObject { ["id_user"] = uid, ["type"] = type, ["offer"] = offer, ["id_objekt"] = id, ["was_read"] = now });
            else { rs["was_read"] = now; store.Touch("ReadState", Int(rs["id"])); }
            return now;
        }

        private JObject ObjectWasRead(Call c)
        {
            RequireUser(c);
            string cls = Canon((string)c.Body["trieda"]);
            if (!Market.Contains(cls)) throw new ApiError(ErrBadRequest, "read marks are kept for OfferW, OfferC, RequestW and RequestC only");
            string now = Store.Now();
            foreach (int id in Ids(c.Body["objekt"])) now = StampRead(cls, id, c.Me);
            return Ok(new JObject { ["was_read"] = now });
        }

        // {"<id>": WasRead}: the keys are the ids read; the server stamps its own time.
        private JObject WasReadMap(string cls, JToken map, Call c)
        {
            RequireUser(c);
            if (map is JObject o) foreach (JProperty p in o.Properties()) StampRead(cls, Int(p.Name), c.Me);
            return Bager(null);
        }

        private JObject ChatWasRead(Call c)
        {
            RequireUser(c);
            var changed = new JObject();
            foreach (int id in Ids(c.Body["objekt"]))
            {
                JObject chat = store.Find("Chat", id);
                if (chat == null || !Visible("Chat", chat, c)) continue;
                // The chat's id_client is the "client" side; the administrator or the questioned
                // party (id_client_question) is the other side.
                chat[Int(chat["id_client"]) == c.Me ? "client_was_read" : "admin_was_read"] = Store.Now();
                store.Touch("Chat", id);
                changed[id.ToString()] = Out("Chat", chat, c);
            }
            return Bager(changed);
        }

        private JObject SetFavorite(int type, int idObjekt, bool favorite, int uid)
        {
            JObject fs = store.All("FavoriteState").FirstOrDefault(x => Int(x["id_user"]) == uid && Int(x["type"]) == type && Int(x["id_objekt"]) == idObjekt);
            if (fs == null) store.Add("FavoriteState", fs = new JObject { ["id_user"] = uid, ["type"] = type, ["id_objekt"] = idObjekt, ["favorite"] = favorite });
            else { fs["favorite"] = favorite; store.Touch("FavoriteState", Int(fs["id"])); }
            return fs;
        }

        private JObject FavoriteCreate(Call c)
        {
            RequireUser(c);
            int id = Int(c.Body["favorite"]?["id_offer_wine"]);
            if (id <= 0) throw new ApiError(ErrBadRequest, "favorite.id_offer_wine is missing");
            SetFavorite(1, id, true, c.Me);
            return Bager(null);
        }

        private JObject FavoriteDelete(Call c)
        {
            RequireUser(c);
            // Kept as favorite=false (not removed), so the sync clears the client's mark.
            foreach (int id in Ids(c.Body["id_offer_wine"])) SetFavorite(1, id, false, c.Me);
            return Bager(null);
        }

        // ================================================================ settings

        private int TargetUser(Call c)
        {
            int target = Int(c.Body["id_user"]);
            if (target == 0) target = c.Me;
            if (target != c.Me && !c.Admin) throw new ApiError(ErrNotAllowed, "you may only change your own settings");
            return target;
        }

        private JObject ObjectRead(Call c)
        {
            RequireUser(c);
            string cls = Canon((string)c.Body["trieda"]);
            if (cls != "UserSettings") throw new ApiError(ErrBadRequest, "ObjectRead serves UserSettings only");
            return Ok(new JObject { ["objekt"] = SettingsFor(TargetUser(c)) });
        }

        private JObject ObjectWrite(Call c)
        {
            RequireUser(c);
            string cls = Canon((string)c.Body["trieda"]);
            var sent = c.Body["objekt"] as JObject;
            switch (cls)
            {
                case "UserSettings":
                {
                    if (sent == null) throw new ApiError(ErrBadRequest, "objekt is missing");
                    int target = TargetUser(c);
                    JObject s = store.All("UserSettings").FirstOrDefault(x => Int(x["id_user"]) == target);
                    if (s == null) store.Add("UserSettings", s = new JObject { ["por"] = 0, ["id_user"] = target });
                    else store.Touch("UserSettings", Int(s["id"]));
                    foreach (string f in new[] { "notifications_enabled", "send_notifications_to_email", "send_notifications_to_chat" })
                        s[f] = Bool(sent[f]);
                    JObject user = store.Find("User", target);
                    if (user != null)
                    {
                        user["notifications_enabled"] = s["notifications_enabled"];
                        store.Touch("User", target);
                    }
                    return Ok();
                }
                case "UserNotificationSettings":
                    if (sent == null) throw new ApiError(ErrBadRequest, "objekt is missing");
                    return Bager(One(cls, UpsertHead(sent, TargetUser(c)), c));
                case "UserNotificationSettingsOV":
                    TargetUser(c);
                    return WriteOvRows(c.Body["objekty"] is JArray rows ? rows : new JArray(sent), c);
                case "FavoriteState":
                    if (sent == null) throw new ApiError(ErrBadRequest, "objekt is missing");
                    JObject fs = SetFavorite(Int(sent["type"]) == 0 ? 1 : Int(sent["type"]), Int(sent["id_objekt"]), Bool(sent["favorite"]), c.Me);
                    return Bager(One(cls, fs, c));
                default:
                    throw new ApiError(ErrBadRequest, "ObjectWrite does not write " + cls);
            }
        }

        private static readonly string[] HeadKey = { "buyer", "wine", "concentrate", "white", "red", "rose", "generic", "varietal" };

        // A notification-settings head is one per user and filter combination.
        private JObject UpsertHead(JObject sent, int uid)
        {
            JObject head = store.All("UserNotificationSettings").FirstOrDefault(x =>
                Int(x["id_user"]) == uid && HeadKey.All(k => Bool(x[k]) == Bool(sent[k])));
            if (head == null)
            {
                head = (JObject)sent.DeepClone();
                head.Remove("id");
                head["id_user"] = uid;
                store.Add("UserNotificationSettings", head);
            }
            else
            {
                Merge(head, sent, new List<string>(ServerOwned).Concat(HeadKey));
                store.Touch("UserNotificationSettings", Int(head["id"]));
            }
            return head;
        }

        private JObject UserNotificationSettingsWrite(Call c)
        {
            RequireUser(c);
            var sent = c.Body["usernotificationsettings"] as JObject ?? throw new ApiError(ErrBadRequest, "usernotificationsettings is missing");
            int uid = Int(sent["id_user"]) == 0 ? c.Me : Int(sent["id_user"]);
            if (uid != c.Me && !c.Admin) throw new ApiError(ErrNotAllowed, "you may only change your own settings");
            return Bager(One("UserNotificationSettings", UpsertHead(sent, uid), c));
        }

        // OV rows are one per head, origin and variety.
        private JObject WriteOvRows(JToken rows, Call c)
        {
            RequireUser(c);
            var changed = new JObject();
            foreach (JObject row in (rows as JArray ?? new JArray()).OfType<JObject>())
            {
                int headId = Int(row["id_user_notification_settings"]);
                JObject head = Require("UserNotificationSettings", headId);
                if (!CanEdit("UserNotificationSettings", head, c)) throw new ApiError(ErrNotAllowed, "these are not your settings");
                JObject ov = store.All("UserNotificationSettingsOV").FirstOrDefault(x =>
                    Int(x["id_user_notification_settings"]) == headId && Int(x["id_origin"]) == Int(row["id_origin"]) && Int(x["id_variety"]) == Int(row["id_variety"]));
                if (ov == null)
                {
                    ov = (JObject)row.DeepClone();
                    ov.Remove("id");
                    store.Add("UserNotificationSettingsOV", ov);
                }
                else
                {
                    Merge(ov, row, ServerOwned);
                    store.Touch("UserNotificationSettingsOV", Int(ov["id"]));
                }
                changed[(string)ov["id"]] = Out("UserNotificationSettingsOV", ov, c);
            }
            return Bager(changed);
        }

        // ================================================================ admin

        private JObject MarginUpdate(Call c)
        {
            RequireAdmin(c);
            var sent = c.Body["margin"] as JObject ?? throw new ApiError(ErrBadRequest, "margin is missing");
            JObject m = store.Find("Margin", Int(sent["id"])) ?? store.All("Margin").FirstOrDefault(x =>
                Int(x["id_origin"]) == Int(sent["id_origin"]) && Int(x["id_quantity_range"]) == Int(sent["id_quantity_range"]) &&
                Int(x["id_price_range"]) == Int(sent["id_price_range"]));
            if (m == null)
            {
                m = (JObject)sent.DeepClone();
                m.Remove("id");
                store.Add("Margin", m);
            }
            else
            {
                Merge(m, sent, ServerOwned);
                store.Touch("Margin", Int(m["id"]));
            }
            return Bager(One("Margin", m, c));
        }

        // ================================================================ files

        private JObject NewslettersList(Call c)
        {
            var list = new JObject();
            foreach (string f in Directory.GetFiles(store.NewsletterDir).OrderBy(f => f))
                list[Path.GetFileName(f)] = (int)(File.GetLastWriteTimeUtc(f) - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            return Ok(new JObject { ["newsletter"] = list });
        }

        private JObject ChatAttachmentUpload(Call c)
        {
            RequireUser(c);
            int id = c.Req.Query.TryGetValue("id", out string s) ? Int(s) : 0;
            JObject att = Require("ChatAttachment", id);
            if (!CanEdit("ChatAttachment", att, c)) throw new ApiError(ErrNotAllowed, "this is not your chat");
            File.WriteAllBytes(Path.Combine(store.AttachmentDir, id.ToString()), c.Req.Body);
            att["file_size"] = c.Req.Body.Length;
            store.Touch("ChatAttachment", id);
            return Ok();
        }

        private JObject NewsletterCreate(Call c)
        {
            RequireAdmin(c);
            string name = c.Req.Query.TryGetValue("name", out string n) ? n : "";
            if (!IsPlainFileName(name)) throw new ApiError(ErrBadRequest, "name must be a bare file name");
            File.WriteAllBytes(Path.Combine(store.NewsletterDir, name), c.Req.Body);
            return Ok();
        }

        public static bool IsPlainFileName(string name) =>
            !string.IsNullOrWhiteSpace(name) && name == Path.GetFileName(name) && !name.Contains("..") &&
            name.IndexOfAny(new[] { '/', '\\' }) < 0 && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
    }
}
