/*
 * Steps through a start gate, then enter, stay and exit phases for three waves, then a finish
 * state. In each phase it spawns prefab 0 as "Comet" and prefab 3 as "Meteor" at random x
 * positions. The counts live on Act2GameManager: SpawnObject increments them and each phase change
 * resets them to 0. A phase ends when both counts equal that phase's numbers in gameManager.wave.
 * Comets come on a timer except the last one of a phase, which waits for an empty field. At most
 * one live "Meteor" exists at a time.
 */
using UnityEngine;

public class Act2SpawnManager : MonoBehaviour
{
    /// <summary>
    /// Cached in Start from the singleton, which must already exist by then.
    /// </summary>
    Act2GameManager gameManager;
    GameObject spawningObject;
    Renderer spawnObjectRend;
    Waves currentWave;
    [SerializeField]
    GameObject[] spawnedObjects = new GameObject[6];
    [SerializeField]
    float[] timeAppearPerWave;
    /// <summary>
    /// Not reset on a phase change, so time left over from one phase counts toward the next phase's
    /// first comet.
    /// </summary>
    float waitTime;

    private void Start()
    {
        gameManager = Act2GameManager.instance;
        currentWave = Waves.start;
        waitTime = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (currentWave == Waves.start)
        {
            // Set on every frame of the start state. Update keeps running at timeScale 0, so the
            // tap can still be noticed.
            Time.timeScale = 0;
            if (gameManager.checkTapToPlay)
            {
                Time.timeScale = 1;
                currentWave = Waves.wave1enter;
            }
        }
        // A plain if rather than else if, so the frame that leaves start also runs the first
        // phase.
        if (currentWave == Waves.wave1enter)
        {
            // Timed comets cover all but the last one. For example, with enter.comet 5,
            // currentComet values 0 to 3 spawn four comets on the timer, and the fifth waits for
            // the branch below.
            if (gameManager.currentComet < gameManager.wave[0].enter.comet - 1)
            {
                // deltaTime is scaled, so the timer stops whenever timeScale is 0.
                waitTime += Time.deltaTime;
                if (waitTime >= timeAppearPerWave[0])
                {
                    SpawnObject(spawnedObjects[0], "Comet");
                    waitTime = 0;
                }
            }
            else
            {
                // The final comet waits until no object named Comet, CometDestroyed or Meteor
                // remains. With a comet count of 0, neither branch matches and no comet spawns.
                if (gameManager.currentComet == gameManager.wave[0].enter.comet - 1 && GameObject.Find("Comet") == null && GameObject.Find("CometDestroyed") == null && GameObject.Find("Meteor") == null)
                {
                    SpawnObject(spawnedObjects[0], "Comet");
                }
            }

            // Checking both names blocks a new meteor while one is live or still marked destroyed.
            if (gameManager.currentMeteor < gameManager.wave[0].enter.meteor && GameObject.Find("Meteor") == null && GameObject.Find("MeteorDestroyed") == null)
            {
                // A comet blocks the meteor only until cometWasTouched is set on the game manager.
                if (gameManager.cometWasTouched || GameObject.Find("Comet") == null)
                {
                    SpawnObject(spawnedObjects[3], "Meteor");
                }
            }

            // Needs exact equality of both counts. With counts 0 and 0 the phase ends at once.
            if (gameManager.currentComet == gameManager.wave[0].enter.comet && gameManager.currentMeteor == gameManager.wave[0].enter.meteor)
            {
                gameManager.currentComet = 0;
                gameManager.currentMeteor = 0;
                // Counters are zeroed so the next phase's targets start from zero.
                currentWave = Waves.wave1stay;
            }
        }
        else if (currentWave == Waves.wave1stay)
        {
            // Same rules as the enter phase, using the stay counts of wave 0.
            if (gameManager.currentComet < gameManager.wave[0].stay.comet - 1)
            {
                waitTime += Time.deltaTime;
                if (waitTime >= timeAppearPerWave[0])
                {
                    SpawnObject(spawnedObjects[0], "Comet");
                    waitTime = 0;
                }
            }
            else
            {
                if (gameManager.currentComet == gameManager.wave[0].stay.comet - 1 && GameObject.Find("Comet") == null && GameObject.Find("CometDestroyed") == null && GameObject.Find("Meteor") == null)
                {
                    SpawnObject(spawnedObjects[0], "Comet");
                }
            }

            if (gameManager.currentMeteor < gameManager.wave[0].stay.meteor && GameObject.Find("Meteor") == null && GameObject.Find("MeteorDestroyed") == null)
            {
                if (gameManager.cometWasTouched || GameObject.Find("Comet") == null)
                {
                    SpawnObject(spawnedObjects[3], "Meteor");
                }
            }

            if (gameManager.currentComet == gameManager.wave[0].stay.comet && gameManager.currentMeteor == gameManager.wave[0].stay.meteor)
            {
                gameManager.currentComet = 0;
                gameManager.currentMeteor = 0;
                currentWave = Waves.wave1exit;
            }
        }
        else if (currentWave == Waves.wave1exit)
        {
            // Exit phase of wave 0, then hands over to wave 1.
            if (gameManager.currentComet < gameManager.wave[0].exit.comet - 1)
            {
                waitTime += Time.deltaTime;
                if (waitTime >= timeAppearPerWave[0])
                {
                    SpawnObject(spawnedObjects[0], "Comet");
                    waitTime = 0;
                }
            }
            else
            {
                if (gameManager.currentComet == gameManager.wave[0].exit.comet - 1 && GameObject.Find("Comet") == null && GameObject.Find("CometDestroyed") == null && GameObject.Find("Meteor") == null)
                {
                    SpawnObject(spawnedObjects[0], "Comet");
                }
            }

            if (gameManager.currentMeteor < gameManager.wave[0].exit.meteor && GameObject.Find("Meteor") == null && GameObject.Find("MeteorDestroyed") == null)
            {
                if (gameManager.cometWasTouched || GameObject.Find("Comet") == null)
                {
                    SpawnObject(spawnedObjects[3], "Meteor");
                }
            }

            if (gameManager.currentComet == gameManager.wave[0].exit.comet && gameManager.currentMeteor == gameManager.wave[0].exit.meteor)
            {
                gameManager.currentComet = 0;
                gameManager.currentMeteor = 0;
                currentWave = Waves.wave2enter;
            }
        }
        else if (currentWave == Waves.wave2enter)
        {
            // Wave 2 phases read wave[1] and timeAppearPerWave[1].
            if (gameManager.currentComet < gameManager.wave[1].enter.comet - 1)
            {
                waitTime += Time.deltaTime;
                if (waitTime >= timeAppearPerWave[1])
                {
                    SpawnObject(spawnedObjects[0], "Comet");
                    waitTime = 0;
                }
            }
            else
            {
                if (gameManager.currentComet == gameManager.wave[1].enter.comet - 1 && GameObject.Find("Comet") == null && GameObject.Find("CometDestroyed") == null && GameObject.Find("Meteor") == null)
                {
                    SpawnObject(spawnedObjects[0], "Comet");
                }
            }

            if (gameManager.currentMeteor < gameManager.wave[1].enter.meteor && GameObject.Find("Meteor") == null && GameObject.Find("MeteorDestroyed") == null)
            {
                if (gameManager.cometWasTouched || GameObject.Find("Comet") == null)
                {
                    SpawnObject(spawnedObjects[3], "Meteor");
                }
            }

            if (gameManager.currentComet == gameManager.wave[1].enter.comet && gameManager.currentMeteor == gameManager.wave[1].enter.meteor)
            {
                gameManager.currentComet = 0;
                gameManager.currentMeteor = 0;
                currentWave = Waves.wave2stay;
            }
        }
        else if (currentWave == Waves.wave2stay)
        {
            if (gameManager.currentComet < gameManager.wave[1].stay.comet - 1)
            {
                waitTime += Time.deltaTime;
                if (waitTime >= timeAppearPerWave[1])
                {
                    SpawnObject(spawnedObjects[0], "Comet");
                    waitTime = 0;
                }
            }
            else
            {
                if (gameManager.currentComet == gameManager.wave[1].stay.comet - 1 && GameObject.Find("Comet") == null && GameObject.Find("CometDestroyed") == null && GameObject.Find("Meteor") == null)
                {
                    SpawnObject(spawnedObjects[0], "Comet");
                }
            }

            if (gameManager.currentMeteor < gameManager.wave[1].stay.meteor && GameObject.Find("Meteor") == null && GameObject.Find("MeteorDestroyed") == null)
            {
                if (gameManager.cometWasTouched || GameObject.Find("Comet") == null)
                {
                    SpawnObject(spawnedObjects[3], "Meteor");
                }
            }

            if (gameManager.currentComet == gameManager.wave[1].stay.comet && gameManager.currentMeteor == gameManager.wave[1].stay.meteor)
            {
                gameManager.currentComet = 0;
                gameManager.currentMeteor = 0;
                currentWave = Waves.wave2exit;
            }
        }
        else if (currentWave == Waves.wave2exit)
        {
            if (gameManager.currentComet < gameManager.wave[1].exit.comet - 1)
            {
                waitTime += Time.deltaTime;
                if (waitTime >= timeAppearPerWave[1])
                {
                    SpawnObject(spawnedObjects[0], "Comet");
                    waitTime = 0;
                }
            }
            else
            {
                if (gameManager.currentComet == gameManager.wave[1].exit.comet - 1 && GameObject.Find("Comet") == null && GameObject.Find("CometDestroyed") == null && GameObject.Find("Meteor") == null)
                {
                    SpawnObject(spawnedObjects[0], "Comet");
                }
            }

            if (gameManager.currentMeteor < gameManager.wave[1].exit.meteor && GameObject.Find("Meteor") == null && GameObject.Find("MeteorDestroyed") == null)
            {
                if (gameManager.cometWasTouched || GameObject.Find("Comet") == null)
                {
                    SpawnObject(spawnedObjects[3], "Meteor");
                }
            }

            if (gameManager.currentComet == gameManager.wave[1].exit.comet && gameManager.currentMeteor == gameManager.wave[1].exit.meteor)
            {
                gameManager.currentComet = 0;
                gameManager.currentMeteor = 0;
                currentWave = Waves.wave3enter;
            }
        }
        else if (currentWave == Waves.wave3enter)
        {
            // Wave 3 phases read wave[2] and timeAppearPerWave[2].
            if (gameManager.currentComet < gameManager.wave[2].enter.comet - 1)
            {
                waitTime += Time.deltaTime;
                if (waitTime >= timeAppearPerWave[2])
                {
                    SpawnObject(spawnedObjects[0], "Comet");
                    waitTime = 0;
                }
            }
            else
            {
                if (gameManager.currentComet == gameManager.wave[2].enter.comet - 1 && GameObject.Find("Comet") == null && GameObject.Find("CometDestroyed") == null && GameObject.Find("Meteor") == null)
                {
                    SpawnObject(spawnedObjects[0], "Comet");
                }
            }

            if (gameManager.currentMeteor < gameManager.wave[2].enter.meteor && GameObject.Find("Meteor") == null && GameObject.Find("MeteorDestroyed") == null)
            {
                if (gameManager.cometWasTouched || GameObject.Find("Comet") == null)
                {
                    SpawnObject(spawnedObjects[3], "Meteor");
                }
            }

            if (gameManager.currentComet == gameManager.wave[2].enter.comet && gameManager.currentMeteor == gameManager.wave[2].enter.meteor)
            {
                gameManager.currentComet = 0;
                gameManager.currentMeteor = 0;
                currentWave = Waves.wave3stay;
            }
        }
        else if (currentWave == Waves.wave3stay)
        {
            if (gameManager.currentComet < gameManager.wave[2].stay.comet - 1)
            {
                waitTime += Time.deltaTime;
                if (waitTime >= timeAppearPerWave[2])
                {
                    SpawnObject(spawnedObjects[0], "Comet");
                    waitTime = 0;
                }
            }
            else
            {
                if (gameManager.currentComet == gameManager.wave[2].stay.comet - 1 && GameObject.Find("Comet") == null && GameObject.Find("CometDestroyed") == null && GameObject.Find("Meteor") == null)
                {
                    SpawnObject(spawnedObjects[0], "Comet");
                }
            }

            if (gameManager.currentMeteor < gameManager.wave[2].stay.meteor && GameObject.Find("Meteor") == null && GameObject.Find("MeteorDestroyed") == null)
            {
                if (gameManager.cometWasTouched || GameObject.Find("Comet") == null)
                {
                    SpawnObject(spawnedObjects[3], "Meteor");
                }
            }

            if (gameManager.currentComet == gameManager.wave[2].stay.comet && gameManager.currentMeteor == gameManager.wave[2].stay.meteor)
            {
                gameManager.currentComet = 0;
                gameManager.currentMeteor = 0;
                currentWave = Waves.wave3exit;
            }
        }
        else if (currentWave == Waves.wave3exit)
        {
            if (gameManager.currentComet < gameManager.wave[2].exit.comet - 1)
            {
                waitTime += Time.deltaTime;
                if (waitTime >= timeAppearPerWave[2])
                {
                    SpawnObject(spawnedObjects[0], "Comet");
                    waitTime = 0;
                }
            }
            else
            {
                if (gameManager.currentComet == gameManager.wave[2].exit.comet - 1 && GameObject.Find("Comet") == null && GameObject.Find("CometDestroyed") == null && GameObject.Find("Meteor") == null)
                {
                    SpawnObject(spawnedObjects[0], "Comet");
                }
            }

            if (gameManager.currentMeteor < gameManager.wave[2].exit.meteor && GameObject.Find("Meteor") == null && GameObject.Find("MeteorDestroyed") == null)
            {
                if (gameManager.cometWasTouched || GameObject.Find("Comet") == null)
                {
                    SpawnObject(spawnedObjects[3], "Meteor");
                }
            }

            // The last phase also waits until no object named MeteorFragment1, MeteorFragment2 or
            // MeteorFragment3 exists.
            if (gameManager.currentComet == gameManager.wave[2].exit.comet && gameManager.currentMeteor == gameManager.wave[2].exit.meteor && GameObject.Find("MeteorFragment1") == null && GameObject.Find("MeteorFragment2") == null && GameObject.Find("MeteorFragment3") == null)
            {
                gameManager.currentComet = 0;
                gameManager.currentMeteor = 0;
                currentWave = Waves.finish;
            }
        }
        else if (currentWave == Waves.finish)
        {
            // The state never leaves finish, so these lines repeat on every later frame.
            gameManager.waves.value = 1;
            gameManager.TheEnd();
        }
    }

    /// <summary>
    /// Needs a Renderer on this spawner. x is uniform across its bounds width and y is the
    /// spawner's own y; for example, x 0 and width 6 give x from -3 to 3. The name is set so the
    /// Find checks above can see the object. Only the exact names "Comet" and "Meteor" raise a
    /// counter.
    /// </summary>
    private void SpawnObject(GameObject spawnObject, string spawnObjectName)
    {
        spawnObjectRend = GetComponent<Renderer>();
        float left = transform.position.x - spawnObjectRend.bounds.size.x / 2;
        float right = transform.position.x + spawnObjectRend.bounds.size.x / 2;
        Vector2 randomPosition = new Vector2(Random.Range(left, right), transform.position.y);

        spawningObject = Instantiate(spawnObject, randomPosition, Quaternion.identity);
        spawningObject.name = spawnObjectName;
        if (spawnObjectName == "Comet")
        {
            gameManager.currentComet++;
        }
        if (spawnObjectName == "Meteor")
        {
            gameManager.currentMeteor++;
        }
    }
}
