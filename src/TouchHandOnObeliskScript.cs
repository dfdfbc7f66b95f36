/*
 * Shows a hand sprite on the obelisk only while the obelisk health bar panel is active and
 * curObeliskStep is not 2; otherwise it hides the sprite by making it fully transparent.
 */
using UnityEngine;

public class TouchHandOnObeliskScript : MonoBehaviour
{

    private SpriteRenderer spriteRendererComponent;

    private void Start()
    {
        spriteRendererComponent = GetComponent<SpriteRenderer>();
    }
    bool isFirstChange1;
    private void Update()
    {
        // The alpha checks make each branch write the colour only when it changes; showing uses
        // opaque white, which clears any tint.
        if ((!GameManagerScript.uiManager.obeliskBloodBarPanelGameObject.activeSelf || GameManagerScript.scoreManagerScript.curObeliskStep == 2) && spriteRendererComponent.color.a > 0)
        {
            spriteRendererComponent.color = new Color(0, 0, 0, 0);
        }
        else if (GameManagerScript.uiManager.obeliskBloodBarPanelGameObject.activeSelf && GameManagerScript.scoreManagerScript.curObeliskStep != 2)
        {
            if (spriteRendererComponent.color.a < 1)
            {
                spriteRendererComponent.color = new Color(1, 1, 1, 1);
            }
        }
    }
}
