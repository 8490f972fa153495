/*
 * Plays this object's AudioSource when a collider tagged Player enters its trigger.
 */
using UnityEngine;

public class PlayGameOver : MonoBehaviour
{   
    void OnTriggerEnter2D(Collider2D collision) {
        if(collision.tag=="Player")
        {
            print("GameOver");
            GetComponent<AudioSource>().Play();
        }
    }
}
