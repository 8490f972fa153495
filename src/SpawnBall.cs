/*
 * Sends the ball at constant Speed along the direction from the BasePos object toward the point
 * given through setTarget.
 */
using UnityEngine;

public class SpawnBall : MonoBehaviour
{

    public float Speed;
    Transform basePos;
    Vector3 target;
    Vector3 targetV3;

    Rigidbody2D rigid;

    void Start()
    {
        basePos = GameObject.Find("BasePos").transform;

        // Unity runs Start after Instantiate returns, so a setTarget call made right after
        // spawning is already in place here; a target equal to BasePos gives a zero direction and
        // no motion.
        targetV3 = (target - basePos.position).normalized;
        rigid = GetComponent<Rigidbody2D>();
        rigid.velocity = targetV3 * Speed;
    }

    public void setTarget(Vector3 target)
    {
        this.target = target;
    }
}
