/*
 * Spawns a ball where a tap or click ray hits spawnLayer, spending one of up to spawnCountMaxInNew
 * charges. Charges regain one each spawnRecoverTime seconds while below the cap. Update refills
 * first, then polls input. Spawn flattens the hit point to z zero and aims the ball through that
 * point. It destroys the ball after four seconds and plays an animator trigger on a miss. Nothing
 * spawns once BallTrigger.gameOver is true.
 */
using UnityEngine;

public class SpawnControllerInNew : MonoBehaviour
{
    public GameObject spawnBall;
    public LayerMask spawnLayer;
    public static int spawnCountMaxInNew = 1000;
    public static float spawnRecoverTime = 0.8f;
    int spawnCount;
    float spawnCountTime;
    public Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        spawnCount = spawnCountMaxInNew;
    }

    // Update is called once per frame
    void Update()
    {
        if (spawnCount < spawnCountMaxInNew)
        {
            spawnCountTime += Time.deltaTime;
            if (spawnCountTime >= spawnRecoverTime)
            {
                // At most one charge is regained per frame, and the leftover time beyond
                // spawnRecoverTime is discarded.
                spawnCount += 1;
                spawnCountTime = 0;
            }
        }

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

                // Only the first touch's Began phase spawns, so a held finger creates one ball.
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
            // The ray reaches at most 1000 units and only hits colliders on spawnLayer.
            if (Physics.Raycast(ray, out hit, 1000, spawnLayer))
            {

                Vector3 spawnPos = new Vector3(hit.point.x, hit.point.y, 0);


                GameObject ball = Instantiate(spawnBall, spawnPos, Quaternion.identity);

                spawnCount -= 1;
                ball.GetComponent<SpawnBall>().setTarget(spawnPos);
                Destroy(ball, 4);

            }
            else
            {
                anim.SetTrigger(anim.parameters[0].name);
            }
        }
    }
}
