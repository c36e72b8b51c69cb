/*
 * Drives the camera from the player's shared state on PlayerScript.curPlayer. Update zooms the
 * orthographic size and tilts the camera toward the player's zRotate. LateUpdate moves it, after
 * all Update calls in the frame. While stopCanon is set, it eases toward the cameraStop point
 * picked by cameraStopCounter; otherwise it tracks the target on x with y clamped. After three
 * seconds the lower y bound is dropped, so the vertical clamp only holds early on.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    [SerializeField]
    private float yMin;
    /// <summary>
    /// Upper bound so large that in practice only yMin limits the clamp.
    /// </summary>
    private float yMax = 999999;

    [SerializeField]
    private Transform target;

    [SerializeField]
    private float size = 25f;
    private float pengatur;
    private Camera myCamera;
    public GameObject[] cameraStop;
    private float time;


    // Use this for initialization
    void Awake()
    {
        myCamera = this.gameObject.GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        // Once more than three seconds have built up, yMin becomes so low that the clamp in
        // LateUpdate stops limiting downward movement.
        if (time > 3) { yMin = -999999; }

        if (PlayerScript.curPlayer.stopCanon == true && myCamera.orthographicSize < size)
        {
            // Zooms out by 0.1 per frame until size is reached, so a gap of 5 takes 50 frames.
            myCamera.orthographicSize += 0.1f;
        }
        if (PlayerScript.curPlayer.stopCanonGoLeft == true || PlayerScript.curPlayer.stopCanonGoRight == true || PlayerScript.curPlayer.stopCanonGoMid == true)
        {
            if (myCamera.orthographicSize > 20.0f)
            {
                myCamera.orthographicSize -= 0.1f;
            }
        }

        // A lerp factor of 0.1 covers a tenth of the remaining angle each frame, so the tilt eases
        // in instead of snapping.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(transform.rotation.x, transform.rotation.y, PlayerScript.curPlayer.zRotate), 0.1f);
    }

    void LateUpdate()
    {
        if (PlayerScript.curPlayer.stopCanon == true)
        {
            // cameraStopCounter must be a valid index into cameraStop, or this throws.
            this.gameObject.transform.position = Vector3.Lerp(transform.position, cameraStop[PlayerScript.curPlayer.cameraStopCounter].transform.position, 0.1f);
        }
        else
        {
            if (PlayerScript.curPlayer.shoot == true && (PlayerScript.curPlayer.stopCanonGoLeft == false || PlayerScript.curPlayer.stopCanonGoRight == false))
            {
                gameObject.transform.position = Vector3.Lerp(transform.position, new Vector3(target.position.x, target.position.y + 1, transform.position.z), 0.3f);
            }
            else if (PlayerScript.curPlayer.stopCanonGoLeft == true || PlayerScript.curPlayer.stopCanonGoRight == true)
            {
                // Snaps straight to the target with no easing; x follows freely while y is clamped
                // to the yMin..yMax range.
                transform.position = new Vector3(target.position.x, Mathf.Clamp(target.position.y, yMin, yMax), transform.position.z);
            }
            else
            {
                transform.position = new Vector3(target.position.x, Mathf.Clamp(target.position.y, yMin, yMax), transform.position.z);
            }
        }


    }

}
