/*
 * Plays a loading animation, then loads a scene by build index asynchronously and feeds the load
 * progress to the animator each frame. Other scripts reach it through the static instance set in
 * Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingAsyncScene : MonoBehaviour
{
    [SerializeField]
    private Animator loadingAnimator;

    public static LoadingAsyncScene instance;

    private void Awake()
    {
        loadingAnimator = gameObject.GetComponent<Animator>();
    }

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    public IEnumerator LevelCoroutine(int scene)
    {
        loadingAnimator.SetBool("isLoading", true);

        // The fixed 3-second wait comes before the load even starts, so every load takes at least
        // that long.
        yield return new WaitForSeconds(3f);

        AsyncOperation async = SceneManager.LoadSceneAsync(scene);

        while(!async.isDone)
        {
            // Sent once per frame until isDone, so the animator follows the load as it advances.
            loadingAnimator.SetFloat("loadPercent", async.progress);
            Debug.Log("Loading Progress : " + async.progress);

            yield return null;
        }
    }
}
