/*
 * Builds one Act 1 level from code. It first lays the tile track through ObjectBuilderScript, then
 * places the moving platform, the cannon, the landing tiles and the trigger zones past the track's
 * end, and then the pickups, UI panels, player, game manager, camera and language components.
 * Build is the only entry point. Player and Manager wire references between objects made earlier,
 * so Build's order matters. The panels must exist before both of them. The "Canon Barrel" made in
 * Build and the "Tutorial Hint" made in Player are both looked up by name later, so each must be
 * created before its lookup runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build indexes 1-24, the Act 1 levels, one track for all: the runner's objects, names and
/// serialized values, blank art, in the project's script order. The track of 2 x 2 tiles on the
/// layer Lintasan is laid by ObjectBuilderScript's own methods. From (0, 0) the player runs up:
/// coins and a lightning, right at y 20, left at x 20, a jump over the gap at y 32, the junction at
/// y 44 (right goes on, left ends), left at x 30, right 45 at y 54 and left 45 after the diagonal,
/// the moving platform at y 75 that slides to its partner 10 to the left, the cannon at y 89, the
/// landing platforms at y 103, the tutorial hint zone at y 106 and the finish at y 108.
/// </summary>
public static class Act1Scene
{
    /// <summary>
    /// Handed to every player as PlayerScript.moveSpeed, so all 24 levels built here run at the
    /// same speed.
    /// </summary>
    public const float Speed = 10;

    /// <summary>
    /// The named turns follow the order of the turn tiles laid in Track: right90 at (0, 20), left90
    /// at (20, 20), jump for the gap at y 32, simpang90 at the junction (20, 44), left90 at (30,
    /// 44), right45 at (30, 54) and left45 at (37.07, 61.07). Each player gets its own copy, so
    /// edits to that copy leave this list as it is.
    /// </summary>
    public static readonly List<PlayerScript.Turn> TurnList = new List<PlayerScript.Turn>
    {
        PlayerScript.Turn.right90, PlayerScript.Turn.left90, PlayerScript.Turn.jump, PlayerScript.Turn.simpang90,
        PlayerScript.Turn.empty, PlayerScript.Turn.left90, PlayerScript.Turn.right45, PlayerScript.Turn.left45,
        PlayerScript.Turn.empty, PlayerScript.Turn.empty, PlayerScript.Turn.empty, PlayerScript.Turn.empty,
        PlayerScript.Turn.empty, PlayerScript.Turn.empty, PlayerScript.Turn.sentinel
    };

    public static void Build()
    {
        // Used only to decide whether the tutorial panel starts shown.
        int level = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
        // Track must run first, because Build reuses the returned builder to lay the straight run
        // above the partner platform.
        ObjectBuilderScript builder = Track();

        // The last Track run covers y 63.07..73.07 at x 37.07, so this tile takes the next slot in
        // that column, at 75.07.
        GameObject platform = Tile("Moving Platform", 37.07f, 75.07f);
        platform.AddComponent<Animator>();
        // The zone is parented to the platform, so it travels with the platform when the platform
        // slides.
        Zone("Stop Zone", "stopRight", platform.transform, 37.07f, 75.07f);
        GameObject partner = Tile("Static Platform", 27.07f, 75.07f);
        Zone("Go Zone", "stopGoX", partner.transform, 27.07f, 75.07f);
        // This run starts above the partner platform. Its 6 tiles cover y 77.07..87.07, which
        // leaves y 89.07 free for the cannon platform.
        Lay(builder, builder.Straight, 27.07f, 77.07f, 0, 2, 6);

        GameObject canonPlatform = Tile("Canon Platform", 27.07f, 89.07f);
        Animator canonAnimator = canonPlatform.AddComponent<Animator>();
        Zone("Canon Zone", "stopCanon", canonPlatform.transform, 27.07f, 89.07f);
        Kit.Make("Canon Barrel", canonPlatform.transform, 27.07f, 89.07f).AddComponent<SpriteRenderer>();
        // A 14 x 12 box centred at (27.07, 96) spans x 20.07..34.07 and y 90..102. That fills the
        // space between the cannon at 89.07 and the landing tiles at 103.07.
        Tile("Canon Flight", 27.07f, 96).GetComponent<BoxCollider2D>().size = new Vector2(14, 12);
        // A 14 x 8 box centred at y 108 spans y 104..112, the area above the landing tiles.
        Tile("Landing Row", 27.07f, 108).GetComponent<BoxCollider2D>().size = new Vector2(14, 8);
        GameObject[] landing = new GameObject[3];
        string[] sides = { "Left", "Mid", "Right" };
        for (int i = 0; i < 3; i++)
        {
            // For i = 0, 1, 2 this gives x 21.07, 27.07 and 33.07, so the middle landing lines up
            // with the cannon at x 27.07.
            landing[i] = Tile("Landing " + sides[i], 21.07f + 6 * i, 103.07f);
            // The tags are built from the side names, for example "stopCanonGoLeft". These zones
            // are not parented, so they stay in place.
            Zone("Landing Zone " + sides[i], "stopCanonGo" + sides[i], null, 21.07f + 6 * i, 103.07f);
        }
        // At 14 wide and centred on x 27.07, this thin zone spans all three landing lanes, from x
        // 20.07 to 34.07.
        Zone("Tutorial Zone", "tutorial", null, 27.07f, 106).GetComponent<BoxCollider2D>().size = new Vector2(14, 1);
        // The finish trigger gets the same 14-wide, 1-tall shape, 4 units above the tutorial zone.
        GameObject finish = Zone("Finish", "Finish", null, 27.07f, 110);
        finish.GetComponent<BoxCollider2D>().size = new Vector2(14, 1);

        // Each pickup sits at x 0 on the first straight run, whose tiles cover y -2..18, so all
        // three are met before the first turn.
        Pickup<CoinScoring>("Coin 1", "Coins", 4);
        Pickup<CoinScoring>("Coin 2", "Coins", 6);
        Pickup<LightningScoring>("Lightning", "Stars", 8);

        // Every UI object below is parented to this canvas, directly or through a panel.
        Transform ui = Kit.Make("Canvas", null).transform;
        GameObject finishPanel = Kit.Panel("Finish Panel", ui, false);
        GameObject gameOver = Kit.Panel("Game Over Panel", ui, false);
        GameObject insufficient = Kit.Panel("Insufficient Coins", ui, false);
        GameObject play = Kit.Make("Play", ui);
        // The third argument is true only on build indexes 1, 2, 7 and 13. Every other level
        // starts with the tutorial panel hidden.
        GameObject tutorialPanel = Kit.Panel("Tutorial Panel", ui, level == 1 || level == 2 || level == 7 || level == 13);

        // Player runs before Manager because Manager finds the "Tutorial Hint" panel that Player
        // creates.
        GameObject player = Player(canonPlatform, canonAnimator, platform, partner, landing, finishPanel, ui);
        GameManager manager = Manager(ui, finishPanel, gameOver, insufficient, play, tutorialPanel);
        Camera(player.transform);
        GameObject dashLine = Kit.Make("Dash Line", null);
        dashLine.AddComponent<Renderer>();
        dashLine.AddComponent<DashLine>();
        // Runs last, since it places labels and images inside the play object and the panels
        // created above.
        Language(manager, play, finishPanel, gameOver, insufficient, tutorialPanel);
    }

    /// <summary>The tiles up to the moving platform, each placed by the builder's own method.</summary>
    static ObjectBuilderScript Track()
    {
        // Every prefab slot is filled before any tile is laid. All of them except the failed tile
        // use layer 8, which Host.Start registers as "Lintasan".
        ObjectBuilderScript builder = Kit.Make<ObjectBuilderScript>("Track Builder", null);
        builder.straight = TilePrefab("Straight Tile", "Untagged", 8);
        builder.left90 = TilePrefab("Left 90 Tile", "Untagged", 8);
        builder.right90 = TilePrefab("Right 90 Tile", "Untagged", 8);
        builder.left45 = TilePrefab("Left 45 Tile", "Untagged", 8);
        builder.right45 = TilePrefab("Right 45 Tile", "Untagged", 8);
        builder.leftRight45 = TilePrefab("Left Right 45 Tile", "Untagged", 8);
        builder.leftRight90 = TilePrefab("Left Right 90 Tile", "Untagged", 8);
        builder.finish = TilePrefab("Finish Tile", "Finish", 8);
        // The failed prefab is the only one left on layer 0, and it carries the tag
        // "OnColDestroy".
        builder.failed = TilePrefab("Failed Tile", "OnColDestroy", 0);

        // 11 tiles from y -2 in steps of 2 end at y 18, one step short of the Right90 tile at y
        // 20.
        Lay(builder, builder.Straight, 0, -2, 0, 2, 11);
        Lay(builder, builder.Right90, 0, 20, 2, 0, 1);
        // 9 tiles from x 2 cover x 2..18, which ends just before the Left90 tile at x 20.
        Lay(builder, builder.Straight, 2, 20, 2, 0, 9);
        Lay(builder, builder.Left90, 20, 20, 0, 2, 1);
        Lay(builder, builder.Straight, 20, 22, 0, 2, 5);
        // The run below ends at y 30 and this one starts at y 34, leaving y 32 empty as the gap to
        // jump.
        Lay(builder, builder.Straight, 20, 34, 0, 2, 5);
        // The junction tile. With a count of 1, its step value is set but not used to place a
        // second tile.
        Lay(builder, builder.LeftRight90, 20, 44, 2, 0, 1);
        // The right branch covers x 22..28 and leads to the Left90 tile at x 30.
        Lay(builder, builder.Straight, 22, 44, 2, 0, 4);
        // The left branch steps by -2 and covers x 18, 16 and 14, then stops with no tile after
        // it.
        Lay(builder, builder.Straight, 18, 44, -2, 0, 3);
        Lay(builder, builder.Left90, 30, 44, 0, 2, 1);
        Lay(builder, builder.Straight, 30, 46, 0, 2, 4);
        // The straight run above covers y 46..52, so the Right45 tile takes y 54.
        Lay(builder, builder.Right45, 30, 54, 0, 0, 1);
        // The builder is turned -45 degrees for the diagonal run. A step of 1.414 on both axes is
        // about 2 along the diagonal, so 4 tiles from 31.41 lead to 31.41 + 4 × 1.414 ≈ 37.07,
        // where the Left45 tile is placed.
        builder.transform.rotation = Quaternion.Euler(0, 0, -45);
        Lay(builder, builder.Straight, 31.41f, 55.41f, 1.414f, 1.414f, 4);
        // Reset so that later Lay calls, including the one in Build, start from an unrotated
        // builder.
        builder.transform.rotation = Quaternion.identity;
        Lay(builder, builder.Left45, 37.07f, 61.07f, 0, 2, 1);
        Lay(builder, builder.Straight, 37.07f, 63.07f, 0, 2, 6);
        return builder;
    }

    /// <summary>
    /// Moves the builder to (x, y), stores the step in spawnPoint, then calls the given builder
    /// method count times. Any advance between calls happens inside that method. A count of 0
    /// places nothing.
    /// </summary>
    static void Lay(ObjectBuilderScript builder, System.Action place, float x, float y, float stepX, float stepY, int count)
    {
        builder.transform.position = new Vector3(x, y, 0);
        builder.spawnPoint = new Vector3(stepX, stepY, 0);
        for (int i = 0; i < count; i++)
        {
            place();
        }
    }

    static GameObject TilePrefab(string name, string tag, int layer)
    {
        // These templates are sized 2 × 2, matching the step of 2 used throughout Track.
        GameObject tile = Engine.Prefab(name);
        tile.tag = tag;
        tile.layer = layer;
        tile.AddComponent<SpriteRenderer>().size = new Vector3(2, 2, 0);
        tile.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
        return tile;
    }

    static GameObject Tile(string name, float x, float y)
    {
        // Unlike Zone, the 2 × 2 collider here is not a trigger. Callers resize it where a wider
        // area is needed.
        GameObject tile = Kit.Make(name, null, x, y);
        tile.layer = 8;
        tile.AddComponent<SpriteRenderer>().size = new Vector3(2, 2, 0);
        tile.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
        return tile;
    }

    static GameObject Zone(string name, string tag, Transform parent, float x, float y)
    {
        // The parent may be null, which leaves the zone unparented. Its tag is the only thing that
        // tells one zone from another.
        GameObject zone = Kit.Make(name, parent, x, y);
        zone.tag = tag;
        BoxCollider2D box = zone.AddComponent<BoxCollider2D>();
        box.size = new Vector2(2, 2);
        box.isTrigger = true;
        return zone;
    }

    static void Pickup<T>(string name, string tag, float y) where T : Component
    {
        // Pickups use the zone shape shrunk to 1 × 1 and always sit at x 0.
        GameObject pickup = Zone(name, tag, null, 0, y);
        pickup.GetComponent<BoxCollider2D>().size = new Vector2(1, 1);
        pickup.AddComponent<T>();
    }

    static GameObject Player(GameObject canonPlatform, Animator canonAnimator, GameObject platform, GameObject partner,
        GameObject[] landing, GameObject finishPanel, Transform ui)
    {
        // Every array field below gets exactly one element, one platform or cannon set per level.
        GameObject player = Kit.Make("Player", null);
        player.tag = "Player";
        player.AddComponent<BoxCollider2D>().isTrigger = true;
        PlayerScript script = player.AddComponent<PlayerScript>();
        script.myAnimator = player.AddComponent<Animator>();
        script.moveSpeed = Speed;
        script.rayStart = Kit.Make("Ray Start", player.transform, 0, 0).transform;
        // Both ray points are children of the player, 0.4 apart along y.
        script.rayEnd = Kit.Make("Ray End", player.transform, 0, 0.4f).transform;
        script.turn = new List<PlayerScript.Turn>(TurnList);
        Kit.Set(script, "rootLeft", new[] { false });
        Kit.Set(script, "rootRight", new[] { true });
        script.jumpSound = Kit.Sound("Jump Sound", player.transform);
        script.deathSound = Kit.Sound("Death Sound", player.transform);
        script.turnSound = Kit.Sound("Turn Sound", player.transform);
        script.finishSound = Kit.Sound("Finish Sound", player.transform);
        script.coinSound = Kit.Sound("Coin Sound", player.transform);
        script.starSound = Kit.Sound("Star Sound", player.transform);
        script.movingTile = Kit.Sound("Moving Tile Sound", player.transform);
        script.movingTileStop = Kit.Sound("Moving Tile Stop Sound", player.transform);
        script.canonJump = Kit.Sound("Canon Jump Sound", player.transform);
        // The hint panel created here is found by name in Manager, which wires its OK button.
        script.tutorial = new[] { Kit.Panel("Tutorial Hint", ui, false) };

        script.movePlatform = new[] { platform };
        script.staticPlatform = new[] { partner };
        script.animPlat = new[] { platform.GetComponent<Animator>() };
        script.canonPlatform = new[] { canonPlatform };
        // Host.Find throws if no "Canon Barrel" exists, so this relies on Build having made it
        // before calling Player.
        script.canonGoesUp = new[] { Host.Find("Canon Barrel") };
        script.canonAnim = new[] { canonAnimator };
        script.canon = new[] { Kit.Make<Animator>("Canon", canonPlatform.transform) };
        script.canonBawah = new[] { Kit.Make<Animator>("Canon Base", canonPlatform.transform) };
        script.arrowAnim = new[] { Kit.Make<Animator>("Canon Arrow", canonPlatform.transform) };
        // The landing array is filled in Build in Left, Mid, Right order, so index 0 is the left
        // tile.
        script.staticPlatformLeft = new[] { landing[0] };
        script.staticPlatformMid = new[] { landing[1] };
        script.staticPlatformRight = new[] { landing[2] };
        GameObject timerBar = Kit.Make("Timer Bar", ui);
        script.timerBar = new[] { timerBar };
        script.timerBarAnim = new[] { timerBar.AddComponent<Animator>() };
        script.bar = new[] { Kit.Make<Image>("Timer Fill", timerBar.transform) };
        // Deactivated only after its animator and fill image are attached.
        timerBar.SetActive(false);
        script.finishPanel = finishPanel;

        GameObject particles = Kit.Make("Player Particles", null);
        particles.AddComponent<ParticleSystem>();
        // Sorting order -1 draws the particles behind renderers at order 0.
        particles.AddComponent<Renderer>().sortingOrder = -1;
        Kit.Set(particles.AddComponent<PartikelScript>(), "target", player.transform);
        script.partikel = particles;
        return player;
    }

    static GameManager Manager(Transform ui, GameObject finishPanel, GameObject gameOver, GameObject insufficient, GameObject play, GameObject tutorialPanel)
    {
        GameManager manager = Kit.Make<GameManager>("Game Manager", null);
        // Each counter label starts at "0".
        Kit.Set(manager, "textCoins", Kit.Label("Coin Label", ui, "0"));
        Kit.Set(manager, "textLightning", Kit.Label("Lightning Label", ui, "0"));
        Kit.Set(manager, "textSlowValue", Kit.Label("Slow Count", ui, "0"));
        Kit.Set(manager, "textHintValue", Kit.Label("Hint Count", ui, "0"));
        // Two labels, one in the finish panel and one in the game-over panel, go into a single
        // array.
        Kit.Set(manager, "coinsResult", new[] { Kit.Label("Finish Coins", finishPanel.transform, "0"), Kit.Label("Game Over Coins", gameOver.transform, "0") });
        Kit.Set(manager, "scoreResult", Kit.Label("Finish Score", finishPanel.transform, "0"));
        manager.finishAnimator = finishPanel.AddComponent<Animator>();
        manager.scoreAnimator = Kit.Make<Animator>("Score Animator", finishPanel.transform);
        // Kit.Many(2, ...) calls the lambda for i = 0 and 1, giving "Answer Arrow 1" and "Answer
        // Arrow 2".
        manager.answerAnimator = Kit.Many(2, i => Kit.Make<Animator>("Answer Arrow " + (i + 1), ui));
        manager.slowButton = Kit.Button("Slow Skill", ui, manager.SlowSkill);
        manager.hintButton = Kit.Button("Hint Skill", ui, manager.HintSkill);
        Kit.Set(manager, "insufficientCoins", insufficient);
        manager.gameOver = gameOver;
        manager.playButton = play;
        manager.panelTutorial = new[] { tutorialPanel };
        Kit.Set(manager, "myAudio", Kit.Sound("Level Sound", manager.transform));
        Kit.Set(manager, "hintAudio", Kit.Sound("Hint Sound", manager.transform));
        Kit.Set(manager, "slowAudio", Kit.Sound("Slow Sound", manager.transform));
        // The freeze panel starts hidden and gets its own animator before it is handed over.
        GameObject freeze = Kit.Panel("Freeze Effect", ui, false);
        freeze.AddComponent<Animator>();
        Kit.Set(manager, "freezeEffect", freeze);
        Kit.Set(manager, "tuningGroup", Kit.Panel("Tuning Group", ui, false));

        Kit.Button("Play Button", play.transform, manager.Play);
        Kit.Button("Tutorial Start", tutorialPanel.transform, manager.hidePanelTutorial);
        // Fails with a HostException if Player has not yet made "Tutorial Hint".
        Kit.Button("Tutorial OK", Host.Find("Tutorial Hint").transform, manager.tutorial);
        Kit.Button("Next", finishPanel.transform, manager.NextLevel);
        // Retry on both result panels calls the same PlayGame handler.
        Kit.Button("Finish Retry", finishPanel.transform, manager.PlayGame);
        Kit.Button("Finish Menu", finishPanel.transform, manager.ReturnMenu);
        Kit.Button("Skip", gameOver.transform, manager.SkipLevel);
        Kit.Button("Retry", gameOver.transform, manager.PlayGame);
        Kit.Button("Menu", gameOver.transform, manager.ReturnMenu);
        return manager;
    }

    static void Camera(Transform player)
    {
        GameObject camera = Kit.MainCamera(20).gameObject;
        CameraFollow follow = camera.AddComponent<CameraFollow>();
        Kit.Set(follow, "target", player);
        Kit.Set(follow, "yMin", -5f);
        // The two stop markers sit at y 96 and y 110, the same heights as the Canon Flight box
        // centre and the Finish zone.
        follow.cameraStop = new[] { Kit.Make("Camera Stop", null, 27.07f, 96), Kit.Make("Camera Stop 2", null, 27.07f, 110) };
        Parallax parallax = camera.AddComponent<Parallax>();
        parallax.smoothing = 2;
        parallax.backgrounds = Kit.Many(2, i =>
        {
            Transform background = Kit.Make("Background " + (i + 1), null).transform;
            // For i = 0 and 1 this gives z -2 and -4.
            background.position = new Vector3(0, 0, -2 * (i + 1));
            return background;
        });
    }

    static void Language(GameManager manager, GameObject play, GameObject finishPanel, GameObject gameOver, GameObject insufficient, GameObject tutorialPanel)
    {
        GameplayLanguage language = manager.gameObject.AddComponent<GameplayLanguage>();
        // Each gameplay text field is given an Image placed inside its panel, while its English
        // partner field is given a bare Sprite with only a name.
        Kit.Set(language, "gameStart", Kit.Label("Tap To Play Text", play.transform, "KETUK UNTUK MAIN"));
        Kit.Set(language, "finishIndo", Kit.Make<Image>("Finish Title", finishPanel.transform));
        Kit.Set(language, "finishEnglish", new Sprite { name = "Finish English" });
        Kit.Set(language, "gameOverIndo", Kit.Make<Image>("Game Over Title", gameOver.transform));
        Kit.Set(language, "gameOverEnglish", new Sprite { name = "Game Over English" });
        Kit.Set(language, "_NotEnoughCoinsID", Kit.Make<Image>("Not Enough Coins Title", insufficient.transform));
        Kit.Set(language, "_NotEnoughCoinsEN", new Sprite { name = "Not Enough Coins English" });
        GameplayTutorialLanguage tutorial = manager.gameObject.AddComponent<GameplayTutorialLanguage>();
        // Three "Tap" labels, numbered 1 to 3, go into the tutorial panel.
        Kit.Set(tutorial, "_TxtTutorial1", Kit.Many(3, i => Kit.Label("Tutorial Text " + (i + 1), tutorialPanel.transform, "Tap")));
    }
}
