/*
 * Drives one shop toggle, using two saved flags keyed "Buy"+name and "Choose"+name to show the
 * lock, buy button or choose button. Buying charges the shared "Money" key. Choosing copies the
 * toggle's sprite onto the main ball or spawn ball renderer and clears the Choose flag of every
 * sibling toggle in the same group that is off. Start builds the keys, reads the price from
 * ChangeCost and calls InitialStatus, which may switch the toggle on. The selection sound is held
 * back until ifPlay runs one second later.
 */
using UnityEngine;
using UnityEngine.UI;
public class ChangeImageController : MonoBehaviour
{  
    public GameObject MainBall;
    public GameObject SpawnBall;
    /// <summary>
    /// This is the ToggleGroup's object; its children are the sibling items whose Choose flags get
    /// cleared.
    /// </summary>
    private GameObject Parent;
    public Text CostText;
    public GameObject BuyBtn;
    public GameObject ChooseBtn;
    public GameObject Lock;
    public Animator anim;

    private int Gold;
    private int Price;
   

    private bool ifRotate;//选中的的，转动
   
    private GameObject childImage;
    
    private string BuyPlayerPrefName;
    private string ChoosePlayerPrefName;
    //声音
    public AudioClip isonClip;
    public AudioClip BuyClip;
    public AudioClip ChooseClip;
    public AudioClip notEnoughMoneyClip;

    /// <summary>
    /// This stays false for the first second so the initial toggle setup makes no sound.
    /// </summary>
    private bool ifPlayClip;

    void Start()
    {
           //获取父物体
        Parent = GetComponent<Toggle>().group.gameObject;
        //初始化PlayerPrefName；
        BuyPlayerPrefName = "Buy" + gameObject.name;
        // The keys depend on the object name. Renaming an item loses its saved state, and items
        // named WhiteBall or BlackBall match the defaults seeded by PlayerPrefebController.
        ChoosePlayerPrefName = "Choose" + gameObject.name;//获取物体的图片(子物体的图片)
        childImage = GetComponent<Toggle>().targetGraphic.gameObject;
        // This needs a ChangeCost component on the same object.
        Price =GetComponent<ChangeCost>().Cost;
        Gold = PlayerPrefs.GetInt("Money");
        //设置上Cost
        if(Price ==0){CostText.text=string.Empty;}else
        {CostText.text = Price.ToString()+"￥";}
        InitialStatus();
        // The one-second delay lets InitialStatus set the toggle without triggering the selection
        // sound.
        Invoke("ifPlay",1);
    }

    void Update()
    {
        if(ifRotate)
        {//转动
            // This rotates one degree per frame, so the spin speed depends on the frame rate.
            childImage.transform.Rotate(new Vector3(0,0,1));
        }
    }
    
    /// <summary>
    /// When on: an unbought item shows Buy only, and a bought one shows Choose, gray if not chosen
    /// and green if chosen. When off: Buy hides, and Choose stays visible in green only for a
    /// chosen item. Rotation follows isON in both cases.
    /// </summary>
    public void ChangeMainBall(bool isON)

    {
        if(isON)
        {   //播放声音
            if(ifPlayClip)
            {playClip(isonClip);}
            if(PlayerPrefs.GetInt(BuyPlayerPrefName)==0)
            {
                BuyBtn.SetActive(true);
                ChooseBtn.SetActive(false);
            }
            else
            {   
                BuyBtn.SetActive(false);
                if(PlayerPrefs.GetInt(ChoosePlayerPrefName)==0)
                {
                    ChooseBtn.SetActive(true);
                    ChooseBtn.transform.Find("ChooseBtn").GetComponent<Image>().color=Color.gray;
                }else
                {
                    ChooseBtn.SetActive(true);
                     ChooseBtn.transform.Find("ChooseBtn").GetComponent<Image>().color=new Color(0.6f,0.8f,0.34f);
                }
                
            }
            ifRotate = isON;
        }
        else
        {
    
            BuyBtn.SetActive(false);
            if(PlayerPrefs.GetInt(ChoosePlayerPrefName)==1)
                {
                    ChooseBtn.SetActive(true);
                     ChooseBtn.transform.Find("ChooseBtn").GetComponent<Image>().color=new Color(0.6f,0.8f,0.34f);
                }else
                {
                    ChooseBtn.SetActive(false);
                }
            ifRotate =isON;
        }
    }
    
