/*
 * Keeps one persistent music player alive across scene loads and, every frame, picks the looping
 * background clip from the active scene name and, in other scenes, from the world number stored in
 * PlayerPrefsManager. A set of flags records which clip was last started, so Play is called only
 * when that choice changes; clearing the flags makes the next unmuted frame start the right clip
 * again. Volume follows the mute setting and GameManagerScript.gameIsPause, and in some cases
 * fades out on the loading screen. The scene seen on the previous frame is tracked to know where
 * the loading screen came from. PlayWinBackgroundSound is called from outside to play the win clip
 * once.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AllLevelBackgroundSoundScript : MonoBehaviour
{
    /// <summary>
    /// Clips assigned in the Inspector; Update binds each to a group of scenes or a world number,
    /// and winBackgroundSoundClip is used only by PlayWinBackgroundSound.
    /// </summary>
    public AudioClip menuBackgroundSoundClip;
    public AudioClip world1BackgroundSoundClip;
    public AudioClip world2BackgroundSoundClip;
    public AudioClip world3BackgroundSoundClip;
    public AudioClip world4BackgroundSoundClip;
    public AudioClip world5BackgroundSoundClip;
    public AudioClip puzzleLevelBackgroundSoundClip;
    public AudioClip lastLevelBackgroundSoundClip;
    public AudioClip winBackgroundSoundClip;

    /// <summary>
    /// Filled in Start; the RequireComponent attribute above guarantees the AudioSource exists on
    /// this object.
    /// </summary>
    private AudioSource audioSourceComponent;

    /// <summary>
    /// Each clip-starting branch sets its own flag and clears most of the others, so while a flag
    /// stays true Update leaves the playing clip alone instead of restarting it every frame.
    /// </summary>
    private bool menuBackgroundSoundSeted;
    private bool world1BackgroundSoundSeted;
    private bool world2BackgroundSoundSeted;
    private bool world3BackgroundSoundSeted;
    private bool world4BackgroundSoundSeted;
    private bool world5BackgroundSoundSeted;
    private bool lastLevelBackgroundSoundSeted;
    private bool puzzleLevelBackgroundSoundSeted;
    private bool loadingLevelBackgroundSoundSeted;
    /// <summary>
    /// Scene that was active before the current one; read only by the LoadingLevel branch to decide
    /// whether to fade out.
    /// </summary>
    private string lastLevelName = "FirstMenuLevel";
    /// <summary>
    /// Scene name seen on the previous frame; comparing it with the current name at the end of
    /// Update detects a scene change.
    /// </summary>
    private string tempLastLevelName = string.Empty;

    // Use this for initialization
    void Start()
    {
        // The search includes this object, so a count above one means a player already exists and
        // this copy must go.
        if (FindObjectsOfType<AllLevelBackgroundSoundScript>().Length > 1)
        {
            // Destroy takes effect only at the end of the frame, and Update would otherwise run
            // first with audioSourceComponent still null.
            enabled = false;
            Destroy(gameObject);
            return;
        }

        // Keeps the player, and so the music, across scene loads.
        DontDestroyOnLoad(gameObject);
        audioSourceComponent = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // The volume check makes this run once when muting starts rather than every muted frame;
        // while muted, no clip is chosen at all.
        if (PlayerPrefsManager.GetBackgroundMuicIsMute() && audioSourceComponent.volume > 0f)
        {
            audioSourceComponent.loop = true;
            // Clearing all flags makes the first unmuted frame restart the clip for the current
            // scene at volume 0.8.
            menuBackgroundSoundSeted = false;
            world1BackgroundSoundSeted = false;
            world2BackgroundSoundSeted = false;
            world3BackgroundSoundSeted = false;
            world4BackgroundSoundSeted = false;
            world5BackgroundSoundSeted = false;
            puzzleLevelBackgroundSoundSeted = false;
            lastLevelBackgroundSoundSeted = false;
            // The clip keeps playing, only silenced.
            audioSourceComponent.volume = 0f;
        }
        else if (!PlayerPrefsManager.GetBackgroundMuicIsMute())
        {
            // Paused play drops to 0.2 and unpaused play goes back to 0.8, except in LoadingLevel,
            // where resetting to 0.8 would undo the fade below.
            if (GameManagerScript.gameIsPause && audioSourceComponent.volume != 0.2f)
                audioSourceComponent.volume = 0.2f;
            else if (!GameManagerScript.gameIsPause && audioSourceComponent.volume != 0.8f && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "LoadingLevel")
                audioSourceComponent.volume = 0.8f;

            // These four scenes share one flag, so moving between them keeps the menu clip playing
            // without a restart.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "FirstMenuLevel"
                || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "WorldSelectLevel"
                || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "LevelSelectLevel"
                || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "PuzzleLevel")
            {
                if (!menuBackgroundSoundSeted)
                {
                    audioSourceComponent.loop = true;
                    menuBackgroundSoundSeted = true;
                    world1BackgroundSoundSeted = false;
                    world2BackgroundSoundSeted = false;
                    world3BackgroundSoundSeted = false;
                    world4BackgroundSoundSeted = false;
                    world5BackgroundSoundSeted = false;
                    puzzleLevelBackgroundSoundSeted = false;
                    lastLevelBackgroundSoundSeted = false;
                    // Restores full level in case a loading fade or the pause level left it lower.
                    audioSourceComponent.volume = 0.8f;
                    audioSourceComponent.clip = menuBackgroundSoundClip;
                    audioSourceComponent.Play();
                }
            }
            else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "InformationLevel")
            {
                // InformationLevel plays the puzzle clip and is tracked by the puzzle flag.
                if (!puzzleLevelBackgroundSoundSeted)
                {
                    audioSourceComponent.loop = true;
                    menuBackgroundSoundSeted = false;
                    world1BackgroundSoundSeted = false;
                    world2BackgroundSoundSeted = false;
                    world3BackgroundSoundSeted = false;
                    world4BackgroundSoundSeted = false;
                    world5BackgroundSoundSeted = false;
                    puzzleLevelBackgroundSoundSeted = true;
                    lastLevelBackgroundSoundSeted = false;
                    // Stops the previous clip before the swap so the new one starts from its
                    // beginning.
                    audioSourceComponent.Stop();
                    audioSourceComponent.clip = puzzleLevelBackgroundSoundClip;
                    audioSourceComponent.volume = 0.8f;
                    audioSourceComponent.Play();
                }
            }
            else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "LastLevel")
            {
                // LastLevel has its own clip and flag; leaving it for a menu or the information
                // scene clears that flag.
                if (!lastLevelBackgroundSoundSeted)
                {
                    audioSourceComponent.loop = true;
                    lastLevelBackgroundSoundSeted = true;
                    menuBackgroundSoundSeted = false;
                    world1BackgroundSoundSeted = false;
                    world2BackgroundSoundSeted = false;
                    world3BackgroundSoundSeted = false;
                    world4BackgroundSoundSeted = false;
                    world5BackgroundSoundSeted = false;
                    puzzleLevelBackgroundSoundSeted = false;
                    audioSourceComponent.Stop();
                    audioSourceComponent.clip = lastLevelBackgroundSoundClip;
                    audioSourceComponent.volume = 0.8f;
                    audioSourceComponent.Play();
                }
            }
            else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "LoadingLevel")
            {
                // Fades only when arriving from LevelSelectLevel or heading to InformationLevel;
                // otherwise the current clip keeps playing through loading. The rate is half a
                // unit per second, so from 0.8 the music is silent after about 1.6 s.
                // lastLevelName is refreshed only at the end of Update, so on the first loading
                // frame this check still sees the previous value.
                if (lastLevelName == "LevelSelectLevel" || PlayerPrefsManager.GetNameOfLevelShouldLoad() == "InformationLevel")
                {
                    if (audioSourceComponent.volume > 0f)
                        audioSourceComponent.volume -= (Time.deltaTime / 2);
                }
            }
            else if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "VideoLevel-End")
            {
                // Ends the music by removing the persistent player; a copy placed in a later scene
                // would then find no duplicate and take over.
                Destroy(gameObject);
            }
            else
            {
                // Any scene not named above is treated as a level of the world chosen in the menu;
                // a number outside 1 to 5 leaves the current clip unchanged.
                switch (PlayerPrefsManager.GetCurWorldSelectedInMenu())
                {
                    case 1:
                        if (!world1BackgroundSoundSeted)
                        {
                            // Each world case repeats the same steps with its own flag and clip.
                            audioSourceComponent.loop = true;
                            menuBackgroundSoundSeted = false;
                            world1BackgroundSoundSeted = true;
                            world2BackgroundSoundSeted = false;
                            world3BackgroundSoundSeted = false;
                            world4BackgroundSoundSeted = false;
                            world5BackgroundSoundSeted = false;
                            puzzleLevelBackgroundSoundSeted = false;
                            audioSourceComponent.Stop();
                            audioSourceComponent.clip = world1BackgroundSoundClip;
                            audioSourceComponent.volume = 0.8f;
                            audioSourceComponent.Play();
                        }
                        break;
                    case 2:
                        if (!world2BackgroundSoundSeted)
                        {
                            audioSourceComponent.loop = true;
                            menuBackgroundSoundSeted = false;
                            world1BackgroundSoundSeted = false;
                            world2BackgroundSoundSeted = true;
                            world3BackgroundSoundSeted = false;
                            world4BackgroundSoundSeted = false;
                            world5BackgroundSoundSeted = false;
                            puzzleLevelBackgroundSoundSeted = false;
                            audioSourceComponent.Stop();
                            audioSourceComponent.clip = world2BackgroundSoundClip;
                            audioSourceComponent.volume = 0.8f;
                            audioSourceComponent.Play();
                        }
                        break;
                    case 3:
                        if (!world3BackgroundSoundSeted)
                        {
                            audioSourceComponent.loop = true;
                            menuBackgroundSoundSeted = false;
                            world1BackgroundSoundSeted = false;
                            world2BackgroundSoundSeted = false;
                            world3BackgroundSoundSeted = true;
                            world4BackgroundSoundSeted = false;
                            world5BackgroundSoundSeted = false;
                            puzzleLevelBackgroundSoundSeted = false;
                            audioSourceComponent.Stop();
                            audioSourceComponent.clip = world3BackgroundSoundClip;
                            audioSourceComponent.volume = 0.8f;
                            audioSourceComponent.Play();
                        }
                        break;
                    case 4:
                        if (!world4BackgroundSoundSeted)
                        {
                            audioSourceComponent.loop = true;
                            menuBackgroundSoundSeted = false;
                            world1BackgroundSoundSeted = false;
                            world2BackgroundSoundSeted = false;
                            world3BackgroundSoundSeted = false;
                            world4BackgroundSoundSeted = true;
                            world5BackgroundSoundSeted = false;
                            puzzleLevelBackgroundSoundSeted = false;
                            audioSourceComponent.Stop();
                            audioSourceComponent.clip = world4BackgroundSoundClip;
                            audioSourceComponent.volume = 0.8f;
                            audioSourceComponent.Play();
                        }
                        break;
                    case 5:
                        if (!world5BackgroundSoundSeted)
                        {
                            audioSourceComponent.loop = true;
                            menuBackgroundSoundSeted = false;
                            world1BackgroundSoundSeted = false;
                            world2BackgroundSoundSeted = false;
                            world3BackgroundSoundSeted = false;
                            world4BackgroundSoundSeted = false;
                            world5BackgroundSoundSeted = true;
                            puzzleLevelBackgroundSoundSeted = false;
                            audioSourceComponent.Stop();
                            audioSourceComponent.clip = world5BackgroundSoundClip;
                            audioSourceComponent.volume = 0.8f;
                            audioSourceComponent.Play();
                        }
                        break;
                }
            }
        }

        // Example: on the first frame of LoadingLevel after LevelSelectLevel, tempLastLevelName is
        // still "LevelSelectLevel", so lastLevelName takes that value and keeps it until the next
        // scene change.
        if (tempLastLevelName != UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
            lastLevelName = tempLastLevelName;

        tempLastLevelName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    }

    //Functions
    public void PlayWinBackgroundSound()
    {
        // Loop is turned off so the win clip plays once. The flags are left as they are, so Update
        // does not replace this clip while the current scene's flag stays set; a scene change or
        // muting brings the looping music back.
        audioSourceComponent.Stop();
        audioSourceComponent.loop = false;
        audioSourceComponent.clip = winBackgroundSoundClip;
        audioSourceComponent.Play();
    }
}
