/*
 * Pins the four border objects to the screen edges, then runs one of two schedules depending on
 * the scene name. In "Main" it spawns the main ball and repeatedly drops gold and time pickups
 * while BallTrigger.gameOver is false. In any other scene it runs a timed tutorial that changes
 * the hint text and drops gold from 11 seconds on. At 23 seconds it sets EndNew, saves NewToPlay
 * as 1 and destroys itself. Each frame it slows the spawned ball while TimeZoneEffect.speedDown is
 * set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GameController : MonoBehaviour
{
    public GameObject leftBorder;
    public GameObject rightBorder;
    public GameObject bottomBorder;
    public GameObject topBorder;
    public GameObject goldPrefeb;
    public GameObject timePrefeb;
    public GameObject MainBall;
    GameObject Ball;
    public Text FeelText;
    public  static bool EndNew = false;
    public Text  GoldText;
    // Start is called before the first frame update
    void Start()
    {
        // Viewport (0,0.5) is the left edge at mid height, (1,0.5) the right, (0.5,0) the bottom
        // and (0.5,1) the top.
        leftBorder.transform.position = Camera.main.ViewportToWorldPoint(new Vector3 (0,0.5f,0));
        rightBorder.transform.position = Camera.main.ViewportToWorldPoint(new Vector3 (1,0.5f,0));
        bottomBorder.transform.position = Camera.main.ViewportToWorldPoint(new Vector3 (0.5f,0,0));
        topBorder.transform.position = Camera.main.ViewportToWorldPoint(new Vector3 (0.5f,1,0));
        if(SceneManager.GetActiveScene().name=="Main")
        {
        //设置随机球
         Vector3 mainBallSpawnPos = new Vector3(Random.Range(-2,2),4,0);
         // The integer Random.Range excludes its upper bound, so the ball starts at an x of -2,
         // -1, 0 or 1, at height 4.
         Ball =  Instantiate(MainBall,mainBallSpawnPos,Quaternion.identity);
       //设置随机金币
       InvokeRepeating("GoldSpawn1",Random.Range(2,3),Random.Range(3,4));
       //设置随机时间
       InvokeRepeating("TimeSpawn",Random.Range(3,5),Random.Range(6,10));}else
       {
           Invoke("ChangeTextToSpawnBall",5);
           Invoke("ChangeTextToGold",10);
           // With int arguments, Range(11,11) returns 11 and Range(1,2) returns 1, so tutorial
           // gold falls every second starting at 11 seconds.
           InvokeRepeating("GoldSpawn1",Random.Range(11,11),Random.Range(1,2));
           Invoke("ChangeTextToCount",16);
           Invoke("ChangeTextToEnd",21);
           // EndNew is static, so it stays true after this object is destroyed, which keeps the
           // EndNewPanel open.
           Invoke("FinalEndNew",23);
       }

      
    }

    // Update is called once per frame
    void Update()
    {   
        // Ball is only assigned in "Main", so the tutorial scene skips this.
        if(Ball!=null)
        {
            if(TimeZoneEffect.speedDown)
            {
                // The slow state is drag 4 and gravity 0.3; otherwise these are reset to 0 and 1
                // every frame, overriding values set elsewhere.
                Ball.GetComponent<Rigidbody2D>().drag=4;
                Ball.GetComponent<Rigidbody2D>().gravityScale=0.3f;
            }else{Ball.GetComponent<Rigidbody2D>().drag=0;
                Ball.GetComponent<Rigidbody2D>().gravityScale=1;}
        }
    }
    void GoldSpawn1()
    {
        // The repeating invoke keeps firing after the run ends; this check is what stops new
        // pickups.
        if(!BallTrigger.gameOver)
        {
         Vector3 goldspawnPos = new Vector3(Random.Range(-2,2),5,0);
         Instantiate(goldPrefeb,goldspawnPos,Quaternion.identity);}
        
    }
    void TimeSpawn()
    {   
        if(!BallTrigger.gameOver)
        { 
        Vector3 timespawnPos = new Vector3(Random.Range(-2,2),5,0);
        Instantiate(timePrefeb,timespawnPos,Quaternion.identity);  }
    }
    void ChangeTextToSpawnBall()
    {
        FeelText.text = "圆心到手指的直线方向射出小球";
    }
    void ChangeTextToGold()
    {
        FeelText.text = "尝试着吃一些掉下来的金币吧";
    }
    void ChangeTextToCount()
    {
        FeelText.text = "真正游戏中射出的小球是有次数限制的!!!";
    }
    void ChangeTextToEnd()
    {
        FeelText.text = "差不多就这样辣开始真正的游戏吧";
    }
    void FinalEndNew()
    {
        EndNew = true;
        FeelText.text = string.Empty;
        // The earned gold is the pickup count times the value per pickup, so 7 pickups at 10 shows
        // 70.
        GoldText.text =  "在体验里获取到了"+GoldSpawn.goldAddForNew*GoldSpawn.moneyGold+"金币！";
    //设置游戏已经玩过
    PlayerPrefs.SetInt("NewToPlay",1);
        // Destroying this behaviour also ends its remaining Invoke and InvokeRepeating calls,
        // which stops the tutorial gold.
        Destroy(gameObject);
    }
}
