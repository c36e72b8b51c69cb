/*
 * Drives one meteor. Each frame it turns physics back on when Act2QnAMechanic has neither ancur
 * nor tembak set, it removes itself once no camera sees it, and on reaching the object named
 * "Health" it counts as handled and moves the wave slider forward.
 */
using UnityEngine.UI;
using UnityEngine;

/*
 * This is to make meteor and all of its components function
 */
public class Act2MeteorBehaviour : MonoBehaviour
{
    [SerializeField]
    private int fallSpeed;
    [SerializeField]
    private Transform[] meteorFPositions;
    [SerializeField]
    private GameObject[] meteorFragments;
    private GameObject meteor;
    private int count;
    private void Update()
    {
        meteor = GameObject.Find("MeteorDestroyed");
        if (Act2QnAMechanic.instance.ancur || Act2QnAMechanic.instance.tembak)
        {
            if (meteor != null)
            {
            }
        }
        else
        {
            // When isKinematic is false, gravity and forces move the body again.
            gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
        }
    }

    private void OnBecameInvisible()
    {
        Destroy(this.gameObject);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name == "Health")
        {
            print("touched Health");
            // Counts toward countAll in the manager, which must be reached before the level can
            // finish.
            Act2GameManager.instance.countDestroyed++;
            // The slider runs in thirds, one per wave, and each obstacle adds 0.33 divided by that
            // wave's comet total. With 10 comets in wave 0, each one adds 0.033.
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
        }
    }

    private void SummonMeteorFragment()
    {
        if (GameObject.Find("MeteorFragment1") == null)
        {
            
        }
    }
}
