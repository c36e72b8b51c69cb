using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement; //Untuk normal re-start la
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;

/// <summary>
/// Level controller for this act. It is exposed as a static instance so spawners, missiles and
/// health code can reach the score, the wave slider and the power-up state.
/// </summary>
public class Act2GameManager : MonoBehaviour
{
    public static Act2GameManager instance;
    public Slider waves;
    public Text scoreText;
    public GameObject player;
    [HideInInspector]
    public int scoreValue = 0; //Kita beri nilai 0 di awal
    [HideInInspector]
    public int cometAmount; //Set jumlah komet yg boleh keluar
    [HideInInspector]
    public int meteorAmount;
    [HideInInspector]
    public int currentComet;
    [HideInInspector]
    public int currentMeteor;
    [HideInInspector]
    public int currentPowerUp; //this is to cycle between all shot power ups
    public GameObject[] powerUpButtons; // List of each powers buttons
    public GameObject fullChargeLaser; // For only one firepower
    public GameObject taptoCanoner;

    private GameObject insufficientCoins;
    private bool cekStatusAct2;

    // these are all the int to adjust how many comets appear per wave (from the very inspector lol)
    public Waves[] wave = new Waves[3]; // 3 Waves
    [HideInInspector]
    public int[] cometPerWave = new int[3];
    int countAll;
    [HideInInspector]
    public int countDestroyed;
    bool cekHealth = true;
    Text scorePanelFinish, scorePanelGameOver;
    Animator panelFinishAnimator;
    int index;

    // these are whether you finish the level or not
    public GameObject panelGameOver; 
    public GameObject panelTheEnd;
    public GameObject panelFinish;

    /// <summary>
    /// Struct ini dapat di-assign random power up yang ada di inspector setelah game dimulai
    /// </summary>
    [System.Serializable]
    public struct PowerUps 
    {
        public int fullChargeLaser;
        public int slowMotion;
        public int taptoShield;
        public int taptoCanon;
        public int randomPowerUp;
    }

    /// <summary>
    /// Struct ini menyimpan jumlah tiap jenis obstacle dan power up dalam satu stage
    /// </summary>
    [System.Serializable]
    public struct Stages 
    { // Ini ada 3
        public int comet;
        public int starfall;
        public int virusMinion;
        public int meteor;
        public int junk;

        public PowerUps powerUps;
    }

    /// <summary>
    /// Struct ini membuat tab untuk di inspector mampu menampung 3 Stages dan bisa di rename di inspector
    /// </summary>
    [System.Serializable]
    public struct Waves
    { // Kemungkinan besar ada 3
        public string Name;
        public Stages enter;
        public Stages stay;
        public Stages exit;
    }

    // -------------------------------
    // Start sebagai method utama program
    // -------------------------------
    private void Start()
    {
        // The build index minus one is the suffix for this level's star key. For example, build
        // index 5 saves under "starsLevel4".
        index = SceneManager.GetActiveScene().buildIndex - 1;
        // These lookups depend on child order under CanvasUI: child 8 is the finish panel and
        // child 7 the game-over panel. Reordering that hierarchy breaks them.
        scorePanelFinish = GameObject.Find("CanvasUI").transform.GetChild(8).GetChild(0).GetChild(3).gameObject.GetComponent<Text>();
        panelFinishAnimator = GameObject.Find("CanvasUI").transform.GetChild(8).gameObject.GetComponent<Animator>();
        scorePanelGameOver = GameObject.Find("CanvasUI").transform.GetChild(7).GetChild(0).GetChild(1).gameObject.GetComponent<Text>();
        cekStatusAct2 = true;
        insufficientCoins = GameObject.Find("InsufficientCoin");
        instance = this;
        // Mencari set wave berapaya
        for (int i = 0; i < wave.Length; i++)
        {
            // Untuk 3 wave
            // We limit how many comets appear at once
            cometPerWave[i] = wave[i].enter.comet
                 + wave[i].stay.comet + wave[i].exit.comet;

            // Untuk 3 wave hitung total komet
            cometAmount += wave[i].enter.comet + wave[i].stay.comet + wave[i].exit.comet;

            // Untuk 3 wave hitung total meteor
            meteorAmount += wave[i].enter.meteor + wave[i].stay.meteor + wave[i].exit.meteor;
        }
        // Hitung semuanya dari bola Komet dan Meteor
        countAll = cometAmount + meteorAmount;
    }

