/*
 * Drives the game's Facebook sharing: it sets up the SDK, shows the highest finished level, shares
 * a store link, and posts screenshots to the player's photos. NewShare and PlayerShare each show a
 * panel and start a coroutine that captures the screen after rendering, encodes it as PNG and
 * hands it to PostPhoto. PostPhoto asks for publish permission before uploading, and Callback logs
 * the Graph API reply. Each path has its own busy flag, which a delayed Invoke clears along with
 * hiding its panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Facebook.Unity;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class FBManager : MonoBehaviour
{
    private bool ShareImage;

    private bool ShareImageNew;
    public GameObject fbsharepanel;
    public GameObject FBScorePost;
    public Text FBLevelPosttxt;

    private int FBLevel;

    private string lastResponse = string.Empty;
    private string ApiQuery = string.Empty;
    private Texture2D lastResponseTexture;

    private void Start()
    {
        // The first set flag wins, checked from L1 up, so L1Finish=0 and L2Finish=1 gives 2. If L1
        // and L3 are both set, the result is 1. If none is set, FBLevel stays 0.
        if (PlayerPrefs.GetInt("L1Finish", 0) == 1)
        { FBLevel = 1; }
        else if (PlayerPrefs.GetInt("L2Finish", 0) == 1)
        { FBLevel = 2; }
        else if (PlayerPrefs.GetInt("L3Finish", 0) == 1)
        { FBLevel = 3; }
        else if (PlayerPrefs.GetInt("L4Finish", 0) == 1)
        { FBLevel = 4; }
        else if (PlayerPrefs.GetInt("L5Finish", 0) == 1)
        { FBLevel = 5; }

        // Any exception from the label assignment is swallowed, such as when FBLevelPosttxt is not
        // assigned.
        try
        {
            FBLevelPosttxt.text = string.Empty + FBLevel;
        }
        catch (Exception)
        {
        }
    }

    void Awake()
    {
        // Init and ActivateApp are exclusive here, so one or the other runs each time Awake is
        // called.
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            FB.Init(null, null, null);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }

    }

    public void LogIn()
    {
        var perms = new List<string>() { "publish_actions" };


        FB.LogInWithPublishPermissions(perms, OnLogIn);
    }

    public void OnLogIn(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            AccessToken aToken = AccessToken.CurrentAccessToken;
        }
        else
        {
            Debug.Log("Cancelled LogIn");
        }

    }

    public void Share()
    {
        FB.ShareLink(new Uri("https://play.google.com/store/apps/details?id=com.RalriVia"), "Bouncy Ball",
            "Heres a link to BouncyBall", null, OnShare);
    }

    private void logCallBack(FB response)
    {
        Debug.Log(response.name);
    }

    private void OnShare(IShareResult result)
    {
        // A cancelled share is logged on the error path too, and Error may then be empty.
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("ShareLink error: " + result.Error);
        }
        else if (!String.IsNullOrEmpty(result.PostId))
        {
            // Print post identifier of the shared content
            Debug.Log(result.PostId);
        }
        else
        {
            // Share succeeded without postID
            Debug.Log("Share Succeed");
        }

    }

    public void NewShare()
    {
        FBScorePost.SetActive(true);
        // The panel is shown on every call, but the flag lets only one capture run at a time.
        // Later taps before DeActLvlPanel runs only re-show the panel.
        if (!ShareImageNew)
        {
            StartCoroutine(ShareImageShot()); 
        }
    }


    IEnumerator ShareImageShot()
    {
        // The flag is set before the yield, so a second tap in the same frame sees it already
        // true.
        ShareImageNew = true;

        // ReadPixels must wait until the frame has finished rendering, or it would capture an
        // incomplete image.
        yield return new WaitForEndOfFrame();

        var screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();

        byte[] dataToSave = screenTexture.EncodeToPNG();
        // The PNG bytes are already encoded, so the texture is freed before the upload.
        Destroy(screenTexture);
        var wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", dataToSave, "InteractiveConsole.png");
        PostPhoto(wwwForm);

        // Invoke looks the method up by this string, so renaming DeActLvlPanel would break the
        // reset silently.
        Invoke("DeActLvlPanel", 2f);
    }

    private void DeActLvlPanel()
    {
        FBScorePost.SetActive(false);

        ShareImageNew = false;
    }


    public void PlayerShare()
    {
        fbsharepanel.SetActive(true);
        if (!ShareImage)
        {
            StartCoroutine(SharePlayerShot());
        }

    }

    IEnumerator SharePlayerShot()
    {
        ShareImage = true;

        yield return new WaitForEndOfFrame();

        var screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();

        byte[] dataToSave = screenTexture.EncodeToPNG();
        Destroy(screenTexture);

        var wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", dataToSave, "InteractiveConsole.png");
        PostPhoto(wwwForm);

        // This string must match fbsharepanel_close exactly, which is public and clears ShareImage
        // after three seconds.
        Invoke("fbsharepanel_close", 3f);
    }

    // The upload waits for the login's answer, so it goes with the publish permission.
    void PostPhoto(WWWForm wwwForm)
    {
        FB.LogInWithPublishPermissions(new List<string>() { "publish_actions" }, login =>
        {
            OnLogIn(login);
            // The upload is sent whatever the login result was, after OnLogIn has logged a cancel.
            FB.API("/me/photos", HttpMethod.POST, Callback, wwwForm);
        });
    }

    void Callback(IGraphResult result)
    {
        lastResponseTexture = null;

        // An error takes precedence. Otherwise the "/picture" check decides the reply type, and
        // with ApiQuery empty it falls to the ResultList branch.
        if (result.Error != null)
        {
            lastResponse = "Error Response:\n" + result.Error;
        }
        else if (!ApiQuery.Contains("/picture"))
        {
            lastResponse = "Success Response:\n" + result.ResultList;
        }
        else
        {
            lastResponseTexture = result.Texture;
            lastResponse = "Success Response:\n";
        }

        Debug.Log("POSTING RESULT " + lastResponse);
    }

    public void fbsharepanel_close()
    {
        fbsharepanel.SetActive(false);

        ShareImage = false;
    }

    public void Back()
    {
        SceneManager.LoadScene("MenuScene");
    }

}
