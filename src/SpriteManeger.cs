/*
 * Forwards calls to the VideoController and LogoManager found on the object tagged
 * "VideoConroller", advancing slides, toggling the Annanas object and showing logos; the
 * references are set in Start, so these calls only work after it runs.
 */
using UnityEngine;

public class SpriteManeger : MonoBehaviour {

    VideoController videoController;
    LogoManager LogoController;
	// Use this for initialization
	void Start ()
    {
        // Both lookups use the same tag, so both components must sit on one object, and a missing
        // tag throws here.
        videoController = GameObject.FindGameObjectWithTag("VideoConroller").GetComponent<VideoController>();
        LogoController = GameObject.FindGameObjectWithTag("VideoConroller").GetComponent<LogoManager>();
    }

    private void NextSprite()
    {
        videoController.RunNextsprite();
    }

    private void ShowAnnanas()
    {
        videoController.Annanas.SetActive(true);
    }

    private void NotShowAnnanas()
    {
        videoController.Annanas.SetActive(false);
    }

    private void Showlogo()
    {
        LogoController.ShowLogo();
    }

    private void ShowClashOfQuene()
    {
        LogoController.ShowClashOfQuene();
    }
}
