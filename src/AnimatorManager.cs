/*
 * Holds three Animator references assigned in the Inspector, exposes them through read-write
 * properties and publishes itself through a static instance.
 */
using UnityEngine;

public class AnimatorManager : MonoBehaviour
{
    [SerializeField] private Animator canvasUIAnimator;
    [SerializeField] private Animator mainMenuAnimator;
    [SerializeField] private Animator loadingAnimator;

    public Animator CanvasUIAnimator
    {
        get { return canvasUIAnimator; }
        set { canvasUIAnimator = value; }
    }

    public Animator MainMenuAnimator
    {
        get { return mainMenuAnimator; }
        set { mainMenuAnimator = value; }
    }

    public Animator LoadingAnimator
    {
        get { return loadingAnimator; }
        set { loadingAnimator = value; }
    }

    public static AnimatorManager instance;

    // Start is called before the first frame update
    void Start()
    {
        // Assigned in Start, so code reading instance before this Start runs sees no value.
        instance = this;
    }
}
