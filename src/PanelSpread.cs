/*
 * Each frame this eases the object's scale toward 1 (open) or 0 (closed). An object named
 * "GameOverPanel" follows BallTrigger.gameOver, and one named "EndNewPanel" follows
 * GameController.EndNew. Every other object follows ifSpread, which BtnController sets.
 */
using UnityEngine;

public class PanelSpread : MonoBehaviour
{   
   public bool ifSpread;//记录按钮是否被按
     private void Update() {

        if(transform.name=="GameOverPanel" )
        {GameOverSpread(); } else if(transform.name=="EndNewPanel" )
        {EndNewSpread();}else
      { if(ifSpread)
      {   
          // Lerping by deltaTime*8 closes a share of the remaining gap each frame, about 13% at 60
          // fps. The scale approaches the target without landing on it exactly.
          transform.localScale = Vector3.Lerp(transform.localScale,new Vector3(1,1,1),Time.deltaTime*8f);
      }
       else
      {
          transform.localScale = Vector3.Lerp(transform.localScale ,new Vector3(0,0,0),Time.deltaTime*8f);
      }}
   }
   void GameOverSpread()
   {
       if(BallTrigger.gameOver)
       {
        transform.localScale = Vector3.Lerp(transform.localScale,new Vector3(1,1,1),Time.deltaTime*8f);

       }else
       {
          
        transform.localScale = Vector3.Lerp(transform.localScale ,new Vector3(0,0,0),Time.deltaTime*8f);
       }
   }
   void EndNewSpread()
   {
       if(GameController.EndNew)
       {
        transform.localScale = Vector3.Lerp(transform.localScale,new Vector3(1,1,1),Time.deltaTime*8f);

       }else
       {
          
        transform.localScale = Vector3.Lerp(transform.localScale ,new Vector3(0,0,0),Time.deltaTime*8f);
       }
   }
   }
