/*
 * Tracks which single magic is active, charges each magic's meter and spends coins when a magic
 * starts. Update raises each meter from 0 toward 1 at 1 / reloadTime per second and plays that
 * magic's ready sound once when it fills, if its button is showing and SFX is not muted.
 * SetActiveCurMagic flags one entry in isInMaginc, takes the cost from the ScoreManagerScript,
 * empties that meter and schedules a return to Noting after the reload time. GetActiveCurMagic
 * reads the flagged entry back, and CheckHasScoreForMagic only compares coins without spending
 * them. SetCanSetMagic freezes all changes, including the scheduled return to Noting.
 */
using UnityEngine;

/// <summary>
/// This is a control center between magic. All magic inforamtion will come to here and start magic will call here.
/// </summary>
public class MagicSystem : MonoBehaviour
{
    //Enums
    public enum MagicsEnum
    {
        /// <summary>
        /// The numeric values are used as indexes into isInMaginc, and GetActiveCurMagic maps
        /// position i back to a value, so they must stay contiguous from 0.
        /// </summary>
        Noting = 0,
        Bubble = 1,
        Ice = 2,
        TimeBomb = 3,
        JetPack = 4,
        Electric = 5,
        Tornado = 6,
    }

    //Scripts
    public ScoreManagerScript scoreManager;

    //Public variables
    public int electricMagicWantScore;
    /// <summary>
    /// In seconds, this sets both how long the meter takes to fill and how long the magic stays
    /// active.
    /// </summary>
    public float electricMagicReloadTime = 5;
    public int iceMagicWantScore;
    public float iceMagicReloadTime = 5;
    public int tornadoMagicWantScore;
    public float tornadoMagicReloadTime = 5;
    public int jetPackMagicWantScore;
    public float jetPackMagicReloadTime = 5;
    public int bubbleMagicWantScore;
    public float bubbleMagicReloadTime = 5;
    /// <summary>
    /// Charge meters run from 0 to 1. They start at 0, so every magic charges at scene start, and a
    /// meter can end slightly above 1 because charging stops only after the value passes it.
    /// </summary>
    [HideInInspector]public float curElectricMagicReloadAmount;
    [HideInInspector]public float curIceMagicReloadAmount;
    [HideInInspector] public float curTornadoMagicReloadAmount;
    [HideInInspector] public float curJetPackMagicReloadAmount;
    [HideInInspector] public float curBubbleMagicReloadAmount;

    private bool canSetMagic = true;
    /// <summary>
    /// One flag per enum value; the size 7 must match the enum's count.
    /// </summary>
    private bool[] isInMaginc = new bool[7];

    //Object in unity
    private bool inTimeBombMagic;

    //Audio source components
    private AudioSource[] audioSourceComponents;

    /// <summary>
    /// Index order is Electric, Ice, Tornado, JetPack, Bubble, which must match the order of the
    /// AudioSource components on this object.
    /// </summary>
    private bool[] powerChargeSoundPlayed = new bool[5];

    /// <summary>
    /// Start
    /// </summary>
    private void Start()
    {
        //Init audio source componnets
        audioSourceComponents = GetComponents<AudioSource>();
    }

    /// <summary>
    /// Update
    /// </summary>
    private void Update()
    {
        //Check reload amount for magic 
        if (curElectricMagicReloadAmount < 1)
        {
            // Example: with a reload time of 5 and 60 fps, each frame adds about 0.0033, so the
            // meter fills in about 5 seconds. Clearing the flag while charging lets the ready
            // sound play again the next time it fills.
            curElectricMagicReloadAmount += Time.deltaTime / electricMagicReloadTime;
            powerChargeSoundPlayed[0] = false;
        }
        else if (!powerChargeSoundPlayed[0])
        {
            if (GameManagerScript.uiManager.electricMagicButton.gameObject.activeSelf && !PlayerPrefsManager.GetSFXIsMute())
            {
                audioSourceComponents[0].Play();
            }
                
            // The flag is set even when the sound was skipped, so the ready sound plays at most
            // once per charge.
            powerChargeSoundPlayed[0] = true;

        }
        if (curIceMagicReloadAmount < 1)
        {
            curIceMagicReloadAmount += Time.deltaTime / iceMagicReloadTime;
            powerChargeSoundPlayed[1] = false;
        }
        else if (!powerChargeSoundPlayed[1])
        {
            if (GameManagerScript.uiManager.iceMagicButton.gameObject.activeSelf && !PlayerPrefsManager.GetSFXIsMute())
            {
                audioSourceComponents[1].Play();
            }
                
            powerChargeSoundPlayed[1] = true;
        }

        if (curTornadoMagicReloadAmount < 1)
        {
            curTornadoMagicReloadAmount += Time.deltaTime / tornadoMagicReloadTime;
            powerChargeSoundPlayed[2] = false;
        }
        else if (!powerChargeSoundPlayed[2])
        {
            if (GameManagerScript.uiManager.tornadoMagicButton.gameObject.activeSelf && !PlayerPrefsManager.GetSFXIsMute())
            {
                audioSourceComponents[2].Play();
            }
                
            powerChargeSoundPlayed[2] = true;
        }

        if (curJetPackMagicReloadAmount < 1)
        {
            curJetPackMagicReloadAmount += Time.deltaTime / jetPackMagicReloadTime;
            powerChargeSoundPlayed[3] = false;
        }
        else if (!powerChargeSoundPlayed[3])
        {
            if (GameManagerScript.uiManager.jetPackMagicButton.gameObject.activeSelf && !PlayerPrefsManager.GetSFXIsMute())
            {
                audioSourceComponents[3].Play();
            }
                
            powerChargeSoundPlayed[3] = true;
        }

        if (curBubbleMagicReloadAmount < 1)
        {
            curBubbleMagicReloadAmount += Time.deltaTime / bubbleMagicReloadTime;
            powerChargeSoundPlayed[4] = false;
        }
        else if(GameManagerScript.uiManager.multiShootMagicButton.gameObject.activeSelf && !powerChargeSoundPlayed[4])
        {
            if (!PlayerPrefsManager.GetSFXIsMute())
            {
                audioSourceComponents[4].Play();
            }
                
            powerChargeSoundPlayed[4] = true;
        }
    }

