/*
 * Handles menu buttons: starting either ball-size mode, reloading or leaving the main scene, and
 * opening or closing the shop and help panels. A mode choice first writes static settings on
 * SpawnController and the static mode before loading "Main". First-time players (NewToPlay still
 * 0) go to the "New" scene instead. Panels are never shown directly: each button only sets
 * PanelSpread.ifSpread, and that component animates the scale every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BtnController : MonoBehaviour
{
    //设置小球
    public Transform spawnBallPrefeb;
    /// <summary>
    /// The value is 1 for big-ball mode and 2 for small; ScoreController treats any value other
    /// than 1 as small, including the default 0 if no mode button has run.
    /// </summary>
    public static int mode ;
    public void BigBallMode()
    {
        if(PlayerPrefs.GetInt("NewToPlay")==0)
        {  SceneManager.LoadScene("New");}
        else
        {
         print("big");
        // Big mode pairs a larger scale (0.42) with fewer shots (10) and a longer recovery time
        // (0.8) than small mode's 0.17, 30 and 0.3.
        spawnBallPrefeb.localScale = new Vector3(0.42f,0.42f,0.42f);
        SpawnController.spawnCountMax = 10;
        SpawnController.spawnRecoverTime = 0.8f;
        mode = 1 ;
        SceneManager.LoadScene("Main");
        }
    }
    public void SmallBallMode()
    {   if(PlayerPrefs.GetInt("NewToPlay")==0)
        {  SceneManager.LoadScene("New");}
        else{
        spawnBallPrefeb.localScale = new Vector3(0.17f,0.17f,0.17f);
        SpawnController.spawnCountMax = 30;
        SpawnController.spawnRecoverTime = 0.3f;
        mode = 2;
        SceneManager.LoadScene("Main");}
    }
    public void Restart()
    {
        SceneManager.LoadScene("Main");
        
    }
    public void Return()
    {
        SceneManager.LoadScene("Start");
        // LoadScene does not finish before this line runs, so clearing the static flag here still
        // lands before the Start scene is in use.
        BallTrigger.gameOver =false;
    }
    public GameObject HowToPlayPanel;
    public GameObject MainBallShopPanel;
    public GameObject SpawnBallShopPanel;
    public AudioClip btnClip;

    public void OpenMainBallShopPanel()
    {   PlaySound(btnClip);
        MainBallShopPanel.GetComponent<PanelSpread>().ifSpread = true;
    }
    public void CloseMainBallShopPanel()
    {   PlaySound(btnClip);
        MainBallShopPanel.GetComponent<PanelSpread>().ifSpread = false;
    }
    public void GoToSpawnBallPanel()
    {   PlaySound(btnClip);
        SpawnBallShopPanel.GetComponent<PanelSpread>().ifSpread = true;
        // Switching shops closes one panel and opens the other in the same call, so both animate
        // at once.
        MainBallShopPanel.GetComponent<PanelSpread>().ifSpread = false;
    }
    public void GoToMainBallPanel()
    {   PlaySound(btnClip);
        SpawnBallShopPanel.GetComponent<PanelSpread>().ifSpread = false;
        MainBallShopPanel.GetComponent<PanelSpread>().ifSpread = true;
    }
    public void CloseSpawnBallShopPanel()
    {   PlaySound(btnClip);
        SpawnBallShopPanel.GetComponent<PanelSpread>().ifSpread = false;
    }
     public void OpenHowToPlay()
    {   PlaySound(btnClip);
        HowToPlayPanel.GetComponent<PanelSpread>().ifSpread = true;
    }  
    public void CloseHowToPlay()
    {   PlaySound(btnClip);
        HowToPlayPanel.GetComponent<PanelSpread>().ifSpread = false;
    }
    /// <summary>
    /// This reuses the single AudioSource on this object, so a new click cuts off the previous
    /// clip.
    /// </summary>
    void PlaySound(AudioClip clip)
    {
        GetComponent<AudioSource>().clip = clip;
        GetComponent<AudioSource>().Play();
    }
}
