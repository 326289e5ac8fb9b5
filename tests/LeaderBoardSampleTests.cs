using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-ins keep static state: PlayerPrefs, the scene and the banners.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LeaderBoardSampleTests : IDisposable
{
    readonly GameObject bgload = new GameObject("bgload"), bgloadcup = new("bgloadcup");
    readonly LeaderBoardSample screen = new GameObject("LeaderBoard").AddComponent<LeaderBoardSample>();

    public LeaderBoardSampleTests()
    {
        // PlayerPrefs is static, so it is cleared first; otherwise a Completedscore or savename
        // from an earlier test would still be there.
        PlayerPrefs.DeleteAll();
        screen.bgload = bgload;
        screen.bgloadcup = bgloadcup;
        screen.maininput = new GameObject("maininput").AddComponent<InputField>();
    }

    public void Dispose() => UnityEngine.Object.Destroy(screen.gameObject);

    [Fact]
    public void FirstFrameCreatesScoreHidesBackgroundsAndTakesTypedNameOrGuest()
    {
        // A name made only of "|" and "/" is saved as Guest, as the asserts below show.
        screen.maininput.text = "|/";
        MonoBehaviour.RunFrame();
        Assert.True(PlayerPrefs.HasKey("Completedscore"));
        Assert.Equal(0, PlayerPrefs.GetInt("Completedscore"));
        Assert.False(bgload.activeSelf || bgloadcup.activeSelf);
        Assert.Equal("Guest", PlayerPrefs.GetString("savename"));

        screen.maininput.text = "Ann";
        MonoBehaviour.RunFrame();
        Assert.Equal("Ann", PlayerPrefs.GetString("savename"));
    }

    // Types the name, stores the best score and runs the frame that reads them.
    void Enter(string name, int score)
    {
        screen.maininput.text = name;
        PlayerPrefs.SetInt("Completedscore", score);
        MonoBehaviour.RunFrame();
    }

    static void FramesUntil(Func<bool> drawn)
    {
        // Runs at most 500 frames 10 ms apart, about five seconds, then returns, leaving the
        // assert to report whatever is drawn.
        for (int i = 0; i < 500 && !drawn(); i++)
        {
            Thread.Sleep(10);
            MonoBehaviour.RunFrame();
        }
    }

    static string FreeUrl()
    {
        // Port 0 makes the system pick a free port, which is read and released for the server to
        // bind.
        TcpListener probe = new(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return $"http://127.0.0.1:{port}/";
    }

    [Fact]
    public void SaveButtonsSubmitCleanedNameAndScoreListBestFirstThenSignInAndBack()
    {
        string url = FreeUrl();
        using HttpListener server = LeaderboardServer.Start(url);
        screen.PRIVATEURL = url + "lb";
        Enter("Bob", 90);
        screen.savebtnLeaderboard();
        FramesUntil(() => GUILayout.text.Contains("Bob"));
        // The server's "Bob|90" line is drawn as "Bob 90" under the title.
        Assert.Equal("Toper of the Games are:\nBob 90\n", GUILayout.text);
        Assert.True(bgload.activeSelf && bgloadcup.activeSelf);

        // "A|nn/" lists as Ann, so the pipe and slash are taken out before the name becomes a path
        // segment.
        Enter("A|nn/", 120);
        screen.savebtn();
        FramesUntil(() => GUILayout.text.Contains("Ann"));
        Assert.Equal("Toper of the Games are:\nAnn 120\nBob 90\n", GUILayout.text);

        screen.getsignin();
        MonoBehaviour.RunFrame();
        // After sign-in, only the stored score 120 is drawn, on the title's line.
        Assert.Equal("Toper of the Games are: 120\n", GUILayout.text);
        screen.backedbtn();
        MonoBehaviour.RunFrame();
        Assert.Equal("", GUILayout.text);
        Assert.False(bgload.activeSelf || bgloadcup.activeSelf);
    }

    [Fact]
    public void ShowsLoadingUntilTheReplyAndSkipsLinesWithFewerThanTwoFields()
    {
        string url = FreeUrl();
        using HttpListener server = new();
        server.Prefixes.Add(url);
        server.Start();
        screen.PRIVATEURL = url + "lb";
        Enter("", 7);
        screen.savebtn();
        HttpListenerContext request = server.GetContextAsync().WaitAsync(TimeSpan.FromSeconds(10)).Result;
        // An empty name is sent as Guest, and the score is the last path segment after add-pipe.
        Assert.Equal("/lb/add-pipe/Guest/7", request.Request.RawUrl);
        MonoBehaviour.RunFrame();
        Assert.Equal("Toper of the Games are:\n(loading...)\n", GUILayout.text);

        // "broken" has no "|", so it has fewer than two fields and is left out of the list.
        request.Response.OutputStream.Write(Encoding.UTF8.GetBytes("Ann|120\nbroken\n"));
        request.Response.Close();
        FramesUntil(() => !GUILayout.text.Contains("loading"));
        Assert.Equal("Toper of the Games are:\nAnn 120\n", GUILayout.text);
    }
}
