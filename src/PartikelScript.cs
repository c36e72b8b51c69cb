/*
 * Copies target's position and rotation onto this object every frame.
 */
using UnityEngine;

public class PartikelScript : MonoBehaviour {

    [SerializeField]
    Transform target;

    private void Update()
    {
        transform.position = target.position;
        transform.rotation = target.rotation;
    }

}
