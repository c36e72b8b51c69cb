/*
 * Drives one level button: each frame it shows a lock icon in place of the button image whenever
 * the button is not interactable, and a click starts the shared loader's coroutine for this
 * button's scene index.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour
{
    public string textLevel;
    public int intLevel;
    public Image lockImage;
    public Button lvlBtn;
    private Image imageLvlBtn;
    public static LevelSelect curLevelSelect;

    // Start is called before the first frame update
    void Start()
    {
        // The static field ends up holding whichever LevelSelect ran Start last.
        curLevelSelect = this;

        textLevel = GetComponentInChildren<Text>().text;
        lvlBtn = GetComponent<Button>();
        imageLvlBtn = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame, so a change to interactable made elsewhere shows on the next frame.
        if (lvlBtn.IsInteractable())
        {
            lockImage.enabled = false;
            imageLvlBtn.enabled = true;
        }
        else
        {
            lockImage.enabled = true;
            imageLvlBtn.enabled = false;
        }
    }

    public void LevelClicked()
    {
        // A level of 1 is replaced by 50 before loading, and the field keeps 50 for later clicks.
        if(intLevel == 1)
        {
            intLevel = 50;
        }

        // Requires LoadingAsyncScene.instance to have been set by that component's Start.
        StartCoroutine(LoadingAsyncScene.instance.LevelCoroutine(intLevel));
    }
}
