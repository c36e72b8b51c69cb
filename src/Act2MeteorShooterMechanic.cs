using UnityEngine;

public class Act2MeteorShooterMechanic : MonoBehaviour
{
    [SerializeField]
    private GameObject missile;
    [SerializeField]
    private Transform canon;

    public static Act2MeteorShooterMechanic instance;
    public Transform comet;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        canon = GameObject.Find("CanonShoot").transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Fires one missile per raise of ancur or tembak, clearing both so the next frame does not
        // fire again.
        if (Act2QnAMechanic.instance.ancur || Act2QnAMechanic.instance.tembak)
        {
            Instantiate(missile, canon.position, canon.rotation);
            Act2QnAMechanic.instance.ancur = false;
            Act2QnAMechanic.instance.tembak = false;
        }
    }

}