    void ifPlay()
    {
        ifPlayClip = true;
    }
    void playClip(AudioClip clip)
    {
        GetComponent<AudioSource>().clip = clip;
        GetComponent<AudioSource>().Play();
    }
    public void Buy()
    {   
        // The balance is read again because other components change "Money" after Start.
        Gold = PlayerPrefs.GetInt("Money");
        // A price equal to the balance is allowed, so 100 with 100 gold leaves 0.
        if(Price<=Gold)
        {   //播放购买声音
            playClip(BuyClip);
            PlayerPrefs.SetInt("Money",(Gold-Price));
            Gold = PlayerPrefs.GetInt("Money");
            PlayerPrefs.SetInt(BuyPlayerPrefName,1);
            BuyBtn.SetActive(false);
            Lock.SetActive(false);
            ChooseBtn.SetActive(true);
        }
        else
        { //播放无钱声
            playClip(notEnoughMoneyClip);
            // A failed purchase writes nothing to prefs; it only plays the clip and fires the
            // Animator's "NotEnough" trigger.
            anim.SetTrigger("NotEnough");
          
        }
    }
    public void Choose()
    {   //播放选择声音
        playClip(ChooseClip);
        Sprite sprite = GetComponent<Toggle>().targetGraphic.GetComponent<Image>().sprite;
        // An assigned MainBall means this item skins the main ball; otherwise SpawnBall must be
        // assigned.
        if(MainBall!=null)
        { MainBall.GetComponent<SpriteRenderer>().sprite = sprite;}else
        {
            SpawnBall.GetComponent<SpriteRenderer>().sprite = sprite;
        }
        PlayerPrefs.SetInt(ChoosePlayerPrefName,1);
        ChooseBtn.transform.Find("ChooseBtn").GetComponent<Image>().color=new Color(0.6f,0.8f,0.34f);
        // This runs after this item's flag is set, and it resets only siblings whose toggle is
        // off, so this item's flag survives while its toggle is on.
        SetToggleChildNotChoose();
    }
    void InitialStatus()
    {
        print("InitialStatus");
        // A bought and chosen item reapplies its sprite to the ball at scene start, which is how a
        // choice carries over between sessions.
        if(PlayerPrefs.GetInt(BuyPlayerPrefName)==1)
        {
            Lock.SetActive(false);
            if(PlayerPrefs.GetInt(ChoosePlayerPrefName)==1)
            {
                ChooseBtn.SetActive(true);
                ChooseBtn.transform.Find("ChooseBtn").GetComponent<Image>().color=new Color(0.6f,0.8f,0.34f);
                Sprite sprite = GetComponent<Toggle>().targetGraphic.GetComponent<Image>().sprite;
                if(MainBall!=null)
                { MainBall.GetComponent<SpriteRenderer>().sprite = sprite;}else
                {
                    SpawnBall.GetComponent<SpriteRenderer>().sprite = sprite;
                }
                GetComponent<Toggle>().isOn = true;
            }
        }else
        {
            Lock.SetActive(true);
        }
    }
    void SetToggleChildNotChoose()
    {
        // Every child of the group parent needs a Toggle and a child named "Choose", or the
        // lookups below throw.
        int childCount = Parent.transform.GetChildCount();
        
        for(int i =0;i<childCount;i++)
        {
            GameObject child = Parent.transform.GetChild(i).gameObject;
            if(!child.GetComponent<Toggle>().isOn)
            {
                // This writes the same key that the sibling's own script uses as its choose key,
                // since both are built from "Choose" plus the object name.
                PlayerPrefs.SetInt("Choose"+child.name,0);
                child.transform.Find("Choose").gameObject.SetActive(false);
            }
        }
    }
    
}
