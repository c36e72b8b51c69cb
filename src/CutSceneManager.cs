/*
 * Runs a cutscene. Awake starts the background music. Start begins loading the destination scene
 * in the background with activation held back. NextCutscene steps the animator's cutscene integer
 * from 0 to 1 to 2. GoToLevelDestination stops the music and lets the preloaded scene activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CutSceneManager : MonoBehaviour
{
    AsyncOperation async;
    [SerializeField] private int levelDestination;
    [SerializeField] private Animator cutSceneAnimator;
    [SerializeField] private AudioSource BGMCutscene;

    void Awake()
    {
        BGMCutscene.volume = 0.3f;
        BGMCutscene.Play();
    }
    //Menjalankan coroutine untuk load level selanjutnya
    public void Start()
    {
        StartCoroutine(LoadingLevel(levelDestination));
    }

    IEnumerator LoadingLevel(int level)
    {
        //async untuk memberi aba aba bahwa load scene akan dilakukan
        async = SceneManager.LoadSceneAsync(level);
        // With activation disabled, Unity stalls the load near completion and isDone stays false.
        // The loop keeps yielding until GoToLevelDestination re-enables activation.
        async.allowSceneActivation = false;
        while (!async.isDone)
        {
            yield return null;
        }
    }

    //Memberitahu animator untuk ganti scene selanjutnya
    public void NextCutscene()
    {
        if (cutSceneAnimator.GetInteger("cutscene") == 0)
        {
            cutSceneAnimator.SetInteger("cutscene", 1);
        }
        else if (cutSceneAnimator.GetInteger("cutscene") == 1)
        {
            cutSceneAnimator.SetInteger("cutscene", 2);
        }
    }
    public void GoToLevelDestination()
    {
        BGMCutscene.Stop();
        // Relies on Start's coroutine having already assigned async.
        async.allowSceneActivation = true;
    }

    public void SpeedAnimation()
    {
        Debug.Log(cutSceneAnimator.GetCurrentAnimatorStateInfo(0)); ///untuk testing
    }
}
