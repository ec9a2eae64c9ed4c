using UnityEngine;

public class EnemyMove : MonoBehaviour
{
    [SerializeField] private float patrolSpeed = 2f;
    [SerializeField] private float chaseSpeed = 4f;
    [SerializeField] private float minDistToChase = 10f;
    [SerializeField] private float minDistToStop = 2f;

    [SerializeField] private Transform[] wayPoints;
    [SerializeField] private PhysicsMovement player;

    private float minDist = 0.1f;
    private int index;
    private int damage = 10;
    private int dir = 1;

    // Control de actividad en la zona
    private bool isPlayerInZone; // Indica si el jugador está en la zona
    private EnemiesZone myZone;

    private void Update()
    {
        // Comprobar si el jugador está dentro del rango de detección y en la zona del enemigo
        if (Vector2.Distance(transform.position, player.transform.position) <= minDistToChase && isPlayerInZone)
        {
            Chase();
        }
        else
        {
            Patrol();
        }
    }

    private void Patrol()
    {
        if (Vector2.Distance(transform.position, wayPoints[index].position) <= minDist)
        {
            index += dir;

            if (index >= wayPoints.Length)
            {
                dir = -1;
                index = wayPoints.Length - 1;
            }

            if (index < 0)
            {
                dir = 1;
                index = 0;
            }
        }

        // Movimiento aplicado independientemente de si el jugador está en la zona
        transform.position = Vector2.MoveTowards(transform.position, wayPoints[index].position, patrolSpeed * Time.deltaTime);
    }

    private void Chase()
    {
        if (Vector2.Distance(transform.position, player.transform.position) <= minDistToStop)
        {
            return; // Si está muy cerca, deja de moverse
        }

        // El movimiento se aplica tanto al jugador en el área como no
        transform.position = Vector2.MoveTowards(transform.position, player.transform.position, chaseSpeed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        PhysicsMovement myPlayer = collision.GetComponent<PhysicsMovement>();
        if (myPlayer != null)
        {
            myPlayer.Hit(damage); // Daño aplicado al jugador
        }
    }

    // Método para establecer si el jugador está en la zona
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
        myZone.RemoveEnemyFromList(this);
    }
}
