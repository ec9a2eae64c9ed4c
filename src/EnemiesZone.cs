using System.Collections.Generic;
using UnityEngine;

public class EnemiesZone : MonoBehaviour
{
    [SerializeField] private List<EnemyMove> enemies;
    [SerializeField] private List<DistanceEnemy> enemiesDistance;
    public GameObject doorPreFab;

    void Start()
    {
        // Asignar la referencia de esta zona a cada enemigo
        foreach (EnemyMove enemy in enemies)
        {
            enemy.SetZone(this); // Llamamos al método que asigna esta zona al enemigo
        }

        // Asignar la referencia de esta zona a cada enemigo a distancia
        foreach (DistanceEnemy distanceE in enemiesDistance)
        {
            distanceE.SetZone(this); // Llamamos al método que asigna esta zona al enemigo a distancia
        }
    }

    private void Update()
    {
        if (enemies.Count == 0 && enemiesDistance.Count == 0)
        {
            Destroy(gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Verificar si el objeto colisionante es el jugador
        if (collision.gameObject.layer == 7)
        {
            // Activar la movilidad de todos los enemigos
            for (int i = 0; i < enemies.Count; i++)
            {
                enemies[i].setPlayerInZone(true); // Activar la movilidad
            }
            for (int i = 0; i < enemiesDistance.Count; i++)
            {
                enemiesDistance[i].setPlayerInZone(true); // Activar la movilidad
            }

        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Verificar si el objeto colisionante es el jugador
        if (collision.gameObject.layer == 7)
        {
            // Desactivar la movilidad de todos los enemigos
            for (int i = 0; i < enemies.Count; i++)
            {
                enemies[i].setPlayerInZone(false); // Desactivar la movilidad
            }
            for (int i = 0; i < enemiesDistance.Count; i++)
            {
                enemiesDistance[i].setPlayerInZone(false); // Desactivar la movilidad
            }
        }
    }


    // Método para eliminar un enemigo de la lista
    public void RemoveEnemyFromList(EnemyMove EnemyToRemove)
    {
        enemies.Remove(EnemyToRemove);
    }

    public void RemoveDistanceEnemyFromList(DistanceEnemy DistanceRemove)
    {
        enemiesDistance.Remove(DistanceRemove);
    }
}
