// The host's part for a level scene, Level{w}-{l}: the parts GameManagerScript finds, created with the real scripts.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The constructor builds a whole level in a set order, and the public fields hand the built
/// scripts to tests.
/// </summary>
public class Level : SceneTest
{
    public GameManagerScript gameManager;
    public ScoreManagerScript score;
    public MagicSystem magic;
    public UIManager ui;
    public PlayerScript player;
    public Animator playerSprite;
    public ScoreDialogScript dialog;
    public YesOrNoDialogManagerScript question;
    public TutorialManager tutorial;
    public GoodCharacterInformationDialogScript heroInformation;
    public EnemyCharacterInformationDialogScript enemyInformation;
    public ObeliskScript obelisk;
    public ObeliskClockScript clock;
    public GameObject ufo, camera;
    public ForwardGroundAnimationEvents forwardGround;
    public EvilScript evil;
    public AllLevelClickSound clickSound;

    /// <summary>
    /// World 1, level 1, on the Linux player platform.
    /// </summary>
    public Level() : this(1, 1) { }

    /// <summary>
    /// The scene name joins the numbers, so world 2, level 3 gives "Level2-3".
    /// </summary>
    public Level(int world, int level, RuntimePlatform platform = RuntimePlatform.LinuxPlayer) : base("Level" + world + "-" + level)
    {
        Host.platform = platform;
        // Tutorials 1 to 4 are all stored as already shown before any level script is made.
        for (int tutorial = 1; tutorial <= 4; tutorial++)
            PlayerPrefsManager.SetIsTutorialDisplayed(tutorial, true);
        // These prefs hold the level's own numbers; PuzzleParts reads them back for each part.
        PlayerPrefsManager.SetCurWorldSelectedInMenu(world);
        PlayerPrefsManager.SetCurLevelSelectedInMenu(level);
        clickSound = KeptSounds();
        camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<Animator>();

        score = Make<ScoreManagerScript>("ScoreManager");
        score.enemySpawner.SetActive(true);
        score.moftiAnimator = score.moftiSpriteAnimator = null;
        // The level starts at full health.
        score.curHealth = score.maxHealth;
        forwardGround = score.forwardGroundAnimator.gameObject.AddComponent<ForwardGroundAnimationEvents>();
        // Five AudioSource types give the magic system five audio sources.
        magic = Make<MagicSystem>("MagicSystem", typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource));
        magic.scoreManager = score;

        // These buttons must exist before the player is wired, because jumpJoystickButton is
        // looked up by name with GameObject.Find.
        foreach (string name in new[] { "ElectricMagicButton", "IceMagicButton", "TornadoMagicButton", "JetPackMagicButton", "BubbleShootMagicButton", "PauseButton", "JumpJoystickButton" })
            NewButton(name);
        foreach (string name in new[] { "ElectricMagicButtonBackgroundButton", "IceMagicButtonBackgroundButton", "TornadoMagicButtonBackgroundButton", "JetPackMagicButtonBackgroundButton", "BubbleMagicButtonBackgroundButton", "MagicButtonsBackground", "MagicPanel", "ObeliskBloodBarPanel" })
            new GameObject(name);
        // The HUD is found by its MainHUDCanvas tag, not by its name.
        new GameObject("MainHUD") { tag = "MainHUDCanvas" };
        ui = Make<UIManager>("UIManager", typeof(AudioSource));
        ui.magicSelectDisplayerSpriteRenderer.gameObject.AddComponent<Animator>();

        GameObject bullet = Host.Prefab("Bullet");
        bullet.AddComponent<BulletScript>();
        GameObject electric = Host.Prefab("ElectricMagic");
        electric.AddComponent<AudioSource>();
        electric.AddComponent<ElectricMagic>();
        // The idle animator and the sprite renderer are read back from the player's first child,
        // so GetChild(0) must be that child.
        GameObject playerGameObject = WithChild("Player", typeof(Animator), typeof(SpriteRenderer), typeof(PlayerSpriteAnimationEvents), typeof(PlayerSpriteAnimationSounds));
        playerGameObject.tag = "Player";
        playerGameObject.transform.position = new Vector3(-8f, -2f);
        // The root gets its own Animator, three audio sources and a collider before PlayerScript
        // is added.
        foreach (Type component in new[] { typeof(Animator), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(BoxCollider2D) })
            playerGameObject.AddComponent(component);
        player = (PlayerScript)Fill(playerGameObject.AddComponent<PlayerScript>());
        Transform playerChild = playerGameObject.transform.GetChild(0);
        playerSprite = playerChild.GetComponent<Animator>();
        playerSprite.Play("PlayerSpriteIdleAnimation");
        player.spriteAnimator = playerSprite;
        player.playerSpriteRenderer = playerChild.GetComponent<SpriteRenderer>();
        player.shootPlace = playerChild;
        // The bullet and electric magic prefabs were built above, each already carrying its
        // script.
        player.bulletGameObjectPrefab = bullet;
        player.electricMagicGameObject = electric;
        player.jumpJoystickButton = GameObject.Find("JumpJoystickButton").GetComponent<Button>();
        player.bubbleGameObject.AddComponent<BubbleMagicScript>();
        player.bubbleGameObject.tag = "PlayerBubble";

