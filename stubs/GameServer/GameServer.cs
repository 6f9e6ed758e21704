// Stand-in for the game's server, on 127.0.0.1 only: it prints each request's path and form, answers
// a question request with the next question of questions.json, and any other with success.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public static class GameServer
{
    /// <summary>Starts the server at a free port; returns its base URL.</summary>
    public static string Start()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(url + "/");
        listener.Start();
        string[] questions = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "questions.json")))
            .RootElement.EnumerateArray().Select(question => question.GetRawText()).ToArray();
        int next = 0;
        Task.Run(async () =>
        {
            while (true)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                string form = new StreamReader(context.Request.InputStream).ReadToEnd();
                Console.WriteLine("server: " + context.Request.Url.AbsolutePath + " " + WebUtility.UrlDecode(form));
                string reply = context.Request.Url.AbsolutePath == "/question"
                    ? "{\"success\":true,\"questioninfo\":" + questions[next++ % questions.Length] + "}"
                    : "{\"success\":true}";
                byte[] body = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        });
        return url;
    }
}
