using UnityEngine;

public class Enemy : MonoBehaviour
{
    [SerializeField] private int life = 100;
    [SerializeField] private float speed = 5f;

    private Transform player;
    private EnemySpawner spawnerRef;
    private Rigidbody2D rb;

    private Animator zombieAnim;
    private AudioSource audioSource;
    public AudioClip chasing;

    private Vector2 movement;

    private void Awake()
    {
        zombieAnim = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // FindObjectOfType returns null when no PhysicsMovement exists, so reading .transform
        // would then throw here.
        player = FindObjectOfType<PhysicsMovement>().transform;// Busca el objeto "Player" en la escena.
        rb = GetComponent<Rigidbody2D>(); // Busco el RigidBody2D. Froozen Rotation ON
        audioSource.PlayOneShot(chasing);
    }

    public void Hit(int quant)
    {
        life -= quant;
        print(life.ToString() + " HP Melee Enemy");

        // Uses <= so overshooting damage still kills. For example, life 100 after four hits of 30
        // is -20.
        if (life <= 0)
        {
            Death();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Vector genera la direccion y folora en 2D del enemigo
        Vector2 lookDir = player.position - transform.position;

        // Asigno en el rigidbody la rotacion del enemigo
        rb.rotation = Mathf.Atan2(lookDir.y, lookDir.x) * Mathf.Rad2Deg;

        //Guardo la vector de la posicion 
        lookDir.Normalize();
        // Normalized so speed alone sets the step length. On top of the player, Normalize yields
        // zero and the enemy stops.
        movement = lookDir;

    }

    /// <summary>
    /// Movement is applied here so the rigidbody moves in step with physics.
    /// </summary>
    private void FixedUpdate()
    {
        moveEnemy(movement);
    }

    //Setear la fisica de movimiento
    private void moveEnemy(Vector2 direction)
    {
        // Inside FixedUpdate, Time.deltaTime gives the fixed step. With speed 5 and a 0.02 s step,
        // that is 0.1 units per step.
        rb.MovePosition((Vector2)transform.position + (direction * speed * Time.deltaTime));
    }

    private void Death()
    {
        Destroy(gameObject);
    }

    public void SetupEnemy(EnemySpawner spawner)
    {
        spawnerRef = spawner;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        PhysicsMovement myPlayer = collision.gameObject.GetComponent<PhysicsMovement>();

        // Anything on layer 7 must carry PhysicsMovement, since myPlayer is used unchecked.
        if(collision.gameObject.layer == 7)
        {
            myPlayer.Hit(5);
            zombieAnim.SetBool("isAttack", true);
        }   
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 7)
        {
            // Clearing isAttack lets the animator leave the attack state.
            zombieAnim.SetBool("isAttack", false);
        }
    }
}
