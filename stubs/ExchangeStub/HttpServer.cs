// Stands in for the exchange's server: a replacement for local runs and tests, not the real server.
// A small HTTP/1.1 server on a TcpListener bound to the loopback address only: one request per
// connection, each connection on a thread-pool thread, replies with Content-Length and
// Connection: close. A TLS handshake (the client tries https first) is answered by closing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ExchangeStub
{
    public class HttpRequest
    {
        public string Method;
        public string Path;   // without query, URL-decoded
        public Dictionary<string, string> Query = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public byte[] Body = new byte[0];
    }

    public class HttpResponse
    {
        public int Status = 200;
        public string ContentType = "application/json; charset=utf-8";
        public byte[] Body = new byte[0];

        public static HttpResponse Text(string text, string contentType = "application/json; charset=utf-8") =>
            new HttpResponse { ContentType = contentType, Body = Encoding.UTF8.GetBytes(text) };

        public static HttpResponse NotFound() =>
            new HttpResponse { Status = 404, ContentType = "text/plain; charset=utf-8", Body = Encoding.UTF8.GetBytes("not found") };
    }

    public class HttpServer
    {
        private const int MaxHeaderBytes = 64 * 1024;
        private readonly TcpListener listener;
        private readonly Func<HttpRequest, HttpResponse> handler;

        public HttpServer(int port, Func<HttpRequest, HttpResponse> handler)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            this.handler = handler;
        }

        public void Run(Action onReady)
        {
            listener.Start();
            onReady();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(_ => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    client.ReceiveTimeout = 30000;
                    client.SendTimeout = 30000;
                    HttpRequest req = ReadRequest(stream);
                    if (req == null) return; // not HTTP (e.g. a TLS ClientHello): just close
                    HttpResponse resp;
                    try { resp = handler(req); }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine(ex);
                        resp = new HttpResponse { Status = 500, ContentType = "text/plain", Body = Encoding.UTF8.GetBytes("internal error") };
                    }
                    Write(stream, resp, req.Method == "HEAD");
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private static HttpRequest ReadRequest(NetworkStream stream)
        {
            // The first byte of a TLS record is 0x16; an HTTP request starts with a letter.
            int first = stream.ReadByte();
            if (first < 'A' || first > 'Z') return null;

            var head = new MemoryStream();
            head.WriteByte((byte)first);
            int matched = 0; // progress through "\r\n\r\n"
            while (matched < 4)
            {
                int b = stream.ReadByte();
                if (b < 0 || head.Length > MaxHeaderBytes) return null;
                head.WriteByte((byte)b);
                matched = (b == (matched % 2 == 0 ? '\r' : '\n')) ? matched + 1 : (b == '\r' ? 1 : 0);
            }

            string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.None);
            string[] parts = lines[0].Split(' ');
            if (parts.Length < 3) return null;

            var req = new HttpRequest { Method = parts[0].ToUpperInvariant() };
            for (int i = 1; i < lines.Length; i++)
            {
                int colon = lines[i].IndexOf(':');
                if (colon > 0) req.Headers[lines[i].Substring(0, colon).Trim()] = lines[i].Substring(colon + 1).Trim();
            }

            // A proxy-style request line carries an absolute URI: keep only its path and query.
            string target = parts[1];
            if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || target.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                int slash = target.IndexOf('/', target.IndexOf("//", StringComparison.Ordinal) + 2);
                target = slash < 0 ? "/" : target.Substring(slash);
            }
            int q = target.IndexOf('?');
            req.Path = Uri.UnescapeDataString(q < 0 ? target : target.Substring(0, q));
            if (q >= 0)
                foreach (string pair in target.Substring(q + 1).Split('&'))
                {
                    if (pair.Length == 0) continue;
                    int eq = pair.IndexOf('=');
                    string name = Decode(eq < 0 ? pair : pair.Substring(0, eq));
                    req.Query[name] = eq < 0 ? "" : Decode(pair.Substring(eq + 1));
                }

            if (req.Headers.TryGetValue("Expect", out string expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
            {
                byte[] cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                stream.Write(cont, 0, cont.Length);
                stream.Flush();
            }

            if (req.Headers.TryGetValue("Content-Length", out string len) && long.TryParse(len, out long n) && n > 0)
                req.Body = ReadExactly(stream, n);
            else if (req.Headers.TryGetValue("Transfer-Encoding", out string te) && te.IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0)
                req.Body = ReadChunked(stream);
            return req;
        }

        private static string Decode(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));

        private static byte[] ReadExactly(Stream stream, long n)
        {
            byte[] buf = new byte[n];
            int off = 0;
            while (off < n)
            {
                int r = stream.Read(buf, off, (int)Math.Min(n - off, 65536));
                if (r <= 0) throw new IOException("connection closed in the body");
                off += r;
            }
            return buf;
        }

        private static byte[] ReadChunked(Stream stream)
        {
            var body = new MemoryStream();
            while (true)
            {
                string line = ReadLine(stream);
                int semi = line.IndexOf(';');
                int size = Convert.ToInt32((semi < 0 ? line : line.Substring(0, semi)).Trim(), 16);
                if (size == 0) { while (ReadLine(stream).Length > 0) { } return body.ToArray(); }
                byte[] chunk = ReadExactly(stream, size);
                body.Write(chunk, 0, chunk.Length);
                ReadLine(stream);
            }
        }

        private static string ReadLine(Stream stream)
        {
            var sb = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n') if (b != '\r') sb.Append((char)b);
            if (b < 0) throw new IOException("connection closed");
            return sb.ToString();
        }

        private static void Write(Stream stream, HttpResponse resp, bool headOnly)
        {
            string reason = resp.Status == 200 ? "OK" : resp.Status == 404 ? "Not Found" : "Error";
            string head = "HTTP/1.1 " + resp.Status + " " + reason + "\r\n" +
                          "Content-Type: " + resp.ContentType + "\r\n" +
                          "Content-Length: " + resp.Body.Length + "\r\n" +
                          "Connection: close\r\n\r\n";
            byte[] h = Encoding.ASCII.GetBytes(head);
            stream.Write(h, 0, h.Length);
            if (!headOnly) stream.Write(resp.Body, 0, resp.Body.Length);
            stream.Flush();
        }
    }
}
