/*
 * Exercises the scenery and effect scripts by making each object, stepping the host clock with
 * Host.Run or Frame, and checking transforms, sprite colours, animator flags, audio and whether
 * objects still exist. Time adds up within each test, so every check depends on the Run calls
 * before it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests : Level
{
    [Fact]
    public void Job32_TimeBombIcon()
    {
        TimeBombIconScript icon = Make<TimeBombIconScript>("TimeBombIcon", typeof(SpriteRenderer));
        SpriteRenderer iconRenderer = icon.GetComponent<SpriteRenderer>();
        Host.Run(5f);
        // After 5 s untouched the icon is half lit and turned 90°: a quaternion z of 0.7071 is
        // sin(45°).
        Assert.Equal(0.5f, iconRenderer.color.b, 1);
        Assert.Equal(0.7071f, icon.transform.rotation.z, 3);
        Host.Tap(icon.gameObject);
        score.AddCoin(20);
        Host.Run(5.1f);
        Assert.True(iconRenderer.color.b >= 1f);
        Assert.Equal(0f, icon.transform.rotation.z);

        // A tap on the ready icon spends all 20 coins and resets blue to 0; a second tap straight
        // after spends nothing, even with coins added again.
        Host.Tap(icon.gameObject);
        Assert.Equal(0, score.GetCurrentCoin());
        Assert.Equal(0f, iconRenderer.color.b);
        score.AddCoin(20);
        Host.Tap(icon.gameObject);
        Assert.Equal(20, score.GetCurrentCoin());
    }

    [Fact]
    public void Job33_Scenery()
    {
        GameObject endOfScene = new GameObject("EndOfScene");
        endOfScene.AddComponent<BoxCollider2D>().size = new Vector2(1f, 20f);
        endOfScene.transform.position = new Vector3(-12f, 0f);
        TileObjectScript tile = Make<TileObjectScript>("Tile");
        tile.transform.position = new Vector3(-9f, 3f);
        tile.nextPlaceTransform.position = new Vector3(20f, 0f);
        Host.Run(1f);
        // The tile moves from -9 to the edge collider at -12 in one second, checked to one
        // decimal. On the next second it jumps past x = 15 toward the next place while keeping its
        // own y of 3.
        Assert.Equal(-12f, tile.transform.position.x, 1);
        Host.Run(1f);
        Assert.True(tile.transform.position.x > 15f);
        Assert.Equal(3f, tile.transform.position.y);

        LastLevelObeliskSpawnerScript obelisks = Make<LastLevelObeliskSpawnerScript>("ObeliskSpawner");
        obelisks.obeliskGameObject = Host.Prefab("BackgroundObelisk");
        obelisks.obeliskGameObject.AddComponent<SpriteRenderer>();
        obelisks.obeliskGameObject.AddComponent<LastLevelBackgroundObeliskScript>();
        LastLevelStoneSpawner stones = Make<LastLevelStoneSpawner>("StoneSpawner");
        foreach (GameObject stone in stones.stoneGameObjectPrefabs)
            stone.AddComponent<LastLevelStoneScript>();
        // 5.6 s lets obelisks and at least three stones spawn and drift left.
        Host.Run(5.6f);
        LastLevelBackgroundObeliskScript first = Object.FindObjectOfType<LastLevelBackgroundObeliskScript>();
        Assert.Contains(first.GetComponent<SpriteRenderer>().sprite, obelisks.obeliskSpritePrefabs);
        Assert.True(first.transform.position.x < 0f);
        LastLevelStoneScript stoneScript = Object.FindObjectOfType<LastLevelStoneScript>();
        Assert.True(stoneScript.transform.position.x < -13f);
        Assert.True(Object.FindObjectsOfType<LastLevelStoneScript>().Length >= 3);
        Host.Run(10f);
        // Ten seconds on, both are destroyed; a destroyed Unity object converts to false.
        Assert.False(first);
        Assert.False(stoneScript);
    }

    [Fact]
    public void Job34_Effects()
    {
        CameraManagement cameraManagement = Make<CameraManagement>("CameraManagement");
        cameraManagement.mainCamera = camera;
        cameraManagement.ShakeCamera();
        Assert.True(camera.GetComponent<Animator>().GetBool("shake"));
        cameraManagement.FixCamera();
        Assert.False(camera.GetComponent<Animator>().GetBool("shake"));
        Make<ShakeCameraAnimationEvent>("Explosion").ShakeCamera();
        Assert.True(camera.GetComponent<Animator>().GetBool("StartShaking"));

        GameObject smokePrefab = Host.Prefab("Smoke");
        smokePrefab.AddComponent<AudioSource>();
        smokePrefab.AddComponent<DestroySmokeParticleScript>();
        // Each copy gets a frame to start, and only the one made before SFX is muted starts
        // playing.
        GameObject smoke = Copy(smokePrefab);
        Frame();
        PlayerPrefsManager.SetSFXIsMute(true);
        GameObject silentSmoke = Copy(smokePrefab);
        Frame();
        Assert.True(smoke.GetComponent<AudioSource>().isPlaying);
        Assert.False(silentSmoke.GetComponent<AudioSource>().isPlaying);
        // The smoke destroys itself near ten seconds: it is alive at 9.9 s plus two frames and
        // gone 0.2 s later.
        Host.Run(9.9f);
        Assert.True(smoke);
        Host.Run(0.2f);
        Assert.False(smoke);

        PlayerSpriteAnimationSounds sounds = playerSprite.GetComponent<PlayerSpriteAnimationSounds>();
        // Fill supplies placeholder clips, so each Play method can be seen loading its own clip.
        Fill(sounds);
        sounds.PlayJumpOutAudioClip();
        Assert.Same(sounds.jumpOutAudioClip, sounds.GetComponent<AudioSource>().clip);
        sounds.PlayJumpInAudioClip();
        Assert.Same(sounds.jumpInAudioClip, sounds.GetComponent<AudioSource>().clip);
        Assert.True(sounds.GetComponent<AudioSource>().isPlaying);
    }
}
