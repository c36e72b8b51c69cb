/*
 * Keeps one music object alive across scene loads and plays it only in gameplay scenes. Each
 * frame, Update checks the active scene. For build indices 1 to 24 that are not Main Menu, it
 * plays or resumes the track at 0.3 volume when statusBGM is 0 and stops it when statusBGM is 1.
 * In any other scene it pauses the track.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]
public class DontDestroyObject : MonoBehaviour {

    private AudioSource _audio;
    private string myBGMKey = "statusBGM";

    void Awake()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("music");

        // The search includes this object itself, so more than one match means a surviving copy
        // already exists and this copy destroys itself.
        if (objs.Length > 1)
        {
            Destroy(this.gameObject);
        }

        DontDestroyOnLoad(this.gameObject);
    }

    void Update()
    {
        _audio = gameObject.GetComponent<AudioSource>();
        if (!SceneManager.GetActiveScene().name.Equals("Main Menu") &&
            SceneManager.GetActiveScene().buildIndex >= 1 &&
            SceneManager.GetActiveScene().buildIndex <= 24)
        {
            if (_audio != null)
            {
                _audio.enabled = true;
                _audio.volume = 0.3f;
                if (PlayerPrefs.GetInt(myBGMKey) == 0)
                {
                    if (!_audio.isPlaying)
                    {
                        _audio.Play();
                    }
                    else
                    {
                        _audio.UnPause();
                    }
                }
                else if (PlayerPrefs.GetInt(myBGMKey) == 1)
                {
                    _audio.Stop();
                }
            }
            else
            {
                Debug.Log("nothing attached?");
            }
        }
        else
        {
            _audio.Pause();
        }
    }
}
