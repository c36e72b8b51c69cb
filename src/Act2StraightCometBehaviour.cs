/*
 * Gives a falling comet a random spin. Once clicked, it freezes whenever the pointer is outside
 * the bottom third of the screen and moves again while the pointer is inside it. Touching an
 * object named "Health" counts a destroyed comet and advances the waves slider by a share of the
 * current third. The comet destroys itself once no camera sees it.
 */
using UnityEngine;

public class Act2StraightCometBehaviour : MonoBehaviour
{
    [SerializeField]
    private int fallSpeed;
    [SerializeField]
    private bool touched = false;

    private Rect rect;
    private Rigidbody2D cometRB;

    // Start is called before the first frame update
    void Start()
    {
        // Screen coordinates start at the bottom-left, so this rect is the bottom third of the
        // screen in pixels, the same space as Input.mousePosition.
        rect = new Rect(0, 0, Screen.width, Screen.height/3);
        cometRB = GetComponent<Rigidbody2D>();
        // Integer range, so the spin is between -200 and 199 degrees per second.
        cometRB.angularVelocity = Random.Range(-200,200);
    }

    // Update is called once per frame
    void Update()
    {
        // touched is never cleared, so after one click the freeze depends only on the pointer
        // position.
        if (touched && !rect.Contains(Input.mousePosition))
        {
            gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        }
        else
        {
            gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        }
    }

    void OnMouseDown()
    {
        touched = true;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name == "Health")
        {
            Act2GameManager.instance.countDestroyed++;
            if (Act2GameManager.instance.waves.value < 0.33f)
            {
                // For example, cometPerWave[0] set to 10 adds 0.033 per hit, so ten hits fill the
                // first third.
                Act2GameManager.instance.waves.value += 0.33f / Act2GameManager.instance.cometPerWave[0];
            }
            else if (Act2GameManager.instance.waves.value < 0.66f)
            {
                Act2GameManager.instance.waves.value += 0.33f / Act2GameManager.instance.cometPerWave[1];
            }
            else
            {
                Act2GameManager.instance.waves.value += 0.33f / Act2GameManager.instance.cometPerWave[2];
            }
        }
    }

    void OnBecameInvisible()
    {
        Destroy(this.gameObject);
    }
}
