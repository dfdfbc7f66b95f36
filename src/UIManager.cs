/*
 * Drives the in-level HUD for magic selection and pausing. Start finds the magic buttons, their
 * background images and the pause, jump and obelisk objects by scene name. It then wires click
 * listeners and lays out the magic bar for the world and level read from PlayerPrefsManager. Each
 * frame, Update copies the reload amounts from GameManagerScript.magicSystem into the button
 * fills, and it enables and animates only the buttons whose magic has both score and a full
 * reload. A magic click, if the game isn't paused and canSelectMagics is true, activates that
 * magic, shows its icon on the selected-magic display, triggers a scale animation and may play a
 * sound. Update reads the button fields that Start fills, so Start must have completed first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Class <c>UIManager</c> Responsible for manage the user control of all the UI trough the scripting. Things like press magics buttons,
/// pauses the game and so on, inclueded in structure of the level mode.
/// </summary>
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Name of the Animator bool parameter that CheckActiveMagicButton writes on every magic
    /// button's animator; each of those animator controllers needs a bool parameter with exactly
    /// this name.
    /// </summary>
    private const string IS_ACTIVE_VLNAME = "isActive";

    /// <summary>
    /// Start never looks this up, so it must be assigned in the inspector;
    /// OnClickOnMagicIconListener replaces its sprite and fires the Animator trigger on its
    /// GameObject.
    /// </summary>
    public SpriteRenderer magicSelectDisplayerSpriteRenderer;   //Sprite renderer of the displayer of the selected magic.
    /// <summary>
    /// This field and the other hidden buttons are public, but Start overwrites each of them with a
    /// name lookup, so any value set elsewhere before Start is replaced.
    /// </summary>
    [HideInInspector]
    public Button pauseButton;      //Pause button of the main hud.
    [HideInInspector]
    public GameObject mainHUDCanvasGameObject;      //Vollection game object in the editor of the main HUD.
    [HideInInspector]
    public Button electricMagicButton;              //Electric magic button.
    [HideInInspector]
    public Button iceMagicButton;                   //Ice magic button.
    [HideInInspector]
    public Button tornadoMagicButton;               //Tornado magic button.
    [HideInInspector]
    public Button jetPackMagicButton;               //Jet pack magic button.
    [HideInInspector]
    public Button multiShootMagicButton;            //Multi shoot magic button.

    /// <summary>
    /// Public, yet Start reassigns it by name, and the result can be null; SetMagicState therefore
    /// checks it for null before every SetActive call.
    /// </summary>
    public GameObject jumpButtonGameObject;
    public GameObject magicPanelGameObject;    //Magic panel in the HUD.
    /// <summary>
    /// Looked up in Start while still active and then hidden as the last step of Start.
    /// </summary>
    public GameObject obeliskBloodBarPanelGameObject;

    //Magic buttons background button game objects.
    private GameObject electricMagicButtonBackgroundImageGameObject;
    /// <summary>
    /// Each background object is shown, hidden and moved together with its button in SetMagicState,
    /// always to the same anchored position, so it sits behind that button.
    /// </summary>
    private GameObject iceMagicButtonBackgroundImageGameObject;
    private GameObject tornadoMagicButtonBackgroundImageGameObject;
    private GameObject jetPackMagicButtonBackgroundImageGameObject;
    private GameObject multiShootMagicButtonMagicButtonBackgroundImageGameObject;
    /// <summary>
    /// SetMagicState resizes this object's RectTransform to fit however many magic buttons are
    /// visible; case 0 hides it without resizing it.
    /// </summary>
    private GameObject magicBackgroundImageGameObject;                          //Image behind the magic buttons.

    /// <summary>
    /// Taken from the same GameObject as this component; a successful magic click plays it unless
    /// SFX is muted, and clicking with no AudioSource here would throw on the null reference.
    /// </summary>
    private AudioSource audioSourceComponent;   //Audio source of the UI manager.

    /// <summary>
    /// Starts true and changes only through SetCanSelectMagics; it gates clicks in
    /// OnClickOnMagicIconListener but plays no part in the interactable state that
    /// CheckActiveMagicButton sets.
    /// </summary>
    private bool canSelectMagics = true;        //True if the player can select magics, false otherwise.

    /// <summary>
    /// Method <c>Start</c>
    /// 
    /// Corresponds to the Start of the <c>MonoBehaviour</c> class. Initialize all the components and add all the listeners to all the buttons
    /// properly.
    /// </summary>
    void Start()
    {
        // GameObject.Find returns only active objects and null otherwise, so every object named
        // here must be active when Start runs; calling GetComponent on a null result throws, which
        // stops the rest of Start, including the listener wiring and the layout.
        electricMagicButton = GameObject.Find("ElectricMagicButton").GetComponent<Button>();
        iceMagicButton = GameObject.Find("IceMagicButton").GetComponent<Button>();
        tornadoMagicButton = GameObject.Find("TornadoMagicButton").GetComponent<Button>();
        jetPackMagicButton = GameObject.Find("JetPackMagicButton").GetComponent<Button>();
        // The multi shoot button is the scene object with Bubble in its name, and it is linked
        // below to MagicsEnum.Bubble and, in Update, to curBubbleMagicReloadAmount.
        multiShootMagicButton = GameObject.Find("BubbleShootMagicButton").GetComponent<Button>();

        electricMagicButtonBackgroundImageGameObject = GameObject.Find("ElectricMagicButtonBackgroundButton");
        iceMagicButtonBackgroundImageGameObject = GameObject.Find("IceMagicButtonBackgroundButton");
        tornadoMagicButtonBackgroundImageGameObject = GameObject.Find("TornadoMagicButtonBackgroundButton");
        jetPackMagicButtonBackgroundImageGameObject = GameObject.Find("JetPackMagicButtonBackgroundButton");
        multiShootMagicButtonMagicButtonBackgroundImageGameObject = GameObject.Find("BubbleMagicButtonBackgroundButton");

        magicBackgroundImageGameObject = GameObject.Find("MagicButtonsBackground");

        // The pause button and the panels are found here, before SetMagicState or the last line of
        // Start hide anything, because Find cannot reach objects that are already inactive.
        pauseButton = GameObject.Find("PauseButton").GetComponent<Button>();
        jumpButtonGameObject = GameObject.Find("JumpJoystickButton");
        magicPanelGameObject = GameObject.Find("MagicPanel");
        obeliskBloodBarPanelGameObject = GameObject.Find("ObeliskBloodBarPanel");

        audioSourceComponent = GetComponent<AudioSource>();

        // Each lambda passes a fixed enum value, so one listener method serves all five magic
        // buttons and decides what to do from that argument.
        electricMagicButton.onClick.AddListener(() => OnClickOnMagicIconListener(MagicSystem.MagicsEnum.Electric));
        iceMagicButton.onClick.AddListener(() => OnClickOnMagicIconListener(MagicSystem.MagicsEnum.Ice));
        tornadoMagicButton.onClick.AddListener(() => OnClickOnMagicIconListener(MagicSystem.MagicsEnum.Tornado));
        jetPackMagicButton.onClick.AddListener(() => OnClickOnMagicIconListener(MagicSystem.MagicsEnum.JetPack));
        multiShootMagicButton.onClick.AddListener(() => OnClickOnMagicIconListener(MagicSystem.MagicsEnum.Bubble));
        // Every press plays the shared click sound, but the pause dialog opens only while
        // GameManagerScript.gameIsPause is false, so pressing again while paused does nothing
        // beyond the sound.
        pauseButton.onClick.AddListener(delegate {
            FirstMenuScript.allLeveClickSoundScript.Play(); if (!GameManagerScript.gameIsPause)
            {
                GameManagerScript.scoreDialogScript.ShowPauseDialogAndPauseGame(true, false);
            }
        });

        // Found by tag rather than by name; FindGameObjectWithTag throws if the tag is not defined
        // in the project.
        mainHUDCanvasGameObject = GameObject.FindGameObjectWithTag("MainHUDCanvas");

        // Maps the stored world and level to a layout state for SetMagicState, for example world 3
        // level 2 gives state 3, which shows electric and ice at x -11.07 and 11.07. A world or
        // level value not listed here calls nothing, so the magic bar keeps the layout the scene
        // was saved with.
        switch (PlayerPrefsManager.GetCurWorldSelectedInMenu())
        {
            // World 1 gives state 0 for levels 1 and 2, state 1 with electric only for levels 3
            // and 4, and state 2, which adds the jump button, for level 5.
            case 1:
                switch (PlayerPrefsManager.GetCurLevelSelectedInMenu())
                {
                    case 1:
                        SetMagicState(0);             //No Magic
                        break;

                    case 2:
                        SetMagicState(0);             //No Magic
                        break;

                    case 3:
                        SetMagicState(1);             //Electric Magic
                        break;

                    case 4:
                        SetMagicState(1);             //Electric Magic
                        break;

                    case 5:
                        SetMagicState(2);             //Jump and Electric magic
                        break;
                }
                break;

            // World 3 gives state 2 for level 1, state 3 for levels 2 and 3, and state 4 for
            // levels 4 and 5; states 3 and 4 produce the same layout.
            case 3:
                switch (PlayerPrefsManager.GetCurLevelSelectedInMenu())
                {
                    case 1:
                        SetMagicState(2);             //Jump and Electric magic
                        break;

                    case 2:
                        SetMagicState(3);             //Electric and Ice magic
                        break;

                    case 3:
                        SetMagicState(3);             //Electric and Ice magic
                        break;

                    case 4:
                        // The trailing comment matches state 3 because SetMagicState lays out
                        // state 4 exactly as it does state 3.
                        SetMagicState(4);             //Electric and Ice magic
                        break;

                    case 5:
                        SetMagicState(4);             //Electric and Ice magic
                        break;
                }
                break;

            // World 4 gives state 5 with three magics for levels 1 to 4 and state 6, which adds
            // multi shoot, for level 5.
            case 4:
                switch (PlayerPrefsManager.GetCurLevelSelectedInMenu())
                {
                    case 1:
                        SetMagicState(5);             //Electric, Ice and Tornado magic
                        break;

                    case 2:
                        SetMagicState(5);             //Electric, Ice and Tornado magic
                        break;

                    case 3:
                        SetMagicState(5);             //Electric, Ice and Tornado magic
                        break;

                    case 4:
                        SetMagicState(5);             //Electric, Ice and Tornado magic
                        break;

                    case 5:
                        SetMagicState(6);             //Electric, Ice, Tornado and Multi shoot magic
                        break;
                }
                break;

            // World 2 gives state 6 for levels 1 to 4 and state 7, which adds the jet pack and
            // shows all five magics, for level 5.
            case 2:
                switch (PlayerPrefsManager.GetCurLevelSelectedInMenu())
                {
                    case 1:
                        SetMagicState(6);             //Electric, Ice, Tornado and Multi shoot magic
                        break;

                    case 2:
                        SetMagicState(6);             //Electric, Ice, Tornado and Multi shoot magic
                        break;

                    case 3:
                        SetMagicState(6);             //Electric, Ice, Tornado and Multi shoot magic
                        break;

                    case 4:
                        SetMagicState(6);             //Electric, Ice, Tornado and Multi shoot magic
                        break;

                    case 5:
                        SetMagicState(7);             //Electric, Ice, Tornado, Multi shoot and Jet pack magic
                        break;
                }
                break;

            // World 5 gives state 7 for every listed level, so all five magic buttons show.
            case 5:
                switch (PlayerPrefsManager.GetCurLevelSelectedInMenu())
                {
                    case 1:
                        SetMagicState(7);             //Electric, Ice, Tornado, Multi shoot and Jet pack magic
                        break;

                    case 2:
                        SetMagicState(7);             //Electric, Ice, Tornado, Multi shoot and Jet pack magic
                        break;

                    case 3:
                        SetMagicState(7);             //Electric, Ice, Tornado, Multi shoot and Jet pack magic
                        break;

                    case 4:
                        SetMagicState(7);             //Electric, Ice, Tornado, Multi shoot and Jet pack magic
                        break;

                    case 5:
                        SetMagicState(7);             //Electric, Ice, Tornado, Multi shoot and Jet pack magic
                        break;
                }
                break;
        }

        // Runs after the name lookups because Find could not locate this panel once it is
        // inactive; whatever the world and level, the panel starts hidden.
        obeliskBloodBarPanelGameObject.SetActive(false);
    }

    /// <summary>
    /// Method <c>Update</c>
    /// 
    /// Corresponds to the Update from <c>MonoBehaviour</c>. Once per frame check the active buttons and set the ammount of reloading pechentage of the correspondent magic buttons.
    /// </summary>
    void Update ()
    {
        // Interactable state and animation come first, then each button's Image.fillAmount gets
        // the matching reload amount, which Unity clamps to 0..1. At 0.25 a quarter of the icon is
        // filled and the button stays disabled; at 1 it is full and can become interactable if the
        // score check also passes.
        CheckActiveMagicButton();

        // GameManagerScript.magicSystem must already be set before the first frame, since every
        // line here and in CheckActiveMagicButton dereferences it.
        electricMagicButton.image.fillAmount = GameManagerScript.magicSystem.curElectricMagicReloadAmount;
        iceMagicButton.image.fillAmount = GameManagerScript.magicSystem.curIceMagicReloadAmount;
        tornadoMagicButton.image.fillAmount = GameManagerScript.magicSystem.curTornadoMagicReloadAmount;
        jetPackMagicButton.image.fillAmount = GameManagerScript.magicSystem.curJetPackMagicReloadAmount;
        multiShootMagicButton.image.fillAmount = GameManagerScript.magicSystem.curBubbleMagicReloadAmount;
    }
    /// <summary>
    /// Method <c>OnClickOnMagicIconListener</c>
    /// 
    /// Listener called  when the player touch a magic button in the HUD.
    /// </summary>
    /// <param name="clickedMagic">Enum of the magic that the player clicked</param>
    void OnClickOnMagicIconListener(MagicSystem.MagicsEnum clickedMagic)
    { 
        // Either a paused game or canSelectMagics set to false drops the click silently, with no
        // magic change, sprite change, animation or sound.
        if(!GameManagerScript.gameIsPause && canSelectMagics)
        {
            // The magic system is told first, and the HUD then mirrors the choice by copying the
            // clicked button's own sprite, so the selected-magic icon always matches that button's
            // art.
            GameManagerScript.magicSystem.SetActiveCurMagic(clickedMagic);

            // Only these five enum values are handled; any other value leaves the displayed sprite
            // unchanged, though the animation and sound below still run.
            switch(clickedMagic)
            {
                case MagicSystem.MagicsEnum.Electric:
                    magicSelectDisplayerSpriteRenderer.sprite = electricMagicButton.image.sprite;
                    break;

                case MagicSystem.MagicsEnum.Ice:
                    magicSelectDisplayerSpriteRenderer.sprite = iceMagicButton.image.sprite;
                    break;

                case MagicSystem.MagicsEnum.JetPack:
                    magicSelectDisplayerSpriteRenderer.sprite = jetPackMagicButton.image.sprite;
                    break;

                case MagicSystem.MagicsEnum.Bubble:
                    magicSelectDisplayerSpriteRenderer.sprite = multiShootMagicButton.image.sprite;
                    break;

                case MagicSystem.MagicsEnum.Tornado:
                    magicSelectDisplayerSpriteRenderer.sprite = tornadoMagicButton.image.sprite;
                    break;
            }

            // Fetched on every click; the displayer's GameObject must carry an Animator whose
            // controller has a trigger named StartScaleAnimation.
            magicSelectDisplayerSpriteRenderer.gameObject.GetComponent<Animator>().SetTrigger("StartScaleAnimation");

            // The SFX mute setting is read from PlayerPrefsManager on each click, so a change made
            // in settings takes effect on the next click.
            if (!PlayerPrefsManager.GetSFXIsMute())
            {
                audioSourceComponent.Play();
            }
        }
    }

    /// <summary>
    /// Method <c>CheckActiveMagicButton</c>
    /// 
    /// Check if the player has score for a magic and the reload value of the correspondent magic is greater than one, if the player has score and the reload value is greater than one
    /// the button is interactable and a shine animation in the button will be played, this method is called per frame in the Update method.
    /// </summary>
    private void CheckActiveMagicButton()
    {
        // Each of the five blocks applies the same rule: the button is interactable and its
        // isActive bool is true only when CheckHasScoreForMagic passes and the reload amount is at
        // least 1. For example, with enough score but a reload of 0.9 the button is disabled and
        // not animated. The state is recomputed every frame, so an interactable value set on these
        // buttons from anywhere else is overwritten on the next Update.
        if (GameManagerScript.magicSystem.CheckHasScoreForMagic(MagicSystem.MagicsEnum.Electric) && GameManagerScript.magicSystem.curElectricMagicReloadAmount >= 1)
        {
            electricMagicButton.interactable = true;
            // Button.animator comes from an Animator on the button itself, which has to exist
            // because isInitialized is read; the guard skips SetBool while that animator isn't set
            // up, for instance on a button SetMagicState has deactivated.
            if(electricMagicButton.animator.isInitialized)
            {
                electricMagicButton.animator.SetBool(IS_ACTIVE_VLNAME, true);
            }
        }
        else
        {
            electricMagicButton.interactable = false;
            if (electricMagicButton.animator.isInitialized)
            {
                electricMagicButton.animator.SetBool(IS_ACTIVE_VLNAME, false);
            }
        }

        // Ice follows the same rule, using curIceMagicReloadAmount as its reload amount.
        if (GameManagerScript.magicSystem.CheckHasScoreForMagic(MagicSystem.MagicsEnum.Ice) && GameManagerScript.magicSystem.curIceMagicReloadAmount >= 1)
        {
            iceMagicButton.interactable = true;

            if (iceMagicButton.animator.isInitialized)
            {
                iceMagicButton.animator.SetBool(IS_ACTIVE_VLNAME, true);
            }
        }
        else
        {
            iceMagicButton.interactable = false;

            if (iceMagicButton.animator.isInitialized)
            {
                iceMagicButton.animator.SetBool(IS_ACTIVE_VLNAME, false);
            }
        }

        // Tornado follows the same rule, using curTornadoMagicReloadAmount as its reload amount.
        if (GameManagerScript.magicSystem.CheckHasScoreForMagic(MagicSystem.MagicsEnum.Tornado) && GameManagerScript.magicSystem.curTornadoMagicReloadAmount >= 1)
        {
            tornadoMagicButton.interactable = true;

            if (tornadoMagicButton.animator.isInitialized)
            {
                tornadoMagicButton.animator.SetBool(IS_ACTIVE_VLNAME, true);
            }
        }
        else
        {
            tornadoMagicButton.interactable = false;

            if (tornadoMagicButton.animator.isInitialized)
            {
                tornadoMagicButton.animator.SetBool(IS_ACTIVE_VLNAME, false);
            }
        }

        // The jet pack button is checked even in layouts where SetMagicState hides it, so its
        // interactable flag keeps tracking score and reload while it is invisible.
        if (GameManagerScript.magicSystem.CheckHasScoreForMagic(MagicSystem.MagicsEnum.JetPack) && GameManagerScript.magicSystem.curJetPackMagicReloadAmount >= 1)
        {
            jetPackMagicButton.interactable = true;

            if (jetPackMagicButton.animator.isInitialized)
            {
                jetPackMagicButton.animator.SetBool(IS_ACTIVE_VLNAME, true);
            }
        }
        else
        {
            jetPackMagicButton.interactable = false;

            if (jetPackMagicButton.animator.isInitialized)
            {
                jetPackMagicButton.animator.SetBool(IS_ACTIVE_VLNAME, false);
            }
        }

        // The multi shoot button is driven by MagicsEnum.Bubble and curBubbleMagicReloadAmount,
        // matching how Start wired its click listener.
        if (GameManagerScript.magicSystem.CheckHasScoreForMagic(MagicSystem.MagicsEnum.Bubble) && GameManagerScript.magicSystem.curBubbleMagicReloadAmount >= 1)
        {
            multiShootMagicButton.interactable = true;

            if (multiShootMagicButton.animator.isInitialized)
            {
                multiShootMagicButton.animator.SetBool(IS_ACTIVE_VLNAME, true);
            }
        }
        else
        {
            multiShootMagicButton.interactable = false;

            if (multiShootMagicButton.animator.isInitialized)
            {
                multiShootMagicButton.animator.SetBool(IS_ACTIVE_VLNAME, false);
            }
        }
    }
    /// <summary>
    /// Method <c>SetCanSelectMagics</c>
    /// 
    /// Sets if the player can select magics or not.
    /// </summary>
    /// <param name="canSelectMagics">True if the player can select magics, false otherwise.</param>
    public void SetCanSelectMagics(bool canSelectMagics)
    {
        // Affects only whether magic clicks are acted on; buttons can still look interactable and
        // animated while clicks are ignored.
        this.canSelectMagics = canSelectMagics;
    }
    /// <summary>
    /// Method <c>SetMagicState</c>
    /// 
    /// Sets the current state of the HUD, depending of what magics the player has and shows or not this HUD element.
    /// </summary>
    /// <param name="state">Int parameter that sets the proper HUD depending of the int value.</param>
    private void SetMagicState(int state)
    {
        // The RectTransform belongs to magicBackgroundImageGameObject, not to
        // magicPanelGameObject, and is fetched before the switch, so that background must have
        // been found even for state 0 or an unknown state. Values outside 0 to 7 match no case and
        // change nothing.
        RectTransform magicPanelRectTransfrom = magicBackgroundImageGameObject.GetComponent<RectTransform>();

        // Every visible layout keeps the buttons at y -71.3 and the background at y -72.2 with
        // height 267.1, and only the background width and the button x positions change with the
        // number of buttons.
        switch (state)
        {
            // State 0 hides the jump button, the background and all five buttons with their
            // backgrounds, and it leaves the background's size and position as they were.
            case 0: //No Magics
                if (jumpButtonGameObject != null)
                {
                    jumpButtonGameObject.SetActive(false);
                }

                magicBackgroundImageGameObject.SetActive(false);

                electricMagicButton.gameObject.SetActive(false);
                electricMagicButtonBackgroundImageGameObject.SetActive(false);

                iceMagicButton.gameObject.SetActive(false);
                iceMagicButtonBackgroundImageGameObject.SetActive(false);

                tornadoMagicButton.gameObject.SetActive(false);
                tornadoMagicButtonBackgroundImageGameObject.SetActive(false);

                multiShootMagicButton.gameObject.SetActive(false);
                multiShootMagicButtonMagicButtonBackgroundImageGameObject.SetActive(false);

                jetPackMagicButton.gameObject.SetActive(false);
                jetPackMagicButtonBackgroundImageGameObject.SetActive(false);
                
                break;

            // States 1 and 2 give an identical magic layout and differ only in whether the jump
            // button is shown.
            case 1: //Electric magic
                if (jumpButtonGameObject != null)
                {
                    jumpButtonGameObject.SetActive(false);
                }

                magicBackgroundImageGameObject.SetActive(true);
                // A single button is centred at x 0 inside a background 221.07 wide.
                magicPanelRectTransfrom.anchoredPosition = new Vector2(0, -72.2f);
                magicPanelRectTransfrom.sizeDelta = new Vector2(221.07f, 267.1f);

                electricMagicButton.gameObject.SetActive(true);
                electricMagicButtonBackgroundImageGameObject.SetActive(true);
                electricMagicButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -71.3f);
                electricMagicButtonBackgroundImageGameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -71.3f);

                iceMagicButton.gameObject.SetActive(false);
                iceMagicButtonBackgroundImageGameObject.SetActive(false);

                tornadoMagicButton.gameObject.SetActive(false);
                tornadoMagicButtonBackgroundImageGameObject.SetActive(false);

                multiShootMagicButton.gameObject.SetActive(false);
                multiShootMagicButtonMagicButtonBackgroundImageGameObject.SetActive(false);

                jetPackMagicButton.gameObject.SetActive(false);
                jetPackMagicButtonBackgroundImageGameObject.SetActive(false);

                break;

            // Same as state 1, except that the jump button is shown.
            case 2: //Jump and Electric magic
                if (jumpButtonGameObject != null)
                {
                    jumpButtonGameObject.SetActive(true);
                }

                magicBackgroundImageGameObject.SetActive(true);
                magicPanelRectTransfrom.anchoredPosition = new Vector2(0, -72.2f);
                magicPanelRectTransfrom.sizeDelta = new Vector2(221.07f, 267.1f);

                electricMagicButton.gameObject.SetActive(true);
                electricMagicButtonBackgroundImageGameObject.SetActive(true);
                electricMagicButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -71.3f);
                electricMagicButtonBackgroundImageGameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -71.3f);

                iceMagicButton.gameObject.SetActive(false);
                iceMagicButtonBackgroundImageGameObject.SetActive(false);

                tornadoMagicButton.gameObject.SetActive(false);
                tornadoMagicButtonBackgroundImageGameObject.SetActive(false);

                multiShootMagicButton.gameObject.SetActive(false);
                multiShootMagicButtonMagicButtonBackgroundImageGameObject.SetActive(false);

                jetPackMagicButton.gameObject.SetActive(false);
                jetPackMagicButtonBackgroundImageGameObject.SetActive(false);
                break;

            // States 3 and 4 run identical code: two buttons placed symmetrically at x -11.07 and
            // 11.07 inside a background 455.3 wide, with the jump button shown.
            case 3: //Electric and Ice magic
                if (jumpButtonGameObject != null)
                {
                    jumpButtonGameObject.SetActive(true);
                }

                magicBackgroundImageGameObject.SetActive(true);
                magicPanelRectTransfrom.anchoredPosition = new Vector2(0, -72.2f);
                magicPanelRectTransfrom.sizeDelta = new Vector2(455.3f, 267.1f);

                electricMagicButton.gameObject.SetActive(true);
                electricMagicButtonBackgroundImageGameObject.SetActive(true);
                // Electric takes the left slot and ice the right, each moved together with its own
                // background image.
                electricMagicButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-11.07f, -71.3f);
                electricMagicButtonBackgroundImageGameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-11.07f, -71.3f);

                iceMagicButton.gameObject.SetActive(true);
                iceMagicButtonBackgroundImageGameObject.SetActive(true);
                iceMagicButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(11.07f, -71.3f);
                iceMagicButtonBackgroundImageGameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(11.07f, -71.3f);

                tornadoMagicButton.gameObject.SetActive(false);
                tornadoMagicButtonBackgroundImageGameObject.SetActive(false);

                multiShootMagicButton.gameObject.SetActive(false);
                multiShootMagicButtonMagicButtonBackgroundImageGameObject.SetActive(false);

                jetPackMagicButton.gameObject.SetActive(false);
                jetPackMagicButtonBackgroundImageGameObject.SetActive(false);
                break;

            case 4: //Electric and Ice magic
                if (jumpButtonGameObject != null)
                {
                    jumpButtonGameObject.SetActive(true);
                }

                magicBackgroundImageGameObject.SetActive(true);
                magicPanelRectTransfrom.anchoredPosition = new Vector2(0, -72.2f);
                magicPanelRectTransfrom.sizeDelta = new Vector2(455.3f, 267.1f);

                electricMagicButton.gameObject.SetActive(true);
                electricMagicButtonBackgroundImageGameObject.SetActive(true);
                electricMagicButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-11.07f, -71.3f);
                electricMagicButtonBackgroundImageGameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-11.07f, -71.3f);

                iceMagicButton.gameObject.SetActive(true);
                iceMagicButtonBackgroundImageGameObject.SetActive(true);
                iceMagicButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(11.07f, -71.3f);
                iceMagicButtonBackgroundImageGameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(11.07f, -71.3f);

                tornadoMagicButton.gameObject.SetActive(false);
                tornadoMagicButtonBackgroundImageGameObject.SetActive(false);

                multiShootMagicButton.gameObject.SetActive(false);
                multiShootMagicButtonMagicButtonBackgroundImageGameObject.SetActive(false);

                jetPackMagicButton.gameObject.SetActive(false);
                jetPackMagicButtonBackgroundImageGameObject.SetActive(false);
                break;

            // Three buttons 21.85 apart, electric at -21.85, ice at 0 and tornado at 21.85, inside
            // a background 680 wide.
            case 5: //Electric, Ice and Tornado magic
                if (jumpButtonGameObject != null)
                {
                    jumpButtonGameObject.SetActive(true);
                }

                magicBackgroundImageGameObject.SetActive(true);
                magicPanelRectTransfrom.anchoredPosition = new Vector2(0, -72.2f);
                magicPanelRectTransfrom.sizeDelta = new Vector2(680, 267.1f);

                electricMagicButton.gameObject.SetActive(true);
                electricMagicButtonBackgroundImageGameObject.SetActive(true);
                electricMagicButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-21.85f, -71.3f);
                electricMagicButtonBackgroundImageGameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-21.85f, -71.3f);

                iceMagicButton.gameObject.SetActive(true);
                iceMagicButtonBackgroundImageGameObject.SetActive(true);
                iceMagicButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -71.3f);
                iceMagicButtonBackgroundImageGameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -71.3f);

                tornadoMagicButton.gameObject.SetActive(true);
                tornadoMagicButtonBackgroundImageGameObject.SetActive(true);
                tornadoMagicButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(21.85f, -71.3f);
                tornadoMagicButtonBackgroundImageGameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(21.85f, -71.3f);

                multiShootMagicButton.gameObject.SetActive(false);
                multiShootMagicButtonMagicButtonBackgroundImageGameObject.SetActive(false);

                jetPackMagicButton.gameObject.SetActive(false);
                jetPackMagicButtonBackgroundImageGameObject.SetActive(false);
                break;

            // Four buttons with none at the centre: -30.3, -10.1, 10.1 and 30.3, a step of 20.2,
            // inside a background 895.3 wide, with multi shoot on the right.
            case 6: //Electric, Ice, Tornado and Multi shoot magic
                if (jumpButtonGameObject != null)
                {
                    jumpButtonGameObject.SetActive(true);
                }

                magicBackgroundImageGameObject.SetActive(true);
                magicPanelRectTransfrom.anchoredPosition = new Vector2(0, -72.2f);
                magicPanelRectTransfrom.sizeDelta = new Vector2(895.3f, 267.1f);

                electricMagicButton.gameObject.SetActive(true);
                electricMagicButtonBackgroundImageGameObject.SetActive(true);
                electricMagicButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-30.3f, -71.3f);
                electricMagicButtonBackgroundImageGameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-30.3f, -71.3f);

                iceMagicButton.gameObject.SetActive(true);
                iceMagicButtonBackgroundImageGameObject.SetActive(true);
                iceMagicButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-10.1f, -71.3f);
                iceMagicButtonBackgroundImageGameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-10.1f, -71.3f);

                tornadoMagicButton.gameObject.SetActive(true);
                tornadoMagicButtonBackgroundImageGameObject.SetActive(true);
                tornadoMagicButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(10.1f, -71.3f);
                tornadoMagicButtonBackgroundImageGameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(10.1f, -71.3f);

                multiShootMagicButton.gameObject.SetActive(true);
                multiShootMagicButtonMagicButtonBackgroundImageGameObject.SetActive(true);
                multiShootMagicButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(30.3f, -71.3f);
                multiShootMagicButtonMagicButtonBackgroundImageGameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(30.3f, -71.3f);

                jetPackMagicButton.gameObject.SetActive(false);
                jetPackMagicButtonBackgroundImageGameObject.SetActive(false);
                break;

            // All five buttons at -43.66, -21.85, 0, 21.85 and 43.66, so each step is about 21.8,
            // inside a background 1129.3 wide, with the jet pack in the rightmost slot.
            case 7: //Electric, Ice, Tornado, Multi shoot and Jet pack magic
                if (jumpButtonGameObject != null)
                {
                    jumpButtonGameObject.SetActive(true);
                }

                magicBackgroundImageGameObject.SetActive(true);
                magicPanelRectTransfrom.anchoredPosition = new Vector2(0, -72.2f);
                magicPanelRectTransfrom.sizeDelta = new Vector2(1129.3f, 267.1f);

                electricMagicButton.gameObject.SetActive(true);
                electricMagicButtonBackgroundImageGameObject.SetActive(true);
                electricMagicButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-43.66f, -71.3f);
                electricMagicButtonBackgroundImageGameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-43.66f, -71.3f);

                iceMagicButton.gameObject.SetActive(true);
                iceMagicButtonBackgroundImageGameObject.SetActive(true);
                iceMagicButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-21.85f, -71.3f);
                iceMagicButtonBackgroundImageGameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-21.85f, -71.3f);

                tornadoMagicButton.gameObject.SetActive(true);
                tornadoMagicButtonBackgroundImageGameObject.SetActive(true);
                tornadoMagicButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -71.3f);
                tornadoMagicButtonBackgroundImageGameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -71.3f);

                multiShootMagicButton.gameObject.SetActive(true);
                multiShootMagicButtonMagicButtonBackgroundImageGameObject.SetActive(true);
                multiShootMagicButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(21.85f, -71.3f);
                multiShootMagicButtonMagicButtonBackgroundImageGameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(21.85f, -71.3f);

                // The jet pack button is shown only in this state; every other case hides it and
                // its background.
                jetPackMagicButton.gameObject.SetActive(true);
                jetPackMagicButtonBackgroundImageGameObject.SetActive(true);
                jetPackMagicButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(43.66f, -71.3f);
                jetPackMagicButtonBackgroundImageGameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(43.66f, -71.3f);
                break;
        }

    }
}
