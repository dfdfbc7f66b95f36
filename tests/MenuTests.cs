/*
 * Checks the first menu: its buttons leading to other scenes, the exit dialog, sound and music
 * settings, the about panel and keeping the screen awake. Each test starts from a menu built by
 * the constructor, and any test that leaves the scene calls Host.Reset and builds the menu again
 * before using it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Built anew for every test, because xUnit creates one instance per test.
    /// </summary>
    readonly FirstMenuScript menu;

    /// <summary>
    /// One frame after building gives the menu's scripts their first update before any click.
    /// </summary>
    public MenuTests()
    {
        menu = FirstMenuLevel.Build();
        Frame();
    }

    [Fact]
    public void Job01_MainMenu()
    {
        Host.Click(menu.informationButton);
        Assert.True(menu.informationPanelGameObject.activeSelf);

        // The puzzle button goes through LoadingLevel and stores the target name in PlayerPrefs
        // rather than opening the puzzle scene directly.
        Host.Click(menu.puzzleLevelButton);
        Frame();
        Assert.Equal("PuzzleLevel", PlayerPrefsManager.GetNameOfLevelShouldLoad());
        Assert.Equal("LoadingLevel", SceneManager.GetActiveScene().name);

        // The previous click left the menu scene, so the scene is reset and a new menu built
        // before the next button is tried.
        Host.Reset("FirstMenuLevel");
        FirstMenuScript characters = FirstMenuLevel.Build();
        Frame();
        Host.Click(characters.characterInformationLevelButton);
        Frame();
        Assert.Equal("InformationLevel", PlayerPrefsManager.GetNameOfLevelShouldLoad());

        Host.Reset("FirstMenuLevel");
        FirstMenuScript play = FirstMenuLevel.Build();
        Frame();
        Host.Click(play.playButton);
        Frame();
        Assert.Equal("WorldSelectLevel", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job02_Exit()
    {
        // Escape and the exit button must both open the same dialog; No closes it without
        // quitting, and only Yes sets quitCalled.
        Host.Press(KeyCode.Escape);
        Frame();
        Assert.True(FirstMenuLevel.exitDialog.activeSelf);
        Host.Click(FirstMenuLevel.buttons["No"]);
        Assert.False(FirstMenuLevel.exitDialog.activeSelf);
        Assert.False(Host.quitCalled);

        Host.Click(menu.exitButton);
        Assert.True(FirstMenuLevel.exitDialog.activeSelf);
        Host.Click(FirstMenuLevel.buttons["Yes"]);
        Assert.True(Host.quitCalled);
    }

    [Fact]
    public void Job03_SoundSettings()
    {
        AudioSource click = Object.FindObjectOfType<AllLevelClickSound>().GetComponent<AudioSource>();
        AudioSource music = Object.FindObjectOfType<AllLevelBackgroundSoundScript>().GetComponent<AudioSource>();
        // Music starts at 0.8 volume with the menu clip.
        Assert.Equal(0.8f, music.volume);
        Assert.Equal("MenuMusic", music.clip.name);

        // The SFX button still plays its own click while muting, then swaps to the mute icon.
        Host.Click(menu.sfxSettingButton);
        Assert.True(click.isPlaying);
        Assert.True(PlayerPrefsManager.GetSFXIsMute());
        Assert.Same(menu.muteSFXButtonSpritePrefab, menu.sfxSettingButton.image.sprite);
        // Stopping the sound first means a later isPlaying reading can only come from the new
        // click, which must stay silent now that SFX is muted.
        click.Stop();
        Host.Click(menu.informationButton);
        Assert.False(click.isPlaying);

        // Muting music sets volume to 0; unmuting while paused gives 0.2 rather than 0.8, so the
        // paused volume wins.
        Host.Click(menu.backgroundMusicSettingButton);
        Frame();
        Assert.True(PlayerPrefsManager.GetBackgroundMuicIsMute());
        Assert.Same(menu.muteBackgroundMusicButtonSpritePrefab, menu.backgroundMusicSettingButton.image.sprite);
        Assert.Equal(0f, music.volume);

        Host.Click(menu.backgroundMusicSettingButton);
        GameManagerScript.gameIsPause = true;
        Frame();
        Frame();
        Assert.Same(menu.backgroundMusicButtonSpritePrefab, menu.backgroundMusicSettingButton.image.sprite);
        Assert.Equal(0.2f, music.volume);
    }

    [Fact]
    public void Job04_AboutPanel()
    {
        // Opening the external link must leave the about panel open; only a touch elsewhere closes
        // it.
        Host.Click(menu.informationButton);
        Frame();
        Host.Click(FirstMenuLevel.buttons["Site"]);
        Assert.Equal("http://studio.example", Host.openedURL);
        Assert.True(menu.informationPanelGameObject.activeSelf);
        Host.Click(FirstMenuLevel.buttons["TouchElsewhere"]);
        Assert.False(menu.informationPanelGameObject.activeSelf);
    }

    [Fact]
    public void Job14_KeepAwake()
    {
        // Sleep is disabled from the menu onwards, and the wake lock object must survive the move
        // to WorldSelectLevel while the menu itself is destroyed.
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        WakeLockScript wakeLock = Object.FindObjectOfType<WakeLockScript>();
        Host.Click(menu.playButton);
        Frame();
        Assert.Equal("WorldSelectLevel", SceneManager.GetActiveScene().name);
        Assert.True(wakeLock);
        Assert.False(menu);
    }
}
