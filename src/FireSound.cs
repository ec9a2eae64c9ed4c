/*
 * Plays this object's AudioSource while an object on layer 7 is inside its trigger, and stops it
 * when that object leaves.
 */
using UnityEngine;

public class FireSound : MonoBehaviour
{
    private AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.layer == 7)
        {
            audioSource.Play();
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 7)
        {
            audioSource.Stop();
        }
    }
}