    public MagicsEnum GetActiveCurMagic()
    {
        // Returns the first flagged entry. After a reset, Noting at index 0 is the flagged one.
        for (int i = 0; i < System.Enum.GetValues(typeof(MagicsEnum)).Length; i++)
        {
            if (isInMaginc[i])
            {
                return (MagicsEnum)System.Enum.GetValues(typeof(MagicsEnum)).GetValue(i);
            }
        }

        return MagicsEnum.Noting;
        
    }

    /// <summary>
    /// Set active cur magic
    /// </summary>
    /// <param name="activeCurMagic"></param>
    public void SetActiveCurMagic(MagicsEnum activeCurMagic)
    {
        // While blocked, the whole call is ignored, including the timed reset to Noting, so the
        // current magic stays flagged.
        if (canSetMagic)
        {
            CancelInvoke();

            //Set every magic in false
            for (int i = 0; i < System.Enum.GetValues(typeof(MagicsEnum)).Length; i++)
            {
                // The other flags are cleared first, so at most one magic is active.
                if (i != (int)activeCurMagic)
                {
                    isInMaginc[i] = false;
                }
            }

            //Set true
            isInMaginc[(int)activeCurMagic] = true;

            //Set need things about magic
            switch (activeCurMagic)
            {
                // Noting and TimeBomb have no case: only the flag changes, with no cost, timer or
                // meter reset.
                case MagicsEnum.Electric:

                    //Remove need score to do magic from score 
                    scoreManager.AddCoin(-electricMagicWantScore);

                    //Set in magic in false after reload time
                    Invoke("SetActiveCurMagicToNoting", electricMagicReloadTime);

                    // Emptying the meter restarts charging from the next Update.
                    curElectricMagicReloadAmount = 0;
                    break;

                case MagicSystem.MagicsEnum.Ice:
                    //Remove need score to do magic from score 
                    scoreManager.AddCoin(-iceMagicWantScore);

                    //Set in magic in false after reload time
                    Invoke("SetActiveCurMagicToNoting", iceMagicReloadTime);

                    curIceMagicReloadAmount = 0;

                    break;

                case MagicsEnum.Tornado:
                    //Remove need score to do magic from score 
                    scoreManager.AddCoin(-tornadoMagicWantScore);

                    //Set in magic in false after reload time
                    Invoke("SetActiveCurMagicToNoting", tornadoMagicReloadTime);

                    curTornadoMagicReloadAmount = 0;
                    break;

                case MagicSystem.MagicsEnum.JetPack:
                    //Remove need score to do magic from score 
                    scoreManager.AddCoin(-jetPackMagicWantScore);

                    //Set in magic in false after reload time
                    Invoke("SetActiveCurMagicToNoting", jetPackMagicReloadTime);

                    curJetPackMagicReloadAmount = 0;
                    break;

                case MagicsEnum.Bubble:

                    //Remove need score to do magic from score 
                    scoreManager.AddCoin(-bubbleMagicWantScore);

                    //Set in magic in false after reload time
                    Invoke("SetActiveCurMagicToNoting", bubbleMagicReloadTime);

                    curBubbleMagicReloadAmount = 0;

                    break;
            }
        }
        
    }

    /// <summary>
    /// Returns false for Noting and TimeBomb. Equal coins count as enough: with 10 coins and a cost
    /// of 10, the result is true.
    /// </summary>
    public bool CheckHasScoreForMagic(MagicsEnum magic)
    {
        switch (magic)
        {
            case MagicsEnum.Electric:
                return scoreManager.GetCurrentCoin() >= electricMagicWantScore;

            case MagicsEnum.Ice:
                return scoreManager.GetCurrentCoin() >= iceMagicWantScore;

            case MagicsEnum.Tornado:
                return scoreManager.GetCurrentCoin() >= tornadoMagicWantScore;

            case MagicsEnum.JetPack:
                return scoreManager.GetCurrentCoin() >= jetPackMagicWantScore;

            case MagicsEnum.Bubble:
                return scoreManager.GetCurrentCoin() >= bubbleMagicWantScore;
        }
        return false;
    }

    /// <summary>
    /// Set in magic in false
    /// </summary>
    private void SetActiveCurMagicToNoting()
    {
        // Goes through the normal path, so the Noting case clears every other flag and costs
        // nothing.
        SetActiveCurMagic(MagicsEnum.Noting);
    }

    public void SetCanSetMagic(bool canSetMagic)
    {
        this.canSetMagic = canSetMagic;
    }
}
