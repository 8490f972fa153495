/*
 * Seeds each saved key with a default when it is missing, then keeps the money and death count
 * labels in sync with PlayerPrefs every frame. Because seeding happens in Awake, the values are in
 * place before scene Start methods such as ChangeImageController's read them. NewToPlay starts at
 * 0, which sends the first mode choice to the tutorial. The high score labels are written once, in
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerPrefebController : MonoBehaviour
{   public Text MoneyText;
    public Text MoneyText2;
    public Text DeathTimeText;
    public Text HighScoreInBigText;
    public Text HighScoreInSmallText;
    public GameObject ShopIntro;
    /// <summary>
    /// These are the seconds since this object started; the shop hint starts opening once the count
    /// passes 1.
    /// </summary>
    private float time;
    public const string Money = "Money";
    public const string BestScoreInSmall = "BestScoreInSmall";
    public const string BestScoreInBig = "BestScoreInBig";
    public const string DeathTime = "DeathTime";
    public const string BuyWhiteBall = "BuyWhiteBall";
    public const string ChooseWhiteBall = "ChooseWhiteBall";
    public const string BuyBlackBall = "BuyBlackBall";
    public const string ChooseBlackBall="ChooseBlackBall";
    public const string NewToPlay = "NewToPlay";
   /// <summary>
   /// The HasKey guards keep existing progress; only missing keys get defaults.
   /// </summary>
   void Awake()
   {
       //设置可以被买的球的初始状态
       if(!PlayerPrefs.HasKey(Money))
       {PlayerPrefs.SetInt(Money,0);}
       if(!PlayerPrefs.HasKey(BestScoreInSmall))
       {PlayerPrefs.SetInt(BestScoreInSmall,0);}
       if(!PlayerPrefs.HasKey(BestScoreInBig))
       {PlayerPrefs.SetInt(BestScoreInBig,0);}
        if(!PlayerPrefs.HasKey(DeathTime))
       {PlayerPrefs.SetInt(DeathTime,0);}
        if(!PlayerPrefs.HasKey(BuyWhiteBall))
       {PlayerPrefs.SetInt(BuyWhiteBall,1);}
        if(!PlayerPrefs.HasKey(ChooseWhiteBall))
       {PlayerPrefs.SetInt(ChooseWhiteBall,1);}
        if(!PlayerPrefs.HasKey(BuyBlackBall))
        {PlayerPrefs.SetInt(BuyBlackBall,1);}
         if(!PlayerPrefs.HasKey(ChooseBlackBall))
        {PlayerPrefs.SetInt(ChooseBlackBall,1);}
         if(!PlayerPrefs.HasKey(NewToPlay))
        {PlayerPrefs.SetInt(NewToPlay,0);}
   }
    private void Start() {
        HighScoreInBig();
        HighScoreInSmall();
        
    }
    private void Update() {
        MoneyControll();
        DeathTimeDisplay();
        time += Time.deltaTime;
        if(time>1)
        {
            DispearShopIntro();
        }
    }

    public void MoneyControll()
    {
        MoneyText.text = PlayerPrefs.GetInt(Money).ToString();
        MoneyText2.text = PlayerPrefs.GetInt(Money).ToString();
    }

    public void DeathTimeDisplay()
    {
        DeathTimeText.text = PlayerPrefs.GetInt(DeathTime).ToString();
    }

    public void HighScoreInBig()
    {
        //用富文本做一些好看的效果
        HighScoreInBigText.text = "最高分:<size=40>"+PlayerPrefs.GetInt(BestScoreInBig)+"</size>";
    }

    public void HighScoreInSmall()
    {
        HighScoreInSmallText.text = "最高分:<size=40>"+PlayerPrefs.GetInt(BestScoreInSmall)+"</size>";
    }
    public void DispearShopIntro()
    {
        // The shop hint only grows after at least one recorded death, and nothing here shrinks it
        // back.
        if(PlayerPrefs.GetInt(DeathTime)>=1)
        {ShopIntro.transform.localScale = Vector3.Lerp(ShopIntro.transform.localScale,new Vector3(1,1,1),Time.deltaTime*8f);}
    }
    
}
