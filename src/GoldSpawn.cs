/*
 * A falling gold pickup that spins at a random rate and removes itself after 5 seconds. It reacts
 * when an object tagged SpawnBall enters its trigger while the run is live. It then spawns a
 * particle and the addGoldCanvas prefab (destroyed after 0.8 s), adds moneyGold to the saved
 * "Money" key, bumps the counters read by GameController and ScoreController, and destroys itself.
 */
using UnityEngine;

public class GoldSpawn : MonoBehaviour
{   public GameObject goldParticle;
    //同上
    public GameObject addGoldCanvas;
    private float rotate;
    //添加完全新手使用

    public static int  goldAddForNew = 0;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject,5);
        // The integer Range gives a spin of -3 to 2 degrees per frame, where 0 means no spin.
        rotate = Random.Range(-3,3);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(0,0,rotate));
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(!BallTrigger.gameOver)
        {
        if(collision.tag =="SpawnBall")
        {   
            goldAddForNew ++ ;
            print("collision");
            
            GoldEffect();
            AddMoney();
            //摧毁
            Destroy(gameObject);
        }}
    }
    void GoldEffect()
    {   //在这个地方实例化一个金币特效和一个加金币字样
        Instantiate(goldParticle,transform.position,Quaternion.identity);
        GameObject canvas = Instantiate(addGoldCanvas,transform.position,Quaternion.identity);
        Destroy(canvas,0.8f);
        
    }
   /// <summary>
   /// This is the gold per pickup, and also the multiplier ScoreController and GameController use
   /// to turn pickup counts into displayed amounts.
   /// </summary>
   public static int moneyGold =10;
    void AddMoney()
    {
        int gold = PlayerPrefs.GetInt("Money")+moneyGold;
        ScoreController.addGoldTime++;
        print("ScoreController.addGoldTime"+ScoreController.addGoldTime);
        PlayerPrefs.SetInt("Money",gold);
    }
}
