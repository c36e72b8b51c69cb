/*
 * Plays the Act 2 level (build index 26) through the host's text commands and checks its rules:
 * comets fall in waves and are shot by tapping them, meteors are destroyed by answering their sums
 * on three buttons, hits drain three health bars, and power-ups, the finish screen and the
 * game-over screen react as expected. Most tests call Level, then advance time with Play("frames
 * n") or RunUntil and read the singletons on Act2GameManager, Act2QuestionText and
 * Act2QnAMechanic. Private spawner and shooter fields are read through Field. Spawn and
 * SpawnPrefab place objects whose names or tags the game reacts to.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class Act2Tests : EngineTest
{
    /// <summary>
    /// Re-reads the static instance on every access instead of caching it, so after a Retry reload
    /// it gives whatever instance the static then holds.
    /// </summary>
    static Act2GameManager Manager { get { return Act2GameManager.instance; } }

    /// <summary>
    /// Boots the host at scene 0, loads scene 26, lets one frame run the scene's start-up code,
    /// then presses Play. Before that click the level is paused with time scale 0.
    /// </summary>
    void Level()
    {
        Start();
        Play("load 26", "frames 1", "click Play Button");
    }

    /// <summary>
    /// A bare object with only a 0.6 by 0.6 trigger-sized BoxCollider2D and no script, so any
    /// reaction comes from the game's own collision code matching its name or tag.
    /// </summary>
    static GameObject Spawn(string name, float x, float y)
    {
        GameObject thing = new GameObject(name);
        thing.transform.position = new Vector3(x, y, 0);
        thing.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
        return thing;
    }

    static GameObject SpawnPrefab(int index, string name, float x, float y)
    {
        // Index 0 of the spawner's private prefab array is used as a comet and index 3 as a
        // meteor. The object is renamed because Instantiate appends "(Clone)" and these tests find
        // objects by their plain names.
        GameObject[] prefabs = Field<GameObject[]>(Get<Act2SpawnManager>("Spawner"), "spawnedObjects");
        GameObject thing = Object.Instantiate(prefabs[index], new Vector3(x, y, 0), Quaternion.identity);
        thing.name = name;
        return thing;
    }

    /// <summary>Waits until a comet is in the upper two thirds of the screen.</summary>
    static GameObject VisibleComet()
    {
        // Gives up after 600 frames. A comet with y of 4 or more counts as not yet visible.
        Assert.True(RunUntil(() => GameObject.Find("Comet") != null && GameObject.Find("Comet").transform.position.y < 4, 600));
        return GameObject.Find("Comet");
    }

    /// <summary>The answer button whose label shows the meteor's sum.</summary>
    static string RightAnswer()
    {
        // summary belongs to whichever meteor question last claimed the static instance. A null
        // return means no label matched, which OneButtonShowsTheSumAndTheOthersDifferentNumbers
        // asserts cannot happen.
        string sum = Act2QuestionText.instance.summary.ToString();
        foreach (string side in new[] { "Left", "Mid", "Right" })
        {
            if (Label("Answer " + side + " Label") == sum)
            {
                return "Answer " + side;
            }
        }
        return null;
    }

    [Fact]
    public void MeteorCloneShowsSubtractionNeverNegative()
    {
        // Builds a meteor prefab by hand with a child holding the question script, then clones it.
        // The first frame lets the clone initialise. The random picks are then overwritten and a
        // second frame redraws the text. With operator 1, left 3 and right 8, the text must read
        // "8 - 3" and the sum must be 5: the larger number goes first so the result is never
        // negative.
        GameObject meteor = Engine.Prefab("Meteor");
        meteor.AddComponent<SpriteRenderer>();
        GameObject sum = new GameObject("Sum");
        sum.transform.parent = meteor.transform;
        sum.AddComponent<Renderer>();
        sum.AddComponent<TextMesh>();
        sum.AddComponent<Act2QuestionText>();

        GameObject clone = Object.Instantiate(meteor, new Vector3(0, 3, 0), Quaternion.identity);
        Engine.RunFrame();
        Act2QuestionText question = clone.transform.GetChild(0).GetComponent<Act2QuestionText>();
        question.randomOperator = 1;
        question.randomNumberLeft = 3;
        question.randomNumberRight = 8;
        Engine.RunFrame();

        // The clone's question has replaced the static instance, so the answer buttons follow the
        // newest meteor.
        Assert.Same(question, Act2QuestionText.instance);
        Assert.Equal("8 - 3", clone.transform.GetChild(0).GetComponent<TextMesh>().text);
        Assert.Equal(5, question.summary);
    }

    [Fact]
    public void WavesRunFromTapToPlayToAFullBar()
    {
        Start();
        Play("load 26", "frames 5");
        Assert.Equal(0, Time.timeScale);
        Assert.Null(GameObject.Find("Comet"));
        Play("click Play Button", "frames 1");
        Assert.False(Active("Play Button"));
        Assert.Equal(1, Time.timeScale);

        Act2SpawnManager spawner = Get<Act2SpawnManager>("Spawner");
        // Checked on every frame: at most one meteor exists at a time, and any comet's x lies
        // within [-2.8, 2.8]. The clamp equality is only a range test. The loop ends when the
        // spawner's private wave reaches finish, with a limit of 6000 frames.
        bool finished = RunUntil(() =>
        {
            Assert.True(GameObject.FindGameObjectsWithTag("Meteor").Length <= 1);
            GameObject comet = GameObject.Find("Comet");
            Assert.True(comet == null || Mathf.Clamp(comet.transform.position.x, -2.8f, 2.8f) == comet.transform.position.x);
            return Field<Waves>(spawner, "currentWave") == Waves.finish;
        }, 6000);
        Assert.True(finished);
        Play("frames 1");
        Assert.Equal(1f, Manager.waves.value);
        // The count reaches 12 even though this test never taps or answers.
        Assert.True(RunUntil(() => Manager.countDestroyed == 12, 600));
    }

    [Fact]
    public void PhaseEndsOnlyWhenItsLastCometCameOnAClearScreen()
    {
        // After 62 frames the phase has issued its comet, so currentComet is 1. The wave stays at
        // wave1enter for as long as that comet is on screen. Only on the frame after it is gone
        // does the spawner move to wave1stay, spawn the next comet and reset currentComet to 0.
        Level();
        Act2SpawnManager spawner = Get<Act2SpawnManager>("Spawner");
        Play("frames 62");
        Assert.Equal(1, Manager.currentComet);
        Assert.True(RunUntil(() => GameObject.Find("Comet") == null, 600));
        Assert.Equal(Waves.wave1enter, Field<Waves>(spawner, "currentWave"));
        Play("frames 1");
        Assert.NotNull(GameObject.Find("Comet"));
        Assert.Equal(Waves.wave1stay, Field<Waves>(spawner, "currentWave"));
        Assert.Equal(0, Manager.currentComet);
    }

    [Fact]
    public void TappedCometIsHeldAndShotForTwoPoints()
    {
        // A tap renames the comet to CometDestroyed, sets cometWasTouched and fires a missile. It
        // also turns the Canon toward the comet, so the z angle is under 180 exactly when the
        // comet is left of centre. The comet's y stays frozen while the missile flies. The hit
        // scores 2, adds 0.33 / 3 (about 0.11) to the wave bar, checked to 4 decimals, counts one
        // destroyed comet and clears the flag.
        Level();
        GameObject comet = VisibleComet();
        Play("tap Comet", "frames 1");
        Assert.Equal("CometDestroyed", comet.name);
        Assert.True(Manager.cometWasTouched);
        Assert.Equal(comet.transform.position.x < 0, Host.Find("Canon").transform.eulerAngles.z < 180);
        Assert.NotNull(GameObject.Find("Missile(Clone)"));
        float heldAt = comet.transform.position.y;
        Play("frames 5");
        Assert.Equal(heldAt, comet.transform.position.y);
        Assert.True(RunUntil(() => comet == null, 120));
        Assert.Equal("2", Label("Score Text"));
        Assert.Equal(0.33f / 3, Manager.waves.value, 4);
        Assert.Equal(1, Manager.countDestroyed);
        Assert.False(Manager.cometWasTouched);
    }

    [Fact]
    public void TapInTheBottomThirdOrOffTheScreenShootsNothing()
    {
        // Tapped as soon as it exists, the comet is still above the screen and the host prints
        // that it is off the screen. A tap at pixel (540, 100), low on the screen, leaves the
        // comet's name unchanged and launches no missile.
        Level();
        Assert.True(RunUntil(() => GameObject.Find("Comet") != null, 600));
        Assert.Contains("Comet is off the screen", Play("tap Comet", "frames 1"));
        GameObject comet = VisibleComet();
        Play("tap 540 100", "frames 5");
        Assert.Equal("Comet", comet.name);
        Assert.Null(GameObject.Find("Missile(Clone)"));
    }

    [Fact]
    public void ThreeRightAnswersDestroyTheMeteorForTwentyPoints()
    {
        // Before any meteor the buttons are disabled and have no label text.
        Level();
        Assert.False(Get<Button>("Answer Left").interactable);
        Assert.Null(Label("Answer Mid Label"));
        Assert.True(RunUntil(() => GameObject.Find("Meteor") != null, 900));
        GameObject meteor = GameObject.Find("Meteor");
        // Each round waits two frames for the new "a + b" or "a - b" text, clicks the matching
        // button and waits up to 60 frames for the missile to land. The answer count goes 1, 2,
        // then wraps to 0 on the third hit (i % 3), which destroys the meteor for a score of 20
        // and disables the buttons again.
        for (int i = 1; i <= 3; i++)
        {
            Play("frames 2");
            Assert.Matches(@"^\d+ [+-] \d+$", meteor.GetComponentInChildren<TextMesh>().text);
            Play("click " + RightAnswer(), "frames 1");
            Assert.NotNull(GameObject.Find("Missile(Clone)"));
            Assert.True(RunUntil(() => GameObject.Find("Missile(Clone)") == null, 60));
            Assert.Equal(i % 3, Act2QnAMechanic.instance.count);
        }
        Assert.Equal("MeteorDestroyed", meteor.name);
        Play("frames 10");
        Assert.True(meteor == null);
        Assert.Equal("20", Label("Score Text"));
        Assert.False(Get<Button>("Answer Right").interactable);
    }

    [Fact]
    public void OneButtonShowsTheSumAndTheOthersDifferentNumbers()
    {
        Level();
        Assert.True(RunUntil(() => GameObject.Find("Meteor") != null, 900));
        Play("frames 5");
        string left = Label("Answer Left Label"), mid = Label("Answer Mid Label"), right = Label("Answer Right Label");
        Assert.NotNull(RightAnswer());
        // Exactly one label equals the sum, and the three labels are pairwise different.
        Assert.True(left != mid && mid != right && left != right);
    }

    [Fact]
    public void WrongAnswerJamsTheButtonsForTwoSeconds()
    {
        Level();
        Assert.True(RunUntil(() => GameObject.Find("Meteor") != null, 900));
        Play("frames 2");
        string right = RightAnswer();
        // Uses Left as the wrong answer unless Left is right, in which case it uses Mid.
        string wrong = right == "Answer Left" ? "Answer Mid" : "Answer Left";
        Play("click " + wrong, "frames 1");
        // A wrong answer shows the jam panel and disables every button. After 100 frames a click
        // on the right button is still refused. By 130 frames the jam has lifted and no missile
        // was fired. A second wrong answer jams the buttons again.
        Assert.True(Active("Jammed Panel"));
        Assert.False(Get<Button>(right).interactable);
        Play("frames 100");
        Assert.Contains("is not interactable", Play("click " + right));
        Play("frames 30");
        Assert.False(Active("Jammed Panel"));
        Assert.True(Get<Button>(right).interactable);
        Assert.Null(GameObject.Find("Missile(Clone)"));
        Play("click " + wrong, "frames 20");
        Assert.True(Active("Jammed Panel"));
        Assert.Contains("is not interactable", Play("click " + right));
    }

    [Fact]
    public void DamageSpillsFromBarToBar()
    {
        // Sets the answer count to 2, then drops a comet and a meteor at the ship's height, y =
        // -4.6, one frame apart. The bars then read [0, 50, 100] and the ship animator's
        // taptoHealth holds their sum, 150.
        Level();
        Act2QnAMechanic.instance.count = 2;
        SpawnPrefab(0, "Comet", 0, -4.6f);
        Play("frames 1");
        SpawnPrefab(3, "Meteor", 0, -4.6f);
        Play("frames 1");
        Act2HealthMechanic health = Get<Act2HealthMechanic>("Health");
        Animator ship = Get<Animator>("Player Ship");
        Assert.Equal(new[] { 0f, 50f, 100f }, health.healthValue);
        Assert.Equal(150f, ship.GetFloat("taptoHealth"));
        // A fragment hit and a starfall hit take 75 in total. Bar 1 loses its 50 and the remaining
        // 25 spills into bar 2, giving [0, 0, 75]. The image fills are value / 100, so 0.75 and 0.
        // taptoHealth drops to 75, the damaged trigger fires, and a hit resets the answer count to
        // 0.
        Spawn("MeteorFragment1", 0, -4.6f);
        Play("frames 1");
        Spawn("Starfall", 0, -4.6f);
        Play("frames 1");
        Assert.Equal(new[] { 0f, 0f, 75f }, health.healthValue);
        Assert.Equal(0.75f, health.health[2].fillAmount);
        Assert.Equal(0f, health.health[1].fillAmount);
        Assert.Equal(0, Act2QnAMechanic.instance.count);
        Assert.Equal(75f, ship.GetFloat("taptoHealth"));
        Assert.Contains("taptoDamaged", ship.ToString());
    }

    [Fact]
    public void EndGameWithEveryBarEmptyShowsGameOver()
    {
        // While any bar has health, EndGame only pauses the game. Once all bars are empty it shows
        // the game-over panel with the score and saves the 14 points as coins.
        Level();
        Manager.scoreValue = 14;
        Play("send Player Ship EndGame");
        Assert.False(Active("Game Over Panel"));
        Assert.Equal(0, Time.timeScale);

        Get<Act2HealthMechanic>("Health").healthValue = new[] { 0f, 0f, 0f };
        Play("send Player Ship EndGame");
        Assert.True(Active("Game Over Panel"));
        Assert.Equal("14", Label("Game Over Score"));
        Assert.Equal(14, PlayerPrefs.GetInt("coinsValue"));
    }

    [Fact]
    public void PowerUpsWorkFromTheirButtons()
    {
        Level();
        // Waits up to 1400 frames for whichever pickup falls first, then for it to drop below y =
        // 5 so the tap lands on screen. Tapping it shows only its own button and removes the
        // pickup.
        Assert.True(RunUntil(() => GameObject.Find("FullChargeLaserFO") != null || GameObject.Find("TaptoShieldFO") != null, 1400));
        string pickUp = GameObject.Find("FullChargeLaserFO") != null ? "FullChargeLaserFO" : "TaptoShieldFO";
        string button = pickUp == "FullChargeLaserFO" ? "Laser Button" : "Shield Button";
        Transform falling = GameObject.Find(pickUp).transform;
        Assert.True(RunUntil(() => falling.position.y < 5, 300));
        Play("tap " + pickUp, "frames 10");
        Assert.True(Active(button));
        Assert.False(Active(pickUp == "FullChargeLaserFO" ? "Shield Button" : "Laser Button"));
        Assert.True(GameObject.Find(pickUp) == null);

        // Each power-up is then forced on with "set" and tested. The laser triggers laserShoot,
        // hides its button, and the two tagged targets add 22 points together. Slow motion holds
        // time scale at 0.4 for 155 frames, then returns it to 1. The shield enables the ship's
        // collider, destroys and counts a comet at y = -3.5, and switches off after 240 frames.
        Play("set Laser Button on", "click Laser Button", "set Full Charge Laser on");
        Assert.Contains("laserShoot", Get<Animator>("Player Ship").ToString());
        Assert.False(Active("Laser Button"));
        int score = Manager.scoreValue;
        Spawn("Meteor Target", 0, 0).tag = "Meteor";
        Spawn("Comet Target", 0, 1).tag = "Comet";
        Play("frames 2");
        Assert.Equal(score + 22, Manager.scoreValue);
        Play("set Full Charge Laser off");

        Play("set Slow Motion Button on", "click Slow Motion Button", "frames 1");
        Assert.Equal(0.4f, Time.timeScale);
        Play("frames 155");
        Assert.Equal(1f, Time.timeScale);

        Play("set Shield Button on", "click Shield Button");
        Assert.True(Get<BoxCollider2D>("Player Ship").enabled);
        int counted = Manager.countDestroyed;
        GameObject hit = Spawn("Comet Target", 0, -3.5f);
        hit.tag = "Comet";
        Play("frames 2");
        Assert.True(hit == null);
        Assert.Equal(counted + 1, Manager.countDestroyed);
        Play("frames 240");
        Assert.False(Get<BoxCollider2D>("Player Ship").enabled);
        Assert.False(Get<Animator>("Player Ship").GetBool("shieldIsActive"));
    }

    [Fact]
    public void TapToCanonDropsACannonBallWhereAMissileHitsAComet()
    {
        // A CometDestroyed target sits in the path of a missile launched from y = 1.5, and a plain
        // Comet sits at (0.5, 2.4). The hit must produce a cannon ball within 30 frames. The score
        // reaches 4, the ball is gone within 15 frames, and the Canon mode ends after another 240.
        Level();
        Play("set Tap Canon Button on", "click Tap Canon Button");
        Assert.True(Manager.checkTaptoCanon);
        Spawn("CometDestroyed", 0, 2);
        Spawn("Comet", 0.5f, 2.4f);
        Object.Instantiate(Field<GameObject>(Get<Act2MeteorShooterMechanic>("Meteor Shooter"), "missile"), new Vector3(0, 1.5f, 0), Quaternion.identity);
        Assert.True(RunUntil(() => GameObject.Find("Canon Ball(Clone)") != null, 30));
        Play("frames 1");
        Assert.Equal(4, Manager.scoreValue);
        Play("frames 15");
        Assert.Null(GameObject.Find("Canon Ball(Clone)"));
        Play("frames 240");
        Assert.False(Manager.checkTaptoCanon);
    }

    [Fact]
    public void MissilePointsGoByWhatItHits()
    {
        Level();
        GameObject missile = Field<GameObject>(Get<Act2MeteorShooterMechanic>("Meteor Shooter"), "missile");
        // Targets are hit in order and the score accumulates: starfall 3, then a fragment for +2
        // (total 5), then a comet for +2 (total 7). Only the comet adds to countDestroyed.
        string[] targets = { "StarfallDestroyed", "MeteorFragmentDestroyed", "CometDestroyed" };
        int[] scores = { 3, 5, 7 };
        int[] counted = { 0, 0, 1 };
        for (int i = 0; i < targets.Length; i++)
        {
            GameObject target = Spawn(targets[i], 0, 2);
            Object.Instantiate(missile, new Vector3(0, 2, 0), Quaternion.identity);
            Play("frames 2");
            Assert.True(target == null);
            Assert.Equal(scores[i], Manager.scoreValue);
            Assert.Equal(counted[i], Manager.countDestroyed);
        }
    }

    /// <summary>The wave bar full and every comet and meteor counted, with a score of 40.</summary>
    void FullBar(float bar0, float bar1)
    {
        // Bar 2 is fixed at 60 so the run can only end as a finish, with the first two bars
        // deciding the stars. The score label is set along with the value because the finish
        // screen copies it.
        Get<Act2HealthMechanic>("Health").healthValue = new[] { bar0, bar1, 60f };
        Manager.scoreValue = 40;
        Manager.scoreText.text = "40";
        Manager.waves.value = 1;
        Manager.countDestroyed = 12;
        Play("frames 1");
    }

    [Theory]
    [InlineData(100f, 100f, 3)]
    [InlineData(0f, 30f, 2)]
    [InlineData(0f, 0f, 1)]
    public void FullBarFinishesWithStarsFromTheFirstBarWithHealth(float bar0, float bar1, int stars)
    {
        // Stars come from the first bar that still has health: [100, 100, 60] gives 3, [0, 30, 60]
        // gives 2 and [0, 0, 60] gives 1. Coins are saved on the first frame, and the finish panel
        // appears within 125 frames. After a Retry the saved score adds up to 80, while
        // levelOpenAct2 stays 1. Next loads scene 27.
        Level();
        FullBar(bar0, bar1);
        Assert.Equal(40, PlayerPrefs.GetInt("coinsValue"));
        Play("frames 125");
        Assert.True(Active("Finish Panel"));
        Assert.Equal("40", Label("Finish Score"));
        Assert.Equal(40, PlayerPrefs.GetInt("scoreValue"));
        Assert.Equal(stars, PlayerPrefs.GetInt("starsLevel25"));
        Assert.Equal(stars, Get<Animator>("Finish Panel").GetInteger("stars"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelOpenAct2"));
        Play("frames 185");
        Assert.Equal(0, Time.timeScale);
        Play("click Finish Retry", "frames 2", "click Play Button");
        FullBar(bar0, bar1);
        Play("frames 125");
        Assert.Equal(80, PlayerPrefs.GetInt("scoreValue"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelOpenAct2"));
        Play("click Next", "frames 1");
        Assert.Equal(27, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void FullBarWithTheLastBarEmptyIsLost()
    {
        Level();
        // Only the third bar's image fill is zeroed, not its healthValue, and that alone turns a
        // full wave bar into a loss that leaves Act 2 locked.
        Get<Act2HealthMechanic>("Health").health[2].fillAmount = 0;
        Manager.scoreValue = 9;
        Manager.waves.value = 1;
        Manager.countDestroyed = 12;
        Play("frames 130");
        Assert.True(Active("Game Over Panel"));
        Assert.False(Active("Finish Panel"));
        Assert.Equal("9", Label("Game Over Score"));
        Assert.Equal(0, PlayerPrefs.GetInt("levelOpenAct2"));
    }

    [Fact]
    public void SkipCostsEightHundredCoinsOrShowsInsufficientCoinForTwoSeconds()
    {
        Level();
        // With no coins, Skip shows the notice for about 125 frames while the game stays paused.
        // With 900 coins, Skip takes 800, leaving 100, and loads scene 27. Retry then reloads
        // scene 27 and Menu returns to scene 0.
        Play("set Game Over Panel on", "click Skip");
        Assert.True(Active("InsufficientCoin"));
        Play("frames 125");
        Assert.False(Active("InsufficientCoin"));
        Assert.Equal(0, Time.timeScale);

        PlayerPrefs.SetInt("coinsValue", 900);
        Play("click Skip", "frames 1");
        Assert.Equal(100, PlayerPrefs.GetInt("coinsValue"));
        Assert.Equal(27, SceneManager.GetActiveScene().buildIndex);
        Play("set Game Over Panel on", "click Retry", "frames 1");
        Assert.Equal(27, SceneManager.GetActiveScene().buildIndex);
        Play("set Game Over Panel on", "click Menu", "frames 1");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void BackgroundLayersScrollDownAndWrap()
    {
        Level();
        Transform wave = Host.Find("Wave Layer 1").transform, stars = Host.Find("Star Layer 1").transform;
        Transform planet = Host.Find("Planet 1").transform;
        // Expected positions after 60 frames, to two decimals: wave layer -0.5, star layer -0.2,
        // planet 2.7. A wave layer pushed to -9.99 wraps up to 10 within two frames.
        Play("frames 60");
        Assert.Equal(-0.5f, wave.position.y, 2);
        Assert.Equal(-0.2f, stars.position.y, 2);
        Assert.Equal(2.7f, planet.position.y, 2);
        wave.position = new Vector3(0, -9.99f, 0);
        Play("frames 2");
        Assert.Equal(10f, wave.position.y, 1);
    }
}
