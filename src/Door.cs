/*
 * When a layer-7 collider enters the trigger, this spawns DoorPreFab at spawnPoint; when it exits,
 * only this component is destroyed, not its GameObject.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    public GameObject DoorPreFab;
    public Transform spawnPoint;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 7)
        {
            Instantiate(DoorPreFab, spawnPoint.position, transform.rotation);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 7)
        {
            Destroy(this);
        }
    }
}
