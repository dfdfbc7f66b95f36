/*
 * Shows how many of the two puzzle parts of the level currently selected in the menu have been
 * caught, re-reading PlayerPrefsManager every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzleFindedInUIPartScript : MonoBehaviour
{

    private Image imageComponent;
    public Sprite finded0PartSpritePrefab;
    public Sprite finded1PartSpritePrefab;
    public Sprite finded2PartSpritePrefab;

    private void Start()
    {
        imageComponent = GetComponent<Image>();
    }

    private void Update()
    {
        int findedNumber = 0;
        // Counts parts 1 and 2 only; with none caught, the sprite stays as set in the inspector.
        for (int i = 1; i < 3; i++)
        {
            findedNumber += PlayerPrefsManager.GetIsPuzzlePartCatched(PlayerPrefsManager.GetCurWorldSelectedInMenu(), PlayerPrefsManager.GetCurLevelSelectedInMenu(), i) ? 1 : 0;
        }
        if (findedNumber == 1)
            imageComponent.sprite = finded1PartSpritePrefab;
        else if (findedNumber == 2)
            imageComponent.sprite = finded2PartSpritePrefab;
    }
}
