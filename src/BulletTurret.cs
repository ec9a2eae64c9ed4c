/*
 * Enemy projectile aimed once at the object tagged Player. Awake finds that object, and Start sets
 * a constant Rigidbody2D velocity toward where the player is at that moment, so the bullet does
 * not steer afterwards. Touching a PhysicsMovement deals damageBullet, touching an EnemyBullet is
 * ignored, and any other contact destroys it.
 */
using UnityEngine;

public class BulletTurret : MonoBehaviour
{
    private GameObject player;
    private Rigidbody2D rb;

    public float bulletSpeed;
    public int damageBullet;

    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        Vector3 dir = player.transform.position - transform.position;
        rb.velocity = new Vector2(dir.x, dir.y).normalized * bulletSpeed;
        // This is the angle of the reversed direction, so the bullet's right axis points 180
        // degrees away from its travel.
        float rotation = Mathf.Atan2(-dir.y, -dir.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0, 0, rotation);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        PhysicsMovement playerMov = collision.gameObject.GetComponent<PhysicsMovement>();
        EnemyBullet enemyBullet = collision.gameObject.GetComponent<EnemyBullet>();
        
        if (enemyBullet)
        {
            return;
        }
        if (playerMov)
        {
            playerMov.Hit(damageBullet);
            Destroy(gameObject);
        }
        Destroy(gameObject);
    }
}
