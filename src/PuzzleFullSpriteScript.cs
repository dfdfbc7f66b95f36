/*
 * Hides this object when it is clicked with the mouse, which needs a collider.
 */
using UnityEngine;

public class PuzzleFullSpriteScript : MonoBehaviour
{
	void OnMouseDown()
	{
		gameObject.SetActive(false);
	}
}
