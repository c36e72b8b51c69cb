/*
 * Collectible: when a Player-tagged object enters, it clears the player's cekTrigger, counts one
 * lightning, calls addLightning and deactivates itself.
 */
using UnityEngine;

public class LightningScoring : MonoBehaviour
{
    private GameManager gameManager;

    private void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            PlayerScript.curPlayer.cekTrigger = false;
            gameManager.sumLightningScore++;
            gameManager.addLightning();
            gameObject.SetActive(false);
        }
    }
}
