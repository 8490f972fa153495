/*
 * Ends the run when this ball enters the trigger of the object named "Bottom", spawning a particle
 * and bumping the saved death count once. It also counts hits against spawned balls for the score.
 * Its statics are reset in Awake because they outlive scene loads.
 */
using UnityEngine;

public class BallTrigger : MonoBehaviour
{   
    public static bool gameOver = false;
    
    public GameObject destroyParticle;
    /// <summary>
    /// This caps the saved DeathTime increment at one per run, even if more bottom trigger events
    /// arrive before Destroy takes effect.
    /// </summary>
    public static int addDeath = 0;
    void Awake()
    {
        gameOver =false;
        addDeath=0;
       
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.name == "Bottom")
        {
            print ("bottomtrigger");
            Instantiate(destroyParticle,gameObject.transform.position,Quaternion.identity);
            gameOver = true;
            addDeath++;
            //记录死亡次数
            if(addDeath==1)
            {
            int Death =  PlayerPrefs.GetInt("DeathTime");
            print("x1"+Death);
            Death++;
             print("x2"+Death);
             PlayerPrefs.SetInt("DeathTime",Death);
            }

            Destroy(gameObject);
        }
      
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
      if(collision.gameObject.tag=="SpawnBall")
      {
          // Each collision with a SpawnBall-tagged object adds one to the count that
          // ScoreController multiplies into the final score.
          ScoreController.Count++;
      }
    }
}
