using CompleteProject;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build index 0, "Main Menu": the objects, names and serialized values that the menu's scripts
/// read, in the project's script order, with every button wired to its handler.
/// </summary>
public static class MainMenuScene
{
    /// <summary>
    /// Level numbers run 1 to 25 in act 1 and 26 to 27 in act 2, and 25 + 2 = 27, the same as
    /// OldLevelButtons.
    /// </summary>
    public const int Act1Buttons = 25, Act2Buttons = 2, OldLevelButtons = 27;

    public static void Build()
    {
        Kit.MainCamera(5);

        // Signs in and reads the score back before the labels show it.
        GooglePSScript google = Kit.Make<GooglePSScript>("Google Play Services", null);
        DatabaseManager database = Kit.Make<DatabaseManager>("Database Manager", null);
        Kit.Make<GoogleAchievementScript>("Google Achievements", null);

        GameObject canvas = Kit.Make("Canvas", null);
        // This one Animator is handed to both AnimatorManager and MainMenuManager as
        // canvasUIAnimator.
        Animator canvasAnimator = canvas.AddComponent<Animator>();
        Animator mainMenuAnimator = Kit.Make<Animator>("Main Menu Panel", canvas.transform);
        Transform ui = canvas.transform;

        Text coins = Kit.Label("Coins", ui, "0");
        Text shopCoins = Kit.Label("Shop Coins", ui, "0");
        Kit.Set(database, "textScoreValue", Kit.Label("Score", ui, "0"));
        Kit.Set(database, "textStarsValue", Kit.Label("Stars", ui, "0"));
        // The same two labels also go to AdsManager's textCoinsValue, in the same order: coins,
        // then shop coins.
        Kit.Set(database, "textCoinsValue", new[] { coins, shopCoins });
        // Index 0 is the freeze count and index 1 the hint count.
        Kit.Set(database, "textSkillsValue", new[] { Kit.Label("Freeze Count", ui, "0"), Kit.Label("Hint Count", ui, "0") });
        Transform act1 = Kit.Make("World Act 1 Panel", ui).transform;
        Transform act2 = Kit.Make("World Act 2 Panel", ui).transform;
        database.arLevelButtonAct1 = Kit.Many(Act1Buttons, i => LevelButton(act1, i + 1));
        // Act 2 numbering carries on after act 1: i = 0 gives level 26 and i = 1 gives level 27.
        database.arLevelButtonAct2 = Kit.Many(Act2Buttons, i => LevelButton(act2, Act1Buttons + 1 + i));
        // There is one ImageList for each level button in both acts, 27 in all.
        database.starsPerLevel = Kit.Many(Act1Buttons + Act2Buttons, i => new DatabaseManager.ImageList());

        Animator loadingAnimator = Kit.Make<Animator>("Loading", ui);
        // LoadingAsyncScene shares its object with the loading Animator that AnimatorManager
        // holds.
        loadingAnimator.gameObject.AddComponent<LoadingAsyncScene>();

        AnimatorManager animators = Kit.Make<AnimatorManager>("Animator Manager", null);
        Kit.Set(animators, "canvasUIAnimator", canvasAnimator);
        Kit.Set(animators, "mainMenuAnimator", mainMenuAnimator);
        Kit.Set(animators, "loadingAnimator", loadingAnimator);

        MainMenu(ui, canvasAnimator, google);
        // Shop looks the IAP panel up by name, so MainMenu, which creates it, must run before
        // Shop.
        Shop(ui, Engine.Find("IAP Panel").transform, coins, shopCoins);

        GameObject music = Kit.Make("Music", null);
        music.tag = "music";
        music.AddComponent<AudioSource>();
        music.AddComponent<DontDestroyObject>();

        OldMenu();
    }

