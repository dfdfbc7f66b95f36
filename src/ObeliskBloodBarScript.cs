/*
 * Each frame, sets a mask's width to the obelisk's health fraction of the width the mask had at
 * Start; curHealth 30 of 60 on a 400-wide mask gives 200.
 */
using UnityEngine;

public class ObeliskBloodBarScript : MonoBehaviour
{

    public RectTransform bloodBarMaskRecTransform;
    private float maxBloodBarWidth;

    private void Start()
    {
        maxBloodBarWidth = bloodBarMaskRecTransform.sizeDelta.x;
    }

    private void Update()
    {
        bloodBarMaskRecTransform.sizeDelta = new Vector2((float)GameManagerScript.obeliskScript.curHealth / GameManagerScript.obeliskScript.maxHealth * maxBloodBarWidth, bloodBarMaskRecTransform.sizeDelta.y);
    }
}
