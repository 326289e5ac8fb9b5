/*
 * Uploads the locally stored completed score under a player name to an online leaderboard and
 * draws the returned rankings with immediate-mode GUI. Update copies the saved score and the
 * cleaned input-field name into fields every frame. The save buttons start a coroutine that sends
 * both values and keeps the server's reply in highScores. OnGUI draws only while the saved
 * "gameover" flag is 10, and shows either the local score or the parsed rows depending on gs. The
 * button handlers also show or hide ad banners through AdsManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class LeaderBoardSample : MonoBehaviour
{
    /// <summary>
    /// Base address for the add requests, which append "/add-pipe/" or "/add/" followed by the name
    /// and the score.
    /// </summary>
    public string PRIVATEURL = @"http://dreamlo.com/lb/YOUR_PRIVATE_CODE";
    private string PUBLICURL = @"https://leaderboard.example/";

    private GUIStyle guiStyle = new GUIStyle();

    private string playerName = "Player";
    public string playername = "Player";
    private int totalScore;
    /// <summary>
    /// Holds the raw reply text, or "Error|" plus the message on failure. It is empty until a reply
    /// arrives, and OnGUI treats empty as still loading.
    /// </summary>
    private string highScores = "";
    public GameObject bgload;
    public GameObject bgloadcup;
    public InputField maininput;

    IEnumerator AddScoreWithPipe()
    {
        // With name "Ann" and score 42 the request path ends in "/add-pipe/Ann/42". The name is
        // URL-escaped so that spaces and other symbols stay inside one path segment.
        WWW www = new WWW(PRIVATEURL + "/add-pipe/" + WWW.EscapeURL(playerName)+"/"+totalScore.ToString());
        yield return www;
        // The reply from this add request is itself used as the leaderboard text, so no separate
        // fetch is needed.
        highScores = www.error == null ? www.text : "Error|" + www.error;

    }
    IEnumerator AddScore()
    {
        WWW score = new WWW(PRIVATEURL + "/add/" + WWW.EscapeURL(playerName) + "/" + totalScore.ToString());

        yield return score;

        // The fetch starts only after the add request finishes, so the fetched list already
        // includes the new score.
        StartCoroutine(GetScores());

    }
    
    IEnumerator GetScores()
    {
        WWW www = new WWW(PUBLICURL + "/pipe");
        yield return www;
        highScores = www.error == null ? www.text : "Error|" + www.error;
    }

    /// <summary>
    /// Removes '/' because it would split the request path, and '|' because OnGUI uses it as the
    /// field separator. For example, "a/b|c" becomes "abc".
    /// </summary>
    private string Clean(string s)
    {
        s = s.Replace("/", "");
        s = s.Replace("|", "");
        return s;
    }


    void Start()
    {
        bgload.SetActive(false);
        bgloadcup.SetActive(false);

        // Seeds the score key with 0 on first run so that the reads in Update and OnGUI find a
        // stored value.
        if (!PlayerPrefs.HasKey("Completedscore"))
        {
            PlayerPrefs.SetInt("Completedscore", 0);
        }
        

    }
    public static bool onetimed = true;

    public void backedbtn()
    {
        // Any value other than 10 stops OnGUI from drawing the leaderboard.
        PlayerPrefs.SetInt("gameover", 0);

        bgload.SetActive(false);
        bgloadcup.SetActive(false);
        AdsManager.Instance.showBannerTopLeft();
        AdsManager.Instance.showBannerTopRight();
        AdsManager.Instance.showBannerMediums();
        AdsManager.Instance.showBannerBottomRight();
        AdsManager.Instance.hideBannerbottomCentre();
        AdsManager.Instance.hideBannerbottomLeft();
        AdsManager.Instance.hideBannertopCentre();
    }


    void Update()
    {
        totalScore = PlayerPrefs.GetInt("Completedscore");
        // Limits input to 15 characters before the name is read.
        maininput.characterLimit = 15;
        playerName = Clean(maininput.text);
        PlayerPrefs.SetString("savename", playerName);
        playerName = PlayerPrefs.GetString("savename");
        // Input that is empty after cleaning, such as "//", is replaced with "Guest".
        if (playerName=="")
        {
            playerName = "Guest";
            PlayerPrefs.SetString("savename", playerName);
            playerName = PlayerPrefs.GetString("savename");
        }
    }
    enum gameState
    {
        waiting,
        running,
        enterscore,
        leaderboard
    }
    /// <summary>
    /// Starts as waiting, which draws nothing inside the area. Only getsignin and the save buttons
    /// change it.
    /// </summary>
    gameState gs;

    
    public void getsignin()
    {
        gs = gameState.enterscore;
    }

    public void savebtn()
    {
        // Setting the flag to 10 makes OnGUI draw from this frame on. The rows appear once the
        // coroutine fills highScores.
        PlayerPrefs.SetInt("gameover", 10);

        StartCoroutine(AddScoreWithPipe());
        gs = gameState.leaderboard;
        AdsManager.Instance.showBannerTopRight();
        AdsManager.Instance.showBannerBottomRight();
        AdsManager.Instance.hideBannerbottomCentre();
        AdsManager.Instance.hideBannerbottomLeft();
        AdsManager.Instance.hideBannertopCentre();
        AdsManager.Instance.hideBannerMedium();
        AdsManager.Instance.hideBannertopLeft();

    }

    public void savebtnLeaderboard()
    {
        PlayerPrefs.SetInt("gameover", 10);

        StartCoroutine(AddScoreWithPipe());
        gs = gameState.leaderboard;
        AdsManager.Instance.showBannerTopRight();
        AdsManager.Instance.showBannerBottomRight();
        AdsManager.Instance.hideBannerbottomCentre();
        AdsManager.Instance.hideBannerbottomLeft();
        AdsManager.Instance.hideBannertopCentre();
        AdsManager.Instance.hideBannerMedium();
        AdsManager.Instance.hideBannertopLeft();
    }

    void OnGUI()
    {


        if (PlayerPrefs.GetInt("gameover")==10)
        {
            if (playerName == "")
            {
                playerName = "Guest";
                PlayerPrefs.SetString("savename", playerName);
                playerName = PlayerPrefs.GetString("savename");
            }
            // Area placement is a fraction of the screen. On a 1000x500 screen it starts at about
            // (31, 95) and is 550 wide.
            GUILayout.BeginArea(new Rect(Screen.width*.031f,Screen.height* .19f, Screen.width*.55f, Screen.height));
            GUILayout.BeginVertical();
           

            if (gs == gameState.enterscore)
            {
                // Font size uses integer division, so a width of 1000 gives 35.
                guiStyle.fontSize = Screen.width / 28;
                guiStyle.normal.textColor = Color.yellow;

                GUILayout.Label("Toper of the Games are: " + PlayerPrefs.GetInt("Completedscore"), guiStyle);
               
            }

            if (gs == gameState.leaderboard)
            {
                
                
                guiStyle.fontSize = Screen.width / 28;
                guiStyle.normal.textColor = Color.yellow;
                GUILayout.Label("Toper of the Games are:", guiStyle);

                if (highScores == "")
                {
                    GUILayout.Label("(loading...)", guiStyle);

                }

                else
                {
                    bgload.SetActive(true);
                    bgloadcup.SetActive(true);
                    // Each non-empty line is one entry. A line such as "Ann|42" shows "Ann" and
                    // "42" side by side, and lines with fewer than two fields are skipped.
                    string[] splitScores = highScores.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
                    foreach (string s in splitScores)
                    {
                        string[] info = s.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
                        if (info.Length < 2)
                        {
                            continue;
                        }
                        GUILayout.BeginHorizontal();
                        GUILayout.Label(info[0], guiStyle);
                        GUILayout.Label(info[1], guiStyle);
                        GUILayout.EndHorizontal();
                    }
                }
            }


            GUILayout.EndVertical();
            GUILayout.EndArea();
            
        }
    }
}
