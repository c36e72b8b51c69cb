/*
 * Builds an Act 2 level from code. It creates the CanvasUI and its panels, configures
 * Act2GameManager's waves and buttons, then places the ship, health line, cannon and QnA buttons,
 * the missile, comet, meteor and pickup templates, the spawners, the background, the laser and the
 * canon ball. The children of CanvasUI are created in a fixed order: Score Text 0, Waves 1, Power
 * Up Buttons 2, Answers 3, Health Bars 4, The End 5, Play Button Holder 6, Game Over Panel 7,
 * Finish Panel 8. Inserting a new child before the panels shifts those indexes. The missile
 * template is made before the comet and the meteor shooter, which both receive it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build indexes 26 and 27, the Act 2 levels: the shooter's objects, names and serialized values,
/// blank art, in the project's script order. The screen shows x -2.8..2.8 and y -5..5: comets and
/// meteors fall from the spawner above it onto Health at its bottom, past the ship and its cannon.
/// </summary>
public static class Act2Scene
{
    public static void Build()
    {
        Kit.MainCamera(5);

        Transform ui = Kit.Make("CanvasUI", null).transform;
        Text score = Kit.Label("Score Text", ui, "0");
        Slider waves = Kit.Make<Slider>("Waves", ui);
        Transform powerUps = Kit.Make("Power Up Buttons", ui).transform;
        Transform answers = Kit.Make("Answers", ui).transform;
        Transform bars = Kit.Make("Health Bars", ui).transform;
        GameObject theEnd = Kit.Panel("The End", ui, false);
        // The end panel and its text start fully transparent, with alpha 0.
        theEnd.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        Kit.Label("The End Text", theEnd.transform, "THE END").color = new Color(1, 1, 1, 0);
        Transform playHolder = Kit.Make("Play Button Holder", ui).transform;
        GameObject gameOver = Kit.Panel("Game Over Panel", ui, false);
        GameObject finish = Kit.Panel("Finish Panel", ui, false);
        finish.AddComponent<Animator>();

        Act2GameManager manager = Kit.Make<Act2GameManager>("Game Manager", null);
        manager.waves = waves;
        manager.scoreText = score;
        manager.panelGameOver = gameOver;
        manager.panelTheEnd = theEnd;
        manager.panelFinish = finish;
        // Assumes manager.wave already holds at least three entries. Each wave enters with 2
        // comets, keeps 1 meteor while it stays and exits with 1 comet.
        for (int i = 0; i < 3; i++)
        {
            manager.wave[i].Name = "Wave " + (i + 1);
            manager.wave[i].enter.comet = 2;
            manager.wave[i].stay.meteor = 1;
            manager.wave[i].exit.comet = 1;
        }
        // Pairs with handlers by index: the button at position i calls handlers[i].
        string[] buttonNames = { "Laser Button", "Slow Motion Button", "Shield Button", "Tap Canon Button" };
        UnityEngine.Events.UnityAction[] handlers = { manager.FullChargerCanon, manager.SlowMotion, manager.TaptoShield, manager.TaptoCanon };
        manager.powerUpButtons = Kit.Many(4, i =>
        {
            GameObject button = Kit.Button(buttonNames[i], powerUps, handlers[i]).gameObject;
            // Each power-up button starts hidden.
            button.SetActive(false);
            return button;
        });
        ResultPanels(manager, gameOver.transform, finish.transform);
        Kit.Button("Play Button", playHolder, manager.TapToPlay);

        Animator shipAnimator = Kit.Make<Animator>("Player Ship", null);
        Kit.Make<Act2AnimatorManager>("Animator Manager", null).taptoSpaceShipAnimator = shipAnimator;
        GameObject ship = shipAnimator.gameObject;
        // The ship sits at y -3.5, near the bottom edge at y -5.
        ship.transform.position = new Vector3(0, -3.5f, 0);
        ship.AddComponent<SpriteRenderer>();
        BoxCollider2D shipCollider = ship.AddComponent<BoxCollider2D>();
        shipCollider.size = new Vector2(2, 1);
        shipCollider.isTrigger = true;
        // The ship's 2 × 1 trigger starts disabled.
        shipCollider.enabled = false;
        ship.AddComponent<Act2PlayerBehaviour>();
        manager.player = ship;
        // The shield starts as an inactive child of the ship, so it moves with the ship.
        Kit.Make("Shield", ship.transform).SetActive(false);

        GameObject health = Kit.Make("Health", null, 0, -4.6f);
        // A 6-wide box centred at x 0 spans x -3..3, wider than the visible x -2.8..2.8, so
        // anything falling inside the screen reaches it.
        health.AddComponent<BoxCollider2D>().size = new Vector2(6, 1);
        // Kit.Many builds three images, Health Bar 1 to 3, under the Health Bars holder.
        health.AddComponent<Act2HealthMechanic>().health = Kit.Many(3, i => Kit.Make<Image>("Health Bar " + (i + 1), bars));

        GameObject missile = Prefab("Missile", 0.2f, 0.4f);
        // The missile template gets a speed of 15.
        Kit.Set(missile.AddComponent<Act2MissileBehaviour>(), "speed", 15f);

        GameObject canon = Kit.Make("Canon", null, 0, -3.2f);
        canon.AddComponent<SpriteRenderer>();
        canon.AddComponent<Act2CanonMechanic>();
        // A child marker of the cannon, given y -2.6.
        Kit.Make("CanonShoot", canon.transform, 0, -2.6f);

        Act2QnAMechanic qna = Kit.Make<Act2QnAMechanic>("QnA", null);
        qna.buttonLeft = Kit.Button("Answer Left", answers, qna.ButtonLeft);
        qna.buttonMid = Kit.Button("Answer Mid", answers, qna.ButtonMid);
        qna.buttonRight = Kit.Button("Answer Right", answers, qna.ButtonRight);
        // The answer labels start empty.
        qna.answerLeft = Kit.Label("Answer Left Label", qna.buttonLeft.transform, "");
        qna.answerMid = Kit.Label("Answer Mid Label", qna.buttonMid.transform, "");
        qna.answerRight = Kit.Label("Answer Right Label", qna.buttonRight.transform, "");
        qna.panel = Kit.Panel("Jammed Panel", answers, false);
        // After the answers have marked the meteor, before the shot clears the flags.
        Kit.Set(Kit.Make<Act2MeteorShooterMechanic>("Meteor Shooter", null), "missile", missile);

        GameObject comet = Prefab("Comet", 0.6f, 0.6f);
        comet.tag = "Comet";
        // The comet falls with gravityScale 0.15, three times the meteor's 0.05, so comets come
        // down faster.
        comet.AddComponent<Rigidbody2D>().gravityScale = 0.15f;
        comet.AddComponent<Act2StraightCometBehaviour>();
        Kit.Set(comet.AddComponent<Act2CometShooterMechanic>(), "missile", missile);

        GameObject meteor = Prefab("Meteor", 1, 1);
        meteor.tag = "Meteor";
        Rigidbody2D meteorBody = meteor.AddComponent<Rigidbody2D>();
        meteorBody.gravityScale = 0.05f;
        meteorBody.mass = 10;
        meteor.AddComponent<Animator>();
        meteor.AddComponent<Act2MeteorBehaviour>();
        // The question text is a child of the meteor, so it falls along with it.
        GameObject sum = Kit.Make("Sum", meteor.transform);
        sum.AddComponent<Renderer>();
        sum.AddComponent<TextMesh>();
        sum.AddComponent<Act2QuestionText>();

        Act2SpawnManager spawner = Spawner<Act2SpawnManager>("Spawner");
        // Six slots, with only index 0 (comet) and index 3 (meteor) filled.
        Kit.Set(spawner, "spawnedObjects", new[] { comet, null, null, meteor, null, null });
        // One appearance time per wave, three in all to match the three waves set above.
        Kit.Set(spawner, "timeAppearPerWave", new[] { 1f, 1f, 1f });
        Act2PowerUpSpawner powerUpSpawner = Spawner<Act2PowerUpSpawner>("Power Up Spawner");
        // Slots 0 and 2 hold the laser and shield pickups, and slot 1 is left null.
        Kit.Set(powerUpSpawner, "spawnedObject", new[] { PowerUp("Laser Pick-up"), null, PowerUp("Shield Pick-up") });

        Background();
        Kit.Make<Act2MeteorEnhancer>("Meteor Enhancer", null);

        GameObject laser = Kit.Make("Full Charge Laser", null, 0, 1.5f);
        // Centred at y 1.5, the 1 × 9 box spans y -3..6, from just above the ship up to the
        // spawners at y 6.
        laser.AddComponent<BoxCollider2D>().size = new Vector2(1, 9);
        laser.AddComponent<Act2FullChargeLaserBehaviour>();
        // Inactive until the manager's laser power-up activates it.
        laser.SetActive(false);
        manager.fullChargeLaser = laser;

        GameObject canonBall = Prefab("Canon Ball", 2, 2);
        canonBall.AddComponent<Act2TaptoCanonBehaviour>();
        // The canon ball is a 2 × 2 trigger template, larger than any falling object.
        manager.taptoCanoner = canonBall;
    }

    /// <summary>Child 7 of CanvasUI is the game-over panel, child 8 the finish panel, as the manager reads them.</summary>
    static void ResultPanels(Act2GameManager manager, Transform gameOver, Transform finish)
    {
        Transform lostBox = Kit.Make("Game Over Box", gameOver).transform;
        Kit.Button("Skip", lostBox, manager.SkipLevel);
        Kit.Label("Game Over Score", lostBox, "0");
        Kit.Button("Retry", lostBox, manager.RetryGame);
        Kit.Button("Menu", lostBox, manager.ReturnToMenu);
        Kit.Panel("InsufficientCoin", gameOver, false);

        Transform wonBox = Kit.Make("Finish Box", finish).transform;
        Kit.Button("Next", wonBox, manager.NextLevel);
        Kit.Button("Finish Retry", wonBox, manager.RetryGame);
        Kit.Button("Finish Menu", wonBox, manager.ReturnToMenu);
        Kit.Label("Finish Score", wonBox, "0");
    }

    static GameObject Prefab(string name, float width, float height)
    {
        // The sprite and the trigger box share the same width and height.
        GameObject prefab = Engine.Prefab(name);
        prefab.AddComponent<SpriteRenderer>().size = new Vector3(width, height, 0);
        BoxCollider2D box = prefab.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = true;
        return prefab;
    }

    static GameObject PowerUp(string name)
    {
        // A pickup falls with gravityScale 0.1, between the meteor's 0.05 and the comet's 0.15.
        GameObject pickUp = Prefab(name, 0.8f, 0.8f);
        pickUp.AddComponent<Rigidbody2D>().gravityScale = 0.1f;
        pickUp.AddComponent<Act2PowerUpBehaviour>();
        return pickUp;
    }

    /// <summary>Above the screen, with a renderer as wide as the screen.</summary>
    static T Spawner<T>(string name) where T : Component
    {
        // Spawners sit at y 6, one unit above the top edge at y 5. A width of 5.6 matches the
        // visible span from x -2.8 to 2.8.
        GameObject spawner = Kit.Make(name, null, 0, 6);
        spawner.AddComponent<Renderer>().size = new Vector3(5.6f, 0.1f, 0);
        return spawner.AddComponent<T>();
    }

    static void Background()
    {
        Act2ParalaxBackground background = Kit.Make<Act2ParalaxBackground>("Background", null);
        Transform layers = background.transform;
        // The start and end markers are 20 apart, at y 10 and y -10.
        Kit.Set(background, "startPoint", Kit.Make("Background Start", layers, 0, 10).transform);
        Kit.Set(background, "endPoint", Kit.Make("Background End", layers, 0, -10).transform);
        // The wave and star layers are each placed at y 0 and y 10.
        Kit.Set(background, "bgWave", Kit.Many(2, i => Kit.Make("Wave Layer " + (i + 1), layers, 0, i * 10)));
        Kit.Set(background, "bgStars", Kit.Many(2, i => Kit.Make("Star Layer " + (i + 1), layers, 0, i * 10)));
        // The two planets sit at x -1 and x 1, both at y 3.
        Kit.Set(background, "bgPlanet", Kit.Many(2, i => Kit.Make("Planet " + (i + 1), layers, i * 2 - 1, 3)));
    }
}
