using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-ins keep static state: PlayerPrefs, the scene and the banners.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LeaderBoardSampleTests : IDisposable
{
    readonly GameObject bgload = new GameObject("bgload"), bgloadcup = new GameObject("bgloadcup");
    readonly LeaderBoardSample screen = new GameObject("LeaderBoard").AddComponent<LeaderBoardSample>();

    public LeaderBoardSampleTests()
    {
        PlayerPrefs.DeleteAll();
        screen.bgload = bgload;
        screen.bgloadcup = bgloadcup;
        screen.maininput = new GameObject("maininput").AddComponent<InputField>();
    }

    public void Dispose() => UnityEngine.Object.Destroy(screen.gameObject);

    [Fact]
    public void FirstFrameCreatesScoreHidesBackgroundsAndTakesTypedNameOrGuest()
    {
        MonoBehaviour.RunFrame();
        Assert.True(PlayerPrefs.HasKey("Completedscore"));
        Assert.Equal(0, PlayerPrefs.GetInt("Completedscore"));
        Assert.False(bgload.activeSelf || bgloadcup.activeSelf);
        Assert.Equal("Guest", PlayerPrefs.GetString("savename"));

        screen.maininput.text = "Ann";
        MonoBehaviour.RunFrame();
        Assert.Equal("Ann", PlayerPrefs.GetString("savename"));
    }
}
