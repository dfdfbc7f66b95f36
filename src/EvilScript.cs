using UnityEngine;

public class EvilScript : MonoBehaviour
{
    //The villain leaves the scene with the UFO
    public void RemovingEvil()
    {
        gameObject.SetActive(false);
    }

    //World 3 has no UFO: the villain is switched off and the level ends
    public void SetRupertTurnOff()
    {
        gameObject.SetActive(false);
        GameManagerScript.gameManagerScript.DisplayScoreDialog();
    }
}
