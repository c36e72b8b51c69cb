/*
 * Drives the main menu at scene 0 and its older screens in the same scene. Each test seeds
 * PlayerPrefs before Start, because the menu reads them as it loads and the engine begins every
 * test with none. Navigation is checked through the bools on the Canvas animator. Other tests
 * cover sound toggles, the shop, progress totals, level buttons, ads, store purchases, sign-in and
 * achievements, reading saved prefs and label text afterwards.
 */
using CompleteProject;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : EngineTest
{
    /// <summary>
    /// Fetched again on every access, so it follows the current scene.
    /// </summary>
    static Animator Canvas { get { return Get<Animator>("Canvas"); } }

    [Fact]
    public void NavigationSetsTheMenuAnimatorAndTheExtraScreens()
    {
        Start();
        // World Select, Act 1 and the sign-in screen each set their own bool and disable the Main
        // Menu Panel animator. The back buttons clear those bools, and opening another screen
        // enables the panel animator again.
        Play("frames 1", "click World Select", "click Act 1", "click Google Play");
        Assert.True(Canvas.GetBool("wsbtn") && Canvas.GetBool("wa1btn") && Canvas.GetBool("gpbtn"));
        Assert.False(Get<Animator>("Main Menu Panel").enabled);
        Play("click Second Back", "click Back", "click Settings", "click Shop", "click Act 2");
        Assert.False(Canvas.GetBool("wa1btn") || Canvas.GetBool("wsbtn") || Canvas.GetBool("gpbtn"));
        Assert.True(Canvas.GetBool("setbtn") && Canvas.GetBool("shbtn") && Canvas.GetBool("wa2btn"));
        Assert.True(Get<Animator>("Main Menu Panel").enabled);

        // After 30 frames the credits text has risen above y = -56. By 630 frames the credits
        // panel has closed itself.
        Play("click Credits", "frames 30");
        Assert.True(Host.Find("Credits Text").transform.position.y > -65f + 9f);
        Play("frames 600");
        Assert.False(Active("Credits Panel"));
        Play("click Open IAP");
        Assert.True(Active("IAP Panel"));
        Play("click Close IAP");
        Assert.False(Active("IAP Panel"));

        Assert.Contains("OpenURL market://details?id=com.obvetor.taptorbn", Play("click Rate Us"));
        // Exit writes loginStatus 0, which differs from the -1 default used for a missing key,
        // then asks the engine to quit.
        Play("click Exit");
        Assert.Equal(0, PlayerPrefs.GetInt("loginStatus", -1));
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void EscapeBacksOutOneStepThenOpensTheExitPanel()
    {
        Start();
        // Each escape backs out one step, Act 1 to World Select to the main screen. Only then does
        // escape open the exit panel.
        Play("frames 1", "click World Select", "click Act 1", "escape");
        Assert.False(Canvas.GetBool("wa1btn"));
        Assert.True(Canvas.GetBool("wsbtn"));
        Play("escape");
        Assert.False(Canvas.GetBool("wsbtn"));
        Assert.False(Canvas.GetBool("extbtn"));
        Play("escape");
        Assert.True(Canvas.GetBool("extbtn"));
    }

    [Fact]
    public void SoundTogglesSaveTheirStateAndOneMusicObjectPlaysInLevels()
    {
        // A statusBGM of 1 means music off, so the BGM toggle starts unchecked. Clicking it writes
        // 0 and starts the menu music.
        PlayerPrefs.SetInt("statusBGM", 1);
        Start();
        Assert.False(Get<Toggle>("BGM").isOn);
        Assert.True(Get<Toggle>("SFX").isOn);
        Play("frames 1", "click BGM");
        Assert.Equal(0, PlayerPrefs.GetInt("statusBGM"));
        Assert.True(Get<AudioSource>("Menu Music").isPlaying);
        Play("click BGM", "click SFX");
        Assert.Equal(1, PlayerPrefs.GetInt("statusBGM"));
        Assert.Equal(1, PlayerPrefs.GetInt("statusSFX"));
        Assert.False(Get<AudioSource>("Menu Music").isPlaying);

        PlayerPrefs.SetInt("statusBGM", 0);
        // Going from the menu to scene 5 leaves exactly one object tagged music, and that object
        // plays. Setting statusBGM to 1 stops it on the next frame.
        Play("load 0", "frames 1", "load 5", "frames 1");
        Assert.Single(GameObject.FindGameObjectsWithTag("music"));
        Assert.True(Get<AudioSource>("Music").isPlaying);
        PlayerPrefs.SetInt("statusBGM", 1);
        Play("frames 1");
        Assert.False(Get<AudioSource>("Music").isPlaying);
    }

    [Fact]
    public void ShopSellsSkillsForCoinsOrShowsNotEnoughCoins()
    {
        // Starting with 800 coins, one Freeze and one Hint leave 50, so the two cost 750 together.
        // Each purchase raises its count from the first-play 3 to 4. With 50 coins left, a second
        // Freeze is refused.
        PlayerPrefs.SetInt("coinsValue", 800);
        Start();
        Play("frames 1", "click Buy Freeze", "click Buy Hint", "frames 1");
        Assert.Equal(4, PlayerPrefs.GetInt("slowValue"));
        Assert.Equal(4, PlayerPrefs.GetInt("hintValue"));
        Assert.Equal("50", Label("Coins"));
        Assert.Equal("4", Label("Hint Count"));

        Play("click Buy Freeze");
        Assert.True(Active("Not Enough Coins"));
        Assert.Equal(4, PlayerPrefs.GetInt("slowValue"));
        Play("click Not Enough Coins OK");
        Assert.False(Active("Not Enough Coins"));
    }

    [Fact]
    public void ProgressShowsTotalsStarsAndOpenLevels()
    {
        // The star total is 3 + 1 + 2 = 6. Freeze shows the first-play gift of 3. A "Level n"
        // button reads starsLevel(n - 1): Level 2 shows one star and Level 26 shows its second
        // star. levelOpenAct1 = 3 opens up to Level 3. Level 26 is open with no Act 2 pref set,
        // but Level 27 is not.
        PlayerPrefs.SetInt("scoreValue", 120);
        PlayerPrefs.SetInt("starsLevel0", 3);
        PlayerPrefs.SetInt("starsLevel1", 1);
        PlayerPrefs.SetInt("starsLevel25", 2);
        PlayerPrefs.SetInt("levelOpenAct1", 3);
        Start();
        Play("frames 2");
        Assert.Equal("6", Label("Stars"));
        Assert.Equal(6, PlayerPrefs.GetInt("starsValue"));
        Assert.Equal("120", Label("Score"));
        Assert.Equal("3", Label("Freeze Count"));
        Assert.True(Get<Button>("Level 3").interactable);
        Assert.False(Get<Button>("Level 4").interactable);
        Assert.True(Get<Button>("Level 26").interactable);
        Assert.False(Get<Button>("Level 27").interactable);
        Assert.False(Get<LevelSelect>("Level 3").lockImage.enabled);
        Assert.True(Get<LevelSelect>("Level 4").lockImage.enabled);
        Assert.False(Get<Image>("Level 4").enabled);

        Transform stars1 = Host.Find("Level 2").transform.GetChild(2);
        Assert.True(stars1.GetChild(0).gameObject.activeSelf);
        Assert.False(stars1.GetChild(1).gameObject.activeSelf);
        Assert.True(Host.Find("Level 26").transform.GetChild(2).GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void FirstPlayGiftIsGivenOnce()
    {
        // The first run grants 3 freezes and 3 hints. Loading the menu again does not reset a
        // count the player has changed.
        Start();
        Assert.Equal(3, PlayerPrefs.GetInt("slowValue"));
        PlayerPrefs.SetInt("slowValue", 1);
        Play("load 0");
        Assert.Equal(1, PlayerPrefs.GetInt("slowValue"));
        Assert.Equal(3, PlayerPrefs.GetInt("hintValue"));
    }

    [Fact]
    public void OpenLevelButtonLoadsItsLevelAfterTheLoadingScreen()
    {
        // Level 3 is locked, so its click does nothing. Level 1 starts the loading animation, and
        // scene 50 is active only after 170 to 190 frames.
        PlayerPrefs.SetInt("levelOpenAct1", 2);
        Start();
        Play("frames 1", "click Level 3", "click Level 1");
        Assert.True(Get<Animator>("Loading").GetBool("isLoading"));
        Play("frames 170");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Play("frames 20");
        Assert.Equal(50, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void RewardedAdPaysAndItsButtonHidesAfterFiveTries()
    {
        Start();
        // Each ad pays 50 coins, so four ads give 200, shown in the shop. The fifth view hides the
        // button.
        Play("frames 1", "click Watch Ads", "click Watch Ads", "click Watch Ads", "click Watch Ads");
        Assert.Equal(200, PlayerPrefs.GetInt("coinsValue"));
        Assert.Equal("200", Label("Shop Coins"));
        Assert.True(Active("Watch Ads"));
        Play("click Watch Ads");
        Assert.False(Active("Watch Ads"));
    }

    [Fact]
    public void CoinPurchaseIsUnpaidUnlessTheStoreDeliversIt()
    {
        Start();
        // Without a store the purchase fails, restore reports it is not supported, and no coins
        // are granted. A consumable purchase processed directly grants 1000 coins.
        string output = Play("frames 1", "click Open IAP", "click Buy Coins", "click Restore");
        Assert.Contains("OnPurchaseFailed", output);
        Assert.Contains("not supported", output.ToLower());
        Assert.Equal(0, PlayerPrefs.GetInt("coinsValue"));

        Product coins = new Product(new ProductDefinition(Purchaser.kProductIDConsumable, ProductType.Consumable));
        Get<Purchaser>("Purchaser").ProcessPurchase(new PurchaseEventArgs(coins));
        Assert.Equal(1000, PlayerPrefs.GetInt("coinsValue"));
    }

    [Fact]
    public void GooglePlaySignsInKeepsTheScoreAndReportsReachedAchievements()
    {
        // With these prefs, sign-in succeeds and the leaderboard shows the saved score of 1000.
        // The achievements screen lists the six reached IDs at 100% and omits the other four.
        PlayerPrefs.SetInt("scoreValue", 1000);
        PlayerPrefs.SetInt("coinsValue", 500);
        PlayerPrefs.SetInt("starsLevel0", 3);
        PlayerPrefs.SetInt("starsLevel1", 3);
        PlayerPrefs.SetInt("levelOpenAct1", 9);
        Assert.Contains("Login successful!", Start());
        Play("frames 1");
        Assert.Contains("local player 1000", Play("click Leaderboard"));
        string screen = Play("click Achievements");
        string[] reached = { "BA", "BQ", "Cw", "FA", "AQ", "GA" };
        string[] notReached = { "Bg", "DA", "FQ", "GQ" };
        foreach (string id in reached)
        {
            Assert.Contains("CgkI-abQ-dcQEAIQ" + id + " 100%", screen);
        }
        foreach (string id in notReached)
        {
            Assert.DoesNotContain("CgkI-abQ-dcQEAIQ" + id, screen);
        }
    }

    [Fact]
    public void OlderMenuScreensBackOutSaveVolumesAndOpenLevels()
    {
        // The older screens read the legacy prefs. levelOpen = 4 leaves Old Level 3 open and Old
        // Level 4 locked, and paramBGM sets the old music volume.
        PlayerPrefs.SetInt("levelOpen", 4);
        PlayerPrefs.SetFloat("paramBGM", 0.3f);
        PlayerPrefs.SetInt("coinsValue", 75);
        Start();
        Play("frames 1");
        Assert.Equal("75", Label("Old Coins"));
        Assert.Equal(0.3f, Get<AudioSource>("Old Music").volume);
        Assert.True(Get<Button>("Old Level 3").interactable);
        Assert.False(Get<Button>("Old Level 4").interactable);

        Play("click Old Level Select", "click Old How To Play");
        Assert.True(Get<Animator>("Old Level Select Panel").GetBool("lvlbtn"));
        // Escape closes How To Play first, then Level Select, and only then opens the exit panel.
        Play("escape");
        Assert.False(Get<Animator>("Old How To Play Panel").GetBool("htpbtn"));
        Play("escape");
        Assert.False(Get<Animator>("Old Level Select Panel").GetBool("lvlbtn"));
        Play("escape");
        Assert.True(Active("Old Exit Panel"));
        Play("click Exit No");
        Assert.False(Active("Old Exit Panel"));

        // Releasing the slider at 0.4 saves paramSFX and plays the slider sound at that volume.
        Play("slide SFX Slider 0.4", "frames 1", "send Old Menu SliderUp");
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("paramSFX"));
        Assert.True(Get<AudioSource>("Old Slider Sound").isPlaying);
        Assert.Equal(0.4f, Get<AudioSource>("Old Slider Sound").volume);
        Play("set Old Exit Panel on", "click Exit Yes");
        Assert.True(Engine.quitRequested);
    }
}
