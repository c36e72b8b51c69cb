/*
 * Runs the main menu. Buttons and Escape open and close panels by setting animator bools, the
 * settings toggles save audio state, the shop spends coins on skills, and a credits panel scrolls
 * and then closes itself. Two flags track depth: canBack marks an open first-level panel and
 * secCanBack a second-level panel above it. Escape closes the deepest open panel or, at top level,
 * opens the exit prompt. Audio flags are stored as 0 for on and 1 for off, so a missing key means
 * on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour
{
    private bool canBack;
    private bool secCanBack;

    [SerializeField]
    private Animator canvasUIAnimator;

    [SerializeField]
    private GameObject notEnoughCoins;

    [SerializeField]
    private AudioSource BGM_MainMenu;
    [SerializeField]
    private AudioSource SFX_Click;
    [SerializeField]
    private AudioSource SFX_Buy;
    [SerializeField]
    private AudioSource SFX_ClickBack;
    [SerializeField]
    private Toggle[] audioToggle;

    [SerializeField]
    private GameObject panelCredit;

    [SerializeField]
    private GameObject panelIAP;

    [SerializeField]
    private GameObject creditText;

    [SerializeField]
    private float creditShowTime;

    [SerializeField]
    private float speed;

    private Vector3 creditPos;

    /// <summary>
    /// Coin balance key, also written by Purchaser and read by the achievement script.
    /// </summary>
    private string myCoinsValue = "coinsValue";

    [SerializeField]
    private string rateUsURL = "com.obvetor.taptorbn";

    /// <summary>
    /// Seconds elapsed in the current credits scroll.
    /// </summary>
    private float time = 0;

    private void Awake()
    {
        // Time.timeScale is global across scenes, so setting it to 1 here undoes any pause carried
        // over from another scene.
        Time.timeScale = 1;
        // Keeps the text's current x and z but sets y to -65; CreditButton moves the text back
        // here on every opening.
        creditPos = new Vector3(creditText.transform.position.x, -65f, creditText.transform.position.z);
        // A missing statusBGM reads as 0, so music plays by default; any value other than 0 or 1
        // leaves the toggle as the scene set it.
        if (PlayerPrefs.GetInt("statusBGM") == 0)
        {
            audioToggle[0].isOn = true;
            BGM_MainMenu.Play();
        }
        else if (PlayerPrefs.GetInt("statusBGM") == 1)
        {
            audioToggle[0].isOn = false;
        }

        if (PlayerPrefs.GetInt("statusSFX") == 0)
        {
            audioToggle[1].isOn = true;
        }
        else if (PlayerPrefs.GetInt("statusSFX") == 1)
        {
            audioToggle[1].isOn = false;
        }
        
    }

    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1;
        // Listeners are added only after Awake has set isOn, so restoring the saved toggle state
        // neither saves it again nor plays the click.
        audioToggle[0].onValueChanged.AddListener(ListenerBGM);
        audioToggle[1].onValueChanged.AddListener(ListenerSFX);

    }

    private void Update()
    {
        // Escape closes a second-level panel first, then a first-level one; with nothing open it
        // calls ExitPanel, which sets canBack so that a second Escape closes the prompt through
        // BackButton.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(canBack)
            {
                if(secCanBack)
                {
                    SecondBackButton();
                }
                else
                {
                    BackButton();
                }
            }
            else
            {
                ExitPanel();
            }
        }
        // Scrolls the credits upward at speed units per second until creditShowTime seconds have
        // passed, then resets the timer and hides the panel.
        if(panelCredit.activeInHierarchy)
        {
            time += Time.deltaTime;
            if (time < creditShowTime)
            {
                creditText.transform.Translate(Vector3.up * Time.deltaTime * speed);
            }
            else
            {
                time = 0;
                panelCredit.SetActive(false);
            }
        }
        
    }

    public void ListenerBGM(bool value)
    {
        if(value)
        {
            PlayerPrefs.SetInt("statusBGM", 0);
            // Checks isPlaying so that turning music on does not restart a track that is already
            // playing.
            if(!BGM_MainMenu.isPlaying)
                BGM_MainMenu.Play();
        }    
        else
        {
            PlayerPrefs.SetInt("statusBGM", 1);
            BGM_MainMenu.Pause();
        }
    }

    public void ListenerSFX(bool value)
    {
        if (value)
        {
            PlayerPrefs.SetInt("statusSFX", 0);
            // Turning effects on plays a click at once, without reading statusSFX.
            SFX_Click.Play();
        }
        else
        {
            PlayerPrefs.SetInt("statusSFX", 1);
        }
    }

    public void WorldSelectButton()
    {
        SoundClicked();
        canvasUIAnimator.SetBool("wsbtn", true);
        AnimatorManager.instance.MainMenuAnimator.enabled = false;
        canBack = true;
    }

    public void SettingButton()
    {
        SoundClicked();
        canvasUIAnimator.SetBool("setbtn", true);
        canBack = true;
    }

    public void GooglePlayButton()
    {
        SoundClicked();
        // This button toggles its panel: pressing it while the panel is open closes it and clears
        // canBack.
        if (canvasUIAnimator.GetBool("gpbtn"))
        {
            canvasUIAnimator.SetBool("gpbtn", false);

            canBack = false;
        }
        else
        {
            canvasUIAnimator.SetBool("gpbtn", true);

            canBack = true;
        }
    }

    public void WorldAct1Button()
    {
        SoundClicked();
        canvasUIAnimator.SetBool("wa1btn", true);
        secCanBack = true;
    }

    public void WorldAct2Button()
    {
        SoundClicked();
        canvasUIAnimator.SetBool("wa2btn", true);
        secCanBack = true;
    }

    public void ShopButton()
    {
        SoundClicked();
        canvasUIAnimator.SetBool("shbtn", true);
        secCanBack = true;
    }

    public void BuyFreezeSkill()
    {
        // The buy sound plays whenever effects are on, before the price check, so it also plays
        // when the purchase is refused.
        if (PlayerPrefs.GetInt("statusSFX") == 0)
        {
            SFX_Buy.Play();
        }

        int coinsCost = 250;

        // With 250 coins a freeze purchase leaves 0; with 249 the not-enough-coins panel appears
        // and nothing is saved.
        if (PlayerPrefs.GetInt(myCoinsValue) >= coinsCost)
        {
            PlayerPrefs.SetInt("slowValue", PlayerPrefs.GetInt("slowValue") + 1);
            PlayerPrefs.SetInt(myCoinsValue, PlayerPrefs.GetInt(myCoinsValue) - coinsCost);
        }
        else
        {
            notEnoughCoins.SetActive(true);
        }
    }

    public void BuyHintSkill()
    {
        if (PlayerPrefs.GetInt("statusSFX") == 0)
        {
            SFX_Buy.Play();
        }

        int coinsCost = 500;

        if (PlayerPrefs.GetInt(myCoinsValue) >= coinsCost)
        {
            PlayerPrefs.SetInt("hintValue", PlayerPrefs.GetInt("hintValue") + 1);
            PlayerPrefs.SetInt(myCoinsValue, PlayerPrefs.GetInt(myCoinsValue) - coinsCost);
        }
        else
        {
            notEnoughCoins.SetActive(true);
        }
    }

    public void NotEnoughCoinsButton()
    {
        SoundClicked();
        notEnoughCoins.SetActive(false);
    }

    private void SoundClicked()
    {
        if (PlayerPrefs.GetInt("statusSFX") == 0)
        {
            SFX_Click.Play();
        }
    }

    private void SoundClickedBack()
    {
        if (PlayerPrefs.GetInt("statusSFX") == 0)
        {
            SFX_ClickBack.Play();
        }
    } 

    public void ExitPanel()
    {
        canvasUIAnimator.SetBool("extbtn", true);
        canBack = true;
    }

    public void ExitButton()
    {
        // loginStatus is set to 0 before the application quits.
        PlayerPrefs.SetInt("loginStatus", 0);
        Application.Quit();
    }

    public void RateUsButton()
    {
        Application.OpenURL("market://details?id=" + rateUsURL);
    }

    public void CreditButton()
    {
        panelCredit.SetActive(true);
        // Each opening restarts the scroll from the saved start position with the timer at zero.
        creditText.transform.position = creditPos;
        time = 0;
        AnimatorManager.instance.MainMenuAnimator.enabled = false;
    }

    public void BackButton()
    {
        SoundClickedBack();

        // Clears every first-level bool at once, so it works whichever panel was open, the exit
        // prompt included.
        canvasUIAnimator.SetBool("wsbtn", false);
        canvasUIAnimator.SetBool("setbtn", false);
        canvasUIAnimator.SetBool("gpbtn", false);
        canvasUIAnimator.SetBool("extbtn", false);
        canBack = false;

        // Turns the main-menu animator back on after WorldSelectButton or CreditButton turned it
        // off.
        if (!canvasUIAnimator.GetBool("wsbtn"))
        {
            AnimatorManager.instance.MainMenuAnimator.enabled = true;
        }
    }

    public void SecondBackButton()
    {
        SoundClickedBack();

        // Clears only the second-level bools and secCanBack; canBack stays set, so the next Escape
        // closes the first-level panel underneath.
        canvasUIAnimator.SetBool("wa1btn", false);
        canvasUIAnimator.SetBool("wa2btn", false);
        canvasUIAnimator.SetBool("shbtn", false);
        secCanBack = false;
    }

    public void CreditBackButton()
    {
        panelCredit.SetActive(false);
        AnimatorManager.instance.MainMenuAnimator.enabled = true;
    }

    public void OpenIAPButton()
    {
        panelIAP.SetActive(true);
    }

    public void CloseIAPButton()
    {
        panelIAP.SetActive(false);
    }
}
