/*
 * Player projectile that moves along its local right axis at speed units per second and removes
 * itself lifeTime seconds after spawning. On a collision it passes through other player bullets
 * and heal potions. It calls Hit with damageBullet on an Enemy, DistanceEnemy or TurretShooting it
 * touches, and it is destroyed on any other contact.
 */
using UnityEngine;

public class BulletPlayer : MonoBehaviour
{
    public float speed = 5f;
    public float lifeTime = 3f;
    public int damageBullet = 20;

    void Start()
    {
        Destroy(gameObject, lifeTime);
    }

    void Update()
    {
        transform.position += transform.right * speed * Time.deltaTime;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        BulletPlayer bullet = collision.gameObject.GetComponent<BulletPlayer>();
        Enemy myEnemy = collision.gameObject.GetComponent<Enemy>();
        DistanceEnemy myDistanceEnemy = collision.gameObject.GetComponent<DistanceEnemy>();
        HealPotion healing = collision.gameObject.GetComponent<HealPotion>();
        TurretShooting turret = collision.gameObject.GetComponent<TurretShooting>();

        // The early returns leave this bullet alive when it touches another player bullet or a
        // heal potion.
        if (bullet)
        {
            return;
        }
        if (healing)
        {
            return;
        }

        if (myEnemy)
        {
            myEnemy.Hit(damageBullet);
            Destroy(gameObject);
        }
        if (myDistanceEnemy)
        {
            myDistanceEnemy.Hit(damageBullet);
            Destroy(gameObject);
        }
        if (turret)
        {
            turret.Hit(damageBullet);
            Destroy(gameObject);
        }
        Destroy(gameObject);
    }
}
