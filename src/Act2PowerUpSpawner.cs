using UnityEngine;

public class Act2PowerUpSpawner : MonoBehaviour
{
    [SerializeField]
    private GameObject[] spawnedObject;
    private GameObject spawningObject;
    private Renderer spawnObjectRend;

    // -------
    // How often we spawn a power up
    // -------
    float waitTime; // a timer of sorts

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The int overload excludes the maximum, so rand is 0 or 1.
        int rand = Random.Range(0, 2);
        waitTime += Time.deltaTime; // timer akan terus menerus berjalan
        // The threshold is re-rolled every frame between 20 and 21 seconds.
        if (waitTime >= Random.Range(20f, 21f))
        {
            // A power-up spawns only if none with that name exists. If one does, the timer keeps
            // running and the check repeats every frame.
            if (GameObject.Find("FullChargeLaserFO") == null && rand == 0)
            {
                SpawnObject(spawnedObject[0], "FullChargeLaserFO");
                    waitTime = 0; // start the timer over
            }
            else if (GameObject.Find("TaptoShieldFO") == null && rand == 1)
            {
                // Uses index 2, so spawnedObject needs at least three entries.
                SpawnObject(spawnedObject[2], "TaptoShieldFO");
                waitTime = 0; // start the timer over
            }
        }
    }


    void SpawnObject(GameObject spawnObject, string spawnObjectName)
    {
        // randX variable will grab a random x axis value for the transform position. This will limit to the range specified by 
        // the horizontal min and max values.
        spawnObjectRend = GetComponent<Renderer>();
        // The spawn x is limited to the width of this object's renderer; y is the spawner's own.
        float min = transform.position.x - spawnObjectRend.bounds.size.x / 2;
        float max = transform.position.x + spawnObjectRend.bounds.size.x / 2;
        // IMO jika convert Vector ke Float langsung buat variable Float dulu sebelum variable Vector itu sendiri
        Vector2 whereToSpawn = new Vector2(Random.Range(min, max), transform.position.y);

        spawningObject = Instantiate(spawnObject, whereToSpawn, Quaternion.identity);
        // Renaming drops the "(Clone)" suffix, so Find here and the name checks in
        // Act2PowerUpBehaviour match.
        spawningObject.name = spawnObjectName;

    }

}
