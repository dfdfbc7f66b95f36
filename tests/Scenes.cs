// The host's part in the tests: creates a scene's objects with the real scripts, as the scene would have them.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test instance starts from a freshly reset host scene with the game's shared static state
/// cleared, since statics outlive a single test and tests run one at a time.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest(string sceneName = "FirstMenuLevel")
    {
        Host.Reset(sceneName);
        // A fixed seed makes random spawns and picks repeat from run to run.
        UnityEngine.Random.InitState(0);
        GameManagerScript.gameIsPause = false;
        GameManagerScript.targetGameObject = null;
        GameManagerScript.isInIranTimeZone = false;
        IceMagicEffectScript.magicStarted = false;
    }

    // An object with the script (after the components named), its unset public references filled with plain placeholders.
    public static T Make<T>(string name = null, params Type[] components) where T : Component
    {
        // Extra components are added first so the script's Awake, run inside AddComponent, can
        // already find them. Fill runs afterwards, so references the script sets itself are kept.
        GameObject gameObject = new GameObject(name ?? typeof(T).Name);
        foreach (Type component in components)
            gameObject.AddComponent(component);
        T script = gameObject.AddComponent<T>();
        Fill(script);
        return script;
    }

    public static object Fill(object target)
    {
        // Only null references and empty arrays are replaced; value-type fields and anything
        // already set stay as they are.
        foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            if (field.GetValue(target) == null || field.GetValue(target) is Array { Length: 0 })
                field.SetValue(target, Placeholder(field.FieldType, field.Name));
        return target;
    }

    static object Placeholder(Type type, string name)
    {
        // Names containing Prefab become host prefabs; other objects start inactive, so a test can
        // see a script switch them on.
        if (type == typeof(GameObject))
            return name.Contains("Prefab") ? Host.Prefab(name) : Hidden(new GameObject(name));
        if (type == typeof(Sprite))
            return new Sprite(name);
        if (type == typeof(AudioClip))
            return new AudioClip(name);
        if (type == typeof(Button))
            return NewButton(name);
        if (typeof(Transform).IsAssignableFrom(type))
            return new GameObject(name).transform;
        // Only engine components get a fresh object; a field typed as a game script falls through
        // and stays null.
        if (typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(Component).Assembly)
            return new GameObject(name).AddComponent(type);
        if (type.IsArray)
        {
            // Arrays get 14 placeholders named after the field plus an index, for example
            // levelButtons0 to levelButtons13. Tests cut them with Take where fewer are wanted.
            Array array = Array.CreateInstance(type.GetElementType(), 14);
            for (int i = 0; i < array.Length; i++)
                array.SetValue(Placeholder(type.GetElementType(), name + i), i);
            return array;
        }
        // Nested classes are created and their own public fields filled the same way; strings take
        // the field name, and anything else is null.
        if (type.IsNested && type.IsClass)
            return Fill(Activator.CreateInstance(type));
        return type == typeof(string) ? name : null;
    }

    public static GameObject Hidden(GameObject gameObject)
    {
        gameObject.SetActive(false);
        return gameObject;
    }

    public static Button NewButton(string name, Transform parent = null)
    {
        GameObject buttonGameObject = new GameObject(name);
        buttonGameObject.transform.SetParent(parent);
        buttonGameObject.AddComponent<Image>();
        buttonGameObject.AddComponent<Animator>();
        // The button's own AudioSource lets tests check its click sound with isPlaying.
        buttonGameObject.AddComponent<AudioSource>();
        return buttonGameObject.AddComponent<Button>();
    }

    public static GameObject WithChild(string name, params Type[] childComponents)
    {
        GameObject parent = new GameObject(name), child = new GameObject(name + "Child");
        child.transform.SetParent(parent.transform);
        foreach (Type component in childComponents)
            child.AddComponent(component);
        return parent;
    }

    // The click sound and the background music, which the game carries over from the main menu.
    public static AllLevelClickSound KeptSounds()
    {
        AllLevelClickSound clickSound = Make<AllLevelClickSound>("ClickSound", typeof(AudioSource));
        // Later scripts reach the click sound through this static, so it is set before any of them
        // start.
        FirstMenuScript.allLeveClickSoundScript = clickSound;
        Make<AllLevelBackgroundSoundScript>("BackgroundSound");
        return clickSound;
    }

    // The score dialog and the yes-or-no question, with their buttons on their panels.
    public static (ScoreDialogScript, YesOrNoDialogManagerScript) Dialogs()
    {
        ScoreDialogScript dialog = Make<ScoreDialogScript>("ScoreDialog", typeof(AudioSource), typeof(AudioSource), typeof(AudioSource));
        // The panel starts inactive and the four buttons are moved onto it, so showing or hiding
        // the panel carries them along; the question dialog's buttons are parented the same way.
        dialog.innerPanelGameObject = WithChild("ScoreDialogPanel", typeof(Image));
        dialog.innerPanelGameObject.SetActive(false);
        foreach (Button button in new[] { dialog.nextButton, dialog.retryButton, dialog.menuButton, dialog.closeDialogButton })
            button.transform.SetParent(dialog.innerPanelGameObject.transform);
        dialog.closeDialogButton.name = "CloseButton";
        YesOrNoDialogManagerScript question = Make<YesOrNoDialogManagerScript>("YesOrNoDialog");
        question.yesButton.transform.SetParent(question.innerPanelGameObject.transform);
        question.noButton.transform.SetParent(question.innerPanelGameObject.transform);
        return (dialog, question);
    }

    /// <summary>
    /// One frame at 60 fps, about 0.0167 s of game time.
    /// </summary>
    public static void Frame() => Host.Step(1f / 60f);

    /// <summary>
    /// The copy appears at (x, y) with no rotation.
    /// </summary>
    public static T Copy<T>(T prefab, float x = 0f, float y = 0f) where T : UnityEngine.Object =>
        UnityEngine.Object.Instantiate(prefab, new Vector3(x, y), Quaternion.identity);
}
