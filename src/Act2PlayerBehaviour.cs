/*
 * Treats any object tagged Meteor or Comet that touches this object as handled. It adds one to the
 * manager's countDestroyed, moves the wave slider forward, and destroys the object. The manager
 * shows the finish only after the slider reaches 1 and countDestroyed reaches countAll, so
 * obstacles that are not shot still count toward the end.
 */
using UnityEngine;
using UnityEngine.SceneManagement; // For Scene manipulation

//This is to make sure game manager is always watching its back
public class Act2PlayerBehaviour : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Meteor")
        {
            Act2GameManager.instance.countDestroyed++;
            // Uses the same thirds rule as the missiles. If cometPerWave[1] is 5, each hit in the
            // middle wave adds 0.066.
            if (Act2GameManager.instance.waves.value < 0.33f)
            {
                Act2GameManager.instance.waves.value = Act2GameManager.instance.waves.value + 0.33f / Act2GameManager.instance.cometPerWave[0];
            }
            else if (Act2GameManager.instance.waves.value < 0.66f)
            {
                Act2GameManager.instance.waves.value = Act2GameManager.instance.waves.value + 0.33f / Act2GameManager.instance.cometPerWave[1];
            }
            else
            {
                Act2GameManager.instance.waves.value = Act2GameManager.instance.waves.value + 0.33f / Act2GameManager.instance.cometPerWave[2];
            }
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "Comet")
        {
            Act2GameManager.instance.countDestroyed++;
            if (Act2GameManager.instance.waves.value < 0.33f)
            {
                Act2GameManager.instance.waves.value = Act2GameManager.instance.waves.value + 0.33f / Act2GameManager.instance.cometPerWave[0];
            }
            else if (Act2GameManager.instance.waves.value < 0.66f)
            {
                Act2GameManager.instance.waves.value = Act2GameManager.instance.waves.value + 0.33f / Act2GameManager.instance.cometPerWave[1];
            }
            else
            {
                Act2GameManager.instance.waves.value = Act2GameManager.instance.waves.value + 0.33f / Act2GameManager.instance.cometPerWave[2];
            }
            Destroy(other.gameObject);
        }
    }

    /// <summary>
    /// GameOver always pauses time, but it adds the score to the coins and shows the game-over
    /// panel only when all three health bars total 0 or less.
    /// </summary>
    void EndGame()
    {
        Act2GameManager.instance.GameOver();
    }
}
