/*
 * A trigger on this object collects objects named "Comet" or "Starfall" that reach it. It adds 2
 * or 3 points to the game manager's score, refreshes the score label and destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Act2TaptoCanonBehaviour : MonoBehaviour
{
    Act2GameManager gameManager;
    

    void Start()
    {
        gameManager = Act2GameManager.instance;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Matching is by exact name, so a comet renamed to anything else, such as
        // "CometDestroyed", is not scored.
        if (collision.gameObject.name == "Comet")
        {
            Debug.Log("Dipanggil");
            gameManager.scoreValue = gameManager.scoreValue + 2;
            gameManager.scoreText.text = "" + gameManager.scoreValue;
            Destroy(collision.gameObject);
        }
        if (collision.gameObject.name == "Starfall")
        {
            Debug.Log("Dipanggil");
            gameManager.scoreValue = gameManager.scoreValue + 3;
            gameManager.scoreText.text = "" + gameManager.scoreValue;
            Destroy(collision.gameObject);
        }
    }
}
