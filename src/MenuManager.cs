/*
 * A simpler menu with one animator per panel. Escape closes an open second-level panel, otherwise
 * a first-level one, and otherwise shows the exit panel. The button methods set the depth flags,
 * while Update clears them after calling the matching back method.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    private bool canBack;
    private bool secCanBack;

    [SerializeField]
    private Animator settingAnimator, levelSelectAnimator, howtoplayAnimator, creditsAnimator;

    [SerializeField]
    private GameObject exitPanel;

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(canBack)
            {
                // Clearing only secCanBack leaves canBack set, so the next Escape reaches
                // BackButton.
                if (secCanBack)
                {
                    SecondBackButton();
                    secCanBack = false;
                }
                else
                {
                    BackButton();
                    canBack = false;
                }
            }
            else
            {
                // Setting canBack here means a second Escape runs BackButton, which also hides
                // exitPanel.
                exitPanel.SetActive(true);
                canBack = true;
            }
        }
    }

    public void LevelSelectButton()
    {
        levelSelectAnimator.SetBool("lvlbtn", true);
        canBack = true;
    }

    public void SettingButton()
    {
        settingAnimator.SetBool("setbtn", true);

        canBack = true;
    }
  
    public void HowtoplayButton()
    {
        howtoplayAnimator.SetBool("htpbtn", true);

        secCanBack = true;
    }

    public void CreditsButton()
    {
        // The credits animator uses the same htpbtn parameter name as the how-to-play animator, so
        // SecondBackButton closes both with one name.
        creditsAnimator.SetBool("htpbtn", true);

        secCanBack = true;
    }

    public void BackButton()
    {
        // Resets both first-level panels and the exit panel whichever was open; the flags are left
        // to the caller.
        settingAnimator.SetBool("setbtn", false);
        levelSelectAnimator.SetBool("lvlbtn", false);
        exitPanel.SetActive(false);
    }

    public void SecondBackButton()
    {
        howtoplayAnimator.SetBool("htpbtn", false);
        creditsAnimator.SetBool("htpbtn", false);

    }

    public void ExitYesButton()
    {
        Application.Quit();
    }

    public void ExitNoButton()
    {
        exitPanel.SetActive(false);
    }
}
