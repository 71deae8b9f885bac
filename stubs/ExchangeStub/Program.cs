// Stands in for the exchange's server: a replacement for local runs and tests, not the real server.
// Start-up and routing: the API (<anything>/<Name>.php), the downloads the client fetches from the
// API host (attachment/<id>, newsletter/<file>), download/cities.zip, and the contact page, which
// the client fetches from its fixed external host through this server used as an HTTP proxy.
using System;
using System.Data.SQLite;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace ExchangeStub
{
    public static class Program
    {
        private const string ContactHtml =
            "<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>Contact</title></head>\n<body>\n" +
            "<!-- Stands in for the exchange's server: a replacement for local runs and tests, not the real server. -->\n" +
            "<h1>Contact</h1>\n<p>Bulk wine, grape concentrate and wine transport exchange (local test server).</p>\n" +
            "<p>E-mail: <a href=\"mailto:support@example.com\">support@example.com</a><br>Phone: +421 2 0000 0000</p>\n" +
            "<p>Office hours: Monday to Friday, 8:00 to 16:00 CET.</p>\n</body></html>\n";

        private static Store store;
        private static Handlers handlers;
        private static byte[] citiesZip;

        public static int Main(string[] args)
        {
            string stubsDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));
            int port = 8765;
            string dataDir = Path.Combine(stubsDir, "data");
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[++i]);
                else if (args[i] == "--data") dataDir = Path.GetFullPath(args[++i]);
            }

            store = new Store(dataDir, Path.Combine(stubsDir, "seed.json"));
            handlers = new Handlers(store);
            citiesZip = BuildCities(dataDir, store.Predefined);

            new HttpServer(port, Route).Run(() =>
            {
                Console.WriteLine("listening on 127.0.0.1:" + port);
                Console.Out.Flush();
            });
            return 0;
        }

        private static HttpResponse Route(HttpRequest req)
        {
            string path = req.Path;
            if (path.Equals("/contact.html", StringComparison.OrdinalIgnoreCase))
                return HttpResponse.Text(ContactHtml, "text/html; charset=utf-8");
            if (path.Equals("/download/cities.zip", StringComparison.OrdinalIgnoreCase))
                return new HttpResponse { ContentType = "application/zip", Body = citiesZip };

            string[] seg = path.Trim('/').Split('/');
            string last = seg[seg.Length - 1];
            if (last.EndsWith(".php", StringComparison.OrdinalIgnoreCase))
                return handlers.Api(last.Substring(0, last.Length - 4), req);
            if (seg.Length >= 2 && Handlers.IsPlainFileName(last))
            {
                string dir = seg[seg.Length - 2] == "attachment" ? store.AttachmentDir : seg[seg.Length - 2] == "newsletter" ? store.NewsletterDir : null;
                string file = dir == null ? null : Path.Combine(dir, last);
                if (file != null && File.Exists(file))
                    return new HttpResponse { ContentType = "application/octet-stream", Body = File.ReadAllBytes(file) };
            }
            return HttpResponse.NotFound();
        }

        // cities.db as the client reads it: region(id, id_country, name), city(id_region, id_country,
        // name), no indexes (the client creates IX_1..IX_4 itself after unzipping). Rebuilt at start.
        private static byte[] BuildCities(string dataDir, JObject predefined)
        {
            var regions = new (string Country, string Region, string[] Cities)[]
            {
                ("SK", "Bratislava Region", new[] { "Bratislava", "Pezinok", "Modra" }),
                ("SK", "Nitra Region", new[] { "Nitra", "Komarno" }),
                ("SK", "Trnava Region", new[] { "Trnava", "Skalica" }),
                ("AT", "Lower Austria", new[] { "Krems an der Donau", "Poysdorf" }),
                ("AT", "Burgenland", new[] { "Eisenstadt", "Rust" }),
                ("IT", "Veneto", new[] { "Verona", "Treviso" }),
                ("IT", "Apulia", new[] { "Bari", "Lecce" }),
                ("IT", "Sicily", new[] { "Marsala", "Palermo" }),
                ("ES", "Castilla-La Mancha", new[] { "Valdepenas", "Tomelloso" }),
                ("ES", "La Rioja", new[] { "Logrono", "Haro" }),
                ("FR", "Occitanie", new[] { "Montpellier", "Beziers" }),
                ("FR", "Nouvelle-Aquitaine", new[] { "Bordeaux", "Libourne" }),
            };
            var countries = ((JObject)predefined["_COUNTRY"] ?? new JObject()).Properties()
                .ToDictionary(p => (string)p.Value["country_code"], p => int.Parse(p.Name));

            string db = Path.Combine(dataDir, "cities.db");
            if (File.Exists(db)) File.Delete(db);
            using (var con = new SQLiteConnection("Data Source=" + db))
            {
                con.Open();
                using (var tr = con.BeginTransaction())
                using (var cmd = con.CreateCommand())
                {
                    cmd.Transaction = tr;
                    cmd.CommandText = "CREATE TABLE region(id integer PRIMARY KEY, id_country integer, name text);";
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "CREATE TABLE city(id_region integer, id_country integer, name text);";
                    cmd.ExecuteNonQuery();
                    int regionId = 0;
                    foreach (var r in regions)
                    {
                        if (!countries.TryGetValue(r.Country, out int country)) continue;
                        regionId++;
                        Insert(cmd, "INSERT INTO region(id, id_country, name) VALUES (@a, @b, @c);", regionId, country, r.Region);
                        foreach (string city in r.Cities)
                            Insert(cmd, "INSERT INTO city(id_region, id_country, name) VALUES (@a, @b, @c);", regionId, country, city);
                    }
                    tr.Commit();
                }
            }

            using (var ms = new MemoryStream())
            {
                using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                using (Stream entry = zip.CreateEntry("cities.db").Open())
                {
                    byte[] bytes = File.ReadAllBytes(db);
                    entry.Write(bytes, 0, bytes.Length);
                }
                File.WriteAllBytes(Path.Combine(dataDir, "cities.zip"), ms.ToArray());
                return ms.ToArray();
            }
        }

        private static void Insert(SQLiteCommand cmd, string sql, object a, object b, object c)
        {
            cmd.CommandText = sql;
            cmd.Parameters.Clear();
            cmd.Parameters.AddWithValue("@a", a);
            cmd.Parameters.AddWithValue("@b", b);
            cmd.Parameters.AddWithValue("@c", c);
            cmd.ExecuteNonQuery();
        }
    }
}
