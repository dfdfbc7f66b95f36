using UnityEngine;

public class LogoManager : MonoBehaviour
{
    public GameObject logoGameObject;
    public GameObject clashOfQueneGameObject;

    public void ShowLogo()
    {
        logoGameObject.SetActive(true);
    }

    public void ShowClashOfQuene()
    {
        clashOfQueneGameObject.SetActive(true);
    }
}
