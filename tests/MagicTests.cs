/*
 * Tests each magic's effect on the game objects it touches, building the needed props by hand: an
 * ice overlay with a child renderer, a tornado spawner with top and bottom lanes, a jet pack with
 * bomb start points, the player's bubble, and a boomerang spawner. Shared boomerang helpers make a
 * prefab and moving copies so ice slowdown, bubble protection and boomerang damage can be
 * measured. Effects are switched on through magic.SetActiveCurMagic and checked after frames or
 * timed runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MagicTests : Level
{
    /// <summary>
    /// Builds a boomerang prefab with a renderer, audio and collider next to the script, and sets
    /// iceModeColor so the ice test can compare the tint it applies.
    /// </summary>
    static BoomrangScript BoomerangPrefab()
    {
        GameObject prefab = Host.Prefab("Boomerang");
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<AudioSource>();
        prefab.AddComponent<BoxCollider2D>();
        BoomrangScript boomerang = prefab.AddComponent<BoomrangScript>();
        boomerang.iceModeColor = new Color(0f, 0.5f, 1f);
        return boomerang;
    }

    /// <summary>
    /// Places a copy at the given point with the given speed; all tests use speed 10 so the
    /// distance moved in one second shows the slowdown directly.
    /// </summary>
    static BoomrangScript Boomerang(float x, float y, float speed)
    {
        BoomrangScript boomerang = Copy(BoomerangPrefab(), x, y);
        boomerang.moveSpeed = speed;
        return boomerang;
    }

    [Fact]
    public void Job22_IceMagic()
    {
        // The overlay has a renderer on itself and on one child; the test expects both to turn on
        // and off together.
        GameObject iceGameObject = WithChild("IceOverlay", typeof(SpriteRenderer));
        iceGameObject.AddComponent<SpriteRenderer>();
        iceGameObject.AddComponent<AudioSource>();
        IceMagicEffectScript ice = iceGameObject.AddComponent<IceMagicEffectScript>();
        BoomrangScript boomerang = Boomerang(0f, 5f, 10f);
        Frame();
        SpriteRenderer overlay = ice.GetComponent<SpriteRenderer>();
        SpriteRenderer childOverlay = ice.transform.GetChild(0).GetComponent<SpriteRenderer>();
        Assert.False(overlay.enabled);
        Assert.False(childOverlay.enabled);

        magic.SetActiveCurMagic(MagicSystem.MagicsEnum.Ice);
        Frame();
        Assert.True(overlay.enabled);
        Assert.True(childOverlay.enabled);
        Assert.True(ice.GetComponent<AudioSource>().isPlaying);
        // At speed 10 the boomerang should move only 5 units left in one second while ice is
        // active, half its normal pace, and take on the ice tint.
        float x = boomerang.transform.position.x;
        Host.Run(1f);
        Assert.Equal(-5f, boomerang.transform.position.x - x, 1);
        Assert.Equal(boomerang.iceModeColor, boomerang.GetComponent<SpriteRenderer>().color);
        // The overlay fades as the reload fills: alpha equals 1 minus curIceMagicReloadAmount, so
        // a reload of 0.2 gives alpha 0.8, and the child copies the same alpha.
        Assert.Equal(1f - magic.curIceMagicReloadAmount, overlay.color.a, 2);
        Assert.Equal(overlay.color.a, childOverlay.color.a);

        // With 1 + 4.1 = 5.1 seconds gone, ice has ended: the overlays are off, the boomerang
        // covers the full 10 units in a second and its color is white again.
        Host.Run(4.1f);
        Assert.False(overlay.enabled);
        Assert.False(childOverlay.enabled);
        x = boomerang.transform.position.x;
        Host.Run(1f);
        Assert.Equal(-10f, boomerang.transform.position.x - x, 1);
        Assert.Equal(new Color(1f, 1f, 1f), boomerang.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void Job23_TornadoMagic()
    {
        // The spawner is wired by hand with the bottom lane at (-7, -2); the enemy stands in that
        // lane at x = 2, so the tornado spawned on activation must pass it within one second.
        TornadoSpawner spawner = Make<TornadoSpawner>("TornadoSpawner");
        spawner.playerScript = player;
        spawner.magicSystem = magic;
        spawner.bottomTornadoSpawner.position = new Vector3(-7f, -2f);
        spawner.topTornadoSpawner.position = new Vector3(-7f, 2f);
        spawner.tornado = Host.Prefab("Tornado");
        spawner.tornado.AddComponent<AudioSource>();
        spawner.tornado.AddComponent<BoxCollider2D>();
        spawner.tornado.AddComponent<TornadoScript>();
        GameObject enemy = Copy(EnemyPrefab<TeoScript>(3), 2f, -2f);
        Frame();

        magic.SetActiveCurMagic(MagicSystem.MagicsEnum.Tornado);
        Frame();
        // Exactly one tornado must appear, at the bottom spawn point, and remain single; the swept
        // enemy gives one point and one smoke effect but no coin.
        TornadoScript tornado = Assert.Single(Object.FindObjectsOfType<TornadoScript>());
        Assert.Equal(new Vector3(-7f, -2f), tornado.transform.position);
        Host.Run(1f);
        Assert.Single(Object.FindObjectsOfType<TornadoScript>());
        Assert.True(tornado.transform.position.x > 2f);
        Assert.False(enemy);
        Assert.Equal(1, score.curScore);
        Assert.Empty(Object.FindObjectsOfType<CoinScript>());
        Assert.Single(Object.FindObjectsOfType<DestroySmokeParticleScript>());
    }

    [Fact]
    public void Job24_JetPackMagic()
    {
        JetPackMagicBombPartScript jetPack = Make<JetPackMagicBombPartScript>("JetPack", typeof(AudioSource));
        // The loop runs up to and including bombStartPositionNumber, making one more child than
        // that number: the first ones sit at y = 10 spread along x = 0, 1, 2 …, and the last one
        // sits at (0, -5).
        for (int i = 0; i <= jetPack.bombStartPositionNumber; i++)
        {
            GameObject point = new GameObject("Point" + i);
            point.transform.SetParent(jetPack.transform);
            point.transform.position = i < jetPack.bombStartPositionNumber ? new Vector3(i, 10f) : new Vector3(0f, -5f);
        }
        jetPack.bombBulletGameObjectPrefab = Host.Prefab("Bomb");
        Fill(jetPack.bombBulletGameObjectPrefab.AddComponent<JetPackMagicBombPartBombBulletScript>());
        Frame();

        magic.SetActiveCurMagic(MagicSystem.MagicsEnum.JetPack);
        Host.Run(3f);
        // Explosions are found by object name; three seconds of jet pack must give 12, and
        // neighbouring x values must differ so bombs do not land on one spot.
        float[] explosions = Object.FindObjectsOfType<Transform>().Where(t => t.name == "explosionGameObjectPrefab").Select(t => t.position.x).ToArray();
        Assert.Equal(12, explosions.Length);
        Assert.All(explosions.Zip(explosions.Skip(1)), pair => Assert.NotEqual(pair.First, pair.Second));
        Assert.Empty(Object.FindObjectsOfType<JetPackMagicBombPartBombBulletScript>());

        // Setting Noting for a frame restarts the jet pack cleanly before the second run.
        magic.SetActiveCurMagic(MagicSystem.MagicsEnum.Noting);
        Frame();
        magic.SetActiveCurMagic(MagicSystem.MagicsEnum.JetPack);
        Host.Run(0.5f);
        // Turning on isJobForObelisk half a second into the second run must cut it short, so the
        // total stays below 24 (12 from the first run plus fewer than 12) and no bomb is left
        // flying.
        player.isJobForObelisk = true;
        Host.Run(3f);
        Assert.True(Object.FindObjectsOfType<Transform>().Count(t => t.name == "explosionGameObjectPrefab") < 24);
        Assert.Empty(Object.FindObjectsOfType<JetPackMagicBombPartBombBulletScript>());
    }

    [Fact]
    public void Job25_BubbleMagic()
    {
        Frame();
        Assert.False(player.bubbleGameObject.activeSelf);
        magic.SetActiveCurMagic(MagicSystem.MagicsEnum.Bubble);
        Frame();
        Assert.True(player.bubbleGameObject.activeSelf);
        // A boomerang sent at the player's lane is absorbed while the bubble shows, so health
        // stays at 6.
        BoomrangScript boomerang = Boomerang(-7.5f, -2f, 10f);
        Host.Run(0.2f);
        Assert.False(boomerang);
        Assert.Equal(6, score.curHealth);

        // Five seconds later the bubble is gone and the same boomerang costs one health, 6 to 5.
        Host.Run(5f);
        Assert.False(player.bubbleGameObject.activeSelf);
        boomerang = Boomerang(-7.5f, -2f, 10f);
        Host.Run(0.2f);
        Assert.False(boomerang);
        Assert.Equal(5, score.curHealth);
    }

    [Fact]
    public void Job26_Boomerang()
    {
        // The two child objects are the spawner's lanes, the first at y = -2 and the second at y =
        // 4; setting min and max to 4 makes the spawn time fixed.
        BoomrangSpawner spawner = Make<BoomrangSpawner>("BoomerangSpawner");
        new GameObject("Bottom").transform.SetParent(spawner.transform);
        new GameObject("Top").transform.SetParent(spawner.transform);
        spawner.transform.GetChild(0).position = new Vector3(10f, -2f);
        spawner.transform.GetChild(1).position = new Vector3(10f, 4f);
        spawner.minSpawnTime = spawner.maxSpawnTime = 4f;
        spawner.boomrangGameObjectPrefabScript = BoomerangPrefab();
        // A wide collider at x = -14 catches boomerangs that leave the screen on the left.
        GameObject blackBlock = new GameObject("BlackBlockLeft");
        blackBlock.AddComponent<BoxCollider2D>().size = new Vector2(2f, 20f);
        blackBlock.transform.position = new Vector3(-14f, 0f);
        // Seeding Random makes the spawner's random choices repeat on every run, so the first
        // boomerang's lane and the timings below are fixed.
        Random.InitState(3);
        Frame();

        // The warning appears between 1.9 and 2.1 seconds; by 4.1 the boomerang exists, the
        // warning is hidden and it starts at y = 4. By 5.9 it has reached y = -2 without hurting
        // the player yet, and one second later it is gone after taking one health.
        Host.Run(1.9f);
        Assert.False(spawner.boomrangAlertGameObject.activeSelf);
        Host.Run(0.2f);
        Assert.True(spawner.boomrangAlertGameObject.activeSelf);
        Host.Run(2f);
        BoomrangScript boomerang = Assert.Single(Object.FindObjectsOfType<BoomrangScript>());
        Assert.False(spawner.boomrangAlertGameObject.activeSelf);
        Assert.Equal(4f, boomerang.transform.position.y);
        Host.Run(1.8f);
        Assert.Equal(-2f, boomerang.transform.position.y);
        Assert.Equal(6, score.curHealth);
        Host.Run(1f);
        Assert.False(boomerang);
        Assert.Equal(5, score.curHealth);

        // Once disabled, ten more seconds must pass without any new boomerang.
        spawner.SetIsDisable(true);
        Host.Run(10f);
        Assert.Empty(Object.FindObjectsOfType<BoomrangScript>());
    }
}
