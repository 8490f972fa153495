/*
 * Ends the run when this object's renderer is no longer seen by any camera.
 */
using UnityEngine;

public class IfDisappear : MonoBehaviour
{
    void OnBecameInvisible() {//判断是否消失与相机
       if(gameObject)
       {BallTrigger.gameOver=true;}
    }
}
