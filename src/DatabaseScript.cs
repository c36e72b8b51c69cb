/*
 * Runs the level-select and settings screen. Start shows the score and coins, reads the unlocked
 * level count and applies the stored BGM and SFX volumes to the audio sources and sliders. Update
 * enables the unlocked level buttons and writes a slider value back to PlayerPrefs whenever it
 * differs from the stored one. SliderUp plays the second SFX source as a preview at the current
 * SFX volume.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DatabaseScript : MonoBehaviour
{
    [SerializeField]
    private Text textScoreValue, textCoinsValue;
    private int levelOpenValue;
    public Button[] arLevelButton;
    [SerializeField]
    private AudioSource myAudioBGM;
    [SerializeField]
    private AudioSource[] myAudioSFXs;
    [SerializeField]
    private Slider mySliderBGM, mySliderSFX;
    private float volBGM, volSFX;

    private string bahasaKey = "bahasaValue";
    private string levelOpenKey = "levelOpen";
    private string myBGMKey = "paramBGM";
    private string mySFXKey = "paramSFX";
    private string myScoreKey = "scoreValue";
    private string myCoinsKey = "coinsValue";

    void Start()
    {
        textScoreValue.text = PlayerPrefs.GetInt(myScoreKey).ToString();
        textCoinsValue.text = PlayerPrefs.GetInt(myCoinsKey).ToString();
        // Offset by 2: a stored levelOpen of 3 enables buttons 0 and 1. With no key stored the
        // value is -2, and the loop in Update enables no button.
        levelOpenValue = PlayerPrefs.GetInt(levelOpenKey) - 2;
        volBGM = PlayerPrefs.GetFloat(myBGMKey, 1);
        volSFX = PlayerPrefs.GetFloat(mySFXKey, 1);
        myAudioBGM.volume = volBGM;
        foreach (AudioSource audioSource in myAudioSFXs)
        {
            audioSource.volume = volSFX;
        }
        mySliderBGM.value = volBGM;
        mySliderSFX.value = volSFX;
    }

    void Update()
    {
        for (int i = 0; i <= levelOpenValue; i++)
        {
            arLevelButton[i].interactable = true;
        }

        volBGM = mySliderBGM.value;
        if (volBGM != PlayerPrefs.GetFloat(myBGMKey))
        {
            PlayerPrefs.SetFloat(myBGMKey, volBGM);
        }

        volSFX = mySliderSFX.value;
        if (volSFX != PlayerPrefs.GetFloat(mySFXKey))
        {
            PlayerPrefs.SetFloat(mySFXKey, volSFX);
        }
    }

    public void SliderUp()
    {
        myAudioSFXs[1].volume = volSFX;
        myAudioSFXs[1].Play();
    }
}
