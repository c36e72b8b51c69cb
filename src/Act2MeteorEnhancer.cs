/*
 * Each physics step, when the manager's cometAmount is below 1, rounds the wave slider value up.
 */
using UnityEngine;

public class Act2MeteorEnhancer : MonoBehaviour // To enhance all level comets stat
{
    private Act2GameManager gameManager;
    void Start()
    {
        gameManager = Act2GameManager.instance;
    }

    private void FixedUpdate()
    {
        if (gameManager.cometAmount < 1)
        {
            float progress = Mathf.Ceil(gameManager.waves.value);
        }
    }
}