    /// <summary>
    /// Each frame this checks for a win: the wave slider is full, every comet and meteor is
    /// counted, and cekHealth has not been cleared. cekStatusAct2 makes the coin payout and the
    /// finish coroutine run only once.
    /// </summary>
    private void Update()
    {
        float alphaPanelTheEnd = panelTheEnd.GetComponent<Image>().color.a;
        float alphaTextTheEnd = panelTheEnd.GetComponentInChildren<Text>().color.a;
        if (waves.value >= 1.0f && countDestroyed >= countAll && cekHealth)
        {
            panelGameOver.SetActive(false);
            if (cekStatusAct2)
            {
                // The score is added to the saved coin total here, once, whether waitTimeToFinish
                // then shows the finish or the game-over panel. GameOver also adds it.
                PlayerPrefs.SetInt("coinsValue", PlayerPrefs.GetInt("coinsValue") + scoreValue);
                StartCoroutine(waitTimeToFinish());
                cekStatusAct2 = false;
            }
        }

        // Fades the end panel in at one alpha unit per scaled second, then its text, then loads
        // scene 0. The panel image colour is forced to white as it fades.
        if (panelTheEnd.activeInHierarchy)
        {
            if (panelTheEnd.GetComponent<Image>().color.a < 1f)
            {
                alphaPanelTheEnd = alphaPanelTheEnd + Time.deltaTime;
                Color c = new Color(1, 1, 1, alphaPanelTheEnd);
                panelTheEnd.GetComponent<Image>().color = c;
            }
            else if (panelTheEnd.GetComponentInChildren<Text>().color.a < 1f)
            {
                alphaTextTheEnd = alphaTextTheEnd + Time.deltaTime;
                Color c = new Color(panelTheEnd.GetComponentInChildren<Text>().color.r, panelTheEnd.GetComponentInChildren<Text>().color.g, panelTheEnd.GetComponentInChildren<Text>().color.b, alphaTextTheEnd);
                panelTheEnd.GetComponentInChildren<Text>().color = c;
            }
            else
            {
                SceneManager.LoadScene(0);
            }
        }

    }

    [System.Serializable]
    public struct Levels
    {
        public bool Level5; // Ini untuk Challenge Level 5 : Shot-Time
    }
    [HideInInspector]
    public Levels differentLevels;

    [HideInInspector]
    public bool checkTaptoCanon;
    public void FullChargerCanon()
    {
        Act2AnimatorManager.instance.taptoSpaceShipAnimator.SetTrigger("laserShoot");
        //to get rid of the buttons when clicked
        //always necessary for a better display
        powerUpButtons[0].SetActive(false);
    }
    [HideInInspector]
    public bool checkTapToPlay;
    [HideInInspector]
    public bool cometWasTouched;
    public void SlowMotion()
    {
        // WaitForSeconds in SlowTime runs on scaled time, so at 0.4 the one second lasts about 2.5
        // real seconds.
        Time.timeScale = 0.4f;
        //to get rid of the buttons when clicked
        //remember to always put an input here
        powerUpButtons[1].SetActive(false);

        StartCoroutine(SlowTime()); // for 1 seconds 
    }

    public void TaptoShield()
    {   //set to true when clicked
        Act2AnimatorManager.instance.taptoSpaceShipAnimator.SetBool("shieldIsActive", true);

        // The player collider stays enabled only for the shield; ShieldTime turns it off again
        // after 4 scaled seconds.
        player.GetComponent<Collider2D>().enabled = true;
        //to get rid of the buttons when clicked
        //remember to always put an input here
        powerUpButtons[2].SetActive(false);

        StartCoroutine(ShieldTime()); // for 4 seconds
    }

    public void TaptoCanon()
    {
        /*
         * Ubah : bool = true untuk diperiksa di Missile script 
         */
        checkTaptoCanon = true;
        //to get rid of the buttons when clicked
        //remember to always put an input here
        powerUpButtons[3].SetActive(false);

        StartCoroutine(TapCanonTime()); // for 4 seconds
    }

    public void TapToPlay()
    {
        checkTapToPlay = true;
        // GameObject.Find only returns active objects, so this needs the button active and named
        // exactly "Play Button".
        GameObject.Find("Play Button").SetActive(false);
    }

    public void GameOver()
    {
        checkTapToPlay = false;
        // The game-over panel only appears once all three bars sum to zero or less, but time is
        // paused in every case.
        float healthValue = Act2HealthMechanic.instance.healthValue[0] + Act2HealthMechanic.instance.healthValue[1] + Act2HealthMechanic.instance.healthValue[2];
        if (healthValue <= 0)
        {
            PlayerPrefs.SetInt("coinsValue", PlayerPrefs.GetInt("coinsValue") + scoreValue);
            scorePanelGameOver.text = scoreValue.ToString();
            panelGameOver.SetActive(true);
        }
        Time.timeScale = 0;
    }

    public void TheEnd()
    {
        panelTheEnd.SetActive(false);
    }


    public void ReturnToMenu()
    {
        SceneManager.LoadScene("Main Menu");
    }

