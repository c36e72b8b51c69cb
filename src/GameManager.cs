/*
 * Runs a gameplay level. Awake freezes time until Play or hidePanelTutorial sets timeScale back to
 * 1. Update sets the skill buttons from the stored counts, shows game over two seconds after the
 * player dies and banks the coins, and applies the slow and hint skills until fixTime reaches 2.
 * CoinChange and ScoreChange write the level results into PlayerPrefs. NextLevel and SkipLevel go
 * through ToNextLevel, which loads the next build index and raises levelOpen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GameManager : MonoBehaviour
{
    [HideInInspector]
    public int sumCoinScore, sumLightningScore, newCoinsScore;
    [SerializeField]
    private Text[] coinsResult;
    [SerializeField]
    private Text scoreResult, textCoins, textLightning;
    [HideInInspector]
    public bool slowSkill, hintSkill;

    public Animator[] answerAnimator;
    public Animator finishAnimator, scoreAnimator;

    public Button hintButton, slowButton;

    [SerializeField]
    private GameObject insufficientCoins;
    public GameObject gameOver, playButton;
    public GameObject[] panelTutorial;

    /// <summary>
    /// fixDeath becomes 1 after game over is shown, so the death branch in Update runs once.
    /// fixTime measures how long the current skill has been active.
    /// </summary>
    private int fixDeath;
    private float fixTime;

    private string bahasaKey = "bahasaValue";
    private string myBGMKey = "statusBGM";
    private string mySFXKey = "statusSFX";

    [SerializeField]
    private AudioSource myAudio, hintAudio, slowAudio;

    [HideInInspector]
    public int curLevel;
    private float deathTimer;
    private bool scoreChanged;

    //Skills
    private string slowValue = "slowValue";
    private string hintValue = "hintValue";
    [SerializeField]
    private Text textSlowValue, textHintValue;
    [SerializeField]
    private GameObject freezeEffect, tuningGroup;
    private int hintCount, slowCount;

    /// <summary>
    /// Assigned in Start; PlayerScript-driven objects and other scripts reach this instance through
    /// it.
    /// </summary>
    public static GameManager curGameManager;

    void Awake()
    {
        //Skills Awake
        Time.timeScale = 0;
        textHintValue.text = PlayerPrefs.GetInt(hintValue).ToString();
        textSlowValue.text = PlayerPrefs.GetInt(slowValue).ToString();
    }
    void Start()
    {
        curGameManager = this;
        curLevel = SceneManager.GetActiveScene().buildIndex;
    }

    public void addCoin()
    {
        textCoins.text = sumCoinScore.ToString();
    }

    public void tutorial()
    {
        PlayerScript.curPlayer.myAnimator.speed = 1;
        PlayerScript.curPlayer.moveSpeed = 15;
        for (int i = 0; i < PlayerScript.curPlayer.tutorial.Length; i++)
        {
            PlayerScript.curPlayer.tutorial[i].SetActive(false);
        }
    }
    public void addLightning()
    {
        textLightning.text = sumLightningScore.ToString();
    }
    void Update()
    {
        // A stored count of 0 or less disables the button.
        if (PlayerPrefs.GetInt(slowValue) <= 0)
        {
            slowButton.interactable = false;
        }
        if (PlayerPrefs.GetInt(hintValue) <= 0)
        {
            hintButton.interactable = false;
        }
        if (hintSkill == false)
        {
            for (int i = 0; i < answerAnimator.Length; i++)
            {
                answerAnimator[i].SetBool("hint", false);
            }
        }
        if (insufficientCoins.activeInHierarchy && Input.GetMouseButtonDown(0))
        {
            insufficientCoins.SetActive(false);
        }
        if (PlayerScript.curPlayer.deathPlayer == true && fixDeath == 0)
        {
            // deathTimer builds up while deathPlayer is true. At 2 seconds game over appears and
            // CoinChange banks the coins once.
            deathTimer = deathTimer + Time.deltaTime;
            if (deathTimer >= 2)
            {
                gameOver.SetActive(true);
                CoinChange();
                fixDeath = 1;
            }
        }

        //Skiils
        if (slowSkill == true || hintSkill == true)
        {
            slowButton.interactable = false;
            hintButton.interactable = false;
            // fixTime grows by scaled delta time. While the slow skill holds timeScale at 0.5, the
            // limit of 2 therefore takes about 4 real seconds.
            fixTime += Time.deltaTime;
            if (fixTime >= 2)
            {
                freezeEffect.GetComponent<Animator>().SetBool("freeze", false);
                // Starts disableFreeze by name with waitTime 0.5, so the freeze animation can turn
                // off before the object is hidden.
                StartCoroutine("disableFreeze", 0.5f);
                tuningGroup.SetActive(false);
                Time.timeScale = 1;
                slowSkill = false;
                hintSkill = false;
                fixTime = 0;
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape)) { SceneManager.LoadScene("Main Menu"); }

        //Skills
        if (hintSkill == true && slowSkill == false)
        {
            for (int i = 0; i < answerAnimator.Length; i++)
            {
                answerAnimator[i].SetBool("hint", true);
            }
        }
        if (slowSkill == true && hintSkill == false)
        {
            // Halves game speed while only the slow skill is active; the block above restores 1
            // when fixTime reaches 2.
            Time.timeScale = 0.5f;
        }
        // The buttons come back only when neither skill is running and at least one use is stored.
        if (hintSkill == false && slowSkill == false && PlayerPrefs.GetInt(hintValue) > 0)
        {
            hintButton.interactable = true;
        }
        if (slowSkill == false && hintSkill == false && PlayerPrefs.GetInt(slowValue) > 0)
        {
            slowButton.interactable = true;
        }
    }

    public void CoinChange()
    {
        coinsResult[0].text = sumCoinScore.ToString();
        coinsResult[1].text = sumCoinScore.ToString();
        // Adds this run's coins to the saved total. Update calls this only once per death because
        // of fixDeath.
        newCoinsScore = PlayerPrefs.GetInt("coinsValue") + sumCoinScore;
        PlayerPrefs.SetInt("coinsValue", newCoinsScore);
    }

    public void ScoreChange()
    {
        float lightningMultiplier = 1;
        // 1, 2 or 3 lightnings give x1.2, x1.5 or x2.0; any other count keeps x1.
        if (sumLightningScore == 1) { lightningMultiplier = 1.2f; }
        else if (sumLightningScore == 2) { lightningMultiplier = 1.5f; }
        else if (sumLightningScore == 3) { lightningMultiplier = 2.0f; }
        // Example: level 2 with 10 coins and 2 lightnings gives 10 × 0.4 × 1.5 = 6. From level 5
        // on, the level factor is capped at 1, so 10 coins and 3 lightnings give 20. Level 1 with
        // 3 coins gives 0.6, which rounds up to 1.
        float cal = sumCoinScore * (curLevel / 5f) * lightningMultiplier;
        if ((curLevel / 5f) >= 1) { cal = sumCoinScore * 1 * lightningMultiplier; }
        int sum = Mathf.CeilToInt(cal);
        scoreResult.text = sum.ToString();

        // scoreChanged banks the score only on the first call in this scene, while the result text
        // still updates on every call.
        if (scoreChanged == false)
        {
            int newScore = PlayerPrefs.GetInt("scoreValue") + sum;
            PlayerPrefs.SetInt("scoreValue", newScore); scoreChanged = true;
        }
        // The stars for build index curLevel are stored under starsLevel(curLevel - 1) and only
        // written when the new count is higher.
        if (PlayerPrefs.GetInt("starsLevel" + (curLevel - 1)) < sumLightningScore)
        {
            PlayerPrefs.SetInt("starsLevel" + (curLevel - 1), sumLightningScore);

        }
    }


    //Function pada UI yang menghilangkan panel panel awal
    public void Play()
    {
        playButton.SetActive(false);
        PlayerScript.curPlayer.beforePlay = false;
        Time.timeScale = 1;
    }

    //Function pada UI highscore dan failed
    public void PlayGame()
    {
        gameOver.SetActive(false);
        PlayerScript.curPlayer.finishPanel.SetActive(false);
        PlayerScript.curPlayer.deathPlayer = false;
        SceneManager.LoadScene(curLevel);
        fixDeath = 0;
    }

    public void SlowSkill()
    {
        freezeEffect.SetActive(true);
        freezeEffect.GetComponent<Animator>().SetBool("freeze", true);
        tuningGroup.SetActive(true);
        if (PlayerPrefs.GetInt(mySFXKey) == 0)
        {
            slowAudio.Play();
        }
        // Each use subtracts one from the stored count and shows the new value; Update disables
        // the button once the count reaches 0.
        slowCount = PlayerPrefs.GetInt(slowValue) - 1;
        textSlowValue.text = slowCount.ToString();
        PlayerPrefs.SetInt(slowValue, slowCount);
        slowSkill = true;
    }

    public void HintSkill()
    {
        if (PlayerPrefs.GetInt(mySFXKey) == 0)
        {
            hintAudio.Play();
        }
        hintCount = PlayerPrefs.GetInt(hintValue) - 1;
        textHintValue.text = hintCount.ToString();
        PlayerPrefs.SetInt(hintValue, hintCount);
        hintSkill = true;
    }

    //Function pada UI highscore dan failed juga
    public void ReturnMenu()
    {
        SceneManager.LoadScene("Main Menu");
    }

    //Function pada UI complete
    public void NextLevel()
    {
        ToNextLevel();
    }
    public void SkipLevel()
    {
        // newCoinsScore is only set by CoinChange; until that runs it is 0, so this check shows
        // the insufficient-coins panel.
        if (newCoinsScore >= 800)
        {
            newCoinsScore -= 800;
            PlayerPrefs.SetInt("coinsValue", newCoinsScore);
            ToNextLevel();
        }
        else
        {
            insufficientCoins.SetActive(true);
        }
    }
    private void ToNextLevel()
    {
        int nextLevel = curLevel + 1;
        if (nextLevel == 25)
        {
            SceneManager.LoadScene(25);
        }
        else
        {
            SceneManager.LoadScene(nextLevel);
        }
        // levelOpen only grows and records the highest build index reached; DatabaseScript
        // subtracts 2 from it to decide which buttons to enable.
        if (PlayerPrefs.GetInt("levelOpen") < nextLevel)
        {
            PlayerPrefs.SetInt("levelOpen", nextLevel);
        }
    }

    IEnumerator disableFreeze(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        freezeEffect.SetActive(false);
    }

    public void hidePanelTutorial()
    {
        // In scenes without tutorial panels this does nothing, so time stays paused until Play is
        // pressed.
        if (panelTutorial.Length > 0)
        {
            panelTutorial[0].SetActive(false);
            PlayerScript.curPlayer.beforePlay = false;
            Time.timeScale = 1;
        }
    }
}