    /// <summary>
    /// Builds a locked level button: not interactable, with three inactive stars named Star 1 to
    /// Star 3, and a LevelSelect holding the level number and lock image that handles the click.
    /// </summary>
    static Button LevelButton(Transform panel, int level)
    {
        Button button = Kit.Button("Level " + level, panel, null);
        button.interactable = false;
        Kit.Label("Label", button.transform, level.ToString());
        Image lockImage = Kit.Make<Image>("Lock", button.transform);
        Transform stars = Kit.Make("Stars", button.transform).transform;
        for (int i = 1; i <= 3; i++)
        {
            Kit.Make<Image>("Star " + i, stars).gameObject.SetActive(false);
        }
        LevelSelect select = button.gameObject.AddComponent<LevelSelect>();
        select.intLevel = level;
        select.lockImage = lockImage;
        button.onClick.AddListener(select.LevelClicked);
        return button;
    }

    static void MainMenu(Transform ui, Animator canvasAnimator, GooglePSScript google)
    {
        MainMenuManager menu = Kit.Make<MainMenuManager>("Main Menu Manager", null);
        Kit.Set(menu, "canvasUIAnimator", canvasAnimator);
        GameObject notEnough = Kit.Panel("Not Enough Coins", ui, false);
        Kit.Button("Not Enough Coins OK", notEnough.transform, menu.NotEnoughCoinsButton);
        Kit.Set(menu, "notEnoughCoins", notEnough);
        Kit.Set(menu, "BGM_MainMenu", Kit.Sound("Menu Music", menu.transform));
        Kit.Set(menu, "SFX_Click", Kit.Sound("Click Sound", menu.transform));
        Kit.Set(menu, "SFX_Buy", Kit.Sound("Buy Sound", menu.transform));
        Kit.Set(menu, "SFX_ClickBack", Kit.Sound("Back Sound", menu.transform));
        Kit.Set(menu, "audioToggle", new[] { Kit.Make<Toggle>("BGM", ui), Kit.Make<Toggle>("SFX", ui) });
        GameObject credits = Kit.Panel("Credits Panel", ui, false);
        Kit.Set(menu, "panelCredit", credits);
        Kit.Set(menu, "creditText", Kit.Label("Credits Text", credits.transform, "Credits").gameObject);
        Kit.Set(menu, "creditShowTime", 10f);
        Kit.Set(menu, "speed", 20f);
        Kit.Button("Credits Back", credits.transform, menu.CreditBackButton);
        GameObject iap = Kit.Panel("IAP Panel", ui, false);
        Kit.Set(menu, "panelIAP", iap);

        Kit.Button("World Select", ui, menu.WorldSelectButton);
        Kit.Button("Settings", ui, menu.SettingButton);
        Toggle googlePlay = Kit.Make<Toggle>("Google Play", ui);
        // This is set before the listener is added, so the assignment does not call
        // GooglePlayButton.
        googlePlay.isOn = false;
        // The new value is ignored: every change, on or off, calls GooglePlayButton.
        googlePlay.onValueChanged.AddListener(on => menu.GooglePlayButton());
        // Achievements and Leaderboard sit under the Google Play toggle and call the
        // GooglePSScript, not the menu manager.
        Kit.Button("Achievements", googlePlay.transform, google.AchievecementButton);
        Kit.Button("Leaderboard", googlePlay.transform, google.LeaderboardButton);
        Kit.Button("Act 1", ui, menu.WorldAct1Button);
        Kit.Button("Act 2", ui, menu.WorldAct2Button);
        Kit.Button("Shop", ui, menu.ShopButton);
        Kit.Button("Back", ui, menu.BackButton);
        Kit.Button("Second Back", ui, menu.SecondBackButton);
        Kit.Button("Exit", ui, menu.ExitButton);
        Kit.Button("Credits", ui, menu.CreditButton);
        Kit.Button("Rate Us", ui, menu.RateUsButton);
        Kit.Button("Buy Freeze", ui, menu.BuyFreezeSkill);
        Kit.Button("Buy Hint", ui, menu.BuyHintSkill);
        Kit.Button("Open IAP", ui, menu.OpenIAPButton);
        // Close IAP is inside the IAP panel, while Open IAP is on the canvas.
        Kit.Button("Close IAP", iap.transform, menu.CloseIAPButton);
    }

