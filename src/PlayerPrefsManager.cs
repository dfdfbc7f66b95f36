/*
 * Static wrappers around Unity's PlayerPrefs for the selected world and level, star counts, mute
 * settings, puzzle parts, the level name to load, and shown-tutorial and information flags. Bools
 * are stored as 1 or 0 and read as true only when the value is exactly 1. Per-item keys are built
 * by appending numbers to a prefix, with "_" between world, level and part.
 */
using UnityEngine;

/// <summary>
/// This script conatins all of playerPrefs keys
/// </summary>
public class PlayerPrefsManager : MonoBehaviour
{
    private const string CUR_WORLD_SELECTED_IN_MENU_VLNAME = "curWorldSelectedInMenu";
    private const string CUR_LEVEL_SELECTED_IN_MENU_VLNAME = "curLevelSelectedInMenu";
    private const string LEVEL_STAR_IN_LEVEL_VLNAME = "levelStarInLevel";
    private const string SFX_IS_MUTE_VLNAME = "sfxIsMute";
    private const string BAKCGROUND_MUSIC_IS_MUTE_VLNAME = "backgroundMusicIsMute";
    private const string IS_PUZZLE_PART_CAHTCHED_VLNAME = "isPuzzlePartCatched";
    private const string NAME_OF_LEVEL_SHOULD_LOAD_VLNAME = "nameOflevelShould";
    private const string IS_TUTORIAL_DISPLAYED_VLNAME = "isTutorialDisplayed";
    private const string IS_INFORMATION_DISPLAYED_VLNAME = "isInformationDisplayed";

    public static void SetCurWorldSelectedInMenu(int levelNum)
    {
        PlayerPrefs.SetInt(CUR_WORLD_SELECTED_IN_MENU_VLNAME, levelNum);
    }

    public static int GetCurWorldSelectedInMenu()
    {
        // Defaults to 1 when nothing is saved, so a fresh save starts at world 1.
        return PlayerPrefs.GetInt(CUR_WORLD_SELECTED_IN_MENU_VLNAME, 1);
    }

    public static void SetLevelStartNumber(int worldNum, int levelNum, int star)
    {
        //Set level star number
        PlayerPrefs.SetInt(LEVEL_STAR_IN_LEVEL_VLNAME + worldNum + "_" + levelNum, star);
    }

    public static int GetLevelStartNumber(int worldNum, int levelNum)
    {
        // Returns -1 when no value was saved, which tells a never-saved level apart from one saved
        // with 0.
        return PlayerPrefs.GetInt(LEVEL_STAR_IN_LEVEL_VLNAME + worldNum + "_"  + levelNum, -1);
    }

    public static void SetCurLevelSelectedInMenu(int levelNum)
    {
        PlayerPrefs.SetInt(CUR_LEVEL_SELECTED_IN_MENU_VLNAME, levelNum);
    }

    public static int GetCurLevelSelectedInMenu()
    {
        // Defaults to 1 like the world.
        return PlayerPrefs.GetInt(CUR_LEVEL_SELECTED_IN_MENU_VLNAME, 1);
    }

    public static void SetSFXIsMute(bool isMute)
    {
        PlayerPrefs.SetInt(SFX_IS_MUTE_VLNAME, isMute ? 1 : 0);
    }

    public static bool GetSFXIsMute()
    {
        // The default of 0 means sound is on until the player mutes it.
        return PlayerPrefs.GetInt(SFX_IS_MUTE_VLNAME, 0) == 1;
    }

    public static void SetBackgroundMusicIsMute(bool isMute)
    {
        PlayerPrefs.SetInt(BAKCGROUND_MUSIC_IS_MUTE_VLNAME, isMute ? 1 : 0);
    }

    public static bool GetBackgroundMuicIsMute()
    {
        return PlayerPrefs.GetInt(BAKCGROUND_MUSIC_IS_MUTE_VLNAME, 0) == 1;
    }

    public static void SetIsPuzzlePartCatched(int world, int level, int partNumber, bool isCatched)
    {
        // Example: world 1, level 3, part 2 gives "isPuzzlePartCatched1_3_2".
        PlayerPrefs.SetInt(IS_PUZZLE_PART_CAHTCHED_VLNAME + world + "_" + level + "_" + partNumber, isCatched ? 1 : 0);
    }

    public static bool GetIsPuzzlePartCatched(int world, int level, int partNumber)
    {
        return PlayerPrefs.GetInt(IS_PUZZLE_PART_CAHTCHED_VLNAME + world + "_" + level + "_" + partNumber, 0) == 1;
    }

    public static void SetNameOfLevelShouldLoad(string name)
    {
        PlayerPrefs.SetString(NAME_OF_LEVEL_SHOULD_LOAD_VLNAME, name);
    }

    public static string GetNameOfLevelShouldLoad()
    {
        // Empty when nothing is saved.
        return PlayerPrefs.GetString(NAME_OF_LEVEL_SHOULD_LOAD_VLNAME, string.Empty);
    }

    public static void SetIsTutorialDisplayed(int id, bool isDisplayed)
    {
        // No separator is used: id 4 gives "isTutorialDisplayed4".
        PlayerPrefs.SetInt(IS_TUTORIAL_DISPLAYED_VLNAME + id , isDisplayed ? 1 : 0);
    }

    public static bool GetIsTutorialDisplayed(int id)
    {
        return PlayerPrefs.GetInt(IS_TUTORIAL_DISPLAYED_VLNAME + id, 0) == 1 ? true : false;
    }

    public static void SetInformationDisplayed(int infomraitonNumber, bool displayed)
    {
        PlayerPrefs.SetInt(IS_INFORMATION_DISPLAYED_VLNAME + infomraitonNumber, displayed ? 1 : 0);
    }

    public static bool GetEnemyInformationDisplayed(int informationNumber)
    {
        // Reads the same key that SetInformationDisplayed writes.
        return PlayerPrefs.GetInt(IS_INFORMATION_DISPLAYED_VLNAME + informationNumber, 0) == 1 ? true : false;
    }
}
