/*
 * Shows an enlarged copy of a text sprite, sized to 210 wide with its ratio kept plus 6 in height,
 * so a 420×840 sprite becomes 210×426. Start reapplies this sizing to the sprite already held, and
 * the close button hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class InformationZoomPanelScript : MonoBehaviour
{

    public Image textImage;
    public Button closeDialogButton;

    private void Start()
    {
        SetTextImageSprite(textImage.sprite);
        closeDialogButton.onClick.AddListener(() =>
        {
            FirstMenuScript.allLeveClickSoundScript.Play();
            gameObject.SetActive(false);
        });
    }

    public void SetTextImageSprite(Sprite sprite)
    {
        textImage.sprite = sprite;
        textImage.SetNativeSize();
        textImage.rectTransform.sizeDelta = new Vector2(210, 210 / textImage.rectTransform.sizeDelta.x * textImage.rectTransform.sizeDelta.y + 6);
        textImage.rectTransform.anchoredPosition = new Vector2(0, 0);
    }
}
