/*
 * Shifts each background layer against this object's per-frame movement, scaled by that layer's
 * depth.
 */
using UnityEngine;

public class Parallax : MonoBehaviour {

    public Transform[] backgrounds;
    private float[] parallaxScales;
    public float smoothing;

    private Vector3 previousCameraPosition;

    void Start() {
        previousCameraPosition = transform.position;

        parallaxScales = new float[backgrounds.Length];
        for (int i = 0; i < parallaxScales.Length; i++) {
            parallaxScales[i] = backgrounds[i].position.z * -1;
        }

    }

    void LateUpdate() {
        for (int i = 0; i < backgrounds.Length; i++) {
            // The scale is divided by smoothing: a layer at z = -4 with smoothing 2 moves 2 units
            // the opposite way for each unit moved.
            Vector3 parallax = (previousCameraPosition - transform.position) * (parallaxScales[i] / smoothing);
            backgrounds[i].position = new Vector3(backgrounds[i].position.x + parallax.x, 
                                                    backgrounds[i].position.y + parallax.y, backgrounds[i].position.z);
        }

        // Saved last, so the next frame sees only its own movement.
        previousCameraPosition = transform.position;
    }

}
