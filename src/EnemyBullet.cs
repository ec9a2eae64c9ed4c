/*
 * Moves a bullet toward where the PhysicsMovement object stood at Start. It damages that object on
 * contact and destroys itself on arrival or on hitting anything but another EnemyBullet.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
    public float speed;
    private Transform player;
    private Vector2 target;

    public int damageBullet = 20;

    void Start()
    {
        player = FindObjectOfType<PhysicsMovement>().transform; 
        // The target is copied only once, so the bullet flies to a fixed point rather than
        // following the player.
        target = new Vector2(player.position.x, player.position.y);
    }

    void Update()
    {
        transform.position = Vector2.MoveTowards(transform.position, target, speed * Time.deltaTime);

        if (transform.position.x == target.x && transform.position.y == target.y)
        {
            DestroyBullet();
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        PhysicsMovement myPlayer = collision.gameObject.GetComponent<PhysicsMovement>();
        EnemyBullet distanceBullet = collision.gameObject.GetComponent<EnemyBullet>();

        // When two bullets collide, the contact is ignored and both keep flying.
        if (distanceBullet)
        {
            return;
        }
        if (myPlayer)
        {
            myPlayer.Hit(damageBullet);
            Destroy(gameObject);
        }
        Destroy(gameObject);
    }

    private void DestroyBullet()
    {
        Destroy(gameObject);
    }
}
