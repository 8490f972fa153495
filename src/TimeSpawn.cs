using UnityEngine;

public class TimeSpawn : MonoBehaviour
{

    float rotate;
    public GameObject timeParticle;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 5);
        // The integer overload is used, so the spin is a whole number from -3 to 2 degrees per
        // frame.
        rotate = Random.Range(-3, 3);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(0, 0, rotate));
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

        // Pickups do nothing after game over, and only objects tagged SpawnBall collect them.
        if (BallTrigger.gameOver == false && collision.tag == "SpawnBall")
        {
            print("timetrigger");
            TimeEffect();
            Destroy(gameObject);
        }
    }

    void TimeEffect()
    {
        Instantiate(timeParticle, transform.position, Quaternion.identity);
    }
}
