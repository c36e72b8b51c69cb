/*
 * Moves a spawned power-up with small random forces. When it is clicked, it shows the button that
 * matches its object name and then removes itself. Act2PowerUpSpawner sets those names when it
 * creates the objects.
 */
using UnityEngine;

public class Act2PowerUpBehaviour : MonoBehaviour // Setiap Game Object mempunyai Script ini, agar melakukan action yg diperlukan
{
    private Rigidbody2D powerUpRb;

    float floatUp, floatLeft;
    /// <summary>
    /// Read when the component is created, so the manager's Start, which sets instance, must
    /// already have run.
    /// </summary>
    Act2GameManager gameManager = Act2GameManager.instance;
    void Start()
    {
        // The range starts below zero, so some power-ups sink slightly instead of rising. The
        // force is added again every frame.
        floatUp = Random.Range(-.2f, .8f); // Maju mundur
        floatLeft = Random.Range(.4f, .8f);
        powerUpRb = GetComponent<Rigidbody2D>();
        powerUpRb.angularVelocity = Random.Range(-200, 200);
    }

    // Update is called once per frame
    void Update()
    {
        powerUpRb.AddForce(Vector2.up * floatUp);
        powerUpRb.AddForce(Vector2.left * floatLeft);
    }

    private void OnMouseDown()
    {
        // Any click on a power-up clears the Level5 flag.
        if (gameManager.differentLevels.Level5)
        {
            gameManager.differentLevels.Level5 = false;
        }

        // All buttons are hidden first, so only one power-up is offered at a time and a new click
        // replaces an unused one.
        for (int i = 0; i < gameManager.powerUpButtons.Length; i++)
        {
            gameManager.powerUpButtons[i].SetActive(false);
        }

        //for each power up if else statement with this functions implemented in GameManager
        if (name == "FullChargeLaserFO")
        {
            // Only the laser advances currentPowerUp.
            gameManager.currentPowerUp++;
            gameManager.powerUpButtons[0].SetActive(true);
            Destroy(this.gameObject, 0.1f);
        }

        if (name == "SlowMotionFO")
        {
            gameManager.powerUpButtons[1].SetActive(true);
            Destroy(this.gameObject, 0.1f);
        }
        if (name == "TaptoShieldFO")
        {
            gameManager.powerUpButtons[2].SetActive(true);
            Destroy(this.gameObject, 0.1f);
        }
        if (name == "TaptoCanonFO")
        {
            gameManager.powerUpButtons[3].SetActive(true);
            Destroy(this.gameObject, 0.1f);
        }
    }
    private void OnBecameInvisible()
    {
        // The same short delay is used here as for a click.
        Destroy(this.gameObject, 0.1f);
    }
}
