/*
 * Starts and stops a camera shake by setting the "shake" bool on the assigned camera's Animator.
 */
using UnityEngine;

public class CameraManagement : MonoBehaviour 
{

	public GameObject mainCamera;

	public void ShakeCamera()
	{
		mainCamera.GetComponent<Animator> ().SetBool ("shake", true);
	}


	public void FixCamera()
	{
		mainCamera.GetComponent<Animator> ().SetBool ("shake", false);
	}
}
