using UnityEngine;

public class TimeZoneEffect : MonoBehaviour
{
    float speedDownTime = 1.8f;

    /// <summary>
    /// Static and shared: it stays set until the last running effect ends.
    /// </summary>
    public static bool speedDown;
    static int running;
    // Start is called before the first frame update
    void Start()
    {
        running++;
        speedDown = true;
        Destroy(gameObject, speedDownTime);
    }

    // Update is called once per frame
    void Update()
    {
        // The lerp eases toward a scale of 10 and never quite reaches it within the 1.8 seconds.
        transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(10, 10, 10), Time.deltaTime);
    }

    private void OnDestroy()
    {
        speedDown = --running > 0;
    }
}
