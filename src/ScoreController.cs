/*
 * Times the run, and once BallTrigger.gameOver turns true, computes the score as the elapsed
 * seconds (rounded to 2 places) times the SpawnBall hit Count. It compares the score with the
 * stored best for the current mode and adds it to the saved money. While the run is live it
 * samples "Money" every frame as the starting balance, so gold picked up during play is included
 * in that base. After the end, the displayed gold counts up by one per frame toward base plus
 * score, starting 0.8 s later.
 */
using UnityEngine;

using UnityEngine.UI;
public class ScoreController : MonoBehaviour
{
    public Text TimeText;
    public Text CountText;
    public Text ScoreText;
    public Text BestScoreText;
    public Text GoldText;
    //判断是否是新纪录，开启新纪录的效果
    public GameObject Star;
    public GameObject Medel;
    
    
    private float timer;
    private double timeScore;
    /// <summary>
    /// This is static so BallTrigger can add to it; Start resets it.
    /// </summary>
    public static int Count;
    
    public static int Score;
    
    private int addGold;
    
    private int orignGold;
    //当前文本所显示的金币
    private int textGold;

    private float timeGold;

    /// <summary>
    /// GoldSpawn increments this per pickup, and it is shown as addGoldTime*moneyGold next to the
    /// score.
    /// </summary>
    public static int addGoldTime;
    
    /// <summary>
    /// This stays true until the end-of-run score has been computed, so BestScore does its work
    /// once per run.
    /// </summary>
    private bool bestScoreCount;
    private bool ifEffect;
    private float effectTime;
    // Start is called before the first frame update
    void Start() //对数据进行初始化
    {
        Count=0;
        Score =0;
        addGoldTime=0;
        bestScoreCount=true;
        ifEffect = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(!BallTrigger.gameOver) //如果游戏未结束，计算当前的分数，记录当前的时间，当前成功删除的个数
        {
            orignGold = PlayerPrefs.GetInt("Money");
            textGold = orignGold;
            print("玩之前金币："+orignGold);
            ThisScore();
        }
        else //如果游戏结束
        {
            BestScore();
            AddGoldText();
        }
        
    }

    void ThisScore()
    {
        timer +=Time.deltaTime;
        // The rounded value, not the raw timer, is what gets multiplied into the score.
        timeScore=System.Math.Round(timer,2);
        TimeText.text = timeScore.ToString();
        CountText.text = Count.ToString();
    }

    void BestScore()
    {
        if(bestScoreCount)
        {
            // For example, 12.34 s and Count 5 give Round(61.7) = 62. Math.Round rounds halves to
            // even, so 2.5 s times 5 (12.5) becomes 12.
            Score =(int)System.Math.Round(timeScore*Count);
            int bestScore;
            // Mode 1 uses the big-ball record; any other value, including 0, uses the small-ball
            // one.
            if(BtnController.mode==1) {bestScore= PlayerPrefs.GetInt("BestScoreInBig");}
                else{
                    bestScore= PlayerPrefs.GetInt("BestScoreInSmall");
                }
            // Only a strict improvement counts as a record; a tie shows the stored best in white.
            if(Score>bestScore)
            {
                
                Star.SetActive(true);
                Medel.SetActive(true);
                ScoreText.text =  "<color=#FFD00CFF><size=60>"+Score+"</size></color>"+"<size=25><color=#FFD00CFF>+"+addGoldTime*GoldSpawn.moneyGold+"</color></size>";
               
                BestScoreText.text =  "<color=#FFD00CFF>"+Score.ToString()+"</color>";
                if(BtnController.mode==1) {PlayerPrefs.SetInt("BestScoreInBig", Score);}
                else{
                    PlayerPrefs.SetInt("BestScoreInSmall", Score);
                }
                 GetComponent<AudioSource>().Play();
            }
            else
            {
                ScoreText.text="<color=#FFFFFFFF>"+Score+"</color>"+"<size=25><color=#FFD00CFF>+"+addGoldTime*GoldSpawn.moneyGold+"</color></size>";
                BestScoreText.text =  "<color=#FFFFFFFF>"+bestScore.ToString()+"</color>";
            }  
            bestScoreCount = false;

        }
        
    }

    void AddGoldText()
    {
        timeGold += Time.deltaTime;
        // This is written every frame after the end, but always as orignGold+Score from the last
        // sample taken before gameOver, so the score is not added twice.
        PlayerPrefs.SetInt("Money",orignGold+Score);
        if(timeGold>=0.8f)
        {   
            int gold = orignGold + Score;
            // The count stops at the target: with a base of 200 and a score of 62, the label
            // climbs from 200 to 262, one per frame.
            if(textGold<gold)
            {
                textGold++;    
            }
        } 
        GoldText.text = textGold.ToString();
        
    }

    void PlayClip(GameObject go,AudioClip clip)
    {
        AudioSource audio =  go.GetComponent<AudioSource>();
        audio.clip = clip;
        audio.Play();
    }
}
