// Replacement of the XPRO backend: the HTTP side. HttpListener on 127.0.0.1, POST forms
// (urlencoded or multipart) under /XPRO/<controller>/<action>.do, images under /XPRO/images/ (the
// seed's blank placeholder) and /XPRO/upload/ (the bytes received).
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;

namespace XproServer;

public class Server
{
    readonly HttpListener listener = new HttpListener();
    public readonly Store Store;
    public string BaseUrl { get; }

    public Server(int port)
    {
        BaseUrl = "http://127.0.0.1:" + port + "/XPRO/";
        listener.Prefixes.Add(BaseUrl);
        Store = new Store(JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json"))).AsObject(), BaseUrl);
    }

    /// <summary>A loopback port that is free now.</summary>
    public static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public void Start()
    {
        listener.Start();
        Task.Run(Loop);
    }

    public void Stop()
    {
        listener.Stop();
    }

    async Task Loop()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            _ = Task.Run(() => Serve(context));
        }
    }

    void Serve(HttpListenerContext context)
    {
        var response = context.Response;
        try
        {
            string path = context.Request.Url.AbsolutePath.Substring("/XPRO/".Length);
            byte[] body;
            using (var ms = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(ms);
                body = ms.ToArray();
            }
            if (context.Request.HttpMethod == "GET")
            {
                byte[] image = Store.Image(path);
                if (image == null) response.StatusCode = 404;
                else
                {
                    response.ContentType = image.Length > 1 && image[0] == 0x89 ? "image/png" : "image/jpeg";
                    response.OutputStream.Write(image);
                }
                return;
            }
            var fields = new Dictionary<string, string>();
            var files = new Dictionary<string, byte[]>();
            string type = context.Request.ContentType ?? "";
            if (type.StartsWith("multipart/form-data")) ReadMultipart(body, type, fields, files);
            else ReadUrlEncoded(Encoding.UTF8.GetString(body), fields);
            JsonObject answer;
            lock (Store) answer = Store.Handle(path, fields, files);
            if (answer == null)
            {
                response.StatusCode = 404;
                return;
            }
            response.ContentType = "application/json; charset=utf-8";
            response.OutputStream.Write(new UTF8Encoding(false).GetBytes(answer.ToJsonString()));
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("xpro: " + e);
            response.StatusCode = 500;
        }
        finally
        {
            response.Close();
        }
    }

    public static void ReadUrlEncoded(string body, Dictionary<string, string> fields)
    {
        foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = pair.IndexOf('=');
            string key = eq < 0 ? pair : pair.Substring(0, eq);
            string value = eq < 0 ? "" : pair.Substring(eq + 1);
            fields[Uri.UnescapeDataString(key.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
        }
    }

    public static void ReadMultipart(byte[] body, string contentType, Dictionary<string, string> fields, Dictionary<string, byte[]> files)
    {
        string boundary = contentType.Substring(contentType.IndexOf("boundary=") + "boundary=".Length).Split(';')[0].Trim().Trim('"');
        byte[] marker = Encoding.ASCII.GetBytes("--" + boundary);
        int pos = IndexOf(body, marker, 0);
        while (pos >= 0)
        {
            int start = pos + marker.Length;
            if (start + 2 <= body.Length && body[start] == '-' && body[start + 1] == '-') break;
            start += 2; // CRLF after the boundary
            int next = IndexOf(body, marker, start);
            if (next < 0) break;
            int headerEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), start);
            string headers = Encoding.UTF8.GetString(body, start, headerEnd - start);
            int dataStart = headerEnd + 4, dataEnd = next - 2; // CRLF before the boundary
            byte[] data = body[dataStart..Math.Max(dataStart, dataEnd)];
            string name = Attribute(headers, "name");
            if (name != null)
            {
                if (Attribute(headers, "filename") != null) files[name] = data;
                else fields[name] = Encoding.UTF8.GetString(data);
            }
            pos = next;
        }
    }

    static string Attribute(string headers, string attribute)
    {
        foreach (string part in headers.Split(new[] { ';', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string p = part.Trim();
            if (p.StartsWith(attribute + "=")) return p.Substring(attribute.Length + 1).Trim('"');
        }
        return null;
    }

    static int IndexOf(byte[] data, byte[] pattern, int from)
    {
        for (int i = from; i <= data.Length - pattern.Length; i++)
        {
            int j = 0;
            while (j < pattern.Length && data[i + j] == pattern[j]) j++;
            if (j == pattern.Length) return i;
        }
        return -1;
    }
}
