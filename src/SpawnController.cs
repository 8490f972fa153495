/*
 * Lets the player tap or click to drop a ball where the pointer ray hits spawnLayer. Each ball
 * spends one charge, and charges refill one every spawnRecoverTime seconds up to spawnCountMax.
 * Each frame, Update refills charges, shows the count, then polls input. Spawn places the ball at
 * z zero, aims it through its own position and destroys it after four seconds. A miss plays the
 * animator trigger instead, and nothing spawns once BallTrigger.gameOver is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpawnController : MonoBehaviour
{

    public GameObject spawnBall;
    public LayerMask spawnLayer;
    public static int spawnCountMax = 10;
    public static float spawnRecoverTime = 0.8f;
    int spawnCount;
    public Text SpawnCountText;
    float spawnCountTime;
    public Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        spawnCount = spawnCountMax;
    }

    // Update is called once per frame
    void Update()
    {
        if (spawnCount < spawnCountMax)
        {
            // The timer only runs below the cap; at the cap it pauses and keeps its partial value.
            spawnCountTime += Time.deltaTime;
            if (spawnCountTime >= spawnRecoverTime)
            {
                spawnCount += 1;
                // Resetting to zero instead of subtracting drops any overshoot, so a frame that
                // pushes the timer from 0.7 to 1.0 still grants one charge and the extra 0.2 is
                // lost.
                spawnCountTime = 0;
            }
        }

        if (SpawnCountText != null)
            SpawnCountText.text = spawnCount.ToString();

        ClickAndSpawn();
    }

    public void ClickAndSpawn()
    {
        if (spawnCount > 0)
        {

            Ray _ray;
            if (Input.touchCount > 0)
            {
                print(1);
                Touch _touch = Input.touches[0];

                if (_touch.phase == TouchPhase.Began)
                {
                    _ray = Camera.main.ScreenPointToRay(Input.touches[0].position);

                    Spawn(_ray);
                }
            }
            else if (Input.GetMouseButtonDown(0))
            {
                _ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                Spawn(_ray);
            }
        }




    }

    void Spawn(Ray ray)
    {
        if (BallTrigger.gameOver == false)
        {

            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 1000, spawnLayer))
            {

                Vector3 spawnPos = new Vector3(hit.point.x, hit.point.y, 0);


                GameObject ball = Instantiate(spawnBall, spawnPos, Quaternion.identity);

                spawnCount -= 1;
                // Passing the spawn point as the target makes the ball fly along the line from
                // BasePos through where the player pressed.
                ball.GetComponent<SpawnBall>().setTarget(spawnPos);
                Destroy(ball, 4);

            }
            else
            {
                // The animator's first parameter is fired as a trigger, so the animator needs at
                // least one parameter.
                anim.SetTrigger(anim.parameters[0].name);
            }
        }
    }
}
