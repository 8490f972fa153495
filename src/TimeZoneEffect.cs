using UnityEngine;

public class TimeZoneEffect : MonoBehaviour
{
    float speedDownTime = 1.8f;

    /// <summary>
    /// Static and shared, so when one effect ends it clears the flag even if another is still
    /// running.
    /// </summary>
    public static bool speedDown;
    // Start is called before the first frame update
    void Start()
    {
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
        speedDown = false;
    }
}
