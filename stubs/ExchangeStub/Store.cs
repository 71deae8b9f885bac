// Stands in for the exchange's server: a replacement for local runs and tests, not the real server.
// The store: every object kept generically as a JObject per class, with its change time and a
// log of deleted ids (both drive the incremental sync), plus the sessions and the code lists.
// The whole store is written to <data>/store.json after every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ExchangeStub
{
    public class Entry
    {
        public JObject Obj;
        public DateTime Changed; // UTC; server-side only, never sent
    }

    public class ClassData
    {
        public int NextId = 1;
        public SortedDictionary<int, Entry> Items = new SortedDictionary<int, Entry>();
        public List<KeyValuePair<int, DateTime>> Deleted = new List<KeyValuePair<int, DateTime>>();
    }

    public class Store
    {
        public readonly object Lock = new object();
        public readonly string DataDir;
        public JObject Predefined = new JObject();
        public Dictionary<string, int> Sessions = new Dictionary<string, int>(); // session id -> user id
        private readonly Dictionary<string, ClassData> classes = new Dictionary<string, ClassData>();
        private bool dirty;

        private string StorePath => Path.Combine(DataDir, "store.json");
        public string AttachmentDir => Path.Combine(DataDir, "attachments");
        public string NewsletterDir => Path.Combine(DataDir, "newsletters");

        public Store(string dataDir, string seedPath)
        {
            DataDir = dataDir;
            Directory.CreateDirectory(DataDir);
            Directory.CreateDirectory(AttachmentDir);
            Directory.CreateDirectory(NewsletterDir);
            if (File.Exists(StorePath)) Load(ReadJson(StorePath));
            else LoadSeed(ReadJson(seedPath));
        }

        // ---------------------------------------------------------------- time

        // Server-made timestamps: local time with its offset, so the client converts them to its
        // own local time (it compares them with DateTime.Now).
        public static string Now() => DateTimeOffset.Now.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture);

        public static DateTime? ParseDate(JToken t)
        {
            if (t == null || t.Type == JTokenType.Null) return null;
            if (t.Type == JTokenType.Date) return ((DateTime)t);
            if (DateTimeOffset.TryParse((string)t, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out DateTimeOffset d)) return d.LocalDateTime;
            return null;
        }

        // ---------------------------------------------------------------- objects

        public ClassData Class(string cls)
        {
            if (!classes.TryGetValue(cls, out ClassData c)) classes[cls] = c = new ClassData();
            return c;
        }

        public IEnumerable<JObject> All(string cls) => Class(cls).Items.Values.Select(e => e.Obj);

        public JObject Find(string cls, int id) => Class(cls).Items.TryGetValue(id, out Entry e) ? e.Obj : null;

        public int Add(string cls, JObject obj)
        {
            ClassData c = Class(cls);
            int id = c.NextId++;
            obj["id"] = id;
            c.Items[id] = new Entry { Obj = obj, Changed = DateTime.UtcNow };
            dirty = true;
            return id;
        }

        // Marks an object as changed so the next delta carries it.
        public void Touch(string cls, int id)
        {
            if (Class(cls).Items.TryGetValue(id, out Entry e)) { e.Changed = DateTime.UtcNow; dirty = true; }
        }

        public bool Delete(string cls, int id)
        {
            ClassData c = Class(cls);
            if (!c.Items.Remove(id)) return false;
            c.Deleted.Add(new KeyValuePair<int, DateTime>(id, DateTime.UtcNow));
            dirty = true;
            return true;
        }

        // Objects changed at or after `since` (all when null) and ids deleted at or after it.
        public IEnumerable<KeyValuePair<int, Entry>> ChangedSince(string cls, DateTime? since) =>
            Class(cls).Items.Where(kv => since == null || kv.Value.Changed >= since.Value);

        public IEnumerable<int> DeletedSince(string cls, DateTime since) =>
            Class(cls).Deleted.Where(d => d.Value >= since).Select(d => d.Key).Distinct();

        public JObject UserByEmail(string email) =>
            All("User").FirstOrDefault(u => string.Equals((string)u["email"], email?.Trim(), StringComparison.OrdinalIgnoreCase));

        public string NewSession(int userId)
        {
            byte[] b = new byte[24];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(b);
            string sid = string.Concat(b.Select(x => x.ToString("x2")));
            Sessions[sid] = userId;
            dirty = true;
            return sid;
        }

        public void MarkDirty() => dirty = true;

        // ---------------------------------------------------------------- persistence

        public void SaveIfDirty()
        {
            if (!dirty) return;
            var root = new JObject
            {
                ["predefined"] = Predefined,
                ["sessions"] = JObject.FromObject(Sessions),
            };
            var cls = new JObject();
            foreach (var kv in classes)
            {
                var items = new JObject();
                foreach (var e in kv.Value.Items)
                    items[e.Key.ToString()] = new JObject { ["changed"] = e.Value.Changed.ToString("o"), ["obj"] = e.Value.Obj };
                var deleted = new JArray(kv.Value.Deleted.Select(d => new JObject { ["id"] = d.Key, ["at"] = d.Value.ToString("o") }));
                cls[kv.Key] = new JObject { ["next_id"] = kv.Value.NextId, ["items"] = items, ["deleted"] = deleted };
            }
            root["classes"] = cls;
            string tmp = StorePath + ".tmp";
            File.WriteAllText(tmp, root.ToString(Formatting.Indented));
            if (File.Exists(StorePath)) File.Delete(StorePath);
            File.Move(tmp, StorePath);
            dirty = false;
        }

        private void Load(JObject root)
        {
            Predefined = (JObject)root["predefined"] ?? new JObject();
            foreach (JProperty p in ((JObject)root["sessions"] ?? new JObject()).Properties()) Sessions[p.Name] = (int)p.Value;
            foreach (JProperty p in ((JObject)root["classes"] ?? new JObject()).Properties())
            {
                ClassData c = Class(p.Name);
                c.NextId = (int)p.Value["next_id"];
                foreach (JProperty item in ((JObject)p.Value["items"]).Properties())
                    c.Items[int.Parse(item.Name)] = new Entry { Obj = (JObject)item.Value["obj"], Changed = ParseUtc((string)item.Value["changed"]) };
                foreach (JObject d in (JArray)p.Value["deleted"])
                    c.Deleted.Add(new KeyValuePair<int, DateTime>((int)d["id"], ParseUtc((string)d["at"])));
            }
        }

        private void LoadSeed(JObject seed)
        {
            Predefined = (JObject)seed["predefined"];
            foreach (JObject u in (JArray)seed["users"])
            {
                int id = (int)u["id"];
                Class("User").Items[id] = new Entry { Obj = u, Changed = DateTime.UtcNow };
                Class("User").NextId = Math.Max(Class("User").NextId, id + 1);
            }
            dirty = true;
            SaveIfDirty();
        }

        private static DateTime ParseUtc(string s) =>
            DateTime.Parse(s, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);

        // Dates stay strings exactly as they were sent; only the server's own stamps are parsed.
        public static JObject ReadJson(string path)
        {
            using (var reader = new JsonTextReader(new StreamReader(path)) { DateParseHandling = DateParseHandling.None })
                return JObject.Load(reader);
        }

        public static JToken ParseJson(string text)
        {
            using (var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None })
                return JToken.ReadFrom(reader);
        }
    }
}
