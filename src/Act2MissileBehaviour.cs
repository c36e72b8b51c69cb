using UnityEngine;
using UnityEngine.UI;

public class Act2MissileBehaviour : MonoBehaviour
{

    [SerializeField]
    private float speed;

    private Act2GameManager gameManager;
    private int score;

    void Start()
    {
        gameManager = Act2GameManager.instance;
    }

    // Update is called once per frame
    void FixedUpdate()
    {

        // Moves along the missile's own up axis.
        transform.Translate(Vector2.up * speed * Time.deltaTime);
    }

    private void OnBecameInvisible()
    {
        Destroy(this.gameObject);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // These are separate ifs, so one collider can match the tag and a name. A meteor is pushed
        // up and shown at the QnA count stage.
        if (other.gameObject.tag == "Meteor")
        {
            other.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 1) * 300f);
            other.gameObject.GetComponent<Animator>().SetInteger("DestroyStage", Act2QnAMechanic.instance.count);
            Destroy(this.gameObject);
        }
        // Points: meteor 20, comet 2, starfall 3, fragment 2.
        if (other.gameObject.name == "MeteorDestroyed")
        {
            gameManager.scoreValue = gameManager.scoreValue + 20;
            gameManager.scoreText.text = "" + gameManager.scoreValue;
            DestroyGameobject(other);
            Destroy(other.gameObject, other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length + 0.1f);
        }
        if (other.gameObject.name == "CometDestroyed")
        {
            gameManager.scoreValue = gameManager.scoreValue + 2;
            gameManager.scoreText.text = "" + gameManager.scoreValue;

            // Hitting a comet clears cometWasTouched on the manager.
            gameManager.cometWasTouched = false;

            /*
             * Cek pada Game Manager "checkTaptoCanon", jika bernilai true maka Instantiate prefab "Canon Ball"
             * Prefab diatur pasangkan di Missile saja.
             */
            if (gameManager.checkTaptoCanon == true)
            {
                // While the cannon power-up is active, each comet hit also spawns a cannon ball at
                // this missile.
                InstantiateTaptoCanon();
            }

            DestroyGameobject(other);
        }
        if (other.gameObject.name == "StarfallDestroyed")
        {
            gameManager.scoreValue = gameManager.scoreValue + 3;
            gameManager.scoreText.text = "" + gameManager.scoreValue;


            /*
            * Cek pada Game Manager "checkTaptoCanon", jika bernilai true maka Instantiate prefab "Canon Ball"
            * Prefab diatur pasangkan di Missile saja.
            */
            if (gameManager.checkTaptoCanon == true)
            {
                InstantiateTaptoCanon();
            }

            DestroyGameobject(other);
        }
        if(other.gameObject.name == "MeteorFragmentDestroyed")
        {
            gameManager.scoreValue = gameManager.scoreValue + 2;
            gameManager.scoreText.text = "" + gameManager.scoreValue;


            /*
            * Cek pada Game Manager "checkTaptoCanon", jika bernilai true maka Instantiate prefab "Canon Ball"
            * Prefab diatur pasangkan di Missile saja.
            */
            if (gameManager.checkTaptoCanon == true)
            {
                InstantiateTaptoCanon();
            }

            DestroyGameobject(other);

        }
    }

    /// <summary>
    /// Only comet and meteor names add to countDestroyed and to wave progress; starfall and
    /// fragments do not. The missile and the obstacle are always destroyed.
    /// </summary>
    private void DestroyGameobject(Collider2D other)
    {
        if (other.gameObject.name == "CometDestroyed")
        {
            Act2GameManager.instance.countDestroyed++;
            if (gameManager.waves.value < 0.33f)
            {
                gameManager.waves.value = gameManager.waves.value + 0.33f / gameManager.cometPerWave[0];
            }
            else if (gameManager.waves.value < 0.66f)
            {
                gameManager.waves.value = gameManager.waves.value + 0.33f / gameManager.cometPerWave[1];
            }
            else
            {
                gameManager.waves.value = gameManager.waves.value + 0.33f / gameManager.cometPerWave[2];
            }
        }
        if (other.gameObject.name == "MeteorDestroyed")
        {
            Act2GameManager.instance.countDestroyed++;
            if (gameManager.waves.value < 0.33f)
            {
                gameManager.waves.value = gameManager.waves.value + 0.33f / gameManager.cometPerWave[0];
            }
            else if (gameManager.waves.value < 0.66f)
            {
                gameManager.waves.value = gameManager.waves.value + 0.33f / gameManager.cometPerWave[1];
            }
            else
            {
                gameManager.waves.value = gameManager.waves.value + 0.33f / gameManager.cometPerWave[2];
            }
        }
        Destroy(this.gameObject);
        Destroy(other.gameObject); //other = obstacle
    }


    /*
     * Dibuat void tersendiri agar method ini dapat di baca di method OnTriggerEnter2D
     * Void ini akan meng-Instantiate prefab yg sesuai dgn permintaan dan di destroy 
     * setelah 0.2 detik
     */
    private void InstantiateTaptoCanon()
    {
        // The cannon ball exists for 0.2 seconds.
        GameObject taptoCanon_instance = Instantiate(gameManager.taptoCanoner, transform.position, Quaternion.identity);
        Destroy(taptoCanon_instance, 0.2f);
    }

}
