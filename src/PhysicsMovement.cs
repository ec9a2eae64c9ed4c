using UnityEngine;
using UnityEngine.UI;

public class PhysicsMovement : MonoBehaviour
{
    [SerializeField] public float movementSpeed = 5f;
    [SerializeField] public float offset;
    [SerializeField] private float fireRate = 0.2f;
    private Rigidbody2D _rigidBody;

    public float maxLife = 100f;

    public BulletPlayer bulletPrefab;

    public Transform spawnPoint;
    public Transform character;

    public GameplayCanvasManager gpManager;
    private Animator playerAnim;
    private AudioSource audioSource;

    public AudioClip hurtPlayer;
    public AudioClip deathPlayer;
    public AudioClip shootPlayer;
    public AudioClip healPlayer;
    public AudioClip dashPlayer;

    private float axisV;
    private float axisH;

    public Image healthImage;
    public float currentLife;

    private float timerFire;

    private float activeMoveSpeed;
    public float dashSpeed;
    public float dashLength = 0.5f;
    public float dashCooldown = 1f;

    private float dashCounter;
    private float dashCoolCounter;

    private TrailRenderer _trailRenderer;

    private void Awake()
    {
        currentLife = maxLife;
        _rigidBody = GetComponent<Rigidbody2D>();
        playerAnim = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
        _trailRenderer = GetComponent<TrailRenderer>();
    }
    
    // Start is called before the first frame update
    void Start()
    {
        timerFire = fireRate;
        healthImage.fillAmount = currentLife / maxLife;
        activeMoveSpeed = movementSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        Movement();
        Dash();
    }

    private void FixedUpdate()
    {
        //Ejes XY+
        Vector3 moveDir = new Vector3(axisH, axisV, 0.0f).normalized;        
        //Rigidbody2D
        _rigidBody.MovePosition(transform.position + moveDir * activeMoveSpeed * Time.fixedDeltaTime);
    }
    public void Hit(int quant)
    {
        currentLife -= quant;
        print( currentLife.ToString() + " HP Player");
        healthImage.fillAmount = currentLife / maxLife;
        audioSource.PlayOneShot(hurtPlayer);

        // Uso PlayOneShot porque es muy corta la musica. El GPT lo explica:
        //PlayOneShot es útil cuando deseas reproducir un sonido breve o efecto de sonido que no requiere reiniciar la pista completa de audio. Es una excelente opción para efectos de sonido como disparos, impactos o sonidos ambientales.
        //Play ejecuta musica de fondo que se repite. El audio si lo configuro  Loop por defecto

        if (currentLife <= 0)
        {
            Death();
            gpManager.OnLose();
            audioSource.PlayOneShot(deathPlayer);
        }
    }

    private void Death()
    {
        print("EL JUGADOR MURIO");
    }

    private void Shoot()
    {
        if (!gpManager.isPause)
        {
            Instantiate(bulletPrefab, spawnPoint.position, transform.rotation);
            audioSource.PlayOneShot(shootPlayer);
        }
    }

    private void LateUpdate()
    {
        // Dejo la animacion de CAMINAR
        if (axisH == 0 && axisV == 0)
        {
            playerAnim.SetBool("isRunning", false);
        }
        else
        {
            playerAnim.SetBool("isRunning", true);
        }
    }    

    private void Movement()
    {
        axisH = Input.GetAxisRaw("Horizontal");
        axisV = Input.GetAxisRaw("Vertical");

        //Input Mouse Apuntar
        if (!gpManager.isPause)
        {
            Vector3 objectPosition = character.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
            float angle = Mathf.Atan2(objectPosition.y, objectPosition.x) * Mathf.Rad2Deg;
            character.rotation = Quaternion.Euler(0, 0, angle + offset);
        }
        //Input Click Disparo
        if (Input.GetMouseButtonDown(0) && timerFire >= fireRate)
        {
            Shoot();
            timerFire = 0f;
        }

        if (timerFire < fireRate)
        {
            timerFire += Time.deltaTime;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 11)
        {
            audioSource.PlayOneShot(healPlayer);
        }
    }

    public void Dash()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (dashCoolCounter <= 0 && dashCounter <= 0)
            {
                activeMoveSpeed = dashSpeed;
                dashCounter = dashLength;
                audioSource.PlayOneShot(dashPlayer);
                _trailRenderer.emitting = true;
            }
        }

        if (dashCounter > 0)
        {
            dashCounter -= Time.deltaTime;

            if (dashCounter <= 0)
            {
                activeMoveSpeed = movementSpeed;
                dashCoolCounter = dashCooldown;
                _trailRenderer.emitting = false;
            }
        }

        if (dashCoolCounter > 0)
        {
            dashCoolCounter -= Time.deltaTime;
        }
    }
}
