/*
 * When a layer-7 collider enters the trigger, this calls Win on gameManager; on exit it destroys
 * only this component, not the GameObject.
 */
using UnityEngine;

public class Finish : MonoBehaviour
{
    public GameplayCanvasManager gameManager;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 7)
        {
            print("Terminaste el Nivel!");
            gameManager.Win();
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 7)
        {
            Destroy(this);
        }
    }
}
