// Stand-in for the online leaderboard server: it keeps each name's best score in memory and answers
// <board>/add-pipe/<name>/<score> with every entry, best first, one "name|score" line each.
using System.Net;
using System.Text;

LeaderboardServer.Start(args[0]);
Thread.Sleep(Timeout.Infinite);

public static class LeaderboardServer
{
    static readonly Dictionary<string, int> best = new();

    public static HttpListener Start(string prefix)
    {
        HttpListener listener = new();
        listener.Prefixes.Add(prefix);
        listener.Start();
        Task.Run(() => { while (listener.IsListening) Answer(listener.GetContext()); });
        return listener;
    }

    static void Answer(HttpListenerContext context)
    {
        string[] parts = context.Request.RawUrl.Split('/');
        int n = parts.Length;
        string reply = "";
        if (n >= 4 && parts[n - 3] == "add-pipe" && int.TryParse(parts[n - 1], out int score))
        {
            string name = Uri.UnescapeDataString(parts[n - 2]);
            best[name] = Math.Max(score, best.GetValueOrDefault(name, int.MinValue));
            reply = string.Concat(best.OrderByDescending(e => e.Value).Select(e => $"{e.Key}|{e.Value}\n"));
        }
        else
            context.Response.StatusCode = 404;
        context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(reply));
        context.Response.Close();
    }
}
