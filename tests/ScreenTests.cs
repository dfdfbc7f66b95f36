/*
 * Drives the menu, loading, video, gallery and save screens the way a player would. Each test
 * builds a screen's scripts with Make, steps a frame so their start-up code runs, and clicks
 * buttons or presses keys through Host. It then checks the active scene name and what
 * PlayerPrefsManager has stored. Progress is arranged beforehand with PlayerPrefsManager setters,
 * since the screens read it when they start. Every test first recreates the kept click sound and
 * music, and BackAndEscape checks both ways of leaving a screen.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : SceneTest
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own kept sounds after the
    /// base constructor resets the scene.
    /// </summary>
    public ScreenTests() => KeptSounds();

    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Each button's first child stands for its lock; Open treats a button as unlocked when that
    /// child is inactive.
    /// </summary>
    static Button[] ButtonsWithLocks(int count) => Enumerable.Range(0, count).Select(i =>
    {
        Button button = NewButton("Button" + i);
        new GameObject("Lock" + i).transform.SetParent(button.transform);
        return button;
    }).ToArray();

    static WorldSelectLevelScript Worlds()
    {
        WorldSelectLevelScript worlds = Make<WorldSelectLevelScript>("WorldSelect");
        // Six buttons replace the 14 placeholders before the frame, so the script's start-up pass
        // locks or opens exactly these.
        worlds.worldSelectButtons = ButtonsWithLocks(6);
        Frame();
        return worlds;
    }

    // The back button and the Escape key each lead to the same scene.
    static void BackAndEscape(System.Func<Button> build, string expectedScene)
    {
        // Runs twice, once clicking back and once pressing Escape. Each pass resets to a scene
        // named Somewhere and rebuilds the screen, so the asserted scene can only come from the
        // navigation just done.
        foreach (bool escape in new[] { false, true })
        {
            Host.Reset("Somewhere");
            KeptSounds();
            Button back = build();
            Frame();
            if (escape)
                Host.Press(KeyCode.Escape);
            else
                Host.Click(back);
            Frame();
            Assert.Equal(expectedScene, Scene);
        }
    }

    static bool Open(Button button) => !button.transform.GetChild(0).gameObject.activeSelf;

    [Fact]
    public void Job05_WorldSelect()
    {
        WorldSelectLevelScript worlds = Worlds();
        // With no progress, only the first world is open and the last-level counter reads 0/50.
        Assert.Equal(new[] { true, false, false, false, false, false }, worlds.worldSelectButtons.Select(Open));
        Assert.Equal("0/50", worlds.lastLevelCurPineaplleCatchedText.text);
        // Locked buttons still play their own sound but change no scene.
        Host.Click(worlds.worldSelectButtons[2]);
        Host.Click(worlds.worldSelectButtons[5]);
        Frame();
        Assert.True(worlds.worldSelectButtons[2].GetComponent<AudioSource>().isPlaying);
        Assert.True(worlds.worldSelectButtons[5].GetComponent<AudioSource>().isPlaying);
        Assert.Equal("FirstMenuLevel", Scene);

        // The first button stores world 1, counted from one, and goes through LoadingLevel with
        // LevelSelectLevel queued.
        Host.Click(worlds.worldSelectButtons[0]);
        Frame();
        Assert.Equal(1, PlayerPrefsManager.GetCurWorldSelectedInMenu());
        Assert.Equal("LevelSelectLevel", PlayerPrefsManager.GetNameOfLevelShouldLoad());
        Assert.Equal("LoadingLevel", Scene);

        BackAndEscape(() => Worlds().backButton, "FirstMenuLevel");
    }

    [Theory]
    [InlineData(1, 2)]
    [InlineData(3, 3)]
    [InlineData(4, 1)]
    [InlineData(2, 4)]
    public void Job05_WorldUnlockRules(int finishedWorld, int openedButton)
    {
        // Finishing level 4 of a world, even with 3, opens nothing; level 5 with 0 opens one more
        // button, two in all with the first. The pairs give the unlock order in button terms:
        // world 1 opens button 2, world 3 opens button 3, world 4 opens button 1 and world 2 opens
        // button 4. Clicking stores the button index plus one, so button 4 selects world 5.
        PlayerPrefsManager.SetLevelStartNumber(finishedWorld, 4, 3);
        Assert.False(Open(Worlds().worldSelectButtons[openedButton]));
        PlayerPrefsManager.SetLevelStartNumber(finishedWorld, 5, 0);
        WorldSelectLevelScript worlds = Worlds();
        Assert.Equal(2, worlds.worldSelectButtons.Count(Open));
        Host.Click(worlds.worldSelectButtons[openedButton]);
        Frame();
        Assert.Equal(openedButton + 1, PlayerPrefsManager.GetCurWorldSelectedInMenu());
    }

    [Fact]
    public void Job05_LastLevelOpensAtFiftyStars()
    {
        // Every level gets 2 except 5-5 with 1, a total of 49. Raising 5-5 to 2 makes 50, the
        // count at which the sixth button loads LastLevel.
        for (int world = 1; world <= 5; world++)
            for (int level = 1; level <= 5; level++)
                PlayerPrefsManager.SetLevelStartNumber(world, level, world == 5 && level == 5 ? 1 : 2);
        Assert.Equal("49/50", Worlds().lastLevelCurPineaplleCatchedText.text);
        PlayerPrefsManager.SetLevelStartNumber(5, 5, 2);
        WorldSelectLevelScript worlds = Worlds();
        Assert.Equal("50/50", worlds.lastLevelCurPineaplleCatchedText.text);
        Host.Click(worlds.worldSelectButtons[5]);
        Frame();
        Assert.Equal("LastLevel", PlayerPrefsManager.GetNameOfLevelShouldLoad());
        Assert.Equal("LoadingLevel", Scene);
    }

    [Fact]
    public void Job06_LevelSelect()
    {
        PlayerPrefsManager.SetCurWorldSelectedInMenu(3);
        PlayerPrefsManager.SetLevelStartNumber(3, 1, 2);
        LevelSelectLevelManager levels = Make<LevelSelectLevelManager>("LevelSelect");
        // Five buttons stand for one world's levels.
        levels.levelButtons = levels.levelButtons.Take(5).ToArray();
        Frame();
        Assert.Same(levels.worldBackgroundSpritePrefabs[2], levels.backgroundSpriteRenderer.sprite);
        // World 3 picks background index 2. Level 1, finished with 2, shows sprite 3; level 2, the
        // next to play, shows sprite 1; levels 3 to 5 are locked and show sprite 0.
        Assert.Equal(new[] { 3, 1, 0, 0, 0 }, levels.levelButtons.Select(b => System.Array.IndexOf(levels.levelStateSpritePrefabs, b.image.sprite)));

        // The locked level-3 button only plays its sound. The level-2 button stores level 2 and
        // queues Level3-2 from the saved world and level.
        Host.Click(levels.levelButtons[2]);
        Frame();
        Assert.True(levels.levelButtons[2].GetComponent<AudioSource>().isPlaying);
        Assert.Equal("FirstMenuLevel", Scene);
        Host.Click(levels.levelButtons[1]);
        Frame();
        Assert.Equal(2, PlayerPrefsManager.GetCurLevelSelectedInMenu());
        Assert.Equal("Level3-2", PlayerPrefsManager.GetNameOfLevelShouldLoad());
        Assert.Equal("LoadingLevel", Scene);

        BackAndEscape(() => Make<LevelSelectLevelManager>("LevelSelect").backButton, "WorldSelectLevel");
    }

    [Fact]
    public void Job07_LevelMenu()
    {
        for (int level = 1; level <= 5; level++)
        {
            SelectLevelMenuScript menu = Make<SelectLevelMenuScript>("LevelMenu");
            Frame();
            // The five buttons are the fields level1Button to level5Button, read by reflection.
            // Each loads its scene, Level1 to Level5, directly, with no LoadingLevel step.
            Host.Click((Button)typeof(SelectLevelMenuScript).GetField("level" + level + "Button").GetValue(menu));
            Frame();
            Assert.Equal("Level" + level, Scene);
        }
    }

    [Fact]
    public void Job08_Loading()
    {
        PlayerPrefsManager.SetNameOfLevelShouldLoad("PuzzleLevel");
        Make<LoadingLevelScript>("Loading");
        // The queued scene loads between 0.45 and 0.55 s after the loading script starts.
        Host.Run(0.45f);
        Assert.Equal("FirstMenuLevel", Scene);
        Host.Run(0.1f);
        Assert.Equal("PuzzleLevel", Scene);
    }

    [Fact]
    public void Job09_BackgroundMusic()
    {
        AudioSource music = Object.FindObjectOfType<AllLevelBackgroundSoundScript>().GetComponent<AudioSource>();
        Frame();
        Make<AllLevelBackgroundSoundScript>("SecondBackgroundSound");
        Frame();
        // The second music object is removed so only one stays, and the first keeps playing the
        // menu clip.
        Assert.Single(Object.FindObjectsOfType<AllLevelBackgroundSoundScript>());
        Assert.Equal("menuBackgroundSoundClip", music.clip.name);
        Assert.True(music.isPlaying);

        PlayerPrefsManager.SetCurWorldSelectedInMenu(3);
        // With world 3 selected, each scene gets its own clip. Two frames follow each load because
        // LoadScene takes effect on the next frame.
        foreach ((string scene, string clip) in new[] { ("InformationLevel", "puzzleLevelBackgroundSoundClip"), ("LastLevel", "lastLevelBackgroundSoundClip"), ("Level3-2", "world3BackgroundSoundClip"), ("WorldSelectLevel", "menuBackgroundSoundClip") })
        {
            SceneManager.LoadScene(scene);
            Frame();
            Frame();
            Assert.Equal(clip, music.clip.name);
        }

        SceneManager.LoadScene("LevelSelectLevel");
        Frame();
        Frame();
        SceneManager.LoadScene("LoadingLevel");
        Frame();
        Host.Run(0.2f);
        // Going from level select to LoadingLevel fades the music: the volume is below 0.8 at 0.2
        // s and lower again 0.2 s later.
        float fading = music.volume;
        Host.Run(0.2f);
        Assert.True(music.volume < fading && fading < 0.8f);

        SceneManager.LoadScene("VideoLevel-End");
        Frame();
        Frame();
        // The end video scene removes the kept music altogether.
        Assert.False(music);

        PlayerPrefsManager.SetCurWorldSelectedInMenu(2);
        BackgroundSoundScript worldMusic = Make<BackgroundSoundScript>("WorldMusic");
        Frame();
        // The world music picks backgroundSounds[1] for world 2, counting from zero.
        Assert.Same(worldMusic.backgroundSounds[1], worldMusic.GetComponent<AudioSource>().clip);
        Assert.True(worldMusic.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void Job10_Slides()
    {
        Host.Reset("VideoLevel-Start");
        VideoController video = Make<VideoController>("VideoController");
        video.tag = "VideoConroller";
        // Three slides replace the placeholders, and only the first shows after the first frame.
        video.sprites = video.sprites.Take(3).ToArray();
        video.skipButton.gameObject.SetActive(true);
        LogoManager logos = video.gameObject.AddComponent<LogoManager>();
        Fill(logos);
        SpriteManeger slide = Make<SpriteManeger>("Slide");
        Frame();
        Assert.Equal(new[] { true, false, false }, video.sprites.Select(s => s.activeSelf));

        // NextSprite hides the current slide at once and shows the next between 0.25 and 0.35 s
        // later.
        slide.SendMessage("NextSprite");
        Assert.False(video.sprites[0].activeSelf);
        Host.Run(0.25f);
        Assert.False(video.sprites[1].activeSelf);
        Host.Run(0.1f);
        Assert.True(video.sprites[1].activeSelf);
        // The remaining animation-event messages each switch one object: Annanas on and off, then
        // the logo and clashOfQuene objects on LogoManager.
        slide.SendMessage("ShowAnnanas");
        Assert.True(video.Annanas.activeSelf);
        slide.SendMessage("NotShowAnnanas");
        Assert.False(video.Annanas.activeSelf);
        slide.SendMessage("Showlogo");
        slide.SendMessage("ShowClashOfQuene");
        Assert.True(logos.logoGameObject.activeSelf && logos.clashOfQueneGameObject.activeSelf);

        // About 41.9 s in, counting the first frame and the 0.35 s above, the intro is still on.
        // 0.2 s later it has gone to LoadingLevel with FirstMenuLevel queued.
        Host.Run(41.5f);
        Assert.Equal("VideoLevel-Start", Scene);
        Host.Run(0.2f);
        Assert.Equal("LoadingLevel", Scene);
        Assert.Equal("FirstMenuLevel", PlayerPrefsManager.GetNameOfLevelShouldLoad());

        Host.Reset("VideoLevel-End");
        VideoController outro = Make<VideoController>("VideoController");
        outro.skipButton.gameObject.SetActive(true);
        // The outro does not end by itself within 60 s; the skip button is what leaves it.
        Host.Run(60f);
        Assert.Equal("VideoLevel-End", Scene);
        Host.Click(outro.skipButton);
        Frame();
        Assert.Equal("LoadingLevel", Scene);
    }

    [Fact]
    public void Job11_CharacterGallery()
    {
        Host.Reset("InformationLevel");
        KeptSounds();
        InformationZoomPanelScript zoom = Make<InformationZoomPanelScript>("Zoom");
        GoodCharacterInformationDialogScript heroes = Make<GoodCharacterInformationDialogScript>("Heroes");
        EnemyCharacterInformationDialogScript enemies = Make<EnemyCharacterInformationDialogScript>("Enemies");
        heroes.informationZoomPanelScript = enemies.informationZoomPanelScript = zoom;
        // Progress reaches level 4-4 with 0, and enemy 7's information is marked as displayed. The
        // buttons stand for heroes 9, 10 and 11 and enemies 7 and 9.
        PlayerPrefsManager.SetLevelStartNumber(4, 4, 0);
        PlayerPrefsManager.SetInformationDisplayed(7, true);
        InformationButton[] buttons = new[] { (9, false), (10, false), (11, false), (7, true), (9, true) }.Select(character =>
        {
            InformationButton button = NewButton("Character" + character.Item1).gameObject.AddComponent<InformationButton>();
            button.characterID = character.Item1;
            button.isBadCharacter = character.Item2;
            return button;
        }).ToArray();
        Make<InformationLevelManager>("Gallery");
        Frame();

        // Hero 9 and enemy 9 stay closed at this progress, so neither panel opens.
        Host.Click(buttons[0].GetComponent<Button>());
        Host.Click(buttons[4].GetComponent<Button>());
        Assert.False(heroes.innerPanelGameObject.activeSelf || enemies.innerPanelGameObject.activeSelf);

        Host.Click(buttons[1].GetComponent<Button>());
        Assert.True(heroes.innerPanelGameObject.activeSelf);
        // Hero 10 shows the icon from informations[10] and the English text; the shown language
        // and Persian are disabled.
        Assert.Same(heroes.informations[10].iconSprite, heroes.iconImage.sprite);
        Assert.Equal("resourceFolderName/English", heroes.textImage.sprite.name);
        Assert.False(heroes.englishButton.interactable || heroes.persianButton.interactable);
        // Choosing French swaps the text, disables French and re-enables English and Arabic, while
        // Persian stays off for this hero.
        Host.Click(heroes.franceButton);
        Assert.Equal("resourceFolderName/France", heroes.textImage.sprite.name);
        Assert.False(heroes.franceButton.interactable || heroes.persianButton.interactable);
        Assert.True(heroes.englishButton.interactable && heroes.arabicButton.interactable);
        // The zoom panel copies the current text sprite and closes with its own button.
        Host.Click(heroes.zoomButton);
        Assert.True(zoom.gameObject.activeSelf);
        Assert.Same(heroes.textImage.sprite, zoom.textImage.sprite);
        Frame();
        Host.Click(zoom.closeDialogButton);
        Assert.False(zoom.gameObject.activeSelf);
        Host.Click(heroes.okButton);
        Assert.False(heroes.innerPanelGameObject.activeSelf);

        Host.Click(buttons[2].GetComponent<Button>());
        // Hero 11 has Arabic and Hebrew off but Persian on, so the available languages differ from
        // character to character.
        Assert.False(heroes.arabicButton.interactable || heroes.hebrewButton.interactable);
        Assert.True(heroes.persianButton.interactable);

        Host.Click(buttons[3].GetComponent<Button>());
        Assert.True(enemies.innerPanelGameObject.activeSelf);
        Assert.Equal("resourceFolderName/English", enemies.textImage.sprite.name);
        Host.Click(enemies.hebrewButton);
        Assert.Equal("resourceFolderName/Hebrew", enemies.textImage.sprite.name);
        Assert.False(enemies.hebrewButton.interactable);

        GameManagerScript.isInIranTimeZone = true;
        // In the Iran time zone, the hero 10 button hides itself after its first frame.
        InformationButton hidden = NewButton("Hero10").gameObject.AddComponent<InformationButton>();
        hidden.characterID = 10;
        Frame();
        Assert.False(hidden.gameObject.activeSelf);

        BackAndEscape(() => Make<InformationLevelManager>("Gallery").backButton, "FirstMenuLevel");
    }

    [Fact]
    public void Job12_PuzzleGallery()
    {
        PuzzleLevelScript board = Make<PuzzleLevelScript>("Board");
        board.fullSprite.AddComponent<PuzzleFullSpriteScript>();
        PuzzlePartScript part = Make<PuzzlePartScript>("Part", typeof(SpriteRenderer));
        part.worldNumber = 2;
        part.levelNumber = 3;
        part.partNumber = 1;
        // Part 2 of level 2-3 is saved as caught, so its object stays, while the uncaught part 1
        // hides.
        PlayerPrefsManager.SetIsPuzzlePartCatched(2, 3, 2, true);
        PuzzlePartScript caught = Make<PuzzlePartScript>("CaughtPart", typeof(SpriteRenderer));
        caught.worldNumber = 2;
        caught.levelNumber = 3;
        caught.partNumber = 2;
        Frame();
        Assert.False(part.gameObject.activeSelf);
        Assert.True(caught.gameObject.activeSelf);

        // Both parts of all 25 levels, 50 in all, are caught except part 1 of 5-5. The board shows
        // the full picture only once that last part is set, and a tap on the picture hides it.
        for (int world = 1; world <= 5; world++)
            for (int level = 1; level <= 5; level++)
                PlayerPrefsManager.SetIsPuzzlePartCatched(world, level, 1, world != 5 || level != 5);
        for (int world = 1; world <= 5; world++)
            for (int level = 1; level <= 5; level++)
                PlayerPrefsManager.SetIsPuzzlePartCatched(world, level, 2, true);
        Host.Tap(board.gameObject);
        Assert.False(board.fullSprite.activeSelf);
        PlayerPrefsManager.SetIsPuzzlePartCatched(5, 5, 1, true);
        Host.Tap(board.gameObject);
        Assert.True(board.fullSprite.activeSelf);
        Host.Tap(board.fullSprite);
        Assert.False(board.fullSprite.activeSelf);

        BackAndEscape(() => Make<PuzzleLevelScript>("Board").backButton, "FirstMenuLevel");
    }

    [Fact]
    public void Job13_SavedProgress()
    {
        // A fresh save holds world 1 and level 1, -1 for an unplayed level, sound on, no queued
        // scene and every flag false.
        Assert.Equal(1, PlayerPrefsManager.GetCurWorldSelectedInMenu());
        Assert.Equal(1, PlayerPrefsManager.GetCurLevelSelectedInMenu());
        Assert.Equal(-1, PlayerPrefsManager.GetLevelStartNumber(2, 3));
        Assert.False(PlayerPrefsManager.GetSFXIsMute() || PlayerPrefsManager.GetBackgroundMuicIsMute());
        Assert.Equal("", PlayerPrefsManager.GetNameOfLevelShouldLoad());
        Assert.False(PlayerPrefsManager.GetIsPuzzlePartCatched(2, 3, 1) || PlayerPrefsManager.GetIsTutorialDisplayed(1) || PlayerPrefsManager.GetEnemyInformationDisplayed(7));

        PlayerPrefsManager.SetCurWorldSelectedInMenu(4);
        PlayerPrefsManager.SetCurLevelSelectedInMenu(5);
        PlayerPrefsManager.SetLevelStartNumber(2, 3, 0);
        PlayerPrefsManager.SetSFXIsMute(true);
        PlayerPrefsManager.SetBackgroundMusicIsMute(true);
        PlayerPrefsManager.SetNameOfLevelShouldLoad("Level4-5");
        PlayerPrefsManager.SetIsPuzzlePartCatched(2, 3, 1, true);
        PlayerPrefsManager.SetIsTutorialDisplayed(1, true);
        PlayerPrefsManager.SetInformationDisplayed(7, true);
        // Each value reads back as written, and nearby entries stay unset: 3-2 is still -1 after
        // 2-3 is set, and part 2, or another level's part, stays uncaught.
        Assert.Equal(4, PlayerPrefsManager.GetCurWorldSelectedInMenu());
        Assert.Equal(5, PlayerPrefsManager.GetCurLevelSelectedInMenu());
        Assert.Equal(0, PlayerPrefsManager.GetLevelStartNumber(2, 3));
        Assert.Equal(-1, PlayerPrefsManager.GetLevelStartNumber(3, 2));
        Assert.True(PlayerPrefsManager.GetSFXIsMute() && PlayerPrefsManager.GetBackgroundMuicIsMute());
        Assert.Equal("Level4-5", PlayerPrefsManager.GetNameOfLevelShouldLoad());
        Assert.True(PlayerPrefsManager.GetIsPuzzlePartCatched(2, 3, 1) && PlayerPrefsManager.GetIsTutorialDisplayed(1) && PlayerPrefsManager.GetEnemyInformationDisplayed(7));
        Assert.False(PlayerPrefsManager.GetIsPuzzlePartCatched(2, 3, 2) || PlayerPrefsManager.GetIsPuzzlePartCatched(3, 2, 1));
    }
}
