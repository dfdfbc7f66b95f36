/*
 * Forwards zoom-in and zoom-out completion, by message name, to the shared score manager.
 */
using UnityEngine;

public class ForwardGroundAnimationEvents : MonoBehaviour {
	
	public void SendZoomInComplateMessage () {
		GameManagerScript.scoreManagerScript.SendMessage ("LevelZoomInComplate");
	}

	public void SendZoomOutComplateMessage () {
		GameManagerScript.scoreManagerScript.SendMessage ("LevelZoomOutComplate");
	}
}
