/*
 * Picks a game ID for the running platform, starts the advertising SDK with it, and each frame
 * shows or hides two gold buttons depending on whether any ad is ready. Rewarded playback goes
 * through the "rewardedVideo" placement. Only a Finished result adds 300 to the saved "Money" key
 * and plays this object's AudioSource. Skipped or failed views give nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ADControll : MonoBehaviour
{
    
    public GameObject addGoldBtn1;
    public GameObject addGoldBtn2;
    /// <summary>
    /// Only Android and the iPhone player overwrite this in Start; on the editor and every other
    /// platform the Inspector value is what gets passed to Initialize.
    /// </summary>
    public string GameId;
    public string IosId = "YOUR_IOS_GAME_ID";
    public string AndroidId = "YOUR_ANDROID_GAME_ID";
    void Start()
    {
        if(Application.platform==RuntimePlatform.Android)
        {
            GameId = AndroidId;
        }else if(Application.platform==RuntimePlatform.IPhonePlayer)
        {
             GameId = IosId;
        }else if(Application.platform==RuntimePlatform.WindowsEditor)
        {
            print("这是windows");
        }else
        {
            print(RuntimePlatform.WindowsEditor);
        }
        print(GameId);
        Advertisement.Initialize(GameId);
    }
    
    // Update is called once per frame
    void Update()
    {
        // Both buttons follow the placement-free readiness check, while ShowAD separately checks
        // "rewardedVideo" and returns without showing anything if that placement is not ready.
        if (Advertisement.IsReady())
        {
            addGoldBtn1.SetActive(true);
            addGoldBtn2.SetActive(true);
        }
        else
        {
            addGoldBtn1.SetActive(false);
            addGoldBtn2.SetActive(false);
        }
         print("广告"+Advertisement.IsReady());
        print("rewardedVideo"+Advertisement.IsReady("rewardedVideo"));
    }
    public void ShowNormalAD()
    {
        Advertisement.Show();
    }
    public void ShowAD()
    {
        if(Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions{resultCallback = HandleShowResult};
            Advertisement.Show("rewardedVideo",options);
        }
    }
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // This reads, changes and writes back the shared "Money" key that GoldSpawn,
                // ChangeImageController and ScoreController also update, so 120 stored becomes
                // 420.
                int gold =PlayerPrefs.GetInt("Money");
                gold += 300;
                PlayerPrefs.SetInt("Money",gold);
                GetComponent<AudioSource>().Play();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }
}
