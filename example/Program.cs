// The start: opens the game's first scene, FirstMenuLevel, on the engine stand-in. It does the host's part, as Unity's
// player would: creates the scene's objects with the real scripts, wired as the scene has them (placeholder sprites and
// clips for the missing art), runs frames and takes a player's commands from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Host.Reset("FirstMenuLevel");
FirstMenuLevel.Build();
Host.Run(0.1f);
Console.WriteLine("buttons: " + string.Join(", ", FirstMenuLevel.buttons.Keys));
Console.WriteLine("commands: click <button>, key <KeyCode>, wait <seconds>, quit");
Console.WriteLine(FirstMenuLevel.Report());

string line;
while (!Host.quitCalled && (line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    string argument = words.Length > 1 ? words[1].Trim() : "";
    if (words[0] == "quit")
        break;
    else if (words[0] == "click" && FirstMenuLevel.buttons.TryGetValue(argument, out Button button) && button)
        Host.Click(button);
    else if (words[0] == "key" && Enum.TryParse(argument, out KeyCode key))
        Host.Press(key);
    else if (words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        Host.Run(seconds);
    else
    {
        Console.WriteLine("unknown: " + line.Trim());
        continue;
    }
    Host.Step(1f / 60f);
    Console.WriteLine(FirstMenuLevel.Report());
}

public static class FirstMenuLevel
{
    public static readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();
    public static FirstMenuScript menu;
    public static GameObject exitDialog, informationPanel;

    static Button NewButton(string name, GameObject parent)
    {
        GameObject buttonGameObject = new GameObject(name);
        buttonGameObject.transform.SetParent(parent?.transform);
        buttonGameObject.AddComponent<Image>();
        return buttons[name] = buttonGameObject.AddComponent<Button>();
    }

    public static FirstMenuScript Build()
    {
        buttons.Clear();
        new GameObject("ClickSound").AddComponent<AudioSource>().gameObject.AddComponent<AllLevelClickSound>();
        new GameObject("BackgroundSound").AddComponent<AllLevelBackgroundSoundScript>().menuBackgroundSoundClip = new AudioClip("MenuMusic");
        new GameObject("WakeLock").AddComponent<WakeLockScript>();

        GameObject exitPanel = new GameObject("ExitPanel");
        exitDialog = new GameObject("ExitDialog");
        exitDialog.transform.SetParent(exitPanel.transform);
        exitDialog.SetActive(false);
        ExitDialogScript exitDialogScript = exitPanel.AddComponent<ExitDialogScript>();
        exitDialogScript.yesButton = NewButton("Yes", exitDialog);
        exitDialogScript.noButton = NewButton("No", exitDialog);

        informationPanel = new GameObject("InformationPanel");
        informationPanel.SetActive(false);
        InformationLogoImageScript informationLogoImageScript = informationPanel.AddComponent<InformationLogoImageScript>();
        informationLogoImageScript.siteNameButton = NewButton("Site", informationPanel);
        informationLogoImageScript.touchGeterButton = NewButton("TouchElsewhere", informationPanel);

        menu = new GameObject("FirstMenu").AddComponent<FirstMenuScript>();
        menu.exitPanelGameObject = exitPanel;
        menu.informationPanelGameObject = informationPanel;
        menu.playButton = NewButton("Play", null);
        menu.puzzleLevelButton = NewButton("Puzzle", null);
        menu.characterInformationLevelButton = NewButton("Characters", null);
        menu.informationButton = NewButton("Info", null);
        menu.sfxSettingButton = NewButton("SFX", null);
        menu.backgroundMusicSettingButton = NewButton("Music", null);
        menu.exitButton = NewButton("Exit", null);
        menu.muteSFXButtonSpritePrefab = new Sprite("SFXMuted");
        menu.sfxButtonSpritePrefab = new Sprite("SFXOn");
        menu.muteBackgroundMusicButtonSpritePrefab = new Sprite("MusicMuted");
        menu.backgroundMusicButtonSpritePrefab = new Sprite("MusicOn");
        menu.clickAudioClip = new AudioClip("Click");
        return menu;
    }

    // One line of what a player would see.
    public static string Report()
    {
        List<string> showing = new List<string>();
        if (exitDialog && exitDialog.activeInHierarchy)
            showing.Add("exit dialog");
        if (informationPanel && informationPanel.activeInHierarchy)
            showing.Add("information panel");
        return "scene: " + SceneManager.GetActiveScene().name
            + " | showing: " + (showing.Count > 0 ? string.Join(", ", showing) : "nothing")
            + " | SFX: " + (PlayerPrefsManager.GetSFXIsMute() ? "muted" : "on")
            + " | music: " + (PlayerPrefsManager.GetBackgroundMuicIsMute() ? "muted" : "on")
            + (Host.quitCalled ? " | the game quit" : "")
            + (Host.openedURL != null ? " | opened " + Host.openedURL : "");
    }
}
