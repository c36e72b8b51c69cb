/*
 * Plays whole levels through the engine host and checks what a player would meet: the runner's
 * turns, jumps and deaths, the moving platform and cannon, pickups and scoring, skills, result
 * buttons, camera, language and the track builder. Each test calls Start and then hands Play a
 * list of step strings that run in order, such as frame counts, screen taps, clicks on named
 * objects and loads by build index. Route is the tap timing that carries level 1 from the start to
 * the cannon, and PlayTo replays a prefix of it, so most tests share one path. Results are read
 * from the current player and manager, from PlayerPrefs and from named scene objects.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every Route tap is at (700, 960). With the stub's default 1080 by 1920 screen, x 700 lies right
/// of the middle and y 960 is halfway up; a tap at x 200 lands left of the middle. Each wait counts
/// from the previous step, so the first turn comes 118 frames after Play.
/// </summary>
public class Act1Tests : EngineTest
{
    /// <summary>A player's taps through the level's track, timed with frames; each tap in the
    /// middle of the screen.</summary>
    static readonly string[] Route =
    {
        "frames 118", "tap 700 960",  // right 90 at y 20
        "frames 120", "tap 700 960",  // left 90 at x 20
        "frames 57", "tap 700 960",   // jump before the gap at y 32
        "frames 87", "tap 700 960",   // junction at y 44, right half
        "frames 58", "tap 700 960",   // left 90 at x 30
        "frames 58", "tap 700 960",   // right 45 at y 54
        "frames 60", "tap 700 960",   // left 45 after the diagonal
        "frames 82", "tap 700 960",   // stop on the moving platform
        "frames 98", "tap 700 960",   // go, against the static partner
        "frames 90"                   // in the cannon
    };

    /// <summary>
    /// Read anew on every use, so after a load these give whatever the game's statics then hold,
    /// not an object kept from an earlier scene.
    /// </summary>
    static PlayerScript Player { get { return PlayerScript.curPlayer; } }
    static GameManager Manager { get { return GameManager.curGameManager; } }

    /// <summary>Loads the level, clicks Play and plays the route up to its given tap.</summary>
    void PlayTo(int level, int taps)
    {
        // Route holds a wait and a tap for each tap, so taps * 2 entries end on the given tap:
        // PlayTo(1, 3) stops just after the jump. Route has nine taps and a closing wait, 19
        // entries, so PlayTo(1, 10) takes all of it.
        Start();
        Play("load " + level, "click Play Button");
        Play(Route.Take(taps * 2).ToArray());
    }

    [Fact]
    public void RunnerWaitsForPlayThenTurnsAndJumpsByTheTurnList()
    {
        // The frames before Play is clicked must not move the runner: the time scale stays 0 and y
        // stays at its start.
        Start();
        Play("load 1", "frames 30");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(Vector3.zero.y, Player.transform.position.y);
        Play("click Play Button", "frames 60");
        Assert.False(Active("Play"));
        // 60 frames at 1/60 s are one second of play, in which the runner climbs about 10 units.
        // Precision 0 compares whole numbers.
        Assert.Equal(10f, Player.transform.position.y, 0);
        // 60 + 58 frames reproduce Route's first wait of 118, so this tap is the right 90 turn.
        Play("frames 58", "tap 700 960");
        Assert.Equal(-90f, Player.zRotate);
        // Route pairs 2 to 4 give the left turn, the jump and the junction's right half. The turns
        // net -90 + 90 - 90, so zRotate is back at -90.
        Play(Route.Skip(2).Take(6).ToArray());
        Assert.True(Player.transform.position.y > 43 && !Player.deathPlayer);
        Assert.Equal(-90f, Player.zRotate);
        Play("frames 30");
        Assert.True(Player.transform.position.x > 24);
        Assert.False(Player.deathPlayer);
    }

    [Fact]
    public void JunctionTurnsByTheTappedHalfAndTheRootFlagSkipsAnEntry()
    {
        // Replays through the jump, then taps the junction's left half instead of Route's right
        // half.
        PlayTo(1, 3);
        Play("frames 87", "tap 200 960", "frames 1");
        Assert.Equal(90f, Player.zRotate);
        // The left branch stops at turnIndex 4 while the right one, below, reaches 5, so the two
        // branches move through the turn list by different counts.
        Assert.Equal(4, Field<int>(Player, "turnIndex"));
        PlayTo(1, 4);
        Assert.Equal(-90f, Player.zRotate);
        Assert.Equal(5, Field<int>(Player, "turnIndex"));
    }

    [Fact]
    public void TurnListWrapsAtSentinel()
    {
        Start();
        Play("load 1");
        // A list of one right turn and the sentinel. The second tap, three frames after the first,
        // must wrap back to the right turn.
        Player.turn = new System.Collections.Generic.List<PlayerScript.Turn> { PlayerScript.Turn.right90, PlayerScript.Turn.sentinel };
        Play("click Play Button", "frames 118", "tap 700 960", "frames 3", "tap 700 960");
        // Two right turns of -90 each give -180, and turnIndex is back at 0 after the wrap.
        Assert.Equal(-180f, Player.zRotate);
        Assert.Equal(0, Field<int>(Player, "turnIndex"));
    }

    [Fact]
    public void RunningOffTheTrackKillsAndShowsGameOverWithTheCoinsSavedOnce()
    {
        Start();
        // The tap comes at frame 100, 18 frames before Route's first turn at 118, and the runner
        // dies off the track.
        Play("load 1", "click Play Button", "frames 100", "tap 700 960", "frames 20");
        Assert.True(Player.deathPlayer);
        Assert.True(Get<AudioSource>("Death Sound").isPlaying);
        Assert.True(Player.myAnimator.GetBool("dead"));
        // The panel waits: it is still hidden 20 frames after the tap and is shown 110 frames
        // later.
        Assert.False(Active("Game Over Panel"));
        Play("frames 110");
        Assert.True(Active("Game Over Panel"));
        Assert.Equal("4", Label("Game Over Coins"));
        // The stored total is checked again 120 frames after the panel shows, so a save repeated
        // on later frames would show up here.
        Play("frames 120");
        Assert.Equal(4, PlayerPrefs.GetInt("coinsValue"));
    }

    [Fact]
    public void JumpCrossesTheGapButTheGapKillsWithoutIt()
    {
        PlayTo(1, 3);
        // With the jump tap the runner crosses the gap at y 32 and is still alive 30 frames on.
        Play("frames 30");
        Assert.False(Player.deathPlayer);
        PlayTo(1, 2);
        // Without the jump tap, 90 frames after the left turn and well past Route's 57, the runner
        // is dead.
        Play("frames 60", "frames 30");
        Assert.True(Player.deathPlayer);

        Start();
        Play("load 1");
        // An extra jump at index 2 makes the third tap a jump 20 frames after the left turn. The
        // list's own jump then comes 36 frames later, close to Route's 57, so the gap is still
        // crossed.
        Player.turn.Insert(2, PlayerScript.Turn.jump);
        Play("click Play Button");
        Play(Route.Take(4).ToArray());
        Play("frames 20", "tap 700 960", "frames 36", "tap 700 960", "frames 30");
        Assert.False(Player.deathPlayer);
    }

    [Fact]
    public void MovingPlatformStopsSlidesAndSendsThePlayerOnFromItsPartner()
    {
        // Route's eighth tap stops the runner on the moving platform, which then carries it as a
        // child.
        PlayTo(1, 8);
        Assert.True(Player.stopCek);
        Assert.Same(Host.Find("Moving Platform").transform, Player.transform.parent);
        // After 55 frames the platform has slid to x 37.07. After 43 frames more, stopGoX is set.
        Play("frames 55");
        Assert.Equal(37.07f, Host.Find("Moving Platform").transform.position.x, 2);
        Play("frames 43");
        Assert.True(Player.stopGoX);
        // The go tap plus one frame puts the platform at 27.07, 10 units back from 37.07. The same
        // step unparents the runner and moves platformIndex to 1.
        Play("tap 700 960", "frames 1");
        Assert.Equal(27.07f, Host.Find("Moving Platform").transform.position.x, 2);
        Assert.Null(Player.transform.parent);
        Assert.Equal(1, Field<int>(Player, "platformIndex"));
        Play("frames 30");
        Assert.True(Player.transform.position.y > 78 && !Player.deathPlayer);
    }

    [Fact]
    public void CannonHoldsThePlayerThenShootsItOntoALandingPlatform()
    {
        // At the end of the whole route the runner is held at y 89.07, the timer bar shows and the
        // camera is zoomed out past size 20.
        PlayTo(1, 10);
        Assert.True(Player.stopCekCanon);
        Assert.Equal(89.07f, Player.transform.position.y, 2);
        Assert.True(Active("Timer Bar"));
        Assert.True(Get<Camera>("Main Camera").orthographicSize > 20);
        // After 180 frames, three seconds, the bar is below 0.4 full and its green channel is 0.
        Play("frames 180");
        Image bar = Get<Image>("Timer Fill");
        Assert.True(bar.fillAmount < 0.4f);
        Assert.Equal(0f, bar.color.g);
        // The cannon is turned to 22 degrees about z by hand, so the shot follows one known path.
        // 110 frames later it has fired and the bar is hidden.
        Host.Find("Canon Platform").transform.rotation = Quaternion.Euler(0, 0, 22);
        Play("frames 110");
        Assert.True(Player.shoot);
        Assert.False(Active("Timer Bar"));
        float zoomed = Get<Camera>("Main Camera").orthographicSize;
        Play("frames 80");
        Assert.False(Player.deathPlayer);
        // Checked to one decimal place: the runner lands near x 21.07, the camera zooms back in
        // and cameraStopCounter counts one stop.
        Assert.Equal(21.07f, Player.transform.position.x, 1);
        Assert.True(Get<Camera>("Main Camera").orthographicSize < zoomed);
        Assert.Equal(1, Player.cameraStopCounter);
    }

    [Fact]
    public void PickupsCountAndTheFinishSavesProgressAndShowsTheScore()
    {
        // starsLevel0 is the key for build index 1, one below it, and this preset is a better
        // earlier result.
        PlayerPrefs.SetInt("starsLevel0", 3);
        PlayTo(1, 10);
        Assert.Equal("4", Label("Coin Label"));
        Assert.Equal("1", Label("Lightning Label"));
        // The tap leaves the cannon. 140 frames later the coins are saved and levelOpenAct1 is 2,
        // while the finish panel waits another 125 frames.
        Play("tap 700 960", "frames 140");
        Assert.Equal(4, PlayerPrefs.GetInt("coinsValue"));
        Assert.Equal(2, PlayerPrefs.GetInt("levelOpenAct1"));
        Assert.False(Active("Finish Panel"));
        Play("frames 125");
        Assert.True(Active("Finish Panel"));
        Assert.Equal(1, Manager.finishAnimator.GetInteger("stars"));
        Assert.Equal("1", Label("Finish Score"));
        Play("frames 60");
        Assert.Equal(1, PlayerPrefs.GetInt("scoreValue"));
        // The run earns 1 star, but the stored 3 is not overwritten.
        Assert.Equal(3, PlayerPrefs.GetInt("starsLevel0"));
    }

    [Fact]
    public void TutorialZoneShowsTheHintAndItsOkSendsTheRunnerOnAtFifteen()
    {
        PlayTo(1, 10);
        Play("tap 700 960");
        Assert.True(RunUntil(() => Active("Tutorial Hint"), 200));
        Play("click Tutorial OK");
        Assert.False(Active("Tutorial Hint"));
        float y = Player.transform.position.y;
        Play("frames 6");
        Assert.Equal(y + 1.5f, Player.transform.position.y, 2);
    }

    [Fact]
    public void ScoreIsCoinsByTheCappedLevelFactorAndTheLightningMultiplier()
    {
        Start();
        Play("load 2", "frames 1");
        Manager.sumCoinScore = 40;
        Manager.sumLightningScore = 2;
        // For build index 2, 40 coins and 2 lightning give 24, and the stars go under starsLevel1.
        Manager.ScoreChange();
        Assert.Equal("24", Label("Finish Score"));
        Assert.Equal(2, PlayerPrefs.GetInt("starsLevel1"));
        Play("load 9", "frames 1");
        Manager.sumCoinScore = 10;
        Manager.sumLightningScore = 3;
        Manager.ScoreChange();
        Assert.Equal("20", Label("Finish Score"));
        // 44 is 24 + 20, the two levels' scores summed into scoreValue.
        Assert.Equal(44, PlayerPrefs.GetInt("scoreValue"));
    }

    [Fact]
    public void SkillsSpendACountAndRunForTwoSeconds()
    {
        Start();
        // One click spends a slow charge, leaving 2, and halves the time scale.
        Play("load 3", "click Play Button", "frames 1", "click Slow Skill", "frames 1");
        Assert.Equal(2, PlayerPrefs.GetInt("slowValue"));
        Assert.Equal("2", Label("Slow Count"));
        Assert.True(Active("Freeze Effect") && Active("Tuning Group"));
        Assert.Equal(0.5f, Time.timeScale);
        Assert.False(Manager.hintButton.interactable || Manager.slowButton.interactable);
        // At scale 0.5 each frame is 1/120 s of game time, so 240 frames make the two seconds
        // before the scale returns to 1.
        Play("frames 240");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Get<Animator>("Freeze Effect").GetBool("freeze"));
        // The effect object is still on when its animator flag drops. It is off 31 frames later,
        // and the skill buttons are interactable again.
        Play("frames 31");
        Assert.False(Active("Freeze Effect"));
        Assert.True(Manager.hintButton.interactable && Manager.slowButton.interactable);

        Play("click Hint Skill", "frames 1");
        Assert.Equal(2, PlayerPrefs.GetInt("hintValue"));
        Assert.True(Manager.answerAnimator.All(a => a.GetBool("hint")));
        // 125 frames at scale 1 are just over two seconds, after which every answer's hint flag is
        // off.
        Play("frames 125");
        Assert.True(Manager.answerAnimator.All(a => !a.GetBool("hint")));
    }

    [Fact]
    public void SkillButtonIsOffWhileItsCountIsZero()
    {
        Start();
        // A zero count, set after Start and before the load, turns off only its own button.
        PlayerPrefs.SetInt("hintValue", 0);
        Play("load 3", "click Play Button", "frames 1");
        Assert.False(Manager.hintButton.interactable);
        Assert.True(Manager.slowButton.interactable);
    }

    [Fact]
    public void ResultButtonsRetryReturnGoOnOrSkip()
    {
        Start();
        // After 260 frames without a tap and then Retry, the same build index is loaded again with
        // a live runner.
        Play("load 4", "click Play Button", "frames 260", "click Retry", "frames 1");
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Player.deathPlayer);
        // Skip with too few coins shows the warning, and a tap closes it.
        Play("click Play Button", "frames 260", "click Skip", "frames 1");
        Assert.True(Active("Insufficient Coins"));
        Play("tap 700 960");
        Assert.False(Active("Insufficient Coins"));

        // With 900 coins set beforehand, Skip opens build index 5, leaves 104 coins and stores
        // levelOpen 5.
        PlayerPrefs.SetInt("coinsValue", 900);
        Play("load 4", "click Play Button", "frames 260", "click Skip", "frames 1");
        Assert.Equal(5, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(104, PlayerPrefs.GetInt("coinsValue"));
        Assert.Equal(5, PlayerPrefs.GetInt("levelOpen"));
        // The finish panel is switched on by hand before its Next and Finish Menu buttons are
        // clicked. These lead to build indexes 6 and 0.
        Play("frames 1", "set Finish Panel on", "click Next", "frames 1");
        Assert.Equal(6, SceneManager.GetActiveScene().buildIndex);
        Play("set Finish Panel on", "click Finish Menu", "frames 1");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // Escape from a level goes to the scene named Main Menu.
        Play("load 6", "escape");
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CameraFollowsAndTiltsWhileEffectsFollowTheirTargets()
    {
        // After Route's first turn, the camera is checked as it follows the runner.
        PlayTo(1, 1);
        Transform camera = Host.Find("Main Camera").transform;
        Transform background = Host.Find("Background 2").transform;
        float backgroundX = background.position.x, cameraX = camera.position.x;
        Play("frames 30");
        Assert.Equal(Player.transform.position.x, camera.position.x, 2);
        // The tilt is a negative z angle, so eulerAngles reports it wrapped into 270 to 359.
        Assert.True(camera.eulerAngles.z > 270 && camera.eulerAngles.z < 359);
        // Background 2 moves twice the camera's x shift in the other direction: if the camera
        // moves +3, the background moves -6.
        Assert.Equal(backgroundX - 2 * (camera.position.x - cameraX), background.position.x, 2);
        Assert.Equal(Player.transform.position, Host.Find("Player Particles").transform.position);
        Assert.Equal(-70f, Host.Find("Dash Line").transform.position.z);
        // The dash line's texture offset follows Time.time, checked to three decimal places.
        Assert.Equal(Time.time, Get<Renderer>("Dash Line").material.mainTextureOffset.x, 3);
    }

    [Fact]
    public void CameraKeepsAboveYMinForTheFirstThreeSeconds()
    {
        Start();
        // Before Play, a runner at y -8 leaves the camera at -5.
        Play("load 1", "frames 1");
        Player.transform.position = new Vector3(0, -8, 0);
        Play("frames 1");
        Assert.Equal(-5f, Host.Find("Main Camera").transform.position.y);
        Player.transform.position = new Vector3(0, -2, 0);
        // After 180 frames of play, three seconds, the -5 floor no longer holds and the camera
        // follows the runner to -8.
        Play("click Play Button", "frames 180");
        Player.transform.position = new Vector3(0, -8, 0);
        Play("frames 1");
        Assert.Equal(-8f, Host.Find("Main Camera").transform.position.y, 0);
    }

    [Fact]
    public void LanguageSetsEnglishLabelsAndIndonesianTutorials()
    {
        // The language key is set before Start, and the labels and title sprites follow it when a
        // level loads.
        PlayerPrefs.SetString("bahasaKey", "english");
        Start();
        Play("load 3");
        Assert.Equal("TAP TO PLAY", Label("Tap To Play Text"));
        Assert.Equal("Finish English", Get<Image>("Finish Title").sprite.name);
        Assert.Equal("Game Over English", Get<Image>("Game Over Title").sprite.name);
        Assert.Equal("Not Enough Coins English", Get<Image>("Not Enough Coins Title").sprite.name);

        // Switched to Indonesian, levels 1 and 13 show different first tutorial texts, and the
        // tap-to-play label is no longer the English one.
        PlayerPrefs.SetString("bahasaKey", "indonesia");
        Play("load 1");
        Assert.Equal("Ketuk untuk belok", Label("Tutorial Text 1"));
        Assert.NotEqual("TAP TO PLAY", Label("Tap To Play Text"));
        Play("load 13");
        Assert.Equal("Jangan ketuk layar dulu", Label("Tutorial Text 1"));
        // Tutorial Start hides the panel and sets the time scale to 1.
        Play("click Tutorial Start");
        Assert.False(Active("Tutorial Panel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TrackBuilderPlacesEachTileAndSteps()
    {
        Start();
        Play("load 1");
        ObjectBuilderScript builder = Get<ObjectBuilderScript>("Track Builder");
        // The builder is placed by hand with a z of 5 and a spawn point 2 up.
        builder.transform.position = new Vector3(50, 0, 5);
        builder.spawnPoint = new Vector3(0, 2, 0);
        Play("send Track Builder failedTile", "send Track Builder Straight");
        // The failed tile is placed at the builder's own position, z included.
        Assert.Equal(new Vector3(50, 0, 5), Host.Find("Failed Tile(Clone)").transform.position);
        // The mask 1 << 8 = 256 selects only layer 8. The short segment from (50, 2) to (50, 2.1)
        // sits at the builder's position plus the spawn point, where the straight tile's collider
        // must be.
        Assert.True(Physics2D.Linecast(new Vector2(50, 2), new Vector2(50, 2.1f), 1 << 8));
        // The builder then steps 4 up, and its z is back to 0.
        Assert.Equal(new Vector3(50, 4, 0), builder.transform.position);
    }
}
