/*
 * Scrolls the renderer's texture horizontally by one unit per second of game time. It moves the
 * line to z 20 while stopCanon is set and to z -70 otherwise.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class DashLine : MonoBehaviour
{


    void Update()
    {
        Vector2 offset = new Vector2(Time.time * 1, 0);
        GetComponent<Renderer>().material.mainTextureOffset = offset;

        if (PlayerScript.curPlayer.stopCanon == true)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, 20);
        }
        else
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, -70f);
        }
    }
}
