/*
 * Handles coin pickup: an object tagged Player entering the trigger adds 2 to the GameManager coin
 * total, refreshes its text and deactivates the coin so it cannot be collected twice.
 */
using UnityEngine;

public class CoinScoring : MonoBehaviour
{

    GameManager gameManager;
    void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            PlayerScript.curPlayer.cekTrigger = false;
            gameManager.sumCoinScore += 2;
            gameManager.addCoin();
            gameObject.SetActive(false);
        }
    }
}
