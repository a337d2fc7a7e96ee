// Stand-in for the game's level server: insertLevel.php stores a level's description under its
// name, itemsData.php answers it (empty when there is none). It keeps the levels in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;

public static class LevelServer
{
    // Listens on 127.0.0.1 at the port, on a thread of its own, and gives the server's address
    public static string Start(int port)
    {
        string address = "http://127.0.0.1:" + port;
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(address + "/");
        listener.Start();
        Dictionary<string, string> levels = new Dictionary<string, string>();
        new Thread(() =>
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
                string answer = string.Empty;
                if (context.Request.Url.AbsolutePath == "/insertLevel.php")
                {
                    levels[form["levelnamePost"]] = form["descriptionPost"];
                }
                else if (context.Request.Url.AbsolutePath == "/itemsData.php")
                {
                    levels.TryGetValue(form["levelnamePost"], out answer);
                }
                else
                {
                    context.Response.StatusCode = 404;
                    answer = "Not Found";
                }
                using (StreamWriter writer = new StreamWriter(context.Response.OutputStream))
                {
                    writer.Write(answer);
                }
            }
        }) { IsBackground = true }.Start();
        return address;
    }

    static void Main(string[] args)
    {
        Console.WriteLine("Level server at " + Start(int.Parse(args[0])));
        Thread.Sleep(Timeout.Infinite);
    }
}
