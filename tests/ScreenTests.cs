using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : SceneTest
{
    public ScreenTests() => KeptSounds();

    static string Scene => SceneManager.GetActiveScene().name;

    static Button[] ButtonsWithLocks(int count) => Enumerable.Range(0, count).Select(i =>
    {
        Button button = NewButton("Button" + i);
        new GameObject("Lock" + i).transform.SetParent(button.transform);
        return button;
    }).ToArray();

    static WorldSelectLevelScript Worlds()
    {
        WorldSelectLevelScript worlds = Make<WorldSelectLevelScript>("WorldSelect");
        worlds.worldSelectButtons = ButtonsWithLocks(6);
        Frame();
        return worlds;
    }

    // The back button and the Escape key each lead to the same scene.
    static void BackAndEscape(System.Func<Button> build, string expectedScene)
    {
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
        Assert.Equal(new[] { true, false, false, false, false, false }, worlds.worldSelectButtons.Select(Open));
        Assert.Equal("0/50", worlds.lastLevelCurPineaplleCatchedText.text);
        Host.Click(worlds.worldSelectButtons[2]);
        Host.Click(worlds.worldSelectButtons[5]);
        Frame();
        Assert.True(worlds.worldSelectButtons[2].GetComponent<AudioSource>().isPlaying);
        Assert.True(worlds.worldSelectButtons[5].GetComponent<AudioSource>().isPlaying);
        Assert.Equal("FirstMenuLevel", Scene);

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
        levels.levelButtons = levels.levelButtons.Take(5).ToArray();
        Frame();
        Assert.Same(levels.worldBackgroundSpritePrefabs[2], levels.backgroundSpriteRenderer.sprite);
        Assert.Equal(new[] { 3, 1, 0, 0, 0 }, levels.levelButtons.Select(b => System.Array.IndexOf(levels.levelStateSpritePrefabs, b.image.sprite)));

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
}
