/*
 * Shows main-menu data stored in PlayerPrefs. Awake grants three slow and three hint uses on first
 * play, sums the per-level star counts into starsValue and fills the score, coin, star and skill
 * texts. Start reads how many levels each act has unlocked and lights the star images under each
 * level button. Update enables the unlocked buttons and redraws the coin and skill texts whenever
 * the stored coin count differs from the last one shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DatabaseManager : MonoBehaviour
{
    //Main Menu
    private int coinsTemp;
    //Act 1
    [SerializeField]
    private Text textScoreValue, textStarsValue;
    [SerializeField]
    private Text[] textCoinsValue;
    [SerializeField]
    private Text[] textSkillsValue;
    private int levelOpenValueAct1;
    public Button[] arLevelButtonAct1;
    //Act 2
    private int levelOpenValueAct2;
    public Button[] arLevelButtonAct2;
    /// <summary>
    /// Button index for Act 2. It starts at 0 and advances together with the star loop, whose i is
    /// offset by 25 to match the PlayerPrefs keys.
    /// </summary>
    private int j;
    //Bahasa
    private string bahasaKey = "bahasaValue";
    //LevelOpen
    private string levelOpenKeyAct1 = "levelOpenAct1";
    private string levelOpenKeyAct2 = "levelOpenAct2";
    //Score
    private string myScoreKey = "scoreValue";
    private string myCoinsKey = "coinsValue";
    private string myStarsKey = "starsValue";
    //Skills
    private string slowValue = "slowValue";
    private string hintValue = "hintValue";
    //Stars
    [System.Serializable]
    public class ImageList
    {
        /// <summary>
        /// Holds the three star images of one level button; Start fills them from the button's
        /// children.
        /// </summary>
        public GameObject[] images = new GameObject[3];
    }
    /// <summary>
    /// Indexed by the same level number used in the starsLevel keys.
    /// </summary>
    public ImageList[] starsPerLevel = new ImageList[27];

    void Awake()
    {
        //Skills Awake
        if (PlayerPrefs.GetInt("firstPlay") == 0)
        {
            // firstPlay reads 0 until it is set just below, so this grant happens only once while
            // the saved preferences persist.
            PlayerPrefs.SetInt(slowValue, 3);
            PlayerPrefs.SetInt(hintValue, 3);
            PlayerPrefs.SetInt("firstPlay", 1);
        }

        int starMax = 0;
        // Reads one starsLevel key per level button across both acts, starting at starsLevel0;
        // unset keys count as 0.
        for (int i = 0; i < (arLevelButtonAct1.Length + arLevelButtonAct2.Length); i++)
        {
            starMax = starMax + PlayerPrefs.GetInt("starsLevel" + i);
        }
        PlayerPrefs.SetInt(myStarsKey, starMax);

        textSkillsValue[0].text = PlayerPrefs.GetInt(slowValue).ToString();
        textSkillsValue[1].text = PlayerPrefs.GetInt(hintValue).ToString();
        textScoreValue.text = PlayerPrefs.GetInt(myScoreKey).ToString();
        textCoinsValue[0].text = PlayerPrefs.GetInt(myCoinsKey).ToString();
        textCoinsValue[1].text = PlayerPrefs.GetInt(myCoinsKey).ToString();
        textStarsValue.text = PlayerPrefs.GetInt(myStarsKey).ToString();
        // Remembered so that Update can notice a coin change made elsewhere and refresh the texts
        // once.
        coinsTemp = PlayerPrefs.GetInt(myCoinsKey);
    }
    void Start()
    {
        //Act 1 Start
        levelOpenValueAct1 = PlayerPrefs.GetInt(levelOpenKeyAct1, 1) - 1;
        //Stars Start
        for (int i = 0; i < (arLevelButtonAct1.Length - 1); i++)
        {
            // Each level button must hold its three star images as the children of its third child
            // (index 2).
            starsPerLevel[i].images[0] = arLevelButtonAct1[i].transform.GetChild(2).GetChild(0).gameObject;
            starsPerLevel[i].images[1] = arLevelButtonAct1[i].transform.GetChild(2).GetChild(1).gameObject;
            starsPerLevel[i].images[2] = arLevelButtonAct1[i].transform.GetChild(2).GetChild(2).gameObject;
            // A count of 1, 2 or 3 activates that many images, starting from the first; any other
            // value leaves them all untouched.
            if (PlayerPrefs.GetInt("starsLevel" + i) == 1)
            {
                starsPerLevel[i].images[0].SetActive(true);
            }
            else if (PlayerPrefs.GetInt("starsLevel" + i) == 2)
            {
                starsPerLevel[i].images[0].SetActive(true);
                starsPerLevel[i].images[1].SetActive(true);
            }
            else if (PlayerPrefs.GetInt("starsLevel" + i) == 3)
            {
                starsPerLevel[i].images[0].SetActive(true);
                starsPerLevel[i].images[1].SetActive(true);
                starsPerLevel[i].images[2].SetActive(true);
            }
        }

        //Act 2 Start
        levelOpenValueAct2 = PlayerPrefs.GetInt(levelOpenKeyAct2, 1) - 1;
        //Stars2 Start
        for (int i = 25; i < arLevelButtonAct2.Length + 25; i++)
        {
            // Button j pairs with star key starsLevel(25 + j); for example, the first Act 2 button
            // shows starsLevel25.
            starsPerLevel[i].images[0] = arLevelButtonAct2[j].transform.GetChild(2).GetChild(0).gameObject;
            starsPerLevel[i].images[1] = arLevelButtonAct2[j].transform.GetChild(2).GetChild(1).gameObject;
            starsPerLevel[i].images[2] = arLevelButtonAct2[j].transform.GetChild(2).GetChild(2).gameObject;
            if (PlayerPrefs.GetInt("starsLevel" + i) == 1)
            {
                starsPerLevel[i].images[0].SetActive(true);
            }
            else if (PlayerPrefs.GetInt("starsLevel" + i) == 2)
            {
                starsPerLevel[i].images[0].SetActive(true);
                starsPerLevel[i].images[1].SetActive(true);
            }
            else if (PlayerPrefs.GetInt("starsLevel" + i) == 3)
            {
                starsPerLevel[i].images[0].SetActive(true);
                starsPerLevel[i].images[1].SetActive(true);
                starsPerLevel[i].images[2].SetActive(true);
            }
            j++;
        }
    }

    // Update is called once per frame
    void Update()
    {
        //Act 1 Update
        for (int i = 0; i <= levelOpenValueAct1; i++)
        {
            // Runs every frame and only enables buttons; nothing here disables them again.
            arLevelButtonAct1[i].interactable = true;
        }

        //Act 2 Update
        for (int i = 0; i <= levelOpenValueAct2; i++)
        {
            arLevelButtonAct2[i].interactable = true;
        }

        //Skills Update
        if (PlayerPrefs.GetInt(myCoinsKey) != coinsTemp)
        {
            // Skill counts are redrawn here as well, because only a change in coins triggers this
            // refresh.
            textSkillsValue[0].text = PlayerPrefs.GetInt(slowValue).ToString();
            textSkillsValue[1].text = PlayerPrefs.GetInt(hintValue).ToString();
            textCoinsValue[0].text = PlayerPrefs.GetInt(myCoinsKey).ToString();
            textCoinsValue[1].text = PlayerPrefs.GetInt(myCoinsKey).ToString();
            coinsTemp = PlayerPrefs.GetInt(myCoinsKey);
        }
    }
}
