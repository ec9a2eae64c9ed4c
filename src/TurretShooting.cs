/*
 * Stationary turret that faces the player every frame and, while the player is within
 * distanceToShoot, fires bulletPrefab on a timer. Hit subtracts damage from life and plays a hurt
 * sound. At zero or below, the turret is destroyed and a potion prefab appears where it stood.
 */
using UnityEngine;

public class TurretShooting : MonoBehaviour
{
    public GameObject bulletPrefab;
    public Transform bulletPosition;
    public Transform player;
    public float offset;

    private Vector2 movement;
    public float life;
    public GameObject potionPreFab;
    public float distance;
    public float distanceToShoot;

    public float timeBtwShoots;

    public AudioClip hurtEnemy;
    public AudioClip shootEnemy;
    public AudioSource audioSource;

    private Animator turretAnimator;
    private Rigidbody2D rb;
    private float timeToShot;
    
    // Start is called before the first frame update
    void Start()
    {
        // The player is found by its PhysicsMovement component, so one must exist in the scene
        // when Start runs.
        player = FindObjectOfType<PhysicsMovement>().transform;
        rb = GetComponent<Rigidbody2D>();
        turretAnimator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        Rotation();
        
    }

    private void Shoot()
    {
        Instantiate(bulletPrefab, bulletPosition.position, Quaternion.identity);
        audioSource.PlayOneShot(shootEnemy);

    }

    private void Rotation()
    {
        // Vector genera la direccion y folora en 2D del enemigo
        Vector2 lookDir = player.position - transform.position;

        // Asigno en el rigidbody la rotacion del enemigo
        rb.rotation = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg;

        //Guardo la vector de la posicion 
        lookDir.Normalize();
        movement = lookDir;

        transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg + offset);

        distance = Vector2.Distance(transform.position, player.transform.position);

        // The timer only grows while the player is in range and keeps its value when they leave.
        // With timeBtwShoots at 1.5, the first shot comes just over 1.5 seconds of in-range time
        // later, and then the timer restarts at 0.
        if (distance < distanceToShoot)
        {
            timeToShot += Time.deltaTime;
            if (timeToShot > timeBtwShoots)
            {
                timeToShot = 0f;
                Shoot();
                // isShooting is true only on the frame of a shot and false on other in-range
                // frames, and out of range it is left unchanged.
                turretAnimator.SetBool("isShooting", true);
            }
            else
            {
                turretAnimator.SetBool("isShooting", false);
            }
        }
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
        Destroy(gameObject);
        Instantiate(potionPreFab,transform.position, transform.rotation);
    }

}
