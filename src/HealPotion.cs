/*
 * Pickup that is always destroyed when an object with PhysicsMovement enters its trigger. It heals
 * the player only if current life is below maxLife, and caps life at maxLife afterward.
 */
using UnityEngine;

public class HealPotion : MonoBehaviour
{
    public float healLife = 20f;

    private PhysicsMovement playerHealth;

    private void Awake()
    {
        playerHealth = FindObjectOfType<PhysicsMovement>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        PhysicsMovement myPlayer = collision.gameObject.GetComponent<PhysicsMovement>();
        if (myPlayer != null)
        {
            if(playerHealth.currentLife < playerHealth.maxLife)
            {
                // Destroy is deferred to the end of the frame, so the healing below still runs.
                Destroy(gameObject);
                playerHealth.currentLife += healLife;
                print("El jugador se curo " + healLife.ToString() + " de vida");
                myPlayer.healthImage.fillAmount = myPlayer.currentLife / myPlayer.maxLife;
            }
            else
            {
                Destroy(gameObject);
            }

            // This is the cap: with maxLife 100, a life of 90 plus 20 gives 110, which is cut back
            // to 100.
            if (playerHealth.currentLife > playerHealth.maxLife)
            {
                playerHealth.currentLife = playerHealth.maxLife;
            }
        }
    }
}
