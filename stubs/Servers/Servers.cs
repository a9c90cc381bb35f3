// Stand-in for the three web servers that the game names (not those servers): the NorvaRix ad API at
// www.norvarix.me and the two privacy-policy servers, privacy-api.example and privacy-text.example.
// The game reaches it through http_proxy, so the addresses in src/ stay as they are; it answers by the
// request's host and path from the files in data/, and logs each request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

public static class Servers
{
    static readonly string data = Path.Combine(AppContext.BaseDirectory, "data");
    /// <summary>
    /// Clicks on the ads, by ad key.
    /// </summary>
    public static readonly Dictionary<string, int> Clicks = new Dictionary<string, int>();

    /// <summary>
    /// Servers PORT [HOST,HOST...]: with hosts given, only those answer, and the others are down (502).
    /// </summary>
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8085;
        Start(port, args.Length > 1 ? args[1].Split(',') : null);
        Console.WriteLine("Listening on port " + port);
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(int port, string[] hosts)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://*:" + port + "/");
        listener.Start();
        Task.Run(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                Answer(context, hosts);
            }
        });
        return listener;
    }

    static void Answer(HttpListenerContext context, string[] hosts)
    {
        string host = context.Request.Url.Host;
        string path = context.Request.Url.AbsolutePath;
        string[] parts = path.Trim('/').Split('/');
        int status = 200;
        string type = "application/json";
        byte[] body = null;
        if (hosts != null && !hosts.Contains(host))
        {
            status = 502;
        }
        else if (host == "www.norvarix.me" && parts.Length == 4 && parts[0] == "api" && parts[1] == "games" && parts[3] == "click")
        {
            lock (Clicks)
            {
                Clicks[parts[2]] = Clicks.GetValueOrDefault(parts[2]) + 1;
                Console.WriteLine("Click on the ad of " + parts[2] + ": " + Clicks[parts[2]] + " in all");
            }
            body = Encoding.UTF8.GetBytes("{}");
        }
        else if (host == "www.norvarix.me" && parts.Length == 4 && parts[0] == "api" && parts[1] == "games")
        {
            body = Read(Path.Combine("ads", parts[2] + "." + parts[3] + ".json"));
        }
        else if (host == "www.norvarix.me" && parts.Length == 2 && parts[0] == "images")
        {
            body = Read(Path.Combine("images", parts[1]));
            type = "image/png";
        }
        else if ((host == "privacy-api.example" && parts.Length == 3 && parts[0] == "api" && parts[1] == "privacy") || (host == "privacy-text.example" && parts.Length == 2 && parts[0] == "privacy_text.php"))
        {
            byte[] text = Read(Path.Combine("privacy", parts[parts.Length - 1] + ".txt"));
            if (text != null) body = JsonSerializer.SerializeToUtf8Bytes(new Dictionary<string, string> { { "privacy", Encoding.UTF8.GetString(text) } });
        }
        if (status == 200 && body == null) status = 404;
        Console.WriteLine(context.Request.HttpMethod + " " + host + path + " " + status);
        context.Response.StatusCode = status;
        if (body != null)
        {
            context.Response.ContentType = type;
            context.Response.OutputStream.Write(body, 0, body.Length);
        }
        context.Response.Close();
    }

    static byte[] Read(string file)
    {
        string full = Path.Combine(data, file);
        return File.Exists(full) ? File.ReadAllBytes(full) : null;
    }
}
