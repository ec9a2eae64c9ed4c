/*
 * Ranged enemy that acts only while its zone has flagged the player as inside. Each frame it
 * approaches, holds or backs away depending on distance, fires a bullet prefab on a countdown, and
 * turns to face the player. Hit lowers life and plays a sound, and at zero or below the enemy is
 * destroyed and leaves a potion and another enemyPreFab at its spot. When destroyed, it removes
 * itself from its assigned EnemiesZone so the zone can count the enemies that remain.
 */
using UnityEngine;

public class DistanceEnemy : MonoBehaviour
{
    public float life = 100f;
    public float speed;
    public float stoppingDistance;
    public float retreatDistance;
    public float offset;

    /// <summary>
    /// Seconds left until the next shot. It resets to startTimeShots after each shot and only
    /// counts down while Chase runs, so it freezes while the player is outside the zone.
    /// </summary>
    private float timeBtwShoots;
    public float startTimeShots;

    public GameObject bullet;
    private Transform player;
    private Animator distanceAnim;
    private Vector2 movement;
    private Rigidbody2D rb;

    public GameObject potionPreFab;
    public GameObject enemyPreFab;

    private AudioSource audioSource;
    public AudioClip hurtEnemy;
    public AudioClip shootEnemy;
    private EnemySpawner spawnerRef;

    public Transform spawnPoint;

    // Control de actividad en la zona
    private bool isPlayerInZone; // Indica si el jugador está en la zona
    private EnemiesZone myZone;

    private void Awake()
    {
        distanceAnim = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
    }

    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<PhysicsMovement>().transform;
        rb = GetComponent<Rigidbody2D>();
        timeBtwShoots = startTimeShots;
    }

    // Update is called once per frame
    void Update()
    {
        if (isPlayerInZone)
        {
            Chase();
        }
    }

    private void Chase()
    {
        // There are three distance bands: beyond stoppingDistance the enemy approaches, between
        // retreatDistance and stoppingDistance it stands still, and below retreatDistance it backs
        // off. At a distance exactly equal to either threshold, no branch runs and the isMoving
        // flag keeps its previous value.
        if (Vector2.Distance(transform.position, player.position) > stoppingDistance)
        {
            transform.position = Vector2.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
            distanceAnim.SetBool("isMoving", true);
        }
        else if (Vector2.Distance(transform.position, player.position) < stoppingDistance && Vector2.Distance(transform.position, player.position) > retreatDistance)
        {
            transform.position = transform.position;
            distanceAnim.SetBool("isMoving", false);
        }
        else if (Vector2.Distance(transform.position, player.position) < retreatDistance)
        {
            // A negative max step makes MoveTowards move the enemy away from the player at speed.
            transform.position = Vector2.MoveTowards(transform.position, player.position, -speed * Time.deltaTime);
            distanceAnim.SetBool("isMoving", true);
        }

        if (timeBtwShoots <= 0)
        {
            Instantiate(bullet, spawnPoint.position, Quaternion.identity);
            timeBtwShoots = startTimeShots;
            audioSource.PlayOneShot(shootEnemy);
        }
        else
        {
            timeBtwShoots -= Time.deltaTime;
        }

        Vector2 lookDir = player.position - transform.position;
        float angle = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg;
        rb.rotation = angle;
        lookDir.Normalize();
        movement = lookDir;
        transform.rotation = Quaternion.Euler(0, 0, angle + offset);
    }

    public void Hit(int quant)
    {
        life -= quant;
        print(life.ToString() + " HP Distance Enemy");
        audioSource.PlayOneShot(hurtEnemy);
        if (life <= 0)
        {
            Death();
        }
    }

    private void Death()
    {
        // Destroy takes effect at the end of the frame, so transform is still valid for the two
        // Instantiate calls below.
        Destroy(gameObject);
        Instantiate(potionPreFab, transform.position, transform.rotation);
        Instantiate(enemyPreFab, transform.position, transform.rotation);
    }

    public void SetupEnemy(EnemySpawner spawner)
    {
        spawnerRef = spawner;
    }

    public void setPlayerInZone(bool newState)
    {
        isPlayerInZone = newState;
    }

    public void SetZone(EnemiesZone newZone)
    {
        myZone = newZone;
    }

    private void OnDestroy()
    {
        if (myZone != null)
        {
            myZone.RemoveDistanceEnemyFromList(this);
        }
    }

}
