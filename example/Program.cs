// The start: does the engine's part for the leaderboard scene and prints what the screen shows,
// then blits a texture into a render texture with GraphicsX.
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

// Handed to the screen so Press can print whether each background object is active after a button.
GameObject bgload = new GameObject("bgload"), bgloadcup = new("bgloadcup");
LeaderBoardSample screen = new GameObject("LeaderBoard").AddComponent<LeaderBoardSample>();
screen.bgload = bgload;
screen.bgloadcup = bgloadcup;
screen.maininput = new GameObject("maininput").AddComponent<InputField>();
// The leaderboard address comes from LEADERBOARD_URL. args[0] is the typed name and args[1] the
// score, and a non-integer score makes int.Parse throw.
screen.PRIVATEURL = Environment.GetEnvironmentVariable("LEADERBOARD_URL");
screen.maininput.text = args[0];
PlayerPrefs.SetInt("Completedscore", int.Parse(args[1]));
// This first frame runs each behaviour's Start before any button is pressed.
MonoBehaviour.RunFrame();

Press("Save", screen.savebtn);
Press("Sign in", screen.getsignin);
Press("Back", screen.backedbtn);

RenderTexture target = new RenderTexture { name = "target" };
GraphicsX.Blit(new Texture { name = "picture" }, target, new Material());
Console.WriteLine("[GraphicsX.Blit] target received: " + string.Join("\n", target.received));

void Press(string button, Action handler)
{
    handler();
    MonoBehaviour.RunFrame();
    // Runs up to 500 frames 10 ms apart, about five seconds, while any label still shows
    // (loading...), then prints the screen as it is.
    for (int i = 0; i < 500 && GUILayout.text.Contains("(loading...)"); i++)
    {
        Thread.Sleep(10);
        MonoBehaviour.RunFrame();
    }
    Console.WriteLine($"[{button}]\n{GUILayout.text}background objects active: {bgload.activeSelf}, {bgloadcup.activeSelf}\n"
        + $"banners showing: {string.Join(", ", AdsManager.Instance.showing)}\n");
}
