/*
 * Builds the last level by hand with the SceneTest helpers and Host, then drives it with simulated
 * input and time. The constructor sets three steps at y -4, 0 and 4, which the player and the UFO
 * share. It also points the UFO's eye at the player, adds the score dialog and the game manager,
 * and runs one second before any test starts. Each test then presses keys, clicks or touches
 * through Host, advances with Host.Run or Frame, and checks positions, bars, states, sprites and
 * the active scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LastLevelTests : SceneTest
{
    readonly LastLevelPlayerScript player;
    readonly LastLevelUFOScript ufo;
    readonly LastLevelGameManager manager;
    readonly ScoreDialogScript dialog;
    readonly GameObject camera;

    public LastLevelTests() : base("LastLevel")
    {
        KeptSounds();
        camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<Animator>();
        // Only the array's length of three comes from the Select; the loop sets each step's y to 4
        // * i - 4, so -4, 0 and 4.
        Transform[] steps = new[] { -4f, 0f, 4f }.Select(y => new GameObject("Step").transform).ToArray();
        for (int i = 0; i < steps.Length; i++)
            steps[i].position = new Vector3(0f, 4f * i - 4f);

        player = Make<LastLevelPlayerScript>("Player", typeof(Animator), typeof(SpriteRenderer), typeof(AudioSource), typeof(AudioSource), typeof(BoxCollider2D));
        player.tag = "Player";
        player.transform.position = new Vector3(-15f, -4f);
        player.stepTransforms = steps;
        // With worldPositionStays false, the fire place keeps its local offset and so moves with
        // the player.
        player.firePlaceTransform.SetParent(player.transform, false);
        player.bulletGameObjectPrefab.AddComponent<LastLevelPlayerBullet>();

        ufo = Make<LastLevelUFOScript>("UFO", typeof(SpriteRenderer), typeof(Animator), typeof(BoxCollider2D));
        ufo.tag = "LastLevelUFOGameObject";
        ufo.transform.position = new Vector3(12f, 0f);
        ufo.stepTransforms = steps;
        // A full bar 300 wide; the duel test reads it back as 299 after one bullet hit.
        ufo.bloodBarMaskImage.rectTransform.sizeDelta = new Vector2(300f, 10f);
        ufo.waveExplosionScript = Make<LastLevelUFOWaveExplosionScript>("WaveExplosion");
        ufo.bombGameObjectPrefab = BombPrefab();

        Make<LastLevelUFOEyeScript>("UFOEye").playerTransform = player.transform;
        (dialog, _) = Dialogs();
        manager = Make<LastLevelGameManager>("LastLevelGameManager");
        manager.scoreDialogScript = dialog;
        // Every test starts after this second, so the duel's positions include it: the player has
        // gone from x -15 to -9.34 and the UFO from 12 to 10.77.
        Host.Run(1f);
    }

    /// <summary>
    /// Each call makes a new bomb prefab tagged LastLevelBomb, whose explosion prefab is named
    /// BombExplosion, the name the tests count.
    /// </summary>
    static GameObject BombPrefab()
    {
        GameObject bomb = Host.Prefab("Bomb");
        bomb.tag = "LastLevelBomb";
        bomb.AddComponent<SpriteRenderer>();
        bomb.AddComponent<AudioSource>();
        bomb.AddComponent<BoxCollider2D>();
        ((LastLevelBombScript)Fill(bomb.AddComponent<LastLevelBombScript>())).explositionGameObject = Host.Prefab("BombExplosion");
        return bomb;
    }

    /// <summary>
    /// Counts every Transform found whose name equals the given name exactly.
    /// </summary>
    int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

    [Fact]
    public void Job35_Duel()
    {
        Assert.Equal(-9.34f, player.transform.position.x, 2);
        Assert.Equal(10.77f, ufo.transform.position.x, 2);
        Assert.NotEqual(Quaternion.identity, Object.FindObjectOfType<LastLevelUFOEyeScript>().transform.rotation);
        // W moves the player up from the bottom step (y -4) to the middle step (y 0).
        Host.Press(KeyCode.W);
        Host.Run(0.5f);
        Assert.Equal(0f, player.transform.position.y, 0);
        // The touch is given only after switching to Android; a touch at y 3 moves the player one
        // step up, from 0 to 4.
        Host.platform = RuntimePlatform.Android;
        Host.GiveTouches(new Touch { position = new Vector2(-8f, 3f), phase = TouchPhase.Began });
        Host.Run(0.5f);
        Assert.Equal(4f, player.transform.position.y, 0);

        // A press on the UFO fires one bullet, and 0.6 s later the bar has gone from 300 to 299.
        Host.MouseDown(ufo.transform.position);
        Host.Run(0.6f);
        Assert.Equal(299f, ufo.bloodBarMaskImage.rectTransform.sizeDelta.x, 2);
        // With that first hit, 99 more make 100, which puts the UFO in state 2; within a second,
        // six explosion objects exist.
        for (int hit = 0; hit < 99; hit++)
            ufo.HitToBullet();
        Assert.Equal(2, ufo.state);
        Host.Run(1f);
        Assert.Equal(6, Count("explosionGameObjectPrefab"));
        // Hits 101 to 200 bring state 3 and the crashed sprite.
        for (int hit = 0; hit < 100; hit++)
            ufo.HitToBullet();
        Assert.Equal(3, ufo.state);
        Assert.Same(ufo.crashedSprite, ufo.GetComponent<SpriteRenderer>().sprite);
        // Hits 201 to 300 end the duel: the scene is still LastLevel at 1.9 s and is LoadingLevel
        // by 2.1 s, set to load VideoLevel-End.
        for (int hit = 0; hit < 100; hit++)
            ufo.HitToBullet();
        Host.Run(1.9f);
        Assert.Equal("LastLevel", SceneManager.GetActiveScene().name);
        Host.Run(0.2f);
        Assert.Equal("LoadingLevel", SceneManager.GetActiveScene().name);
        Assert.Equal("VideoLevel-End", PlayerPrefsManager.GetNameOfLevelShouldLoad());
    }

    [Fact]
    public void Job35_PauseAndEscape()
    {
        // Pausing shows the inner panel and sets timeScale to 0, and closing sets it back to 1;
        // Escape then loads WorldSelectLevel after one frame.
        Host.Click(manager.pauseButton);
        Assert.True(dialog.innerPanelGameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Host.Click(dialog.closeDialogButton);
        Assert.Equal(1f, Time.timeScale);
        Host.Press(KeyCode.Escape);
        Frame();
        Assert.Equal("WorldSelectLevel", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job36_Bombs()
    {
        // A bomb blast must leave five sixths of this full width.
        float fullBar = player.healthBarSpriteGameObject.transform.localScale.x;
        // A bomb left alone at (5, 4) shows frame 4 at 1.7 s and is gone by 2.0 s, leaving one
        // BombExplosion and a shaking camera.
        GameObject bomb = Copy(BombPrefab(), 5f, 4f);
        Host.Run(1.7f);
        Assert.True(bomb);
        Assert.Same(bomb.GetComponent<LastLevelBombScript>().frameSprites[4], bomb.GetComponent<SpriteRenderer>().sprite);
        Host.Run(0.3f);
        Assert.False(bomb);
        Assert.Equal(1, Count("BombExplosion"));
        Assert.True(camera.GetComponent<Animator>().GetBool("StartShaking"));
        Assert.Equal(fullBar / 6 * 5, player.healthBarSpriteGameObject.transform.localScale.x, 4);

        bomb = Copy(BombPrefab(), 5f, 4f);
        // A second bomb is pressed at 0.7 s. The first press sets it back to frame 0, and the
        // second sends it down more than 40 units in a second. Once it is gone, exactly one
        // BombExplosion is found.
        Host.Run(0.7f);
        Host.MouseDown(bomb.transform.position);
        Frame();
        Assert.Same(bomb.GetComponent<LastLevelBombScript>().frameSprites[0], bomb.GetComponent<SpriteRenderer>().sprite);
        Host.MouseDown(bomb.transform.position);
        Frame();
        float y = bomb.transform.position.y;
        Host.Run(1f);
        Assert.True(bomb.transform.position.y < y - 40f);
        Host.Run(6.1f);
        Assert.False(bomb);
        Assert.Equal(1, Count("BombExplosion"));
    }

    [Fact]
    public void Job36_BombSoundFollowsTheSFXSetting()
    {
        // Only the SFX setting matters: muted SFX keeps the bomb silent, while muting just the
        // background music leaves it ticking.
        PlayerPrefsManager.SetSFXIsMute(true);
        GameObject silent = Copy(BombPrefab(), 5f, 4f);
        Frame();
        Assert.False(silent.GetComponent<AudioSource>().isPlaying);
        PlayerPrefsManager.SetSFXIsMute(false);
        PlayerPrefsManager.SetBackgroundMusicIsMute(true);
        GameObject ticking = Copy(BombPrefab(), 5f, 4f);
        Frame();
        Assert.True(ticking.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void Job37_Stones()
    {
        // A fixed seed makes the random draws the same on every run.
        Random.InitState(7);
        GameObject stonePrefab = Host.Prefab("Stone");
        stonePrefab.AddComponent<SpriteRenderer>();
        stonePrefab.AddComponent<LastLevelStoneWithDamageScript>();
        // A stone placed by hand moves left 15 units per second; with the UFO in state 3 it moves
        // 10 in half a second, so 20 per second.
        GameObject moving = Copy(stonePrefab, 5f, 2f);
        Frame();
        float x = moving.transform.position.x;
        Host.Run(1f);
        Assert.Equal(-15f, moving.transform.position.x - x, 0);
        ufo.state = 3;
        x = moving.transform.position.x;
        Host.Run(0.5f);
        Assert.Equal(-10f, moving.transform.position.x - x, 0);
        ufo.state = 1;

        LastLevelStoneWithDamageSpawner spawner = Make<LastLevelStoneWithDamageSpawner>("StoneSpawner");
        spawner.stoneGameObjectPrefab = stonePrefab;
        // Three spawn places at x 10, level with the steps at y -4, 0 and 4.
        spawner.spawnPlaces = player.stepTransforms.Select(step => new GameObject("Place").transform).ToArray();
        for (int i = 0; i < 3; i++)
            spawner.spawnPlaces[i].position = new Vector3(10f, player.stepTransforms[i].position.y);
        System.Collections.Generic.Dictionary<LastLevelStoneWithDamageScript, float> thrown = new System.Collections.Generic.Dictionary<LastLevelStoneWithDamageScript, float>();
        // For up to 240 frames, and until two stones are seen, records the first y of each spawned
        // stone; the two must differ.
        for (int frame = 0; frame < 240 && thrown.Count < 2; frame++)
        {
            Frame();
            foreach (LastLevelStoneWithDamageScript stone in Object.FindObjectsOfType<LastLevelStoneWithDamageScript>().Where(s => s.gameObject != moving))
                thrown.TryAdd(stone, stone.transform.position.y);
        }
        Assert.Equal(2, thrown.Values.Distinct().Count());

        // Left alone, stones hurt the player within 8 s. Within 30 s more the game is over: the
        // dialog opens without its close button and shows the game-over icon.
        Host.Run(8f);
        Assert.True(player.healthBarSpriteGameObject.transform.localScale.x < 1f);
        Host.Run(30f);
        Assert.True(dialog.innerPanelGameObject.activeSelf);
        Assert.False(dialog.closeDialogButton.gameObject.activeSelf);
        Assert.Same(dialog.gameOverIconSpritePrefab, dialog.pauseLogoImage.sprite);
    }
}
