/*
 * Plays the slide sound at full volume, but only while the statusSFX preference is 0, which the
 * code treats as sound on.
 */
using UnityEngine;

public class CutSceneAnimationEvent : MonoBehaviour {

    [SerializeField] private AudioSource SlideSFX;

    public void PlaySlideSFX()
    {
        SlideSFX.volume = 1f;
        if (PlayerPrefs.GetInt("statusSFX") == 0)
        {
            SlideSFX.Play();
        }
        
    }
}