    static void Shop(Transform ui, Transform iap, Text coins, Text shopCoins)
    {
        AdsManager ads = Kit.Make<AdsManager>("Ads Manager", null);
        Kit.Set(ads, "textCoinsValue", new[] { coins, shopCoins });
        // AdsManager and Purchaser each get their own coinsEarn: 50 here, 1000 on Purchaser.
        Kit.Set(ads, "coinsEarn", 50);
        // The field holds the button's GameObject, not the Button.
        Kit.Set(ads, "buttonWatchAds", Kit.Button("Watch Ads", ui, ads.ShowRewardedAd).gameObject);

        Purchaser purchaser = Kit.Make<Purchaser>("Purchaser", null);
        Kit.Set(purchaser, "coinsEarn", 1000);
        Kit.Button("Buy Coins", iap, purchaser.BuyConsumable);
        Kit.Button("Restore", iap, purchaser.RestorePurchases);
    }

    /// <summary>The older menu screens, still in the scene under their own names.</summary>
    static void OldMenu()
    {
        GameObject old = Kit.Make("Old Menu", null);
        MenuManager menu = old.AddComponent<MenuManager>();
        // These are parallel arrays. The Animator on the object named panels[i] goes into the
        // field animators[i], so both arrays need the same length and order.
        string[] animators = { "settingAnimator", "levelSelectAnimator", "howtoplayAnimator", "creditsAnimator" };
        string[] panels = { "Old Settings Panel", "Old Level Select Panel", "Old How To Play Panel", "Old Credits Panel" };
        for (int i = 0; i < animators.Length; i++)
        {
            Kit.Set(menu, animators[i], Kit.Make<Animator>(panels[i], old.transform));
        }
        GameObject exitPanel = Kit.Panel("Old Exit Panel", old.transform, false);
        Kit.Set(menu, "exitPanel", exitPanel);
        Kit.Button("Exit Yes", exitPanel.transform, menu.ExitYesButton);
        Kit.Button("Exit No", exitPanel.transform, menu.ExitNoButton);
        Kit.Button("Old Level Select", old.transform, menu.LevelSelectButton);
        Kit.Button("Old Settings", old.transform, menu.SettingButton);
        Kit.Button("Old How To Play", old.transform, menu.HowtoplayButton);
        Kit.Button("Old Credits", old.transform, menu.CreditsButton);
        Kit.Button("Old Back", old.transform, menu.BackButton);
        Kit.Button("Old Second Back", old.transform, menu.SecondBackButton);

        DatabaseScript database = old.AddComponent<DatabaseScript>();
        Kit.Set(database, "textScoreValue", Kit.Label("Old Score", old.transform, "0"));
        Kit.Set(database, "textCoinsValue", Kit.Label("Old Coins", old.transform, "0"));
        // The panel is found by name, so the loop above must already have created it. "Old Level
        // Select" is the button, which has a different name.
        Transform levels = Engine.Find("Old Level Select Panel").transform;
        // The old level buttons are named Old Level 1 to Old Level 27 and start not interactable.
        database.arLevelButton = Kit.Many(OldLevelButtons, i =>
        {
            Button button = Kit.Button("Old Level " + (i + 1), levels, null);
            button.interactable = false;
            return button;
        });
        Kit.Set(database, "myAudioBGM", Kit.Sound("Old Music", old.transform));
        Kit.Set(database, "myAudioSFXs", new[] { Kit.Sound("Old Click Sound", old.transform), Kit.Sound("Old Slider Sound", old.transform) });
        Kit.Set(database, "mySliderBGM", Kit.Make<Slider>("BGM Slider", old.transform));
        Kit.Set(database, "mySliderSFX", Kit.Make<Slider>("SFX Slider", old.transform));
    }
}
