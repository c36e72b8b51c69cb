/*
 * Switches the gameplay UI to English in Awake when the stored bahasaKey preference equals
 * "english". The start text becomes TAP TO PLAY, and the finish, game-over and not-enough-coins
 * images get their English sprites. Any other value leaves the scene's default assets in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayLanguage : MonoBehaviour
{

    private string en = "english";
    private string bahasaKey = "bahasaKey";
    private string bahasa;
    [SerializeField]
    private Text gameStart;
    [SerializeField]
    private Image finishIndo;
    [SerializeField]
    private Sprite finishEnglish;
    [SerializeField]
    private Image gameOverIndo;
    [SerializeField]
    private Sprite gameOverEnglish;
    [SerializeField]
    private Image _NotEnoughCoinsID;
    [SerializeField]
    private Sprite _NotEnoughCoinsEN;

    void Awake()
    {
        bahasa = PlayerPrefs.GetString(bahasaKey);
        if (bahasa == en)
        {
            gameStart.text = "TAP TO PLAY";
            finishIndo.sprite = finishEnglish;
            gameOverIndo.sprite = gameOverEnglish;
            _NotEnoughCoinsID.sprite = _NotEnoughCoinsEN;
        }
    }
}
