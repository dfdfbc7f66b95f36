/*
 * Shows the ice magic overlay, this sprite and its first child, while ice magic runs, with opacity
 * tied to the reload amount. It shares that state through the static magicStarted flag, which
 * boomerangs read. The effect starts when MagicSystem reports Ice active with reload below 1, and
 * ends when reload is back at 1.
 */
using UnityEngine;

public class IceMagicEffectScript : MonoBehaviour
{
    public static bool magicStarted = false;
    private MagicSystem magicSystem;

    private SpriteRenderer spriteRendererComponent;
    private SpriteRenderer childSpriteRendererComponent;

    private AudioSource audioSourceComponent;

    // Use this for initialization
    void Start()
    {
        magicSystem = FindObjectOfType<MagicSystem>();
        spriteRendererComponent = GetComponent<SpriteRenderer>();
        childSpriteRendererComponent = transform.GetChild(0).GetComponent<SpriteRenderer>();

        audioSourceComponent = GetComponent<AudioSource>();

        spriteRendererComponent.enabled = false;
        childSpriteRendererComponent.enabled = false;
        // The static flag outlives scenes, so it is reset whenever a new effect object starts.
        magicStarted = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (magicSystem.GetActiveCurMagic() == MagicSystem.MagicsEnum.Ice
            && magicSystem.curIceMagicReloadAmount < 1f)
            magicStarted = true;

        if (magicStarted && magicSystem.curIceMagicReloadAmount < 1f)
        {
            // Enables the sprites and plays the sound once per activation, not every frame.
            if (!spriteRendererComponent.enabled)
            {
                spriteRendererComponent.enabled = true;
                childSpriteRendererComponent.enabled = true;

                if (!PlayerPrefsManager.GetSFXIsMute() && audioSourceComponent != null)
                    audioSourceComponent.Play();
            }

            // Alpha is 1 minus the reload amount. Example: reload 0.25 gives alpha 0.75, fading as
            // the reload fills.
            childSpriteRendererComponent.color = spriteRendererComponent.color = new Color(spriteRendererComponent.color.r, spriteRendererComponent.color.g, spriteRendererComponent.color.b, 1 - magicSystem.curIceMagicReloadAmount);
        }
        else if (magicSystem.curIceMagicReloadAmount >= 1f)
        {
            spriteRendererComponent.enabled = false;
            childSpriteRendererComponent.enabled = false;
            magicStarted = false;
        }
    }
}