        (dialog, question) = Dialogs();
        tutorial = Make<TutorialManager>("Tutorial");
        InformationZoomPanelScript zoom = Make<InformationZoomPanelScript>("ZoomPanel");
        heroInformation = Make<GoodCharacterInformationDialogScript>("HeroInformation");
        heroInformation.informationZoomPanelScript = zoom;
        enemyInformation = Make<EnemyCharacterInformationDialogScript>("EnemyInformation");
        enemyInformation.informationZoomPanelScript = zoom;

        // The obelisk sits at x 8, across the ground from the player at x -8, both at y -2.
        obelisk = Make<ObeliskScript>("Obelisk", typeof(BoxCollider2D), typeof(AudioSource));
        obelisk.tag = "Obelisk";
        obelisk.transform.position = new Vector3(8f, -2f);
        obelisk.scoreManager = score;
        obelisk.obeliskSpriteGameObject.AddComponent<SpriteRenderer>();
        obelisk.bluredObeliskSpriteGameObject.AddComponent<SpriteRenderer>();
        clock = Make<ObeliskClockScript>("ObeliskClock", typeof(SpriteRenderer), typeof(AudioSource));
        // The UFO is a bare object carrying its tag, an Animator, two audio sources and UFOScript.
        ufo = new GameObject("UFO") { tag = "UFOGameObject" };
        ufo.AddComponent<Animator>();
        ufo.AddComponent<AudioSource>();
        ufo.AddComponent<AudioSource>();
        ufo.AddComponent<UFOScript>();
        evil = Make<EvilScript>("Evil");
        // The game manager is made last, so every part it finds exists before the first Frame
        // runs.
        gameManager = Make<GameManagerScript>("GameManager");
        // Collected coins head for (0, 10).
        gameManager.coinUIPlaceTransform.position = new Vector3(0f, 10f);
        Frame();
    }

    // The two puzzle parts hidden on the obelisk level, their sounds and the HUD counter.
    public PuzzlePartScript[] PuzzleParts()
    {
        // One object carries both of the parts' audio sources.
        new GameObject("PuzzlePartAudioSources").AddComponent<AudioSource>().gameObject.AddComponent<AudioSource>();
        Make<PuzzleFindedInUIPartScript>("PuzzleCounter", typeof(UnityEngine.UI.Image));
        // Parts 1 and 2 take the world and level stored by the constructor, so with the defaults
        // both are numbered world 1, level 1.
        return new[] { 1, 2 }.Select(part =>
        {
            PuzzlePartScript puzzlePart = Make<PuzzlePartScript>("PuzzlePart" + part, typeof(SpriteRenderer));
            puzzlePart.isInGame = true;
            puzzlePart.worldNumber = PlayerPrefsManager.GetCurWorldSelectedInMenu();
            puzzlePart.levelNumber = PlayerPrefsManager.GetCurLevelSelectedInMenu();
            puzzlePart.partNumber = part;
            return puzzlePart;
        }).ToArray();
    }

    // Back from the obelisk as the clips' events would: the jump out, the zoom out and the jump in.
    public void BackToMainLevel()
    {
        player.IsOutOfLevel();
        // The same three calls as GoToObelisk, in the same order, except that the zoom here is out
        // rather than in.
        forwardGround.SendZoomOutComplateMessage();
        player.JumpInComplate();
        Frame();
    }

    // An enemy prefab as the spawner would throw it: the script, a sprite, an animator, a collider and its coin.
    public static GameObject EnemyPrefab<T>(int maxHealth = 1) where T : EnemyClass
    {
        // The prefab is named after the script type, so EnemyPrefab<T> gives a prefab named T's
        // class name.
        GameObject enemy = Host.Prefab(typeof(T).Name);
        enemy.tag = "Enemy";
        enemy.AddComponent<SpriteRenderer>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent<BoxCollider2D>();
        T script = enemy.AddComponent<T>();
        Fill(script);
        // maxHealth is set after Fill, so the argument stands whatever Fill did.
        script.maxHealth = maxHealth;
        // The coin and the destroy-smoke prefabs each get the components and script they need when
        // spawned.
        script.coinGameObjectPrefab.AddComponent<SpriteRenderer>();
        script.coinGameObjectPrefab.AddComponent<AudioSource>();
        script.coinGameObjectPrefab.AddComponent<CoinScript>();
        script.destroyParticleGameObjectPrefab.AddComponent<AudioSource>();
        script.destroyParticleGameObjectPrefab.AddComponent<DestroySmokeParticleScript>();
        return enemy;
    }

    // Brings the player to the obelisk as the clips' events would: the jump out, the zoom and the jump in.
    public void GoToObelisk()
    {
        // Adds just enough to reach the obelisk score for the current step. For example, with step
        // 0, an obeliskLevelScoreInStep0 of 100 and curScore 30, it adds 70, reaching 100; from
        // any later step, obeliskLevelScoreInStep1 is added to the target.
        score.AddScore(score.obeliskLevelScoreInStep0 + (score.curObeliskStep == 0 ? 0 : score.obeliskLevelScoreInStep1) - score.curScore);
        Frame();
        // The jump out, the zoom-in message and the jump in come in the same order as the clips'
        // events.
        player.IsOutOfLevel();
        forwardGround.SendZoomInComplateMessage();
        player.JumpInComplate();
        Frame();
    }
}