    //untuk scene normal restart
    public void RetryGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }


    IEnumerator SlowTime()
    {
        yield return new WaitForSeconds(1f);
        // Restores normal speed rather than any earlier scale.
        Time.timeScale = 1;
    }

    IEnumerator ShieldTime()
    {
        yield return new WaitForSeconds(4f);
        Act2AnimatorManager.instance.taptoSpaceShipAnimator.SetBool("shieldIsActive", false);
        player.GetComponent<Collider2D>().enabled = false;
    }

    IEnumerator TapCanonTime()
    {
        yield return new WaitForSeconds(4f);
        checkTaptoCanon = false;
    }

    IEnumerator waitTimeToFinish()
    {
        yield return new WaitForSeconds(2f);
        // After the 2 second delay, an empty last bar counts as a loss. Clearing cekHealth stops
        // Update from starting the finish again.
        if (Act2HealthMechanic.instance.health[2].fillAmount <= 0f && cekHealth == true)
        {
            scorePanelGameOver.text = scoreValue.ToString();
            panelGameOver.SetActive(true);
            cekHealth = false;
            panelFinish.SetActive(false);
        }
        else
        {
            panelFinish.SetActive(true);
            scorePanelFinish.text = scoreText.text;
            // Parses the displayed score, which is always written as a plain number from
            // scoreValue.
            PlayerPrefs.SetInt("scoreValue", PlayerPrefs.GetInt("scoreValue") + int.Parse(scoreText.text));

            StartCoroutine(waitAnimator());
            bool firstFinish = PlayerPrefs.GetInt("starsLevel" + index) == 0;

            // Stars come from the first bar that still has health: bar 0 gives 3, bar 1 gives 2,
            // bar 2 gives 1. If none applies, the saved stars stay as they were.
            if (Act2HealthMechanic.instance.healthValue[0] > 0)
            {
                PlayerPrefs.SetInt("starsLevel" + index, 3);
            }
            else if (Act2HealthMechanic.instance.healthValue[1] > 0 && Act2HealthMechanic.instance.healthValue[0] <= 0)
            {
                PlayerPrefs.SetInt("starsLevel" + index, 2);
            }
            else if (Act2HealthMechanic.instance.healthValue[2] > 0 && Act2HealthMechanic.instance.healthValue[1] <= 0)
            {
                PlayerPrefs.SetInt("starsLevel" + index, 1);
            }

            // levelOpenAct2 goes up by one the first time this level is finished with stars saved.
            if (firstFinish && PlayerPrefs.GetInt("starsLevel" + index) > 0)
            {
                PlayerPrefs.SetInt("levelOpenAct2", PlayerPrefs.GetInt("levelOpenAct2") + 1);
            }
        }
    }

    IEnumerator waitAnimator()
    {
        if (Act2HealthMechanic.instance.healthValue[0] > 0)
        {
            panelFinishAnimator.SetInteger("stars", 3);
        }
        else if (Act2HealthMechanic.instance.healthValue[1] > 0 && Act2HealthMechanic.instance.healthValue[0] <= 0)
        {
            panelFinishAnimator.SetInteger("stars", 2);
        }
        else if (Act2HealthMechanic.instance.healthValue[2] > 0 && Act2HealthMechanic.instance.healthValue[1] <= 0)
        {
            panelFinishAnimator.SetInteger("stars", 1);
        }
        // Waits so the star animation can play before everything is paused.
        yield return new WaitForSeconds(3f);
        Time.timeScale = 0;
    }

    public void SkipLevel()
    {
        int coins = PlayerPrefs.GetInt("coinsValue");
        // A skip costs 800 coins.
        if (coins >= 800)
        {
            coins -= 800;
            PlayerPrefs.SetInt("coinsValue", coins);
            ToNextLevel();
        }
        else
        {
            // Looked up by hierarchy position, because Find("InsufficientCoin") in Start only
            // succeeds if that object was active then.
            insufficientCoins = GameObject.Find("CanvasUI").transform.GetChild(7).GetChild(1).gameObject;
            StartCoroutine(waitInsufficent());
        }
    }

    IEnumerator waitInsufficent()
    {
        // Time is resumed so the 2 second wait can elapse while the game is paused, then paused
        // again.
        Time.timeScale = 1;
        insufficientCoins.SetActive(true);
        yield return new WaitForSeconds(2f);
        insufficientCoins.SetActive(false);
        Time.timeScale = 0;
    }

    public void NextLevel()
    {
        ToNextLevel();
    }

    void ToNextLevel()
    {
        int nextLevel = SceneManager.GetActiveScene().buildIndex + 1;
        // Build index 100 wraps to scene 27; otherwise the next build index loads.
        if (nextLevel == 100)
        {
            SceneManager.LoadScene(27);
        }
        else
        {
            SceneManager.LoadScene(nextLevel);
        }
        // The load takes effect later, so this still runs. levelOpen is only ever raised, never
        // lowered.
        if (PlayerPrefs.GetInt("levelOpen") < nextLevel)
        {
            PlayerPrefs.SetInt("levelOpen", nextLevel);
        }
    }

}
